/*
 * A WinForms user control that edits one patient's Profile. It builds an input control inside each
 * ProfileControl cell, binds the cells to profile items by name, and writes burden, limit and
 * certificate choices straight into the profile's BurdenData. SetPatientData must run before the
 * handlers do anything, because most of them return early while _pr is null and ChangeColorScheme
 * waits for _bSetPatientData. Leave handlers on the fields fill related fields from dictionaries
 * and master forms and recompute burden rates. A two-second timer calls EnsureStuff, which runs
 * the fatal and warning checks and refreshes the age, public type and limit controls, keeping the
 * results as CheckError items in a list box inside the message cell.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Text.RegularExpressions;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// Holds the bound patient in _karte and _pr. Every control reads and writes through them, so
	/// SetPatientData replaces both together.
	/// </summary>
	public class ProfileFrame : System.Windows.Forms.UserControl
	{
		private ProfileControl _pcBenefitRate;
		private ProfileControl _pcBurdenRate;
		private ProfileControl _pcInsuranceCardConfirmHistory;
		private ProfileControl _pcAge;
		private PartitionInput _piInsurance;
		private SymbolInput _siNumber;
		private SymbolInput _siSymbol;
		private ProfileControl _pcSymbolLabel;
		private ProfileControl _pcPhonetic;
		private ProfileControl _pcBirthday;
		private ProfileControl _pcInsuranceCardConfirm;
		private ProfileControl _pcInsuranceNumber;
		private ProfileControl _pcName;
		private ProfileControl _pcGender;
		private System.Windows.Forms.Panel _paPublic;
		private ProfileControl _pcRecipientNumber;
		private ProfileControl _pcPublicValidDate;
		private ProfileControl _pcPublicNumber;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer _timer;
		/// <summary>
		/// Profile being edited. Null means no patient: most handlers then do nothing, and
		/// SetPatientData clears every binding.
		/// </summary>
		private Profile _pr;
		/// <summary>
		/// False while SetPatientData rebinds controls, so ChangeColorScheme ignores selection
		/// changes raised by the binding. It is set true once a profile is fully loaded.
		/// </summary>
		private bool _bSetPatientData = false;
		/// <summary>
		/// Edit state passed to SetPatientData. New delays checks until _bAllowCheck is set, and it
		/// lets a birthday edit decide ShowPrimaryTooth.
		/// </summary>
		private PatientEditState _es;
		/// <summary>
		/// Gate for Check on new patients. It is set only when the insurer number field is left
		/// after a change or left empty.
		/// </summary>
		private bool _bAllowCheck = false;
		/// <summary>
		/// Owner-drawn list of CheckError messages. Setup moves it from the frame into _pcMessage,
		/// and GetErrorStatus scans it.
		/// </summary>
		private System.Windows.Forms.ListBox _lb;
		/// <summary>
		/// Matches any string that ends in one or more digits. It has no start anchor, so
		/// CheckPublicNumber can use it only as a trailing-digit test.
		/// </summary>
		private Regex _reg = new Regex("[0-9]+$");

		/// <summary>
		/// Chart of the bound patient. The public CheckFatalError overload sets it for the length
		/// of the call when it is null, then sets it back to null.
		/// </summary>
		private Karte _karte;
		private ProfileControl _pcPublicType;
		private System.Windows.Forms.Panel _paBurdern;
		private ProfileControl _pcLimitPayment;
		private ProfileControl profileControl3;
		private ProfileControl profileControl2;
		private ProfileControl _pcLimitTimes;
		private ProfileControl _pcMessage;
		private System.Windows.Forms.TabPage _tp2;
		private System.Windows.Forms.TabPage _tp1;
		private ProfileControl _pcAddress;
		private ProfileControl _pcNotes;
		private ProfileControl _pcZipCode;
		private ProfileControl _pcPhone;
		private ProfileControl _pcEMail;
		private ProfileControl _pcZipSearch;
		private System.Windows.Forms.TabControl _tc;
		private System.Windows.Forms.Panel _paInfo;
		private ProfileControl _pcInsurerName;
		private ProfileControl _pcInsurerPhone;
		private ProfileControl _pcInsurer;
		private ProfileControl _pcInsurerAddress;
		private ProfileControl _pcOfficeName;
		private ProfileControl _pcOfficePhone;
		private ProfileControl _pcOffice;
		private ProfileControl _pcOfficeAddress;
		private ProfileControl _pcAcquiredDate;
		private ProfileControl _pcHolderName;
		private ProfileControl _pcInsuranceValidDate;
		private System.Windows.Forms.TabPage _tp3;
		private ProfileControl _pcComplaint;
		private ProfileControl _pcRelation;
		private ProfileControl _pcOccupation;
		private ProfileControl _pcContactPhone;
		private ProfileControl _pcMobilePhone;
		private ProfileControl _pcLimitPaymentCheck;
		private ProfileControl profileControl1;
		private ProfileControl _pcDentist;
		private ProfileControl _pcHygienist;
		private ProfileControl _pcCertificate;

		/// <summary>
		/// Optional callback. EnsureStuff calls it with the name, the age string and an insurance
		/// summary while the profile's ValidDate is unset.
		/// </summary>
		public UpdatePatientManagerEvnetHander UpdatePatientManager;

        /// <summary>
        /// The four-part insurance input needs its combo boxes created and filled before Setup
        /// wires its SelectedIndexChanged handler, so CreateComboBox(4) and ResetInsuranceCombo
        /// come first. The UI font replaces the designer font at the same point size.
        /// </summary>
        public ProfileFrame()
		{
			InitializeComponent();
            this.Font = Global.GetUIFont(this.Font.Size);
			_piInsurance.CreateComboBox(4);
			ResetInsuranceCombo();

			Setup();
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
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
		#region コンポーネント デザイナで生成されたコード
		/// <summary>
		/// Layout only: position, size and title of every cell. The inner input controls are added
		/// later by Setup, so each cell here is empty until then.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._paPublic = new System.Windows.Forms.Panel();
			this._pcPublicType = new GarreRen.AllaRa.ProfileControl();
			this._pcRecipientNumber = new GarreRen.AllaRa.ProfileControl();
			this._pcPublicValidDate = new GarreRen.AllaRa.ProfileControl();
			this._pcPublicNumber = new GarreRen.AllaRa.ProfileControl();
			this._timer = new System.Windows.Forms.Timer(this.components);
			this._lb = new System.Windows.Forms.ListBox();
			this._paBurdern = new System.Windows.Forms.Panel();
			this._pcCertificate = new GarreRen.AllaRa.ProfileControl();
			this.profileControl1 = new GarreRen.AllaRa.ProfileControl();
			this._pcLimitPaymentCheck = new GarreRen.AllaRa.ProfileControl();
			this._pcLimitTimes = new GarreRen.AllaRa.ProfileControl();
			this.profileControl3 = new GarreRen.AllaRa.ProfileControl();
			this.profileControl2 = new GarreRen.AllaRa.ProfileControl();
			this._pcLimitPayment = new GarreRen.AllaRa.ProfileControl();
			this._pcBurdenRate = new GarreRen.AllaRa.ProfileControl();
			this._pcBenefitRate = new GarreRen.AllaRa.ProfileControl();
			this._tp2 = new System.Windows.Forms.TabPage();
			this._paInfo = new System.Windows.Forms.Panel();
			this._pcInsurerName = new GarreRen.AllaRa.ProfileControl();
			this._pcInsurerPhone = new GarreRen.AllaRa.ProfileControl();
			this._pcInsurer = new GarreRen.AllaRa.ProfileControl();
			this._pcInsurerAddress = new GarreRen.AllaRa.ProfileControl();
			this._pcOfficeName = new GarreRen.AllaRa.ProfileControl();
			this._pcOfficePhone = new GarreRen.AllaRa.ProfileControl();
			this._pcOffice = new GarreRen.AllaRa.ProfileControl();
			this._pcOfficeAddress = new GarreRen.AllaRa.ProfileControl();
			this._pcAcquiredDate = new GarreRen.AllaRa.ProfileControl();
			this._pcHolderName = new GarreRen.AllaRa.ProfileControl();
			this._pcInsuranceValidDate = new GarreRen.AllaRa.ProfileControl();
			this._tp1 = new System.Windows.Forms.TabPage();
			this._pcContactPhone = new GarreRen.AllaRa.ProfileControl();
			this._pcMobilePhone = new GarreRen.AllaRa.ProfileControl();
			this._pcAddress = new GarreRen.AllaRa.ProfileControl();
			this._pcNotes = new GarreRen.AllaRa.ProfileControl();
			this._pcZipCode = new GarreRen.AllaRa.ProfileControl();
			this._pcPhone = new GarreRen.AllaRa.ProfileControl();
			this._pcEMail = new GarreRen.AllaRa.ProfileControl();
			this._pcZipSearch = new GarreRen.AllaRa.ProfileControl();
			this._tc = new System.Windows.Forms.TabControl();
			this._tp3 = new System.Windows.Forms.TabPage();
			this._pcComplaint = new GarreRen.AllaRa.ProfileControl();
			this._pcRelation = new GarreRen.AllaRa.ProfileControl();
			this._pcOccupation = new GarreRen.AllaRa.ProfileControl();
			this._pcMessage = new GarreRen.AllaRa.ProfileControl();
			this._pcInsuranceCardConfirmHistory = new GarreRen.AllaRa.ProfileControl();
			this._pcAge = new GarreRen.AllaRa.ProfileControl();
			this._piInsurance = new GarreRen.AllaRa.PartitionInput();
			this._siNumber = new GarreRen.AllaRa.SymbolInput();
			this._pcPhonetic = new GarreRen.AllaRa.ProfileControl();
			this._siSymbol = new GarreRen.AllaRa.SymbolInput();
			this._pcGender = new GarreRen.AllaRa.ProfileControl();
			this._pcSymbolLabel = new GarreRen.AllaRa.ProfileControl();
			this._pcName = new GarreRen.AllaRa.ProfileControl();
			this._pcInsuranceNumber = new GarreRen.AllaRa.ProfileControl();
			this._pcBirthday = new GarreRen.AllaRa.ProfileControl();
			this._pcInsuranceCardConfirm = new GarreRen.AllaRa.ProfileControl();
			this._pcDentist = new GarreRen.AllaRa.ProfileControl();
			this._pcHygienist = new GarreRen.AllaRa.ProfileControl();
			this._paPublic.SuspendLayout();
			this._paBurdern.SuspendLayout();
			this._tp2.SuspendLayout();
			this._paInfo.SuspendLayout();
			this._tp1.SuspendLayout();
			this._tc.SuspendLayout();
			this._tp3.SuspendLayout();
			this.SuspendLayout();
			// 
			// _paPublic
			// 
			this._paPublic.Controls.Add(this._pcPublicType);
			this._paPublic.Controls.Add(this._pcRecipientNumber);
			this._paPublic.Controls.Add(this._pcPublicValidDate);
			this._paPublic.Controls.Add(this._pcPublicNumber);
			this._paPublic.ForeColor = System.Drawing.SystemColors.WindowText;
			this._paPublic.Location = new System.Drawing.Point(0, 214);
			this._paPublic.Name = "_paPublic";
			this._paPublic.Size = new System.Drawing.Size(466, 96);
			this._paPublic.TabIndex = 10;
			// 
			// _pcPublicType
			// 
			this._pcPublicType.AllowClick = true;
			this._pcPublicType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcPublicType.BackColor = System.Drawing.SystemColors.Window;
			this._pcPublicType.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcPublicType.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcPublicType.LabelHeight = 23;
			this._pcPublicType.LabelWidth = 100;
			this._pcPublicType.Location = new System.Drawing.Point(0, 72);
			this._pcPublicType.Name = "_pcPublicType";
			this._pcPublicType.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this._pcPublicType.PropertyName = "";
			this._pcPublicType.Size = new System.Drawing.Size(466, 24);
			this._pcPublicType.TabIndex = 3;
			this._pcPublicType.TabStop = false;
			this._pcPublicType.Title = "公費区分";
			this._pcPublicType.ToolTipText = "公費区分です。国の公費助成は自動判断されます。県単助成制度でコンピュータで判断できないものは公費区分のボタンをクリックして該当する制度を選択します。総括表ではこの項目毎に集計されます。";
			// 
			// _pcRecipientNumber
			// 
			this._pcRecipientNumber.AllowClick = false;
			this._pcRecipientNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcRecipientNumber.BackColor = System.Drawing.SystemColors.Window;
			this._pcRecipientNumber.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcRecipientNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcRecipientNumber.LabelHeight = 24;
			this._pcRecipientNumber.LabelWidth = 100;
			this._pcRecipientNumber.Location = new System.Drawing.Point(0, 24);
			this._pcRecipientNumber.Name = "_pcRecipientNumber";
			this._pcRecipientNumber.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this._pcRecipientNumber.PropertyName = "";
			this._pcRecipientNumber.Size = new System.Drawing.Size(421, 24);
			this._pcRecipientNumber.TabIndex = 1;
			this._pcRecipientNumber.Title = "公費受給者番号";
			this._pcRecipientNumber.ToolTipText = "公費受給者証、医療費受給者証の数字7桁以上の受給者番号を入力してください。";
			// 
			// _pcPublicValidDate
			// 
			this._pcPublicValidDate.AllowClick = false;
			this._pcPublicValidDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcPublicValidDate.BackColor = System.Drawing.SystemColors.Window;
			this._pcPublicValidDate.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcPublicValidDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcPublicValidDate.LabelHeight = 22;
			this._pcPublicValidDate.LabelWidth = 100;
			this._pcPublicValidDate.Location = new System.Drawing.Point(0, 48);
			this._pcPublicValidDate.Name = "_pcPublicValidDate";
			this._pcPublicValidDate.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcPublicValidDate.PropertyName = "";
			this._pcPublicValidDate.Size = new System.Drawing.Size(466, 24);
			this._pcPublicValidDate.TabIndex = 2;
			this._pcPublicValidDate.Title = "有効期限";
			this._pcPublicValidDate.ToolTipText = "公費受給者証、医療費受給者証の有効期限を入力してください。";
			// 
			// _pcPublicNumber
			// 
			this._pcPublicNumber.AllowClick = false;
			this._pcPublicNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcPublicNumber.BackColor = System.Drawing.SystemColors.Window;
			this._pcPublicNumber.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcPublicNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcPublicNumber.LabelHeight = 22;
			this._pcPublicNumber.LabelWidth = 100;
			this._pcPublicNumber.Location = new System.Drawing.Point(0, 0);
			this._pcPublicNumber.Name = "_pcPublicNumber";
			this._pcPublicNumber.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcPublicNumber.PropertyName = "";
			this._pcPublicNumber.Size = new System.Drawing.Size(466, 24);
			this._pcPublicNumber.TabIndex = 0;
			this._pcPublicNumber.Title = "公費負担者番号";
			this._pcPublicNumber.ToolTipText = "公費受給者証、医療費受給者証の数字8桁の負担者番号を入力してください。負担者番号の記載が無い場合は入力する必要はありません。";
			// 
			// _timer
			// 
			this._timer.Interval = 2000;
			this._timer.Tick += new System.EventHandler(this._timer_Tick);
			// 
			// _lb
			// 
			this._lb.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._lb.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._lb.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this._lb.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this._lb.ItemHeight = 16;
			this._lb.Location = new System.Drawing.Point(100, 417);
			this._lb.Name = "_lb";
			this._lb.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this._lb.Size = new System.Drawing.Size(10, 0);
			this._lb.TabIndex = 0;
			this._lb.TabStop = false;
			this._lb.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this._lb_DrawItem);
			// 
			// _paBurdern
			// 
			this._paBurdern.Controls.Add(this._pcCertificate);
			this._paBurdern.Controls.Add(this.profileControl1);
			this._paBurdern.Controls.Add(this._pcLimitPaymentCheck);
			this._paBurdern.Controls.Add(this._pcLimitTimes);
			this._paBurdern.Controls.Add(this.profileControl3);
			this._paBurdern.Controls.Add(this.profileControl2);
			this._paBurdern.Controls.Add(this._pcLimitPayment);
			this._paBurdern.Controls.Add(this._pcBurdenRate);
			this._paBurdern.Controls.Add(this._pcBenefitRate);
			this._paBurdern.Location = new System.Drawing.Point(496, 292);
			this._paBurdern.Name = "_paBurdern";
			this._paBurdern.Size = new System.Drawing.Size(446, 78);
			this._paBurdern.TabIndex = 16;
			// 
			// _pcCertificate
			// 
			this._pcCertificate.AllowClick = false;
			this._pcCertificate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcCertificate.BackColor = System.Drawing.SystemColors.Window;
			this._pcCertificate.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcCertificate.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcCertificate.LabelHeight = 23;
			this._pcCertificate.LabelWidth = 100;
			this._pcCertificate.Location = new System.Drawing.Point(0, 48);
			this._pcCertificate.Name = "_pcCertificate";
			this._pcCertificate.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this._pcCertificate.PropertyName = "";
			this._pcCertificate.Size = new System.Drawing.Size(246, 24);
			this._pcCertificate.TabIndex = 8;
			this._pcCertificate.Title = "認定証等";
			this._pcCertificate.ToolTipText = "";
			// 
			// profileControl1
			// 
			this.profileControl1.AllowClick = false;
			this.profileControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.profileControl1.BackColor = System.Drawing.SystemColors.Window;
			this.profileControl1.DockStyle = System.Windows.Forms.DockStyle.Left;
			this.profileControl1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.profileControl1.LabelHeight = 22;
			this.profileControl1.LabelWidth = 20;
			this.profileControl1.Location = new System.Drawing.Point(245, 24);
			this.profileControl1.Name = "profileControl1";
			this.profileControl1.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this.profileControl1.PropertyName = "";
			this.profileControl1.Size = new System.Drawing.Size(20, 24);
			this.profileControl1.TabIndex = 6;
			this.profileControl1.TabStop = false;
			this.profileControl1.Title = "円";
			this.profileControl1.ToolTipText = "";
			// 
			// _pcLimitPaymentCheck
			// 
			this._pcLimitPaymentCheck.AllowClick = false;
			this._pcLimitPaymentCheck.BackColor = System.Drawing.SystemColors.Window;
			this._pcLimitPaymentCheck.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcLimitPaymentCheck.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcLimitPaymentCheck.LabelHeight = 22;
			this._pcLimitPaymentCheck.LabelWidth = 100;
			this._pcLimitPaymentCheck.Location = new System.Drawing.Point(0, 24);
			this._pcLimitPaymentCheck.Name = "_pcLimitPaymentCheck";
			this._pcLimitPaymentCheck.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._pcLimitPaymentCheck.PropertyName = "";
			this._pcLimitPaymentCheck.Size = new System.Drawing.Size(127, 24);
			this._pcLimitPaymentCheck.TabIndex = 4;
			this._pcLimitPaymentCheck.Title = "窓口負担上限";
			this._pcLimitPaymentCheck.ToolTipText = "";
			// 
			// _pcLimitTimes
			// 
			this._pcLimitTimes.AllowClick = false;
			this._pcLimitTimes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcLimitTimes.BackColor = System.Drawing.SystemColors.Window;
			this._pcLimitTimes.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcLimitTimes.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcLimitTimes.LabelHeight = 22;
			this._pcLimitTimes.LabelWidth = 100;
			this._pcLimitTimes.Location = new System.Drawing.Point(265, 24);
			this._pcLimitTimes.Name = "_pcLimitTimes";
			this._pcLimitTimes.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcLimitTimes.PropertyName = "";
			this._pcLimitTimes.Size = new System.Drawing.Size(181, 24);
			this._pcLimitTimes.TabIndex = 7;
			this._pcLimitTimes.Title = "回数・条件等";
			this._pcLimitTimes.ToolTipText = "";
			// 
			// profileControl3
			// 
			this.profileControl3.AllowClick = false;
			this.profileControl3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.profileControl3.BackColor = System.Drawing.SystemColors.Window;
			this.profileControl3.DockStyle = System.Windows.Forms.DockStyle.Left;
			this.profileControl3.ForeColor = System.Drawing.SystemColors.WindowText;
			this.profileControl3.LabelHeight = 23;
			this.profileControl3.LabelWidth = 20;
			this.profileControl3.Location = new System.Drawing.Point(425, 0);
			this.profileControl3.Name = "profileControl3";
			this.profileControl3.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this.profileControl3.PropertyName = "";
			this.profileControl3.Size = new System.Drawing.Size(21, 24);
			this.profileControl3.TabIndex = 3;
			this.profileControl3.TabStop = false;
			this.profileControl3.Title = "%";
			this.profileControl3.ToolTipText = "";
			// 
			// profileControl2
			// 
			this.profileControl2.AllowClick = false;
			this.profileControl2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.profileControl2.BackColor = System.Drawing.SystemColors.Window;
			this.profileControl2.DockStyle = System.Windows.Forms.DockStyle.Left;
			this.profileControl2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.profileControl2.LabelHeight = 23;
			this.profileControl2.LabelWidth = 20;
			this.profileControl2.Location = new System.Drawing.Point(186, 0);
			this.profileControl2.Name = "profileControl2";
			this.profileControl2.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this.profileControl2.PropertyName = "";
			this.profileControl2.Size = new System.Drawing.Size(20, 24);
			this.profileControl2.TabIndex = 1;
			this.profileControl2.TabStop = false;
			this.profileControl2.Title = "%";
			this.profileControl2.ToolTipText = "";
			// 
			// _pcLimitPayment
			// 
			this._pcLimitPayment.AllowClick = false;
			this._pcLimitPayment.BackColor = System.Drawing.SystemColors.Window;
			this._pcLimitPayment.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcLimitPayment.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcLimitPayment.LabelHeight = 22;
			this._pcLimitPayment.LabelWidth = 79;
			this._pcLimitPayment.Location = new System.Drawing.Point(127, 24);
			this._pcLimitPayment.Name = "_pcLimitPayment";
			this._pcLimitPayment.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._pcLimitPayment.PropertyName = "";
			this._pcLimitPayment.Size = new System.Drawing.Size(118, 24);
			this._pcLimitPayment.TabIndex = 5;
			this._pcLimitPayment.Title = "負担上限額";
			this._pcLimitPayment.ToolTipText = "負担金免除の場合は0と入力してください";
			// 
			// _pcBurdenRate
			// 
			this._pcBurdenRate.AllowClick = false;
			this._pcBurdenRate.BackColor = System.Drawing.SystemColors.Window;
			this._pcBurdenRate.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcBurdenRate.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcBurdenRate.LabelHeight = 23;
			this._pcBurdenRate.LabelWidth = 100;
			this._pcBurdenRate.Location = new System.Drawing.Point(0, 0);
			this._pcBurdenRate.Name = "_pcBurdenRate";
			this._pcBurdenRate.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._pcBurdenRate.PropertyName = "";
			this._pcBurdenRate.Size = new System.Drawing.Size(185, 24);
			this._pcBurdenRate.TabIndex = 0;
			this._pcBurdenRate.Title = "患者負担率";
			this._pcBurdenRate.ToolTipText = "";
			// 
			// _pcBenefitRate
			// 
			this._pcBenefitRate.AllowClick = false;
			this._pcBenefitRate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcBenefitRate.BackColor = System.Drawing.SystemColors.Window;
			this._pcBenefitRate.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcBenefitRate.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcBenefitRate.LabelHeight = 23;
			this._pcBenefitRate.LabelWidth = 100;
			this._pcBenefitRate.Location = new System.Drawing.Point(206, 0);
			this._pcBenefitRate.Name = "_pcBenefitRate";
			this._pcBenefitRate.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._pcBenefitRate.PropertyName = "";
			this._pcBenefitRate.Size = new System.Drawing.Size(219, 24);
			this._pcBenefitRate.TabIndex = 2;
			this._pcBenefitRate.Title = "給付率";
			this._pcBenefitRate.ToolTipText = "";
			// 
			// _tp2
			// 
			this._tp2.BackColor = System.Drawing.SystemColors.Control;
			this._tp2.Controls.Add(this._paInfo);
			this._tp2.Location = new System.Drawing.Point(4, 22);
			this._tp2.Name = "_tp2";
			this._tp2.Padding = new System.Windows.Forms.Padding(3);
			this._tp2.Size = new System.Drawing.Size(457, 260);
			this._tp2.TabIndex = 1;
			this._tp2.Text = "保険証";
			// 
			// _paInfo
			// 
			this._paInfo.AutoScroll = true;
			this._paInfo.BackColor = System.Drawing.SystemColors.Control;
			this._paInfo.Controls.Add(this._pcInsurerName);
			this._paInfo.Controls.Add(this._pcInsurerPhone);
			this._paInfo.Controls.Add(this._pcInsurer);
			this._paInfo.Controls.Add(this._pcInsurerAddress);
			this._paInfo.Controls.Add(this._pcOfficeName);
			this._paInfo.Controls.Add(this._pcOfficePhone);
			this._paInfo.Controls.Add(this._pcOffice);
			this._paInfo.Controls.Add(this._pcOfficeAddress);
			this._paInfo.Controls.Add(this._pcAcquiredDate);
			this._paInfo.Controls.Add(this._pcHolderName);
			this._paInfo.Controls.Add(this._pcInsuranceValidDate);
			this._paInfo.ForeColor = System.Drawing.SystemColors.WindowText;
			this._paInfo.Location = new System.Drawing.Point(6, 6);
			this._paInfo.Name = "_paInfo";
			this._paInfo.Size = new System.Drawing.Size(446, 219);
			this._paInfo.TabIndex = 0;
			// 
			// _pcInsurerName
			// 
			this._pcInsurerName.AllowClick = false;
			this._pcInsurerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcInsurerName.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsurerName.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsurerName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsurerName.LabelHeight = 22;
			this._pcInsurerName.LabelWidth = 112;
			this._pcInsurerName.Location = new System.Drawing.Point(24, 192);
			this._pcInsurerName.Name = "_pcInsurerName";
			this._pcInsurerName.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcInsurerName.PropertyName = "";
			this._pcInsurerName.Size = new System.Drawing.Size(422, 24);
			this._pcInsurerName.TabIndex = 10;
			this._pcInsurerName.Title = "名称";
			this._pcInsurerName.ToolTipText = "";
			// 
			// _pcInsurerPhone
			// 
			this._pcInsurerPhone.AllowClick = false;
			this._pcInsurerPhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcInsurerPhone.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsurerPhone.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsurerPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsurerPhone.LabelHeight = 23;
			this._pcInsurerPhone.LabelWidth = 112;
			this._pcInsurerPhone.Location = new System.Drawing.Point(24, 168);
			this._pcInsurerPhone.Name = "_pcInsurerPhone";
			this._pcInsurerPhone.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcInsurerPhone.PropertyName = "";
			this._pcInsurerPhone.Size = new System.Drawing.Size(422, 24);
			this._pcInsurerPhone.TabIndex = 9;
			this._pcInsurerPhone.Title = "電話番号";
			this._pcInsurerPhone.ToolTipText = "";
			// 
			// _pcInsurer
			// 
			this._pcInsurer.AllowClick = false;
			this._pcInsurer.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsurer.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsurer.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsurer.LabelHeight = 70;
			this._pcInsurer.LabelWidth = 24;
			this._pcInsurer.Location = new System.Drawing.Point(0, 144);
			this._pcInsurer.Name = "_pcInsurer";
			this._pcInsurer.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcInsurer.PropertyName = "";
			this._pcInsurer.Size = new System.Drawing.Size(24, 72);
			this._pcInsurer.TabIndex = 7;
			this._pcInsurer.TabStop = false;
			this._pcInsurer.Title = "保険者";
			this._pcInsurer.ToolTipText = "";
			// 
			// _pcInsurerAddress
			// 
			this._pcInsurerAddress.AllowClick = false;
			this._pcInsurerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcInsurerAddress.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsurerAddress.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsurerAddress.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsurerAddress.LabelHeight = 23;
			this._pcInsurerAddress.LabelWidth = 112;
			this._pcInsurerAddress.Location = new System.Drawing.Point(24, 144);
			this._pcInsurerAddress.Name = "_pcInsurerAddress";
			this._pcInsurerAddress.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcInsurerAddress.PropertyName = "";
			this._pcInsurerAddress.Size = new System.Drawing.Size(422, 24);
			this._pcInsurerAddress.TabIndex = 8;
			this._pcInsurerAddress.Title = "所在地";
			this._pcInsurerAddress.ToolTipText = "";
			// 
			// _pcOfficeName
			// 
			this._pcOfficeName.AllowClick = false;
			this._pcOfficeName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcOfficeName.BackColor = System.Drawing.SystemColors.Window;
			this._pcOfficeName.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcOfficeName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcOfficeName.LabelHeight = 23;
			this._pcOfficeName.LabelWidth = 112;
			this._pcOfficeName.Location = new System.Drawing.Point(24, 120);
			this._pcOfficeName.Name = "_pcOfficeName";
			this._pcOfficeName.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcOfficeName.PropertyName = "";
			this._pcOfficeName.Size = new System.Drawing.Size(422, 24);
			this._pcOfficeName.TabIndex = 6;
			this._pcOfficeName.Title = "名称";
			this._pcOfficeName.ToolTipText = "";
			// 
			// _pcOfficePhone
			// 
			this._pcOfficePhone.AllowClick = false;
			this._pcOfficePhone.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcOfficePhone.BackColor = System.Drawing.SystemColors.Window;
			this._pcOfficePhone.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcOfficePhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcOfficePhone.LabelHeight = 23;
			this._pcOfficePhone.LabelWidth = 112;
			this._pcOfficePhone.Location = new System.Drawing.Point(24, 96);
			this._pcOfficePhone.Name = "_pcOfficePhone";
			this._pcOfficePhone.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcOfficePhone.PropertyName = "";
			this._pcOfficePhone.Size = new System.Drawing.Size(422, 24);
			this._pcOfficePhone.TabIndex = 5;
			this._pcOfficePhone.Title = "電話番号";
			this._pcOfficePhone.ToolTipText = "";
			// 
			// _pcOffice
			// 
			this._pcOffice.AllowClick = true;
			this._pcOffice.BackColor = System.Drawing.SystemColors.Window;
			this._pcOffice.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcOffice.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcOffice.LabelHeight = 71;
			this._pcOffice.LabelWidth = 24;
			this._pcOffice.Location = new System.Drawing.Point(0, 72);
			this._pcOffice.Name = "_pcOffice";
			this._pcOffice.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcOffice.PropertyName = "";
			this._pcOffice.Size = new System.Drawing.Size(24, 72);
			this._pcOffice.TabIndex = 3;
			this._pcOffice.TabStop = false;
			this._pcOffice.Title = "事業所";
			this._pcOffice.ToolTipText = "";
			// 
			// _pcOfficeAddress
			// 
			this._pcOfficeAddress.AllowClick = false;
			this._pcOfficeAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcOfficeAddress.BackColor = System.Drawing.SystemColors.Window;
			this._pcOfficeAddress.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcOfficeAddress.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcOfficeAddress.LabelHeight = 23;
			this._pcOfficeAddress.LabelWidth = 112;
			this._pcOfficeAddress.Location = new System.Drawing.Point(24, 72);
			this._pcOfficeAddress.Name = "_pcOfficeAddress";
			this._pcOfficeAddress.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcOfficeAddress.PropertyName = "";
			this._pcOfficeAddress.Size = new System.Drawing.Size(422, 24);
			this._pcOfficeAddress.TabIndex = 4;
			this._pcOfficeAddress.Title = "所在地";
			this._pcOfficeAddress.ToolTipText = "";
			// 
			// _pcAcquiredDate
			// 
			this._pcAcquiredDate.AllowClick = false;
			this._pcAcquiredDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcAcquiredDate.BackColor = System.Drawing.SystemColors.Window;
			this._pcAcquiredDate.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcAcquiredDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcAcquiredDate.LabelHeight = 23;
			this._pcAcquiredDate.LabelWidth = 136;
			this._pcAcquiredDate.Location = new System.Drawing.Point(0, 48);
			this._pcAcquiredDate.Name = "_pcAcquiredDate";
			this._pcAcquiredDate.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcAcquiredDate.PropertyName = "";
			this._pcAcquiredDate.Size = new System.Drawing.Size(446, 24);
			this._pcAcquiredDate.TabIndex = 2;
			this._pcAcquiredDate.Title = "資格取得";
			this._pcAcquiredDate.ToolTipText = "";
			// 
			// _pcHolderName
			// 
			this._pcHolderName.AllowClick = true;
			this._pcHolderName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcHolderName.BackColor = System.Drawing.SystemColors.Window;
			this._pcHolderName.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcHolderName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcHolderName.LabelHeight = 23;
			this._pcHolderName.LabelWidth = 136;
			this._pcHolderName.Location = new System.Drawing.Point(0, 0);
			this._pcHolderName.Name = "_pcHolderName";
			this._pcHolderName.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcHolderName.PropertyName = "";
			this._pcHolderName.Size = new System.Drawing.Size(446, 24);
			this._pcHolderName.TabIndex = 0;
			this._pcHolderName.Title = "被保険者名";
			this._pcHolderName.ToolTipText = "";
			// 
			// _pcInsuranceValidDate
			// 
			this._pcInsuranceValidDate.AllowClick = false;
			this._pcInsuranceValidDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcInsuranceValidDate.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsuranceValidDate.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsuranceValidDate.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsuranceValidDate.LabelHeight = 23;
			this._pcInsuranceValidDate.LabelWidth = 136;
			this._pcInsuranceValidDate.Location = new System.Drawing.Point(0, 24);
			this._pcInsuranceValidDate.Name = "_pcInsuranceValidDate";
			this._pcInsuranceValidDate.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcInsuranceValidDate.PropertyName = "";
			this._pcInsuranceValidDate.Size = new System.Drawing.Size(446, 24);
			this._pcInsuranceValidDate.TabIndex = 1;
			this._pcInsuranceValidDate.Title = "有効期限";
			this._pcInsuranceValidDate.ToolTipText = "";
			// 
			// _tp1
			// 
			this._tp1.BackColor = System.Drawing.SystemColors.Control;
			this._tp1.Controls.Add(this._pcContactPhone);
			this._tp1.Controls.Add(this._pcMobilePhone);
			this._tp1.Controls.Add(this._pcAddress);
			this._tp1.Controls.Add(this._pcNotes);
			this._tp1.Controls.Add(this._pcZipCode);
			this._tp1.Controls.Add(this._pcPhone);
			this._tp1.Controls.Add(this._pcEMail);
			this._tp1.Controls.Add(this._pcZipSearch);
			this._tp1.Location = new System.Drawing.Point(4, 22);
			this._tp1.Name = "_tp1";
			this._tp1.Padding = new System.Windows.Forms.Padding(3);
			this._tp1.Size = new System.Drawing.Size(457, 260);
			this._tp1.TabIndex = 0;
			this._tp1.Text = "連絡先・備考";
			// 
			// _pcContactPhone
			// 
			this._pcContactPhone.AllowClick = false;
			this._pcContactPhone.BackColor = System.Drawing.SystemColors.Window;
			this._pcContactPhone.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcContactPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcContactPhone.LabelHeight = 23;
			this._pcContactPhone.LabelWidth = 80;
			this._pcContactPhone.Location = new System.Drawing.Point(6, 119);
			this._pcContactPhone.Name = "_pcContactPhone";
			this._pcContactPhone.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcContactPhone.PropertyName = "";
			this._pcContactPhone.Size = new System.Drawing.Size(446, 24);
			this._pcContactPhone.TabIndex = 5;
			this._pcContactPhone.Title = "連絡先電話";
			this._pcContactPhone.ToolTipText = "連絡先電話番号を入力します。";
			// 
			// _pcMobilePhone
			// 
			this._pcMobilePhone.AllowClick = false;
			this._pcMobilePhone.BackColor = System.Drawing.SystemColors.Window;
			this._pcMobilePhone.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcMobilePhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcMobilePhone.LabelHeight = 23;
			this._pcMobilePhone.LabelWidth = 80;
			this._pcMobilePhone.Location = new System.Drawing.Point(6, 96);
			this._pcMobilePhone.Name = "_pcMobilePhone";
			this._pcMobilePhone.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcMobilePhone.PropertyName = "";
			this._pcMobilePhone.Size = new System.Drawing.Size(446, 24);
			this._pcMobilePhone.TabIndex = 4;
			this._pcMobilePhone.Title = "携帯電話";
			this._pcMobilePhone.ToolTipText = "携帯電話番号を入力します。";
			// 
			// _pcAddress
			// 
			this._pcAddress.AllowClick = true;
			this._pcAddress.BackColor = System.Drawing.SystemColors.Window;
			this._pcAddress.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcAddress.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcAddress.LabelHeight = 41;
			this._pcAddress.LabelWidth = 80;
			this._pcAddress.Location = new System.Drawing.Point(6, 30);
			this._pcAddress.Name = "_pcAddress";
			this._pcAddress.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcAddress.PropertyName = "";
			this._pcAddress.Size = new System.Drawing.Size(446, 42);
			this._pcAddress.TabIndex = 2;
			this._pcAddress.Title = "住所...";
			this._pcAddress.ToolTipText = "住所を入力してください。";
			// 
			// _pcNotes
			// 
			this._pcNotes.AllowClick = true;
			this._pcNotes.BackColor = System.Drawing.SystemColors.Window;
			this._pcNotes.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcNotes.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcNotes.LabelHeight = 85;
			this._pcNotes.LabelWidth = 80;
			this._pcNotes.Location = new System.Drawing.Point(6, 167);
			this._pcNotes.Name = "_pcNotes";
			this._pcNotes.Padding = new System.Windows.Forms.Padding(1);
			this._pcNotes.PropertyName = "";
			this._pcNotes.Size = new System.Drawing.Size(446, 87);
			this._pcNotes.TabIndex = 7;
			this._pcNotes.Title = "備考...";
			this._pcNotes.ToolTipText = "備考を入力できます。この項目はカルテやレセプトには一切影響しません。";
			this._pcNotes.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _pcZipCode
			// 
			this._pcZipCode.AllowClick = false;
			this._pcZipCode.BackColor = System.Drawing.SystemColors.Window;
			this._pcZipCode.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcZipCode.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcZipCode.LabelHeight = 23;
			this._pcZipCode.LabelWidth = 80;
			this._pcZipCode.Location = new System.Drawing.Point(6, 6);
			this._pcZipCode.Name = "_pcZipCode";
			this._pcZipCode.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._pcZipCode.PropertyName = "";
			this._pcZipCode.Size = new System.Drawing.Size(356, 24);
			this._pcZipCode.TabIndex = 0;
			this._pcZipCode.Title = "〒";
			this._pcZipCode.ToolTipText = "7桁の郵便番号を入力します。入力した郵便番号が住所辞書の週便番号と一致すると対応する住所が住所フィールドに自動的に入力されます。";
			// 
			// _pcPhone
			// 
			this._pcPhone.AllowClick = false;
			this._pcPhone.BackColor = System.Drawing.SystemColors.Window;
			this._pcPhone.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcPhone.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcPhone.LabelHeight = 23;
			this._pcPhone.LabelWidth = 80;
			this._pcPhone.Location = new System.Drawing.Point(6, 72);
			this._pcPhone.Name = "_pcPhone";
			this._pcPhone.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcPhone.PropertyName = "";
			this._pcPhone.Size = new System.Drawing.Size(446, 24);
			this._pcPhone.TabIndex = 3;
			this._pcPhone.Title = "自宅電話";
			this._pcPhone.ToolTipText = "自宅電話番号を入力します。";
			// 
			// _pcEMail
			// 
			this._pcEMail.AllowClick = false;
			this._pcEMail.BackColor = System.Drawing.SystemColors.Window;
			this._pcEMail.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcEMail.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcEMail.LabelHeight = 23;
			this._pcEMail.LabelWidth = 80;
			this._pcEMail.Location = new System.Drawing.Point(6, 143);
			this._pcEMail.Name = "_pcEMail";
			this._pcEMail.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcEMail.PropertyName = "";
			this._pcEMail.Size = new System.Drawing.Size(446, 24);
			this._pcEMail.TabIndex = 6;
			this._pcEMail.Title = "電子メール";
			this._pcEMail.ToolTipText = "電子メールアドレスを入力します。";
			// 
			// _pcZipSearch
			// 
			this._pcZipSearch.AllowClick = true;
			this._pcZipSearch.BackColor = System.Drawing.SystemColors.Window;
			this._pcZipSearch.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcZipSearch.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcZipSearch.LabelHeight = 23;
			this._pcZipSearch.LabelWidth = 89;
			this._pcZipSearch.Location = new System.Drawing.Point(362, 6);
			this._pcZipSearch.Name = "_pcZipSearch";
			this._pcZipSearch.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this._pcZipSearch.PropertyName = "";
			this._pcZipSearch.Size = new System.Drawing.Size(90, 24);
			this._pcZipSearch.TabIndex = 1;
			this._pcZipSearch.TabStop = false;
			this._pcZipSearch.Title = "〒検索";
			this._pcZipSearch.ToolTipText = "住所フィールの住所から郵便番号を調べるときにクリックします。住所が住所辞書と一致すると郵便番号が自動的に入力されます。";
			// 
			// _tc
			// 
			this._tc.Controls.Add(this._tp1);
			this._tc.Controls.Add(this._tp2);
			this._tc.Controls.Add(this._tp3);
			this._tc.Location = new System.Drawing.Point(492, 0);
			this._tc.Name = "_tc";
			this._tc.SelectedIndex = 0;
			this._tc.Size = new System.Drawing.Size(465, 286);
			this._tc.TabIndex = 15;
			// 
			// _tp3
			// 
			this._tp3.BackColor = System.Drawing.SystemColors.Control;
			this._tp3.Controls.Add(this._pcComplaint);
			this._tp3.Controls.Add(this._pcRelation);
			this._tp3.Controls.Add(this._pcOccupation);
			this._tp3.Location = new System.Drawing.Point(4, 22);
			this._tp3.Name = "_tp3";
			this._tp3.Size = new System.Drawing.Size(457, 260);
			this._tp3.TabIndex = 2;
			this._tp3.Text = "職業・主訴";
			// 
			// _pcComplaint
			// 
			this._pcComplaint.AllowClick = true;
			this._pcComplaint.BackColor = System.Drawing.Color.White;
			this._pcComplaint.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcComplaint.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcComplaint.LabelHeight = 160;
			this._pcComplaint.LabelWidth = 60;
			this._pcComplaint.Location = new System.Drawing.Point(6, 78);
			this._pcComplaint.Name = "_pcComplaint";
			this._pcComplaint.Padding = new System.Windows.Forms.Padding(1);
			this._pcComplaint.PropertyName = "";
			this._pcComplaint.Size = new System.Drawing.Size(446, 162);
			this._pcComplaint.TabIndex = 2;
			this._pcComplaint.Title = "主訴";
			this._pcComplaint.ToolTipText = "";
			// 
			// _pcRelation
			// 
			this._pcRelation.AllowClick = true;
			this._pcRelation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcRelation.BackColor = System.Drawing.SystemColors.Window;
			this._pcRelation.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcRelation.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcRelation.LabelHeight = 22;
			this._pcRelation.LabelWidth = 60;
			this._pcRelation.Location = new System.Drawing.Point(6, 43);
			this._pcRelation.Name = "_pcRelation";
			this._pcRelation.Padding = new System.Windows.Forms.Padding(1);
			this._pcRelation.PropertyName = "";
			this._pcRelation.Size = new System.Drawing.Size(446, 24);
			this._pcRelation.TabIndex = 1;
			this._pcRelation.Title = "続柄";
			this._pcRelation.ToolTipText = "";
			// 
			// _pcOccupation
			// 
			this._pcOccupation.AllowClick = true;
			this._pcOccupation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcOccupation.BackColor = System.Drawing.SystemColors.Window;
			this._pcOccupation.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcOccupation.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcOccupation.LabelHeight = 22;
			this._pcOccupation.LabelWidth = 60;
			this._pcOccupation.Location = new System.Drawing.Point(6, 13);
			this._pcOccupation.Name = "_pcOccupation";
			this._pcOccupation.Padding = new System.Windows.Forms.Padding(1);
			this._pcOccupation.PropertyName = "";
			this._pcOccupation.Size = new System.Drawing.Size(446, 24);
			this._pcOccupation.TabIndex = 0;
			this._pcOccupation.Title = "職業";
			this._pcOccupation.ToolTipText = "";
			// 
			// _pcMessage
			// 
			this._pcMessage.AllowClick = false;
			this._pcMessage.BackColor = System.Drawing.SystemColors.Window;
			this._pcMessage.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcMessage.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcMessage.LabelHeight = 58;
			this._pcMessage.LabelWidth = 100;
			this._pcMessage.Location = new System.Drawing.Point(0, 376);
			this._pcMessage.Name = "_pcMessage";
			this._pcMessage.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcMessage.PropertyName = "";
			this._pcMessage.Size = new System.Drawing.Size(955, 60);
			this._pcMessage.TabIndex = 17;
			this._pcMessage.TabStop = false;
			this._pcMessage.Title = "メッセージ";
			this._pcMessage.ToolTipText = "";
			// 
			// _pcInsuranceCardConfirmHistory
			// 
			this._pcInsuranceCardConfirmHistory.AllowClick = true;
			this._pcInsuranceCardConfirmHistory.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsuranceCardConfirmHistory.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsuranceCardConfirmHistory.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsuranceCardConfirmHistory.LabelHeight = 22;
			this._pcInsuranceCardConfirmHistory.LabelWidth = 99;
			this._pcInsuranceCardConfirmHistory.Location = new System.Drawing.Point(366, 316);
			this._pcInsuranceCardConfirmHistory.Name = "_pcInsuranceCardConfirmHistory";
			this._pcInsuranceCardConfirmHistory.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcInsuranceCardConfirmHistory.PropertyName = "";
			this._pcInsuranceCardConfirmHistory.Size = new System.Drawing.Size(100, 24);
			this._pcInsuranceCardConfirmHistory.TabIndex = 12;
			this._pcInsuranceCardConfirmHistory.TabStop = false;
			this._pcInsuranceCardConfirmHistory.Title = "履歴...";
			this._pcInsuranceCardConfirmHistory.ToolTipText = "有効な保険証、受給証を確認した日付の一覧を表示します。";
			// 
			// _pcAge
			// 
			this._pcAge.AllowClick = false;
			this._pcAge.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcAge.BackColor = System.Drawing.SystemColors.Window;
			this._pcAge.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcAge.Enabled = false;
			this._pcAge.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcAge.LabelHeight = 22;
			this._pcAge.LabelWidth = 79;
			this._pcAge.Location = new System.Drawing.Point(407, 54);
			this._pcAge.Name = "_pcAge";
			this._pcAge.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcAge.PropertyName = "";
			this._pcAge.Size = new System.Drawing.Size(80, 24);
			this._pcAge.TabIndex = 4;
			this._pcAge.TabStop = false;
			this._pcAge.Title = "";
			this._pcAge.ToolTipText = "";
			// 
			// _piInsurance
			// 
			this._piInsurance.AllowClick = false;
			this._piInsurance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._piInsurance.BackColor = System.Drawing.SystemColors.Window;
			this._piInsurance.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._piInsurance.ForeColor = System.Drawing.SystemColors.WindowText;
			this._piInsurance.LabelHeight = 22;
			this._piInsurance.LabelWidth = 100;
			this._piInsurance.Location = new System.Drawing.Point(0, 184);
			this._piInsurance.Name = "_piInsurance";
			this._piInsurance.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._piInsurance.PropertyName = "";
			this._piInsurance.Size = new System.Drawing.Size(487, 24);
			this._piInsurance.TabIndex = 9;
			this._piInsurance.Title = "保険区分";
			this._piInsurance.ToolTipText = "本人、家族区分をリストから選んでください。";
			this._piInsurance.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _siNumber
			// 
			this._siNumber.AllowClick = true;
			this._siNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._siNumber.BackColor = System.Drawing.SystemColors.Window;
			this._siNumber.Disable = false;
			this._siNumber.DockStyle = System.Windows.Forms.DockStyle.Top;
			this._siNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this._siNumber.LabelHeight = 24;
			this._siNumber.LabelWidth = 198;
			this._siNumber.Location = new System.Drawing.Point(287, 130);
			this._siNumber.Name = "_siNumber";
			this._siNumber.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._siNumber.PropertyName = "";
			this._siNumber.Size = new System.Drawing.Size(200, 48);
			this._siNumber.TabIndex = 8;
			this._siNumber.Title = "番号なし";
			this._siNumber.ToolTipText = "保険証の番号を入力してください。番号が無い場合は\"番号なし\"のボタンをクリックします。";
			this._siNumber.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _pcPhonetic
			// 
			this._pcPhonetic.AllowClick = false;
			this._pcPhonetic.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcPhonetic.BackColor = System.Drawing.SystemColors.Window;
			this._pcPhonetic.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcPhonetic.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcPhonetic.LabelHeight = 23;
			this._pcPhonetic.LabelWidth = 100;
			this._pcPhonetic.Location = new System.Drawing.Point(0, 0);
			this._pcPhonetic.Name = "_pcPhonetic";
			this._pcPhonetic.Padding = new System.Windows.Forms.Padding(1, 1, 0, 0);
			this._pcPhonetic.PropertyName = "";
			this._pcPhonetic.Size = new System.Drawing.Size(407, 24);
			this._pcPhonetic.TabIndex = 0;
			this._pcPhonetic.Title = "ふりがな";
			this._pcPhonetic.ToolTipText = "ふりがなを入力します。姓と名の間はスペースで区切ります。";
			this._pcPhonetic.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _siSymbol
			// 
			this._siSymbol.AllowClick = true;
			this._siSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._siSymbol.BackColor = System.Drawing.SystemColors.Window;
			this._siSymbol.Disable = false;
			this._siSymbol.DockStyle = System.Windows.Forms.DockStyle.Top;
			this._siSymbol.ForeColor = System.Drawing.SystemColors.WindowText;
			this._siSymbol.LabelHeight = 24;
			this._siSymbol.LabelWidth = 186;
			this._siSymbol.Location = new System.Drawing.Point(100, 130);
			this._siSymbol.Name = "_siSymbol";
			this._siSymbol.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._siSymbol.PropertyName = "";
			this._siSymbol.Size = new System.Drawing.Size(187, 48);
			this._siSymbol.TabIndex = 7;
			this._siSymbol.Title = "記号なし";
			this._siSymbol.ToolTipText = "保険証の記号を入力してください。記号が無い場合は\"記号なし\"のボタンをクリックします。";
			this._siSymbol.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _pcGender
			// 
			this._pcGender.AllowClick = false;
			this._pcGender.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcGender.BackColor = System.Drawing.SystemColors.Window;
			this._pcGender.DockStyle = System.Windows.Forms.DockStyle.Top;
			this._pcGender.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcGender.LabelHeight = 24;
			this._pcGender.LabelWidth = 78;
			this._pcGender.Location = new System.Drawing.Point(407, 0);
			this._pcGender.Name = "_pcGender";
			this._pcGender.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcGender.PropertyName = "";
			this._pcGender.Size = new System.Drawing.Size(80, 48);
			this._pcGender.TabIndex = 2;
			this._pcGender.Title = "性別";
			this._pcGender.ToolTipText = "性別をリストから選びます。";
			this._pcGender.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _pcSymbolLabel
			// 
			this._pcSymbolLabel.AllowClick = true;
			this._pcSymbolLabel.BackColor = System.Drawing.SystemColors.Window;
			this._pcSymbolLabel.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcSymbolLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcSymbolLabel.LabelHeight = 46;
			this._pcSymbolLabel.LabelWidth = 100;
			this._pcSymbolLabel.Location = new System.Drawing.Point(0, 130);
			this._pcSymbolLabel.Name = "_pcSymbolLabel";
			this._pcSymbolLabel.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._pcSymbolLabel.PropertyName = "";
			this._pcSymbolLabel.Size = new System.Drawing.Size(100, 48);
			this._pcSymbolLabel.TabIndex = 6;
			this._pcSymbolLabel.TabStop = false;
			this._pcSymbolLabel.Title = "記号・番号...";
			this._pcSymbolLabel.ToolTipText = "";
			// 
			// _pcName
			// 
			this._pcName.AllowClick = false;
			this._pcName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcName.BackColor = System.Drawing.SystemColors.Window;
			this._pcName.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcName.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcName.LabelHeight = 22;
			this._pcName.LabelWidth = 100;
			this._pcName.Location = new System.Drawing.Point(0, 24);
			this._pcName.Name = "_pcName";
			this._pcName.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._pcName.PropertyName = "";
			this._pcName.Size = new System.Drawing.Size(407, 24);
			this._pcName.TabIndex = 1;
			this._pcName.Title = "氏名";
			this._pcName.ToolTipText = "氏名を漢字で入力します。姓と名の間はスペースで区切ります。外国人の方はカタナカで入力してください。";
			this._pcName.EnabledChanged += new System.EventHandler(this._EnabledChanged);
			// 
			// _pcInsuranceNumber
			// 
			this._pcInsuranceNumber.AllowClick = false;
			this._pcInsuranceNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcInsuranceNumber.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsuranceNumber.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsuranceNumber.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsuranceNumber.LabelHeight = 22;
			this._pcInsuranceNumber.LabelWidth = 100;
			this._pcInsuranceNumber.Location = new System.Drawing.Point(0, 100);
			this._pcInsuranceNumber.Name = "_pcInsuranceNumber";
			this._pcInsuranceNumber.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcInsuranceNumber.PropertyName = "";
			this._pcInsuranceNumber.Size = new System.Drawing.Size(487, 24);
			this._pcInsuranceNumber.TabIndex = 5;
			this._pcInsuranceNumber.Title = "保険者番号";
			this._pcInsuranceNumber.ToolTipText = "保険者番号を入力します。生活保護の患者さんで12から始まる番号は公費負担者番号に入力します。";
			// 
			// _pcBirthday
			// 
			this._pcBirthday.AllowClick = false;
			this._pcBirthday.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._pcBirthday.BackColor = System.Drawing.SystemColors.Window;
			this._pcBirthday.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcBirthday.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcBirthday.LabelHeight = 22;
			this._pcBirthday.LabelWidth = 100;
			this._pcBirthday.Location = new System.Drawing.Point(0, 54);
			this._pcBirthday.Name = "_pcBirthday";
			this._pcBirthday.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._pcBirthday.PropertyName = "";
			this._pcBirthday.Size = new System.Drawing.Size(407, 24);
			this._pcBirthday.TabIndex = 3;
			this._pcBirthday.Title = "生年月日";
			this._pcBirthday.ToolTipText = "生年月日を入力します。年号はリストから選びます。";
			// 
			// _pcInsuranceCardConfirm
			// 
			this._pcInsuranceCardConfirm.AllowClick = true;
			this._pcInsuranceCardConfirm.BackColor = System.Drawing.SystemColors.Window;
			this._pcInsuranceCardConfirm.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcInsuranceCardConfirm.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcInsuranceCardConfirm.LabelHeight = 22;
			this._pcInsuranceCardConfirm.LabelWidth = 100;
			this._pcInsuranceCardConfirm.Location = new System.Drawing.Point(0, 316);
			this._pcInsuranceCardConfirm.Name = "_pcInsuranceCardConfirm";
			this._pcInsuranceCardConfirm.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this._pcInsuranceCardConfirm.PropertyName = "";
			this._pcInsuranceCardConfirm.Size = new System.Drawing.Size(369, 24);
			this._pcInsuranceCardConfirm.TabIndex = 11;
			this._pcInsuranceCardConfirm.TabStop = false;
			this._pcInsuranceCardConfirm.Title = "保険証確認";
			this._pcInsuranceCardConfirm.ToolTipText = "有効な保険証、受給証を確認した最終の日付です。ボタンをクリックすると日付を入力できます。";
			// 
			// _pcDentist
			// 
			this._pcDentist.AllowClick = true;
			this._pcDentist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcDentist.BackColor = System.Drawing.SystemColors.Window;
			this._pcDentist.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcDentist.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcDentist.LabelHeight = 22;
			this._pcDentist.LabelWidth = 100;
			this._pcDentist.Location = new System.Drawing.Point(0, 346);
			this._pcDentist.Name = "_pcDentist";
			this._pcDentist.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcDentist.PropertyName = "";
			this._pcDentist.Size = new System.Drawing.Size(228, 24);
			this._pcDentist.TabIndex = 13;
			this._pcDentist.Title = "担当医...";
			this._pcDentist.ToolTipText = "";
			// 
			// _pcHygienist
			// 
			this._pcHygienist.AllowClick = true;
			this._pcHygienist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._pcHygienist.BackColor = System.Drawing.SystemColors.Window;
			this._pcHygienist.DockStyle = System.Windows.Forms.DockStyle.Left;
			this._pcHygienist.ForeColor = System.Drawing.SystemColors.WindowText;
			this._pcHygienist.LabelHeight = 22;
			this._pcHygienist.LabelWidth = 100;
			this._pcHygienist.Location = new System.Drawing.Point(238, 346);
			this._pcHygienist.Name = "_pcHygienist";
			this._pcHygienist.Padding = new System.Windows.Forms.Padding(1, 1, 1, 1);
			this._pcHygienist.PropertyName = "";
			this._pcHygienist.Size = new System.Drawing.Size(228, 24);
			this._pcHygienist.TabIndex = 14;
			this._pcHygienist.Title = "担当衛生士...";
			this._pcHygienist.ToolTipText = "";
			// 
			// ProfileFrame
			// 
			this.Controls.Add(this._pcHygienist);
			this.Controls.Add(this._pcDentist);
			this.Controls.Add(this._tc);
			this.Controls.Add(this._pcMessage);
			this.Controls.Add(this._paBurdern);
			this.Controls.Add(this._paPublic);
			this.Controls.Add(this._pcInsuranceCardConfirmHistory);
			this.Controls.Add(this._pcAge);
			this.Controls.Add(this._lb);
			this.Controls.Add(this._piInsurance);
			this.Controls.Add(this._siNumber);
			this.Controls.Add(this._pcPhonetic);
			this.Controls.Add(this._siSymbol);
			this.Controls.Add(this._pcGender);
			this.Controls.Add(this._pcSymbolLabel);
			this.Controls.Add(this._pcName);
			this.Controls.Add(this._pcInsuranceNumber);
			this.Controls.Add(this._pcBirthday);
			this.Controls.Add(this._pcInsuranceCardConfirm);
			this.Name = "ProfileFrame";
			this.Size = new System.Drawing.Size(957, 440);
			this._paPublic.ResumeLayout(false);
			this._paBurdern.ResumeLayout(false);
			this._tp2.ResumeLayout(false);
			this._paInfo.ResumeLayout(false);
			this._tp1.ResumeLayout(false);
			this._tc.ResumeLayout(false);
			this._tp3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Moves focus to the field named by an EnsureData result. None and any other value leave
		/// focus where it is.
		/// </summary>
		public void MoveErrorFocus(EnsureError ee)
		{
			switch(ee)
			{
				case EnsureError.Name:
					_pcName.Focus();
					break;

				case EnsureError.Birthday:
					_pcBirthday.Focus();
					break;
			}
		}

		/// <summary>
		/// Result of EnsureData, listed in the order the fields are tested.
		/// </summary>
		public enum EnsureError : int
		{
			None,
			Name,
			Birthday
		}

		/// <summary>
		/// Focusing the birthday cell and then the name cell makes the cell being edited raise
		/// Leave, and then the birthday cell raise Leave, so their handlers commit values before
		/// the profile is read. Only a blank name and a birthday with zero ticks are rejected, and
		/// the name is tested first. With no profile the result is None.
		/// </summary>
		public EnsureError EnsureData()
		{
			_pcBirthday.Focus();
			_pcName.Focus();

			if(_pr != null)
			{
				if("" == _pr.GetProfileItemString("Name"))
					return EnsureError.Name;

				// The birthday item is cast straight to DateTime, so an unset date is read as a
				// zero DateTime.
				if(((DateTime) _pr.GetProfileItemValue("Birthday")).Ticks == 0)
					return EnsureError.Birthday;
			}

			return EnsureError.None;
		}

		/// <summary>
		/// Binds every cell to the matching profile item by name, or unbinds all of them when pr is
		/// null. Both flags are reset first, so selection events raised during binding neither
		/// recolour the frame nor run checks. Only a primary frame (bPrimary) gets the periodic
		/// timer and a visible message cell. ShowBurden at the end resyncs the rate combos with
		/// BurdenData.
		/// </summary>
		public void SetPatientData(Karte karte, Profile pr, PatientEditState es, bool bPrimary)
		{
			_karte = karte;
			_pr = pr;
			// Messages from the previous patient are dropped. The timer rebuilds them for this
			// one.
			_lb.Items.Clear();
			_bSetPatientData = false;
			_bAllowCheck = false;
			_es = es;

			// 基本情報タブ
			_tc.SelectedTab = _tp1;

			if(_pr != null)
			{
				_pcPhonetic.BindProfileItem(_pr.GetProfileItem("Phonetic"), "Text");
				_pcName.BindProfileItem(_pr.GetProfileItem("Name"), "Text");
				_pcGender.BindProfileItem(_pr.GetProfileItem("Gender"), "SelectedItem");
				_pcBirthday.BindProfileItem(_pr.GetProfileItem("Birthday"), "Date");
				_pcInsuranceCardConfirm.BindProfileItem(_pr.GetProfileItem("InsuranceCardConfirm"), "Date");
				_pcInsuranceNumber.BindProfileItem(_pr.GetProfileItem("InsuranceNumber"), "Number");

				// 保険区分
				ResetInsuranceCombo();
				// New patients see all six insurance types. Otherwise AddInsuranceTypeList narrows
				// the list from the stored insurer number.
				AddInsuranceTypeList(es == PatientEditState.New);

				_siSymbol.BindLable(_pr.GetProfileItem("IgnoreSymbol"));
				_siSymbol.BindText(_pr.GetProfileItem("Symbol"));
				_siSymbol.ImeMode = ImeMode.On;

				_siNumber.BindLable(_pr.GetProfileItem("IgnoreSymbolNumber"));
				_siNumber.BindText(_pr.GetProfileItem("SymbolNumber"));

				// Indexes 0 to 3 of the partition input match the lists built in
				// ResetInsuranceCombo: combination, family type, age type and insurance type.
				_piInsurance.BindProfileItem(0, _pr.GetProfileItem("Combination"), "SelectedItem");
				_piInsurance.BindProfileItem(1, _pr.GetProfileItem("FamilyType"), "SelectedItem");
				_piInsurance.BindProfileItem(2, _pr.GetProfileItem("AgeType"), "SelectedItem");
				_piInsurance.BindProfileItem(3, _pr.GetProfileItem("InsuranceType"), "SelectedItem");

				// 公費情報
				_pcPublicNumber.BindProfileItem(_pr.GetProfileItem("PublicNumber"), "Number");
				DigitInput dgtPublicNum = (DigitInput)_pcPublicNumber.GetControl();
				_pcRecipientNumber.BindProfileItem(_pr.GetProfileItem("RecipientNumber"), "Number");
				DigitInput dgtPublicUser = (DigitInput)_pcRecipientNumber.GetControl();
				_pcPublicValidDate.BindProfileItem(_pr.GetProfileItem("PublicValidDate"), "Date");

				// 連絡先・備考タブ
				_pcZipCode.BindProfileItem(_pr.GetProfileItem("ZipCode"), "Text");
				_pcAddress.BindProfileItem(_pr.GetProfileItem("Address"), "Text");
				_pcEMail.BindProfileItem(_pr.GetProfileItem("HomeEMail"), "Text");
				_pcPhone.BindProfileItem(_pr.GetProfileItem("HomePhone"), "Text");
				_pcMobilePhone.BindProfileItem(_pr.GetProfileItem("MobilePhone"), "Text");
				_pcContactPhone.BindProfileItem(_pr.GetProfileItem("ContactPhone"), "Text");
				_pcNotes.BindProfileItem(_pr.GetProfileItem("Notes1"), "Text");
				_pcDentist.BindProfileItem(_pr.GetProfileItem("Dentist"), "Text");
				_pcHygienist.BindProfileItem(_pr.GetProfileItem("Hygienist"), "Text");

				// 職業・主訴タブ
				_pcOccupation.BindProfileItem(_pr.GetProfileItem("Occupation"), "Text");
				_pcRelation.BindProfileItem(_pr.GetProfileItem("Relation"), "Text");
				_pcHolderName.BindProfileItem(_pr.GetProfileItem("HolderName"), "Text");
				_pcInsuranceValidDate.BindProfileItem(_pr.GetProfileItem("InsuranceValidDate"), "Date");
				_pcAcquiredDate.BindProfileItem(_pr.GetProfileItem("AcquiredDate"), "Date");

				_pcOfficeAddress.BindProfileItem(_pr.GetProfileItem("OfficeAddress"), "Text");
				_pcOfficePhone.BindProfileItem(_pr.GetProfileItem("OfficePhone"), "Text");
				_pcOfficeName.BindProfileItem(_pr.GetProfileItem("OfficeName"), "Text");
				_pcInsurerAddress.BindProfileItem(_pr.GetProfileItem("InsurerAddress"), "Text");
				_pcInsurerPhone.BindProfileItem(_pr.GetProfileItem("InsurerPhone"), "Text");
				_pcInsurerName.BindProfileItem(_pr.GetProfileItem("InsurerName"), "Text");
				_pcComplaint.BindProfileItem(_pr.GetProfileItem("Complaint"), "Text");

				SetComboBoxItem(_pcBurdenRate, _pr.BurdenData.BurdenRate);
				SetComboBoxItem(_pcBenefitRate, _pr.BurdenData.BenefitRate);
				// A negative LimitPayment means no limit. The check box is ticked and the amount
				// shown only for values of zero or more, and 0 itself is a valid limit.
				bool bCheck = (_pr.BurdenData.LimitPayment >= 0);
				CheckBox chk = _pcLimitPaymentCheck.GetControl() as CheckBox;
				chk.Checked = bCheck;
				string str = "";
				if(bCheck)
					str = _pr.BurdenData.LimitPayment.ToString();

				TextBox tbLimit = _pcLimitPayment.GetControl() as TextBox;
				tbLimit.Text = str;

				// Turns the stored LimitTimes code into a combo index, reversing
				// _pcLimitTimes_SelectedIndexChanged. Codes 1–5 become indexes 0–4, 0 becomes 6
				// (月合計), 200 becomes 7 (初診時のみ徴収), and any other value above 5, such as 100,
				// becomes 5 (上限なし). For example LimitTimes 3 selects index 2, "3回".
				int iTimes = _pr.BurdenData.LimitTimes - 1;
				if(_pr.BurdenData.LimitTimes == 0)
					iTimes = 6;
				else if(_pr.BurdenData.LimitTimes == 200)
					iTimes = 7;
				else if(_pr.BurdenData.LimitTimes > 5)
					iTimes = 5;

				SetComboBoxIndex(_pcLimitTimes, iTimes);
				SetComboBoxIndex(_pcCertificate, (int) _pr.Certificate);

				// Runs after the check box and the text are set, so the times and certificate
				// combos are enabled or cleared to match the amount.
				EnableLimitComboBox();

				_pcName.Focus();
				// From here on ChangeColorScheme reacts to insurance selections.
				_bSetPatientData = true;

				_timer.Enabled = bPrimary;
				_pcMessage.Visible = bPrimary;

				// Imported charts get an Info message added straight to the list, outside the
				// timer's checks.
				if(_karte.Imported)
				{
					SetError(CheckError.Level.Info, "この患者データはインポートされました。保険内容を必ず確認してください。", true, null);
				}
			}
			else
			{
				// With no profile the timer must stop, because EnsureStuff and the checks read
				// _pr. The message cell stays visible but empty.
				_timer.Stop();
				_pcMessage.Visible = true;

				// 基本情報タブ
				_pcPhonetic.BindProfileItem(null, "Text");
				_pcName.BindProfileItem(null, "Text");
				_pcGender.BindProfileItem(null, "SelectedItem");
				_pcBirthday.BindProfileItem(null, "Date");
				_pcInsuranceCardConfirm.BindProfileItem(null, "Date");
				_pcInsuranceNumber.BindProfileItem(null, "Number");
				_siSymbol.BindLable(null);
				_siSymbol.BindText(null);
				_siNumber.BindLable(null);
				_siNumber.BindText(null);

				// reset combination labels
				// id 0 "公費の併用区分"
				// id 1 "本人、家族区分"
				// id 2 "年齢区分"
				// id 3 "保険種別"
				_piInsurance.BindProfileItem(0, null, "SelectedItem");
				_piInsurance.BindProfileItem(1, null, "SelectedItem");
				_piInsurance.BindProfileItem(2, null, "SelectedItem");
				_piInsurance.BindProfileItem(3, null, "SelectedItem");

				// 公費情報
				_pcPublicNumber.BindProfileItem(null, "Number");
				DigitInput dgtPublicNum = (DigitInput)_pcPublicNumber.GetControl();
				_pcRecipientNumber.BindProfileItem(null, "Number");
				DigitInput dgtPublicUser = (DigitInput)_pcRecipientNumber.GetControl();
				_pcPublicValidDate.BindProfileItem(null, "Date");

				// 連絡先・備考タブ
				_pcZipCode.BindProfileItem(null, "Text");
				_pcAddress.BindProfileItem(null, "Text");
				_pcPhone.BindProfileItem(null, "Text");
				_pcMobilePhone.BindProfileItem(null, "Text");
				_pcContactPhone.BindProfileItem(null, "Text");
				_pcEMail.BindProfileItem(null, "Text");
				_pcNotes.BindProfileItem(null, "Text");
				_pcDentist.BindProfileItem(null, "Text");
				_pcHygienist.BindProfileItem(null, "Text");

				// 職業・主訴タブ
				_pcOccupation.BindProfileItem(null, "Text");
				_pcRelation.BindProfileItem(null, "Text");
				_pcHolderName.BindProfileItem(null, "Text");
				_pcInsuranceValidDate.BindProfileItem(null, "Date");
				_pcAcquiredDate.BindProfileItem(null, "Date");

				_pcOfficeAddress.BindProfileItem(null, "Text");
				_pcOfficePhone.BindProfileItem(null, "Text");
				_pcOfficeName.BindProfileItem(null, "Text");
				_pcInsurerAddress.BindProfileItem(null, "Text");
				_pcInsurerPhone.BindProfileItem(null, "Text");
				_pcInsurerName.BindProfileItem(null, "Text");
				_pcComplaint.BindProfileItem(null, "Text");

				// The age, public type and burden controls are not bound to profile items, so they
				// are cleared by hand.
				_pcAge.Title = "";
				Label l = (Label)_pcPublicType.GetControl();
				l.Text = "";

				// Setting SelectedIndex to -1 raises SelectedIndexChanged. _pr is already null
				// here, so the rate handlers return without touching any BurdenData.
				ComboBox cb = _pcBurdenRate.GetControl() as ComboBox;
				cb.SelectedIndex = -1;
				cb = _pcBenefitRate.GetControl() as ComboBox;
				cb.SelectedIndex = -1;
				SetComboBoxIndex(_pcLimitTimes, -1);
				SetComboBoxIndex(_pcCertificate, -1);
				CheckBox chk = _pcLimitPaymentCheck.GetControl() as CheckBox;
				chk.Checked = false;
				TextBox tb = _pcLimitPayment.GetControl() as TextBox;
				tb.Text = "";
			}

			// Runs in both branches, so typing a name always starts with the IME on.
			Control ctrl = _pcName.GetControl();
			ctrl.ImeMode = ImeMode.On;

			ShowBurden();
		}

		// setting comobox selected index
		private void SetComboBoxItem(ProfileControl pc, object obj)
		{
			// Selects by value. The rate combos hold boxed ints, and a boxed int equal to obj is
			// found through Equals.
			ComboBox cb = pc.GetControl() as ComboBox;
			cb.SelectedItem = obj;
		}

		// setting comboxbox selected item
		private void SetComboBoxIndex(ProfileControl pc, int index)
		{
			ComboBox cb = pc.GetControl() as ComboBox;
			cb.SelectedIndex = index;
		}

		/// <summary>
		/// Appends each phonetic reading reported by the name box to the phonetic field. StrConv
		/// converts the reading to the script chosen in settings: wide hiragana, wide katakana or
		/// narrow katakana. Any other setting passes None and appends the text unchanged. EndEdit
		/// runs after each append.
		/// </summary>
		private void PhoneticChanged(object sender, ExtendedTextBoxEventArgs e)
		{
			TextBox tb = (TextBox) _pcPhonetic.GetControl();
			VbStrConv conv = VbStrConv.None;
			switch(Global.Setting.PhoneticStringType)
			{
				case PhoneticStringType.Hiragana:
					conv = VbStrConv.Hiragana | VbStrConv.Wide;
					break;
				case PhoneticStringType.Katakana:
					conv = VbStrConv.Katakana | VbStrConv.Wide;
					break;
				case PhoneticStringType.HalfKatakana:
					conv = VbStrConv.Katakana | VbStrConv.Narrow;
					break;
			}

			tb.Text += Strings.StrConv(e.Text, conv, 0x411);
			_pcPhonetic.EndEdit();
		}

		/// <summary>
		/// With al null and bSet true, it adds the message once: a duplicate returns true without
		/// being added, Fatal messages go to the top and all others to the end. With al given and
		/// bSet true, the message is appended to al and false is returned. When bSet is false, the
		/// first matching message is always removed from the list box, even when al is given. Apart
		/// from these cases the return value is bSet.
		/// </summary>
		private bool SetError(CheckError.Level level, string strMessage, bool bSet, ArrayList al)
		{
			if(bSet)
			{
				if(al != null)
				{
					al.Add(strMessage);
					return false;
				}
				else
				{
					foreach(CheckError er in _lb.Items)
					{
						if(er.Message == strMessage)
						{
							return true;
						}
					}

					CheckError cer = new CheckError(level, strMessage);
					if(cer.ErrorLevel == CheckError.Level.Fatal)
						_lb.Items.Insert(0, cer);	
					else
						_lb.Items.Add(cer);
				}
			}
			else
			{
				foreach(CheckError er in _lb.Items)
				{
					if(er.Message == strMessage)
					{
						_lb.Items.Remove(er);
						return false;
					}
				}
			}

			return bSet;
		}

		private void SetFatalError(string strMessage, bool bSet, ArrayList al)
		{
			SetError(CheckError.Level.Fatal, strMessage, bSet, al);
		}

		private void SetWarningError(string strMessage, bool bSet)
		{
			SetError(CheckError.Level.Warning, strMessage, bSet, null);
		}

		private void Check()
		{
			// For a new patient nothing is checked until leaving the insurer number field sets
			// _bAllowCheck. Until then, existing messages stay as they are.
			if(_es == PatientEditState.New && !_bAllowCheck)
				return;

			CheckFatalError();
			CheckWarningError();
		}

		/// <summary>
		/// Warnings apply only when karte printing is allowed. With printing off, each call clears
		/// all three messages.
		/// </summary>
		private void CheckWarningError()
		{
			if(_pr != null && !_pr.IsEmpty())
			{
				ProfileItem pi = _pr.GetProfileItem("Birthday");
				DateTime date = (DateTime) pi.Value;
				int year;
				Util.Age(Global.Now, date, out year);
				bool allowPrint = Global.Setting.AllowKartePrint;

				string strName = _pr.GetProfileItemString("Name");
				bool bIsMan = (_pr.GetProfileItemString("Gender").IndexOf("男") >= 0);

				// Warns when the name ends in 子 while 男 is selected. An empty name skips the
				// last-character test.
				SetWarningError("性別を確認して下さい。",
					allowPrint && strName.Length > 0 && '子' == strName[strName.Length - 1] && bIsMan);

				SetWarningError("「ふりがな」を入力して下さい。",
					allowPrint && "" == _pr.GetProfileItemString("Phonetic"));

				pi = (ProfileItem)_pr.GetProfileItem("PublicValidDate");
				date = (DateTime)pi.Value;
				// An unset valid date (zero ticks) never warns. Any date before today does.
				SetWarningError("受給証の有効期限を確認して下さい。",
					allowPrint && date.Ticks > 0 && date.Date < Global.Today);
			}
		}

		/// <summary>
		/// Returns true, meaning an error, only for a two-character numeric string outside 1 to 47.
		/// Other lengths and non-numeric text pass. For example "13" passes, while "00" and "48"
		/// fail.
		/// </summary>
		private bool CheckPrefectureNumber(string str)
		{
			int val;
			if(str.Length == 2 && int.TryParse(str, out val))
			{
				if(val < 1 || val > 47)
					return true;
			}

			return false;
		}


		/// <summary>
		/// Returns true for an error, and an empty string always passes. The test runs only when
		/// cDigit equals cCorrectDigit. It then fails a string whose length differs or that does
		/// not end in a digit. Callers in this class pass the string's own length as cDigit.
		/// </summary>
		private bool CheckPublicNumber(string str, int cDigit, int cCorrectDigit)
		{
			if("" == str)
				return false;

			if(cDigit == cCorrectDigit)
			{
				if(str.Length != cCorrectDigit || false == this._reg.IsMatch(str))
					return true;
			}

			return false;
		}


		/// <summary>
		/// Checks the profile valid at the bound profile's safe valid date, within the bound chart,
		/// and writes the results into the message list.
		/// </summary>
		private void CheckFatalError()
		{
			CheckFatalError(_pr.GetSafeValidDate(), _karte, null);
		}

		/// <summary>
		/// Picks the profile of karte valid at dt and runs both fatal check sets on it. A missing
		/// or empty profile produces nothing. With al given, set messages go to al instead of the
		/// list box. _karte is filled in only for this call when the frame has no chart.
		/// </summary>
		public void CheckFatalError(DateTime dt, Karte karte, ArrayList al)
		{
			Profile pr = karte.Profiles.GetProfile(dt);

			bool bNull = (null == _karte);
			if(bNull)
				_karte = karte;

			if(pr != null && false == pr.IsEmpty())
			{
				CheckCommonFatalError(pr, karte, al);
				CheckFatalError(pr, al);
			}

			if(bNull)
				_karte = null;
		}

		/// <summary>
		/// Checks shared by every profile. Each SetFatalError call sets or clears its message from
		/// its condition, so a passing check removes a stale message. The limit payment and limit
		/// times checks read the enabled state of this frame's controls, not anything in the
		/// profile passed in.
		/// </summary>
		private void CheckCommonFatalError(Profile profile, Karte karte, ArrayList al)
		{
			ProfileItem pi;
			DateTime date;
			string str;

			string strCheck = "";
			string strInsurance;
			bool bCheck = true;
			BurdenData bd = profile.BurdenData;


			//////
			strInsurance = profile.GetProfileItemString("Name");
			SetFatalError("氏名を入力して下さい。", "" == strInsurance, al);
			// An empty name has length 0, so it raises both this message and the one above.
			SetFatalError("氏名が一文字です。姓名を正しく入力して下さい。", 2 > strInsurance.Length, al);
			pi = profile.GetProfileItem("Birthday");
			date = (DateTime) pi.Value;
			SetFatalError("生年月日を入力して下さい。", 0 == date.Ticks, al);

			str = profile.GetProfileItemString("InsuranceNumber");
			strInsurance = profile.GetProfileItemString("InsuranceType");
			bool bErr = false;

			// Insurer number 99999999 skips the format, symbol and number checks.
			// AddInsuranceTypeList's tooltip describes it as the disaster relief act number.
			if("99999999" != str)
			{
				// 保険者番号
				if(str.Length % 2 == 1)
					bErr = true;
				else
				{
					// Odd lengths fail outright. Among even lengths, 8 digits are tested on
					// characters 2–3 and 6 digits on characters 0–1. Other even lengths, including
					// empty, pass. For example "06130012" tests "13" and passes.
					if(str.Length == 8)
						bErr = CheckPrefectureNumber(str.Substring(2,2));
					else if(str.Length == 6)
						bErr = CheckPrefectureNumber(str.Substring(0, 2));
				}

				SetFatalError("保険者番号を確認して下さい。", bErr, al);

				// 記号が空白
				pi = profile.GetProfileItem("IgnoreSymbol");
				// A symbol is required only when there is an insurer number and the "no symbol"
				// flag is off.
				bErr = (("" != str) && !(bool) pi.Value && "" == profile.GetProfileItemString("Symbol"));
				SetFatalError("記号を入力して下さい。",  bErr, al);

				// 番号が空白
				pi = profile.GetProfileItem("IgnoreSymbolNumber");
				bErr = (("" != str) && !(bool) pi.Value && "" == profile.GetProfileItemString("SymbolNumber"));
				SetFatalError("番号を入力して下さい。", bErr, al);
			}

			// 本人区分
			int iAge = profile.GetInsuranceAge(Global.Now);
			bCheck = true;
			strCheck = profile.GetProfileItemString("FamilyType");

			if("本人" == strCheck)
				bCheck = iAge >= 15;

			SetFatalError("本人区分を確認して下さい。", !bCheck, al);

			// 負担率
			bCheck = true;
			// Except for 自費, the burden rate must be 0, 10, 20 or 30. The combo's 100 therefore
			// fails here.
			if("自費" != strInsurance)
				bCheck = bd.BurdenRate <= 30 && bd.BurdenRate % 10 == 0;

			SetFatalError("負担率を確認して下さい。", !bCheck, al);

			string strPublic = profile.GetProfileItemString("PublicNumber");
			string strRecipient = profile.GetProfileItemString("RecipientNumber");

			// 窓口負担上限額
			bCheck = (false == _pcLimitPayment.Enabled || -1 < GetLimitPayment(-1));

			// The condition above passes when the amount box is disabled. When it is enabled, the
			// box must hold a non-negative integer, because GetLimitPayment returns -1 for empty
			// or unparsable text.
			SetFatalError("窓口負担上限額を確認して下さい。", !bCheck, al);

			// 窓口負担上限回数
			bCheck = (false == _pcLimitTimes.Enabled || -1 < (_pcLimitTimes.GetControl() as ComboBox).SelectedIndex);

			// When the times combo is enabled it must have a selection.
			SetFatalError("ひと月の窓口負担上限回数を確認して下さい。", !bCheck, al);

			// 公費負担番号
			bErr = CheckPublicNumber(strPublic, strPublic.Length, 8);
			// The public number is checked against 8 digits and the recipient number below against
			// 7, as the field tooltips describe.
			SetFatalError("公費負担者番号を確認して下さい。", bErr, al);

			// 公費受給者番号
			bErr = CheckPublicNumber(strRecipient, strRecipient.Length, 7);
			SetFatalError("公費受給者番号を確認して下さい。", bErr, al);

			pi = profile.GetProfileItem("HouseCall");
			// When the house-call value marks a visit, both the destination and the reason must be
			// filled in.
			bCheck = Util.IsHouseCall(pi.Value);

			SetFatalError("訪問先を入力して下さい。", bCheck && "" == profile.GetProfileItemString("HouseCallDistination"), al);
			SetFatalError("訪問理由を入力して下さい。", bCheck && "" == profile.GetProfileItemString("HouseCallReason"), al);

			str = profile.GetProfileItemString("InsuranceNumber");
			bool bPublicNumber = profile.HasPublicNumber();
			int rate = bd.BurdenRate + bd.BenefitRate;

			// Fails when exactly one of insurer number and public number is present and burden
			// plus benefit falls outside 90 to 100. For example burden 30 with benefit 70 sums to
			// 100 and passes, while burden 30 with benefit 0 sums to 30 and fails. Having both
			// numbers or neither always passes, as do disaster-act profiles and insurer 99999999.
			bCheck = ((0 < str.Length && false == bPublicNumber || 0 == str.Length && false != bPublicNumber) && (100 < rate || 90 > rate));

			if(Karte.IsNationalDisasterAct(profile))
				bCheck = false;

			if("99999999" == str)
				bCheck = false;

			SetFatalError("負担率と給付率を確認して下さい。", bCheck, al);
		
			// 生活保護法と国保の併用
			bCheck = ("国保" == strInsurance || "退職者" == strInsurance);
			// A public number longer than two characters that begins with 12 cannot be combined
			// with 国保 or 退職者. The insurer number tooltip sends such numbers to the public number
			// field.
			bErr = (2 < strPublic.Length && "12" == strPublic.Substring(0, 2));

			SetFatalError("国保と生活保護の併用は登録できません。", bCheck && bErr, al);

			// Raised for a burden rate of 20 on a patient who is past preschool age and under
			// insurance age 18, unless Global.PrefecturesID is 28.
			SetFatalError("就学年齢を超えています。負担率を2割から3割に変更して下さい。",
				28 != Global.PrefecturesID &&
				!profile.IsPreschooler(Global.Now) && // 就学前でない
				18 > profile.GetInsuranceAge(Global.Now) && // 18才未満
				20 == profile.BurdenData.BurdenRate, // 負担率 2割
				al);

			pi = profile.GetProfileItem("InsuranceValidDate");
			date = (DateTime) pi.Value;

			// For the list box, card expiry is measured against today. When collecting into al it
			// is measured against the chart's LastDate. A zero reference date skips the check and
			// leaves any old message in place.
			DateTime dt = Global.Today;

			if(al != null)
				dt = karte.LastDate;

			if(dt.Ticks > 0)
				SetFatalError("保険証の有効期限を確認して下さい。", date.Ticks > 0 && date.Date < dt, al);
		}

		/// <summary>
		/// Second fatal check set, which ties the insurance type to the insurer number format and
		/// to age. For 後期高齢者 it returns right after the birthday check, so the age-type check never
		/// runs for that type.
		/// </summary>
		private void CheckFatalError(Profile profile, ArrayList al)
		{
			string strInsuranceNumber = profile.GetProfileItemString("InsuranceNumber");
			string strInsuranceType = profile.GetProfileItemString("InsuranceType");

			string strHolderName = profile.GetProfileItemString("Name").Trim();
			// Name and phonetic are trimmed, so leading or trailing spaces cannot satisfy the
			// separator checks below. Those checks accept either a half-width or a full-width
			// space.
			string strPhonetic = profile.GetProfileItemString("Phonetic").Trim();

			bool bSpace = true;
			// age is the insurance age and realage the plain age. The type-format switch uses
			// realage, while the 65 and 70 tests use the insurance age.
			int age = profile.GetInsuranceAge(Global.Now);
			int realage = profile.GetAge(Global.Now);

			// 65才で67保護者
			SetFatalError("65才以上の患者さんに対して保険者番号67の登録があります。保険者番号を確認して下さい。",
							age >= 65 && strInsuranceNumber.Length > 2 && "67" == strInsuranceNumber.Substring(0, 2), al);

			// 患者名のスペース
			SetFatalError("姓と名の間をスペースで区切ってください。",
							"" != strHolderName && -1 == strHolderName.IndexOf(" ") && -1 == strHolderName.IndexOf('　'), al);

			// ふりがなのスペース
			SetFatalError("ふりがなの姓と名の間をスペースで区切ってください。", 
							"" != strPhonetic && -1 == strPhonetic.IndexOf(" ") && -1 == strPhonetic.IndexOf('　'), al);


			// Self-pay and public-only types skip the insurer number and format checks.
			if(strInsuranceType != "自費" && strInsuranceType != "公費")
			{
				SetFatalError("保険者番号を入力して下さい。", "" == strInsuranceNumber, al);

				// 保険種別
				bSpace = true;

				// Types not listed leave bSpace true. 社保 under 75 needs 4 or 8 digits. 国保 under 75
				// needs 6. 退職者 under 75 needs 8 digits starting with 67. 後期高齢者 needs age 65 or
				// over and 8 digits starting with 39. 社保, 国保 and 退職者 always fail from age 75, and
				// insurer 99999999 skips the whole switch.
				if(strInsuranceNumber != "99999999")
				{
					switch(strInsuranceType)
					{
						case "社保":
							bSpace = (realage < 75) ?
										(4 == strInsuranceNumber.Length || 8 == strInsuranceNumber.Length) : false;
							break;

						case "国保":
							bSpace = (realage < 75) ? (6 == strInsuranceNumber.Length) : false;
							break;

						case "退職者":
							bSpace = (realage < 75) ?
										(8 == strInsuranceNumber.Length && "67" == strInsuranceNumber.Substring(0, 2)) : false;
							break;

						case "後期高齢者":
							bSpace = (realage >= 65) ?
										(8 == strInsuranceNumber.Length && "39" == strInsuranceNumber.Substring(0, 2)) : false;
							break;
					}
				}

				SetFatalError("保険種別を確認して下さい。", !bSpace, al);

				bSpace = true;

				if("後期高齢者" == strInsuranceType)
				{
					SetFatalError("生年月日を確認して下さい。", 65 > age, al);
					return;
				}

				strInsuranceType = profile.GetProfileItemString("AgeType");
				// Age type 前期高齢者 needs insurance age 70 or over. 一般 always passes.
				if("前期高齢者" == strInsuranceType)
				{
					if(70 > age)
						bSpace = false;
				}

				SetFatalError("年齢区分を確認して下さい。", !bSpace, al);
			}
			else
			{
				// Clears the type message, since these types have no number format to match.
				SetFatalError("保険種別を確認して下さい。", false, al);

				// Public-only profiles must have no insurer number.
				if("公費" == strInsuranceType)
					SetFatalError("保険者番号を削除して下さい。", "" != strInsuranceNumber, al);
			}
		}

		#region 初期化
		/// <summary>
		/// Creates the input control inside each cell and wires its events. It runs once from the
		/// constructor, before any profile is bound, so the handlers it attaches must cope with a
		/// null _pr.
		/// </summary>
		private void Setup()
		{
			// ふりがな
			AttachTextBox(_pcPhonetic, ImeMode.On);
			// Entering the phonetic cell switches its text box to the IME mode that matches the
			// phonetic setting.
			_pcPhonetic.Enter += new EventHandler(_pcPhone_Enter);
			

			// 氏名
			ExtendedTextBox etb = new ExtendedTextBox();
			// The name box raises PhoneticChangedEvent with the reading of typed text, and
			// PhoneticChanged appends it to the phonetic field. Clearing the name clears the
			// phonetic field through etb_TextChanged.
			etb.ImeMode = ImeMode.On;
			etb.BorderStyle = BorderStyle.None;
			etb.PhoneticChangedEvent += new PhoneticChangedEventHandler(this.PhoneticChanged);
			etb.TextChanged += new EventHandler(etb_TextChanged);
			_pcName.AddControl(etb);

			// 性別
			ComboBox cbSex = new ComboBox();
			cbSex.Items.AddRange(new object[] {"男", "女"});
			cbSex.DropDownStyle = ComboBoxStyle.DropDownList;
			// Gender shows 男 until a profile is bound.
			cbSex.SelectedIndex = 0;
			cbSex.ImeMode = ImeMode.Disable;
			_pcGender.AddControl(cbSex);

			// 保険証確認
			DateLabel dl = new DateLabel();
			dl.TextAlign = ContentAlignment.MiddleLeft;
			_pcInsuranceCardConfirm.AddControl(dl);
			this._pcInsuranceCardConfirm.Clicked += new ClickEventHandler(this.CardConfirm_Clicked);

			// 履歴
			this._pcInsuranceCardConfirmHistory.Clicked += new ClickEventHandler(this._pcInsuranceCardConfirmHistory_Clicked);

			// 誕生日
			EraInput ei = new EraInput();
			this._pcBirthday.Leave += new EventHandler(this._pcBirthday_Leave);
			_pcBirthday.AddControl(ei);

			// 保険番号
			DigitInput digit = new DigitInput(8, true, StringAlignment.Far);
			digit.Emphasis = true;
			_pcInsuranceNumber.AddControl(digit);
			// Leaving the insurer number runs the dictionary lookup, the insurance-type narrowing
			// and the burden recalculation in _pcInsuranceNumber_Leave.
			_pcInsuranceNumber.Leave += new EventHandler(_pcInsuranceNumber_Leave);

			// 記号・番号
			this._pcSymbolLabel.Clicked += new ClickEventHandler(this._pcSymbolLabel_Clicked);

			// 名称
			this._piInsurance.SelectedIndexChanged += new EventHandler(this._piInsurance_SelectedIndexChanged);

			// 公費負担者番号
			dl = new DateLabel();
			dl.TextAlign = ContentAlignment.MiddleLeft;
			digit = new DigitInput(8, true, StringAlignment.Near);
			_pcPublicNumber.AddControl(digit);
			// Leaving the public number may apply exclusive-condition burden data; see
			// _pcPublicNumber_Leave.
			_pcPublicNumber.Leave += new EventHandler(_pcPublicNumber_Leave);

			// 公費受給者番号
			digit = new DigitInput(7, false, StringAlignment.Near);
			_pcRecipientNumber.AddControl(digit);
			this._pcRecipientNumber.Leave += new EventHandler(this._pcRecipientNumber_Leave);
			// Enter and Leave switch the recipient DigitInput into and out of input mode. Leave
			// also runs EnsureStuff at once instead of waiting for the timer.
			this._pcRecipientNumber.Enter += new EventHandler(this._pcRecipientNumber_Enter);

			// 有効期限
			ei = new EraInput();
			ei.DefaultEra = EraInput.Era.Heisei;
			_pcPublicValidDate.AddControl(ei);

			// 連絡先・備考
			AttachTextBox(_pcZipCode, ImeMode.Disable);
			TextBox text = (TextBox) _pcZipCode.GetControl();
			// Typing a zip code can fill in the address from the dictionary.
			text.TextChanged += new EventHandler(this._pcZipCode_TextChanged);

			text = AttachMultiLineTextBox(_pcAddress);
			text.Enter += new EventHandler(MultiLineTextBox_Enter);
			_pcAddress.Clicked += new ClickEventHandler(_pcAddress_Clicked);

			AttachTextBox(_pcPhone, ImeMode.Disable);
			AttachTextBox(_pcMobilePhone, ImeMode.Disable);
			AttachTextBox(_pcContactPhone, ImeMode.Disable);
			AttachTextBox(_pcEMail, ImeMode.Disable);

			// 備考
			this._pcNotes.Clicked += new ClickEventHandler(this._pcNotes_Clicked);
			text = AttachMultiLineTextBox(_pcNotes);
			text.Enter += new EventHandler(MultiLineTextBox_Enter);

			// 負担率
			AttachComboBox(this._pcBurdenRate, new object[] {0, 10, 20, 30, 100},
				new EventHandler(_pcBurdenRate_SelectedIndexChanged),
				"負担率をリストから選択します。");

			// 給付率
			AttachComboBox(this._pcBenefitRate, new object[] {0, 70, 80, 90, 100},
				new EventHandler(_pcBenefitRate_SelectedIndexChanged),
				"給付率をリストから選択します。");

			// 回数・条件等
			AttachComboBox(this._pcLimitTimes,
				new object[] {"1回", "2回", "3回", "4回", "5回", "上限なし", "月合計", "初診時のみ徴収"},
				new EventHandler(this._pcLimitTimes_SelectedIndexChanged),
				"窓口負担金を徴収するひと月あたりの上限回数を選択します。上限を超えると窓口負担金は免除されます。また「月合計」を指定すると毎回の制限はありませんが、ひと月の合計金額が負担上限額に制限されます。「初診時のみ徴収」を指定すると初診時のみ負担上限額が請求されます。それ以降は免除されます。");

			// 認定証等
			AttachComboBox(this._pcCertificate,
				new object[]{"なし", "認定証あり", "認定証あり - 低所得Ⅰ", "認定証あり - 低所得Ⅱ"},
				new EventHandler(this._pcCertificate_SelectedIndexChanged),
				"「限度額適用認定証」「限度額適用・標準負担額減額認定証」「高齢受給者証」等の高額療養費が現物給付される事を認定する認定証を設定します。");

			// The limit amount box accepts only digits and backspace. Each text change stores the
			// parsed amount in BurdenData.LimitPayment.
			AttachTextBox(this._pcLimitPayment, ImeMode.Disable);
			TextBox tb = _pcLimitPayment.GetControl() as TextBox;
			tb.TextAlign = HorizontalAlignment.Right;
			tb.TextChanged += new EventHandler(this._pcLimitPayment_TextChanged);
			tb.KeyPress += new KeyPressEventHandler(this.tb_KeyPress);

			CheckBox chk = new CheckBox();
			chk.CheckedChanged += new EventHandler(this._pcLimitPaymentCheck_CheckedChanged);
			_pcLimitPaymentCheck.AddControl(chk);

			this._pcZipSearch.Clicked += new ClickEventHandler(this._pcZipSearch_Clicked);

			// 公費区分
			Label lbl = new Label();
			lbl.TextAlign = ContentAlignment.BottomLeft;
			this._pcPublicType.AddControl(lbl);
			this._pcPublicType.Clicked += new ClickEventHandler(this._pcPublicType_Clicked);

			// InitializeComponent adds _lb to the frame. Here it is moved into the message cell
			// and given the cell's height.
			this.Controls.Remove(_lb);
			_lb.Height = _pcMessage.Height;
			_pcMessage.AddControl(_lb);

			// 担当医
			ComboBox cbDoctor = new ComboBox();
			cbDoctor.DropDownStyle = ComboBoxStyle.DropDown;
			cbDoctor.ImeMode = ImeMode.NoControl;
			_pcDentist.AddControl(cbDoctor);
			// Free-text combos whose drop-down lists come from the VariousMaster group of the same
			// name. Their click handlers reload the list when the master changes.
			SetComboBox(_pcDentist, "Dentist");
			
			// 担当衛生士
			ComboBox cbNurse = new ComboBox();
			cbNurse.DropDownStyle = ComboBoxStyle.DropDown;
			cbNurse.ImeMode = ImeMode.NoControl;
			_pcHygienist.AddControl(cbNurse);
			SetComboBox(_pcHygienist, "Hygienist");

			// 職業
			ComboBox cbOccupation = new ComboBox();
			cbOccupation.DropDownStyle = ComboBoxStyle.DropDown;
			cbOccupation.ImeMode = ImeMode.NoControl;
			_pcOccupation.AddControl(cbOccupation);
			SetComboBox(_pcOccupation, "Occupation");

			// 続柄
			ComboBox cbRelation = new ComboBox();
			cbRelation.DropDownStyle = ComboBoxStyle.DropDown;
			cbRelation.ImeMode = ImeMode.NoControl;
			_pcRelation.AddControl(cbRelation);
			SetComboBox(_pcRelation, "Relation");

			// 被保険者名
			AttachTextBox(_pcHolderName, ImeMode.On);

			// 有効期限
			ei = new EraInput();
			ei.DefaultEra = EraInput.Era.Heisei;
			_pcInsuranceValidDate.AddControl(ei);

			// 資格取得
			ei = new EraInput();
			ei.DefaultEra = EraInput.Era.Heisei;
			_pcAcquiredDate.AddControl(ei);

			AttachTextBox(_pcOfficeAddress, ImeMode.On);
			AttachTextBox(_pcOfficePhone, ImeMode.Disable);
			AttachTextBox(_pcOfficeName, ImeMode.On);
			AttachTextBox(_pcInsurerAddress, ImeMode.On);
			AttachTextBox(_pcInsurerPhone, ImeMode.Disable);
			AttachTextBox(_pcInsurerName, ImeMode.On);
			AttachMultiLineTextBox(_pcComplaint);
			
			_pcHolderName.Clicked += new ClickEventHandler(_pcHolderName_Clicked);
			_pcComplaint.Clicked += new ClickEventHandler(_pcComplaint_Clicked);
			_pcOffice.Clicked += new ClickEventHandler(_pcOffice_Clicked);
			_pcOccupation.Clicked += new ClickEventHandler(_pcOccupation_Clicked);
			_pcDentist.Clicked += new ClickEventHandler(_pcDentist_Clicked);
			_pcHygienist.Clicked += new ClickEventHandler(_pcHygienist_Clicked);
			_pcRelation.Clicked += new ClickEventHandler(_pcRelation_Clicked);
		}

		/// <summary>
		/// Builds a fixed drop-down list with the IME off. No item starts selected, so selection
		/// changes come only from the user or from code that sets an index.
		/// </summary>
		private void AttachComboBox(ProfileControl pc, object[] list, EventHandler eh, string strToolTip)
		{
			ComboBox cb = new ComboBox();
			pc.ToolTipText = strToolTip;
			cb.Items.AddRange(list);
			cb.DropDownStyle = ComboBoxStyle.DropDownList;
			cb.ImeMode = ImeMode.Disable;
			cb.SelectedIndexChanged += eh;
			pc.AddControl(cb);
		}
		#endregion


		#region 公費
		/// <summary>
		/// Lets the user pick a public type from the PublicType master and stores the first column
		/// of the chosen row in both the profile and the label. OK with no selection, or with a row
		/// that does not hold exactly one item, stores an empty string and so clears the type.
		/// Cancel changes nothing. EnsureStuff later overwrites the label with GetPublicType(false)
		/// whenever the two differ.
		/// </summary>
		private void _pcPublicType_Clicked(object sender, EventArgs e)
		{
			ColumnHeader[] Cols = new ColumnHeader[1];
			Cols[0]			= new ColumnHeader();
			Cols[0].Text	= "公費区分";
			Cols[0].Width	= 300;

			VariousMasterForm vmf = new VariousMasterForm("PublicType", Cols);
			vmf.Text = "公費区分マスター";

			DialogResult dr	= vmf.ShowDialog();
			string str		= "";

			if(DialogResult.OK == dr)
				if(vmf.SelectedItem != null)
					if(vmf.SelectedItem.Items.Count == 1)
						str	= vmf.SelectedItem.Items[0].ToString();

			if(DialogResult.OK != dr)
				return;

			ProfileItem pi	= _pr.GetProfileItem("PublicType");

			pi.Value = str;
			_pr.SetProfileItem("PublicType", pi);

			Label lbl = _pcPublicType.GetControl() as Label;
			lbl.Text = str;
		}
		#endregion

		#region 負担率
		/// <summary>
		/// Stores the chosen benefit rate in BurdenData without checking it against the burden
		/// rate.
		/// </summary>
		private void _pcBenefitRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				ComboBox cb = sender as ComboBox;
				_pr.BurdenData.BenefitRate = (int) cb.SelectedItem;
			}
		}

		/// <summary>
		/// Stores the burden rate. When burden plus benefit would exceed 100, it lowers the benefit
		/// rate to the remainder and redisplays it. For example benefit 90 with burden 30 chosen
		/// gives 120, so benefit becomes 70.
		/// </summary>
		private void _pcBurdenRate_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				ComboBox cb = sender as ComboBox;
				_pr.BurdenData.BurdenRate = (int) cb.SelectedItem;

				if(_pr.BurdenData.BenefitRate + _pr.BurdenData.BurdenRate > 100)
				{
					_pr.BurdenData.BenefitRate = 100 - _pr.BurdenData.BurdenRate;
					ShowBurden();
				}
			}
		}
		#endregion


		/// <summary>
		/// Fills all four parts of the insurance input with their full lists and selects index 0 in
		/// each. AddInsuranceTypeList later replaces part 3 with a narrowed list.
		/// </summary>
		private void ResetInsuranceCombo()
		{
			_piInsurance.AddList(0, 0, new string[] {"単独", "併用"}, "公費の併用区分をリストから選びます。県単助成で公費番号があってもレセプトに印刷しない場合は \"単独\" を選びます。");
			_piInsurance.AddList(1, 0, new string[] {"本人", "家族"}, "本人、家族区分をリストから選びます。");
			_piInsurance.AddList(2, 0, new string[] {"一般", "前期高齢者"}, "年齢区分をリストから選択します。ほとんどの場合プログラムが年齢から自動判定します。");
			_piInsurance.AddList(3, 0, new string[] {"社保", "国保", "後期高齢者", "退職者", "公費", "自費"}, "保険種別をリストから選びます。生活保護は公費を選択してください。");
		}

		#region 基本情報
		/// <summary>
		/// Handler for the phonetic cell's Enter event. An unrecognised setting leaves the IME
		/// simply on.
		/// </summary>
		private void _pcPhone_Enter(object sender, EventArgs e)
		{
			ImeMode im = ImeMode.On;
			switch(Global.Setting.PhoneticStringType)
			{
				case PhoneticStringType.Hiragana:
					im = ImeMode.Hiragana;
					break;
				case PhoneticStringType.Katakana:
					im = ImeMode.Katakana;
					break;
				case PhoneticStringType.HalfKatakana:
					im = ImeMode.KatakanaHalf;
					break;
			}

			TextBox tb = (TextBox) _pcPhonetic.GetControl();
			tb.ImeMode = im;
		}
		#endregion

		#region 保険区分
		/// <summary>
		/// Keeps the limit controls consistent. The amount box is enabled only while the check box
		/// is ticked, and the times and certificate combos only while it is ticked and the amount
		/// is above 0. Clearing a disabled control raises its change handler, which writes -1 to
		/// LimitPayment, or 0 to LimitTimes or Certificate. For example an amount of 0 keeps the
		/// amount box enabled but clears times and certificate.
		/// </summary>
		internal void EnableLimitComboBox()
		{
			if(_pr != null)
			{
				bool bCheck	= (_pcLimitPaymentCheck.GetControl() as CheckBox).Checked;
				int limit	= GetLimitPayment(-1);

				_pcLimitPayment.Enabled	= bCheck;
				_pcLimitTimes.Enabled	= (bCheck && 0 < limit);
				_pcCertificate.Enabled	= (bCheck && 0 < limit);

				if(!_pcLimitPayment.Enabled)
					(_pcLimitPayment.GetControl() as TextBox).Text = "";

				if(!_pcLimitTimes.Enabled)
					(_pcLimitTimes.GetControl() as ComboBox).SelectedIndex = -1;

				if(!_pcCertificate.Enabled)
					(_pcCertificate.GetControl() as ComboBox).SelectedIndex = -1;
			}
		}
		#endregion

		#region 共通部品
		/// <summary>
		/// Moves the caret to the end of the text when a multi-line box gets focus.
		/// </summary>
		private void MultiLineTextBox_Enter(object sender, EventArgs e)
		{
			TextBox tb = (TextBox) sender;
			tb.SelectionStart = tb.Text.Length;
		}

		/// <summary>
		/// Multi-line boxes take the cell's height and start with the IME on.
		/// </summary>
		private TextBox AttachMultiLineTextBox(ProfileControl pc)
		{
			TextBox text = new TextBox();
			text.BorderStyle = BorderStyle.None;
			text.Multiline = true;
			text.Height = pc.Height;
			text.ImeMode = ImeMode.On;

			pc.AddControl(text);
			return text;
		}

		private void AttachTextBox(ProfileControl pc, ImeMode im)
		{
			TextBox text = new TextBox();
			text.BorderStyle = BorderStyle.None;
			text.ImeMode = im;
			pc.AddControl(text);
		}
		#endregion

		#region 高額療養費
		/// <summary>
		/// Stores the certificate as its index, with no selection (-1) stored as 0. Choosing any
		/// certificate while both combos are enabled switches the times combo to index 6, 月合計,
		/// which stores LimitTimes 0.
		/// </summary>
		private void _pcCertificate_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				ComboBox cb = sender as ComboBox;
				_pr.Certificate = (Certificates) Math.Max(0, cb.SelectedIndex);

				if(_pcLimitTimes.Enabled && _pcCertificate.Enabled && 0 < cb.SelectedIndex)
					SetComboBoxIndex(_pcLimitTimes, 6);
			}
		}

		/// <summary>
		/// Turns the times index into the stored code. Indexes 0–4 store 1–5, 5 (上限なし) stores 100,
		/// 6 (月合計) stores 0 and 7 (初診時のみ徴収) stores 200. A cleared selection (-1) also stores 0.
		/// </summary>
		private void _pcLimitTimes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				ComboBox cb = sender as ComboBox;
				_pr.BurdenData.LimitTimes = cb.SelectedIndex + 1;

				if(_pr.BurdenData.LimitTimes == 6)
				{
					_pr.BurdenData.LimitTimes = 100;
				}
				else if(_pr.BurdenData.LimitTimes == 7)
				{
					_pr.BurdenData.LimitTimes = 0;
				}
				else if(_pr.BurdenData.LimitTimes == 8)
				{
					_pr.BurdenData.LimitTimes = 200;
				}
			}
		}
		#endregion

		#region 連絡先
		/// <summary>
		/// Blocks every key except the digits 0–9 and backspace (8).
		/// </summary>
		private void tb_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox tb = (TextBox) sender;
			
			if((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
				e.Handled = true;
		}
		#endregion


		#region すげー汎用性がなくバグを含む共通部品
		private void AttachLabel(ProfileControl pc)
		{
			ExtendedLabel lbl = new ExtendedLabel();
			pc.AddControl(lbl);
		}

		private void _pcNotes_Clicked(object sender, EventArgs e)
		{
			// Notes insert the chosen master entry into the existing text instead of replacing it.
			ShowVariousMasterForm(sender as ProfileControl, "備考", 400, "Notes", false);
		}

		private void _pcSymbolLabel_Clicked(object sender, EventArgs e)
		{
			// The symbol picker opens only while the symbol input is enabled.
			if(false == _siSymbol.Disable)
				ShowVariousMasterForm(_siSymbol, "記号", 300, "Symbol", true);
		}

		private void _pcHolderName_Clicked(object sender, EventArgs e)
		{
			// Copies the patient name into the holder name cell.
			TextBox tb = (TextBox) _pcName.GetControl();
			_pcHolderName.SetText(tb.Text);
		}

		private void _pcComplaint_Clicked(object sender, EventArgs e)
		{
			ShowVariousMasterForm(sender as ProfileControl, "主訴", 400, "Complaint", false);
		}

		private void _pcOccupation_Clicked(object sender, EventArgs e)
		{
			// Reloads the drop-down only when the master form reports that the master was edited.
			if(ShowVariousMasterForm(_pcOccupation, "職業", 300, "Occupation", true))
				SetComboBox(_pcOccupation, "Occupation");
		}

		private void _pcDentist_Clicked(object sender, EventArgs e)
		{
			if(ShowVariousMasterForm(_pcDentist, "担当医", 300, "Dentist", true))
				SetComboBox(_pcDentist, "Dentist");
		}

		private void _pcHygienist_Clicked(object sender, EventArgs e)
		{
			if(ShowVariousMasterForm(_pcHygienist, "担当衛生士", 300, "Hygienist", true))
				SetComboBox(_pcHygienist, "Hygienist");
		}

		private void _pcRelation_Clicked(object sender, EventArgs e)
		{
			if(ShowVariousMasterForm(_pcRelation, "続柄", 300, "Relation", true))
				SetComboBox(_pcRelation, "Relation");
		}

		/// <summary>
		/// Pushes BurdenData's rates into the two rate combos. Each assignment can raise the rate
		/// handlers, and the burden handler may lower the benefit rate before the second line
		/// applies it.
		/// </summary>
		private void ShowBurden()
		{
			if(_pr != null)
			{
				ComboBox cb		= _pcBurdenRate.GetControl() as ComboBox;
				ComboBox cb2	= _pcBenefitRate.GetControl() as ComboBox;

				cb.SelectedItem	= _pr.BurdenData.BurdenRate;
				cb2.SelectedItem = _pr.BurdenData.BenefitRate;
			}
		}

		/// <summary>
		/// Replaces the combo's items with the first column of every record in the VariousMaster
		/// group.
		/// </summary>
		private void SetComboBox(ProfileControl pc, string strGroup)
		{
			ComboBox cb = (ComboBox) pc.GetControl();
			cb.Items.Clear();

			ArrayList al = MasterBase.Master.VariousMaster.Select(strGroup);
			ArrayList list = new ArrayList();

			foreach(VariousMasterRecord rec in al)
				list.Add(rec.Items[0].ToString());

			cb.Items.AddRange(list.ToArray());
		}

		/// <summary>
		/// 事業所マスターを呼び出す。そのまま表示する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _pcOffice_Clicked(object sender, EventArgs e)
		{
			// Three columns, each 200 wide, matching the three items read from the chosen record.
			ColumnHeader[] Cols = new ColumnHeader[3];

			for(int i = 0 ; i < Cols.Length ; i++)
			{
				Cols[i] = new ColumnHeader();
				string str = "";
				switch(i)
				{
					case 0:
						str = "名称";
						break;
					case 1:
						str = "住所";
						break;
					case 2:
						str = "電話";
						break;
				}

				Cols[i].Text = str;
				Cols[i].Width = 200;
			}

			VariousMasterForm vmf = new VariousMasterForm("Office", Cols);
			vmf.Text = "事業所マスター";
			DialogResult dr = vmf.ShowDialog();

			// OK with a record fills the office name, address and phone from columns 0, 1 and 2.
			if(dr == DialogResult.OK)
			{
				VariousMasterRecord rec = vmf.SelectedItem;

				if(rec != null)
				{
					_pcOfficeName.SetText(rec.Items[0].ToString());
					_pcOfficeAddress.SetText(rec.Items[1].ToString());
					_pcOfficePhone.SetText(rec.Items[2].ToString());
				}
			}
		}

		/// <summary>
		/// 住所マスターを呼び出す
		/// </summary>
		private void _pcAddress_Clicked(object sender, EventArgs e)
		{
			// The chosen record sets the zip code first, so the zip code's own dictionary lookup
			// runs before the record's address overwrites the address cell.
			ColumnHeader[] Cols = new ColumnHeader[2];

			for(int i = 0 ; i < Cols.Length ; i++)
			{
				Cols[i]  = new ColumnHeader();
				string str = "";

				switch(i)
				{
					case 0:
						str = "〒";
						Cols[i].Width = 80;
						break;
					case 1:
						str = "住所";
						Cols[i].Width = 400;
						break;
				}

				Cols[i].Text  = str;
			}

			VariousMasterForm vmf = new VariousMasterForm("Address", Cols);
			vmf.Text = "住所マスター";

			DialogResult dr = vmf.ShowDialog();
			if(dr == DialogResult.OK)
			{
				VariousMasterRecord rec = vmf.SelectedItem;

				if(rec != null)
				{
					_pcZipCode.SetText(rec.Items[0].ToString());
					_pcAddress.SetText(rec.Items[1].ToString());
				}
			}
		}

		/// <summary>
		/// Shows a one-column master for strGroup. On OK with a selection, it replaces or inserts
		/// the first column in pc. The return value is MasterChanged whether or not OK was pressed,
		/// so callers refresh their lists even after a cancelled dialog.
		/// </summary>
		private bool ShowVariousMasterForm(ProfileControl pc, string strText, int iWidth,
										   string strGroup, bool bReplace)
		{
			ColumnHeader[] Cols = new ColumnHeader[1];

			Cols[0] = new ColumnHeader();
			Cols[0].Text = strText;
			Cols[0].Width = iWidth;

			VariousMasterForm vmf = new VariousMasterForm(strGroup, Cols);
			vmf.Text = strText + "マスター";

			DialogResult dr = vmf.ShowDialog();

			if(DialogResult.OK == dr)
			{
				if(pc != null)
				{
					VariousMasterRecord rec = vmf.SelectedItem;

					if(rec != null)
					{
						if(bReplace)
							pc.SetText(rec.Items[0].ToString());
						else
							pc.InsertText(rec.Items[0].ToString());
					}
				}
			}

			return vmf.MasterChanged;
		}
		#endregion


		#region 保険証関係
		/// <summary>
		/// 保険証確認の押下時、呼び出し
		/// </summary>
		private void _pcInsuranceCardConfirmHistory_Clicked(object sender, EventArgs e)
		{
			ProfileControl pc = (ProfileControl) sender;

			// The history dialog works on the profile's own list. Afterwards the confirm label
			// shows entry 0 of that list, which CardConfirm_Clicked keeps sorted newest first, or
			// a zero date when the list is empty.
			ArrayList al = _pr.InsuranceCardConfirmHistory;
			DateLabel dl = (DateLabel) _pcInsuranceCardConfirm.GetControl();
			
			DateHistoryForm dhf = new DateHistoryForm(al);
			dhf.ShowDialog();

			dl.Focus();
			if(al.Count == 0)
			{
				dl.Date = new DateTime();
				return;
			}

			dl.Date = (DateTime) al[0];
		}

		/// <summary>
		/// 保険証確認ボタンを押した時に呼ばれるメソッド
		/// </summary>
		private void CardConfirm_Clicked(object sender, EventArgs e)
		{
			// Shared by the insurance card and public card cells. The sender decides the dialog
			// title and which history list gets the date. For the public card it does nothing
			// unless the profile has a public number. Only the insurance history is re-sorted
			// newest first.
			ProfileControl pc = (ProfileControl) sender;
			EraDateForm edf = new EraDateForm();
			edf.Date = Global.Now;

			if(this._pcInsuranceCardConfirm == pc)
			{
				edf.Text = "保険証確認";
			}
			else
			{
				if(!_pr.HasPublicNumber())
					return;
				edf.Text = "受給証確認";
			}

			if(DialogResult.OK == edf.ShowDialog())
			{
				DateLabel dl = (DateLabel) pc.GetControl();
				dl.Focus();
				dl.Date = edf.Date;
				
				if(this._pcInsuranceCardConfirm == pc)
				{
					_pr.InsuranceCardConfirmHistory.Add(edf.Date);
					_pr.InsuranceCardConfirmHistory.Sort(new DateCompare());
				}
				else
				{
					_pr.PublicCardConfirmHistory.Add(edf.Date);
				}
			}
		}
		#endregion

		/// <summary>
		/// Gives each disabled child control of the cell a white background.
		/// </summary>
		private void _EnabledChanged(object sender, EventArgs e)
		{
			Control.ControlCollection coll = ((ProfileControl) sender).GetControls();

			foreach(Control c in coll)
			{
				if(!c.Enabled)
					c.BackColor = Color.White;
			}
		}

		#region IMEの状態を監視している
		/// <summary>
		/// Clearing the name clears the phonetic field too.
		/// </summary>
		private void etb_TextChanged(object sender, EventArgs e)
		{
			TextBox tb = (TextBox) sender;
			if(tb.Text.Length == 0)
				_pcPhonetic.SetText("");
		}
		#endregion

		#region プレビューで写真表示
		/// <summary>
		/// Opens a viewer for a picture box's image. Nothing happens without an image.
		/// </summary>
		private void pb_DoubleClick(object sender, EventArgs e)
		{
			PictureBox pb = (PictureBox) sender;

			if(pb.Image != null)
			{
				PictureForm p = new PictureForm(pb.Image);
				p.ShowDialog();
			}
		}
		#endregion


		/// <summary>
		/// Sorts DateTime values newest first by swapping the arguments to DateTime.Compare.
		/// </summary>
		private class DateCompare : IComparer
		{
			public DateCompare()
			{
			}

			public int Compare(object x, object y)
			{
				DateTime dt1 = (DateTime) x;
				DateTime dt2 = (DateTime) y;

				// 降順
				return DateTime.Compare(dt2, dt1);
			}
		}

		/// <summary>
		/// A change in any part of the insurance input may change the colour scheme.
		/// </summary>
		private void _piInsurance_SelectedIndexChanged(object sender, EventArgs e)
		{
			ChangeColorScheme();
		}

		private void _pcRecipientNumber_Leave(object sender, EventArgs e)
		{
			DigitInput dgt = (DigitInput) _pcRecipientNumber.GetControl();
			dgt.LeaveInputMode();
			EnsureStuff();
		}

		/// <summary>
		/// The insurance type list and the checks are refreshed first. If the number was edited and
		/// ExclusiveCondition has an entry for it, that entry's burden data replaces the profile's,
		/// and the combination and limit controls are set from it. The method then returns without
		/// recalculating burden rates. Otherwise an edited number may switch the combination to 併用.
		/// Burden rates are recalculated when the number changed or there is no insurer number.
		/// </summary>
		private void _pcPublicNumber_Leave(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				DigitInput dgt = (DigitInput)_pcPublicNumber.GetControl();
				AddInsuranceTypeList(false);
				EnsureStuff();

				if(dgt.Modified)
				{
					ExclusiveConditionItem ei = ExclusiveCondition.GetItem(dgt.Number);
					if(ei != null)
					{
						_pr.BurdenData = new BurdenData(ei.BurdenData);

						if("" != ei.Combination)
						{
							SetCombination(ei.Combination == "併用" ? 1 : 0);
						}

						// Order matters here. Ticking the box enables the amount box. Writing the
						// amount then raises TextChanged, which stores it and re-evaluates the
						// times and certificate combos before the times index is set.
						CheckBox chk = ((CheckBox) _pcLimitPaymentCheck.GetControl() as CheckBox);
						chk.Checked = ei.BurdenData.EnableLimit;
						

						if(ei.BurdenData.EnableLimit)
						{
							TextBox tb = _pcLimitPayment.GetControl() as TextBox;
							tb.Text = ei.BurdenData.LimitPayment.ToString();
							// Same code-to-index mapping as in SetPatientData, applied to the
							// newly copied burden data.
							int iTimes = _pr.BurdenData.LimitTimes - 1;

							if(_pr.BurdenData.LimitTimes == 0)
								iTimes = 6;
							else if(_pr.BurdenData.LimitTimes == 200)
								iTimes = 7;
							else if(_pr.BurdenData.LimitTimes > 5)
								iTimes = 5;

							(_pcLimitTimes.GetControl() as ComboBox).SelectedIndex = iTimes;
						}
						else
						{
							TextBox tb = _pcLimitPayment.GetControl() as TextBox;
							tb.Text = "";
							(_pcLimitTimes.GetControl() as ComboBox).SelectedIndex = -1;
						}

						ShowBurden();
						return;
					}
					else
					{
						SetCombination();
					}
				}

				if(dgt.Modified || "" == _pr.GetProfileItemString("InsuranceNumber"))
				{
					_pr.EnsureBurdenRate(_pr.GetSafeValidDate());
					ShowBurden();
				}
			}
		}

		/// <summary>
		/// Selects 併用 when the public number has 8 characters, Global.IsGovomentPublic accepts it,
		/// and an insurer number exists. It never switches back to 単独.
		/// </summary>
		private void SetCombination()
		{
			if(_pr != null)
			{
				string str = _pr.GetProfileItemString("PublicNumber");

				if(8 == str.Length && Global.IsGovomentPublic(str) &&
					"" != _pr.GetProfileItemString("InsuranceNumber"))
				{
					SetCombination(1);
				}
			}
		}

		/// <summary>
		/// Changes the combination only when it differs, so EndEdit runs only on a real change.
		/// </summary>
		private void SetCombination(int idx)
		{
			ComboBox cb = _piInsurance.GetComboBox(0);
			if(cb.SelectedIndex != idx)
			{
				cb.SelectedIndex = idx;
				_piInsurance.EndEdit();
			}
		}

		/// <summary>
		/// Switches the recipient DigitInput into input mode; _pcRecipientNumber_Leave switches it
		/// back.
		/// </summary>
		private void _pcRecipientNumber_Enter(object sender, EventArgs e)
		{
			ProfileControl pc = (ProfileControl) sender;
			DigitInput dgt = (DigitInput) pc.GetControl();
			dgt.EnterInputMode();
		}

		/// <summary>
		/// Narrows the insurance-type list (part 3) to what the insurer number allows, tested in
		/// this order. bAll gives all six. 99999999 gives 後期高齢者, or 社保/国保/後期高齢者. An old-age number
		/// gives 後期高齢者, 8 digits starting with 67 give 退職者, 4 or 8 digits give 社保, and 6 digits
		/// give 国保. Anything else gives 公費/自費. For example "138000" yields 国保, and an empty number
		/// selects 自費, or 公費 when a public number exists.
		/// </summary>
		private void AddInsuranceTypeList(bool bAll)
		{
			if(_pr != null)
			{
				string str = _pr.GetProfileItemString("InsuranceNumber");
				string strPN = _pr.GetProfileItemString("PublicNumber");

				string[] list = {"公費", "自費"};
				string strToolTip = "";
				int index = 0;

				if(bAll)
				{
					list = new string[] {"社保", "国保", "後期高齢者", "退職者", "公費", "自費"};
					strToolTip = "保険種別をリストから選びます。生活保護は公費を選択してください。";
				}
				else if(str == "99999999")
				{
					list = GlobalMethod.IsOldManInsurance(str) ? new string[] {"後期高齢者"} : new string[] {"社保", "国保", "後期高齢者"};
					strToolTip = "震災救助法の保険者番号です。保険種別をリストから選びます。";
				}
				else if(GlobalMethod.IsOldManInsurance(str))
				{
					list = new string[] {"後期高齢者"};
				}
				else if(8 == str.Length && "67" == str.Substring(0, 2))
				{
					list = new string[] {"退職者"};
				}
				else if(4 == str.Length || 8 == str.Length)
				{
					list = new string[] {"社保"};
				}
				else if(6 == str.Length)
				{
					list = new string[] {"国保"};
				}
				else
				{
					index = 1;
					list = new string[] {"公費", "自費"};
					strToolTip = "保険種別をリストから選びます。生活保護は公費を選択してください。";
					if("" == str && _pr.HasPublicNumber())
						index = 0;
				}

				_piInsurance.AddList(3, index, list, strToolTip);
				_piInsurance.EndEdit();
			}
		}

		/// <summary>
		/// On leaving an edited insurer number, looks it up in the dictionary to fill the symbol
		/// and insurer details, then narrows the type list and recolours. A leading 67 on an
		/// 8-digit number is stripped before the lookup, so "67138000" is looked up as "138000".
		/// When the number changed or is empty, burden rates are recalculated and checks for a new
		/// patient are switched on.
		/// </summary>
		private void _pcInsuranceNumber_Leave(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				DigitInput dgt =(DigitInput) _pcInsuranceNumber.GetControl();
				if(dgt.Modified)
				{
					string strInsurer = _pr.GetProfileItemString("InsuranceNumber");
					_piInsurance.EndEdit();
					string strPlainInsurer = strInsurer;

                    // 高齢者医療制度のシンボルを削除する
					if(8 == strPlainInsurer.Length && "67" == strPlainInsurer.Substring(0, 2))
						strPlainInsurer = strInsurer.Substring(2);

					InsuranceInfo ii = ConvenienceDictionary.FromNumber(strPlainInsurer);
					if(ii != null)
					{
						int index = -1;
						// Several symbols are offered through SymbolForm, and a single one is
						// taken directly. A cancelled choice leaves index -1, so nothing is set. A
						// symbol marked as not existing disables the symbol input and moves focus
						// to the number.
						if(0 < ii.Symbols.Count)
						{
							if(1 < ii.Symbols.Count)
							{
								SymbolForm sf = new SymbolForm(ii.Symbols);
								if(DialogResult.OK == sf.ShowDialog())
								{
									index = sf.SelectedIndex;
								}
							}
							else
								index = 0;

							if(0 <= index)
							{
								SymbolInfo si = ii.Symbols[index];
								if(si.Exist)
								{
									_siSymbol.SetText(si.Text);
								}
								else
								{
									_siSymbol.Disable = true;
									_siNumber.Focus();
								}
							}
						}

						// Insurer addresses follow the same take-one-or-choose rule and fill the
						// address, phone and name cells.
						if(0 < ii.Address.Count)
						{
							index = -1;
							if(1 < ii.Address.Count)
							{
								AddressForm af = new AddressForm(ii.Address);
								if(DialogResult.OK == af.ShowDialog())
								{
									index = af.SelectedIndex;
								}
							}
							else
								index = 0;

							if(0 <= index)
							{
								AddressInfo ai = ii.Address[index];
								_pcInsurerAddress.SetText(ai.Address);
								_pcInsurerPhone.SetText(ai.Phone);
								_pcInsurerName.SetText(ai.Name);
							}
						}
					}

					AddInsuranceTypeList(false);
					ChangeColorScheme();
				}

				if(dgt.Modified || "" == _pr.GetProfileItemString("InsuranceNumber"))
				{
					_pr.EnsureBurdenRate(_pr.GetSafeValidDate());
					ShowBurden();
					_bAllowCheck = true;
				}
			}
		}

		/// <summary>
		/// Formの状態のままであることに注意
		/// </summary>
		public void ChangeColorScheme()
		{
			// Does nothing until SetPatientData has finished binding. After that, it passes the
			// selected insurance type and family type to ColorScheme, each empty when unselected.
			// It repaints the frame and its children only when the scheme changed.
			if(_bSetPatientData)
			{
				ComboBox cbInsurance = _piInsurance.GetComboBox(3);
				ComboBox cbFamily = _piInsurance.GetComboBox(1);

				string strInsurance = "";
				string strFamily = "";

				if(cbInsurance.SelectedItem != null)
					strInsurance = cbInsurance.SelectedItem.ToString();

				if(cbFamily.SelectedItem != null)
					strFamily = cbFamily.SelectedItem.ToString();

				if(ColorScheme.ChangeColorScheme(strInsurance, strFamily) == true)
					this.Invalidate(true);
			}
		}

		/// <summary>
		/// After an edited birthday, family type becomes 家族 under insurance age 16 and 本人
		/// otherwise. Age type becomes 前期高齢者 for ages 70 to 74 and 一般 otherwise. For a new patient,
		/// ShowPrimaryTooth is set for ages up to 10. For example age 72 gives 本人 and 前期高齢者.
		/// </summary>
		private void _pcBirthday_Leave(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				EraInput ei = (EraInput) _pcBirthday.GetControl();
				if(ei.Modified)
				{
					int age = _pr.GetInsuranceAge(Global.Now);
					if(_es == PatientEditState.New)
					{
						this._karte.ShowPrimaryTooth = (age <= 10);
					}
					ComboBox cb = _piInsurance.GetComboBox(1);
					cb.SelectedIndex = (age < 16) ? 1 : 0;	
					_piInsurance.EndEdit();
					
					// 70-74の人の
					// 下限額が一般の２倍になるための表示
					cb = _piInsurance.GetComboBox(2);
					if(70 <= age && age < 75)
						cb.SelectedIndex = 1;	// 前期高齢者
					else
						cb.SelectedIndex = 0;	// 前期高齢者のみではない
					// end 70-74

					_piInsurance.EndEdit();
					ChangeColorScheme();
				}
			}
		}

		/// <summary>
		/// Looks up the zip code from the address text. A 7-character result is shown as its first
		/// three characters, a hyphen, then the last four.
		/// </summary>
		private void _pcZipSearch_Clicked(object sender, EventArgs e)
		{
			string strAddress = _pcAddress.GetText();
			
			if("" != strAddress)
			{
				strAddress = ConvenienceDictionary.FromAddress(strAddress);
				if(strAddress != null)
				{
					if(strAddress.Length == 7)
						strAddress = strAddress.Substring(0, 3) + "-" + strAddress.Substring(3);

					_pcZipCode.SetText(strAddress);
				}
			}
		}

		// 郵便番号入力時に自動番変換
		private void _pcZipCode_TextChanged(object sender, EventArgs e)
		{
			// The address is filled only while it is empty or not edited by the user, and only
			// when the normalised zip code has exactly 7 characters. Lookup exceptions are ignored
			// and leave the address as it was.
			TextBox tb = (TextBox) _pcAddress.GetControl();
			if(tb.TextLength == 0 || false == tb.Modified)
			{
				TextBox tbZipCode = (TextBox) sender;
				string str = Util.NormalizeDigitString(tbZipCode.Text);

				if(str.Length == 7)
				{
					try
					{
						str = ConvenienceDictionary.FromZipCode(str);
						if(str != null)
							_pcAddress.SetText(str);
					}
					catch
					{
					}
				}
			}
		}

		private void _pcLimitPaymentCheck_CheckedChanged(object sender, EventArgs e)
		{
			EnableLimitComboBox();
		}

		/// <summary>
		/// Stores the parsed amount, or -1 when the box is empty or not a number, then re-evaluates
		/// the dependent combos.
		/// </summary>
		private void _pcLimitPayment_TextChanged(object sender, EventArgs e)
		{
			if(_pr != null)
			{
				_pr.BurdenData.LimitPayment = this.GetLimitPayment(-1);

				EnableLimitComboBox();
			}
		}

		/// <summary>
		/// Returns the amount box as an int, or iDef when there is no profile or the text does not
		/// parse. Callers pass -1, which every check treats as no amount.
		/// </summary>
		private int GetLimitPayment(int iDef)
		{
			int iLimit = iDef;
			if(_pr != null)
			{
				TextBox tb = _pcLimitPayment.GetControl() as TextBox;
				if(!int.TryParse(tb.Text, out iLimit))
				{
					return iDef;
				}
			}
			return iLimit;
		}

		/// <summary>
		/// Stops the timer while the checks run, so the next tick comes a full 2000 ms after the
		/// work finishes.
		/// </summary>
		private void _timer_Tick(object sender, EventArgs e)
		{
			_timer.Stop();
			EnsureStuff();
			_timer.Start();
		}

		/// <summary>
		/// Periodic refresh. It runs Check and updates the age title only when the title changed.
		/// While the profile has no ValidDate, it reports to UpdatePatientManager and resyncs the
		/// rate combos. It then refreshes the public type label from the profile and re-evaluates
		/// the limit controls. The summary passed on is the insurance type, "・", the family-type
		/// item, and the burden rate followed by "%".
		/// </summary>
		private void EnsureStuff()
		{
			if(_pr != null)
			{
				this.Check();
				string strPublic = _pr.GetProfileItemString("PublicNumber");
				string strRecipient = _pr.GetProfileItemString("RecipientNumber");

				string str = _pr.GetAgeString();

				if(_pcAge.Title != str)
					_pcAge.Title = str;

				if(null != UpdatePatientManager)
				{
					if(0 == _pr.ValidDate.Ticks)
					{
						string strInsurance = _pr.GetProfileItemString("InsuranceType");
						strInsurance += "・" + _pr.GetProfileItem("FamilyType");

						BurdenData bd = _pr.BurdenData;
						strInsurance += " " + bd.BurdenRate.ToString() + "%";
						UpdatePatientManager(_pr.GetProfileItemString("Name"),
												_pr.GetAgeString(),
												strInsurance);

						ShowBurden();
					}
				}

				Label lbl = _pcPublicType.GetControl() as Label;
				string strType = _pr.GetPublicType(false);
				if(strType != lbl.Text)
				{
					lbl.Text = strType;
				}

				EnableLimitComboBox();
			}
		}

		/// <summary>
		/// Reports whether the message list holds any Fatal item and any Warning item. Info items
		/// count as neither.
		/// </summary>
		public void GetErrorStatus(out bool bFatal, out bool bWarning)
		{
			bFatal = bWarning = false;

			foreach(CheckError er in _lb.Items)
			{
				if(er.ErrorLevel == CheckError.Level.Fatal)
					bFatal = true;

				if(er.ErrorLevel == CheckError.Level.Warning)
					bWarning = true;
			}
		}

		/// <summary>
		/// Draws each message with an icon in a square as tall as the row at the left, and the text
		/// in the rest of the row. Fatal uses the error icon, Info the information icon, and every
		/// other level the warning icon.
		/// </summary>
		private void _lb_DrawItem(object sender, DrawItemEventArgs e)
		{
			e.DrawBackground();

			if(e.Index >= 0)
			{
				CheckError er = (CheckError) ((ListBox) sender).Items[e.Index];
				Brush brush = new SolidBrush(e.ForeColor);
				Rectangle rec = e.Bounds;
				int w = rec.Height;
				rec.Width = rec.Height;

				if(er.ErrorLevel == CheckError.Level.Fatal)
					e.Graphics.DrawIcon(SystemIcons.Error, rec);
				else if(er.ErrorLevel == CheckError.Level.Info)
					e.Graphics.DrawIcon(SystemIcons.Information, rec);
				else
					e.Graphics.DrawIcon(SystemIcons.Warning, rec);

				rec = e.Bounds;
				rec.X += w;
				rec.Width -= w;

				string str = ((ListBox) sender).Items[e.Index].ToString();

				// Anti-aliased text is forced only when Global.HasMeirio is false.
				if(false == Global.HasMeirio)
				{
					e.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
				}
				e.Graphics.DrawString(str, e.Font, brush, rec);
				brush.Dispose();
			}

			e.DrawFocusRectangle();
		}
	}
}
