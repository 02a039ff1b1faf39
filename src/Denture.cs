/*
 * Models sets of tooth positions and the operations that group, compare and filter them. ToothSet
 * extends a tooth site with an activity name and a diagnosis unit. ToothCollection is an ArrayList
 * of ToothSite entries identified by jaw part and tooth type. Its Add overloads drop null and
 * duplicate positions and re-sort by Index, so collections built through Add come back ordered.
 * Lookups such as Find, Contain and Select are linear scans that match on position. The grouping
 * methods build on each other: ScanDenture splits by jaw, SplitUnit splits into contiguous runs,
 * and SplitHook regroups those runs by denture tooth type.
 */
using System; 
using System.Collections.Generic; 
using System.Text;
using System.Collections;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// A tooth site that also carries an activity name and a diagnosis unit. The constructors that
    /// take a DiagnosisUnit or another ToothSet fill both values. The other constructors leave
    /// ActivityName empty and the diagnosis unset.
    /// </summary>
    [Serializable]
    public class ToothSet : ToothSite
    {
        DiagnosisUnit _du;
        /// <summary>
        /// Read-only; the diagnosis can only be assigned through the constructors.
        /// </summary>
        public DiagnosisUnit Diagnosis
        {
            get
            {
                return _du;
            }
        }

        public string ActivityName = "";
        /// <summary>
        /// du must not be null, because its ActivityName is read before anything else.
        /// </summary>
        public ToothSet(ToothSite source, DiagnosisUnit du)
            : base(source)
        {
            ActivityName = du.ActivityName;
            _du = du;
        }

        public ToothSet(ToothSite source)
            : base(source)
        {
        }

        /// <summary>
        /// Copies the base site data and also the activity name and diagnosis of the source.
        /// </summary>
        public ToothSet(ToothSet source)
            : base(source)
        {
            ActivityName = source.ActivityName;
            _du = source.Diagnosis;
        }

        public ToothSet(JawParts jp, ToothTypes tt)
            : base(jp, tt)
        {
        }

        public ToothSet()
        {
        }
    }

    /// <summary>
    /// An ArrayList of ToothSite entries where a jaw part and tooth type pair identifies a tooth.
    /// The typed Add overloads keep entries unique by that pair and sorted by Index. Set, the copy
    /// constructor and base.Add bypass those rules.
    /// </summary>
    [Serializable]
    public class ToothCollection : ArrayList
    {
        /// <summary>
        /// Casts the stored object back to ToothSite, so an element of another type throws
        /// InvalidCastException here.
        /// </summary>
        public ToothSite this[int index]
        {
            get
            {
                return (ToothSite)base[index];
            }
        }

        /// <summary>
        /// This single comparer instance is reused by every sort in the collection.
        /// </summary>
        ToothSiteComparer _comp = new ToothSiteComparer();

        public ToothCollection()
        {
        }

        /// <summary>
        /// Orders the entries in place by ascending Index through _comp.
        /// </summary>
        public void Sort()
        {
            Sort(_comp);
        }

        [Serializable]
        class ToothSiteComparer : IComparer
        {
            /// <summary>
            /// Returns the Index difference, so a site with Index 3 against one with Index 7 gives
            /// -4 and sorts first.
            /// </summary>
            public int Compare(object x, object y)
            {
                ToothSite ts = (ToothSite)x;
                ToothSite ts2 = (ToothSite)y;

                return ts.Index - ts2.Index;
            }
        }

        /// <summary>
        /// Copies each source entry into a new ToothSite, using base.Add so that the source order
        /// is kept without a duplicate check. A null source gives an empty collection.
        /// </summary>
        public ToothCollection(ToothCollection teeth)
        {
            if (teeth != null)
            {
                foreach (ToothSite ts0 in teeth)
                {
                    base.Add(new ToothSite(ts0));
                }
            }
        }

        /// <summary>
        /// Matches by jaw part and tooth type only, so the returned entry may differ from ts in
        /// condition or surfaces.
        /// </summary>
        public ToothSite Find(ToothSite ts)
        {
            return Find(ts.JawPart, ts.ToothType);
        }

        /// <summary>
        /// Returns the first entry with this position, or null when none matches.
        /// </summary>
        public ToothSite Find(JawParts jp, ToothTypes tt)
        {
            foreach (ToothSite ts in this)
            {
                if (ts.JawPart == jp && ts.ToothType == tt)
                {
                    return ts;
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as Find(JawParts, ToothTypes), but it compares the JawPartIndex and
        /// ToothTypeIndex values of each entry.
        /// </summary>
        public ToothSite Find(int ijp, int itt)
        {
            foreach (ToothSite ts in this)
            {
                if (ts.JawPartIndex == ijp && ts.ToothTypeIndex == itt)
                {
                    return ts;
                }
            }

            return null;
        }

        /// <summary>
        /// Replaces the contents with the same object references, in the argument's order. AddRange
        /// skips the null and duplicate filtering and the sorting that Add applies.
        /// </summary>
        public void Set(ToothCollection teeth)
        {
            this.Clear();
            this.AddRange(teeth);
        }

        /// <summary>
        /// Each element goes through Add(ToothSite), so null and already-present positions are
        /// skipped.
        /// </summary>
        public void Add(ToothCollection teeth)
        {
            foreach (ToothSite ts in teeth)
            {
                this.Add(ts);
            }
            Sort(_comp);
        }

        /// <summary>
        /// Adds only non-null sites whose position is not already present, then re-sorts so the
        /// collection stays ordered by Index.
        /// </summary>
        public void Add(ToothSite ts)
        {
            if (ts != null && !this.Contain(ts))
            {
                base.Add(ts);
                Sort(_comp);
            }
        }

        /// <summary>
        /// Adds every site from teeth whose position is missing here; the stored objects are the
        /// same references as in teeth.
        /// </summary>
        public void Merge(ToothCollection teeth)
        {
            foreach (ToothSite ts in teeth)
            {
                if (!this.Contain(ts))
                {
                    this.Add(ts);
                }
            }
            Sort(_comp);
        }

        /// <summary>
        /// For each hemisected tooth in teeth, the matching entry here takes its condition. Each
        /// such position must exist in this collection, because the Find result is used without a
        /// null check.
        /// </summary>
        public void MergeHemisection(ToothCollection teeth)
        {
            foreach (ToothSite ts in teeth)
            {
                if (ts.Condition == ToothCondition.Hemisection)
                {
                    ToothSite tgt = Find(ts);
                    tgt.Condition = ts.Condition;
                }
            }
        }

        /// <summary>
        /// True only when the collection has at least one T1 or T2 tooth and at least one tooth of
        /// another type. An empty collection gives false.
        /// </summary>
        public bool ContainMixedHookTooth()
        {
            bool bHook = false;
            bool bOther = false;
            foreach (ToothSite ts in this)
            {
                if (ts.ToothType == ToothTypes.T1
                    || ts.ToothType == ToothTypes.T2)
                {
                    bHook = true;
                }
                else
                {
                    bOther = true;
                }
            }

            return bHook ? bOther : false;
        }

        /// <summary>
        /// True as soon as any T1 or T2 tooth is found.
        /// </summary>
        public bool ContainForeTooth()
        {
            foreach (ToothSite ts in this)
            {
                if (ts.ToothType == ToothTypes.T1
                    || ts.ToothType == ToothTypes.T2)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Regroups the runs from SplitUnit by denture tooth type. Entries whose type is None are
        /// ignored. A wing-type tooth first flushes any pending group and then forms a group of its
        /// own. Double-wing teeth are collected in pairs. The pending group carries over across run
        /// boundaries. For example, the sequence double-wing a, wing b, double-wing c, double-wing
        /// d gives [a], [b], [c, d].
        /// </summary>
        public ArrayList SplitHook()
        {
            ArrayList alTotal = SplitUnit(GetJawUnit());
            ArrayList alSplit = new ArrayList();
            ToothCollection tgs = new ToothCollection();

            foreach (ToothCollection tg in alTotal)
            {
                // The loop casts each element to DentureTooth, so every element in the runs must
                // be of that type.
                foreach (DentureTooth dt in tg)
                {
                    if (dt.DentureToothType != DentureToothType.None)
                    {
                        if (dt.IsWingType())
                        {
                            if (tgs.Count > 0)
                            {
                                alSplit.Add(tgs);
                                tgs = new ToothCollection();
                            }
                            tgs.Add(dt);
                            alSplit.Add(tgs);
                            tgs = new ToothCollection();
                        }
                        else if (dt.IsDoubleWingType())
                        {
                            tgs.Add(dt);
                        }

                        // A pending group is emitted as soon as it holds two teeth; after a wing
                        // tooth it is already empty, so this check does nothing then.
                        if (tgs.Count > 1)
                        {
                            alSplit.Add(tgs);
                            tgs = new ToothCollection();
                        }
                    }
                }
            }

            // Emits a final unpaired double-wing tooth as a group of one.
            if (tgs.Count > 0)
            {
                alSplit.Add(tgs);
            }

            return alSplit;
        }

        public ArrayList SplitUnit()
        {
            return SplitUnit(GetJawUnit());
        }

        /// <summary>
        /// Splits the teeth of the given jaw unit into runs of adjacent positions. A missing
        /// position ends the current run. A run is only forced to close after the quadrants at
        /// index 1 and 3, so a run can continue across the midline but never from one jaw into the
        /// other. For example, TopLeft T2 and T1 with TopRight T1 and T2 give one run of four. None
        /// gives an empty list.
        /// </summary>
        public ArrayList SplitUnit(JawUnit ju)
        {
            // Descending order is used for the quadrants at index 0 and 2. Each walk on that side
            // therefore ends at T1, and the next quadrant, walked in ascending order, starts at
            // T1.
            ToothTypes[] TopTTS = { ToothTypes.T8
                    , ToothTypes.T7
                    , ToothTypes.T6
                    , ToothTypes.T5
                    , ToothTypes.T4
                    , ToothTypes.T3
                    , ToothTypes.T2
                    , ToothTypes.T1 };

            ToothTypes[] BottomTTS = { ToothTypes.T1
                    , ToothTypes.T2
                    , ToothTypes.T3
                    , ToothTypes.T4
                    , ToothTypes.T5
                    , ToothTypes.T6
                    , ToothTypes.T7
                    , ToothTypes.T8 };

            ToothTypes[] tts;

            JawParts[] jps = new JawParts[4] {JawParts.TopLeft
                , JawParts.TopRight
                , JawParts.BottomLeft
                , JawParts.BottomRight};

            ArrayList alSplit = new ArrayList();

            if (ju != JawUnit.None)
            {
                ToothCollection tgs = new ToothCollection();
                for (int i = 0; i < jps.Length; i++)
                {
                    // For Upper, only the first two quadrants are walked.
                    if (ju == JawUnit.Upper && i > 1)
                    {
                        break;
                    }
                    // For Lower, the first two quadrants are skipped by this empty branch.
                    if (ju == JawUnit.Lower && i < 2)
                    {
                    }
                    else
                    {
                        if (i == 0 || i == 2)
                        {
                            tts = TopTTS;
                        }
                        else
                        {
                            tts = BottomTTS;
                        }

                        for (int j = 0; j < tts.Length; j++)
                        {
                            // Because tgs.Add re-sorts, each run is stored in Index order rather
                            // than in walk order.
                            ToothSite ts = Find(jps[i], tts[j]);
                            if (ts != null)
                            {
                                tgs.Add(ts);
                            }
                            else
                            {
                                if (tgs.Count > 0)
                                {
                                    alSplit.Add(tgs);
                                    tgs = new ToothCollection();
                                }
                            }
                        }

                        if (tgs.Count > 0)
                        {
                            if (i == 1 || i == 3) 
                            {
                                alSplit.Add(tgs);
                                tgs = new ToothCollection();
                            }
                        }
                    }
                }

                // Emits a run that is still open when the loop ends.
                if (tgs.Count > 0)
                {
                    alSplit.Add(tgs);
                }
            }

            return alSplit;
        }

        /// <summary>
        /// Reports which jaws have any tooth: None for an empty collection, Upper or Lower when
        /// only one jaw is present, and All when both are.
        /// </summary>
        public JawUnit GetJawUnit()
        {
            bool bUpper = false;
            bool bLower = false;
            foreach (ToothSite ts in this)
            {
                if (ts.IsUpper)
                {
                    bUpper = true;
                }
                else
                {
                    bLower = true;
                }
            }

            if (!bUpper && !bLower)
            {
                return JawUnit.None;
            }
            if (bUpper && !bLower)
            {
                return JawUnit.Upper;
            }
            if (!bUpper && bLower)
            {
                return JawUnit.Lower;
            }
            return JawUnit.All;
        }

        /// <summary>
        /// Splits the teeth by IsUpper into at most two collections. The upper collection comes
        /// first, and an empty side is left out of the list.
        /// </summary>
        public ArrayList ScanDenture()
        {
            ArrayList al = new ArrayList();

            ToothCollection tgUpper = new ToothCollection();
            ToothCollection tgLower = new ToothCollection();
            foreach (ToothSite ts in this)
            {
                if (ts.IsUpper)
                {
                    tgUpper.Add(ts);
                }
                else
                {
                    tgLower.Add(ts);
                }
            }

            if (tgUpper.Count > 0)
            {
                al.Add(tgUpper);
            }
            if (tgLower.Count > 0)
            {
                al.Add(tgLower);
            }

            return al;
        }

        /// <summary>
        /// Collects every jaw group from ScanDenture that shares at least one position with teeth.
        /// tgs.Add(tg) resolves to Add(ToothCollection), so the result is one flat collection
        /// rather than a list of groups.
        /// </summary>
        public ToothCollection GetDentureUnit(ToothCollection teeth)
        {
            ToothCollection tgs = new ToothCollection();

            ArrayList al = ScanDenture();

            foreach (ToothCollection tg in al)
            {
                if (tg.Contain(teeth))
                {
                    tgs.Add(tg);
                }
            }

            return tgs;
        }

        /// <summary>
        /// Returns the entries here whose position does not appear in teeth.
        /// </summary>
        public ToothCollection GetDiff(ToothCollection teeth)
        {
            ToothCollection alDiff = new ToothCollection();
            foreach (ToothSite ts in this)
            {
                if (!teeth.Contain(ts))
                {
                    alDiff.Add(ts);
                }
            }

            return alDiff;
        }

        /// <summary>
        /// For positions found in both collections, copies the entry from teeth, not from this
        /// collection, and skips entries marked IsMT.
        /// </summary>
        public ToothCollection Intersect(ToothCollection teeth)
        {
            ToothCollection tgs = new ToothCollection();
            foreach (ToothSite ts in this)
            {
                ToothSite tsSrc = teeth.Find(ts);
                if (tsSrc != null && !tsSrc.IsMT)
                {
                    tgs.Add(new ToothSite(tsSrc));
                }
            }
            return tgs;
        }

        public ToothCollection Select(JawParts jp, ToothTypes tt)
        {
            ToothCollection tgs = new ToothCollection();
            foreach (ToothSite ts in this)
            {
                if (ts.JawPart == jp && ts.ToothType == tt)
                {
                    tgs.Add(ts);
                }
            }

            return tgs;
        }

        /// <summary>
        /// True only when every jaw group holds exactly 14 teeth and tsStatue has both T8 positions
        /// of that jaw marked IsMT. For example, an upper group of 14 with both upper T8 entries
        /// IsMT passes, but a lower group of 10 makes the result false. An empty collection has no
        /// groups and gives true.
        /// </summary>
        public bool IsFullDenture(ToothCollection tsStatue)
        {
            ArrayList alUnit = ScanDenture();
            foreach (ToothCollection tgs in alUnit)
            {
                if (tgs.Count == 14)
                {
                    ToothSite tsT8Left = null;
                    ToothSite tsT8Right = null;
                    if (tgs[0].IsUpper)
                    {
                        tsT8Left = tsStatue.Find(JawParts.TopLeft, ToothTypes.T8);
                        tsT8Right = tsStatue.Find(JawParts.TopRight, ToothTypes.T8);
                    }
                    else
                    {
                        tsT8Left = tsStatue.Find(JawParts.BottomLeft, ToothTypes.T8);
                        tsT8Right = tsStatue.Find(JawParts.BottomRight, ToothTypes.T8);
                    }

                    if (tsT8Left == null || !tsT8Left.IsMT)
                    {
                        return false;
                    }
                    if (tsT8Right == null || !tsT8Right.IsMT)
                    {
                        return false;
                    }
                    continue;
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps teeth whose IsMT equals bMT and whose jaw matches ju. None selects nothing.
        /// </summary>
        public ToothCollection Select(JawUnit ju, bool bMT)
        {
            ToothCollection tgs = new ToothCollection();
            foreach (ToothSite tg in this)
            {
                if ((bMT && tg.IsMT) || (!bMT && !tg.IsMT))
                {
                    if ((ju == JawUnit.All || ju == JawUnit.Upper) && tg.IsUpper)
                    {
                        tgs.Add(tg);
                    }

                    if ((ju == JawUnit.All || ju == JawUnit.Lower) && !tg.IsUpper)
                    {
                        tgs.Add(tg);
                    }
                }
            }

            return tgs;
        }

        /// <summary>
        /// Lists the positions not in this collection for the jaw chosen by ju, over quadrant
        /// indexes 0 and 1 for Upper and 2 and 3 for Lower, and tooth-type values 49 to 56. Any
        /// other ju gives an empty result.
        /// </summary>
        public ToothCollection GetHookTarget(JawUnit ju, ToothCollection tsStatus)
        {
            ToothCollection tgs = new ToothCollection();
            for (int i = 0; i <= 3; i++)
            {
                for (int j = 49; j <= 56; j++)
                {
                    ToothSite tmpTB = new ToothSite((JawParts)i, (ToothTypes)j);

                    if ((ju == JawUnit.Upper
                        && (i == 0 || i == 1))
                        ||
                        (ju == JawUnit.Lower
                        && (i == 3 || i == 2)))
                    {
                        if (!this.Contain(tmpTB))
                        {
                            // At tooth-type value 56, a position listed in tsStatus is left out
                            // even though it is missing here.
                            if (j == 56 && tsStatus.Contain(tmpTB))
                            {
                                continue;
                            }
                            tgs.Add(tmpTB);
                        }
                    }
                }
            }

            return tgs;
        }

        public ToothCollection Select(ToothSite tooth)
        {
            return Select(tooth.JawPart, tooth.ToothType);
        }

        /// <summary>
        /// Matches on position only, with any kind of tooth accepted.
        /// </summary>
        public bool Contain(ToothSite tb)
        {
            return Contain(tb.JawPart, tb.ToothType, PickupToothTypes.All);
        }

        public bool Contain(JawParts jp, ToothTypes tt)
        {
            return Contain(jp, tt, PickupToothTypes.All);
        }

        /// <summary>
        /// The first entry at the position decides the result. With MT or Post, that entry must
        /// have the matching flag, or the method returns false without looking further. All, and
        /// any other value, accepts the entry as it is.
        /// </summary>
        public bool Contain(JawParts jp, ToothTypes tt, PickupToothTypes ptt)
        {
            foreach (ToothSite ts in this)
            {
                if (ts.JawPart == jp && ts.ToothType == tt)
                {
                    switch (ptt)
                    {
                        case PickupToothTypes.MT:
                            {
                                if (ts.IsMT)
                                {
                                    return true;
                                }
                                break;
                            }
                        case PickupToothTypes.Post:
                            {
                                if (ts.IsPost)
                                {
                                    return true;
                                }
                                break;
                            }
                        case PickupToothTypes.All:
                        default:
                            {
                                return true;
                            }
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// True when any one site of teeth is present, not all of them. An empty argument gives
        /// false, and a null argument gives true only when this collection is empty.
        /// </summary>
        public bool Contain(ToothCollection teeth)
        {
            if (teeth == null)
            {
                return this.Count == 0;
            }

            foreach (ToothSite ts in teeth)
            {
                if (Contain(ts))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Matches the tooth type in any jaw part.
        /// </summary>
        public bool Contain(ToothTypes tt)
        {
            foreach (ToothSite ts in this)
            {
                if (ts.ToothType == tt)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Relies on the enum order: types at or above TA count as primary teeth.
        /// </summary>
        public bool HasPrimaryTooth()
        {
            foreach (ToothSite ts in this)
            {
                if (ts.ToothType >= ToothTypes.TA)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty collection gives false; otherwise every tooth must be TA or above.
        /// </summary>
        public bool HasPrimaryToothOnly()
        {
            if (Count > 0)
            {
                foreach (ToothSite ts in this)
                {
                    if (ts.ToothType < ToothTypes.TA)
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// True when a primary tooth is found that is not marked IsMT.
        /// </summary>
        public bool HasActivePrimaryTooth()
        {
            foreach (ToothSite ts in this)
            {
                if (ts.ToothType >= ToothTypes.TA)
                {
                    if (!ts.IsMT)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public bool HasHemisectionTarget()
        {
            foreach (ToothSite ts in this)
            {
                if (ts.IsHemisectionTarget)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty collection gives false; otherwise every entry must have the Hemisection
        /// condition.
        /// </summary>
        public bool HasHemisection()
        {
            if (Count > 0)
            {
                foreach (ToothSite ts in this)
                {
                    if (ts.Condition != ToothCondition.Hemisection)
                    {
                        return false;
                    }
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares entries one by one at the same position in the list, so two collections with
        /// the same teeth in a different order are not equal. Condition is ignored, and null gives
        /// false.
        /// </summary>
        public bool Equal(ToothCollection teeth)
        {
            if (teeth != null)
            {
                if (teeth.Count != Count)
                {
                    return false;
                }
                for (int i = 0; i < Count; i++)
                {
                    if (teeth[i].ToothType != this[i].ToothType
                        || teeth[i].JawPart != this[i].JawPart)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same positional comparison as Equal, but it also requires the same Condition for each
        /// pair.
        /// </summary>
        public bool ExactlySame(ToothCollection teeth)
        {
            if (teeth != null)
            {
                if (teeth.Count != Count)
                {
                    return false;
                }
                for (int i = 0; i < Count; i++)
                {
                    if (teeth[i].ToothType != this[i].ToothType
                        || teeth[i].JawPart != this[i].JawPart
                        || teeth[i].Condition != this[i].Condition)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the first entry with the same position as ts, which need not be the same object.
        /// The break is needed because changing the list during foreach would make the next
        /// enumerator step throw.
        /// </summary>
        public void Remove(ToothSite ts)
        {
            foreach (ToothSite tmp in this)
            {
                if (ts.JawPart == tmp.JawPart && ts.ToothType == tmp.ToothType)
                {
                    base.Remove(tmp);
                    break;
                }
            }
        }

        /// <summary>
        /// Front teeth here are T1 to T3 and TA to TC.
        /// </summary>
        public bool HasFront()
        {
            foreach (ToothSite tmp in this)
            {
                if (tmp.ToothType == ToothTypes.T1 || tmp.ToothType == ToothTypes.T2 || tmp.ToothType == ToothTypes.T3 ||
                    tmp.ToothType == ToothTypes.TA || tmp.ToothType == ToothTypes.TB || tmp.ToothType == ToothTypes.TC)
                {
                    
                    return true;
                }
            }
            return false ;
        }

        public bool HasBridgeFront()
        {
            foreach (ToothSite tmp in this)
            {
                if (tmp.ToothType == ToothTypes.T1 || tmp.ToothType == ToothTypes.T2)
                {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tests the jaw part directly rather than IsUpper.
        /// </summary>
        public bool HasUpper()
        {
            foreach (ToothSite tmp in this)
            {
                if (tmp.JawPart == JawParts.TopLeft || tmp.JawPart == JawParts.TopRight  )
                {

                    return true;
                }
            }
            return false;
        }

        public bool HasLower()
        {
            foreach (ToothSite tmp in this)
            {
                if (tmp.JawPart == JawParts.BottomLeft || tmp.JawPart == JawParts.BottomRight)
                {

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes at most one matching entry; the break ends the loop before the enumerator sees
        /// the changed list.
        /// </summary>
        public void Remove(JawParts jp, ToothTypes tt)
        {
            foreach (ToothSite ts in this)
            {
                if (ts.JawPart == jp && ts.ToothType == tt)
                {
                    base.Remove(ts);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the complement over 52 candidate sites, four quadrants times tooth-type values 49
        /// to 56 and 65 to 69, keeping those whose position is absent here.
        /// </summary>
        public ToothCollection Invert()
        {
            ToothCollection tgs = new ToothCollection();

            for (int i = 0; i <= 3; i++)
            {
                for (int j = 49; j <= 56; j++)
                {
                    ToothSite tmpTB = new ToothSite((JawParts)i, (ToothTypes)j);
                    if (!Contain(tmpTB))
                    {
                        tgs.Add(tmpTB);
                    }
                }
            }

            for (int i = 0; i <= 3; i++)
            {
                for (int j = 65; j <= 69; j++)
                {
                    ToothSite tmpTB = new ToothSite((JawParts)i, (ToothTypes)j);
                    if (!Contain(tmpTB))
                    {
                        tgs.Add(tmpTB);
                    }
                }
            }

            return tgs;
        }

        /// <summary>
        /// Same complement as GetHookTarget but over values 49 to 55, filtered by IsUpper of each
        /// candidate. Only Upper or Lower give results.
        /// </summary>
        public ToothCollection GetHookTooth(JawUnit ju)
        {           
            ToothCollection tgs = new ToothCollection();

            for (int i = 0; i <= 3; i++)
            {
                for (int j = 49; j < 56; j++)
                {
                    ToothSite tmpTB = new ToothSite((JawParts)i, (ToothTypes)j);

                    if ((ju == JawUnit.Upper && tmpTB.IsUpper) ||
                        (ju == JawUnit.Lower && !tmpTB.IsUpper))
                    {
                        if (!Contain(tmpTB))
                        {
                            tgs.Add(tmpTB);
                        }
                    }
                }
            }

            return tgs;
        }

        /// <summary>
        /// Does nothing when any primary tooth is already present. Otherwise it adds all 20 sites
        /// for values 65 to 69 in every quadrant through Add.
        /// </summary>
        public void AttachPrimaryTooth()
        {
            if (HasPrimaryTooth())
            {
                return;
            }

            for (int i = 0; i <= 3; i++)
            {
                for (int j = 65; j <= 69; j++)
                {
                    ToothSite tmpTB = new ToothSite((JawParts)i, (ToothTypes)j);
                    Add(tmpTB);
                }
            }
        }

        /// <summary>
        /// For each of the six blocks, when teeth has any tooth in that block, removes the whole
        /// block from this collection. For example, if teeth contains TopLeft T5, then TopLeft T4
        /// to T8 are removed here.
        /// </summary>
        public void StripBlock(ToothCollection teeth)
        {
            if (teeth.ContainBlock(JawDivisionParts.TopLeft))
            {
                RemoveBlock(JawDivisionParts.TopLeft);
            }
            if (teeth.ContainBlock(JawDivisionParts.TopCenter))
            {
                RemoveBlock(JawDivisionParts.TopCenter);
            }
            if (teeth.ContainBlock(JawDivisionParts.TopRight))
            {
                RemoveBlock(JawDivisionParts.TopRight);
            }
            if (teeth.ContainBlock(JawDivisionParts.BottomLeft))
            {
                RemoveBlock(JawDivisionParts.BottomLeft);
            }
            if (teeth.ContainBlock(JawDivisionParts.BottomCenter))
            {
                RemoveBlock(JawDivisionParts.BottomCenter);
            }
            if (teeth.ContainBlock(JawDivisionParts.BottomRight))
            {
                RemoveBlock(JawDivisionParts.BottomRight);
            }
        }

        /// <summary>
        /// Returns the entries marked IsMT, in this collection's order.
        /// </summary>
        public ToothCollection GetMT()
        {
            ToothCollection tgs = new ToothCollection();
            foreach (ToothSite tg in this)
            {
                if (tg.IsMT)
                {
                    tgs.Add(tg);
                }
            }

            return tgs;
        }
        private bool ContainBlock(JawDivisionParts jdp)
        {
            return ContainBlock(jdp, this);
        }
        /// <summary>
        /// Tests this collection. A side block covers T4 to T8 of one quadrant, and a center block
        /// covers T1 to T3 on both sides of a jaw.
        /// </summary>
        private bool ContainBlock(JawDivisionParts jdp, ToothCollection teeth)
        {
            switch (jdp)
            {
                case JawDivisionParts.TopLeft:
                    {
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T8))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T7))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T6))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T5))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T4))
                        {
                            return true;
                        }
                        break;
                    }
                case JawDivisionParts.TopCenter:
                    {
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T3))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T2))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopLeft, ToothTypes.T1))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T1))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T2))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T3))
                        {
                            return true;
                        }
                        break;
                    }
                case JawDivisionParts.TopRight:
                    {
                        if (this.Contain(JawParts.TopRight, ToothTypes.T4))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T5))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T6))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T7))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.TopRight, ToothTypes.T8))
                        {
                            return true;
                        }
                        break;
                    }
                case JawDivisionParts.BottomLeft:
                    {
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T8))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T7))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T6))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T5))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T4))
                        {
                            return true;
                        }
                        break;
                    }
                case JawDivisionParts.BottomCenter:
                    {
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T3))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T2))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomLeft, ToothTypes.T1))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T1))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T2))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T3))
                        {
                            return true;
                        }
                        break;
                    }
                case JawDivisionParts.BottomRight:
                    {
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T4))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T5))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T6))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T7))
                        {
                            return true;
                        }
                        if (this.Contain(JawParts.BottomRight, ToothTypes.T8))
                        {
                            return true;
                        }
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Removes every position of the block; positions not present are simply skipped by Remove.
        /// </summary>
        private void RemoveBlock(JawDivisionParts jdp)
        {
            switch (jdp)
            {
                case JawDivisionParts.TopLeft:
                    {
                        Remove(JawParts.TopLeft, ToothTypes.T8);
                        Remove(JawParts.TopLeft, ToothTypes.T7);
                        Remove(JawParts.TopLeft, ToothTypes.T6);
                        Remove(JawParts.TopLeft, ToothTypes.T5);
                        Remove(JawParts.TopLeft, ToothTypes.T4);
                        break;
                    }
                case JawDivisionParts.TopCenter:
                    {
                        Remove(JawParts.TopLeft, ToothTypes.T3);
                        Remove(JawParts.TopLeft, ToothTypes.T2);
                        Remove(JawParts.TopLeft, ToothTypes.T1);
                        Remove(JawParts.TopRight, ToothTypes.T1);
                        Remove(JawParts.TopRight, ToothTypes.T2);
                        Remove(JawParts.TopRight, ToothTypes.T3);
                        break;
                    }
                case JawDivisionParts.TopRight:
                    {
                        Remove(JawParts.TopRight, ToothTypes.T4);
                        Remove(JawParts.TopRight, ToothTypes.T5);
                        Remove(JawParts.TopRight, ToothTypes.T6);
                        Remove(JawParts.TopRight, ToothTypes.T7);
                        Remove(JawParts.TopRight, ToothTypes.T8);
                        break;
                    }
                case JawDivisionParts.BottomLeft:
                    {
                        Remove(JawParts.BottomLeft, ToothTypes.T8);
                        Remove(JawParts.BottomLeft, ToothTypes.T7);
                        Remove(JawParts.BottomLeft, ToothTypes.T6);
                        Remove(JawParts.BottomLeft, ToothTypes.T5);
                        Remove(JawParts.BottomLeft, ToothTypes.T4);
                        break;
                    }
                case JawDivisionParts.BottomCenter:
                    {
                        Remove(JawParts.BottomLeft, ToothTypes.T3);
                        Remove(JawParts.BottomLeft, ToothTypes.T2);
                        Remove(JawParts.BottomLeft, ToothTypes.T1);
                        Remove(JawParts.BottomRight, ToothTypes.T1);
                        Remove(JawParts.BottomRight, ToothTypes.T2);
                        Remove(JawParts.BottomRight, ToothTypes.T3);
                        break;
                    }
                case JawDivisionParts.BottomRight:
                    {
                        Remove(JawParts.BottomRight, ToothTypes.T4);
                        Remove(JawParts.BottomRight, ToothTypes.T5);
                        Remove(JawParts.BottomRight, ToothTypes.T6);
                        Remove(JawParts.BottomRight, ToothTypes.T7);
                        Remove(JawParts.BottomRight, ToothTypes.T8);
                        break;
                    }
            }
        }

        /// <summary>
        /// Counts each tooth once, plus one extra for each LeftPost or RightPost condition. For
        /// example, three teeth with one LeftPost give 4.
        /// </summary>
        public int GetHemisectionCount()
        {
            int iCount = 0;
            foreach (ToothSite ts in this)
            {
                if (ts.Condition == ToothCondition.LeftPost
                    || ts.Condition == ToothCondition.RightPost)
                {
                    iCount++;
                }
            }

            return iCount + this.Count;
        }

        /// <summary>
        /// Joins each site's text with no separator.
        /// </summary>
        public override string ToString()
        {
            string strTmp = "";
            foreach (ToothSite ts in this)
            {
                strTmp += ts.ToString();
            }

            return strTmp;
        }

        /// <summary>
        /// Sorts this collection in place before writing, so calling it changes the order seen by
        /// later positional comparisons.
        /// </summary>
        public string ToCsv()
        {
            StringBuilder sb = new StringBuilder();
            Sort();
            foreach (ToothSite ts in this)
            {
                sb.Append(ts.ToCsv());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Keeps the teeth with no status entry, or whose status entry is neither IsMT nor IsExt.
        /// </summary>
        public ToothCollection GetExistTeeth(ToothCollection tsStatus)
        {
            ToothCollection tgs = new ToothCollection();
            foreach (ToothSite ts in this)
            {
                ToothSite tsStatusItem = tsStatus.Find(ts.JawPart,ts.ToothType);
                if(tsStatusItem == null || (!tsStatusItem.IsMT && !tsStatusItem.IsExt))
                {
                    tgs.Add(ts);
                }
            }
            return tgs;
        }
    }
}
