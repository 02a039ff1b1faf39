/*
 * Keeps companion tables that map a source entry to a list of destination entries, each a string
 * that GlobalMethod.ParseDiseaseCompanionItem turns into code numbers. CompanionItemMaster holds
 * the items in one list and finds them either by exact source text or by any code parsed from the
 * source. It reads and writes the whole list as XML at the path given to its constructor.
 * FollowCompanionMaster and ChangeCompanionMaster only fix that path, and the follow variant also
 * fills a drop-down with the names of a code's destinations. DiseaseGroup is a separate named list
 * of code numbers.
 */
using System;
using System.Text.RegularExpressions;

namespace GarreRen.AllaRa
{
    [Serializable()]
    public class CompanionItem
    {
        string _strSource = "";

        
        System.Collections.ArrayList _al = new System.Collections.ArrayList();
        public CompanionItem() { }
        /// <summary>
        /// Copies the source text and the destination strings into this item's own list, so editing
        /// the copy's list leaves the source item's list unchanged.
        /// </summary>
        public CompanionItem(CompanionItem source)
        {
            _strSource= source.Source;
            _al.AddRange(source.DestinationList);
        }

        public string Source
        {
            get { return _strSource; }
            set { _strSource = value; }
        }
        public System.Collections.ArrayList DestinationList
        {
            get { return _al; }
        }

        public override string ToString()
        {
            return _strSource;
        }
    }

    public class CompanionItemMaster
    {
        protected DiseaseMaster _dm;
        protected DiseaseGroupMaster _dgm;
        string _strFullPathName;
        /// <summary>
        /// Holds the items in insertion or file order. Load assigns a new list to this field and
        /// GetList hands out the current one, so a list obtained before a successful Load is not
        /// the one used afterwards.
        /// </summary>
        System.Collections.ArrayList _al = new System.Collections.ArrayList();
        Regex _reg = new Regex("[0-9]+$");

        public CompanionItemMaster(DiseaseMaster dm, DiseaseGroupMaster dgm, string strFullPathName)
        {
            _strFullPathName = strFullPathName;
            _dm = dm;
            _dgm = dgm;
        }

        /// <summary>
        /// Returns the first item, in list order, whose Source equals strSource exactly (ordinal,
        /// case-sensitive comparison), or null when none matches.
        /// </summary>
        public CompanionItem GetCompanionItem(string strSource)
        {
            foreach (CompanionItem ci in _al)
            {
                if (ci.Source == strSource)
                {
                    return ci;
                }
            }
            return null;
        }

        /// <summary>
        /// Parses each item's Source into codes and returns the first item whose codes include
        /// iCodeNumber. A source entry that yields several codes therefore answers for each of
        /// them. Returns null when no item matches.
        /// </summary>
        public CompanionItem GetCompanionItem(int iCodeNumber)
        {
            foreach (CompanionItem ci in _al)
            {
                int[] items = GlobalMethod.ParseDiseaseCompanionItem(ci.Source);
                foreach(int i in items)
                {
                    if (i == iCodeNumber)
                    {
                        return ci;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True only when iPrimary finds an item by code and one of that item's destination strings
        /// parses to a list containing iSlave. An unknown primary gives false without looking at
        /// any destinations.
        /// </summary>
        public bool IsCompanionItem(int iPrimary, int iSlave)
        {
            CompanionItem ci = GetCompanionItem(iPrimary);
            if (ci != null)
            {
                foreach (string s in ci.DestinationList)
                {
                    int[] iArray = GlobalMethod.ParseDiseaseCompanionItem(s);
                    foreach(int i in iArray)
                    {
                        if (i == iSlave)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public bool Contain(CompanionItem ci)
        {
            return (GetCompanionItem(ci.Source) != null);
        }

        public bool Contain(string strSource)
        {
            return (GetCompanionItem(strSource) != null);
        }

        public bool Contain(int iCodeNumber)
        {
            return (GetCompanionItem(iCodeNumber) != null);
        }

        /// <summary>
        /// Skips the item when one with the same Source text is already held. Destinations are
        /// neither compared nor merged.
        /// </summary>
        public void Add(CompanionItem ci)
        {
            if (!Contain(ci))
            {
                _al.Add(ci);
            }
        }

        public void Remove(CompanionItem ci)
        {
            _al.Remove(ci);
        }

        public void RemoveAt(int index)
        {
            _al.RemoveAt(index);
        }

        public System.Collections.ArrayList GetList()
        {
            return _al;
        }

        /// <summary>
        /// Empties the held list and copies al's elements into it, so a list obtained earlier from
        /// GetList sees the new contents.
        /// </summary>
        public void SetList(System.Collections.ArrayList al)
        {
            _al.Clear();
            _al.AddRange(al);
        }

        /// <summary>
        /// A missing file counts as success and keeps the current list. A file that can't be opened
        /// or parsed returns false and also keeps the current list, because _al is assigned only
        /// after Deserialize succeeds.
        /// </summary>
        public bool Load()
        {
            if (System.IO.File.Exists(_strFullPathName))
            {
                try
                {
                    using (System.IO.Stream st = System.IO.File.OpenRead(_strFullPathName))
                    {
                        System.Type[] Types = { typeof(CompanionItem) };
                        // CompanionItem is passed as an extra type so the serializer can write and
                        // read CompanionItem elements inside the untyped ArrayList.
                        System.Xml.Serialization.XmlSerializer xs =
                            new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.ArrayList), Types);
                        _al = (System.Collections.ArrayList)xs.Deserialize(st);
                        st.Close();
                        return true;
                    }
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

        public void Save()
        {
            try
            {
                // FileMode.Create creates the file or truncates an existing one. Any error is
                // shown to the user in a message and is not passed to the caller.
                using (System.IO.Stream st = System.IO.File.Open(_strFullPathName, System.IO.FileMode.Create))
                {
                    System.Type[] Types = { typeof(CompanionItem) };
                    System.Xml.Serialization.XmlSerializer xs =
                        new System.Xml.Serialization.XmlSerializer(typeof(System.Collections.ArrayList), Types);
                    xs.Serialize(st, _al);
                    st.Close();
                }
            }
            catch (Exception ex)
            {
                Util.ShowErrorMessage("コンパニオンを保存できませんでした。" + ex.Message);
            }
        }
    }


    public class FollowCompanionMaster : CompanionItemMaster
    {
        public FollowCompanionMaster(DiseaseMaster dm, DiseaseGroupMaster dgm)
            : base(dm, dgm, MasterFolder.FollowCompanionPathName)
        {
        }

        /// <summary>
        /// 引数のパラメータで指定された数値に応じてコンポーネントの子要素を更新する
        /// </summary>
        /// <param name="tsdd">親要素</param>
        /// <param name="iDiseaseCodeNumber">傷病名コード</param>
        /// <param name="eh">イベントハンドラ</param>
        public void SetComboBox(System.Windows.Forms.ToolStripDropDownButton tsdd, int iDiseaseCodeNumber, EventHandler eh)
        {
            // 数値が正の場合
            if (iDiseaseCodeNumber > 0)
            {
                // コンパニオンマスターを取得する
                CompanionItem ci = GetCompanionItem(iDiseaseCodeNumber);
                // 子要素をクリアする
                tsdd.DropDownItems.Clear();
                // コンパニオンマスターが空でない場合
                if (ci != null)
                {
                    // A destination string may yield several codes, and each code becomes one menu
                    // item. The item's text and the DiseaseUnit in its Tag both use the name _dm
                    // gives for the Karte master name.
                    foreach (string s in ci.DestinationList)
                    {
                        int[] iArray = GlobalMethod.ParseDiseaseCompanionItem(s);
                        foreach (int i in iArray)
                        {
                            System.Windows.Forms.ToolStripMenuItem tsmi = new System.Windows.Forms.ToolStripMenuItem(_dm.GetName(i, MasterName.Karte));
                            // Each menu item gets its own delegate wrapping eh, so the handler
                            // receives the clicked ToolStripMenuItem as sender and can read the
                            // code from its Tag.
                            tsmi.Click += new EventHandler(eh);

                            tsmi.Tag = (object)new DiseaseUnit(i, _dm.GetName(i, MasterName.Karte));
                            tsdd.DropDownItems.Add(tsmi);
                        }
                    }

                    // コンパニオンマスターに含まれている数が0よりも大きい場合プロパティをtrueにする
                    tsdd.Enabled = (tsdd.DropDownItems.Count > 0);
                    return;
                }
            }
            // This is reached in two cases. A non-positive code leaves the old drop-down items in
            // place, while a positive code with no companion item has already had its items
            // cleared.
            tsdd.Enabled = false;
        }
    }
    public class ChangeCompanionMaster : CompanionItemMaster
    {
        public ChangeCompanionMaster(DiseaseMaster dm, DiseaseGroupMaster dgm)
            : base(dm, dgm, MasterFolder.ChangeCompanionPathName)
        {
        }
    }


    [Serializable()]
    public class DiseaseGroup
    {
        bool _bUserDefined;
        string _strName = "";
        System.Collections.ArrayList _al = new System.Collections.ArrayList();
        public DiseaseGroup() { }
        public DiseaseGroup(DiseaseGroup source)
        {
            _strName = source.Name;
            _bUserDefined = source.UserDefined;
            _al.AddRange(source.List);
        }
        public bool UserDefined
        {
            get { return _bUserDefined; }
            set { _bUserDefined = value; }
        }
        public string Name
        {
            get { return _strName; }
            set { _strName = value; }
        }
        public System.Collections.ArrayList List
        {
            get { return _al; }
        }

        public override string ToString()
        {
            return _strName;
        }

        /// <summary>
        /// Unboxes each list element as int, so the list must hold only boxed int values; any other
        /// element type throws InvalidCastException.
        /// </summary>
        public bool Contain(int iCodeNumber)         
        {
            foreach (int i in _al)
            {
                if (iCodeNumber == i)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
