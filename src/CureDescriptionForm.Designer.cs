using System;
using System.Collections;
using System.Windows.Forms;
namespace GarreRen.AllaRa
{
	public class CureDescriptionForm : StandardForm
	{

		private System.Windows.Forms.Label _laPlural;
		private System.Windows.Forms.ComboBox _cbPlural;
		private System.Windows.Forms.Label _laName;
		private System.Windows.Forms.TextBox _tbName;
		private System.Windows.Forms.ComboBox _cbDependence;
		private System.Windows.Forms.Label _laDependence;
		private System.Windows.Forms.ListBox _lbTreatment;
		private System.Windows.Forms.Button _btnAdd;
        private System.Windows.Forms.Button _btnDelete;
        private System.Windows.Forms.Button _btnOK;
        private System.Windows.Forms.Button _btnCancel;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _laConstraint;
        private System.Windows.Forms.GroupBox _gbTreatment;
        private System.Windows.Forms.GroupBox _gbException;
        private System.Windows.Forms.ListBox _lbException;
        private System.Windows.Forms.Button _btnExceptionAdd;
        private System.Windows.Forms.Button _btnExceptionDelete;
        private System.Windows.Forms.ComboBox _cbOperator;
        private System.Windows.Forms.ComboBox _cbTeethCondition;
        private System.Windows.Forms.ComboBox _cbQualification;
        private System.Windows.Forms.GroupBox _gbComment;
        private System.Windows.Forms.Label _laComment;
        private System.Windows.Forms.Button _btnComment;
        private Activity _ab;
        private System.Windows.Forms.GroupBox _gbFollowDisease;
        private System.Windows.Forms.ListBox _lbFollowDisease;
        private System.Windows.Forms.Button _btnDeleteFollowDisease;
        private System.Windows.Forms.Button _btnAddFollowDisease;
        private System.Windows.Forms.GroupBox _gbDisease;
		private System.Windows.Forms.CheckBox _cbFollowDisease;
		private System.Windows.Forms.CheckBox _cbChangeDisease;
		private System.Windows.Forms.CheckBox _cbAllowP;
		private System.Windows.Forms.CheckBox _cbAllowG;
		private System.Windows.Forms.GroupBox _gbPActivity;
		private System.Windows.Forms.ComboBox _cbTeethCondition2;
		private System.Windows.Forms.GroupBox _gbException2;
		private System.Windows.Forms.ListBox _lbException2;
		private System.Windows.Forms.Button _btnExceptionAdd2;
		private System.Windows.Forms.Button _btnExceptionDelete2;
		private System.Windows.Forms.ComboBox _cbQualification2;
		private System.Windows.Forms.Label _laConstraint2;
		private System.Windows.Forms.ComboBox _cbOperator2;

		// 訪問診療
		private System.Windows.Forms.Label _laHouseCall;
		private System.Windows.Forms.ComboBox _comHouseCall;
		private System.Windows.Forms.NumericUpDown _nupOrdinal;
		private System.Windows.Forms.Label _laRestriction;
		private System.Windows.Forms.ComboBox _comRestriction;
		private System.Windows.Forms.Label _laRestrictionAfter;
		private System.Windows.Forms.CheckBox _cbSameTime;
		private System.Windows.Forms.CheckBox _cbSameTime2;
		private System.Windows.Forms.CheckBox _cbAllOnly;


		#region プロパティ

        public ActivityCureDescription Description
        {
            get
            {
                ActivityCureDescription acd = new ActivityCureDescription();
                acd.Name = _tbName.Text;
                acd.Plural = (ActivityPlural)_cbPlural.SelectedIndex;
				acd.Restriction = (ActivityRestriction)_comRestriction.SelectedIndex;
				acd.RestrictionTimes = (int)_nupOrdinal.Value;
                acd.Operation = (ActivityOperation)_cbOperator.SelectedIndex;
				acd.Operation2 = (ActivityOperation)_cbOperator2.SelectedIndex;
				acd.SameTime = _cbSameTime.Checked;
				acd.SameTime2 = _cbSameTime2.Checked;
                acd.Qualification = (ActivityQualification)_cbQualification.SelectedIndex;
				acd.Qualification2 = (ActivityQualification)_cbQualification2.SelectedIndex;
                acd.TeethCondition = (ActivityTeethCondition)_cbTeethCondition.SelectedIndex;
                acd.TeethCondition2 = (ActivityTeethCondition)_cbTeethCondition2.SelectedIndex;
                acd.Dependence = (ActivityDependence)_cbDependence.SelectedIndex;
                acd.CommentID = _commentid;
				acd.AllowP = _cbAllowP.Checked;
				acd.AllowG = _cbAllowG.Checked;
				acd.AllOnly = _cbAllOnly.Checked;

				acd.HouseCall = (HouseCallCondition)_comHouseCall.SelectedIndex;

                acd.FollowDisease = _cbFollowDisease.Checked;
                acd.ChangeDisease = _cbChangeDisease.Checked;

                foreach (MasterInfo mi in this._lbTreatment.Items)
                {
                    acd.Treatment.Add(mi.CodeNumber);
                }
                foreach (MasterInfo mi in this._lbException.Items)
                {
                    acd.ExceptionTreatment.Add(mi.CodeNumber);
                }
                foreach (MasterInfo mi in this._lbException2.Items)
                {
                    acd.ExceptionTreatment2.Add(mi.CodeNumber);
                }
                foreach (MasterInfo mi in this._lbFollowDisease.Items)
                {
                    acd.FollowDiseaseList.Add(mi.CodeNumber);
                }

                return acd;
            }
        }

        int _commentid;

        #endregion

        #region 作成

        public CureDescriptionForm(Activity ab, ActivityPack ap, ActivityCureDescription acd)
        {
            // プロジェクト デザイナ サポートに必要です。
            InitializeComponent();

            this._ab = ab;

            this._tbName.Text = acd.Name;
            this._cbPlural.SelectedIndex = (int)acd.Plural;
			this._comRestriction.SelectedIndex = (int)acd.Restriction;
			this._nupOrdinal.Value = acd.RestrictionTimes;
			this._cbPlural.MaxDropDownItems = this._cbPlural.Items.Count;
            this._cbDependence.SelectedIndex = (int)acd.Dependence;
            this._cbDependence.MaxDropDownItems = this._cbDependence.Items.Count;
            this._cbQualification.SelectedIndex = (int)acd.Qualification;
            this._cbQualification.MaxDropDownItems = this._cbQualification.Items.Count;
			this._cbQualification2.SelectedIndex = (int)acd.Qualification2;
			this._cbQualification2.MaxDropDownItems = this._cbQualification2.Items.Count;

			this._cbOperator.SelectedIndex = (int)acd.Operation;
			this._cbOperator2.SelectedIndex = (int)acd.Operation2;
			this._cbSameTime.Checked = acd.SameTime;
			this._cbSameTime2.Checked = acd.SameTime2;
			this._cbTeethCondition.SelectedIndex = (int)acd.TeethCondition;
			_cbTeethCondition2.SelectedIndex = (int)acd.TeethCondition2;
			this._commentid = acd.CommentID;
			this._cbAllowP.Checked = acd.AllowP;
            this._cbAllowG.Checked = acd.AllowG;
			this._cbAllOnly.Checked = acd.AllOnly;

			this._comHouseCall.SelectedIndex = (int)acd.HouseCall;

            this._cbFollowDisease.Checked = acd.FollowDisease;
            this._cbChangeDisease.Checked = acd.ChangeDisease;

            CommentItem ci = MasterBase.Master.Comment.GetCommentItem(this._commentid);
            if (ci != null)
            {
                this._laComment.Text = ci.Text;
            }
            else
            {
                this._laComment.Text = "";
            }

            foreach (int i in acd.Treatment)
            {
                MasterInfo mi = new MasterInfo();
                mi.CodeNumber = i;
                TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(i);

                if (ti != null)
                {
                    mi.Text = ti.GetName(Global.Now, MasterName.Base);
                    mi.Score = ti.GetScore(Global.Now, AdditionalType.None);
                    this._lbTreatment.Items.Add(mi);
                }
            }

            if (this._gbException.Enabled)
            {
                foreach (int i in acd.ExceptionTreatment)
                {
                    MasterInfo mi = new MasterInfo();
                    mi.CodeNumber = i;
                    TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(i);

                    if (ti != null)
                    {
                        mi.Text = ti.GetName(Global.Now, MasterName.Base);
                        mi.Score = ti.GetScore(Global.Now, AdditionalType.None);
                        this._lbException.Items.Add(mi);
                    }
                }
            }

            if (this._gbException2.Enabled)
            {
                foreach (int i in acd.ExceptionTreatment2)
                {
                    MasterInfo mi = new MasterInfo();
                    mi.CodeNumber = i;
                    TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(i);

                    if (ti != null)
                    {
                        mi.Text = ti.GetName(Global.Now, MasterName.Base);
                        mi.Score = ti.GetScore(Global.Now, AdditionalType.None);
                        this._lbException2.Items.Add(mi);
                    }
                }
            }

            foreach (int i in acd.FollowDiseaseList)
            {
                MasterInfo mi = new MasterInfo();
                mi.CodeNumber = i;
                DiseaseItem di = MasterBase.Master.Disease.GetDiseaseItem(i);

                if (di != null)
                {
                    mi.Text = di.BaseName;
                }

                this._lbFollowDisease.Items.Add(mi);
            }

		}

		#endregion

		#region Dispose メソッド

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region InitializeComponent
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
        private void InitializeComponent()
		{
			this._laPlural = new System.Windows.Forms.Label();
			this._cbPlural = new System.Windows.Forms.ComboBox();
			this._laName = new System.Windows.Forms.Label();
			this._tbName = new System.Windows.Forms.TextBox();
			this._cbDependence = new System.Windows.Forms.ComboBox();
			this._laDependence = new System.Windows.Forms.Label();
			this._lbTreatment = new System.Windows.Forms.ListBox();
			this._btnAdd = new System.Windows.Forms.Button();
			this._btnDelete = new System.Windows.Forms.Button();
			this._btnOK = new System.Windows.Forms.Button();
			this._btnCancel = new System.Windows.Forms.Button();
			this._cbQualification = new System.Windows.Forms.ComboBox();
			this._laConstraint = new System.Windows.Forms.Label();
			this._gbTreatment = new System.Windows.Forms.GroupBox();
			this._gbException = new System.Windows.Forms.GroupBox();
			this._lbException = new System.Windows.Forms.ListBox();
			this._btnExceptionAdd = new System.Windows.Forms.Button();
			this._btnExceptionDelete = new System.Windows.Forms.Button();
			this._cbOperator = new System.Windows.Forms.ComboBox();
			this._cbTeethCondition = new System.Windows.Forms.ComboBox();
			this._gbComment = new System.Windows.Forms.GroupBox();
			this._btnComment = new System.Windows.Forms.Button();
			this._laComment = new System.Windows.Forms.Label();
			this._gbFollowDisease = new System.Windows.Forms.GroupBox();
			this._btnAddFollowDisease = new System.Windows.Forms.Button();
			this._lbFollowDisease = new System.Windows.Forms.ListBox();
			this._btnDeleteFollowDisease = new System.Windows.Forms.Button();
			this._gbDisease = new System.Windows.Forms.GroupBox();
			this._cbChangeDisease = new System.Windows.Forms.CheckBox();
			this._cbFollowDisease = new System.Windows.Forms.CheckBox();
			this._cbAllowP = new System.Windows.Forms.CheckBox();
			this._cbAllowG = new System.Windows.Forms.CheckBox();
			this._gbPActivity = new System.Windows.Forms.GroupBox();
			this._cbTeethCondition2 = new System.Windows.Forms.ComboBox();
			this._gbException2 = new System.Windows.Forms.GroupBox();
			this._lbException2 = new System.Windows.Forms.ListBox();
			this._btnExceptionAdd2 = new System.Windows.Forms.Button();
			this._btnExceptionDelete2 = new System.Windows.Forms.Button();
			this._cbQualification2 = new System.Windows.Forms.ComboBox();
			this._laConstraint2 = new System.Windows.Forms.Label();
			this._cbOperator2 = new System.Windows.Forms.ComboBox();
			this._laHouseCall = new System.Windows.Forms.Label();
			this._comHouseCall = new System.Windows.Forms.ComboBox();
			this._nupOrdinal = new System.Windows.Forms.NumericUpDown();
			this._laRestriction = new System.Windows.Forms.Label();
			this._comRestriction = new System.Windows.Forms.ComboBox();
			this._laRestrictionAfter = new System.Windows.Forms.Label();
			this._cbSameTime = new System.Windows.Forms.CheckBox();
			this._cbSameTime2 = new System.Windows.Forms.CheckBox();
			this._cbAllOnly = new System.Windows.Forms.CheckBox();
			this._gbTreatment.SuspendLayout();
			this._gbException.SuspendLayout();
			this._gbComment.SuspendLayout();
			this._gbFollowDisease.SuspendLayout();
			this._gbDisease.SuspendLayout();
			this._gbPActivity.SuspendLayout();
			this._gbException2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._nupOrdinal)).BeginInit();
			this.SuspendLayout();
			// 
			// _laPlural
			// 
			this._laPlural.AutoSize = true;
			this._laPlural.Location = new System.Drawing.Point(8, 161);
			this._laPlural.Name = "_laPlural";
			this._laPlural.Size = new System.Drawing.Size(80, 18);
			this._laPlural.TabIndex = 11;
			this._laPlural.Text = "算定回数(&U):";
			this._laPlural.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbPlural
			// 
			this._cbPlural.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbPlural.Items.AddRange(new object[] {
            "残存歯数 - 残存歯分算定",
            "歯数 - 分割歯は×２で算定。それ以外は”残存歯数”と同じ",
            "支台歯数 - 支台歯分算定",
            "欠損歯数 - 欠損歯分算定",
            "窩洞数 - 窩洞数分算定",
            "1/3顎 - 1/3顎単位に算定",
            "顎 - 上下顎単位で算定",
            "1回"});
			this._cbPlural.Location = new System.Drawing.Point(96, 161);
			this._cbPlural.Name = "_cbPlural";
			this._cbPlural.Size = new System.Drawing.Size(335, 26);
			this._cbPlural.TabIndex = 12;
			// 
			// _laName
			// 
			this._laName.AutoSize = true;
			this._laName.Location = new System.Drawing.Point(8, 96);
			this._laName.Name = "_laName";
			this._laName.Size = new System.Drawing.Size(56, 18);
			this._laName.TabIndex = 5;
			this._laName.Text = "名称(&N):";
			this._laName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _tbName
			// 
			this._tbName.Location = new System.Drawing.Point(96, 96);
			this._tbName.Name = "_tbName";
			this._tbName.Size = new System.Drawing.Size(335, 25);
			this._tbName.TabIndex = 6;
			// 
			// _cbDependence
			// 
			this._cbDependence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbDependence.DropDownWidth = 400;
			this._cbDependence.Items.AddRange(new object[] {
            "対象なし",
            "歯数 - (１～８歯などマスターを使って対象処置を自動判定)",
            "欠損歯数 - (欠損歯情報と歯数から対象処置を自動判定。義歯装置に使用)",
            "根管数 - (根管数をマスターを使って対象処置を自動判定)",
            "歯種に対応 - (前歯、臼歯などマスターを使って対象処置を自動判定)",
            "窩洞位置に対応 - 単純、複雑。(装着材料の場合に指定)",
            "窩洞位置に対応 - 単純、複雑。ただし、両方ある場合は複雑を優先",
            "窩洞位置と歯種に対応 - (インレー等に使用)",
            "排他制御 - (装着材料Ⅰ,Ⅱ,Ⅲのうちどれか一つなど)",
            "人工歯に対応 - (前歯、臼歯、両側、片側などを自動判定)",
            "独立処置 - (複合算定可能)",
            "調A制約 - プログラムで制御。(2008/4以降は新製有床義歯管理料)",
            "歯周検査 - プログラムで制御。特殊アクティビティー",
            "歯周外科手術 - プログラムで制御。特殊アクティビティー",
            "P指導料 - プログラムで制御。特殊アクティビティー",
            "P指導加算 - プログラムで制御。特殊アクティビティー",
            "鉤歯 - プログラムで制御。特殊アクティビティー",
            "バー - プログラムで制御。特殊アクティビティー",
            "ヘミセクション摘要 - プログラムで制御。特殊アクティビティー",
            "ヘミセクション部位 - プログラムで制御。特殊アクティビティー",
            "床義歯管理料 - プログラムで制御。特殊アクティビティー",
            "床義歯長期管理料 - プログラムで制御。特殊アクティビティー",
            "動的処置 - プログラムで制御。特殊アクティビティー",
            "マルチブラケット StepⅠ - プログラムで制御。特殊アクティビティー",
            "マルチブラケット StepⅡ,Ⅲ，Ⅳ - プログラムで制御。特殊アクティビティー",
            "矯正診断料 - プログラムで制御。特殊アクティビティー",
            "歯管 - プログラムで制御。特殊アクティビティー",
            "選択可能人工歯 - 選択できる意外は人工歯と同じ",
            "ヘミセクションコア - プログラムで制御。特殊アクティビティー"});
			this._cbDependence.Location = new System.Drawing.Point(96, 193);
			this._cbDependence.Name = "_cbDependence";
			this._cbDependence.Size = new System.Drawing.Size(335, 26);
			this._cbDependence.TabIndex = 14;
			// 
			// _laDependence
			// 
			this._laDependence.AutoSize = true;
			this._laDependence.Location = new System.Drawing.Point(8, 193);
			this._laDependence.Name = "_laDependence";
			this._laDependence.Size = new System.Drawing.Size(78, 18);
			this._laDependence.TabIndex = 13;
			this._laDependence.Text = "抽出条件(&E):";
			this._laDependence.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _lbTreatment
			// 
			this._lbTreatment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lbTreatment.ItemHeight = 18;
			this._lbTreatment.Location = new System.Drawing.Point(8, 24);
			this._lbTreatment.Name = "_lbTreatment";
			this._lbTreatment.Size = new System.Drawing.Size(592, 58);
			this._lbTreatment.TabIndex = 0;
			// 
			// _btnAdd
			// 
			this._btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAdd.AutoSize = true;
			this._btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAdd.Location = new System.Drawing.Point(607, 24);
			this._btnAdd.Name = "_btnAdd";
			this._btnAdd.Size = new System.Drawing.Size(78, 27);
			this._btnAdd.TabIndex = 1;
			this._btnAdd.Text = "追加(&A)...";
			this._btnAdd.Click += new System.EventHandler(this._btnAdd_Click);
			// 
			// _btnDelete
			// 
			this._btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDelete.AutoSize = true;
			this._btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDelete.Location = new System.Drawing.Point(608, 56);
			this._btnDelete.Name = "_btnDelete";
			this._btnDelete.Size = new System.Drawing.Size(77, 27);
			this._btnDelete.TabIndex = 2;
			this._btnDelete.Text = "削除(&D)";
			this._btnDelete.Click += new System.EventHandler(this._btnDelete_Click);
			// 
			// _btnOK
			// 
			this._btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnOK.AutoSize = true;
			this._btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnOK.Location = new System.Drawing.Point(543, 772);
			this._btnOK.Name = "_btnOK";
			this._btnOK.Size = new System.Drawing.Size(75, 27);
			this._btnOK.TabIndex = 30;
			this._btnOK.Text = "OK";
			// 
			// _btnCancel
			// 
			this._btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._btnCancel.AutoSize = true;
			this._btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnCancel.Location = new System.Drawing.Point(622, 772);
			this._btnCancel.Name = "_btnCancel";
			this._btnCancel.Size = new System.Drawing.Size(82, 27);
			this._btnCancel.TabIndex = 31;
			this._btnCancel.Text = "キャンセル";
			// 
			// _cbQualification
			// 
			this._cbQualification.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbQualification.Items.AddRange(new object[] {
            "制約無し",
            "過去に",
            "一初診に",
            "同一アクティビティー期間中に",
            "過去２年以内同一歯に補管の算定があると不可",
            "6ヶ月以内に",
            "１ヶ月以内に",
            "同月に",
            "同日に"});
			this._cbQualification.Location = new System.Drawing.Point(102, 384);
			this._cbQualification.Name = "_cbQualification";
			this._cbQualification.Size = new System.Drawing.Size(266, 26);
			this._cbQualification.TabIndex = 18;
			this._cbQualification.SelectedIndexChanged += new System.EventHandler(this._cbConstraint_SelectedIndexChanged);
			// 
			// _laConstraint
			// 
			this._laConstraint.AutoSize = true;
			this._laConstraint.Location = new System.Drawing.Point(15, 387);
			this._laConstraint.Name = "_laConstraint";
			this._laConstraint.Size = new System.Drawing.Size(86, 18);
			this._laConstraint.TabIndex = 17;
			this._laConstraint.Text = "算定制約1(&C):";
			this._laConstraint.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _gbTreatment
			// 
			this._gbTreatment.Controls.Add(this._lbTreatment);
			this._gbTreatment.Controls.Add(this._btnAdd);
			this._gbTreatment.Controls.Add(this._btnDelete);
			this._gbTreatment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbTreatment.Location = new System.Drawing.Point(11, 663);
			this._gbTreatment.Name = "_gbTreatment";
			this._gbTreatment.Size = new System.Drawing.Size(696, 100);
			this._gbTreatment.TabIndex = 29;
			this._gbTreatment.TabStop = false;
			this._gbTreatment.Text = "算定処置:";
			// 
			// _gbException
			// 
			this._gbException.Controls.Add(this._lbException);
			this._gbException.Controls.Add(this._btnExceptionAdd);
			this._gbException.Controls.Add(this._btnExceptionDelete);
			this._gbException.Enabled = false;
			this._gbException.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbException.Location = new System.Drawing.Point(11, 416);
			this._gbException.Name = "_gbException";
			this._gbException.Size = new System.Drawing.Size(696, 100);
			this._gbException.TabIndex = 22;
			this._gbException.TabStop = false;
			this._gbException.Text = "例外処置1:";
			// 
			// _lbException
			// 
			this._lbException.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lbException.ItemHeight = 18;
			this._lbException.Location = new System.Drawing.Point(8, 24);
			this._lbException.Name = "_lbException";
			this._lbException.Size = new System.Drawing.Size(592, 58);
			this._lbException.TabIndex = 0;
			// 
			// _btnExceptionAdd
			// 
			this._btnExceptionAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnExceptionAdd.AutoSize = true;
			this._btnExceptionAdd.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnExceptionAdd.Location = new System.Drawing.Point(607, 23);
			this._btnExceptionAdd.Name = "_btnExceptionAdd";
			this._btnExceptionAdd.Size = new System.Drawing.Size(78, 27);
			this._btnExceptionAdd.TabIndex = 1;
			this._btnExceptionAdd.Text = "追加(&B)...";
			this._btnExceptionAdd.Click += new System.EventHandler(this._btnExceptionAdd_Click);
			// 
			// _btnExceptionDelete
			// 
			this._btnExceptionDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnExceptionDelete.AutoSize = true;
			this._btnExceptionDelete.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnExceptionDelete.Location = new System.Drawing.Point(608, 55);
			this._btnExceptionDelete.Name = "_btnExceptionDelete";
			this._btnExceptionDelete.Size = new System.Drawing.Size(77, 27);
			this._btnExceptionDelete.TabIndex = 2;
			this._btnExceptionDelete.Text = "削除(&L)";
			this._btnExceptionDelete.Click += new System.EventHandler(this._btnExceptionDelete_Click);
			// 
			// _cbOperator
			// 
			this._cbOperator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbOperator.Items.AddRange(new object[] {
            "算定があると不可",
            "算定があると可"});
			this._cbOperator.Location = new System.Drawing.Point(508, 384);
			this._cbOperator.Name = "_cbOperator";
			this._cbOperator.Size = new System.Drawing.Size(111, 26);
			this._cbOperator.TabIndex = 20;
			// 
			// _cbTeethCondition
			// 
			this._cbTeethCondition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbTeethCondition.Items.AddRange(new object[] {
            "部位は無視",
            "同一部位に - 部分一致",
            "同一部位に - 完全一致",
            "同一顎に",
            "違う部位に"});
			this._cbTeethCondition.Location = new System.Drawing.Point(374, 384);
			this._cbTeethCondition.Name = "_cbTeethCondition";
			this._cbTeethCondition.Size = new System.Drawing.Size(128, 26);
			this._cbTeethCondition.TabIndex = 19;
			// 
			// _gbComment
			// 
			this._gbComment.Controls.Add(this._btnComment);
			this._gbComment.Controls.Add(this._laComment);
			this._gbComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbComment.Location = new System.Drawing.Point(11, 326);
			this._gbComment.Name = "_gbComment";
			this._gbComment.Size = new System.Drawing.Size(696, 48);
			this._gbComment.TabIndex = 16;
			this._gbComment.TabStop = false;
			this._gbComment.Text = "コメント";
			// 
			// _btnComment
			// 
			this._btnComment.AutoSize = true;
			this._btnComment.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnComment.Location = new System.Drawing.Point(608, 16);
			this._btnComment.Name = "_btnComment";
			this._btnComment.Size = new System.Drawing.Size(77, 27);
			this._btnComment.TabIndex = 1;
			this._btnComment.Text = "選択(&O)...";
			this._btnComment.Click += new System.EventHandler(this._btnComment_Click);
			// 
			// _laComment
			// 
			this._laComment.Location = new System.Drawing.Point(8, 16);
			this._laComment.Name = "_laComment";
			this._laComment.Size = new System.Drawing.Size(589, 24);
			this._laComment.TabIndex = 0;
			// 
			// _gbFollowDisease
			// 
			this._gbFollowDisease.Controls.Add(this._btnAddFollowDisease);
			this._gbFollowDisease.Controls.Add(this._lbFollowDisease);
			this._gbFollowDisease.Controls.Add(this._btnDeleteFollowDisease);
			this._gbFollowDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbFollowDisease.Location = new System.Drawing.Point(11, 225);
			this._gbFollowDisease.Name = "_gbFollowDisease";
			this._gbFollowDisease.Size = new System.Drawing.Size(696, 95);
			this._gbFollowDisease.TabIndex = 15;
			this._gbFollowDisease.TabStop = false;
			this._gbFollowDisease.Text = "制限病名(&W):";
			// 
			// _btnAddFollowDisease
			// 
			this._btnAddFollowDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnAddFollowDisease.AutoSize = true;
			this._btnAddFollowDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnAddFollowDisease.Location = new System.Drawing.Point(608, 24);
			this._btnAddFollowDisease.Name = "_btnAddFollowDisease";
			this._btnAddFollowDisease.Size = new System.Drawing.Size(80, 27);
			this._btnAddFollowDisease.TabIndex = 1;
			this._btnAddFollowDisease.Text = "追加(&W)...";
			this._btnAddFollowDisease.Click += new System.EventHandler(this._btnAddFollowDisease_Click);
			// 
			// _lbFollowDisease
			// 
			this._lbFollowDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lbFollowDisease.ItemHeight = 18;
			this._lbFollowDisease.Location = new System.Drawing.Point(8, 24);
			this._lbFollowDisease.Name = "_lbFollowDisease";
			this._lbFollowDisease.Size = new System.Drawing.Size(594, 58);
			this._lbFollowDisease.TabIndex = 0;
			// 
			// _btnDeleteFollowDisease
			// 
			this._btnDeleteFollowDisease.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnDeleteFollowDisease.AutoSize = true;
			this._btnDeleteFollowDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnDeleteFollowDisease.Location = new System.Drawing.Point(608, 56);
			this._btnDeleteFollowDisease.Name = "_btnDeleteFollowDisease";
			this._btnDeleteFollowDisease.Size = new System.Drawing.Size(77, 27);
			this._btnDeleteFollowDisease.TabIndex = 2;
			this._btnDeleteFollowDisease.Text = "削除(&H)";
			this._btnDeleteFollowDisease.Click += new System.EventHandler(this._btnDeleteFollowDisease_Click);
			// 
			// _gbDisease
			// 
			this._gbDisease.Controls.Add(this._cbChangeDisease);
			this._gbDisease.Controls.Add(this._cbFollowDisease);
			this._gbDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbDisease.Location = new System.Drawing.Point(179, 10);
			this._gbDisease.Name = "_gbDisease";
			this._gbDisease.Size = new System.Drawing.Size(336, 48);
			this._gbDisease.TabIndex = 1;
			this._gbDisease.TabStop = false;
			this._gbDisease.Text = "傷病名制約";
			// 
			// _cbChangeDisease
			// 
			this._cbChangeDisease.AutoSize = true;
			this._cbChangeDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbChangeDisease.Location = new System.Drawing.Point(168, 19);
			this._cbChangeDisease.Name = "_cbChangeDisease";
			this._cbChangeDisease.Size = new System.Drawing.Size(156, 23);
			this._cbChangeDisease.TabIndex = 1;
			this._cbChangeDisease.Text = "移行病名に指定する(&J)";
			// 
			// _cbFollowDisease
			// 
			this._cbFollowDisease.AutoSize = true;
			this._cbFollowDisease.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._cbFollowDisease.Location = new System.Drawing.Point(6, 19);
			this._cbFollowDisease.Name = "_cbFollowDisease";
			this._cbFollowDisease.Size = new System.Drawing.Size(156, 23);
			this._cbFollowDisease.TabIndex = 0;
			this._cbFollowDisease.Text = "併記病名に指定する(&I)";
			// 
			// _cbAllowP
			// 
			this._cbAllowP.AutoSize = true;
			this._cbAllowP.Location = new System.Drawing.Point(6, 20);
			this._cbAllowP.Name = "_cbAllowP";
			this._cbAllowP.Size = new System.Drawing.Size(70, 22);
			this._cbAllowP.TabIndex = 0;
			this._cbAllowP.Text = "&Pで使う";
			this._cbAllowP.UseVisualStyleBackColor = true;
			// 
			// _cbAllowG
			// 
			this._cbAllowG.AutoSize = true;
			this._cbAllowG.Location = new System.Drawing.Point(82, 20);
			this._cbAllowG.Name = "_cbAllowG";
			this._cbAllowG.Size = new System.Drawing.Size(72, 22);
			this._cbAllowG.TabIndex = 1;
			this._cbAllowG.Text = "&Gで使う";
			this._cbAllowG.UseVisualStyleBackColor = true;
			// 
			// _gbPActivity
			// 
			this._gbPActivity.Controls.Add(this._cbAllowP);
			this._gbPActivity.Controls.Add(this._cbAllowG);
			this._gbPActivity.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbPActivity.Location = new System.Drawing.Point(8, 10);
			this._gbPActivity.Name = "_gbPActivity";
			this._gbPActivity.Size = new System.Drawing.Size(165, 48);
			this._gbPActivity.TabIndex = 0;
			this._gbPActivity.TabStop = false;
			this._gbPActivity.Text = "Pアビリティ専用";
			// 
			// _cbTeethCondition2
			// 
			this._cbTeethCondition2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbTeethCondition2.Items.AddRange(new object[] {
            "部位は無視",
            "同一部位に - 部分一致",
            "同一部位に - 完全一致",
            "同一顎に",
            "違う部位に"});
			this._cbTeethCondition2.Location = new System.Drawing.Point(374, 522);
			this._cbTeethCondition2.Name = "_cbTeethCondition2";
			this._cbTeethCondition2.Size = new System.Drawing.Size(128, 26);
			this._cbTeethCondition2.TabIndex = 25;
			// 
			// _gbException2
			// 
			this._gbException2.Controls.Add(this._lbException2);
			this._gbException2.Controls.Add(this._btnExceptionAdd2);
			this._gbException2.Controls.Add(this._btnExceptionDelete2);
			this._gbException2.Enabled = false;
			this._gbException2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._gbException2.Location = new System.Drawing.Point(11, 557);
			this._gbException2.Name = "_gbException2";
			this._gbException2.Size = new System.Drawing.Size(696, 100);
			this._gbException2.TabIndex = 28;
			this._gbException2.TabStop = false;
			this._gbException2.Text = "例外処置2:";
			// 
			// _lbException2
			// 
			this._lbException2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._lbException2.ItemHeight = 18;
			this._lbException2.Location = new System.Drawing.Point(8, 24);
			this._lbException2.Name = "_lbException2";
			this._lbException2.Size = new System.Drawing.Size(592, 58);
			this._lbException2.TabIndex = 0;
			// 
			// _btnExceptionAdd2
			// 
			this._btnExceptionAdd2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnExceptionAdd2.AutoSize = true;
			this._btnExceptionAdd2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnExceptionAdd2.Location = new System.Drawing.Point(607, 23);
			this._btnExceptionAdd2.Name = "_btnExceptionAdd2";
			this._btnExceptionAdd2.Size = new System.Drawing.Size(78, 27);
			this._btnExceptionAdd2.TabIndex = 1;
			this._btnExceptionAdd2.Text = "追加(&K)...";
			this._btnExceptionAdd2.Click += new System.EventHandler(this._btnExceptionAdd2_Click);
			// 
			// _btnExceptionDelete2
			// 
			this._btnExceptionDelete2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._btnExceptionDelete2.AutoSize = true;
			this._btnExceptionDelete2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._btnExceptionDelete2.Location = new System.Drawing.Point(608, 55);
			this._btnExceptionDelete2.Name = "_btnExceptionDelete2";
			this._btnExceptionDelete2.Size = new System.Drawing.Size(77, 27);
			this._btnExceptionDelete2.TabIndex = 2;
			this._btnExceptionDelete2.Text = "削除(&M)";
			this._btnExceptionDelete2.Click += new System.EventHandler(this._btnExceptionDelete2_Click);
			// 
			// _cbQualification2
			// 
			this._cbQualification2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbQualification2.Items.AddRange(new object[] {
            "制約無し",
            "過去に",
            "一初診に",
            "同一アクティビティー期間中に",
            "過去２年以内同一歯に補管の算定があると不可",
            "6ヶ月以内に",
            "１ヶ月以内に",
            "同月に",
            "同日に"});
			this._cbQualification2.Location = new System.Drawing.Point(102, 522);
			this._cbQualification2.Name = "_cbQualification2";
			this._cbQualification2.Size = new System.Drawing.Size(266, 26);
			this._cbQualification2.TabIndex = 24;
			this._cbQualification2.SelectedIndexChanged += new System.EventHandler(this._cbQualification2_SelectedIndexChanged);
			// 
			// _laConstraint2
			// 
			this._laConstraint2.AutoSize = true;
			this._laConstraint2.Location = new System.Drawing.Point(15, 525);
			this._laConstraint2.Name = "_laConstraint2";
			this._laConstraint2.Size = new System.Drawing.Size(86, 18);
			this._laConstraint2.TabIndex = 23;
			this._laConstraint2.Text = "算定制約2(&Z):";
			this._laConstraint2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbOperator2
			// 
			this._cbOperator2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cbOperator2.Items.AddRange(new object[] {
            "算定があると不可",
            "算定があると可"});
			this._cbOperator2.Location = new System.Drawing.Point(508, 522);
			this._cbOperator2.Name = "_cbOperator2";
			this._cbOperator2.Size = new System.Drawing.Size(111, 26);
			this._cbOperator2.TabIndex = 26;
			// 
			// _laHouseCall
			// 
			this._laHouseCall.AutoSize = true;
			this._laHouseCall.Location = new System.Drawing.Point(11, 68);
			this._laHouseCall.Name = "_laHouseCall";
			this._laHouseCall.Size = new System.Drawing.Size(79, 18);
			this._laHouseCall.TabIndex = 3;
			this._laHouseCall.Text = "訪問診療(&Y):";
			// 
			// _comHouseCall
			// 
			this._comHouseCall.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comHouseCall.FormattingEnabled = true;
			this._comHouseCall.Items.AddRange(new object[] {
            "の状態に関わらず表示",
            "の時に表示",
            "以外の時に表示"});
			this._comHouseCall.Location = new System.Drawing.Point(96, 64);
			this._comHouseCall.Name = "_comHouseCall";
			this._comHouseCall.Size = new System.Drawing.Size(335, 26);
			this._comHouseCall.TabIndex = 4;
			// 
			// _nupOrdinal
			// 
			this._nupOrdinal.Enabled = false;
			this._nupOrdinal.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._nupOrdinal.Location = new System.Drawing.Point(299, 128);
			this._nupOrdinal.Name = "_nupOrdinal";
			this._nupOrdinal.Size = new System.Drawing.Size(46, 25);
			this._nupOrdinal.TabIndex = 9;
			this._nupOrdinal.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
			// 
			// _laRestriction
			// 
			this._laRestriction.AutoSize = true;
			this._laRestriction.Location = new System.Drawing.Point(8, 127);
			this._laRestriction.Name = "_laRestriction";
			this._laRestriction.Size = new System.Drawing.Size(79, 18);
			this._laRestriction.TabIndex = 7;
			this._laRestriction.Text = "算定制限(&X):";
			this._laRestriction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _comRestriction
			// 
			this._comRestriction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comRestriction.Items.AddRange(new object[] {
            "制限なし",
            "初診月に",
            "再診月に",
            "月に"});
			this._comRestriction.Location = new System.Drawing.Point(96, 127);
			this._comRestriction.Name = "_comRestriction";
			this._comRestriction.Size = new System.Drawing.Size(197, 26);
			this._comRestriction.TabIndex = 8;
			this._comRestriction.SelectedIndexChanged += new System.EventHandler(this._comRestriction_SelectedIndexChanged);
			// 
			// _laRestrictionAfter
			// 
			this._laRestrictionAfter.AutoSize = true;
			this._laRestrictionAfter.Location = new System.Drawing.Point(351, 130);
			this._laRestrictionAfter.Name = "_laRestrictionAfter";
			this._laRestrictionAfter.Size = new System.Drawing.Size(80, 18);
			this._laRestrictionAfter.TabIndex = 10;
			this._laRestrictionAfter.Text = "回まで算定可";
			this._laRestrictionAfter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// _cbSameTime
			// 
			this._cbSameTime.AutoSize = true;
			this._cbSameTime.Location = new System.Drawing.Point(625, 386);
			this._cbSameTime.Name = "_cbSameTime";
			this._cbSameTime.Size = new System.Drawing.Size(63, 22);
			this._cbSameTime.TabIndex = 21;
			this._cbSameTime.Text = "同時可";
			this._cbSameTime.UseVisualStyleBackColor = true;
			// 
			// _cbSameTime2
			// 
			this._cbSameTime2.AutoSize = true;
			this._cbSameTime2.Location = new System.Drawing.Point(625, 526);
			this._cbSameTime2.Name = "_cbSameTime2";
			this._cbSameTime2.Size = new System.Drawing.Size(63, 22);
			this._cbSameTime2.TabIndex = 27;
			this._cbSameTime2.Text = "同時可";
			this._cbSameTime2.UseVisualStyleBackColor = true;
			// 
			// _cbAllOnly
			// 
			this._cbAllOnly.AutoSize = true;
			this._cbAllOnly.Location = new System.Drawing.Point(530, 29);
			this._cbAllOnly.Name = "_cbAllOnly";
			this._cbAllOnly.Size = new System.Drawing.Size(111, 22);
			this._cbAllOnly.TabIndex = 2;
			this._cbAllOnly.Text = "全て表示で表示";
			this._cbAllOnly.UseVisualStyleBackColor = true;
			// 
			// CureDescriptionForm
			// 
			this.AcceptButton = this._btnOK;
			this.CancelButton = this._btnCancel;
			this.ClientSize = new System.Drawing.Size(711, 802);
			this.Controls.Add(this._cbAllOnly);
			this.Controls.Add(this._cbSameTime2);
			this.Controls.Add(this._cbSameTime);
			this.Controls.Add(this._laRestrictionAfter);
			this.Controls.Add(this._comRestriction);
			this.Controls.Add(this._laRestriction);
			this.Controls.Add(this._nupOrdinal);
			this.Controls.Add(this._comHouseCall);
			this.Controls.Add(this._laHouseCall);
			this.Controls.Add(this._cbTeethCondition2);
			this.Controls.Add(this._cbOperator2);
			this.Controls.Add(this._gbException2);
			this.Controls.Add(this._cbQualification2);
			this.Controls.Add(this._laConstraint2);
			this.Controls.Add(this._gbPActivity);
			this.Controls.Add(this._gbDisease);
			this.Controls.Add(this._gbFollowDisease);
			this.Controls.Add(this._gbComment);
			this.Controls.Add(this._cbTeethCondition);
			this.Controls.Add(this._cbOperator);
			this.Controls.Add(this._gbException);
			this.Controls.Add(this._gbTreatment);
			this.Controls.Add(this._cbQualification);
			this.Controls.Add(this._laConstraint);
			this.Controls.Add(this._btnCancel);
			this.Controls.Add(this._btnOK);
			this.Controls.Add(this._cbDependence);
			this.Controls.Add(this._laDependence);
			this.Controls.Add(this._tbName);
			this.Controls.Add(this._laName);
			this.Controls.Add(this._cbPlural);
			this.Controls.Add(this._laPlural);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CureDescriptionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "処置セットの編集";
			this._gbTreatment.ResumeLayout(false);
			this._gbTreatment.PerformLayout();
			this._gbException.ResumeLayout(false);
			this._gbException.PerformLayout();
			this._gbComment.ResumeLayout(false);
			this._gbComment.PerformLayout();
			this._gbFollowDisease.ResumeLayout(false);
			this._gbFollowDisease.PerformLayout();
			this._gbDisease.ResumeLayout(false);
			this._gbDisease.PerformLayout();
			this._gbPActivity.ResumeLayout(false);
			this._gbPActivity.PerformLayout();
			this._gbException2.ResumeLayout(false);
			this._gbException2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._nupOrdinal)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        #region アクション
        private void _btnDelete_Click(object sender, System.EventArgs e)
		{
			if(this._lbTreatment.SelectedIndex >= 0)
			{
				this._lbTreatment.Items.RemoveAt(this._lbTreatment.SelectedIndex);
			}
		}

		private void _btnAdd_Click(object sender, System.EventArgs e)
		{
			GlobalMethod.ShowAddTreatmentForm(this._lbTreatment);
		}

		private void _btnExceptionAdd_Click(object sender, System.EventArgs e)
		{
			GlobalMethod.ShowAddTreatmentForm(this._lbException);
		}

		private void _btnExceptionDelete_Click(object sender, System.EventArgs e)
		{
			if(this._lbException.SelectedIndex >= 0)
			{
				this._lbException.Items.RemoveAt(this._lbException.SelectedIndex);
			}
		}

		private void _cbConstraint_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this._gbException.Enabled = (this._cbQualification.SelectedIndex > 0);
			this._cbOperator.Enabled = (this._cbQualification.SelectedIndex > 0);
			this._cbTeethCondition.Enabled = (this._cbQualification.SelectedIndex > 0);
			if(this._cbQualification.SelectedIndex == 0)
			{
				this._cbTeethCondition.SelectedIndex = 0;
				this._cbOperator.SelectedIndex = 0;
				this._cbOperator2.SelectedIndex = 0;
				this._cbTeethCondition2.SelectedIndex = 0;
                this._cbQualification2.SelectedIndex = 0;

			}
			_cbQualification2.Enabled = _cbQualification.SelectedIndex > 0;
		
		}

        private void _btnComment_Click(object sender, EventArgs e)
        {
            CommentMasterForm cf = new CommentMasterForm(true);

            cf.SelectedComment = this._commentid;
            cf.Edit = false;

            if (DialogResult.OK == cf.ShowDialog())
            {
                this._commentid = cf.SelectedComment;
                CommentItem ci = MasterBase.Master.Comment.GetCommentItem(this._commentid);
                if (ci != null)
                {
                    this._laComment.Text = ci.Text;
                }
                else
                {
                    this._laComment.Text = "";
                }
            }
        }
		#endregion

        private void _btnAddFollowDisease_Click(object sender, EventArgs e)
        {
            ArrayList list = new ArrayList();
            ArrayList items = MasterBase.Master.Disease.GetList();

            for (int i = 0; i < items.Count; i++)
            {
                DiseaseItem di = (DiseaseItem)items[i];
                int n = di.CodeNumber;
                bool isuse = false;
                foreach (MasterInfo m in this._lbFollowDisease.Items)
                {
                    if (m.CodeNumber == n)
                    {
                        isuse = true;
                        break;
                    }
                }
                if (!isuse)
                {
                    MasterInfo m = new MasterInfo();
                    m.CodeNumber = n;
                    m.Text = di.BaseName;
                    list.Add(m);
                }
            }

            AddDiseaseForm adf = new AddDiseaseForm(list.ToArray());
            
            if (DialogResult.OK == adf.ShowDialog())
            {
                foreach (MasterInfo m in adf.CheckedItems)
                {
                    this._lbFollowDisease.Items.Add(m);
                }
            }
        }

        private void _btnDeleteFollowDisease_Click(object sender, EventArgs e)
        {
            if (this._lbFollowDisease.SelectedIndex >= 0)
            {
                this._lbFollowDisease.Items.RemoveAt(this._lbFollowDisease.SelectedIndex);
            }
        }

        private void _btnExceptionAdd2_Click(object sender, EventArgs e)
        {
            GlobalMethod.ShowAddTreatmentForm(this._lbException2);
        }

        private void _btnExceptionDelete2_Click(object sender, EventArgs e)
        {
            if (this._lbException2.SelectedIndex >= 0)
            {
                this._lbException2.Items.RemoveAt(this._lbException2.SelectedIndex);
            }
        }

        private void _cbQualification2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this._cbQualification2.SelectedIndex == 0)
            {
                this._cbTeethCondition2.SelectedIndex = 0;
                this._cbOperator2.SelectedIndex = 0;
            }

            this._gbException2.Enabled = _cbQualification2.SelectedIndex > 0;
            this._cbOperator2.Enabled = _cbQualification2.SelectedIndex > 0;
            this._cbTeethCondition2.Enabled = _cbQualification2.SelectedIndex > 0;

        }

		private void _comRestriction_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._nupOrdinal.Enabled = _comRestriction.SelectedIndex > 0;
		}
	}
}
