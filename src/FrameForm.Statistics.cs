/*
 * Gathers per-dentist statistics from every patient file and handles several menu commands of the
 * main form. Age and area frequency runs open a date-range dialog and start a FrequencyWorker over
 * all patient rows. The worker's DoWork handler loads each patient and folds its visits into the
 * worker's hashtable through CreateFrequency. When the work finishes, the completion handler calls
 * the Save method given to the worker, which writes a Shift-JIS CSV and hands it to a script. The
 * dentist sheet uses a ProgressForm thread instead and fills _htSalesFrequencyItem for
 * DentistSheetForm. The other handlers copy, anonymise, encrypt or decrypt patient data and edit
 * check tables, comments and exclusion dates.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public partial class FrameForm : Form
    {
        /// <summary>
        /// Orders disease frequencies by Count, largest first.
        /// </summary>
        private class DiseaseFreqComparer : System.Collections.Generic.IComparer<Karte.DiseaseFreq>
        {
            #region IComparer メンバ

            /// <summary>
            /// Subtracting x from y makes the larger count sort first: x.Count 3 and y.Count 7
            /// return 4, so x goes after y.
            /// </summary>
            public int Compare(Karte.DiseaseFreq x, Karte.DiseaseFreq y) { return y.Count - x.Count; }

            #endregion
        }

        /// <summary>
        /// Orders ArrayList rows by the text between the first two double quotes of their first
        /// element.
        /// </summary>
        private class ActivityListComparer : IComparer
        {
            #region IComparer メンバ

            /// <summary>
            /// Each argument must be an ArrayList whose first element's text starts with one
            /// character, normally a quote, and holds a closing quote after it. Otherwise the cast
            /// gives null or Substring throws.
            /// </summary>
            public int Compare(object x, object y) {
                ArrayList al1 = x as ArrayList;
                ArrayList al2 = y as ArrayList;
                string str1 = al1[0].ToString();
                string str2 = al2[0].ToString();
                // The search starts at index 1 so that the opening quote at index 0 is skipped.
                int i1 = str1.IndexOf('"', 1);
                int i2 = str2.IndexOf('"', 1);
                // For the text "\"abc\",x" the closing quote is at 4, so Substring(1, 3) yields
                // abc.
                str1 = str1.Substring(1, i1 - 1);
                str2 = str2.Substring(1, i2 - 1);
                // String.Compare with no options compares by the current culture.
                return String.Compare(str1, str2);
            }
            #endregion
        }

        /// <summary>
        /// Carries one statistics run: the patient rows to read, the hashtable that collects items,
        /// the list of dentists seen, and the save callback to run at completion.
        /// </summary>
        private class FrequencyWorker : System.ComponentModel.BackgroundWorker
        {
            //getters
        　　public System.Data.DataRowCollection Rows {
        　　　　get { return _rows; }
        　　}
        　　public System.DateTime Date {
        　　　　get { return _dt; }
        　　　　set { _dt = value; }
        　　}
        　　public Hashtable Data {
        　　　　get { return _ht; }
        　　}
        　　public ArrayList Dentist {
        　　　　get { return _al; }
        　　}

            public Object Tag;

            //インスタンス変数
            private System.Data.DataRowCollection _rows;
            private DateTime _dt = DateTime.MinValue;
        /// <summary>
        /// Keys are the dentist name joined to an age bracket or area name, and values are the
        /// FrequencyItem subclasses that CreateFrequency fills.
        /// </summary>
        　　private Hashtable _ht = new Hashtable();
        /// <summary>
        /// Each dentist name is stored once, through AddDentistArrayList. The Save methods write a
        /// file only when this list is not empty.
        /// </summary>
        　　private ArrayList _al = new ArrayList();
            /// <summary>
            /// The save callback that CompleteWorker invokes, for example SaveAgeFrequency or
            /// SaveAreaFrequency.
            /// </summary>
            private CompleteWorkerHandler cf;
            /// <summary>
            /// A modal progress dialog created with each worker. Shown by ShowProgressForm and
            /// closed by CloseProgressForm.
            /// </summary>
            private ProgressForm _pf;
            /// <summary>
            /// ハンドラです
            /// </summary>
            public delegate bool CompleteWorkerHandler();

        　　//コンストラクタ
            public FrequencyWorker(CompleteWorkerHandler pfn, System.Data.DataRowCollection rows) {
               _rows = rows;
               // The marquee style shows activity without a percentage, because DoWork never
               // reports progress.
               _pf = new ProgressForm();
               _pf.ProgressBarStyle = ProgressBarStyle.Marquee;
               cf = pfn;
            }

            /// <summary>
            /// ShowDialog blocks the calling UI code until CloseProgressForm runs, which happens in
            /// the completion handler.
            /// </summary>
            public void ShowProgressForm() { if (_pf != null) _pf.ShowDialog(); }
            /// <summary>
            /// Called from fw_RunWorkerCompleted after the save, so the dialog stays up until the
            /// file is written.
            /// </summary>
            public void CloseProgressForm() { if (_pf != null) _pf.CloseForm(); }
            /// <summary>
            /// Returns false when no callback is set. If several are combined, the multicast call
            /// returns the last delegate's result.
            /// </summary>
            public bool CompleteWorker() { return cf != null ? cf() : false; }

            /// <summary>
            /// A private event accessor that adds handlers to, or removes them from, the same cf
            /// delegate the constructor sets.
            /// </summary>
            private event CompleteWorkerHandler _pfnCompleteWorker
            {add
             { cf = (CompleteWorkerHandler)Delegate.Combine(cf, value); }
             remove {
                 cf = (CompleteWorkerHandler)Delegate.Remove(cf, value); 
             }
            }
        }

        /// <summary>
        /// The totals for one dentist and bucket: the visit count, score, insurance amount,
        /// own-expense fee, goods price and day count.
        /// </summary>
        private class FrequencyItem
        {
            #region getter, setter
            public string Dentist { get { return _strDentist; } set { _strDentist = value; } }
            public int Count { get { return _c; } set { _c = value; } }
            public int Score { get { return _s; } set { _s = value; } }
            public int Amount { get { return _a; } set { _a = value; } }
            public int OwnExpense { get { return _o; } set { _o = value; } }
            public int Goods { get { return _g; } set { _g = value; } }
            public int Days { get { return _d; } set { _d = value; } }
            #endregion

            #region インスタンス変数
            private string _strDentist;
            protected int _c;
            protected int _s;
            protected int _a;
            protected int _o;
            protected int _g;
            protected int _d;

            #endregion

            /// <summary>
            /// The base version returns an empty string. The Save methods write one ToCsvString
            /// line per collected item.
            /// </summary>
            public virtual string ToCsvString() { return ""; }
        }

        private partial class AgeFrequencyItem : FrequencyItem
        {
            #region getter
            public int From { get { return _iFrom; } }
            public int To { get { return _iTo; } }
            #endregion

            #region インスタンス変数
            private int _iFrom;
            private int _iTo;
            #endregion

            #region コンストラクタ
            /// <summary>
            /// The parameterless constructor leaves From and To at 0. The age menu handler uses
            /// such an instance only as a type marker in DateRangeForm.Tag.
            /// </summary>
            public AgeFrequencyItem() { }
            /// <summary>
            /// Stores the bracket bounds that DicideAgeDivision returns, for example 20 and 29.
            /// </summary>
            public AgeFrequencyItem(int iFrom, int iTo)
            {
                _iFrom = iFrom;
                _iTo = iTo;
            }
            #endregion
        }

        /// <summary>
        /// Copies the profile of the patient being edited into a new patient code, keeping only the
        /// family names.
        /// </summary>
        private void _tsmiCopy_Click(object sender, EventArgs e)
        {
            // The dialog offers the code from GetNewCodeNumber, and the user may change it.
            CopyPatientForm cpf = new CopyPatientForm(_subitem.GetNewCodeNumber());
            if (DialogResult.OK == cpf.ShowDialog())
            {
                // The profiles are copied before Abort and ClearPatientData discard the current
                // patient, because those calls would lose them.
                ProfileCollection pc = new ProfileCollection(_pd.Karte.Profiles);
                _pd.Abort();
                ClearPatientData();
                LoadPatient(cpf.CodeNumber, false);

                // LoadPatient sets the edit state to New when no file exists for the code, and to
                // Edit when one already does.
                switch (_pd.EditState)
                {
                    case PatientEditState.New:
                        _pd.Karte.Profiles.Clear();
                        // Only the first copied profile is kept, so the copy needs at least one
                        // profile.
                        _pd.Karte.Profiles.Add(pc[0]);
                        ProfileItem pi1 = _pd.Karte.Profiles[0].GetProfileItem("Name");
                        // A name such as "AB CD" becomes "AB". A name with no space becomes empty.
                        pi1.Value = GetFamilyName(pi1.Value as string);
                        _pd.Karte.Profiles[0].SetProfileItem("Name", pi1);
                        ProfileItem pi2 = _pd.Karte.Profiles[0].GetProfileItem("Phonetic");
                        pi2.Value = GetFamilyName(pi2.Value as string);
                        _pd.Karte.Profiles[0].SetProfileItem("Phonetic", pi2);
                        ProfileItem pi3 = _pd.Karte.Profiles[0].GetProfileItem("Birthday");
                        // DateTime.MinValue leaves the birthday blank for the new patient.
                        pi3.Value = DateTime.MinValue;
                        _pd.Karte.Profiles[0].SetProfileItem("Birthday", pi3);
                        // The patient is put in edit mode and marked dirty, so the copied data is
                        // treated as unsaved.
                        StartEdit();
                        _kv.SetDirty();
                        break;
                    case PatientEditState.Edit:
                        // The existing file was loaded, so it is aborted and cleared again rather
                        // than overwritten.
                        _pd.Abort();
                        ClearPatientData();
                        Util.ShowErrorMessage("患者コード「" + cpf.CodeNumber + "」の患者ファイルは既に存在するためコピー出来ませんでした。");
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the text before the first space, with full-width spaces counted as spaces. If
        /// there is no space it returns an empty string, and a null argument throws.
        /// </summary>
        private string GetFamilyName(string strName)
        {
            // Turning the full-width space into an ASCII space lets one IndexOf find either kind
            // of separator.
            string str = strName.Replace('　', ' ');
            int i = str.IndexOf(' ');
            if (i >= 0) return str.Substring(0, i);
            return "";
        }

        /// <summary>
        /// Starts an area frequency run over every patient for a chosen date range.
        /// </summary>
        private void _tsmiAreaStatics_Click(object sender, EventArgs e)
        {
            Global.FireEvent();
            DateRangeForm drf = new DateRangeForm();
            // Frequency_DoWork reads only the type of this Tag, which selects area rather than age
            // grouping in CreateFrequency.
            drf.Tag = new AreaFrequencyItem();
            if (DialogResult.OK == drf.ShowDialog())
            {
                Global.FireEvent();
                // When there are no patient rows, nothing starts and no message is shown.
                System.Data.DataRowCollection d = _subitem.GetWholeRows(false);
                if (d != null && d.Count > 0)
                {
                    // SaveAreaFrequency becomes the callback that fw_RunWorkerCompleted runs
                    // through CompleteWorker.
                    _fw = new FrameForm.FrequencyWorker(new FrequencyWorker.CompleteWorkerHandler(SaveAreaFrequency), d);
                    // The CSV is named after the range, for example 20240101-20240131.csv,
                    // assuming ToYYYYMMDD gives eight digits. The Save method and
                    // HandOverFrequency read this field.
                    _strFrequencyFileName = Util.ToYYYYMMDD(drf.From) + "-" + Util.ToYYYYMMDD(drf.To) + ".csv";
                    _fw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(fw_RunWorkerCompleted);
                    _fw.DoWork += new System.ComponentModel.DoWorkEventHandler(Frequency_DoWork);
                    _fw.WorkerReportsProgress = true;
                    // The work starts before the modal dialog opens, because ShowProgressForm
                    // blocks this handler until the completion handler closes it.
                    _fw.RunWorkerAsync(drf);
                    _fw.ShowProgressForm();
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. It loads each listed patient and adds the visits in range to
        /// _fw.Data and _fw.Dentist.
        /// </summary>
        private void Frequency_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Both menu handlers pass the DateRangeForm. Any other argument skips the loop.
            if (e.Argument is DateRangeForm)
            {
                try
                {
                    DateRangeForm sdf = (DateRangeForm)e.Argument;
                    PatientData pd = new PatientData();
                    // One PatientData instance is reused, and each Load replaces its karte.
                    System.Data.DataRowCollection d = _fw.Rows;
                    for (int i = 0; i < d.Count; i++)
                    {
                        System.Data.DataRow dr = d[i];
                        string pyy = dr["CodeNumber"].ToString();
                        WriteCodeNumber(pyy);
                        // Patients whose file does not load with OK are skipped without a message.
                        if (PatientFileLoadResult.OK == pd.Load(pyy, false))
                        {
                            // The Tag's runtime type selects the grouping: AgeFrequencyItem gives
                            // age brackets, and any other type gives areas.
                            CreateFrequency(pd.Karte, sdf.From, sdf.To, _fw.Data, _fw.Dentist, sdf.Tag.GetType());
                        }
                        Global.FireEvent();
                    }
                }
                catch (Exception exc) { Util.ShowErrorMessage(exc.Message); }
            }
            // A result of "error" makes the completion handler skip saving and show the no-data
            // message. A null result means there is something to save.
            if (_fw.Data.Count == 0) e.Result = "error";
        }

        /// <summary>
        /// Adds one patient's visits between dtStart and dtLast, comparing dates only, to the items
        /// in ht, keyed by dentist plus bucket.
        /// </summary>
        private void CreateFrequency(Karte karte, DateTime dtStart, DateTime dtLast, Hashtable ht, ArrayList alDentist, Type type)
        {
            // Keeps the last item touched, so that after the loop the visit count goes to exactly
            // one item for this patient.
            FrequencyItem fi = null;
            foreach (DailyUnit du in karte.Rows)
            {
                // Both bounds are inclusive and compared on the date part only.
                if (du.CureDate.Date >= dtStart.Date && du.CureDate.Date <= dtLast.Date)
                {
                    // js, jg, js2 and js3 are set again for each cure unit; js2 and js3 are
                    // cleared when GetFee is used, because GetFee only writes js and jg.
                    int js = 0, jg = 0, js2 = 0, js3 = 0, jd = 0;
                    ArrayList alDays = new ArrayList();
                    //歯医者
                    string strToothDentist = karte.Profiles.GetProfile(du.CureDate.Date).GetProfileItemString("Dentist");
                    // jd is 1 per visit day that has a charge set, and it is added once to each
                    // item touched that day, however many cure units the day has.
                    if (!du.IsUnsetCharge) jd++;
                    //日別診療行為 
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        //歯医者
                        string strDentist = cu.Dentist;
                        // A cure unit with no dentist of its own is credited to the dentist in the
                        // profile valid on the visit date.
                        if ("" == strDentist) strDentist = strToothDentist;
                        //計算した点数、金額
                        AccountInfo ai = cu.GetAccountInfo();
                        // A stored AccountInfo gives all four amounts. Without one, only the score
                        // and insurance amount are computed quickly.
                        if (ai == null)
                        {
                            js2 = 0; js3 = 0;
                            karte.GetFee(du, cu, CalculateMode.Quick, null, out js, out jg);
                        }
                        else
                        {
                            js = ai.Score;
                            js3 = ai.GoodsPrice;
                            js2 = ai.OwnExpenseFee;
                            jg = ai.InsuranceFee;
                        }
                        // The item is chosen again for each cure unit, since the dentist can
                        // differ between units on the same day.
                        fi = null;
                        if (type == typeof(AgeFrequencyItem))
                        {
                            int i, n5, n6;
                            // The age comes from the profiles as of the visit date, so one patient
                            // can fall into different brackets over the range.
                            i = karte.Profiles.GetAge(du.CureDate);
                            // The key joins the dentist name and the bracket label, for example a
                            // dentist name followed by "20 ～ 29".
                            string str = strDentist + DicideAgeDivision(i, out n5, out n6);
                            object o = ht[str];
                            if (o == null)
                            {
                                fi = new AgeFrequencyItem(n5, n6);
                                ht.Add(str, fi);
                            }
                            else fi = (AgeFrequencyItem)o;
                        }
                        else
                        {
                            // The address is taken from the profile valid on the visit date.
                            string strAddress = karte.Profiles.GetProfileItemString("Address", du.CureDate);
                            // Every master record of the Address kind is a candidate area, and its
                            // Items[1] holds the word to look for.
                            ArrayList alArea = MasterBase.Master.VariousMaster.Select("Address");
                            int iAreaIndex = -1, iLong = 0;
                            string strArea = "";
                            // The longest master word found in the address wins. If both "AB" and
                            // "ABC" occur in the address, "ABC" is used with its index.
                            for (int j = 0; j < alArea.Count; j++)
                            {
                                VariousMasterRecord vmr = alArea[j] as VariousMasterRecord;
                                string strWord = vmr.Items[1].ToString();
                                if (Util.Contain(strAddress, strWord))
                                {
                                    if (strWord.Length > iLong)
                                    {
                                        strArea = strWord;
                                        iAreaIndex = j;
                                        iLong = strWord.Length;
                                    }
                                }
                            }
                            // With no match, the area is "その他" and the index is int.MaxValue,
                            // which is larger than any master index.
                            if (iAreaIndex < 0)
                            {
                                strArea = "その他";
                                iAreaIndex = int.MaxValue;
                            }

                            // The key is the dentist name joined to the area name, so each dentist
                            // has a separate item per area.
                            string strKey = strDentist + strArea;
                            object o = ht[strKey];
                            if (o == null)
                            {
                                fi = new AreaFrequencyItem(strArea, iAreaIndex);
                                ht.Add(strKey, fi);
                            }
                            else fi = (AreaFrequencyItem)o;
                        }

                        // Adds this unit's amounts to the chosen item and records its dentist.
                        if (fi != null)
                        {
                            fi.Score += js;
                            // alDays is reset for every visit day, so an item gets that day's jd
                            // only once. Two units on the same day for the same item add 1 day,
                            // not 2.
                            if (!alDays.Contains(fi)) { fi.Days += jd; alDays.Add(fi); }
                            fi.OwnExpense += js2;
                            fi.Goods += js3;
                            fi.Amount += jg;
                            // Every key starts with this dentist, so overwriting it does not
                            // change an item's dentist.
                            fi.Dentist = strDentist;
                            AddDentistArrayList(strDentist, alDentist);
                        }
                    }
                }
            }
            // Runs once per patient, only when some unit fell in range, and counts that patient on
            // the last item touched.
            if (fi != null) fi.Count++;
        }

        /// <summary>
        /// Appends the name only if an equal string is not already in the list. Comparison is
        /// ordinal, by the string == operator.
        /// </summary>
        private void AddDentistArrayList(string strDentist, ArrayList al)
        {
            foreach (string str in al)
            {
                if (str == strDentist) return;
            }
            al.Add(strDentist);
        }

        /// <summary>
        /// Maps an age to a bracket label and returns the bracket bounds through the out
        /// parameters.
        /// </summary>
        private string DicideAgeDivision(int iAge, out int iFrom, out int iTo)
        {
            // Each test is an upper bound. For example, 72 fails every test below 70 and passes
            // iAge < 75, giving 70 and 74. Negative ages fall into 0–4, and any age of 75 or more,
            // even above 100, falls into 75–100.
            if (iAge < 5) { iFrom = 0; iTo = 4; }
            else if (iAge < 10) { iFrom = 5; iTo = 9; }
            else if (iAge < 20) { iFrom = 10; iTo = 19; }
            else if (iAge < 30) { iFrom = 20; iTo = 29; }
            else if (iAge < 40) { iFrom = 30; iTo = 39; }
            else if (iAge < 50) { iFrom = 40; iTo = 49; }
            else if (iAge < 60) { iFrom = 50; iTo = 59; }
            else if (iAge < 70) { iFrom = 60; iTo = 69; }
            else if (iAge < 75) { iFrom = 70; iTo = 74; }
            else { iFrom = 75; iTo = 100; }
            // The label for 72 is "70 ～ 74", with a full-width tilde between spaces.
            return iFrom.ToString() + " ～ " + iTo.ToString();
        }

        /// <summary>
        /// Runs on the thread that created the worker, here the UI thread. It saves the results,
        /// closes the progress dialog, and reports when the range held no data.
        /// </summary>
        private void fw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            bool b = false;
            Global.FireEvent();
            // After a cancel, b stays false, so nothing is saved and no message is shown.
            if (!e.Cancelled)
            {
                // A null result means DoWork found data. CompleteWorker then runs the Save method,
                // which returns true only when no dentist was collected.
                if (e.Result == null)
                {
                    this.Cursor = Cursors.WaitCursor;
                    // The callback writes the file and starts the script on the UI thread, with
                    // the wait cursor shown.
                    b = _fw.CompleteWorker();
                    this.Cursor = Cursors.Default;
                }
                else
                    b = true;
            }
            Global.FireEvent();
            // The progress dialog closes only after saving, which releases the ShowProgressForm
            // call in the menu handler.
            _fw.CloseProgressForm();
            // b is true after DoWork returned "error" or the save found no dentists.
            if (b)
                MessageBox.Show("指定された日付の範囲にデータはありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Writes the age frequency items to the CSV sorted by AgeFrequencyItemComparer, then opens
        /// it in the age workbook.
        /// </summary>
        private bool SaveAgeFrequency()
        {
            // With no dentists there is nothing to write, and returning true shows the no-data
            // message.
            if (_fw.Dentist.Count > 0)
            {
                try
                {
                    Global.FireEvent();
                    String path = Path.Combine(DataFolder.AlphaFolder, _strFrequencyFileName);
                    // Code page 932 is Shift_JIS, and the false argument overwrites any file of
                    // the same name.
                    using (StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding(932)))
                    {
                        sw.WriteLine(AgeFrequencyItem.HeaderString());
                        System.Collections.Generic.List<AgeFrequencyItem> l = new System.Collections.Generic.List<AgeFrequencyItem>();
                        foreach (AgeFrequencyItem afi in _fw.Data.Values) { l.Add(afi); }
                        // The hashtable enumerates its values in no fixed order, so they are
                        // copied to a list and sorted before writing.
                        l.Sort(new AgeFrequencyItemComparer());
                        foreach (AgeFrequencyItem afi in l) { sw.WriteLine(afi.ToCsvString()); }
                    }
                    // The workbook is opened only after the using block has closed the file.
                    HandOverFrequency(path, "nenrei_hindo.xlsm");
                }
                catch (Exception exc) { Util.ShowErrorMessage(exc.Message); }
                // Returns false even when writing threw, because the error was already shown and
                // the no-data message must not follow.
                return false;
            }
            // True tells fw_RunWorkerCompleted that the range held no data.
            return true;
        }

        /// <summary>
        /// Same steps as SaveAgeFrequency, but for area items and the area workbook.
        /// </summary>
        private bool SaveAreaFrequency()
        {
            if (_fw.Dentist.Count > 0)
            {
                try
                {
                    Global.FireEvent();
                    String path = Path.Combine(DataFolder.AlphaFolder, _strFrequencyFileName);
                    using (StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding(932)))
                    {
                        sw.WriteLine(AreaFrequencyItem.HeaderString());
                        System.Collections.Generic.List<AreaFrequencyItem> l = new System.Collections.Generic.List<AreaFrequencyItem>();
                        foreach (AreaFrequencyItem afi in _fw.Data.Values) { l.Add(afi); }
                        l.Sort(new AreaFrequencyItemComparer());
                        foreach (AreaFrequencyItem afi in l) { sw.WriteLine(afi.ToCsvString()); }
                    }
                    HandOverFrequency(path, "chiiki_hindo.xlsm");
                }
                catch (Exception exc) { Util.ShowErrorMessage(exc.Message); }
                return false;
            }
            return true;
        }

        /// <summary>
        /// jikkou.vbs opens the CSV in the Excel macro book, another program that may be missing;
        /// the CSV is saved either way, so a failed hand-over only says where it is.
        /// </summary>
        private void HandOverFrequency(string strPath, string strBook)
        {
            try
            {
                // Passes the workbook name and the bare CSV file name, not the full path, to the
                // script in the same data folder.
                Process.Start(Path.Combine(DataFolder.AlphaFolder, "jikkou.vbs"), "/FILE:" + strBook + " /P:" + _strFrequencyFileName);
            }
            catch (Exception exc)
            {
                MessageBox.Show("集計結果を「" + strPath + "」に保存しました。\r\n\r\n集計表 (" + strBook + ") を開けませんでした: " + exc.Message, Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Starts an age frequency run. It matches the area handler except for the Tag type and the
        /// save callback.
        /// </summary>
        private void _tsmiAgeStatics_Click(object sender, EventArgs e)
        {
            Global.FireEvent();
            DateRangeForm drf = new DateRangeForm();
            // An AgeFrequencyItem Tag makes CreateFrequency group by age bracket.
            drf.Tag = new AgeFrequencyItem();
            if (DialogResult.OK == drf.ShowDialog())
            {
                Global.FireEvent();
                System.Data.DataRowCollection d = _subitem.GetWholeRows(false);
                if (d != null && d.Count > 0)
                {
                    _fw = new FrequencyWorker(new FrequencyWorker.CompleteWorkerHandler(SaveAgeFrequency), d);
                    _strFrequencyFileName = Util.ToYYYYMMDD(drf.From) + "-" + Util.ToYYYYMMDD(drf.To) + ".csv";
                    _fw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(fw_RunWorkerCompleted);
                    _fw.DoWork += new System.ComponentModel.DoWorkEventHandler(Frequency_DoWork);
                    _fw.WorkerReportsProgress = true;
                    _fw.RunWorkerAsync(drf);
                    _fw.ShowProgressForm();
                }
            }
        }

        /// <summary>
        /// Hides the separator and home page entries in the Help menu when Global.IsAlpha is set.
        /// </summary>
        private void _tsmiHelpMenu_DropDownOpening(object sender, EventArgs e)
        {
            _tsmiSep.Visible = ! Global.IsAlpha;
            _tsmiHomePage.Visible = ! Global.IsAlpha;
        }

        /// <summary>
        /// Totals sales per dentist for a date range and shows them in DentistSheetForm.
        /// </summary>
        private void _tsmiDentistSheet_Click(object sender, EventArgs e)
        {
            Global.FireEvent();
            DateRangeForm drf = new DateRangeForm();
            // The Tag is set as in the area handler, but CalcDentistFrequency does not read it.
            drf.Tag = new AreaFrequencyItem();
            if (DialogResult.OK == drf.ShowDialog())
            {
                Global.FireEvent();
                // _dr and the fresh hashtable are shared with CalcDentistFrequency, which fills
                // them while the dialog is open.
                _dr = new DateRange(drf.From, drf.To);
                _htSalesFrequencyItem = new Hashtable();
                // The dialog receives CalcDentistFrequency as a ThreadStart, and that method ends
                // by calling CloseForm on this dialog.
                _progress = new ProgressForm(new ThreadStart(CalcDentistFrequency));
                _progress.ShowDialog();
                // The sheet opens only when at least one dentist had a non-empty account. An empty
                // range shows nothing.
                if (_htSalesFrequencyItem.Count > 0)
                {
                    DentistSheetForm dsf = new DentistSheetForm(_dr, _htSalesFrequencyItem);
                    dsf.ShowDialog();
                }
            }
        }

        /// <summary>
        /// For each patient file that loads, sums the account information in _dr per dentist into
        /// _htSalesFrequencyItem, then closes the progress dialog.
        /// </summary>
        void CalcDentistFrequency()
        {
            PatientData pd = new PatientData();
            System.Data.DataRowCollection dc = _subitem.GetWholeRows(false);
            object master = MasterBase.Master;
            for (int i = 0; i < dc.Count; i++)
            {
                System.Data.DataRow dr = dc[i];
                string pyy = dr["CodeNumber"].ToString();
                WriteCodeNumber(pyy);
                if (PatientFileLoadResult.OK == pd.Load(pyy, false))
                {
                    int n;
                    // Returns one AccountInfo array for the patient's rows in range, and sets n
                    // through the out parameter.
                    AccountInfo[] actarr = CalcAccountInformaton(pd.Karte, pd.Karte.Rows, _dr.Start, _dr.End, out n);
                    foreach (AccountInfo ai in actarr)
                    {
                        // Empty account entries neither create an item nor add days.
                        if (!ai.IsEmpty())
                        {
                            string str = ai.Dentist;
                            object o = _htSalesFrequencyItem[str];
                            SalesFrequencyItem fi = null;
                            if (o == null)
                            {
                                fi = new SalesFrequencyItem(ai);
                                _htSalesFrequencyItem.Add(str, fi);
                            }
                            else
                            {
                                fi = (SalesFrequencyItem)o;
                                fi.Add(ai);
                            }
                            // n is added once for each non-empty AccountInfo. A patient with two
                            // entries for the same dentist adds n twice to that dentist.
                            fi.Days += n;
                        }
                    }
                }
                Global.FireEvent();
            }
            // Runs after the loop so that the dialog in _tsmiDentistSheet_Click closes once all
            // patients are read.
            _progress.CloseForm();
        }

        /// <summary>
        /// Checks the printer and licence, loads the receipt items for the target month, and opens
        /// the preview. From the preview, the user can jump to a patient.
        /// </summary>
        private void _tsmiPreviewRezept_Click(object sender, EventArgs e)
        {
            Global.FireEvent();
            this.Cursor = Cursors.WaitCursor;
            // The wait cursor covers the printer check. When no valid printer is found, the
            // handler ends with nothing shown.
            bool bValidPrinter = Util.ValidPrinter(true);
            this.Cursor = Cursors.Default;
            if (bValidPrinter)
            {
                this.Cursor = Cursors.WaitCursor;
                _dtTarget = PrintRezept.GetRezeptTargetDate();
                // The licence is checked against the target date, and the cursor is reset before
                // the error is shown.
                if (!EagleLicense.HasValidLicenseKey(_dtTarget)) {
                    this.Cursor = Cursors.Default;
                    Util.ShowErrorMessage("ライセンスキーが無効です。有効なライセンスキーをご用意下さい。");
                    return;
                }
                EnsurePrintRezept(_dtTarget, false, false, false);
                _pr.LoadRezeptPrintItems();
                this.Cursor = Cursors.Default;
                // An empty item list stops here, before the target date itself is checked.
                if (_pr.GetCount() == 0)
                {
                    MessageBox.Show("レセプトデータはありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                // A target date with zero ticks (DateTime.MinValue) means there is nothing to show
                // for that date.
                if (_dtTarget.Ticks > 0)
                {
                    this.Cursor = Cursors.WaitCursor;
                    _rpf = new RezeptPreviewForm(_dtTarget, _pr);
                    this.Cursor = Cursors.Default;
                    DialogResult dr = _rpf.ShowDialog();
                    // OK with a patient code loads that patient. Any other result disposes of the
                    // preview through KillRezeptPreviewForm.
                    switch (dr)
                    {
                        case DialogResult.OK:
                            string strPatienCodeNumber = _rpf.GetPatientCodeNumber();
                            if (strPatienCodeNumber != null)
                                LoadPatient(strPatienCodeNumber, true);
                            break;
                        default:
                            KillRezeptPreviewForm();
                            break;
                    }
                }
                else
                {
                    MessageBox.Show("指定された日付には対象になるデータはありません。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Lets the user edit the check table on copies of its items, and saves the edited list
        /// only on OK.
        /// </summary>
        private void _tsmiEditCheckTable_Click(object sender, EventArgs e)
        {
            System.Collections.Generic.List<CheckItem> cil = new System.Collections.Generic.List<CheckItem>();
            // The copy constructors keep edits in the form apart from the live list until Save.
            // Items that are neither DiseaseCheckItem nor MultipleCheckItem are not passed to the
            // form.
            foreach (CheckItem ci in Check.GetList())
            {
                if (ci is DiseaseCheckItem)
                    cil.Add(new DiseaseCheckItem(ci as DiseaseCheckItem));
                else if (ci is MultipleCheckItem)
                    cil.Add(new MultipleCheckItem(ci as MultipleCheckItem));
            }
            EditCheckItemForm eci = new EditCheckItemForm(cil);
            if (DialogResult.OK == eci.ShowDialog())
            {
                // Cancelling leaves the stored check list untouched.
                Check.Save(eci.GetList());
            }
        }

        /// <summary>
        /// Edits the special comment and the receipt summary of the current profile, and marks the
        /// patient dirty on OK.
        /// </summary>
        private void _tsmiEditRezeptSpecialComment_Click(object sender, EventArgs e)
        {
            RezeptSpecialCommentForm rscf = new RezeptSpecialCommentForm(_pp.GetCurrnetProfile());
            if (DialogResult.OK == rscf.ShowDialog())
            {
                Profile p = _pp.GetCurrnetProfile();
                // GetCurrnetProfile is called again after the dialog, and the special comment and
                // the RezeptSummary item are both written to that profile.
                p.SetSpecialComment(rscf.GetSpecialComment());
                ProfileItem pi = p.GetProfileItem("RezeptSummary");
                pi.Value = rscf.GetComment();
                p.SetProfileItem("RezeptSummary", pi);
                _kv.SetDirty();
            }
        }

        /// <summary>
        /// Saves the patient and clears the dirty flag, so the view no longer counts the data as
        /// changed.
        /// </summary>
        private void _tsmiSaveOnly_Click(object sender, EventArgs e)
        {
            SavePatientCommand(false);
            _kv.ResetDirty();
        }

        /// <summary>
        /// OK sets the exclusion date for unvisited claims. Cancel offers to clear an existing one.
        /// </summary>
        private void _tsmiExcludeUnset_Click(object sender, EventArgs e)
        {
            ExcludeUnsetDateForm eudf = new ExcludeUnsetDateForm();
            if (DialogResult.OK == eudf.ShowDialog())
            {
                _pd.Karte.ExcludeUnset = eudf.TargetDate;
            }
            else
            {
                // Zero ticks means no exclusion date is set, so there is nothing to offer
                // clearing.
                DateTime dt = _pd.Karte.ExcludeUnset;
                if (dt.Ticks > 0)
                {
                    // No is the default button, so pressing Enter keeps the date. Clearing stores
                    // DateTime.MinValue.
                    if (DialogResult.Yes == MessageBox.Show("未来院請求除外年月を解除しますか？", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        _pd.Karte.ExcludeUnset = DateTime.MinValue;
                }
            }
            // The display is refreshed on every path, including when nothing changed.
            ShowExcludeUnset();
        }

        private void _tsmiExternalProgramSettings_Click(object sender, EventArgs e)
        {
            ExternalSettingForm esf = new ExternalSettingForm();
            esf.ShowDialog();
        }

        /// <summary>
        /// Lists the prosthesis teeth under management as of Global.Today, and moves the view to
        /// the one chosen.
        /// </summary>
        private void _tsmiShowProsthesisManageTeeth_Click(object sender, EventArgs e)
        {
            // With an empty list, no dialog opens.
            System.Collections.Generic.List<ProsthesisManageTeeth> l = _pd.Karte.GetProsthesisManageTeethList(Global.Today);
            if (l.Count > 0)
            {
                ProsthesisManageTeethForm ptmf = new ProsthesisManageTeethForm(l);
                if (DialogResult.OK == ptmf.ShowDialog())
                {
                    ProsthesisManageTeeth ptm = ptmf.GetProsthesisManageTeeth();
                    if (ptm != null) _kv.MoveProsthesisManageTeeth(ptm);
                }
            }
        }

        /// <summary>
        /// After the user confirms, writes an anonymised and encrypted copy of the loaded patient
        /// to an ebk file.
        /// </summary>
        private void _tsmiSaveAsDebugData_Click(object sender, EventArgs e)
        {
            // The identifying fields are overwritten in the loaded patient itself.
            // ClearPatientData after the save, or after the save is cancelled, discards these
            // changes from the form, so the patient must be reopened to keep working on them.
            if (DialogResult.Yes == MessageBox.Show("送信用患者データを作成します。\r\n\r\n作成される患者データに氏名、ふりがなは「送信用　データ」と記録されます。また、全ての住所、電話番号、メールアドレス、主訴、備考等の個人情報は記録されません。\r\n\r\n更に送信用患者データは暗号化されますのでメールに添付して送信しても比較的安全です。\r\n\r\n処理を続けるには「はい」をクリックして下さい。", Global.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                // Every profile of the karte is changed, not just the current one. Name and
                // Phonetic get fixed text, and each other listed field is blanked.
                ProfileItem pi;
                foreach (Profile p in _pd.Karte.Profiles)
                {
                    pi = p.GetProfileItem("Name");
                    pi.Value = "送信用　データ";
                    p.SetProfileItem("Name", pi);
                    pi = p.GetProfileItem("Phonetic");
                    pi.Value = "そうしんよう　でーた";
                    p.SetProfileItem("Phonetic", pi);
                    pi = p.GetProfileItem("ZipCode");
                    pi.Value = "";
                    p.SetProfileItem("ZipCode", pi);
                    pi = p.GetProfileItem("Address");
                    pi.Value = "";
                    p.SetProfileItem("Address", pi);
                    pi = p.GetProfileItem("HomePhone");
                    pi.Value = "";
                    p.SetProfileItem("HomePhone", pi);
                    pi = p.GetProfileItem("Phone");
                    pi.Value = "";
                    p.SetProfileItem("Phone", pi);
                    pi = p.GetProfileItem("HomeEMail");
                    pi.Value = "";
                    p.SetProfileItem("HomeEMail", pi);
                    pi = p.GetProfileItem("Occupation");
                    pi.Value = "";
                    p.SetProfileItem("Occupation", pi);
                    pi = p.GetProfileItem("HolderName");
                    pi.Value = "";
                    p.SetProfileItem("HolderName", pi);
                    pi = p.GetProfileItem("OfficeAddress");
                    pi.Value = "";
                    p.SetProfileItem("OfficeAddress", pi);
                    pi = p.GetProfileItem("OfficePhone");
                    pi.Value = "";
                    p.SetProfileItem("OfficePhone", pi);
                    pi = p.GetProfileItem("OfficeName");
                    pi.Value = "";
                    p.SetProfileItem("OfficeName", pi);
                    pi = p.GetProfileItem("InsurerAddress");
                    pi.Value = "";
                    p.SetProfileItem("InsurerAddress", pi);
                    pi = p.GetProfileItem("InsurerPhone");
                    pi.Value = "";
                    p.SetProfileItem("InsurerPhone", pi);
                    pi = p.GetProfileItem("InsurerName");
                    pi.Value = "";
                    p.SetProfileItem("InsurerName", pi);
                    pi = p.GetProfileItem("Complaint");
                    pi.Value = "";
                    p.SetProfileItem("Complaint", pi);
                    pi = p.GetProfileItem("Notes1");
                    pi.Value = "";
                    p.SetProfileItem("Notes1", pi);
                    pi = p.GetProfileItem("MobilePhone");
                    pi.Value = "";
                    p.SetProfileItem("MobilePhone", pi);
                    pi = p.GetProfileItem("ContactPhone");
                    pi.Value = "";
                    p.SetProfileItem("ContactPhone", pi);
                }
                // The default file name is the patient code, in the user's Documents folder.
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "ebk";
                sfd.Filter = "ebk ファイル(*.ebk)|*.ebk|全てのファイル(*.*)|*.*";
                sfd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                sfd.Title = "送信用患者データに保存";
                sfd.FileName = _pd.Karte.PatientCodeNumber;
                if (DialogResult.OK == sfd.ShowDialog())
                {
                    Global.FireEvent();
                    this.Cursor = Cursors.WaitCursor;
                    // The read-only attribute is cleared first so that SaveAs can write the file.
                    _pd.ClearReadOnlyAttribute();
                    _pd.SaveAs(sfd.FileName, false);
                    // SaveAs writes plain text, which is then read back, encrypted whole, and
                    // written over the same file.
                    string str = File.ReadAllText(sfd.FileName);
                    str = Global.EncryptString(str);
                    File.WriteAllText(sfd.FileName, str);
                    ClearPatientData();
                    Global.FireEvent();
                    this.Cursor = Cursors.Default;
                    MessageBox.Show("「" + sfd.FileName + "」に送信用の患者データを作成しました。お使いのメールに添付して送信して下さい。", Global.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    // Without a save, the anonymising edits are aborted and the form is cleared.
                    _pd.Abort();
                    ClearPatientData();
                }
            }
        }

        /// <summary>
        /// Decrypts an ebk file made by _tsmiSaveAsDebugData_Click and writes the result as a
        /// patient XML file.
        /// </summary>
        private void _tsmiDecryptDebugFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.AddExtension = true;
            ofd.DefaultExt = "ebk";
            ofd.Filter = "EBK ファイル(*.ebk)|*.ebk|全てのファイル(*.*)|*.*";
            ofd.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            ofd.Multiselect = false;
            ofd.RestoreDirectory = true;
            ofd.Title = "EBK ファイルを開く";
            // The output dialog opens only after an input file is chosen, and it proposes the same
            // base name with an xml extension.
            if (DialogResult.OK == ofd.ShowDialog())
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.DefaultExt = "xml";
                sfd.Filter = "xml ファイル(*.xml)|*.xml|全てのファイル(*.*)|*.*";
                sfd.InitialDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Eagle.Files\\Patient");
                sfd.Title = "患者ファイルに保存";
                sfd.FileName = Path.GetFileNameWithoutExtension(ofd.FileName);
                if (DialogResult.OK == sfd.ShowDialog())
                {
                    // The whole file is decrypted in memory and written out. An existing target
                    // file is overwritten.
                    string str = File.ReadAllText(ofd.FileName);
                    str = Global.DecryptString(str);
                    File.WriteAllText(sfd.FileName, str);
                }
            }
        }

        /// <summary>
        /// Matches a whole string of one or more ASCII letters, digits or hyphens, and nothing
        /// else.
        /// </summary>
        static System.Text.RegularExpressions.Regex _regPatientCode = new System.Text.RegularExpressions.Regex("^[0-9a-zA-Z-]+$");
    }
}
