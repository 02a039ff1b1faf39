/*
 * Shows a two-way choice on an info-colored panel: BOP, checked at start, and a second option,
 * both drawn by ExtendedRadioButton. IsBOP reads and sets which one is checked.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Summary description for EffectiveBOPCaption.
	/// </summary>
	public class EffectiveBOPCaption : System.Windows.Forms.UserControl
	{
		private ExtendedRadioButton rbBOP;
		private ExtendedRadioButton rbPus;
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EffectiveBOPCaption()
		{
			// この呼び出しは、Windows.Forms フォーム デザイナで必要です。
			InitializeComponent();
		}

		/// <summary> 
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public bool IsBOP
		{
			get { return rbBOP.Checked; }
			// Setting false checks rbPus instead of clearing rbBOP, so the two buttons, sharing
			// one parent, uncheck each other and one stays checked.
			set
			{
				if ( value )
					rbBOP.Checked = true;
				else
					rbPus.Checked = true;
			}
		}
		#region Component Designer generated code
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.rbBOP = new ExtendedRadioButton();
			this.rbPus = new ExtendedRadioButton();
			this.SuspendLayout();
			// 
			// rbBOP
			// 
			this.rbBOP.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
			this.rbBOP.Checked = true;
			this.rbBOP.Location = new System.Drawing.Point(32, 4);
			this.rbBOP.Name = "rbBOP";
			this.rbBOP.Size = new System.Drawing.Size(40, 24);
			this.rbBOP.TabIndex = 0;
			this.rbBOP.TabStop = true;
			this.rbBOP.Text = "BOP";
			this.rbBOP.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rbPus
			// 
			this.rbPus.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom);
			this.rbPus.Location = new System.Drawing.Point(80, 4);
			this.rbPus.Name = "rbPus";
			this.rbPus.Size = new System.Drawing.Size(40, 24);
			this.rbPus.TabIndex = 1;
			this.rbPus.Text = "排膿";
			this.rbPus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// EffectiveBOPCaption
			// 
			this.BackColor = System.Drawing.SystemColors.Info;
			this.Controls.Add(this.rbPus);
			this.Controls.Add(this.rbBOP);
			this.ForeColor = System.Drawing.SystemColors.InfoText;
			this.Name = "EffectiveBOPCaption";
			this.Size = new System.Drawing.Size(152, 32);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
