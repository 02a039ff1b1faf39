/*
 * Windows Forms user control that draws a periodontal treatment chart on three tabs: basic steps
 * up to the sixth examination, examinations from the sixth onward, and SPT. It turns a
 * PTreatmentProgress into enabled and coloured buttons and combo boxes, and passes user clicks on
 * to public handler fields. Callers pass the current progress to SetProgress, which clears every
 * panel, enables the steps that fit the current examination count and picks a tab. SetHistory
 * should run afterwards, because it adds salmon frames and dates that SetProgress would otherwise
 * wipe. SetSurgicalOperationList fills the surgery combo boxes. Clear saves each button's designer
 * colour in its Tag so that SetControlState can restore the colour when a step becomes available.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	public class PActivityPaneG2 : UserControl, IPActivityPane
	{
		private Line _l19;
		private EffectiveButton _btnExamine6;
		private Line _l17;
		private EffectiveButton _btnSpecialMedicine3;
		private EffectiveButton _btnExamine5;
		private Line _l9;
		private Line _l51;
		private Line _l41;
		private EffectiveButton _btnSpecialMedicine2;
		private Line _l11;
		private EffectiveButton _btnExamine4;
		private Line _l8;
		private EffectiveButton _btnSpecialMedicine1;
		private EffectiveButton _btnExamine3;
		private Line _l5;
		private Line _l4;
		private EffectiveButton _btnReScaling;
		private EffectiveButton _btnExamine2;
		private Line _l2;
		private EffectiveButton _btnScaling;
		private Line _l1;
		private EffectiveButton _btnExamine1;
		private EffectiveButton _btnSRP;
		private EffectiveButton _btnPCur;
		/// <summary>
		/// Designer container, disposed in Dispose; the designer code shown never assigns it, so it
		/// stays null.
		/// </summary>
		private Container components = null;

		/// <summary>
		/// Public delegate fields rather than events; each click handler below checks its field for
		/// null before invoking it. Several buttons share one field, so subscribers must use sender
		/// to tell them apart.
		/// </summary>
		public EventHandler ExamineClicked;
		public EventHandler ConsultancyFeeClicked;
		public EventHandler ScalingClicked;
		public EventHandler SRPClicked;
		public EventHandler PCurClicked;
		public EventHandler ReScalingClicked;
		public EventHandler ReSRPClicked;
		public EventHandler RePCurClicked;
		public EventHandler SpecailMedicineClicked;
		public EventHandler HouseCallClicked;
		public EventHandler SPTClicked;
		public EventHandler SurgicalOperationClicked;
		public EventHandler SPTExamineClicked;
		public EventHandler SPTSurgicalOperationClicked;
		public EventHandler BasicTreatmentClicked;
		public EventHandler PartialExamineClicked;

		private Line _l111;
		private Line _l151;
		private EffectiveButton _btnConsultancyFee;
		private ComboBox _comSurgicalOperation1;
		private ComboBox _comSurgicalOperation2;
		private ComboBox _comSurgicalOperation3;
		private GarreRen.AllaRa.ExtendedLabel _la;
		private EffectiveButton _btnHouseCall;
		private Line _l42;
		private Line _l52;
		private ComboBox _comSRPCur1;
		private Line line2;
		private Line line6;
		private Line line7;
		private Line line8;
		private Line line9;
		private Line line11;
		private ComboBox _comSRPCur2;
		private Line line15;
		private Line line17;
		private ComboBox _comSRPCur3;
		private Panel _pa1;
		private Panel _pa3;
		private Line line12;
		private Line line18;
		private EffectiveButton _btnSPTExamine1;
		private EffectiveButton _btnSPT;
		private EffectiveButton _btnSPTExamine2;
		private Line line19;
		private ComboBox _comSurgicalOperationSPT;
		private EffectiveButton _btnConsultancyFeeSPT;
		private TabControl _tc;
		private TabPage _tpBasic;
		private TabPage _tpSPT;
		private TabPage _tpExt;
		private Panel _pa2;
		private EffectiveButton _btnExamineExt;
		private EffectiveButton _btnSpecialMedicineExt;
		private Line line27;
		private Line line31;
		private ComboBox _comSRPCurExt;
		private Line line36;
		private ComboBox _comSurgicalOperationExt;
		private EffectiveButton _btnPartialExamine1;
		private EffectiveButton _btnPartialExamine2;
		private EffectiveButton _btnPartialExamine3;
		private EffectiveButton _btnPartialExamineExt;
		/// <summary>
		/// Progress last passed to SetProgress; OnLoad, SetBasicTreamtment and _btnExamine_Click
		/// all dereference it, so it must be set before the control loads.
		/// </summary>
		private PTreatmentProgress _ptp;

		public PActivityPaneG2()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// Shows the plain "SRP"/"PCur" items only when progress is non-empty, has no SPT, is
			// at exactly three examinations and has both SRP and PCur in the OK state; every other
			// case offers the "再" (redo) pair.
			SetBasicTreamtment(_comSRPCur1, !(!_ptp.IsEmpty && _ptp.SPTCount == 0 && _ptp.ExamineCount == 3 && _ptp.SRP == PTreatmentState.OK && _ptp.PCur == PTreatmentState.OK));
			SetBasicTreamtment(_comSRPCur2, true);
			SetBasicTreamtment(_comSRPCur3, true);
			SetBasicTreamtment(_comSRPCurExt, true);
		}

		public void SetProgress(PTreatmentProgress ptp)
		{
			_ptp = ptp;
			// Clear greys and disables every button and combo box, so SetControlState only has to
			// re-enable what applies to this progress.
			Clear();
			SetControlState(ptp);

			// Set defult select item to first item.
			if (_comSurgicalOperation1.Items.Count > 0) _comSurgicalOperation1.SelectedIndex = 0;
			if (_comSurgicalOperation2.Items.Count > 0) _comSurgicalOperation2.SelectedIndex = 0;
			if (_comSurgicalOperation3.Items.Count > 0) _comSurgicalOperation3.SelectedIndex = 0;
			if (_comSurgicalOperationExt.Items.Count > 0) _comSurgicalOperationExt.SelectedIndex = 0;
			if (_comSRPCur1.Items.Count > 0) _comSRPCur1.SelectedIndex = 0;
			if (_comSRPCur2.Items.Count > 0) _comSRPCur2.SelectedIndex = 0;
			if (_comSRPCur3.Items.Count > 0) _comSRPCur3.SelectedIndex = 0;
			if (_comSRPCurExt.Items.Count > 0) _comSRPCurExt.SelectedIndex = 0;
			if (_comSurgicalOperationSPT.Items.Count > 0) _comSurgicalOperationSPT.SelectedIndex = 0;

			// Set Tab
			if (ptp.SPTCount > 0)
			{
				_tc.SelectedTab = _tpSPT;
			}
			else
			{
				// Example: ExamineCount 7 with no SPT opens the "6回目以降" tab; ExamineCount 4 opens
				// the basic tab.
				_tc.SelectedTab = ptp.ExamineCount >= 6 ? _tpExt : _tpBasic;
			}
		}

		public void SetHistory(PTreatmentHistory ph)
		{
			// Each SetHistoryN calls SetHistoryN-1 first, so frames build up: a count of 4 frames
			// examinations 1 to 4 and whatever steps SetHistory2 to SetHistory4 find done. Counts
			// above 6 apply the same marks as 6, and 0 marks nothing.
			switch (ph.ExamineDateList.Count)
			{
				case 1:
					SetHistory1(ph);
					break;
				case 2:
					SetHistory2(ph);
					break;
				case 3:
					SetHistory3(ph);
					break;
				case 4:
					SetHistory4(ph);
					break;
				case 5:
					SetHistory5(ph);
					break;
				case 6:
					SetHistory6(ph);
					break;
				case 0:
					break;
				default:
					SetHistoryExt(ph);
					break;
			}

			EffectiveButton[] btn = { _btnExamine1, _btnExamine2, _btnExamine3, _btnExamine4, _btnExamine5, _btnExamine6 };
			// Only the first six dates can go on the six numbered buttons. A DateTime with zero
			// ticks (the default value) adds no text. The "m" format is the month/day pattern of
			// the current culture.
			for (int i = 0; i < System.Math.Min(6, ph.ExamineDateList.Count); i++)
			{
				DateTime dt = (DateTime)ph.ExamineDateList[i];
				if (dt.Ticks > 0)
				{
					EffectiveButton b = btn[i];
					b.Text = b.Text + " " + dt.ToString("m");
				}
			}

			// 歯周病検査Ext
			if (ph.ExamineDateList.Count >= 6)
			{
				// The Ext button always shows the latest date in the list, that is, the last
				// entry.
				int idx = ph.ExamineDateList.Count;
				DateTime dt = (DateTime)ph.ExamineDateList[idx - 1];
				if (dt.Ticks > 0)
				{
					EffectiveButton b = _btnExamineExt;
					b.Text = b.Text + " " + dt.ToString("m");
				}
			}
		}

		private void SetHistory1(PTreatmentHistory ph)
		{
			// 歯周病検査_1
			_btnExamine1.FrameColor = Color.Salmon;
		}

		private void SetHistory2(PTreatmentHistory ph)
		{
			Color pastColor = Color.Salmon;

			SetHistory1(ph);

			// 歯周病検査_2
			_btnExamine2.FrameColor = pastColor;

			// スケーリング
			if (ph.Scaling == PTreatmentState.Done) _btnScaling.FrameColor = pastColor;
		}

		private void SetHistory3(PTreatmentHistory ph)
		{
			Color pastColor = Color.Salmon;

			SetHistory2(ph);

			// 歯周病検査_3
			_btnExamine3.FrameColor = pastColor;

			// PCur
			if (ph.PCur == PTreatmentState.Done) _btnPCur.FrameColor = pastColor;

			// SRP
			if (ph.SRP == PTreatmentState.Done) _btnSRP.FrameColor = pastColor;

			// 再スケーリング
			if (ph.ReScaling == PTreatmentState.Done && ph.PCur != PTreatmentState.Done && ph.SRP != PTreatmentState.Done) _btnReScaling.FrameColor = pastColor;
		}

		private void SetHistory4(PTreatmentHistory ph)
		{
			Color pastColor = Color.Salmon;

			SetHistory3(ph);

			// 歯周病検査_4
			_btnExamine4.FrameColor = pastColor;

			// 特定薬剤
			if (ph.SpecailMedicineStage.Contains(3)) _btnSpecialMedicine1.FrameColor = pastColor;

			// 外科手術
			if (ph.SurgicalOperation == 3) _comSurgicalOperation1.BackColor = pastColor;

		}

		private void SetHistory5(PTreatmentHistory ph)
		{
			Color pastColor = Color.Salmon;

			SetHistory4(ph);
			// 歯周病検査_5
			_btnExamine5.FrameColor = pastColor;

			// 特定薬剤
			if (ph.SpecailMedicineStage.Contains(4)) _btnSpecialMedicine2.FrameColor = pastColor;

			// 外科手術
			if (ph.SurgicalOperation == 4) _comSurgicalOperation2.BackColor = pastColor;
		}
		private void SetHistory6(PTreatmentHistory ph)
		{
			Color pastColor = Color.Salmon;

			SetHistory5(ph);

			// 歯周病検査_6
			_btnExamine6.FrameColor = pastColor;

			// 特定薬剤
			if (ph.SpecailMedicineStage.Contains(5)) _btnSpecialMedicine3.FrameColor = pastColor;

			// 外科手術
			if (ph.SurgicalOperation == 5) _comSurgicalOperation3.BackColor = pastColor;
		}

		private void SetHistoryExt(PTreatmentHistory ph)
		{
			SetHistory6(ph);
		}

		public void Clear()
		{
			Clear(_pa1);
			Clear(_pa2);
			Clear(_pa3);
			this.Invalidate(true);
		}

		private void Clear(Panel pa)
		{
			// The exact type test (GetType ==) skips subclasses as well as Line controls, which
			// stay untouched.
			for (int i = 0; i < pa.Controls.Count; i++)
			{
				if (pa.Controls[i].GetType() == typeof(EffectiveButton))
				{
					// The colour is saved only on the first Clear, while BackColor still holds the
					// designer colour; later calls would otherwise save the grey this method sets.
					if (pa.Controls[i].Tag == null)
					{
						pa.Controls[i].Tag = pa.Controls[i].BackColor;  // これをしとかないと、コントロールの全部都クリア時でなく、色を付けた時に以前の色で上書きしてしまうから、 Tag を使ってSetStateから色を変得るか、ずっと保存しとくかのどちらか。
					}
					EffectiveButton b = (EffectiveButton)pa.Controls[i];
					b.FrameColor = Color.Empty;
					pa.Controls[i].BackColor = SystemColors.Control;
					pa.Controls[i].Enabled = false;
				}
				else if (pa.Controls[i].GetType() == typeof(ComboBox))
				{
					pa.Controls[i].BackColor = SystemColors.Control;
					pa.Controls[i].Enabled = false;
				}
			}
		}

		/// <summary>
		/// The same array goes into all five surgery combos; an empty array leaves them empty, and
		/// SetProgress then skips selecting an item.
		/// </summary>
		public void SetSurgicalOperationList(object[] strs)
		{
			_comSurgicalOperation1.Items.Clear();
			_comSurgicalOperation2.Items.Clear();
			_comSurgicalOperation3.Items.Clear();
			_comSurgicalOperationExt.Items.Clear();
			_comSurgicalOperationSPT.Items.Clear();

			_comSurgicalOperation1.Items.AddRange(strs);
			_comSurgicalOperation2.Items.AddRange(strs);
			_comSurgicalOperation3.Items.AddRange(strs);
			_comSurgicalOperationExt.Items.AddRange(strs);
			_comSurgicalOperationSPT.Items.AddRange(strs);
		}

		/// <summary>
		/// Item order matters. Index 0 is the "歯周基本治療" header, which the change handler ignores.
		/// bRedo picks between the "再SRP"/"再PCur" and "SRP"/"PCur" pairs, then "再SC" follows.
		/// "歯周基本治療処置" is added only when BasicTreatment is OK. The texts must match the case labels
		/// in _comSRPCur_SelectedIndexChanged.
		/// </summary>
		private void SetBasicTreamtment(ComboBox com, bool bRedo)
		{
			com.Items.Clear();
			com.Items.Add("歯周基本治療");
			if (bRedo)
			{
				com.Items.Add("再SRP");
				com.Items.Add("再PCur");
			}
			else
			{
				com.Items.Add("SRP");
				com.Items.Add("PCur");
			}
			com.Items.Add("再SC");

			// 歯周基本治療処置がCheckされていれば出す。何回あっても出せるように。
			if (_ptp.BasicTreatment == PTreatmentState.OK)
				com.Items.Add("歯周基本治療処置");
			com.SelectedIndex = 0;
		}

		private void SetControlState(PTreatmentProgress ptp)
		{
			EffectiveButton[] btn = { _btnExamine1, _btnExamine2, _btnExamine3, _btnExamine4, _btnExamine5, _btnExamine6 };
			_btnHouseCall.Enabled = ptp.IsHouseCall;
			for (int i = 0; i < 6; i++)
			{
				string s = "歯周病検査(" + (i + 1).ToString() + "回目)";
				btn[i].Text = s;
				// With empty progress all six stay enabled, but only the first gets its colour
				// back (below).
				btn[i].Enabled = ptp.IsEmpty;
			}

			// Ext 6回目以降
			_btnExamineExt.Text = "歯周病検査";

			// Example: ExamineCount 8 gives the text "歯周病検査(8回目)".
			if (ptp.ExamineCount >= 6)
			{
				EffectiveButton b = _btnExamineExt;
				b.Text = b.Text + "(" + ptp.ExamineCount.ToString() + "回目)";
			}

			// Ptのない場合は初診なのでControlを変更する必要なし。
			if (ptp.IsEmpty)
			{
				this.SetControlState(_btnExamine1, PTreatmentState.OK, false);
				return;
			}

			// 指導料・その他
			this.SetControlState(_btnConsultancyFee, ptp.ConsultancyFee, true);

			// S.P.T.
			if (ptp.SPTCount > 0)
			{
				// 指導料
				this.SetControlState(_btnConsultancyFeeSPT, ptp.ConsultancyFee, true);

				// S.P.T.
				this.SetControlState(_btnSPT, ptp.SPT, true);

				// 精密検査
				this.SetControlState(_btnSPTExamine1, ptp.Examine, true);
				this.SetControlState(_btnSPTExamine2, ptp.Examine2, true);

				// 外科手術
				this.SetControlState(_comSurgicalOperationSPT, ptp.SurgicalOperation, true);
			}
			else
			{
				// S.P.T.
				this.SetControlState(_btnSPT, ptp.SPT, true);

				// In each case, earlier examinations are set to Done with bDisable false. They
				// stay enabled but grey, and _btnExamine_Click treats a grey button as a jump to
				// that past examination. Counts of 6 or more, and any other value not listed, take
				// the default branch, which uses the Ext tab controls.
				switch (ptp.ExamineCount)
				{
					case 0:
						// 歯周病検査_1
						this.SetControlState(_btnExamine1, ptp.Examine, true);

						break;
					case 1:
						// 歯周病検査_1
						this.SetControlState(_btnExamine1, PTreatmentState.Done, false);

						// 歯周病検査_2
						this.SetControlState(_btnExamine2, ptp.Examine, true);

						// スケーリング
						this.SetControlState(_btnScaling, ptp.Scaling, true);
						break;
					case 2:
						// 歯周病検査_1
						this.SetControlState(_btnExamine1, PTreatmentState.Done, false);

						// 歯周病検査_2
						this.SetControlState(_btnExamine2, PTreatmentState.Done, false);

						// 歯周病検査_3
						this.SetControlState(_btnExamine3, ptp.Examine, true);

						// 再スケーリング
						this.SetControlState(_btnReScaling, ptp.ReScaling, true);

						// SRP
						this.SetControlState(_btnSRP, ptp.SRP, true);

						// PCur
						this.SetControlState(_btnPCur, ptp.PCur, true);
						break;
					case 3:
						// 歯周病検査_1
						this.SetControlState(_btnExamine1, PTreatmentState.Done, false);

						// 歯周病検査_2
						this.SetControlState(_btnExamine2, PTreatmentState.Done, false);

						// 歯周病検査_3
						this.SetControlState(_btnExamine3, PTreatmentState.Done, false);

						// 歯周病検査_4
						this.SetControlState(_btnExamine4, ptp.Examine, true);

						{
							PTreatmentState pst = ptp.ReSRP;
							// If SRP and PCur are both still OK, the combo offers the first-time
							// items and is forced to OK; otherwise it offers the redo items with
							// the ReSRP state.
							if (ptp.SRP == PTreatmentState.OK && ptp.PCur == PTreatmentState.OK)
							{
								this.SetBasicTreamtment(_comSRPCur1, false);
								pst = PTreatmentState.OK;
							}
							else
							{
								this.SetBasicTreamtment(_comSRPCur1, true);
							}
							// 再SRP or 再PCur or 再SC or 歯周基本治療
							this.SetControlState(_comSRPCur1, pst, true);
						}

						// 特定薬剤
						this.SetControlState(_btnSpecialMedicine1, ptp.SpecailMedicine, true);

						// 手術
						this.SetControlState(_comSurgicalOperation1, ptp.SurgicalOperation, true);

						// 部分的再評価検査
						this.SetControlState(_btnPartialExamine1, ptp.PartialExamine, true);
						break;
					case 4:
						// 歯周病検査_1
						this.SetControlState(_btnExamine1, PTreatmentState.Done, false);

						// 歯周病検査_2
						this.SetControlState(_btnExamine2, PTreatmentState.Done, false);

						// 歯周病検査_3
						this.SetControlState(_btnExamine3, PTreatmentState.Done, false);

						// 歯周病検査_4
						this.SetControlState(_btnExamine4, PTreatmentState.Done, false);

						// 歯周病検査_5
						this.SetControlState(_btnExamine5, ptp.Examine, true);

						// 特定薬剤
						this.SetControlState(_btnSpecialMedicine2, ptp.SpecailMedicine, true);

						this.SetBasicTreamtment(_comSRPCur2, true);
						// 再SRP or 再PCur or 再SC or 歯周基本治療
						this.SetControlState(_comSRPCur2, ptp.ReSRP, true);

						// 手術
						this.SetControlState(_comSurgicalOperation2, ptp.SurgicalOperation, true);

						// 部分的再評価検査
						this.SetControlState(_btnPartialExamine2, ptp.PartialExamine, true);
						break;
					case 5:
						// 歯周病検査_1
						this.SetControlState(_btnExamine1, PTreatmentState.Done, false);

						// 歯周病検査_2
						this.SetControlState(_btnExamine2, PTreatmentState.Done, false);

						// 歯周病検査_3
						this.SetControlState(_btnExamine3, PTreatmentState.Done, false);

						// 歯周病検査_4
						this.SetControlState(_btnExamine4, PTreatmentState.Done, false);

						// 歯周病検査_5
						this.SetControlState(_btnExamine5, PTreatmentState.Done, false);

						// 歯周病検査_6
						this.SetControlState(_btnExamine6, ptp.Examine, true);

						// 特定薬剤
						this.SetControlState(_btnSpecialMedicine3, ptp.SpecailMedicine, true);

						this.SetBasicTreamtment(_comSRPCur3, true);
						// 再SRP or 再PCur or 再SC or 歯周基本治療
						this.SetControlState(_comSRPCur3, ptp.ReSRP, true);

						// 手術
						this.SetControlState(_comSurgicalOperation3, ptp.SurgicalOperation, true);

						// 歯周病検査Ext
						this.SetControlState(_btnExamineExt, PTreatmentState.OK, false);

						// 部分的再評価検査
						this.SetControlState(_btnPartialExamine3, ptp.PartialExamine, true);
						break;
					default:
						this.SetControlState(_btnExamineExt, PTreatmentState.OK, false);

						// 特定薬剤
						this.SetControlState(_btnSpecialMedicineExt, PTreatmentState.OK, true);

						this.SetBasicTreamtment(_comSRPCurExt, true);
						// 再SRP or 再PCur or 再SC or 歯周基本治療
						this.SetControlState(_comSRPCurExt, PTreatmentState.OK, false);

						// 手術
						this.SetControlState(_comSurgicalOperationExt, PTreatmentState.OK, false);

						// 部分的再評価検査
						this.SetControlState(_btnPartialExamineExt, PTreatmentState.OK, false);
						break;
				}
			}
		}

		/// <summary>
		/// No or Done greys the control, and bDisable decides whether it stays clickable. OK
		/// restores the colour saved by Clear, when there is one, and enables the control. A state
		/// not listed here leaves the control as Clear left it.
		/// </summary>
		private void SetControlState(Control c, PTreatmentState pts, bool bDisable)
		{
			switch (pts)
			{
				case PTreatmentState.No:
				case PTreatmentState.Done:
					c.BackColor = SystemColors.Control;
					c.Enabled = !bDisable;
					break;
				case PTreatmentState.OK:
					// 以前の色を入れる。
					if (c.Tag != null)
					{
						c.BackColor = (Color)c.Tag;
					}
					c.Enabled = true;
					break;
			}
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose (disposing true) releases the component container; the base
			// class is disposed in both cases.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Designer layout: _pa1 sits on the basic tab, _pa2 on the Ext tab and _pa3 on the SPT
		/// tab, and these are the three panels that Clear walks. Buttons that do the same job share
		/// one click handler.
		/// </summary>
		private void InitializeComponent()
		{
			this._comSurgicalOperation1 = new System.Windows.Forms.ComboBox();
			this._comSurgicalOperation2 = new System.Windows.Forms.ComboBox();
			this._comSurgicalOperation3 = new System.Windows.Forms.ComboBox();
			this._comSRPCur1 = new System.Windows.Forms.ComboBox();
			this._comSRPCur2 = new System.Windows.Forms.ComboBox();
			this._comSRPCur3 = new System.Windows.Forms.ComboBox();
			this._pa1 = new System.Windows.Forms.Panel();
			this._pa3 = new System.Windows.Forms.Panel();
			this._comSurgicalOperationSPT = new System.Windows.Forms.ComboBox();
			this._tc = new System.Windows.Forms.TabControl();
			this._tpBasic = new System.Windows.Forms.TabPage();
			this._tpExt = new System.Windows.Forms.TabPage();
			this._pa2 = new System.Windows.Forms.Panel();
			this._comSRPCurExt = new System.Windows.Forms.ComboBox();
			this._comSurgicalOperationExt = new System.Windows.Forms.ComboBox();
			this._tpSPT = new System.Windows.Forms.TabPage();
			this._btnPartialExamine3 = new GarreRen.AllaRa.EffectiveButton();
			this._btnPartialExamine2 = new GarreRen.AllaRa.EffectiveButton();
			this._btnPartialExamine1 = new GarreRen.AllaRa.EffectiveButton();
			this._btnSRP = new GarreRen.AllaRa.EffectiveButton();
			this.line15 = new GarreRen.AllaRa.Line();
			this._btnPCur = new GarreRen.AllaRa.EffectiveButton();
			this._btnExamine1 = new GarreRen.AllaRa.EffectiveButton();
			this.line17 = new GarreRen.AllaRa.Line();
			this._l1 = new GarreRen.AllaRa.Line();
			this._btnScaling = new GarreRen.AllaRa.EffectiveButton();
			this._l2 = new GarreRen.AllaRa.Line();
			this._btnExamine2 = new GarreRen.AllaRa.EffectiveButton();
			this.line9 = new GarreRen.AllaRa.Line();
			this._btnReScaling = new GarreRen.AllaRa.EffectiveButton();
			this._l4 = new GarreRen.AllaRa.Line();
			this.line11 = new GarreRen.AllaRa.Line();
			this._l5 = new GarreRen.AllaRa.Line();
			this._btnExamine3 = new GarreRen.AllaRa.EffectiveButton();
			this.line8 = new GarreRen.AllaRa.Line();
			this._btnSpecialMedicine1 = new GarreRen.AllaRa.EffectiveButton();
			this.line7 = new GarreRen.AllaRa.Line();
			this._l8 = new GarreRen.AllaRa.Line();
			this.line6 = new GarreRen.AllaRa.Line();
			this._btnExamine4 = new GarreRen.AllaRa.EffectiveButton();
			this._l11 = new GarreRen.AllaRa.Line();
			this.line2 = new GarreRen.AllaRa.Line();
			this._btnSpecialMedicine2 = new GarreRen.AllaRa.EffectiveButton();
			this._l41 = new GarreRen.AllaRa.Line();
			this._l52 = new GarreRen.AllaRa.Line();
			this._l51 = new GarreRen.AllaRa.Line();
			this._l42 = new GarreRen.AllaRa.Line();
			this._l9 = new GarreRen.AllaRa.Line();
			this._btnHouseCall = new GarreRen.AllaRa.EffectiveButton();
			this._btnExamine5 = new GarreRen.AllaRa.EffectiveButton();
			this._btnSpecialMedicine3 = new GarreRen.AllaRa.EffectiveButton();
			this._l17 = new GarreRen.AllaRa.Line();
			this._btnExamine6 = new GarreRen.AllaRa.EffectiveButton();
			this._l19 = new GarreRen.AllaRa.Line();
			this._btnConsultancyFee = new GarreRen.AllaRa.EffectiveButton();
			this._l111 = new GarreRen.AllaRa.Line();
			this._l151 = new GarreRen.AllaRa.Line();
			this._btnPartialExamineExt = new GarreRen.AllaRa.EffectiveButton();
			this._btnExamineExt = new GarreRen.AllaRa.EffectiveButton();
			this._btnSpecialMedicineExt = new GarreRen.AllaRa.EffectiveButton();
			this.line27 = new GarreRen.AllaRa.Line();
			this.line31 = new GarreRen.AllaRa.Line();
			this.line36 = new GarreRen.AllaRa.Line();
			this._btnConsultancyFeeSPT = new GarreRen.AllaRa.EffectiveButton();
			this.line12 = new GarreRen.AllaRa.Line();
			this.line18 = new GarreRen.AllaRa.Line();
			this._btnSPTExamine1 = new GarreRen.AllaRa.EffectiveButton();
			this._btnSPT = new GarreRen.AllaRa.EffectiveButton();
			this._btnSPTExamine2 = new GarreRen.AllaRa.EffectiveButton();
			this.line19 = new GarreRen.AllaRa.Line();
			this._la = new GarreRen.AllaRa.ExtendedLabel();
			this._pa1.SuspendLayout();
			this._pa3.SuspendLayout();
			this._tc.SuspendLayout();
			this._tpBasic.SuspendLayout();
			this._tpExt.SuspendLayout();
			this._pa2.SuspendLayout();
			this._tpSPT.SuspendLayout();
			this.SuspendLayout();
			// 
			// _comSurgicalOperation1
			// 
			this._comSurgicalOperation1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSurgicalOperation1.Location = new System.Drawing.Point(251, 168);
			this._comSurgicalOperation1.Name = "_comSurgicalOperation1";
			this._comSurgicalOperation1.Size = new System.Drawing.Size(128, 20);
			this._comSurgicalOperation1.TabIndex = 47;
			this._comSurgicalOperation1.SelectedIndexChanged += new System.EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
			// 
			// _comSurgicalOperation2
			// 
			this._comSurgicalOperation2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSurgicalOperation2.Location = new System.Drawing.Point(247, 267);
			this._comSurgicalOperation2.Name = "_comSurgicalOperation2";
			this._comSurgicalOperation2.Size = new System.Drawing.Size(128, 20);
			this._comSurgicalOperation2.TabIndex = 52;
			this._comSurgicalOperation2.SelectedIndexChanged += new System.EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
			// 
			// _comSurgicalOperation3
			// 
			this._comSurgicalOperation3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSurgicalOperation3.Location = new System.Drawing.Point(247, 363);
			this._comSurgicalOperation3.Name = "_comSurgicalOperation3";
			this._comSurgicalOperation3.Size = new System.Drawing.Size(128, 20);
			this._comSurgicalOperation3.TabIndex = 57;
			this._comSurgicalOperation3.SelectedIndexChanged += new System.EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
			// 
			// _comSRPCur1
			// 
			this._comSRPCur1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSRPCur1.Location = new System.Drawing.Point(113, 182);
			this._comSRPCur1.Name = "_comSRPCur1";
			this._comSRPCur1.Size = new System.Drawing.Size(128, 20);
			this._comSRPCur1.TabIndex = 46;
			this._comSRPCur1.SelectedIndexChanged += new System.EventHandler(this._comSRPCur_SelectedIndexChanged);
			// 
			// _comSRPCur2
			// 
			this._comSRPCur2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSRPCur2.Location = new System.Drawing.Point(113, 278);
			this._comSRPCur2.Name = "_comSRPCur2";
			this._comSRPCur2.Size = new System.Drawing.Size(128, 20);
			this._comSRPCur2.TabIndex = 51;
			this._comSRPCur2.SelectedIndexChanged += new System.EventHandler(this._comSRPCur_SelectedIndexChanged);
			// 
			// _comSRPCur3
			// 
			this._comSRPCur3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSRPCur3.Location = new System.Drawing.Point(113, 374);
			this._comSRPCur3.Name = "_comSRPCur3";
			this._comSRPCur3.Size = new System.Drawing.Size(128, 20);
			this._comSRPCur3.TabIndex = 56;
			this._comSRPCur3.SelectedIndexChanged += new System.EventHandler(this._comSRPCur_SelectedIndexChanged);
			// 
			// _pa1
			// 
			this._pa1.BackColor = System.Drawing.SystemColors.Control;
			this._pa1.Controls.Add(this._btnPartialExamine3);
			this._pa1.Controls.Add(this._btnPartialExamine2);
			this._pa1.Controls.Add(this._btnPartialExamine1);
			this._pa1.Controls.Add(this._btnSRP);
			this._pa1.Controls.Add(this.line15);
			this._pa1.Controls.Add(this._btnPCur);
			this._pa1.Controls.Add(this._btnExamine1);
			this._pa1.Controls.Add(this.line17);
			this._pa1.Controls.Add(this._l1);
			this._pa1.Controls.Add(this._comSRPCur3);
			this._pa1.Controls.Add(this._btnScaling);
			this._pa1.Controls.Add(this._l2);
			this._pa1.Controls.Add(this._btnExamine2);
			this._pa1.Controls.Add(this.line9);
			this._pa1.Controls.Add(this._btnReScaling);
			this._pa1.Controls.Add(this._l4);
			this._pa1.Controls.Add(this.line11);
			this._pa1.Controls.Add(this._l5);
			this._pa1.Controls.Add(this._comSRPCur2);
			this._pa1.Controls.Add(this._btnExamine3);
			this._pa1.Controls.Add(this.line8);
			this._pa1.Controls.Add(this._btnSpecialMedicine1);
			this._pa1.Controls.Add(this.line7);
			this._pa1.Controls.Add(this._l8);
			this._pa1.Controls.Add(this.line6);
			this._pa1.Controls.Add(this._btnExamine4);
			this._pa1.Controls.Add(this._l11);
			this._pa1.Controls.Add(this.line2);
			this._pa1.Controls.Add(this._btnSpecialMedicine2);
			this._pa1.Controls.Add(this._comSRPCur1);
			this._pa1.Controls.Add(this._l41);
			this._pa1.Controls.Add(this._l52);
			this._pa1.Controls.Add(this._l51);
			this._pa1.Controls.Add(this._l42);
			this._pa1.Controls.Add(this._l9);
			this._pa1.Controls.Add(this._btnHouseCall);
			this._pa1.Controls.Add(this._btnExamine5);
			this._pa1.Controls.Add(this._comSurgicalOperation3);
			this._pa1.Controls.Add(this._btnSpecialMedicine3);
			this._pa1.Controls.Add(this._comSurgicalOperation2);
			this._pa1.Controls.Add(this._l17);
			this._pa1.Controls.Add(this._comSurgicalOperation1);
			this._pa1.Controls.Add(this._btnExamine6);
			this._pa1.Controls.Add(this._l19);
			this._pa1.Controls.Add(this._btnConsultancyFee);
			this._pa1.Controls.Add(this._l111);
			this._pa1.Controls.Add(this._l151);
			this._pa1.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pa1.Location = new System.Drawing.Point(3, 3);
			this._pa1.Name = "_pa1";
			this._pa1.Size = new System.Drawing.Size(387, 456);
			this._pa1.TabIndex = 1;
			// 
			// _pa3
			// 
			this._pa3.AutoScroll = true;
			this._pa3.Controls.Add(this._btnConsultancyFeeSPT);
			this._pa3.Controls.Add(this.line12);
			this._pa3.Controls.Add(this.line18);
			this._pa3.Controls.Add(this._btnSPTExamine1);
			this._pa3.Controls.Add(this._btnSPT);
			this._pa3.Controls.Add(this._btnSPTExamine2);
			this._pa3.Controls.Add(this.line19);
			this._pa3.Controls.Add(this._comSurgicalOperationSPT);
			this._pa3.Dock = System.Windows.Forms.DockStyle.Top;
			this._pa3.Location = new System.Drawing.Point(3, 3);
			this._pa3.Name = "_pa3";
			this._pa3.Size = new System.Drawing.Size(387, 179);
			this._pa3.TabIndex = 0;
			// 
			// _comSurgicalOperationSPT
			// 
			this._comSurgicalOperationSPT.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSurgicalOperationSPT.Location = new System.Drawing.Point(12, 87);
			this._comSurgicalOperationSPT.Name = "_comSurgicalOperationSPT";
			this._comSurgicalOperationSPT.Size = new System.Drawing.Size(357, 20);
			this._comSurgicalOperationSPT.TabIndex = 14;
			this._comSurgicalOperationSPT.SelectedIndexChanged += new System.EventHandler(this._comSurgicalOperationSPT_SelectedIndexChanged);
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tpBasic);
			this._tc.Controls.Add(this._tpExt);
			this._tc.Controls.Add(this._tpSPT);
			this._tc.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tc.Location = new System.Drawing.Point(0, 24);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(401, 488);
			this._tc.TabIndex = 1;
			// 
			// _tpBasic
			// 
			this._tpBasic.Controls.Add(this._pa1);
			this._tpBasic.Location = new System.Drawing.Point(4, 22);
			this._tpBasic.Name = "_tpBasic";
			this._tpBasic.Padding = new System.Windows.Forms.Padding(3);
			this._tpBasic.Size = new System.Drawing.Size(393, 462);
			this._tpBasic.TabIndex = 0;
			this._tpBasic.Text = "基本";
			this._tpBasic.UseVisualStyleBackColor = true;
			// 
			// _tpExt
			// 
			this._tpExt.Controls.Add(this._pa2);
			this._tpExt.Location = new System.Drawing.Point(4, 22);
			this._tpExt.Name = "_tpExt";
			this._tpExt.Padding = new System.Windows.Forms.Padding(3);
			this._tpExt.Size = new System.Drawing.Size(393, 462);
			this._tpExt.TabIndex = 2;
			this._tpExt.Text = "歯周検査6回目以降";
			this._tpExt.UseVisualStyleBackColor = true;
			// 
			// _pa2
			// 
			this._pa2.BackColor = System.Drawing.SystemColors.Control;
			this._pa2.Controls.Add(this._btnPartialExamineExt);
			this._pa2.Controls.Add(this._btnExamineExt);
			this._pa2.Controls.Add(this._btnSpecialMedicineExt);
			this._pa2.Controls.Add(this.line27);
			this._pa2.Controls.Add(this.line31);
			this._pa2.Controls.Add(this._comSRPCurExt);
			this._pa2.Controls.Add(this.line36);
			this._pa2.Controls.Add(this._comSurgicalOperationExt);
			this._pa2.Dock = System.Windows.Forms.DockStyle.Fill;
			this._pa2.Location = new System.Drawing.Point(3, 3);
			this._pa2.Name = "_pa2";
			this._pa2.Size = new System.Drawing.Size(387, 456);
			this._pa2.TabIndex = 2;
			// 
			// _comSRPCurExt
			// 
			this._comSRPCurExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSRPCurExt.Location = new System.Drawing.Point(113, 58);
			this._comSRPCurExt.Name = "_comSRPCurExt";
			this._comSRPCurExt.Size = new System.Drawing.Size(128, 20);
			this._comSRPCurExt.TabIndex = 5;
			this._comSRPCurExt.SelectedIndexChanged += new System.EventHandler(this._comSRPCur_SelectedIndexChanged);
			// 
			// _comSurgicalOperationExt
			// 
			this._comSurgicalOperationExt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comSurgicalOperationExt.Location = new System.Drawing.Point(247, 58);
			this._comSurgicalOperationExt.Name = "_comSurgicalOperationExt";
			this._comSurgicalOperationExt.Size = new System.Drawing.Size(128, 20);
			this._comSurgicalOperationExt.TabIndex = 6;
			this._comSurgicalOperationExt.SelectedIndexChanged += new System.EventHandler(this._comSurgicalOperation_SelectedIndexChanged);
			// 
			// _tpSPT
			// 
			this._tpSPT.BackColor = System.Drawing.SystemColors.Control;
			this._tpSPT.Controls.Add(this._pa3);
			this._tpSPT.Location = new System.Drawing.Point(4, 22);
			this._tpSPT.Name = "_tpSPT";
			this._tpSPT.Padding = new System.Windows.Forms.Padding(3);
			this._tpSPT.Size = new System.Drawing.Size(393, 462);
			this._tpSPT.TabIndex = 1;
			this._tpSPT.Text = "SPT";
			// 
			// _btnPartialExamine3
			// 
			this._btnPartialExamine3.BackColor = System.Drawing.Color.LightSteelBlue;
			this._btnPartialExamine3.Enabled = false;
			this._btnPartialExamine3.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnPartialExamine3.FrameColor = System.Drawing.Color.Empty;
			this._btnPartialExamine3.Location = new System.Drawing.Point(247, 392);
			this._btnPartialExamine3.Name = "_btnPartialExamine3";
			this._btnPartialExamine3.Size = new System.Drawing.Size(128, 24);
			this._btnPartialExamine3.TabIndex = 62;
			this._btnPartialExamine3.Text = "部分的再評価検査";
			this._btnPartialExamine3.UseVisualStyleBackColor = false;
			this._btnPartialExamine3.Click += new System.EventHandler(this._btnPartialExamine_Click);
			// 
			// _btnPartialExamine2
			// 
			this._btnPartialExamine2.BackColor = System.Drawing.Color.LightSteelBlue;
			this._btnPartialExamine2.Enabled = false;
			this._btnPartialExamine2.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnPartialExamine2.FrameColor = System.Drawing.Color.Empty;
			this._btnPartialExamine2.Location = new System.Drawing.Point(247, 296);
			this._btnPartialExamine2.Name = "_btnPartialExamine2";
			this._btnPartialExamine2.Size = new System.Drawing.Size(128, 24);
			this._btnPartialExamine2.TabIndex = 61;
			this._btnPartialExamine2.Text = "部分的再評価検査";
			this._btnPartialExamine2.UseVisualStyleBackColor = false;
			this._btnPartialExamine2.Click += new System.EventHandler(this._btnPartialExamine_Click);
			// 
			// _btnPartialExamine1
			// 
			this._btnPartialExamine1.BackColor = System.Drawing.Color.LightSteelBlue;
			this._btnPartialExamine1.Enabled = false;
			this._btnPartialExamine1.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnPartialExamine1.FrameColor = System.Drawing.Color.Empty;
			this._btnPartialExamine1.Location = new System.Drawing.Point(251, 198);
			this._btnPartialExamine1.Name = "_btnPartialExamine1";
			this._btnPartialExamine1.Size = new System.Drawing.Size(128, 24);
			this._btnPartialExamine1.TabIndex = 60;
			this._btnPartialExamine1.Text = "部分的再評価検査";
			this._btnPartialExamine1.UseVisualStyleBackColor = false;
			this._btnPartialExamine1.Click += new System.EventHandler(this._btnPartialExamine_Click);
			// 
			// _btnSRP
			// 
			this._btnSRP.BackColor = System.Drawing.Color.LightCyan;
			this._btnSRP.Enabled = false;
			this._btnSRP.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSRP.FrameColor = System.Drawing.Color.Empty;
			this._btnSRP.Location = new System.Drawing.Point(3, 99);
			this._btnSRP.Name = "_btnSRP";
			this._btnSRP.Size = new System.Drawing.Size(104, 24);
			this._btnSRP.TabIndex = 41;
			this._btnSRP.Text = "SRP";
			this._btnSRP.UseVisualStyleBackColor = false;
			this._btnSRP.Click += new System.EventHandler(this._btnSRP_Click);
			// 
			// line15
			// 
			this.line15.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line15.Location = new System.Drawing.Point(171, 400);
			this.line15.Name = "line15";
			this.line15.Size = new System.Drawing.Size(16, 19);
			this.line15.TabIndex = 30;
			this.line15.TabStop = false;
			// 
			// _btnPCur
			// 
			this._btnPCur.BackColor = System.Drawing.Color.LightCyan;
			this._btnPCur.Enabled = false;
			this._btnPCur.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnPCur.FrameColor = System.Drawing.Color.Empty;
			this._btnPCur.Location = new System.Drawing.Point(115, 99);
			this._btnPCur.Name = "_btnPCur";
			this._btnPCur.Size = new System.Drawing.Size(128, 24);
			this._btnPCur.TabIndex = 42;
			this._btnPCur.Text = "PCur";
			this._btnPCur.UseVisualStyleBackColor = false;
			this._btnPCur.Click += new System.EventHandler(this._btnPCur_Click);
			// 
			// _btnExamine1
			// 
			this._btnExamine1.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamine1.Enabled = false;
			this._btnExamine1.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamine1.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamine1.FrameColor = System.Drawing.Color.Empty;
			this._btnExamine1.Location = new System.Drawing.Point(3, 3);
			this._btnExamine1.Name = "_btnExamine1";
			this._btnExamine1.Size = new System.Drawing.Size(240, 24);
			this._btnExamine1.TabIndex = 36;
			this._btnExamine1.Text = "歯周病検査(1回目)";
			this._btnExamine1.UseVisualStyleBackColor = false;
			this._btnExamine1.Click += new System.EventHandler(this._btnExamine_Click);
			// 
			// line17
			// 
			this.line17.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line17.Location = new System.Drawing.Point(171, 347);
			this.line17.Name = "line17";
			this.line17.Size = new System.Drawing.Size(16, 24);
			this.line17.TabIndex = 27;
			this.line17.TabStop = false;
			// 
			// _l1
			// 
			this._l1.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l1.Location = new System.Drawing.Point(171, 27);
			this._l1.Name = "_l1";
			this._l1.Size = new System.Drawing.Size(16, 8);
			this._l1.TabIndex = 0;
			this._l1.TabStop = false;
			// 
			// _btnScaling
			// 
			this._btnScaling.BackColor = System.Drawing.Color.LightCyan;
			this._btnScaling.Enabled = false;
			this._btnScaling.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnScaling.FrameColor = System.Drawing.Color.Empty;
			this._btnScaling.Location = new System.Drawing.Point(3, 35);
			this._btnScaling.Name = "_btnScaling";
			this._btnScaling.Size = new System.Drawing.Size(240, 24);
			this._btnScaling.TabIndex = 38;
			this._btnScaling.Text = "スケーリング";
			this._btnScaling.UseVisualStyleBackColor = false;
			this._btnScaling.Click += new System.EventHandler(this._btnScaling_Click);
			// 
			// _l2
			// 
			this._l2.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l2.Location = new System.Drawing.Point(171, 59);
			this._l2.Name = "_l2";
			this._l2.Size = new System.Drawing.Size(16, 8);
			this._l2.TabIndex = 1;
			this._l2.TabStop = false;
			// 
			// _btnExamine2
			// 
			this._btnExamine2.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamine2.Enabled = false;
			this._btnExamine2.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamine2.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamine2.FrameColor = System.Drawing.Color.Empty;
			this._btnExamine2.Location = new System.Drawing.Point(3, 67);
			this._btnExamine2.Name = "_btnExamine2";
			this._btnExamine2.Size = new System.Drawing.Size(376, 24);
			this._btnExamine2.TabIndex = 40;
			this._btnExamine2.Text = "歯周病検査(2回目)";
			this._btnExamine2.UseVisualStyleBackColor = false;
			this._btnExamine2.Click += new System.EventHandler(this._btnExamine_Click);
			// 
			// line9
			// 
			this.line9.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line9.Location = new System.Drawing.Point(171, 304);
			this.line9.Name = "line9";
			this.line9.Size = new System.Drawing.Size(16, 19);
			this.line9.TabIndex = 21;
			this.line9.TabStop = false;
			// 
			// _btnReScaling
			// 
			this._btnReScaling.BackColor = System.Drawing.Color.PaleGreen;
			this._btnReScaling.Enabled = false;
			this._btnReScaling.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnReScaling.FrameColor = System.Drawing.Color.Empty;
			this._btnReScaling.Location = new System.Drawing.Point(251, 99);
			this._btnReScaling.Name = "_btnReScaling";
			this._btnReScaling.Size = new System.Drawing.Size(128, 24);
			this._btnReScaling.TabIndex = 43;
			this._btnReScaling.Text = "再スケーリング";
			this._btnReScaling.UseVisualStyleBackColor = false;
			this._btnReScaling.Click += new System.EventHandler(this._btnReScaling_Click);
			// 
			// _l4
			// 
			this._l4.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l4.Location = new System.Drawing.Point(43, 91);
			this._l4.Name = "_l4";
			this._l4.Size = new System.Drawing.Size(16, 8);
			this._l4.TabIndex = 2;
			this._l4.TabStop = false;
			// 
			// line11
			// 
			this.line11.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line11.Location = new System.Drawing.Point(171, 251);
			this.line11.Name = "line11";
			this.line11.Size = new System.Drawing.Size(16, 23);
			this.line11.TabIndex = 18;
			this.line11.TabStop = false;
			// 
			// _l5
			// 
			this._l5.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l5.Location = new System.Drawing.Point(43, 123);
			this._l5.Name = "_l5";
			this._l5.Size = new System.Drawing.Size(16, 8);
			this._l5.TabIndex = 5;
			this._l5.TabStop = false;
			// 
			// _btnExamine3
			// 
			this._btnExamine3.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamine3.Enabled = false;
			this._btnExamine3.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamine3.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamine3.FrameColor = System.Drawing.Color.Empty;
			this._btnExamine3.Location = new System.Drawing.Point(3, 131);
			this._btnExamine3.Name = "_btnExamine3";
			this._btnExamine3.Size = new System.Drawing.Size(376, 24);
			this._btnExamine3.TabIndex = 44;
			this._btnExamine3.Text = "歯周病検査(3回目)";
			this._btnExamine3.UseVisualStyleBackColor = false;
			this._btnExamine3.Click += new System.EventHandler(this._btnExamine_Click);
			// 
			// line8
			// 
			this.line8.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line8.Location = new System.Drawing.Point(43, 299);
			this.line8.Name = "line8";
			this.line8.Size = new System.Drawing.Size(16, 24);
			this.line8.TabIndex = 20;
			this.line8.TabStop = false;
			// 
			// _btnSpecialMedicine1
			// 
			this._btnSpecialMedicine1.BackColor = System.Drawing.Color.LightCyan;
			this._btnSpecialMedicine1.Enabled = false;
			this._btnSpecialMedicine1.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSpecialMedicine1.FrameColor = System.Drawing.Color.Empty;
			this._btnSpecialMedicine1.Location = new System.Drawing.Point(3, 179);
			this._btnSpecialMedicine1.Name = "_btnSpecialMedicine1";
			this._btnSpecialMedicine1.Size = new System.Drawing.Size(104, 24);
			this._btnSpecialMedicine1.TabIndex = 45;
			this._btnSpecialMedicine1.Text = "特定薬剤";
			this._btnSpecialMedicine1.UseVisualStyleBackColor = false;
			this._btnSpecialMedicine1.Click += new System.EventHandler(this._btnSpecialMedicine_Click);
			// 
			// line7
			// 
			this.line7.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line7.Location = new System.Drawing.Point(43, 251);
			this.line7.Name = "line7";
			this.line7.Size = new System.Drawing.Size(16, 24);
			this.line7.TabIndex = 17;
			this.line7.TabStop = false;
			// 
			// _l8
			// 
			this._l8.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l8.Location = new System.Drawing.Point(43, 155);
			this._l8.Name = "_l8";
			this._l8.Size = new System.Drawing.Size(16, 24);
			this._l8.TabIndex = 8;
			this._l8.TabStop = false;
			// 
			// line6
			// 
			this.line6.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line6.Location = new System.Drawing.Point(171, 208);
			this.line6.Name = "line6";
			this.line6.Size = new System.Drawing.Size(16, 19);
			this.line6.TabIndex = 12;
			this.line6.TabStop = false;
			// 
			// _btnExamine4
			// 
			this._btnExamine4.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamine4.Enabled = false;
			this._btnExamine4.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamine4.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamine4.FrameColor = System.Drawing.Color.Empty;
			this._btnExamine4.Location = new System.Drawing.Point(3, 227);
			this._btnExamine4.Name = "_btnExamine4";
			this._btnExamine4.Size = new System.Drawing.Size(376, 24);
			this._btnExamine4.TabIndex = 49;
			this._btnExamine4.Text = "歯周病検査(4回目)";
			this._btnExamine4.UseVisualStyleBackColor = false;
			this._btnExamine4.Click += new System.EventHandler(this._btnExamine_Click);
			// 
			// _l11
			// 
			this._l11.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l11.Location = new System.Drawing.Point(43, 203);
			this._l11.Name = "_l11";
			this._l11.Size = new System.Drawing.Size(16, 24);
			this._l11.TabIndex = 11;
			this._l11.TabStop = false;
			// 
			// line2
			// 
			this.line2.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line2.Location = new System.Drawing.Point(171, 155);
			this.line2.Name = "line2";
			this.line2.Size = new System.Drawing.Size(16, 24);
			this.line2.TabIndex = 9;
			this.line2.TabStop = false;
			// 
			// _btnSpecialMedicine2
			// 
			this._btnSpecialMedicine2.BackColor = System.Drawing.Color.LightCyan;
			this._btnSpecialMedicine2.Enabled = false;
			this._btnSpecialMedicine2.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSpecialMedicine2.FrameColor = System.Drawing.Color.Empty;
			this._btnSpecialMedicine2.Location = new System.Drawing.Point(5, 275);
			this._btnSpecialMedicine2.Name = "_btnSpecialMedicine2";
			this._btnSpecialMedicine2.Size = new System.Drawing.Size(102, 24);
			this._btnSpecialMedicine2.TabIndex = 50;
			this._btnSpecialMedicine2.Text = "特定薬剤";
			this._btnSpecialMedicine2.UseVisualStyleBackColor = false;
			this._btnSpecialMedicine2.Click += new System.EventHandler(this._btnSpecialMedicine_Click);
			// 
			// _l41
			// 
			this._l41.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l41.Location = new System.Drawing.Point(171, 91);
			this._l41.Name = "_l41";
			this._l41.Size = new System.Drawing.Size(16, 8);
			this._l41.TabIndex = 3;
			this._l41.TabStop = false;
			// 
			// _l52
			// 
			this._l52.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l52.Location = new System.Drawing.Point(307, 123);
			this._l52.Name = "_l52";
			this._l52.Size = new System.Drawing.Size(16, 8);
			this._l52.TabIndex = 7;
			this._l52.TabStop = false;
			// 
			// _l51
			// 
			this._l51.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l51.Location = new System.Drawing.Point(171, 123);
			this._l51.Name = "_l51";
			this._l51.Size = new System.Drawing.Size(16, 8);
			this._l51.TabIndex = 6;
			this._l51.TabStop = false;
			// 
			// _l42
			// 
			this._l42.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l42.Location = new System.Drawing.Point(307, 91);
			this._l42.Name = "_l42";
			this._l42.Size = new System.Drawing.Size(16, 8);
			this._l42.TabIndex = 4;
			this._l42.TabStop = false;
			// 
			// _l9
			// 
			this._l9.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l9.Location = new System.Drawing.Point(307, 155);
			this._l9.Name = "_l9";
			this._l9.Size = new System.Drawing.Size(16, 10);
			this._l9.TabIndex = 10;
			this._l9.TabStop = false;
			// 
			// _btnHouseCall
			// 
			this._btnHouseCall.BackColor = System.Drawing.Color.Orange;
			this._btnHouseCall.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnHouseCall.FrameColor = System.Drawing.Color.Empty;
			this._btnHouseCall.Location = new System.Drawing.Point(251, 35);
			this._btnHouseCall.Name = "_btnHouseCall";
			this._btnHouseCall.Size = new System.Drawing.Size(128, 24);
			this._btnHouseCall.TabIndex = 39;
			this._btnHouseCall.Text = "訪問指導";
			this._btnHouseCall.UseVisualStyleBackColor = false;
			this._btnHouseCall.Click += new System.EventHandler(this._btnHouseCall_Click);
			// 
			// _btnExamine5
			// 
			this._btnExamine5.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamine5.Enabled = false;
			this._btnExamine5.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamine5.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamine5.FrameColor = System.Drawing.Color.Empty;
			this._btnExamine5.Location = new System.Drawing.Point(3, 323);
			this._btnExamine5.Name = "_btnExamine5";
			this._btnExamine5.Size = new System.Drawing.Size(376, 24);
			this._btnExamine5.TabIndex = 54;
			this._btnExamine5.Text = "歯周病検査(5回目)";
			this._btnExamine5.UseVisualStyleBackColor = false;
			this._btnExamine5.Click += new System.EventHandler(this._btnExamine_Click);
			// 
			// _btnSpecialMedicine3
			// 
			this._btnSpecialMedicine3.BackColor = System.Drawing.Color.LightCyan;
			this._btnSpecialMedicine3.Enabled = false;
			this._btnSpecialMedicine3.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSpecialMedicine3.FrameColor = System.Drawing.Color.Empty;
			this._btnSpecialMedicine3.Location = new System.Drawing.Point(3, 371);
			this._btnSpecialMedicine3.Name = "_btnSpecialMedicine3";
			this._btnSpecialMedicine3.Size = new System.Drawing.Size(104, 24);
			this._btnSpecialMedicine3.TabIndex = 55;
			this._btnSpecialMedicine3.Text = "特定薬剤";
			this._btnSpecialMedicine3.UseVisualStyleBackColor = false;
			this._btnSpecialMedicine3.Click += new System.EventHandler(this._btnSpecialMedicine_Click);
			// 
			// _l17
			// 
			this._l17.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l17.Location = new System.Drawing.Point(43, 347);
			this._l17.Name = "_l17";
			this._l17.Size = new System.Drawing.Size(16, 24);
			this._l17.TabIndex = 26;
			this._l17.TabStop = false;
			// 
			// _btnExamine6
			// 
			this._btnExamine6.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamine6.Enabled = false;
			this._btnExamine6.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamine6.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamine6.FrameColor = System.Drawing.Color.Empty;
			this._btnExamine6.Location = new System.Drawing.Point(3, 419);
			this._btnExamine6.Name = "_btnExamine6";
			this._btnExamine6.Size = new System.Drawing.Size(376, 24);
			this._btnExamine6.TabIndex = 59;
			this._btnExamine6.Text = "歯周病検査(6回目)";
			this._btnExamine6.UseVisualStyleBackColor = false;
			this._btnExamine6.Click += new System.EventHandler(this._btnExamine_Click);
			// 
			// _l19
			// 
			this._l19.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l19.Location = new System.Drawing.Point(43, 395);
			this._l19.Name = "_l19";
			this._l19.Size = new System.Drawing.Size(16, 24);
			this._l19.TabIndex = 29;
			this._l19.TabStop = false;
			// 
			// _btnConsultancyFee
			// 
			this._btnConsultancyFee.BackColor = System.Drawing.Color.Orange;
			this._btnConsultancyFee.Enabled = false;
			this._btnConsultancyFee.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnConsultancyFee.FrameColor = System.Drawing.Color.Empty;
			this._btnConsultancyFee.Location = new System.Drawing.Point(251, 3);
			this._btnConsultancyFee.Name = "_btnConsultancyFee";
			this._btnConsultancyFee.Size = new System.Drawing.Size(128, 24);
			this._btnConsultancyFee.TabIndex = 37;
			this._btnConsultancyFee.Text = "指導料・その他";
			this._btnConsultancyFee.UseVisualStyleBackColor = false;
			this._btnConsultancyFee.Click += new System.EventHandler(this._btnConsultancyFee_Click);
			// 
			// _l111
			// 
			this._l111.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l111.Location = new System.Drawing.Point(307, 251);
			this._l111.Name = "_l111";
			this._l111.Size = new System.Drawing.Size(16, 10);
			this._l111.TabIndex = 19;
			this._l111.TabStop = false;
			// 
			// _l151
			// 
			this._l151.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this._l151.Location = new System.Drawing.Point(307, 347);
			this._l151.Name = "_l151";
			this._l151.Size = new System.Drawing.Size(16, 10);
			this._l151.TabIndex = 28;
			this._l151.TabStop = false;
			// 
			// _btnPartialExamineExt
			// 
			this._btnPartialExamineExt.BackColor = System.Drawing.Color.LightSteelBlue;
			this._btnPartialExamineExt.Enabled = false;
			this._btnPartialExamineExt.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnPartialExamineExt.FrameColor = System.Drawing.Color.Empty;
			this._btnPartialExamineExt.Location = new System.Drawing.Point(247, 84);
			this._btnPartialExamineExt.Name = "_btnPartialExamineExt";
			this._btnPartialExamineExt.Size = new System.Drawing.Size(128, 24);
			this._btnPartialExamineExt.TabIndex = 61;
			this._btnPartialExamineExt.Text = "部分的再評価検査";
			this._btnPartialExamineExt.UseVisualStyleBackColor = false;
			this._btnPartialExamineExt.Click += new System.EventHandler(this._btnPartialExamine_Click);
			// 
			// _btnExamineExt
			// 
			this._btnExamineExt.BackColor = System.Drawing.SystemColors.Info;
			this._btnExamineExt.Enabled = false;
			this._btnExamineExt.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnExamineExt.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnExamineExt.FrameColor = System.Drawing.Color.Empty;
			this._btnExamineExt.Location = new System.Drawing.Point(3, 7);
			this._btnExamineExt.Name = "_btnExamineExt";
			this._btnExamineExt.Size = new System.Drawing.Size(376, 24);
			this._btnExamineExt.TabIndex = 0;
			this._btnExamineExt.Text = "歯周病検査";
			this._btnExamineExt.UseVisualStyleBackColor = false;
			this._btnExamineExt.Click += new System.EventHandler(this._btnExamineExt_Click);
			// 
			// _btnSpecialMedicineExt
			// 
			this._btnSpecialMedicineExt.BackColor = System.Drawing.Color.LightCyan;
			this._btnSpecialMedicineExt.Enabled = false;
			this._btnSpecialMedicineExt.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSpecialMedicineExt.FrameColor = System.Drawing.Color.Empty;
			this._btnSpecialMedicineExt.Location = new System.Drawing.Point(3, 55);
			this._btnSpecialMedicineExt.Name = "_btnSpecialMedicineExt";
			this._btnSpecialMedicineExt.Size = new System.Drawing.Size(104, 24);
			this._btnSpecialMedicineExt.TabIndex = 4;
			this._btnSpecialMedicineExt.Text = "特定薬剤";
			this._btnSpecialMedicineExt.UseVisualStyleBackColor = false;
			this._btnSpecialMedicineExt.Click += new System.EventHandler(this._btnSpecialMedicine_Click);
			// 
			// line27
			// 
			this.line27.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line27.Location = new System.Drawing.Point(43, 31);
			this.line27.Name = "line27";
			this.line27.Size = new System.Drawing.Size(16, 24);
			this.line27.TabIndex = 1;
			this.line27.TabStop = false;
			// 
			// line31
			// 
			this.line31.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line31.Location = new System.Drawing.Point(171, 31);
			this.line31.Name = "line31";
			this.line31.Size = new System.Drawing.Size(16, 24);
			this.line31.TabIndex = 2;
			this.line31.TabStop = false;
			// 
			// line36
			// 
			this.line36.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line36.Location = new System.Drawing.Point(307, 31);
			this.line36.Name = "line36";
			this.line36.Size = new System.Drawing.Size(16, 24);
			this.line36.TabIndex = 3;
			this.line36.TabStop = false;
			// 
			// _btnConsultancyFeeSPT
			// 
			this._btnConsultancyFeeSPT.BackColor = System.Drawing.Color.Orange;
			this._btnConsultancyFeeSPT.Enabled = false;
			this._btnConsultancyFeeSPT.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnConsultancyFeeSPT.FrameColor = System.Drawing.Color.Empty;
			this._btnConsultancyFeeSPT.Location = new System.Drawing.Point(241, 3);
			this._btnConsultancyFeeSPT.Name = "_btnConsultancyFeeSPT";
			this._btnConsultancyFeeSPT.Size = new System.Drawing.Size(128, 24);
			this._btnConsultancyFeeSPT.TabIndex = 38;
			this._btnConsultancyFeeSPT.Text = "指導料";
			this._btnConsultancyFeeSPT.UseVisualStyleBackColor = false;
			this._btnConsultancyFeeSPT.Click += new System.EventHandler(this._btnConsultancyFee_Click);
			// 
			// line12
			// 
			this.line12.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line12.Location = new System.Drawing.Point(181, 61);
			this.line12.Name = "line12";
			this.line12.Size = new System.Drawing.Size(16, 20);
			this.line12.TabIndex = 13;
			this.line12.TabStop = false;
			// 
			// line18
			// 
			this.line18.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line18.Location = new System.Drawing.Point(181, 27);
			this.line18.Name = "line18";
			this.line18.Size = new System.Drawing.Size(16, 6);
			this.line18.TabIndex = 11;
			this.line18.TabStop = false;
			// 
			// _btnSPTExamine1
			// 
			this._btnSPTExamine1.BackColor = System.Drawing.SystemColors.Info;
			this._btnSPTExamine1.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSPTExamine1.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnSPTExamine1.FrameColor = System.Drawing.Color.Empty;
			this._btnSPTExamine1.Location = new System.Drawing.Point(12, 35);
			this._btnSPTExamine1.Name = "_btnSPTExamine1";
			this._btnSPTExamine1.Size = new System.Drawing.Size(357, 24);
			this._btnSPTExamine1.TabIndex = 12;
			this._btnSPTExamine1.Text = "精密検査";
			this._btnSPTExamine1.UseVisualStyleBackColor = false;
			this._btnSPTExamine1.Click += new System.EventHandler(this._btnSPTExamine_Click);
			// 
			// _btnSPT
			// 
			this._btnSPT.BackColor = System.Drawing.Color.LightSkyBlue;
			this._btnSPT.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSPT.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnSPT.FrameColor = System.Drawing.Color.Empty;
			this._btnSPT.Location = new System.Drawing.Point(12, 3);
			this._btnSPT.Name = "_btnSPT";
			this._btnSPT.Size = new System.Drawing.Size(223, 24);
			this._btnSPT.TabIndex = 10;
			this._btnSPT.Text = "SPT";
			this._btnSPT.UseVisualStyleBackColor = false;
			this._btnSPT.Click += new System.EventHandler(this._btnSPT_Click);
			// 
			// _btnSPTExamine2
			// 
			this._btnSPTExamine2.BackColor = System.Drawing.SystemColors.Info;
			this._btnSPTExamine2.Font = new System.Drawing.Font("メイリオ", 9F);
			this._btnSPTExamine2.ForeColor = System.Drawing.SystemColors.InfoText;
			this._btnSPTExamine2.FrameColor = System.Drawing.Color.Empty;
			this._btnSPTExamine2.Location = new System.Drawing.Point(12, 142);
			this._btnSPTExamine2.Name = "_btnSPTExamine2";
			this._btnSPTExamine2.Size = new System.Drawing.Size(357, 24);
			this._btnSPTExamine2.TabIndex = 19;
			this._btnSPTExamine2.Text = "精密検査";
			this._btnSPTExamine2.UseVisualStyleBackColor = false;
			this._btnSPTExamine2.Click += new System.EventHandler(this._btnSPTExamine_Click);
			// 
			// line19
			// 
			this.line19.LineDirection = GarreRen.AllaRa.LineDirection.Vertical;
			this.line19.Location = new System.Drawing.Point(181, 113);
			this.line19.Name = "line19";
			this.line19.Size = new System.Drawing.Size(16, 25);
			this.line19.TabIndex = 15;
			this.line19.TabStop = false;
			// 
			// _la
			// 
			this._la.BackColor = System.Drawing.SystemColors.Info;
			this._la.BorderColor = System.Drawing.Color.Empty;
			this._la.Dock = System.Windows.Forms.DockStyle.Top;
			this._la.ForeColor = System.Drawing.SystemColors.InfoText;
			this._la.Location = new System.Drawing.Point(0, 0);
			this._la.Name = "_la";
			this._la.ShowBorder = false;
			this._la.Size = new System.Drawing.Size(401, 24);
			this._la.TabIndex = 0;
			this._la.Text = "歯周治療チャート";
			this._la.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PActivityPaneG2
			// 
			this.Controls.Add(this._tc);
			this.Controls.Add(this._la);
			this.Name = "PActivityPaneG2";
			this.Size = new System.Drawing.Size(401, 512);
			this._pa1.ResumeLayout(false);
			this._pa3.ResumeLayout(false);
			this._tc.ResumeLayout(false);
			this._tpBasic.ResumeLayout(false);
			this._tpExt.ResumeLayout(false);
			this._pa2.ResumeLayout(false);
			this._tpSPT.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		private void _btnExamine_Click(object sender, EventArgs e)
		{
			if (ExamineClicked != null)
			{
				Button b = (Button)sender;
				ExamineEventArgs ea = new ExamineEventArgs();
				ea.New = _ptp.IsEmpty;
				// When Util.StripText returns exactly one token, it is parsed as the examination
				// index, and int.Parse throws on text that isn't a number. Any other token count
				// leaves Index at its default.
				string[] toks = Util.StripText(b.Name);
				if (toks.Length == 1)
				{
					ea.Index = int.Parse(toks[0]);
				}

				// A grey button on existing progress means a past examination, so the event asks
				// to jump there rather than record a new one.
				if (!_ptp.IsEmpty && b.BackColor == SystemColors.Control)
				{
					// For examination 1 on a first visit, the user chooses: Yes jumps, No sets New
					// so billing restarts from the first-visit fee, and Cancel (the default
					// button) returns without raising the event.
					if (_ptp.FirstTime && ea.Index == 1)
					{
						DialogResult dr = MessageBox.Show("１回目の歯周検査に移動しますか？それとも初診料から算定しますか？移動する場合は「はい」を、初診料から算定する場合は「いいえ」を、操作を中止する場合は「キャンセル」をクリックして下さい。", Global.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
						switch (dr)
						{
							case DialogResult.Yes:
								ea.Jump = true;
								break;
							case DialogResult.No:
								ea.New = true;
								break;
							case DialogResult.Cancel:
								return;
						}
					}
					else
					{
						ea.Jump = true;
					}
				}
				ExamineClicked(sender, ea);
			}
		}

		private void _btnScaling_Click(object sender, EventArgs e)
		{
			if (ScalingClicked != null)
			{
				ScalingClicked(sender, e);
			}
		}

		private void _btnReScaling_Click(object sender, EventArgs e)
		{
			if (ReScalingClicked != null)
			{
				ReScalingClicked(sender, e);
			}
		}


		private void _btnSRP_Click(object sender, EventArgs e)
		{
			if (SRPClicked != null)
			{
				SRPClicked(sender, e);
			}
		}

		private void _btnPCur_Click(object sender, EventArgs e)
		{
			if (PCurClicked != null)
			{
				PCurClicked(sender, e);
			}
		}

		private void _btnSpecialMedicine_Click(object sender, EventArgs e)
		{
			if (SpecailMedicineClicked != null)
			{
				SpecailMedicineClicked(sender, e);
			}
		}

		private void _btnOpe_Click(object sender, EventArgs e)
		{
			if (SurgicalOperationClicked != null)
			{
				SurgicalOperationClicked(sender, e);
			}
		}

		private void _comSurgicalOperation_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SurgicalOperationClicked != null)
			{
				SurgicalOperationClicked(sender, e);
			}
		}

		private void _btnConsultancyFee_Click(object sender, EventArgs e)
		{
			if (ConsultancyFeeClicked != null)
			{
				ConsultancyFeeClicked(sender, e);
			}
		}

		private void _btnHouseCall_Click(object sender, System.EventArgs e)
		{
			if (HouseCallClicked != null)
			{
				HouseCallClicked(sender, e);
			}
		}

		private void _comSRPCur_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ComboBox com = (ComboBox)sender;
			// Index 0 is the header item and raises nothing; every other item is matched by its
			// exact text as added in SetBasicTreamtment.
			if (com.SelectedIndex > 0)
			{
				switch (com.SelectedItem.ToString())
				{
					case "SRP":
						if (SRPClicked != null)
						{
							SRPClicked(sender, e);
						}
						break;
					case "PCur":
						if (PCurClicked != null)
						{
							PCurClicked(sender, e);
						}
						break;
					case "再SRP":
						if (ReSRPClicked != null)
						{
							ReSRPClicked(sender, e);
						}
						break;
					case "再PCur":
						if (RePCurClicked != null)
						{
							RePCurClicked(sender, e);
						}
						break;
					case "再SC":
						if (ReScalingClicked != null)
						{
							ReScalingClicked(sender, e);
						}
						break;
					case "歯周基本治療処置":
						if (BasicTreatmentClicked != null)
						{
							BasicTreatmentClicked(sender, e);
						}

						break;
				}
			}
		}

		private void _btnSPT_Click(object sender, EventArgs e)
		{
			if (SPTClicked != null)
			{
				SPTClicked(sender, e);
			}

		}

		private void _btnSPTExamine_Click(object sender, EventArgs e)
		{
			if (SPTExamineClicked != null)
			{
				SPTExamineClicked(sender, e);
			}

		}

		private void _comSurgicalOperationSPT_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SPTSurgicalOperationClicked != null)
			{
				SPTSurgicalOperationClicked(sender, e);
			}
		}

		private void _btnExamineExt_Click(object sender, EventArgs e)
		{
			if (ExamineClicked != null)
			{
				// Unlike the numbered examination buttons, this raises the event with New, Index
				// and Jump left at their default values.
				ExamineEventArgs ea = new ExamineEventArgs();
				ExamineClicked(sender, ea);
			}
		}

		private void _btnPartialExamine_Click(object sender, EventArgs e)
		{
			if (PartialExamineClicked != null)
			{
				// Shared by all four partial re-examination buttons; subscribers tell them apart
				// by sender.
				PartialExamineClicked(sender, e);
			}

		}
	}
}
