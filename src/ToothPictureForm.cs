/*
 * Shows a patient's teeth in a ToothPicture control, with a list of cure durations taken from the
 * patient's Karte below it. Choosing a duration reloads the picture for that date range and
 * reapplies the saved teeth status. Clicking the picture shows its cure date in _laSet.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections;


namespace GarreRen.AllaRa
{
	public class ToothPictureForm : StandardForm		
	{
		private ToothPicture _tp;

		private System.ComponentModel.IContainer components;
		private Panel _pa;
		private ListBox _lb;
		private Label _laDuration;
		private Button _btnOK;
		private Label _laSet;
		private ToothCollection _teethStatus;

		public bool AllowSurface
		{
			get
			{
				return _tp.AllowSurface;
			}
			set
			{
				_tp.AllowSurface=value;
			}
		}

		public ToothPictureEditType EditType
		{
			get
			{
				return _tp.EditType;
			}
			set
			{
				_tp.EditType=value;
			}
		}

		public ToothPictureForm(PatientData pd)
		{
			InitializeComponent();

			_tp.SetPatientData(pd);

			if(null!=pd)
			{
				if(null!=pd.Karte)
				{
					_teethStatus=pd.Karte.TeethStatus;

					ArrayList drs=pd.Karte.GetCureDurations();
					_lb.Items.Clear();
					foreach(DateRange dr in drs)
					{
						_lb.Items.Add(dr);
					}
					if(drs.Count>0)
					{
						// Setting index 0 raises _lb_SelectedIndexChanged, so the picture already
						// shows the first duration before the form opens. With no Karte the list
						// stays empty and _teethStatus stays null.
						_lb.SelectedIndex=0;
					}
				}
			}



		}
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			_tp = new ToothPicture();
			_pa = new Panel();
			_laSet = new Label();
			_lb = new ListBox();
			_laDuration = new Label();
			_btnOK = new Button();
			_pa.SuspendLayout();
			SuspendLayout();
			// 
			// _tp
			// 
			_tp.AllowSurface = false;
			_tp.AutoFontSize = false;
			_tp.BackColor = SystemColors.Window;
			_tp.Dock = DockStyle.Fill;
			_tp.EditType = ToothPictureEditType.Single;
			_tp.ExceptionTeeth = null;
			_tp.ForeColor = SystemColors.WindowText;
			_tp.Location = new Point(0, 0);
			_tp.Name = "_tp";
			_tp.Rows = 0;
			_tp.ShowPrimaryTooth = false;
			_tp.Size = new Size(492, 403);
			_tp.TabIndex = 0;
			_tp.ViewType = ViewTypes.Status;
			// 
			// _pa
			// 
			_pa.Controls.Add(_laSet);
			_pa.Controls.Add(_lb);
			_pa.Controls.Add(_laDuration);
			_pa.Controls.Add(_btnOK);
			_pa.Dock = DockStyle.Bottom;
			_pa.Location = new Point(0, 403);
			_pa.Name = "_pa";
			_pa.Size = new Size(492, 131);
			_pa.TabIndex = 1;
			// 
			// _laSet
			// 
			_laSet.AutoSize = true;
			_laSet.Location = new Point(323, 9);
			_laSet.Name = "_laSet";
			_laSet.Size = new Size(0, 18);
			_laSet.TabIndex = 3;
			// 
			// _lb
			// 
			_lb.FormattingEnabled = true;
			_lb.ItemHeight = 18;
			_lb.Location = new Point(98, 9);
			_lb.Name = "_lb";
			_lb.Size = new Size(219, 76);
			_lb.TabIndex = 1;
			_lb.SelectedIndexChanged += new EventHandler(_lb_SelectedIndexChanged);
			// 
			// _laDuration
			// 
			_laDuration.AutoSize = true;
			_laDuration.Location = new Point(12, 9);
			_laDuration.Name = "_laDuration";
			_laDuration.Size = new Size(80, 18);
			_laDuration.TabIndex = 0;
			_laDuration.Text = "診察期間(&D):";
			// 
			// _btnOK
			// 
			_btnOK.Anchor = (AnchorStyles )(AnchorStyles.Bottom | AnchorStyles.Right);
			_btnOK.AutoSize=true;
			_btnOK.DialogResult = DialogResult.OK;
			_btnOK.Location = new Point(405, 94);
			_btnOK.Name = "_btnOK";
			_btnOK.Size = new Size(75, 28);
			_btnOK.TabIndex = 2;
			_btnOK.Text = "閉じる";
			_btnOK.UseVisualStyleBackColor = true;
			// 
			// ToothPictureForm
			// 
			AcceptButton=_btnOK;
			CancelButton=_btnOK;
			ClientSize = new Size(492, 534);
			Controls.Add(_tp);
			Controls.Add(_pa);
			MaximizeBox = false;
			Name = "ToothPictureForm";
			ShowIcon=false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "口腔内情報";
			_pa.ResumeLayout(false);
			_pa.PerformLayout();
			ResumeLayout(false);

		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad (e);
			_tp.ClickEvent +=new ClickEventHandler(ToothPictureClicked);
		}

		private void ToothPictureClicked(object sender, System.EventArgs e)
		{
			_laSet.Text=_tp.GetCureDate();
		}

		private void _lb_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Cleared first so a cure date from the previous range is not left showing.
			_laSet.Text="";
			if(_lb.SelectedIndex>=0)
			{
				DateRange dr=(DateRange)_lb.Items[_lb.SelectedIndex];
				_tp.RefreshData(dr);
				_tp.SetTeethStatus(_teethStatus);
			}
		}
	}
}
