/*
 * Keeps a tree of canned comment entries, a list of placeholder definitions with their choice
 * strings, and a table of alternate IDs keyed by activity and description name. CommentMaster owns
 * an unnamed root CommentItem whose Child list holds the top level. Its lookups walk that tree
 * depth first from the top level down, so the root itself is never matched. CommentPlaceHolder
 * keeps its choices as an ArrayList of strings that GetLines and SetLines convert to and from
 * arrays. The pair table is a CollectionBase of value-type entries in which an Alternate of 0
 * stands for "not found".
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// One node of the comment tree; ID is the key used by the lookups in CommentMaster and by
    /// RemoveChild, and Text is what gets listed as a candidate.
    /// </summary>
    [Serializable]
    public class CommentItem
    {
        public int ID;
        public string Text = "";
        public CommentType Type = CommentType.Text;

        /// <summary>
        /// Holds CommentItem instances only; every walker casts each element to CommentItem in its
        /// foreach, so any other element type throws InvalidCastException there.
        /// </summary>
        private ArrayList _alChild = new ArrayList();

        public CommentItem()
        {
        }

        /// <summary>
        /// Shallow copy: the new node gets its own child list, but that list holds the same child
        /// objects as the source, so editing a grandchild through the copy also changes the source
        /// tree.
        /// </summary>
        public CommentItem(CommentItem source)
        {
            Text = source.Text;
            Type = source.Type;
            ID = source.ID;
            _alChild.AddRange(source.Child);
        }

        public ArrayList Child
        {
            get { return _alChild; }
        }

        /// <summary>
        /// Works only on the list passed in and never reads this instance. At each level it removes
        /// the first item whose ID matches and returns straight away, which keeps the foreach
        /// enumerator from being used after the list has changed.
        /// </summary>
        public void RemoveChild(int id, ArrayList al)
        {
            foreach (CommentItem ci in al)
            {
                if (ci.ID == id)
                {
                    al.Remove(ci);
                    return;
                }
                // A removal inside this recursive call returns only from that call, so the loop
                // here goes on; a later sibling's subtree can also lose a node with the same ID.
                RemoveChild(id, ci.Child);
            }
        }

        /// <summary>
        /// Looks only at direct children, not deeper ones, and returns the first whose Text is
        /// exactly equal to str (case-sensitive), or null.
        /// </summary>
        public CommentItem GetChildCommentItem(string str)
        {
            foreach (CommentItem ci in _alChild)
            {
                if (ci.Text == str)
                    return ci;
            }
            return null;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// One placeholder definition: Name is what ToString shows, and Items holds the choice strings.
    /// </summary>
    [Serializable]
    public class CommentPlaceHolder
    {
        public bool AllowEdit = false;
        public ArrayList Items
        {
            get { return _alItems; }
        }

        /// <summary>
        /// Must hold strings only; GetLongestItemWidth and GetLines cast each element to string.
        /// </summary>
        private ArrayList _alItems = new ArrayList();
        public string Name = "";
        public string PlaceHolder = "";
        public string Default = "";

        /// <summary>
        /// The item strings are added to a new list, so clearing or refilling this copy through
        /// SetLines leaves the source's list unchanged.
        /// </summary>
        public CommentPlaceHolder(CommentPlaceHolder source)
        {
            Name = source.Name;
            PlaceHolder = source.PlaceHolder;
            Default = source.Default;
            AllowEdit = source.AllowEdit;

            _alItems.AddRange(source.Items);
        }

        public CommentPlaceHolder()
        {
        }

        /// <summary>
        /// Measures each item with the given font, rounds each width up, and keeps the largest; for
        /// example, widths 40.2 and 55.0 become 41 and 55, giving 55. An empty list gives 0.
        /// </summary>
        public int GetLongestItemWidth(Graphics g, Font font)
        {
            int iWidth = 0;
            foreach (string str in _alItems)
            {
                SizeF size = g.MeasureString(str, font);
                iWidth = Math.Max(iWidth, (int)Math.Ceiling(size.Width));
            }
            return iWidth;
        }

        /// <summary>
        /// Returns the items in list order as a new array; an empty list gives an empty array.
        /// </summary>
        public string[] GetLines()
        {
            string[] buffer = new string[_alItems.Count];
            int i = 0;
            foreach (string str in _alItems)
                buffer[i++] = str;
            return buffer;
        }

        /// <summary>
        /// Replaces all items with the array's strings in order; a null array throws before
        /// anything is added, but only after the old items are cleared.
        /// </summary>
        public void SetLines(string[] strs)
        {
            _alItems.Clear();
            for (int i = 0; i < strs.Length; i++)
            {
                _alItems.Add(strs[i]);
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    // CommentMaster の構造
    // |
    // ↓
    // CommentItem(top)
    //                    ↓
    //                   Child(CommentItem)
    //                                    ↓
    //                                   Child(CommentItem)
    //                                                    ↓
    //                                                   Child(CommentItem)
    //                                                                    ↓
    //                                                                   Child(CommentItem)

    [Serializable]
    public class CommentMaster
    {
        private AlternateActivityCommentCollection _aacs = new AlternateActivityCommentCollection();
        /// <summary>
        /// Root node; only its Child list is searched, so its own ID and Text never take part in a
        /// lookup.
        /// </summary>
        private CommentItem _ci = new CommentItem();
        private ArrayList _cph = new ArrayList();

        public CommentMaster()
        {
        }

        /// <summary>
        /// Copies the comment tree through the shallow CommentItem copy and adds the same
        /// placeholder objects to a new list. CommentPairs is not copied and starts as a new, empty
        /// collection.
        /// </summary>
        public CommentMaster(CommentMaster source)
        {
            _ci = new CommentItem(source.Comments);
            _cph.AddRange(source.PlaceHolders);
        }

        public AlternateActivityCommentCollection CommentPairs
        {
            get { return _aacs; }
            set { _aacs = value; }
        }

        public CommentItem Comments
        {
            get { return _ci; }
            set { _ci = value; }
        }

        /// <summary>
        /// Casts the entry at index; an index outside the list throws ArgumentOutOfRangeException.
        /// </summary>
        public CommentPlaceHolder GetPlaceHolder(int index)
        {
            return (CommentPlaceHolder)_cph[index];
        }

        public ArrayList PlaceHolders
        {
            get { return _cph; }
            set { _cph = value; }
        }

        public CommentItem GetCommentItem(int id)
        {
            return GetCommentItem(_ci.Child, id);
        }

        public CommentItem GetCommentItem(string str)
        {
            return GetCommentItem(_ci.Child, str);
        }

        public ArrayList GetCandidateList(int id)
        {
            return GetCandidateList(_ci.Child, id);
        }

        /// <summary>
        /// Preorder depth-first search: each item is tested before its children, and the first
        /// match in that order wins. Returns null when no item matches.
        /// </summary>
        private CommentItem GetCommentItem(ArrayList al, int id)
        {
            foreach (CommentItem ci in al)
            {
                if (ci.ID == id)
                {
                    return ci;
                }
                CommentItem temp = GetCommentItem(ci.Child, id);
                if (temp != null)
                {
                    return temp;
                }
            }
            return null;
        }

        /// <summary>
        /// Same walk as the ID search, but matches on exact Text equality.
        /// </summary>
        private CommentItem GetCommentItem(ArrayList al, string str)
        {
            foreach (CommentItem ci in al)
            {
                if (ci.Text == str)
                {
                    return ci;
                }
                CommentItem temp = GetCommentItem(ci.Child, str);
                if (temp != null)
                {
                    return temp;
                }
            }
            return null;
        }

        // 入っているCommentItemから、指定されたIDに対す候補を表示要のArrayListにして返す。
        private ArrayList GetCandidateList(ArrayList al, int id)
        {
            // Returns null only when no item has the ID; a found item with no Text candidates
            // gives an empty list. For example, a Text item with children Text "A", another type
            // "B" and Text "C" yields "A" and "C".
            foreach (CommentItem ci in al)
            {
                if (ci.ID == id)
                {
                    ArrayList list = new ArrayList();
                    if (ci.Type == CommentType.Text)
                    {
                        // 子を引き渡す
                        foreach (CommentItem item in ci.Child)
                        {
                            if (item.Type == CommentType.Text)
                                list.Add(item.Text);
                        }
                        return list;

                    }
                    // 兄弟を引き渡す
                    foreach (CommentItem item in al)
                    {
                        if (item.Type == CommentType.Text)
                            list.Add(item.Text);
                    }
                    return list;

                }
                ArrayList alTemp = GetCandidateList(ci.Child, id);
                if (alTemp != null)
                {
                    return alTemp;
                }
            }
            return null;
        }

    }

    /// <summary>
    /// Value type, so a default instance has Alternate 0 and counts as empty; the collection
    /// returns such an instance to signal a miss.
    /// </summary>
    [Serializable]
    public struct AlternateActivityComment
    {
        private string _strActivityName;
        private string _strCureDescriptionName;
        private int _iAlt;

        public string ActivityName
        {
            get { return _strActivityName; }
            set { _strActivityName = value; }
        }

        public string CureDescriptionName
        {
            get { return _strCureDescriptionName; }
            set { _strCureDescriptionName = value; }
        }

        public int Alternate
        {
            get { return _iAlt; }
            set { _iAlt = value; }
        }

        public AlternateActivityComment(string strActivityName, string strCureDescriptionName, int iAlt)
        {
            _strActivityName = strActivityName;
            _strCureDescriptionName = strCureDescriptionName;
            _iAlt = iAlt;
        }

        /// <summary>
        /// An entry that was stored with Alternate 0 cannot be told apart from a missing one.
        /// </summary>
        public bool IsEmpty
        {
            get { return _iAlt == 0; }
        }


    }

    /// <summary>
    /// Stores boxed AlternateActivityComment values. The typed indexer is read-only.
    /// </summary>
    [Serializable]
    public class AlternateActivityCommentCollection : CollectionBase
    {
        public AlternateActivityComment this[int index]
        {
            get { return (AlternateActivityComment)(List[index]); }
        }

        public void Add(AlternateActivityComment aac)
        {
            List.Add(aac);
        }

        /// <summary>
        /// Replaces the entry with the same activity and description names, or appends one if there
        /// is none. An existing entry whose Alternate is 0 reads as empty and is not removed first.
        /// </summary>
        public void AddAlternateActivityComment(AlternateActivityComment aac)
        {
            AlternateActivityComment aac2 = GetAlternateActivityComment(aac.ActivityName, aac.CureDescriptionName);
            if (!aac2.IsEmpty)
                Remove(aac2);
            Add(aac);
        }

        /// <summary>
        /// List.Remove matches by struct value equality over all three fields and removes only the
        /// first equal entry.
        /// </summary>
        public void Remove(AlternateActivityComment aac)
        {
            List.Remove(aac);
        }

        public int GetAlternateID(string strActivityName, string strCureDescriptionName)
        {
            AlternateActivityComment aac = GetAlternateActivityComment(strActivityName, strCureDescriptionName);
            if (aac.IsEmpty)
            {
                return 0;
            }
            return aac.Alternate;
        }

        /// <summary>
        /// Both names must be exactly equal. The first match in list order wins.
        /// </summary>
        public AlternateActivityComment GetAlternateActivityComment(string strActivityName, string strCureDescriptionName)
        {
            foreach (AlternateActivityComment aac in this)
            {
                if (aac.CureDescriptionName == strCureDescriptionName)
                {
                    if (aac.ActivityName == strActivityName)
                    {
                        return aac;
                    }
                }
            }
            return default(AlternateActivityComment);
        }
    }
}
