/*
 * A user control for picking teeth and a disease and then committing them. A RegionSelector holds
 * the teeth, a list box holds the disease names, and a bottom panel holds the appendix text, the
 * series check box and the commit and reject buttons, which raise Commit and Reject. SetData fills
 * the list from the master, or from the CompanionItem's destinations when one is set. SetPMode
 * fills it from the P (and optionally G) disease groups instead. The _bPMode flag links SetPMode,
 * ResetPMode, SetSpecialTeeth and the list's selection handler. SetSpecialTeeth only pre-selects
 * the done teeth when SetPMode has already set that flag, so it must be called after SetPMode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 部位 (歯式) と傷病名を選んで登録する欄です。歯式は RegionSelector、傷病名は一覧から選びます。
	/// </summary>
	public class ToothSelector : UserControl
	{
		#region Fields
		/// <summary>
		/// Both buttons raise their event with this control as sender, and only when a handler is
		/// attached.
		/// </summary>
		public ClickEventHandler Commit;
		public ClickEventHandler Reject;
		/// <summary>
		/// When non-null, SetData lists only the codes parsed from this item's DestinationList.
		/// Clear drops it and reloads the normal list.
		/// </summary>
		private CompanionItem _ci;
		/// <summary>
		/// Zero or less means no code. The DiseaseUnit getter falls back to this code, and SetPMode
		/// selects the row whose code equals it.
		/// </summary>
		private int _iDiseaseCodeNumber;
		private PatientData _pd;
		// Set by SetPMode: the disease list holds periodontal diseases only, and the done teeth
		// given to SetSpecialTeeth become the first selection.
		private bool _bPMode;
		/// <summary>
		/// Kept here because the Outline property has no getter. SetSpecialTeeth drops done teeth
		/// that are outside this collection.
		/// </summary>
		private ToothCollection _tcOutline;
		private System.ComponentModel.IContainer components;
		private RegionSelector _rs;
		private ListBox _lbDisease;
		private Panel _paBottom;
		private Label _laAppendix;
		private TextBox _tbAppendix;
		private CheckBox _cbSeries;
		private Button _btnCommit;
		private Button _btnReject;
		private ToolTip _tt;
		#endregion

		#region Properties
		public bool ActivateToolTip
		{
			get { return this._tt.Active; }
			set { this._tt.Active = value; }
		}
		/// <summary>
		/// null 以外のとき、この併発傷病名の変更先だけを選ばせます (SetData で一覧に反映)。
		/// </summary>
		public CompanionItem CompanionItem
		{
			get { return this._ci; }
			set { this._ci = value; }
		}
		/// <summary>
		/// P の傷病名コード (一覧で選ばれていないときの傷病名)
		/// </summary>
		public int DiseaseCodeNumber
		{
			get { return this._iDiseaseCodeNumber; }
			set { this._iDiseaseCodeNumber = value; }
		}
		public ToothCollection Teeth
		{
			// This is the RegionSelector's own collection, so adding to it, as SetSpecialTeeth
			// does, changes the selection directly.
			get { return this._rs.Teeth; }
			set { this._rs.Teeth = value; }
		}
		public ToothCollection Outline
		{
			set
			{
				this._tcOutline = value;
				this._rs.Outline = value;
			}
		}
		public bool PrimaryTooth
		{
			set { this._rs.PrimaryTooth = value; }
		}
		/// <summary>
		/// 選ばれた傷病名。一覧で選ばれていなければ DiseaseCodeNumber の傷病名、それもなければ null。
		/// </summary>
		public DiseaseUnit DiseaseUnit
		{
			get
			{
				// A copy, so the committed site does not share the list's item.
				if (this._lbDisease.SelectedItem != null)
					return new DiseaseUnit((DiseaseUnit)this._lbDisease.SelectedItem);
				// For example, with no row selected and the code set to 5, a new unit is built
				// from code 5 and its Karte name from the master.
				if (this._iDiseaseCodeNumber > 0)
					return new DiseaseUnit(this._iDiseaseCodeNumber, MasterBase.Master.Disease.GetName(this._iDiseaseCodeNumber, MasterName.Karte));
				return null;
			}
		}
		/// <summary>
		/// 傷病名の前に付ける部位の付記 (SiteUnit.Appendix)
		/// </summary>
		public string RegionAppendix
		{
			get { return this._tbAppendix.Text; }
		}
		public bool Series
		{
			get { return this._cbSeries.Checked; }
		}
		/// <summary>
		/// 義歯の傷病名で、選んだ歯に義歯下の残根が含まれるとき true (SmartPane の判定と同じ)。
		/// </summary>
		public bool InvalidTeeth
		{
			get
			{
				DiseaseUnit du = this.DiseaseUnit;
				// If there is no disease or no remaining-root data, the getter returns false
				// instead of failing.
				if (du == null || this._pd == null || this._pd.Karte == null || this._pd.Karte.RemainingRootOnDenture == null)
					return false;
				DiseaseItem dit = MasterBase.Master.GetDiseaseItem(du.CodeNumber);
				// True only when the master item exists, is a denture disease, and Teeth.Contain
				// reports the remaining-root teeth.
				return dit != null && dit.IsDenture && this.Teeth.Contain(this._pd.Karte.RemainingRootOnDenture);
			}
		}
		#endregion

		public ToothSelector()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// 歯、外形、傷病名の選択、付記と連続を消します。併発傷病名の変更中だったときは通常の一覧に戻します。
		/// </summary>
		public void Clear()
		{
			this._rs.Clear();
			// The field is cleared so a later SetSpecialTeeth no longer filters done teeth by an
			// old outline.
			this._tcOutline = null;
			this._lbDisease.ClearSelected();
			this._tbAppendix.Text = "";
			this._cbSeries.Checked = false;
			this._iDiseaseCodeNumber = 0;
			// The list is reloaded only when leaving companion mode; otherwise the items stay and
			// only the selection is cleared.
			if (this._ci != null)
			{
				this._ci = null;
				this.SetData();
			}
		}

		/// <summary>
		/// 傷病名の一覧をマスタから読み込みます。
		/// </summary>
		public void SetData()
		{
			// BeginUpdate and EndUpdate keep the list from redrawing on every Add.
			this._lbDisease.BeginUpdate();
			this._lbDisease.Items.Clear();
			if (this._ci != null)
			{
				foreach (string str in this._ci.DestinationList)
				{
					// One destination string can yield several codes, and each becomes its own
					// row.
					foreach (int i in GlobalMethod.ParseDiseaseCompanionItem(str))
						this._lbDisease.Items.Add(new DiseaseUnit(i, MasterBase.Master.Disease.GetName(i, MasterName.Karte)));
				}
			}
			else
			{
				foreach (DiseaseItem dit in MasterBase.Master.Disease.GetList())
				{
					// Disabled master entries are not offered.
					if (!dit.Disabled)
						this._lbDisease.Items.Add(new DiseaseUnit(dit.CodeNumber, MasterBase.Master.Disease.GetName(dit.CodeNumber, MasterName.Karte)));
				}
			}
			this._lbDisease.EndUpdate();
		}

		public void SetPatientData(PatientData pd)
		{
			this._pd = pd;
			this._rs.SetPatientData(pd);
		}

		/// <summary>
		/// 付記、連続と顎の欠損ボタンを表示するかどうか (P の欄では隠します。P の部位はいつも連続で、
		/// 傷病名の一覧は SetPMode が歯周病に絞ります)。
		/// </summary>
		public void VisibleControls(bool bVisible)
		{
			this._rs.VisibleControls(bVisible, true, true);
			this._laAppendix.Visible = bVisible;
			this._tbAppendix.Visible = bVisible;
			this._cbSeries.Visible = bVisible;
		}

		/// <summary>
		/// P の処置の部位を選ぶ形にします (bPMode が false なら ResetPMode)。
		/// 傷病名の一覧は歯周病 (傷病名グループ P) に、bAllowG (検査・スケーリング) のときは歯肉炎 (G) も加え、
		/// DiseaseCodeNumber の傷病名、なければ bAgeOver16OrPDisease なら P の、そうでなければ G の最初の傷病名を選んでおきます。
		/// bOutlineGiven でないとき (呼び出し側が外形を渡さず P の歯をすべて選んだとき) は、選ばれている歯を外形にして、
		/// 外した歯をまた選べるようにします。
		/// </summary>
		public void SetPMode(bool bPMode, bool bAgeOver16OrPDisease, bool bOutlineGiven, bool bAllowG)
		{
			if (!bPMode)
			{
				this.ResetPMode();
				return;
			}
			this._bPMode = true;
			this._rs.ToothSelectionMode = ToothSelectionMode.P;
			// The current teeth are copied into the outline, so P teeth the user deselects can be
			// picked again but no other teeth can.
			if (!bOutlineGiven)
				this.Outline = new ToothCollection(this._rs.Teeth);
			this._lbDisease.BeginUpdate();
			this._lbDisease.Items.Clear();
			int iSelect = -1;
			foreach (string strGroup in bAllowG ? new string[] { "P", "G" } : new string[] { "P" })
			{
				DiseaseGroup dg = MasterBase.Master.DiseaseGroup.GetDiseaseGroup(strGroup);
				if (dg == null)
					continue;
				// Preferred is P when bAgeOver16OrPDisease is true and G when it is false. G rows
				// exist only when bAllowG is set.
				bool bPreferred = (strGroup == "P") == bAgeOver16OrPDisease;
				foreach (int i in dg.List)
				{
					int index = this._lbDisease.Items.Add(new DiseaseUnit(i, MasterBase.Master.Disease.GetName(i, MasterName.Karte)));
					// An exact code match always wins, and the preferred group marks only its
					// first row. Example: P rows a and b, G rows c and d, flag true, code d: a
					// sets iSelect to 0, then d sets it to 3.
					if (i == this._iDiseaseCodeNumber || (iSelect < 0 && bPreferred))
						iSelect = index;
				}
			}
			// Example: the flag is false and bAllowG is false, so no row is preferred and no code
			// matches; the first P row is chosen.
			if (iSelect < 0 && this._lbDisease.Items.Count > 0)
				iSelect = 0;
			// Setting SelectedIndex raises SelectedIndexChanged. The handler returns early because
			// _bPMode was already set above, so the P selection mode is kept.
			this._lbDisease.SelectedIndex = iSelect;
			this._lbDisease.EndUpdate();
		}

		/// <summary>
		/// 歯の選び方を通常に戻し、P の形だったときは傷病名の一覧を読み直します。
		/// </summary>
		public void ResetPMode()
		{
			this._rs.ToothSelectionMode = ToothSelectionMode.None;
			// The list is reloaded only when leaving P mode, which restores the normal disease
			// list.
			if (this._bPMode)
			{
				this._bPMode = false;
				this.SetData();
			}
		}

		public ToothSelectionMode GetToothSelectionMode()
		{
			return this._rs.ToothSelectionMode;
		}

		/// <summary>
		/// 除外歯、済みの歯、欠損歯を設定します。P の形で何も選ばれていなければ、済みの歯 (前回の P の処置歯) の
		/// うち外形にあって除外歯でない歯を初めから選んでおきます。
		/// </summary>
		public void SetSpecialTeeth(ToothCollection exception, ToothCollection done = null, ToothCollection mt = null)
		{
			this._rs.SetSpecialTeeth(exception, done, mt);
			// Done teeth are added only when nothing is selected yet, so an existing selection is
			// never overwritten. The copies keep only jaw part and tooth type.
			if (this._bPMode && done != null && this.Teeth.Count == 0)
			{
				foreach (ToothSite ts in done)
				{
					if ((exception == null || !exception.Contain(ts)) && (this._tcOutline == null || this._tcOutline.Contain(ts)))
						this.Teeth.Add(new ToothSite(ts.JawPart, ts.ToothType));
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._rs = new RegionSelector();
			this._lbDisease = new ListBox();
			this._paBottom = new Panel();
			this._laAppendix = new Label();
			this._tbAppendix = new TextBox();
			this._cbSeries = new CheckBox();
			this._btnCommit = new Button();
			this._btnReject = new Button();
			this._tt = new ToolTip(this.components);
			this._paBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// _rs
			// 
			this._rs.Dock = DockStyle.Top;
			this._rs.Name = "_rs";
			this._rs.Size = new Size(405, 128);
			this._rs.TabIndex = 0;
			// 
			// _lbDisease
			// 
			this._lbDisease.Dock = DockStyle.Fill;
			this._lbDisease.IntegralHeight = false;
			this._lbDisease.Name = "_lbDisease";
			this._lbDisease.TabIndex = 1;
			this._lbDisease.SelectedIndexChanged += new EventHandler(this._lbDisease_SelectedIndexChanged);
			this._tt.SetToolTip(this._lbDisease, "部位の傷病名を選びます");
			// 
			// _paBottom
			// 
			this._paBottom.Controls.Add(this._laAppendix);
			this._paBottom.Controls.Add(this._tbAppendix);
			this._paBottom.Controls.Add(this._cbSeries);
			this._paBottom.Controls.Add(this._btnCommit);
			this._paBottom.Controls.Add(this._btnReject);
			this._paBottom.Dock = DockStyle.Bottom;
			this._paBottom.Name = "_paBottom";
			this._paBottom.Size = new Size(405, 32);
			this._paBottom.TabIndex = 2;
			// 
			// _laAppendix
			// 
			this._laAppendix.AutoSize = true;
			this._laAppendix.Location = new Point(3, 9);
			this._laAppendix.Name = "_laAppendix";
			this._laAppendix.Text = "付記";
			// 
			// _tbAppendix
			// 
			this._tbAppendix.Location = new Point(36, 5);
			this._tbAppendix.Name = "_tbAppendix";
			this._tbAppendix.Size = new Size(90, 19);
			this._tbAppendix.TabIndex = 0;
			this._tt.SetToolTip(this._tbAppendix, "傷病名の前に付ける部位の付記を入力します");
			// 
			// _cbSeries
			// 
			this._cbSeries.AutoSize = true;
			this._cbSeries.Location = new Point(134, 7);
			this._cbSeries.Name = "_cbSeries";
			this._cbSeries.TabIndex = 1;
			this._cbSeries.Text = "連続";
			this._tt.SetToolTip(this._cbSeries, "部位を連続した歯として表記します");
			// 
			// _btnCommit
			// 
			this._btnCommit.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._btnCommit.Location = new Point(253, 3);
			this._btnCommit.Name = "_btnCommit";
			this._btnCommit.Size = new Size(72, 26);
			this._btnCommit.TabIndex = 2;
			this._btnCommit.Text = "登録";
			this._btnCommit.Click += new EventHandler(this._btnCommit_Click);
			this._tt.SetToolTip(this._btnCommit, "選んだ部位と傷病名を登録します");
			// 
			// _btnReject
			// 
			this._btnReject.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._btnReject.Location = new Point(330, 3);
			this._btnReject.Name = "_btnReject";
			this._btnReject.Size = new Size(72, 26);
			this._btnReject.TabIndex = 3;
			this._btnReject.Text = "取消";
			this._btnReject.Click += new EventHandler(this._btnReject_Click);
			this._tt.SetToolTip(this._btnReject, "部位の選択を取り消します");
			// 
			// ToothSelector
			// 
			this.Controls.Add(this._lbDisease);
			this.Controls.Add(this._paBottom);
			this.Controls.Add(this._rs);
			this.Name = "ToothSelector";
			this.Size = new Size(405, 400);
			this._paBottom.ResumeLayout(false);
			this._paBottom.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// 傷病名マスタの設定に合わせて歯の選び方、分割抜歯の可否と連続を切り替えます。
		/// </summary>
		private void _lbDisease_SelectedIndexChanged(object sender, EventArgs e)
		{
			DiseaseUnit du = this._lbDisease.SelectedItem as DiseaseUnit;
			DiseaseItem dit = du == null ? null : MasterBase.Master.GetDiseaseItem(du.CodeNumber);
			// P 部位は P の選び方のまま、いつも連続
			if (dit == null || this._bPMode)
				return;
			// Outside P mode, the master item decides how teeth are picked, whether hemisection is
			// allowed, and the series flag.
			this._rs.ToothSelectionMode = dit.ToothSelectionMode;
			this._rs.AllowHemisection = dit.AllowHemisection;
			// This overwrites any series choice the user made by hand each time the disease
			// changes.
			this._cbSeries.Checked = dit.Series;
		}

		private void _btnCommit_Click(object sender, EventArgs e)
		{
			if (this.Commit != null)
				this.Commit(this, e);
		}

		private void _btnReject_Click(object sender, EventArgs e)
		{
			if (this.Reject != null)
				this.Reject(this, e);
		}
	}
}
