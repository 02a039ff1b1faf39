/*
 * A dialog that edits the basic fee of a treatment row and the add-ons that go with it. The
 * constructor searches the control tree for controls whose integer Tag matches each unit in the
 * row and checks them. GetTreatmentUnitList later rebuilds a fresh unit list from the checked
 * controls, choosing codes by which basic fee is selected. NewTreatmentUnit reads names and scores
 * from the treatment master for the cure date kept in _dtCure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class BasicFeeForm : StandardForm
	{
		private System.ComponentModel.IContainer components = null;

		private System.DateTime _dtCure;
		private System.Windows.Forms.Button _btnCancel;
		private System.Windows.Forms.Button _btnOK;
		private System.Windows.Forms.GroupBox _gbBasicFee;
		private System.Windows.Forms.RadioButton _r51;
		private System.Windows.Forms.RadioButton _r1;
		private System.Windows.Forms.RadioButton _r40;
		private System.Windows.Forms.CheckBox _cbHandicap;
		private System.Windows.Forms.CheckBox _cbInfant;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton _r4;
		private System.Windows.Forms.RadioButton _r3;
		private System.Windows.Forms.RadioButton _r2;
		private System.Windows.Forms.CheckBox _cb90;
		private System.Windows.Forms.CheckBox _cb23;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown _num80;
		private System.Windows.Forms.RadioButton _r0;
		private System.Windows.Forms.RadioButton _r39;
		private System.Windows.Forms.RadioButton _r77;
		private System.Windows.Forms.RadioButton _r75;
		private System.Windows.Forms.RadioButton _r74;
		private System.Windows.Forms.RadioButton _r73;
		private System.Windows.Forms.RadioButton _r76;
		private System.Windows.Forms.RadioButton _r4356;
		private System.Windows.Forms.CheckBox _cb13;
		private System.Windows.Forms.RadioButton _r4702;
		private System.Windows.Forms.CheckBox _cbHouseCallHandicap;
		private System.Windows.Forms.CheckBox _cb83;

		public BasicFeeForm(TreatmentRow tr, System.DateTime dtCure)
		{
			this.InitializeComponent();

			_dtCure = dtCure;

			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
			{
				// Zero-score units that are not comments are skipped. This includes the zero-score
				// base unit that GetTreatmentUnitList adds, unless GlobalMethod.IsComment accepts
				// its code.
				if (tu.Score > 0 || GlobalMethod.IsComment(tu.CodeNumber))
				{
					SetControl(this.Controls, tu);
				}
			}

			if (Global.IsAfterChange(dtCure))
			{
				_cbHandicap.Text = "特別対応加算";
				_cbHouseCallHandicap.Text = "訪問特別対応加算";
			}

		}

		/// <summary>
		/// Depth-first search that returns true at the first control it sets, so each unit marks at
		/// most one control. A Tag above 10000 is reduced by 10000 and also matched at that value
		/// plus 50. For example, _cbHandicap's 10006 matches code 6 or 56, and _r2's 10002 matches
		/// 2 or 52.
		/// </summary>
		private bool SetControl(Control.ControlCollection cons, TreatmentUnit tu)
		{
			foreach (Control con in cons)
			{
				if (con.Tag is int)
				{
					int iTag = (int)con.Tag;
					int iAlias = 0;

					if (iTag > 10000)
					{
						iTag -= 10000;
						iAlias = iTag + 50;
					}

					// Code 78 is what GetTreatmentUnitList writes for _cb13 when no first-visit
					// fee is chosen.
					if (iTag == 13)
						iAlias = 78;

					if (iTag == tu.CodeNumber || iAlias == tu.CodeNumber)
					{
						if (con is RadioButton)
						{
							(con as RadioButton).Checked = true;
							return true;
						}
						else if (con is CheckBox)
						{
							(con as CheckBox).Checked = true;
							return true;
						}
						else if (con is NumericUpDown)
						{
							(con as NumericUpDown).Value = tu.Multiple;
							return true;
						}
					}
					else if (con == _cbInfant)
					{
						if (GlobalMethod.IsInfantExtraFee(tu.CodeNumber))
						{
							(con as CheckBox).Checked = true;

							if (tu.CodeNumber == 29 || tu.CodeNumber == 68)
							{
								_r2.Checked = true;
							}

							if (tu.CodeNumber == 30 || tu.CodeNumber == 69)
							{
								_r3.Checked = true;
							}

							if (tu.CodeNumber == 31 || tu.CodeNumber == 70)
							{
								_r4.Checked = true;
							}
							return true;
						}
					}
					else if (con == _cb83)
					{
						_cb83.Checked = (tu.CodeNumber == 83 || tu.CodeNumber == 84);
					}
				}

				// Recurses into child controls such as the group boxes; a hit below them ends the
				// search.
				if (SetControl(con.Controls, tu))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Looks up the name and score from the treatment master for _dtCure, with the score taken
		/// at AdditionalType.None.
		/// </summary>
		private TreatmentUnit NewTreatmentUnit(int iCodeNumber, int iMultiple)
		{
			return new TreatmentUnit()
			{
				CodeNumber = iCodeNumber,
				Multiple = iMultiple,
				Text = MasterBase.Master.Treatment.GetName(_dtCure, iCodeNumber, Global.Setting.TreatmentName),
				Score = MasterBase.Master.Treatment.GetScore(_dtCure, iCodeNumber, AdditionalType.None)
			};
		}

		public TreatmentUnitCollection GetTreatmentUnitList()
		{
			TreatmentUnitCollection tuc = new TreatmentUnitCollection();

			TreatmentUnit tu;

			// bShouni marks a first-visit fee (1, 39, 40 or 4356) and picks the lower code of each
			// add-on pair, e.g. 6 rather than 56. bShouni39 and bShouni40 feed _cb83.
			bool bShouni = false;
			bool bShouni39 = false;
			bool bShouni40 = false;

			// Only the first checked radio is used. A non-int Tag stops the scan with no fee
			// added.
			foreach (RadioButton rb in _gbBasicFee.Controls)
			{
				if (rb.Checked)
				{
					if (!(rb.Tag is int))
					{
						break;
					}

					tu = NewTreatmentUnit((int)rb.Tag, 1);

					if (tu.CodeNumber == 1 || tu.CodeNumber == 39 || tu.CodeNumber == 40 || tu.CodeNumber == 4356)
					{
						bShouni = true;
					}

					if (tu.CodeNumber == 39 || tu.CodeNumber == 73)
					{
						bShouni39 = true;
					}

					if (tu.CodeNumber == 40 || tu.CodeNumber == 74)
					{
						bShouni40 = true;
					}

					int iCodeNumber = 0;

					// Visit fees get a zero-score base unit placed before them: code 1 for 39 or
					// 40, code 51 for 73 or 74.
					if (tu.CodeNumber == 39 || tu.CodeNumber == 40)
					{
						iCodeNumber = 1;
					}
					else if (tu.CodeNumber == 73 || tu.CodeNumber == 74)
					{
						iCodeNumber = 51;
					}

					if (iCodeNumber > 0)
					{
						TreatmentUnit tu2 = NewTreatmentUnit(iCodeNumber, 1);
						tu2.Score = 0;
						tuc.Add(tu2);
					}

					tuc.Add(tu);

					// The _num80 count (0 to 6) becomes the Multiple of one code-80 unit, added
					// only when a basic fee was chosen.
					if (_num80.Value > 0)
					{
						tuc.Add(NewTreatmentUnit(80, (int)_num80.Value));
					}

					break;
				}
			}

			// The plain infant add-on applies only with no time add-on. With a time add-on, the
			// combined infant codes below are used instead.
			if (_cbInfant.Checked && _r0.Checked)
			{
				tuc.Add(NewTreatmentUnit(5 + (bShouni ? 0 : 50), 1));	// 5 or 55
			}

			if (_cbHandicap.Checked)
			{
				tuc.Add(NewTreatmentUnit(6 + (bShouni ? 0 : 50), 1));	// 6 or 56
			}

			if (_cbHouseCallHandicap.Checked)
			{
				tuc.Add(NewTreatmentUnit(81, 1));
			}

			// Each time add-on chooses among four codes. For _r2 these are 29 or 68 with infant,
			// and 2 or 52 without; bShouni selects the first of each pair.
			if (_r2.Checked)	// 時間外加算
			{
				if (_cbInfant.Checked)
				{
					tuc.Add(NewTreatmentUnit(bShouni ? 29 : 68, 1));
				}
				else
				{
					tuc.Add(NewTreatmentUnit(2 + (bShouni ? 0 : 50), 1));	// 2 or 52
				}
			}


			if (_r3.Checked)	// 休日加算
			{
				if (_cbInfant.Checked)
				{
					tuc.Add(NewTreatmentUnit(bShouni ? 30 : 69, 1));
				}
				else
				{
					tuc.Add(NewTreatmentUnit(3 + (bShouni ? 0 : 50), 1));	// 3 or 53
				}
			}

			if (_r4.Checked)	// 深夜加算
			{
				if (_cbInfant.Checked)
				{
					tuc.Add(NewTreatmentUnit(bShouni ? 31 : 70, 1));
				}
				else
				{
					tuc.Add(NewTreatmentUnit(4 + (bShouni ? 0 : 50), 1));	// 4 or 54
				}
			}

			if (_cb90.Checked)
			{
				tuc.Add(NewTreatmentUnit(90, 1));
			}

			if (_cb23.Checked)
			{
				tuc.Add(NewTreatmentUnit(23, 1));
			}

			// Without a first-visit fee, code 78 is added only after the change date; before it,
			// nothing is added.
			if (_cb13.Checked)
			{
				if (bShouni)
				{
					tuc.Add(NewTreatmentUnit(13, 1));
				}
				else if (Global.IsAfterChange(_dtCure))
				{
					tuc.Add(NewTreatmentUnit(78, 1));
				}
			}

			// Code 83 follows fee 39 or 73, and 84 follows 40 or 74. With any other fee the box
			// adds nothing.
			if (_cb83.Checked)
			{
				if (bShouni39)
				{
					tuc.Add(NewTreatmentUnit(83, 1));
				}

				if (bShouni40)
				{
					tuc.Add(NewTreatmentUnit(84, 1));
				}
			}

			return tuc;
		}


		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._btnCancel = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._gbBasicFee = new System.Windows.Forms.GroupBox();
			this._r4702 = new System.Windows.Forms.RadioButton();
			this._r76 = new System.Windows.Forms.RadioButton();
			this._r4356 = new System.Windows.Forms.RadioButton();
			this._r77 = new System.Windows.Forms.RadioButton();
			this._r75 = new System.Windows.Forms.RadioButton();
			this._r74 = new System.Windows.Forms.RadioButton();
			this._r73 = new System.Windows.Forms.RadioButton();
			this._r39 = new System.Windows.Forms.RadioButton();
			this._r40 = new System.Windows.Forms.RadioButton();
			this._r51 = new System.Windows.Forms.RadioButton();
			this._r1 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this._cbHandicap = new System.Windows.Forms.CheckBox();
			this._cbInfant = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._r0 = new System.Windows.Forms.RadioButton();
			this._r4 = new System.Windows.Forms.RadioButton();
			this._r3 = new System.Windows.Forms.RadioButton();
			this._r2 = new System.Windows.Forms.RadioButton();
			this._cb90 = new System.Windows.Forms.CheckBox();
			this._cb23 = new System.Windows.Forms.CheckBox();
			this._num80 = new System.Windows.Forms.NumericUpDown();
			this._cb13 = new System.Windows.Forms.CheckBox();
			this._cbHouseCallHandicap = new System.Windows.Forms.CheckBox();
			this._cb83 = new System.Windows.Forms.CheckBox();
			this._gbBasicFee.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._num80)).BeginInit();
			this.SuspendLayout();
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.Location = new System.Drawing.Point(285, 391);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(78, 28);
			this._btnCancel.TabIndex = 12;
			this._btnCancel.Text = "キャンセル";
			this._btnCancel.UseVisualStyleBackColor = true;
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.Location = new System.Drawing.Point(201, 391);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(78, 28);
			this._btnOK.TabIndex = 11;
			this._btnOK.Text = "OK";
			this._btnOK.UseVisualStyleBackColor = true;
			// 
			// _gbBasicFee
			// 
			this._gbBasicFee.Controls.Add(this._r4702);
			this._gbBasicFee.Controls.Add(this._r76);
			this._gbBasicFee.Controls.Add(this._r4356);
			this._gbBasicFee.Controls.Add(this._r77);
			this._gbBasicFee.Controls.Add(this._r75);
			this._gbBasicFee.Controls.Add(this._r74);
			this._gbBasicFee.Controls.Add(this._r73);
			this._gbBasicFee.Controls.Add(this._r39);
			this._gbBasicFee.Controls.Add(this._r40);
			this._gbBasicFee.Controls.Add(this._r51);
			this._gbBasicFee.Controls.Add(this._r1);
			this._gbBasicFee.Location = new System.Drawing.Point(12, 12);
			this._gbBasicFee.Name = "_gbBasicFee";
			this._gbBasicFee.Size = new System.Drawing.Size(150, 334);
			this._gbBasicFee.TabIndex = 0;
			this._gbBasicFee.TabStop = false;
			this._gbBasicFee.Text = "診療料";
			// 
			// _r4702
			// 
			this._r4702.AutoSize = true;
			this._r4702.Location = new System.Drawing.Point(9, 302);
			this._r4702.Name = "_r4702";
			this._r4702.Size = new System.Drawing.Size(86, 22);
			this._r4702.TabIndex = 10;
			this._r4702.TabStop = true;
			this._r4702.Tag = 4702;
			this._r4702.Text = "診療料なし";
			this._r4702.UseVisualStyleBackColor = true;
			// 
			// _r76
			// 
			this._r76.AutoSize = true;
			this._r76.Location = new System.Drawing.Point(9, 218);
			this._r76.Name = "_r76";
			this._r76.Size = new System.Drawing.Size(110, 22);
			this._r76.TabIndex = 7;
			this._r76.TabStop = true;
			this._r76.Tag = 76;
			this._r76.Text = "同日電話再診料";
			this._r76.UseVisualStyleBackColor = true;
			// 
			// _r4356
			// 
			this._r4356.AutoSize = true;
			this._r4356.Location = new System.Drawing.Point(9, 274);
			this._r4356.Name = "_r4356";
			this._r4356.Size = new System.Drawing.Size(74, 22);
			this._r4356.TabIndex = 9;
			this._r4356.TabStop = true;
			this._r4356.Tag = 4356;
			this._r4356.Text = "検診より";
			this._r4356.UseVisualStyleBackColor = true;
			// 
			// _r77
			// 
			this._r77.AutoSize = true;
			this._r77.Location = new System.Drawing.Point(9, 246);
			this._r77.Name = "_r77";
			this._r77.Size = new System.Drawing.Size(86, 22);
			this._r77.TabIndex = 8;
			this._r77.TabStop = true;
			this._r77.Tag = 77;
			this._r77.Text = "同日再診料";
			this._r77.UseVisualStyleBackColor = true;
			// 
			// _r75
			// 
			this._r75.AutoSize = true;
			this._r75.Location = new System.Drawing.Point(9, 190);
			this._r75.Name = "_r75";
			this._r75.Size = new System.Drawing.Size(86, 22);
			this._r75.TabIndex = 6;
			this._r75.TabStop = true;
			this._r75.Tag = 75;
			this._r75.Text = "電話再診料";
			this._r75.UseVisualStyleBackColor = true;
			// 
			// _r74
			// 
			this._r74.AutoSize = true;
			this._r74.Location = new System.Drawing.Point(9, 162);
			this._r74.Name = "_r74";
			this._r74.Size = new System.Drawing.Size(117, 22);
			this._r74.TabIndex = 5;
			this._r74.TabStop = true;
			this._r74.Tag = 74;
			this._r74.Text = "再診訪問診療料2";
			this._r74.UseVisualStyleBackColor = true;
			// 
			// _r73
			// 
			this._r73.AutoSize = true;
			this._r73.Location = new System.Drawing.Point(9, 134);
			this._r73.Name = "_r73";
			this._r73.Size = new System.Drawing.Size(117, 22);
			this._r73.TabIndex = 4;
			this._r73.TabStop = true;
			this._r73.Tag = 73;
			this._r73.Text = "再診訪問診療料1";
			this._r73.UseVisualStyleBackColor = true;
			// 
			// _r39
			// 
			this._r39.AutoSize = true;
			this._r39.Location = new System.Drawing.Point(9, 50);
			this._r39.Name = "_r39";
			this._r39.Size = new System.Drawing.Size(117, 22);
			this._r39.TabIndex = 1;
			this._r39.TabStop = true;
			this._r39.Tag = 39;
			this._r39.Text = "初診訪問診療料1";
			this._r39.UseVisualStyleBackColor = true;
			// 
			// _r40
			// 
			this._r40.AutoSize = true;
			this._r40.Location = new System.Drawing.Point(9, 78);
			this._r40.Name = "_r40";
			this._r40.Size = new System.Drawing.Size(117, 22);
			this._r40.TabIndex = 2;
			this._r40.TabStop = true;
			this._r40.Tag = 40;
			this._r40.Text = "初診訪問診療料2";
			this._r40.UseVisualStyleBackColor = true;
			// 
			// _r51
			// 
			this._r51.AutoSize = true;
			this._r51.Location = new System.Drawing.Point(9, 106);
			this._r51.Name = "_r51";
			this._r51.Size = new System.Drawing.Size(86, 22);
			this._r51.TabIndex = 3;
			this._r51.TabStop = true;
			this._r51.Tag = 51;
			this._r51.Text = "歯科再診料";
			this._r51.UseVisualStyleBackColor = true;
			// 
			// _r1
			// 
			this._r1.AutoSize = true;
			this._r1.Location = new System.Drawing.Point(9, 22);
			this._r1.Name = "_r1";
			this._r1.Size = new System.Drawing.Size(86, 22);
			this._r1.TabIndex = 0;
			this._r1.TabStop = true;
			this._r1.Tag = 1;
			this._r1.Text = "歯科初診料";
			this._r1.UseVisualStyleBackColor = true;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(171, 356);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 18);
			this.label1.TabIndex = 9;
			this.label1.Text = "診療時間加算";
			// 
			// _cbHandicap
			// 
			this._cbHandicap.AutoSize = true;
			this._cbHandicap.Location = new System.Drawing.Point(174, 185);
			this._cbHandicap.Name = "_cbHandicap";
			this._cbHandicap.Size = new System.Drawing.Size(106, 22);
			this._cbHandicap.TabIndex = 3;
			this._cbHandicap.Tag = 10006;
			this._cbHandicap.Text = "障害者加算(&H)";
			this._cbHandicap.UseVisualStyleBackColor = true;
			// 
			// _cbInfant
			// 
			this._cbInfant.AutoSize = true;
			this._cbInfant.Location = new System.Drawing.Point(174, 157);
			this._cbInfant.Name = "_cbInfant";
			this._cbInfant.Size = new System.Drawing.Size(102, 22);
			this._cbInfant.TabIndex = 2;
			this._cbInfant.Tag = 10005;
			this._cbInfant.Text = "乳幼児加算(&I)";
			this._cbInfant.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._r0);
			this.groupBox2.Controls.Add(this._r4);
			this.groupBox2.Controls.Add(this._r3);
			this.groupBox2.Controls.Add(this._r2);
			this.groupBox2.Location = new System.Drawing.Point(168, 12);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(149, 135);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "時間加算";
			// 
			// _r0
			// 
			this._r0.AutoSize = true;
			this._r0.Checked = true;
			this._r0.Location = new System.Drawing.Point(6, 24);
			this._r0.Name = "_r0";
			this._r0.Size = new System.Drawing.Size(67, 22);
			this._r0.TabIndex = 0;
			this._r0.TabStop = true;
			this._r0.Tag = 10000;
			this._r0.Text = "なし(&E)";
			this._r0.UseVisualStyleBackColor = true;
			// 
			// _r4
			// 
			this._r4.AutoSize = true;
			this._r4.Location = new System.Drawing.Point(6, 108);
			this._r4.Name = "_r4";
			this._r4.Size = new System.Drawing.Size(94, 22);
			this._r4.TabIndex = 3;
			this._r4.Tag = 10004;
			this._r4.Text = "深夜加算(&M)";
			this._r4.UseVisualStyleBackColor = true;
			// 
			// _r3
			// 
			this._r3.AutoSize = true;
			this._r3.Location = new System.Drawing.Point(6, 80);
			this._r3.Name = "_r3";
			this._r3.Size = new System.Drawing.Size(93, 22);
			this._r3.TabIndex = 2;
			this._r3.Tag = 10003;
			this._r3.Text = "休日加算(&O)";
			this._r3.UseVisualStyleBackColor = true;
			// 
			// _r2
			// 
			this._r2.AutoSize = true;
			this._r2.Location = new System.Drawing.Point(6, 52);
			this._r2.Name = "_r2";
			this._r2.Size = new System.Drawing.Size(104, 22);
			this._r2.TabIndex = 1;
			this._r2.Tag = 10002;
			this._r2.Text = "時間外加算(&A)";
			this._r2.UseVisualStyleBackColor = true;
			// 
			// _cb90
			// 
			this._cb90.AutoSize = true;
			this._cb90.Location = new System.Drawing.Point(174, 241);
			this._cb90.Name = "_cb90";
			this._cb90.Size = new System.Drawing.Size(166, 22);
			this._cb90.TabIndex = 5;
			this._cb90.Tag = 90;
			this._cb90.Text = "明細書発行体制等加算(&D)";
			this._cb90.UseVisualStyleBackColor = true;
			// 
			// _cb23
			// 
			this._cb23.AutoSize = true;
			this._cb23.Location = new System.Drawing.Point(174, 269);
			this._cb23.Name = "_cb23";
			this._cb23.Size = new System.Drawing.Size(177, 22);
			this._cb23.TabIndex = 6;
			this._cb23.Tag = 23;
			this._cb23.Text = "初診時歯科診療導入加算(&B)";
			this._cb23.UseVisualStyleBackColor = true;
			// 
			// _num80
			// 
			this._num80.Location = new System.Drawing.Point(266, 354);
			this._num80.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this._num80.Name = "_num80";
			this._num80.Size = new System.Drawing.Size(33, 25);
			this._num80.TabIndex = 10;
			this._num80.Tag = 80;
			// 
			// _cb13
			// 
			this._cb13.AutoSize = true;
			this._cb13.Location = new System.Drawing.Point(174, 297);
			this._cb13.Name = "_cb13";
			this._cb13.Size = new System.Drawing.Size(190, 22);
			this._cb13.TabIndex = 7;
			this._cb13.Tag = 13;
			this._cb13.Text = "歯科外来診療環境体制加算(&G)";
			this._cb13.UseVisualStyleBackColor = true;
			// 
			// _cbHouseCallHandicap
			// 
			this._cbHouseCallHandicap.AutoSize = true;
			this._cbHouseCallHandicap.Location = new System.Drawing.Point(174, 213);
			this._cbHouseCallHandicap.Name = "_cbHouseCallHandicap";
			this._cbHouseCallHandicap.Size = new System.Drawing.Size(126, 22);
			this._cbHouseCallHandicap.TabIndex = 4;
			this._cbHouseCallHandicap.Tag = 81;
			this._cbHouseCallHandicap.Text = "訪問障害者加算(&J)";
			this._cbHouseCallHandicap.UseVisualStyleBackColor = true;
			// 
			// _cb83
			// 
			this._cb83.AutoSize = true;
			this._cb83.Location = new System.Drawing.Point(174, 324);
			this._cb83.Name = "_cb83";
			this._cb83.Size = new System.Drawing.Size(175, 22);
			this._cb83.TabIndex = 8;
			this._cb83.Tag = 83;
			this._cb83.Text = "緊急加算(歯科訪問診療)(&R)";
			this._cb83.UseVisualStyleBackColor = true;
			// 
			// BasicFeeForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(375, 431);
			this.Controls.Add(this._cb83);
			this.Controls.Add(this._cbHouseCallHandicap);
			this.Controls.Add(this._cb13);
			this.Controls.Add(this._num80);
			this.Controls.Add(this._cbHandicap);
			this.Controls.Add(this._cbInfant);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._cb23);
			this.Controls.Add(this._cb90);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this._gbBasicFee);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BasicFeeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "基本診療料の編集";
			this._gbBasicFee.ResumeLayout(false);
			this._gbBasicFee.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._num80)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

	}
}
