/*
 * A dialog for marking clasp teeth on a RegionSelector, assigning a clasp type to them, choosing a
 * metal and deciding whether to add a bar. The constructor loads the teeth into the selector and
 * subscribes to its DataChanged event. That handler enables only the clasp buttons that fit the
 * current marks, and each button passes its type to SetHookTooth. The caller reads the outcome
 * through Bar, GetMaterial and GetMarkTeeth. The metal choice is kept in Global.Setting and saved
 * on each change.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class HookBarForm : StandardForm
	{
		private RegionSelector _rs;
		private Button _btnCancel;
		private Button _btnOK;
		private CheckBox _cbBar;
		private Label _laMaterial;
		private ComboBox _comMaterial;

		private EffectiveButton _btnWing;
		private EffectiveButton _btnBoth;
		private GroupBox _gbCasting;
		private GroupBox _gbLine;
		private EffectiveButton _btnWireBoth;
		private EffectiveButton _btnWireWing;
		private EffectiveButton _btnHook;
		private EffectiveButton _btnRest;

		public bool Bar
		{
			get { return _cbBar.Checked; }
			set { _cbBar.Checked = value; }
		}

		/// <summary>
		/// Maps the list position to a stored label; with nothing selected it falls back to the
		/// first metal.
		/// </summary>
		public string GetMaterial()
		{
			switch (_comMaterial.SelectedIndex)
			{
				case 0:
					return "パラ";
				case 1:
					return "ニッケル";
				case 2:
					return "14";
				default:
					return "パラ";
			}
		}

		public ToothCollection GetMarkTeeth()
		{
			return _rs.GetMarkTeeth(false);
		}

		#region Constructor

		public HookBarForm(ToothCollection teeth)
		{
			InitializeComponent();
			_rs.Allow8 = true;
			_rs.SetData(ToothView.InputMode.Hook, teeth, teeth.Invert(), null, null);
			_rs.AllowException = true;
			_rs.SetMarkMode();
			_rs.DataChangedEvent += new DataChangedEventHandler(DataChanged);
			ArrayList scan = teeth.ScanDenture();
			// The bar checkbox is enabled when any denture group from ScanDenture has fewer than
			// 14 teeth. The loop stops at the first such group, and an empty scan leaves the
			// checkbox disabled.
			bool f = false;
			foreach (ToothCollection tc in scan)
			{
				f = tc.Count < 14;
				if (f)
					break;
			}
			_cbBar.Enabled = f;

			// When this changes the index, it raises _comMaterial_SelectedIndexChanged, which
			// writes the setting back and saves it.
			_comMaterial.SelectedIndex = Global.Setting.HookMaterial;
		}

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._rs = new RegionSelector();
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._cbBar = new System.Windows.Forms.CheckBox();
			this._laMaterial = new System.Windows.Forms.Label();
			this._comMaterial = new System.Windows.Forms.ComboBox();
			this._gbCasting = new System.Windows.Forms.GroupBox();
			this._btnBoth = new EffectiveButton();
			this._btnWing = new EffectiveButton();
			this._gbLine = new System.Windows.Forms.GroupBox();
			this._btnRest = new EffectiveButton();
			this._btnHook = new EffectiveButton();
			this._btnWireBoth = new EffectiveButton();
			this._btnWireWing = new EffectiveButton();
			this._gbCasting.SuspendLayout();
			this._gbLine.SuspendLayout();
			this.SuspendLayout();
			// 
			// _rs
			// 
			this._rs.BackColor = System.Drawing.SystemColors.Control;
			this._rs.Dock = System.Windows.Forms.DockStyle.Top;
			this._rs.Location = new System.Drawing.Point(0, 0);
			this._rs.Name = "_rs";
			this._rs.Orthodontic = false;
			this._rs.Size = new System.Drawing.Size(497, 136);
			this._rs.TabIndex = 0;
			this._rs.Teeth = null;
			this._rs.ToothSelectionMode = GarreRen.AllaRa.ToothSelectionMode.None;
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(410, 248);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 7;
			this._btnCancel.Text = "キャンセル";
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(329, 248);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 6;
			this._btnOK.Text = "OK";
			// 
			// _cbBar
			// 
			this._cbBar.AutoSize = true;
			this._cbBar.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbBar.Location = new System.Drawing.Point(8, 251);
			this._cbBar.Name = "_cbBar";
			this._cbBar.Size = new System.Drawing.Size(135, 23);
			this._cbBar.TabIndex = 5;
			this._cbBar.Text = "バーを装着する(&A)";
			// 
			// _laMaterial
			// 
			this._laMaterial.AutoSize = true;
			this._laMaterial.Location = new System.Drawing.Point(5, 217);
			this._laMaterial.Name = "_laMaterial";
			this._laMaterial.Size = new System.Drawing.Size(57, 18);
			this._laMaterial.TabIndex = 3;
			this._laMaterial.Text = "金属(&M):";
			this._laMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _comMaterial
			// 
			this._comMaterial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comMaterial.Items.AddRange(new object[] {
            "パラ",
            "ニッケル・コバルト",
            "14K"});
			this._comMaterial.Location = new System.Drawing.Point(68, 214);
			this._comMaterial.Name = "_comMaterial";
			this._comMaterial.Size = new System.Drawing.Size(166, 26);
			this._comMaterial.TabIndex = 4;
			this._comMaterial.SelectedIndexChanged += new System.EventHandler(this._comMaterial_SelectedIndexChanged);
			// 
			// _gbCasting
			// 
			this._gbCasting.Controls.Add(this._btnBoth);
			this._gbCasting.Controls.Add(this._btnWing);
			this._gbCasting.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbCasting.Location = new System.Drawing.Point(8, 144);
			this._gbCasting.Name = "_gbCasting";
			this._gbCasting.Size = new System.Drawing.Size(226, 57);
			this._gbCasting.TabIndex = 1;
			this._gbCasting.TabStop = false;
			this._gbCasting.Text = "鋳造鉤";
			// 
			// _btnBoth
			// 
			this._btnBoth.AutoSize = true;
			this._btnBoth.BackColor = System.Drawing.Color.Violet;
			this._btnBoth.Enabled = false;
			this._btnBoth.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnBoth.FrameColor = System.Drawing.Color.Empty;
			this._btnBoth.Location = new System.Drawing.Point(114, 23);
			this._btnBoth.Name = "_btnBoth";
			this._btnBoth.Size = new System.Drawing.Size(96, 28);
			this._btnBoth.TabIndex = 1;
			this._btnBoth.Text = "双歯鉤(&B)";
			this._btnBoth.UseVisualStyleBackColor = false;
			this._btnBoth.Click += new System.EventHandler(this._btnBoth_Click);
			// 
			// _btnWing
			// 
			this._btnWing.AutoSize = true;
			this._btnWing.BackColor = System.Drawing.Color.Aqua;
			this._btnWing.Enabled = false;
			this._btnWing.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnWing.FrameColor = System.Drawing.Color.Empty;
			this._btnWing.Location = new System.Drawing.Point(10, 23);
			this._btnWing.Name = "_btnWing";
			this._btnWing.Size = new System.Drawing.Size(96, 28);
			this._btnWing.TabIndex = 0;
			this._btnWing.Text = "両翼鉤(W)";
			this._btnWing.UseVisualStyleBackColor = false;
			this._btnWing.Click += new System.EventHandler(this._btnWing_Click);
			// 
			// _gbLine
			// 
			this._gbLine.Controls.Add(this._btnRest);
			this._gbLine.Controls.Add(this._btnHook);
			this._gbLine.Controls.Add(this._btnWireBoth);
			this._gbLine.Controls.Add(this._btnWireWing);
			this._gbLine.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbLine.Location = new System.Drawing.Point(251, 144);
			this._gbLine.Name = "_gbLine";
			this._gbLine.Size = new System.Drawing.Size(241, 96);
			this._gbLine.TabIndex = 2;
			this._gbLine.TabStop = false;
			this._gbLine.Text = "線鉤";
			// 
			// _btnRest
			// 
			this._btnRest.AutoSize = true;
			this._btnRest.BackColor = System.Drawing.Color.Aquamarine;
			this._btnRest.Enabled = false;
			this._btnRest.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnRest.FrameColor = System.Drawing.Color.Empty;
			this._btnRest.Location = new System.Drawing.Point(137, 57);
			this._btnRest.Name = "_btnRest";
			this._btnRest.Size = new System.Drawing.Size(96, 28);
			this._btnRest.TabIndex = 3;
			this._btnRest.Text = "レストナシ(&R)";
			this._btnRest.UseVisualStyleBackColor = false;
			this._btnRest.Click += new System.EventHandler(this._btnRest_Click);
			// 
			// _btnHook
			// 
			this._btnHook.AutoSize = true;
			this._btnHook.BackColor = System.Drawing.Color.LightGreen;
			this._btnHook.Enabled = false;
			this._btnHook.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnHook.FrameColor = System.Drawing.Color.Empty;
			this._btnHook.Location = new System.Drawing.Point(10, 57);
			this._btnHook.Name = "_btnHook";
			this._btnHook.Size = new System.Drawing.Size(121, 28);
			this._btnHook.TabIndex = 2;
			this._btnHook.Text = "フック・スパー(&H)";
			this._btnHook.UseVisualStyleBackColor = false;
			this._btnHook.Click += new System.EventHandler(this._btnHook_Click);
			// 
			// _btnWireBoth
			// 
			this._btnWireBoth.AutoSize = true;
			this._btnWireBoth.BackColor = System.Drawing.Color.Thistle;
			this._btnWireBoth.Enabled = false;
			this._btnWireBoth.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnWireBoth.FrameColor = System.Drawing.Color.Empty;
			this._btnWireBoth.Location = new System.Drawing.Point(137, 23);
			this._btnWireBoth.Name = "_btnWireBoth";
			this._btnWireBoth.Size = new System.Drawing.Size(96, 28);
			this._btnWireBoth.TabIndex = 1;
			this._btnWireBoth.Text = "双歯鉤(&T)";
			this._btnWireBoth.UseVisualStyleBackColor = false;
			this._btnWireBoth.Click += new System.EventHandler(this._btnWireBoth_Click);
			// 
			// _btnWireWing
			// 
			this._btnWireWing.AutoSize = true;
			this._btnWireWing.BackColor = System.Drawing.Color.SkyBlue;
			this._btnWireWing.Enabled = false;
			this._btnWireWing.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnWireWing.FrameColor = System.Drawing.Color.Empty;
			this._btnWireWing.Location = new System.Drawing.Point(10, 23);
			this._btnWireWing.Name = "_btnWireWing";
			this._btnWireWing.Size = new System.Drawing.Size(121, 28);
			this._btnWireWing.TabIndex = 0;
			this._btnWireWing.Text = "両翼鉤(I)";
			this._btnWireWing.UseVisualStyleBackColor = false;
			this._btnWireWing.Click += new System.EventHandler(this._btnWireWing_Click);
			// 
			// HookBarForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(497, 282);
			this.Controls.Add(this._gbLine);
			this.Controls.Add(this._gbCasting);
			this.Controls.Add(this._comMaterial);
			this.Controls.Add(this._laMaterial);
			this.Controls.Add(this._cbBar);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._rs);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "HookBarForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "鉤歯・バー選択";
			this._gbCasting.ResumeLayout(false);
			this._gbCasting.PerformLayout();
			this._gbLine.ResumeLayout(false);
			this._gbLine.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void _comMaterial_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is chosen, and that case is not stored.
			if (_comMaterial.SelectedIndex >= 0)
			{
				Global.Setting.HookMaterial = _comMaterial.SelectedIndex;
				Global.Save();
			}
		}

		private void DataChanged(object sender, EventArgs e)
		{
			ToothCollection tc = _rs.GetMarkTeeth(true);

			if (tc.Count == 0)
			{
				_btnBoth.Enabled = false;
				_btnWing.Enabled = false;
				_btnWireBoth.Enabled = false;
				_btnWireWing.Enabled = false;
				_btnHook.Enabled = false;
				_btnRest.Enabled = false;
				return;
			}

			_btnWing.Enabled = true;
			_btnWireWing.Enabled = true;
			_btnHook.Enabled = true;
			_btnRest.Enabled = true;

			// Twin clasps need exactly two marked teeth, no fore tooth, and tooth types one apart.
			// Types 4 and 5 give |4-5| = 1 and keep both twin buttons enabled, while 4 and 6
			// disable them.
			_btnBoth.Enabled = tc.Count == 2;
			_btnWireBoth.Enabled = _btnBoth.Enabled;
			if (_btnBoth.Enabled)
			{
				if (tc.ContainForeTooth())
				{
					_btnBoth.Enabled = false;
					_btnWireBoth.Enabled = false;
					return;
				}
				if (Math.Abs((int)tc[0].ToothType - (int)tc[1].ToothType) != 1)
				{
					_btnBoth.Enabled = false;
					_btnWireBoth.Enabled = false;
				}
			}
		}

		private void _btnWing_Click(object sender, EventArgs e)
		{
			_rs.SetHookTooth(DentureToothType.Wing);
		}

		private void _btnBoth_Click(object sender, EventArgs e)
		{
			_rs.SetHookTooth(DentureToothType.TwinWing);
		}

		private void _btnWireWing_Click(object sender, EventArgs e)
		{
			_rs.SetHookTooth(DentureToothType.WireWing);
		}

		private void _btnWireBoth_Click(object sender, EventArgs e)
		{
			_rs.SetHookTooth(DentureToothType.WireTwinWing);
		}

		private void _btnHook_Click(object sender, EventArgs e)
		{
			_rs.SetHookTooth(DentureToothType.Hook);
		}

		private void _btnRest_Click(object sender, EventArgs e)
		{
			_rs.SetHookTooth(DentureToothType.NoRest);
		}
	}
}
