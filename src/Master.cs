/*
 * Builds and holds the treatment, disease, disease group, companion, comment, LaughingGasTable,
 * medicine and various-master tables, and exposes each through a property. Load first seeds the
 * user folder with default copies of the comment, most-recently-used group and various-master
 * files. It then loads the tables in a fixed order and stops at the first one that fails. The
 * comment and LaughingGasTable data are read and written here directly as XML, and their saves go
 * through a temporary file. Lookups by disease code are routed to the standard or the user disease
 * master by a code range.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace GarreRen.AllaRa
{
    public class Master
    {
        TreatmentMaster _tm;
        DiseaseMaster _dm;
        DiseaseMaster _dmu;
        DiseaseGroupMaster _dgm;
        DiseaseGroupMaster _dgmu;
        DiseaseGroupMaster _dgmmru;
        UnusedDiseaseMaster _udm;
        CommentMaster _cm;
        FollowCompanionMaster _cmFollow;
        ChangeCompanionMaster _cmChange;
        LaughingGasTable _lg;
        VariousMaster _vm;
        MedicineMaster _mm;
        /// <summary>
        /// Both companion masters receive the same _dm and _dgm objects that this class loads
        /// later, so their name lookups go through the standard disease master. UnusedDiseaseMaster
        /// is created here but is not loaded by Load.
        /// </summary>
        public Master()
        {
            _tm = new TreatmentMaster();
            _dm = new DiseaseMaster();
            _dmu = new DiseaseMaster();
            _dgm = new DiseaseGroupMaster();
            _dgmu = new DiseaseGroupMaster();
            _dgmmru = new DiseaseGroupMaster();
            _udm = new UnusedDiseaseMaster();
            _cmFollow = new FollowCompanionMaster(_dm, _dgm);
            _cmChange = new ChangeCompanionMaster(_dm, _dgm);
            _cm = new CommentMaster();
            _vm = new VariousMaster();
            _mm = new MedicineMaster();
            _lg = new LaughingGasTable();
        }
        public bool Load()
        {
            // ユーザーフォルダが存在しない場合は作成する
            if (!Directory.Exists(UserDefinedFolder.FolderName))
            {
                try
                {
                    Directory.CreateDirectory(UserDefinedFolder.FolderName);
                }
                catch
                {
                    // エラー処理は特にしない
                }
            }

            // 標準マスタからユーザーフォルダにコメントマスタをコピーする
            CopyFileNoException(
                Path.Combine(MasterFolder.MasterPath, "user\\comment.xml"),
                UserDefinedFolder.CommentMasterPathName);

            // 標準マスタからユーザーフォルダによく使う傷病名を定義するファイルをコピーする
            CopyFileNoException(
                Path.Combine(MasterFolder.MasterPath, "user\\diseasegroup.xml"),
                UserDefinedFolder.MostRecentUseDiseaseGroupPathName);

            // 標準マスタからユーザーフォルダに傷病名よりも優先して使用される定型句を定義するファイルをコピーする
            CopyFileNoException(
                Path.Combine(MasterFolder.MasterPath, "user\\variousmaster.xml"),
                UserDefinedFolder.VariousMasterPathName);

            // Each check returns false at the first failure and leaves every table after it
            // unloaded. The order decides where loading stops; for example, a failed treatment
            // master leaves the disease masters unloaded.
            if (!_tm.Load(MasterFolder.TreatmentMasterPathName))
            {
                return false;
            }
            if (!_dm.Load(MasterFolder.DiseaseMasterPathName))
            {
                return false;
            }
            if (!_dmu.Load(UserDefinedFolder.DiseaseMasterPathName))
            {
                return false;
            }
            if (!_dgm.Load(MasterFolder.DiseaseGroupPathName))
            {
                return false;
            }
            // The result of this load is ignored, so a failure here doesn't stop the remaining
            // loads.
            _dgmmru.Load(UserDefinedFolder.MostRecentUseDiseaseGroupPathName);
            if (!_dgmu.Load(UserDefinedFolder.DiseaseGroupPathName))
            {
                return false;
            }
            if (!_cmFollow.Load())
            {
                return false;
            }
            if (!_cmChange.Load())
            {
                return false;
            }
            if (!LoadLaughingGasTable())
            {
                return false;
            }
            if (!LoadCommentMaster())
            {
                return false;
            }
            if (!_mm.Load())
            {
                return false;
            }
            return _vm.Load();
        }


        /// <summary>
        /// Copies only when the destination doesn't exist yet, so an existing user file is not
        /// overwritten. A missing source or any copy error is silently ignored. A successful copy
        /// then has its read-only flag removed.
        /// </summary>
        public static void CopyFileNoException(string strSrc, string strDst)
        {
            if (!File.Exists(strDst))
            {
                try
                {
                    File.Copy(strSrc, strDst, false);
                    ReadOnlyFile(strDst);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Clears the ReadOnly attribute and keeps all other attributes, so a copy of a read-only
        /// shipped file can later be rewritten by the save methods.
        /// </summary>
        static void ReadOnlyFile(string strFileName)
        {
            FileAttributes fa = File.GetAttributes(strFileName);
            fa &= ~FileAttributes.ReadOnly;
            File.SetAttributes(strFileName, fa);
        }



        public DiseaseMaster Disease
        {
            get { return _dm; }
        }

        public DiseaseMaster UserDefinedDisease
        {
            get { return _dmu; }
        }
        public TreatmentMaster Treatment
        {
            get { return _tm; }
        }

        public DiseaseGroupMaster DiseaseGroup
        {
            get { return _dgm; }
        }

        public DiseaseGroupMaster UserDefinedDiseaseGroup
        {
            get { return _dgmu; }
        }

        public DiseaseGroupMaster MostRecentUseDiseaseGroup
        {
            get { return _dgmmru; }
        }

        public UnusedDiseaseMaster UnusedDisease
        {
            get { return _udm; }
        }

        public FollowCompanionMaster FollowCompanion
        {
            get { return _cmFollow; }
        }
        public ChangeCompanionMaster ChangeCompanion
        {
            get { return _cmChange; }
        }


        public CommentMaster Comment
        {
            get { return _cm; }
            set { _cm = value; }
        }

        public LaughingGasTable LaughingGas
        {
            get { return _lg; }
            set { _lg = value; }
        }

        public VariousMaster VariousMaster
        {
            get { return _vm; }
        }

        public MedicineMaster MedicineMaster
        {
            get { return _mm; }
        }

        /// <summary>
        /// Rewrites the user comment file. Empty pairs are first removed from the in-memory
        /// collection itself, not only from the file. An I/O or serialization error is reported in a
        /// message and leaves the previous file whole.
        /// </summary>
        public void SaveCommentMaster()
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // These extra types let the serializer write and read these classes when they
                    // appear inside CommentMaster.
                    Type[] types = { typeof(CommentItem), typeof(CommentPlaceHolder), typeof(AlternateActivityComment) };
                    XmlSerializer xs = new XmlSerializer(typeof(CommentMaster), types);
                    AlternateActivityCommentCollection cpc = new AlternateActivityCommentCollection();
                    // Empty pairs are gathered first and removed in a second loop, so CommentPairs
                    // isn't changed while it is being enumerated.
                    foreach (AlternateActivityComment pair in _cm.CommentPairs)
                    {
                        if (pair.IsEmpty)
                        {
                            cpc.Add(pair);
                        }
                    }
                    foreach (AlternateActivityComment remove in cpc)
                    {
                        _cm.CommentPairs.Remove(remove);
                    }
                    // The file is not touched until the complete XML has been built in memory.
                    xs.Serialize(ms, _cm);
                    WriteFileSafely(UserDefinedFolder.CommentMasterPathName, ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                Util.ShowErrorMessage("コメントマスターを保存できませんでした。" + ex.Message);
            }
        }
        /// <summary>
        /// A missing file or a zero-length file keeps the CommentMaster built in the constructor
        /// and returns true. Only an open or parse error returns false, and in that case _cm is
        /// also left unchanged.
        /// </summary>
        bool LoadCommentMaster()
        {
            if (File.Exists(UserDefinedFolder.CommentMasterPathName))
            {
                try
                {
                    using (FileStream fs = new FileStream(UserDefinedFolder.CommentMasterPathName, FileMode.Open, FileAccess.Read))
                    {
                        if (fs.Length > 0)
                        {
                            Type[] types = { typeof(CommentItem), typeof(CommentPlaceHolder), typeof(AlternateActivityComment) };
                            XmlSerializer xs = new XmlSerializer(typeof(CommentMaster), types);
                            _cm = (CommentMaster)xs.Deserialize(fs);
                        }
                    }
                    return true;
                }
                catch (Exception)
                {
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Follows the same rules as the comment load, except that a zero-length file is handed to
        /// Deserialize, which throws, so the method returns false.
        /// </summary>
        bool LoadLaughingGasTable()
        {
            if (File.Exists(UserDefinedFolder.LaughingGasTablePathName))
            {
                try
                {
                    using (FileStream fs = new FileStream(UserDefinedFolder.LaughingGasTablePathName, FileMode.Open, FileAccess.Read))
                    {
                        Type[] types = { typeof(CommentItem) };
                        XmlSerializer xs = new XmlSerializer(typeof(LaughingGasTable), types);
                        _lg = (LaughingGasTable)xs.Deserialize(fs);
                        fs.Close();
                        return true;
                    }

                }
                catch (Exception)
                {
                }
                return false;
            }
            return true;
        }

        public void SaveLaughingGasTable()
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    Type[] types = { typeof(CommentItem) };
                    XmlSerializer xs = new XmlSerializer(typeof(LaughingGasTable), types);
                    xs.Serialize(ms, _lg);
                    WriteFileSafely(UserDefinedFolder.LaughingGasTablePathName, ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                Util.ShowErrorMessage("笑気設定を保存できませんでした。" + ex.Message);
            }
        }

        /// <summary>
        /// Writes the data to a sibling .tmp file and then swaps it in, using File.Replace when the
        /// target exists and File.Move when it doesn't. The target file is therefore never opened
        /// for writing directly. A later call overwrites any .tmp file left by an earlier failure.
        /// </summary>
        private static void WriteFileSafely(string strPath, byte[] data)
        {
            string strTmp = strPath + ".tmp";
            File.WriteAllBytes(strTmp, data);
            if (File.Exists(strPath))
            {
                File.Replace(strTmp, strPath, null);
            }
            else
            {
                File.Move(strTmp, strPath);
            }
        }

        /// <summary>
        /// User groups win outright. When the user group master has any entries, only those are
        /// returned; the standard groups are used only when the user list is empty.
        /// </summary>
        public ArrayList GetDiseaseGroupList()
        {
            ArrayList al = _dgmu.GetList();
            if (al.Count > 0)
            {
                return al;
            }
            return _dgm.GetList();
        }

        /// <summary>
        /// Applies the same fallback to the str-filtered lists. An empty filtered user list falls
        /// through to the filtered standard list, even if unfiltered user groups exist.
        /// </summary>
        public ArrayList GetDiseaseGroupList(string str)
        {
            ArrayList al = _dgmu.GetList(str);
            if (al.Count > 0)
            {
                return al;
            }
            return _dgm.GetList(str);
        }

        /// <summary>
        /// This lookup and the item, base-name and series lookups below all pick the master by code
        /// range first, so a code of 2001 or above is only searched in the user master.
        /// </summary>
        public string GetDiseaseName(int iCodeNumber, MasterName mn)
        {
            return GetDiseaseMaster(iCodeNumber).GetName(iCodeNumber, mn);
        }

        /// <summary>
        /// Builds at most one group, using the fixed name that the string overload matches, and
        /// lists every code from MasterBase.Master's user disease master. With no user diseases,
        /// the result is an empty list.
        /// </summary>
        public System.Collections.Generic.List<DiseaseGroup> GetUserDefinedDiseaseGroup()
        {
            System.Collections.Generic.List<DiseaseGroup> dgl = new System.Collections.Generic.List<DiseaseGroup>();
            System.Collections.ArrayList al = MasterBase.Master.UserDefinedDisease.GetList();
            if (al.Count > 0)
            {
                DiseaseGroup dg = new DiseaseGroup();
                dg.Name = "ユーザー定義傷病名";
                foreach (DiseaseItem di in al)
                {
                    dg.List.Add(di.CodeNumber);
                }
                dgl.Add(dg);
            }
            return dgl;
        }

        public DiseaseItem GetDiseaseItem(int iCodeNumber)
        {
            return GetDiseaseMaster(iCodeNumber).GetDiseaseItem(iCodeNumber);
        }

        public string GetBaseName(int iCodeNumber)
        {
            return GetDiseaseMaster(iCodeNumber).GetBaseName(iCodeNumber);
        }

        public bool GetSeries(int iCodeNumber)
        {
            return GetDiseaseMaster(iCodeNumber).GetSeries(iCodeNumber);
        }


        /// <summary>
        /// Only the exact fixed group name yields the user-defined group. Any other name, including
        /// null, yields an empty list.
        /// </summary>
        public System.Collections.Generic.List<DiseaseGroup> GetUserDefinedDiseaseGroup(string strGroupName)
        {
            if (strGroupName == "ユーザー定義傷病名")
            {
                return GetUserDefinedDiseaseGroup();
            }
            // ユーザー定義以外の定義の場合は空のDiseaseGroupを返す
            return new System.Collections.Generic.List<DiseaseGroup>();
        }

        /// <summary>
        /// 引数で指定されたコードから傷病名マスターを識別して、返す
        /// </summary>
        /// <param name="iCodeNumber">傷病名コード</param>
        /// <returns>傷病名マスター</returns>
        private DiseaseMaster GetDiseaseMaster(int iCodeNumber)
        {
            // 標準搭載の傷病名マスターの場合
            if (iCodeNumber < 2001)
            {
                // The split is a plain comparison: 2000, and any zero or negative code, land here,
                // while 2001 and above go to the user master.
                return _dm;
            }
            // IDコードの場合
            else
            {
                return _dmu;
            }
        }
    }
}
