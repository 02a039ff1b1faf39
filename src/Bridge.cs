/*
 * Decides whether a set of tooth sites can form a bridge and, when it cannot, returns false with a
 * reason in an out string. Applicable first runs structural checks on a sorted ToothCollection
 * built from the input: continuity, gaps, abutment and run counts, and LeftPost or RightPost sites
 * at the ends. It then splits the sites into runs of non-post sites with GetPonticSeries and
 * finishes with two numeric tests, DecisionA and DecisionB. Both tests add up per-site values from
 * GetExponent, which uses fixed values for some conditions and tooth types and otherwise a
 * 32-entry table indexed by ToothSite.Index. All members are static and keep no state between
 * calls, and the table is only read.
 */
using System;
using System.Collections.Generic;
namespace GarreRen.AllaRa
{
    public class Bridge
    {
        /// <summary>
        /// Returns the tooth type of the first extension run that holds exactly one site. An
        /// extension run is a leading or trailing run of non-post sites, as built by
        /// GetPonticSeries. Runs with more sites are skipped. None is returned when no such run
        /// exists, which includes the empty list GetPonticSeries gives for fewer than two sites or
        /// no post.
        /// </summary>
        public static ToothTypes ExtendBridgeToothType(ToothCollection teeth)
        {
            List<PonticCollection> pcs = GetPonticSeries(teeth);
            foreach (PonticCollection tc in pcs)
            {
                if (tc.ExtendBridge && tc.Count == 1)
                {
                    return tc[0].ToothType;
                }
            }
            return ToothTypes.None;
        }
        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, leaving that failure's
        /// message in str. DecisionA and DecisionB are reached only when every structural check
        /// passes. On full success str ends as the empty string set by DecisionB, because DecisionB
        /// overwrites DecisionA's report.
        /// </summary>
        public static bool Applicable(ToothCollection teeth, out string str)
        {
            str = "";
            // An empty collection or a single site skips every check and gets the too-few-teeth
            // message at the end.
            if (teeth.Count > 1)
            {
                ToothCollection ts = new ToothCollection(teeth);
                // Every neighbour comparison below walks ts in the order Sort leaves it.
                ts.Sort();
                //連続性のチェック
                for (int i = 1; i < ts.Count; i++)
                {
                    // Neighbouring indices may differ by at most 1 in either direction. For
                    // indices 3, 4, 6 the step from 4 to 6 is 2, so the check fails. Equal indices
                    // pass.
                    if (Math.Abs(ts[i - 1].Index - ts[i].Index) > 1)
                    {
                        str = "装置の歯式が連続していません。";
                        return false;
                    }
                }
                //端を漏れてる場合は実質隙が一つなのでダメ
                if (ts[0].Condition == ToothCondition.LeftGap ||
                    ts[ts.Count - 1].Condition == ToothCondition.RightGap)
                {
                    // This runs before the counting loop, so an edge gap is never counted in iGap
                    // or iP.
                    str = "隙が支台歯にはさまれていません。";
                    return false;
                }
                //支台歯数のチェック
                int iP = 0, iR = 0, iIns = 0, iGap = 0;
                // One pass counts abutments in iP and gaps in iGap, and keeps the longest run in
                // iR, with iIns as the current run length. Trace Post, Normal, Normal, RightPost:
                // iIns becomes 1, then 2, then 3 at the RightPost. That gives iR = 3 and iP = 2.
                foreach (ToothSite s in ts)
                {
                    switch (s.Condition)
                    {
                        // Any Hemisection site ends the check at once, whatever the other sites
                        // are.
                        case ToothCondition.Hemisection:
                            str = "ヘミセクション部位に支台歯がありません。";
                            return false;
                        case ToothCondition.Post:
                        case ToothCondition.BothPost:
                            iP++;
                            iIns = 0;
                            break;
                        // A LeftPost counts as an abutment and makes iR at least 1, but unlike a
                        // RightPost it does not add itself to the current run.
                        case ToothCondition.LeftPost:
                            iP++;
                            iR = Math.Max(1, iR);
                            iIns = 0;
                            break;
                        // A RightPost adds itself to the run before closing it, so it counts both
                        // toward iR and as an abutment.
                        case ToothCondition.RightPost:
                            iIns++;
                            iR = Math.Max(iIns, iR);
                            iP++;
                            iIns = 0;
                            break;
                        // Each gap counts as an abutment and adds 1 to iR directly rather than
                        // through Math.Max. A third gap fails at once.
                        case ToothCondition.LeftGap:
                        case ToothCondition.RightGap:
                            iGap++;
                            if (iGap > 2)
                            {
                                str = "隙が3つ以上登録されてます。";
                                return false;
                            }
                            iP++;
                            iR++;
                            break;
                        // Every other condition extends the current run. Because iR keeps only the
                        // longest run, two separate runs of 2 give iR = 2, not 4.
                        default://null + grinding
                            iIns++;
                            iR = Math.Max(iIns, iR);
                            break;
                    }
                }
                // Fewer than two counted abutments, gaps included, fail here.
                if (iP < 2)
                {
                    str = "支台歯数が2歯未満です。";
                    return false;
                }
                if (iR == 0)
                {
                    str = "欠損部位がありません。";
                    return false;
                }
                // A run of 3 or 4 passes this check but can still fail the per-run check below.
                if (iR > 4)
                {
                    str = "欠損部位数が多すぎます。";
                    return false;
                }
                // Reached only with exactly two gaps. A RightGap immediately followed by a LeftGap
                // in sorted order fails.
                if (iGap == 2)
                {//Gap2つで間に隣接はありえない
                    for (int i = 0; i < ts.Count; i++)
                    {
                        ToothSite tsThis = ts[i];
                        if (tsThis.Condition == ToothCondition.RightGap)
                        {
                            if (i < ts.Count - 1 &&
                                ts[i + 1].Condition == ToothCondition.LeftGap)
                            {
                                str = "隙が隣接しています。";
                                return false;
                            }
                        }
                    }
                }
                //直接支台前後のKカンプルを削除
                ToothCollection? csIgnore = new ToothCollection();
                // tsOverSimple holds the site visited just before i. Each LeftPost or RightPost
                // therefore adds its previous site, itself and its next site to csIgnore, and
                // adjacent posts can add the same site twice.
                ToothSite? tsOverSimple = null;
                for (int i = 0; i < ts.Count; i++)
                {
                    ToothSite tsThis = ts[i];
                    if (tsThis.Condition == ToothCondition.RightPost ||
                        tsThis.Condition == ToothCondition.LeftPost)
                    {
                        if (tsOverSimple != null)
                        {
                            csIgnore.Add(tsOverSimple);
                        }
                        csIgnore.Add(tsThis);
                        if (i < ts.Count - 1)
                        {
                            csIgnore.Add(ts[i + 1]);
                        }
                    }
                    tsOverSimple = tsThis;
                }
                if (csIgnore.Count > 0)
                {
                    // csIgnore[0] can only be a RightPost when ts[0] is one, since any other first
                    // entry is the predecessor of the first LeftPost or RightPost. Likewise its
                    // last entry is a LeftPost only when the last site of ts is. So a sequence
                    // that starts with a RightPost or ends with a LeftPost fails here.
                    if (csIgnore.Count == 1 ||
                       csIgnore[0].Condition == ToothCondition.RightPost ||
                       csIgnore[csIgnore.Count - 1].Condition == ToothCondition.LeftPost)
                    {
                        //Kカンプルが支台になっていたり
                        str = "指定された延長ブリッジは保険給付外です。";
                        return false;
                    }
                }

                // Rebuilds the runs from the sorted sites. Leading and trailing runs come back
                // flagged ExtendBridge.
                List<PonticCollection> pcs = GetPonticSeries(ts);
                //延長ブリッジの有無
                bool bExt = false;
                foreach (PonticCollection tc in pcs)
                {
                    // A run of more than two sites passes only when its HasBridgeFront returns
                    // true.
                    if (tc.Count > 2 && !tc.HasBridgeFront())
                    {//欠損部位が4以上で延長ブリッジ指定がされていない
                        str = "欠損部位数が多すぎます。";
                        return false;
                    }
                    // An extension run must hold exactly one site, and InvalidExtendBridge must
                    // not reject that site's type. bExt records that such a run exists and turns
                    // on the type overrides that fF applies through GetExponent.
                    if (tc.ExtendBridge)
                    {
                        if (tc.Count != 1)
                        {
                            str = "延長ブリッジの欠損数が多すぎます。";
                            return false;
                        }
                        if (InvalidExtendBridge(tc[0]))
                        {
                            // The message begins with the character whose code equals the enum's
                            // numeric value.
                            str = ((char)tc[0].ToothType) + "番への延長ブリッジは保険給付外です。";
                            return false;
                        }
                        bExt = true;
                    }
                }
                // Both tests use the same sorted ts. DecisionB runs only if DecisionA passes, so
                // after a DecisionA failure str holds DecisionA's report.
                return DecisionA(ts, bExt, out str) && DecisionB(ts, bExt, out str);
            }
            str = "歯数が少なすぎます。";
            return false;
        }
        /// <summary>
        /// A ToothCollection that also records whether the run lies before the first post or after
        /// the last post (true) or between two posts (false).
        /// </summary>
        private class PonticCollection : ToothCollection
        {
            private bool _bExtendBridge = false;
            public bool ExtendBridge
            {
                get { return _bExtendBridge; }
                set { _bExtendBridge = value; }
            }
        }

        /// <summary>
        /// Splits the sites into runs of consecutive sites whose IsPost is false. For A(post), b,
        /// C(post), d: the run [b] is closed at C with ExtendBridge false, and [d] is added after
        /// the loop with ExtendBridge true. Returns an empty list for fewer than two sites or when
        /// no site is a post.
        /// </summary>
        private static List<PonticCollection> GetPonticSeries(ToothCollection teeth)
        {
            List<PonticCollection> pcs = new List<PonticCollection>();
            if (teeth.Count > 1)
            {
                bool bFoundPost = false;
                foreach (ToothSite ts in teeth)
                {
                    if (ts.IsPost)
                    {
                        bFoundPost = true;
                        break;
                    }
                }
                if (bFoundPost)
                {
                    PonticCollection? pc = null;
                    foreach (ToothSite ts in teeth)
                    {
                        if (ts.IsPost)
                        {
                            if (pc != null)
                            {
                                // Empty runs, such as the one between two adjacent posts, are
                                // never added.
                                if (pc.Count > 0)
                                {
                                    // A closing LeftPost or RightPost is also counted in the run,
                                    // as a new ToothSite made from it with Condition set to
                                    // Normal.
                                    if (ts.Condition == ToothCondition.LeftPost ||
                                        ts.Condition == ToothCondition.RightPost)
                                    {
                                        ToothSite tsNew = new ToothSite(ts);
                                        tsNew.Condition = ToothCondition.Normal;
                                        pc.Add(tsNew);
                                    }
                                    pcs.Add(pc);
                                }
                            }
                            pc = new PonticCollection();
                        }
                        else
                        {
                            // Sites before the first post open a run flagged as an extension.
                            if (pc == null)
                            {
                                pc = new PonticCollection();
                                pc.ExtendBridge = true;
                            }
                            pc.Add(ts);
                        }
                    }
                    // Whatever run is still open here started after the last post, so it is
                    // flagged as an extension.
                    if (pc != null && pc.Count > 0)
                    {
                        pc.ExtendBridge = true;
                        pcs.Add(pc);
                    }
                }
            }
            return pcs;
        }
        /// <summary>
        /// Fallback values indexed by ToothSite.Index. With 32 entries, Index must lie in 0 to 31
        /// whenever the fallback is reached.
        /// </summary>
        private static double[] _dExponent = new double[] { 4, 6, 6, 4, 4, 5, 1, 2, 2, 1, 5, 4, 4, 6, 6, 4, 4, 6, 6, 4, 4, 5, 1, 1, 1, 1, 5, 4, 4, 6, 6, 4 };

        /// <summary>
        /// LeftPost and RightPost get 2 when bR is set and 4 otherwise, in either jaw. Every other
        /// site, Post and BothPost included, takes the table value. The exception is when bExt is
        /// set and the type is T2, T4, T5 or T7, which get fixed values instead; with bExt set, any
        /// other type still uses the table.
        /// </summary>
        private static double GetExponent(ToothSite ts, bool bR, bool bExt)
        {
            if (ts.Condition == ToothCondition.LeftPost || ts.Condition == ToothCondition.RightPost)
            {//支台歯
                if (ts.IsUpper)
                {
                    return bR ? 2 : 4;
                }
                return bR ? 2 : 4;
            }
            else
            {
                if (bExt)
                {
                    //延長ブリッジの場合
                    switch (ts.ToothType)
                    {
                        case ToothTypes.T2:
                            return 1;
                        case ToothTypes.T5:
                        case ToothTypes.T4:
                            return 4;
                        case ToothTypes.T7:
                            return 3;
                    }
                }
            }
            return _dExponent[ts.Index];
        }
        /// <summary>
        /// Adds a term for every IsPost site and always calls GetExponent with bExt false. A post
        /// that is neither first nor last and has non-post sites on both sides counts half, so a
        /// term of 4 becomes 2. The out string lists the terms, for example R = 2 + 4 = 6.
        /// </summary>
        private static double fR(ToothCollection teeth, bool bExt, out string str)
        {
            double dRet = 0;
            str = "";
            for (int i = 0; i < teeth.Count; i++)
            {
                ToothSite ts = teeth[i];
                if (ts.IsPost)
                {
                    double d = GetExponent(ts, true, false);
                    if (i > 0 && i < teeth.Count - 1 &&
                        !teeth[i - 1].IsPost && !teeth[i + 1].IsPost)
                    {//支台近心双支台だったら1/2(延長ブリッジの当たる場合も入る)
                        d /= 2;
                    }
                    if (str.Length > 0)
                    {
                        str += " + ";
                    }
                    str += d;
                    dRet += d;
                }
            }
            str = "R = " + str + " = " + dRet;
            return dRet;
        }

        /// <summary>
        /// T1, T3 and T6 are refused as the single site of an extension run.
        /// </summary>
        private static bool InvalidExtendBridge(ToothSite ts)
        {
            return ts.ToothType == ToothTypes.T1 ||
                    ts.ToothType == ToothTypes.T3 ||
                    ts.ToothType == ToothTypes.T6;
        }

        /// <summary>
        /// Adds GetExponent with bR false for every site whose condition is neither Post nor
        /// BothPost, so each LeftPost or RightPost adds 4. The bExt flag applies the type overrides
        /// to all of these sites, not only to sites in extension runs.
        /// </summary>
        private static double fF(ToothCollection teeth, bool bExt, out string str)
        {
            double dRet = 0;
            str = "";
            foreach (ToothSite ts in teeth)
            {
                if (ts.Condition != ToothCondition.Post && ts.Condition != ToothCondition.BothPost)
                {
                    double d = GetExponent(ts, false, bExt);
                    if (str.Length > 0)
                    {
                        str += " + ";
                    }
                    str += d;
                    dRet += d;
                }
            }
            str = "F = " + str + " = " + dRet;
            return dRet;
        }

        /// <summary>
        /// Adds one term per run from GetPonticSeries. With bA set, each extension run adds half of
        /// its first site's value with the extension overrides; with bA false these runs add
        /// nothing. A run between posts adds only when HasFront is true and it holds at least two
        /// sites: 2 for two sites, otherwise 2 × (Count − 2) + 2, so 3 sites give 4 and 4 sites
        /// give 6.
        /// </summary>
        private static double fFS(ToothCollection teeth, bool bA, out string str)
        {
            double dRet = 0;
            str = "";
            List<PonticCollection> pcs = GetPonticSeries(teeth);
            foreach (PonticCollection tc in pcs)
            {
                if (tc.ExtendBridge)
                {
                    if (bA)
                    {//延長ブリッジは判定条件1で関係なし
                        double d = GetExponent(tc[0], false, tc.ExtendBridge) / 2;//１本の場合
                        dRet += d;
                        if (str.Length > 0)
                        {
                            str += " + ";
                        }
                        str += d;
                    }
                }
                else
                {
                    if (tc.HasFront() && tc.Count > 1)
                    {
                        double d = 0;
                        if (tc.Count > 2)
                        {
                            d += (tc.Count - 2) * 2;
                            d += 2; //背中の２本
                        }
                        else
                        {
                            d += tc.Count;
                        }
                        if (str.Length > 0)
                        {
                            str += " + ";
                        }
                        str += d;
                        dRet += d;
                    }
                }
            }
            // With no terms, the string reads N/A and the result is 0.
            if ("" != str)
            {
                str = "FS = " + str + " = " + dRet.ToString("##.##");
            }
            else
            {
                str = "FS = N/A";
            }
            return dRet;
        }
        /// <summary>
        /// Passes when R − (F + FS) is zero or more; for example R 4, F 3, FS 1 gives 0 and passes.
        /// FS is taken with bA true, so extension runs count here. The report string is filled
        /// whether the test passes or fails.
        /// </summary>
        private static bool DecisionA(ToothCollection teeth, bool bExt, out string str)
        {
            string str1;
            str = "";
            double r = fR(teeth, bExt, out str1);
            double f = fF(teeth, bExt, out string str2);
            double fs = fFS(teeth, true, out string str3);
            double decide = r - (f + fs);
            str = "判定条件a" + "\r\n\r\n" + str1 + "\r\n" + str2 + "\r\n" + str3 + "\r\n";
            str += "r = R(" + r + ") - [F(" + f + ") + FS(" + fs + ")] = " + decide;
            return decide >= 0;
        }

        /// <summary>
        /// Returns true with an empty str when any extension run exists. Otherwise it checks, with
        /// DecisionBCore, the sites from the start through the first run of non-post sites, then
        /// the same from the end going backwards. The post that closes the run is left out in both
        /// passes.
        /// </summary>
        private static bool DecisionB(ToothCollection teeth, bool bExt, out string str)
        {
            str = "";
            if (bExt)
            {
                return true;
            }
            ToothCollection ts = new ToothCollection();
            bool bBone = false;
            int i;
            // Trace A, b, c, D, e, F, with capitals as posts: the forward pass collects A, b, c
            // and stops at D. The backward pass collects F, e, in that reversed order.
            for (i = 0; i < teeth.Count; i++)
            {
                ToothSite tsThis = teeth[i];
                if (tsThis.IsPost)
                {
                    if (bBone)
                    {//骨格の終わり
                        break;
                    }
                }
                if (!tsThis.IsPost)
                {
                    bBone = true;
                }
                ts.Add(tsThis);
            }
            if (!DecisionBCore(ts, out str))
            {
                return false;
            }
            ts.Clear();
            bBone = false;
            for (i = teeth.Count - 1; i >= 0; i--)
            {
                ToothSite tsThis = teeth[i];
                if (tsThis.IsPost)
                {
                    if (bBone)
                    {//骨格の終わり
                        break;
                    }
                }
                if (!tsThis.IsPost)
                {
                    bBone = true;
                }
                ts.Add(tsThis);
            }
            if (!DecisionBCore(ts, out str))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails when R is below (F + FS) / 3, and equality passes. For example, with F + FS = 9, R
        /// 2 fails because 2 &lt; 3, while R 3 passes. fFS is called with bA false, so extension
        /// runs add nothing. Only a failure writes a report.
        /// </summary>
        private static bool DecisionBCore(ToothCollection teeth, out string str)
        {
            str = "";
            double r = fR(teeth, false, out string str1);
            double fs = fF(teeth, false, out string str2);
            fs += fFS(teeth, false, out string str3);
            if (r < fs / 3)
            {
                str = "判定条件b" + "\r\n" + "\r\n";
                str += "R = " + r + " > F/3 = " + (fs / 3).ToString("##.###");
                return false;
            }
            return true;
        }
    }
}
