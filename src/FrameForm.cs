/*
 * Main application window, kept as a partial class, holding the state of the patient record being
 * edited, references to its menu and toolbar items and two content panes, and working state for
 * printing, balance sheets, recall and frequency processing. Editing status is read from the
 * current patient record's edit state through IsEditing. Construction must create the designer
 * components before anything else, because the two panes it docks are only assigned during that
 * step. Disposal adds nothing of its own and defers to the base form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public partial class FrameForm : Form
    {
        #region 入力状態関連
        /// <summary>
        /// Current patient record. IsEditing reads its EditState, so replacing this object changes
        /// what the form reports as being edited.
        /// </summary>
        private PatientData _pd = new PatientData();
        private PatientSubItem _subitem = new PatientSubItem();
        /// <summary>
        /// These three arrays are created once with exactly two slots each. Valid indexes are 0 and
        /// 1, and any other index throws IndexOutOfRangeException.
        /// </summary>
        private int[] _iScore = new int[2];
        private int[] _iAmount = new int[2];
        private int[] _iCount = new int[2];
        /// <summary>
        /// A parameterless DateTime is DateTime.MinValue, so this field and the next hold that
        /// sentinel until something assigns a real date.
        /// </summary>
        private DateTime _dtTarget = new DateTime();
        private DateTime _dtSubmit = new DateTime();
        private string _strPatientNameOrg = "";
        private string _strPatientPhoneticOrg = "";
        #endregion

        /// <summary>
        /// Computed on every read rather than stored, so it always matches the patient record's
        /// current EditState without needing a separate update.
        /// </summary>
        public bool IsEditing
        {
            get
            {
                // Any EditState other than Empty counts as editing, so any value later added to
                // PatientEditState will also report true.
                return !(_pd.EditState == PatientEditState.Empty);
            }
        }

        #region コンストラクタ
        /// <summary>
        /// The only constructor, so the setup below runs for every instance.
        /// </summary>
        public FrameForm()
        {
            // Must come first because _kv and _pp have no initializer at their declarations. Until
            // this call assigns them, the Dock lines below would throw NullReferenceException.
            InitializeComponent();

            // The window title comes from the shared product name rather than from a designer
            // setting.
            this.Text = Global.ProductName;

            // Fill makes each pane take the whole client area of its container and resize with it,
            // whatever size the designer gave it.
            _kv.Dock = DockStyle.Fill;
            _pp.Dock = DockStyle.Fill;
        }
        #endregion
        #region Disposeメソッド
        /// <summary>
        /// Only forwards to the base form. The thread, progress form and other child forms held in
        /// fields are not released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion 

        /// <summary>
        /// A compile-time constant, so every use shares the same value of 20 rows and it cannot
        /// change at run time.
        /// </summary>
        private const int dyNationalSummaryRow = 20;       //全国統計時は1リストに20人
        private CheckForm _cf;
        private RezeptPreviewForm _rpf;
        private PrintRezept _pr;

        private MenuStrip _ms;
        private ToolStripMenuItem _tsmiFileMenu;
        private ToolStripMenuItem _tsmiNew;
        private ToolStripMenuItem _tsmiLoad;
        private ToolStripMenuItem _tsmiSave;
        private ToolStripMenuItem _tsmiQuitEdit;
        private ToolStripMenuItem _tsmiDeleteProfile;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem _tsmiPrintRezept;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem _tsmiExit;
        private ToolStripMenuItem _tsmiViewMenu;
        private ToolStripMenuItem _tsmiPaneSettings;
        private ToolStripMenuItem _tsmiEditMenu;
        private ToolStripMenuItem _tsmiAddInsuranceCertificate;
        private ToolStripMenuItem _tsmiDeleteInsuranceCertificate;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem _tsmiEditOralInformation;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem _tsmiFindPatient;
        private ToolStripMenuItem _tsmiBookMenu;
        private ToolStripMenuItem _tsmiCheck;
        private ToolStripMenuItem _tsmiUnset;
        private ToolStripMenuItem _tsmiPrintSummaryMenu;
        private ToolStripMenuItem _tsmiBatchPrintRezept;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem _tsmiPrintInsuranceSummary;
        private ToolStripMenuItem _tsmiHelpMenu;
        private ToolStripMenuItem _tsmiAbout;
        private ToolStripMenuItem _tsmiToolMenu;
        private ToolStripMenuItem _tsmiSettingsMenu;
        private ToolStripMenuItem _tsmiOption;
        private ToolStripMenuItem _tsmiTaxSettings;
        private ToolStrip _tsMain;
        private ToolStripButton _tsbSave;
        private ToolStripSeparator _tss9;
        private ToolStripButton _tsbAddCertificate;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem _tsmiBalanceSheetMenu;
        private ToolStripMenuItem _tsmiMonthlyBalanceSheet;
        private ToolStripMenuItem _tsmiDailyBalanceSheet;
        private ToolStripSeparator _tss1;
        private ToolStripMenuItem _tsmiPrepareRezept;
        private ToolStripMenuItem _tsmiChangeAdminPassword;
        private ToolStripMenuItem _tsmiEditDiseaseStatus;
        private ToolStripMenuItem _tsmiEditReason;
        private ToolStripMenuItem _tsmiDevelopmentMenu;
        private ToolStripMenuItem _tsmiSystemTimerSetting;
        private ToolStripSeparator _tsmiSeparator3;
        private ToolStripMenuItem _tsmiWelcomeWizard;
        private ToolStripMenuItem _tsmiMedicineMaster;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem _tsmiEditTreatmentMaster;
        private ToolStripMenuItem _tsmiEditDiseaseMaster;
        private ToolStripMenuItem _tsmiEditActivityMaster;
        private ToolStripMenuItem _tsmiDiseaseGroupMaster;
        private ToolStripMenuItem _tsmiEditFollowCompanion;
        private ToolStripMenuItem _tsmiEditChangeCompanion;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem _tsmiEditVariousMaster;
        private ToolStripButton _tsbSearch;
        private ToolStripComboBox _tscbPatientCodeNumber;
        private ToolStripLabel _tslPatientName;
        private ToolStripLabel _tslAge;
        private ToolStripLabel _tsl1;
        private ToolStripLabel _tslInsuraceType;
        private ToolStripLabel _tslDiseaseStatus;
        private ToolStrip _tsPatientManager;
        private ToolStripButton _tsbCreatePatient;
        private ToolStripSeparator _tss3;
        private ToolStripLabel _tsbNewPatient;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem _tsmiDebug;
        private ToolStripButton _tsbMedicine;
        private ToolStripSeparator _tssMedicine;
        private ToolStripButton _tsbPrescription;
        private ToolStripMenuItem _tsmiEditIS;
        private ToolStripMenuItem _tsmiEditOfficeInfo;
        private ToolStripMenuItem _tsmiEditScreenColor;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem _tsmiCureDescriptionMaster;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem _tsmiLicense;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem _tsmiExportToCsv;
        private ToolStripMenuItem _tsmiHomePage;
        private ToolStripSeparator _tsmiSep;
        private ToolStripMenuItem _tsmiImportFromCsv;
        private ToolStripButton _tsbCancel;
        private ToolStripMenuItem _tsmiGenerateActivityList;
        private ToolStripDropDownButton _tsddbPrintMenu;
        private ToolStripMenuItem _tsmiPrintKarte;
        private ToolStripMenuItem _tsmiPrintMedicineDocument;
        private ToolStripMenuItem _tsmiPrintRezeptCommand;
        private ToolStripMenuItem _tsmiPrintReceipt;
        private ToolStripMenuItem _tsmiPrintTreatmentMaster;
        private ToolStripMenuItem _tsmiDiseaseMaster;
        private ToolStripMenuItem _tsmiPrintNo1Karte;
        private ToolStripMenuItem _tsmiPrintNo2Karte;
        private ToolStripMenuItem _tsmiPrintKarteSetting;
        private ToolStripMenuItem _tsmiActivitiySetting;
        private ToolStripMenuItem _tsmiRecall;
        private ToolStripMenuItem _tsmiExclusiveSetting;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem _tsmiReceiptOnly;
        private ToolStripMenuItem _tsmiUpdateEagle;
        private ToolStripMenuItem _tsmiShowLineNumber;
        private ToolStripMenuItem _tsmiUncollectList;
        private ToolStripContainer _tsc;
        private TabControl _tc;
        private TabPage _tp1;
        private ProfilePane _pp;
        private TabPage _tp2;
        private KarteView _kv;
        private ToolStripMenuItem _tsmiActivateKarte1;
        private ToolStripMenuItem _tsmiActivateKarte2;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripMenuItem _tsmiCommentMasterMenu;
        private ToolStripMenuItem _tsmiCommentMaster;
        private ToolStripMenuItem _tsmiCommentPlaceHolder;
        private ToolStripMenuItem _tsmiUserDefineDiseaseGroupMaster;
        private ToolStripMenuItem _tsmiEditActivityDisplayOrder;
        private ToolStripMenuItem _tsmiPrintRezeptSetting;
        private ToolStripMenuItem _tsmiCopy;
        private ToolStripMenuItem _tsmiStaticsMenu;
        private ToolStripMenuItem _tsmiAreaStatics;
        private ToolStripMenuItem _tsmiAgeStatics;
        private ToolStripMenuItem _tsmiDentistSheet;
        private ToolStripMenuItem _tsmiPreviewRezept;
        private ToolStripSeparator _tss2;
        private ToolStripLabel _tslLicense;
        private ToolStripMenuItem _tsmiEditCheckTable;
        private ToolStripMenuItem _tsmiEditRezeptSpecialComment;
        private ToolStripMenuItem _tsmiSaveOnly;
        private ToolStripMenuItem _tsmiExcludeUnset;
        private ToolStripLabel _tslExludeUnset;
        private ToolStripMenuItem _tsmiExternalProgramSettings;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem _tsmiShowProsthesisManageTeeth;
        private ToolStripMenuItem _tsmiSaveAsDebugData;
        private ToolStripMenuItem _tsmiDecryptDebugFile;

        /// <summary>
        /// Untyped collection, so items read from it need casts. _iRezeptPrintData starts at 0, the
        /// first index of this list.
        /// </summary>
        private ArrayList _alRezeptPrintData;
        private int _iRezeptPrintData = 0;
        private PrintForm _pfsis;
        private SocialInsuranceSummaryForm _sisf;

        /// <summary>
        /// No initializer is given, so this field starts at 0, as does _iPage.
        /// </summary>
        private int _cOneTwo;
        /// <summary>
        /// Both print counters start at zero and are separate from the page counter _iPage.
        /// </summary>
        private int _iPrint = 0;
        private int _iPrint2 = 0;
        private int _iPage;
        /// <summary>
        /// Starts false, so no code number error is flagged until one is set.
        /// </summary>
        private bool _bWriteCodeNumberError = false;
        private ArrayList _alCheck;
        private SelectedInsurance _si;
        private string[] _strCodeNumbers;
        private ProgressForm _progress;
        /// <summary>
        /// Holds a worker thread separately from the UI thread. It is null until assigned, so code
        /// using it must check for null first.
        /// </summary>
        private Thread _tPrint;

        /// <summary>
        /// All three flags start false, so direct input, activity errors and ERezept errors are not
        /// ignored until a flag is set.
        /// </summary>
        private bool _bIgnoreDirectInput = false;
        private bool _bIgnoreActivityError = false;
        private bool _bIgnoreERezeptError = false;

        private PersonalBalanceSheetForm _pbsf;
        private UnsetForm _uf;

        private BalanceSheetItemCollection _bsis;
        private ProfileCollection _psPrint;
        /// <summary>
        /// Typed list of strings, unlike the untyped ArrayList fields. It is null until assigned,
        /// like _psPrint above.
        /// </summary>
        private List<string> _listPrint;

        #region MenuStrip
        /// <summary>
        /// Starts at row 0 and is not reset by the constructor, so it keeps its last value for the
        /// life of the form.
        /// </summary>
        private int _iPatientRow = 0;
        #endregion

        private RecallForm _recallform;
        /// <summary>
        /// The type is nested inside FrameForm itself, so it can reach this form's private members.
        /// </summary>
        private FrameForm.FrequencyWorker _fw;
        private DateRange _dr;
        /// <summary>
        /// Untyped Hashtable, so keys and values come back as object and need casts. Together with
        /// _dr and _fw it is null until assigned.
        /// </summary>
        private Hashtable _htSalesFrequencyItem;
        /// <summary>
        /// Starts as an empty string rather than null, so string methods called on it before
        /// assignment do not throw.
        /// </summary>
        private string _strFrequencyFileName = "";
    }
}
