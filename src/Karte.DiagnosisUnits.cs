/*
 * Maps flat grid row indexes onto a karte held as a tree of days (_rows), cure units, diagnosis
 * units and their treatment rows, and edits or searches that tree. Every row-index method walks
 * days and cure units in list order and adds up each cure unit's row groups: basic fee, objective,
 * each diagnosis's treatment rows, then extra fee, medicine, plan and account rows, in an order
 * each method sets for itself. It stops when the target index falls inside a group's span.
 * Insertion and deletion change the tree in place, so indexes found before such a call no longer
 * hold after it. The other methods look up diagnosis units by identity or cure ID and return
 * dates, the previous activity name, open progress entries or history items for completed ones.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Collections;

namespace GarreRen.AllaRa
{
    /// <summary>
    /// カルテ
    /// </summary>
    public partial class Karte
    {
        #region 提供関数

        //処置行追加行に新たな処置行を挿入
        public bool InsertTreatmentRow(int iRowCur, TreatmentRow tr, bool bBorder)
        {
            // Returns true when tr was placed. The walk counts basic fee rows, objective rows,
            // each diagnosis's treatment rows, then extra fee, medicine, plan and account rows. An
            // index inside the objective rows matches no branch, so the walk runs on and ends with
            // false.
            int iRowCount = 0;
            // An index at or past the end appends tr to the last diagnosis of the last cure unit
            // of the last day. An empty day list, cure unit list or diagnosis list at any of those
            // levels gives false and adds nothing.
            if (iRowCur >= GetRowCount())
            {
                if (_rows.Count > 0)
                {
                    DailyUnit du = _rows[_rows.Count - 1];                    
                    if (du.CureUnitList.Count > 0)
                    {
                        CureUnit cu = du.CureUnitList[du.CureUnitList.Count - 1];
                        if (cu.DiagnosisUnitList.Count > 0)
                        {
                            DiagnosisUnit di = cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];                           
                            di.TreatmentRow.Add(tr);                            
                            return true;
                        }
                    }
                }
                return false;
            }

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    // A hit in basic fee rows hands tr to AppendTreatmentRow rather than inserting
                    // it here. The overload taking the diagnosis is used only when the cure unit's
                    // last diagnosis has no rows yet; otherwise the row before the cursor is the
                    // anchor.
                    if (iRowCount <= iRowCur && iRowCur < iRowCount + cu.BasicFeeRow.Count)
                    {                        
                        // When this cure unit's basic fee rows start at row 0, any index inside
                        // them is refused.
                        if (iRowCount > 0)
                        {
                            if (cu.DiagnosisUnitList.Count > 0)
                            {
                                DiagnosisUnit di =
                                    cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
                                if (di.TreatmentRow.Count == 0)
                                {
                                    AppendTreatmentRow(di, tr);
                                }
                                else
                                {
                                    AppendTreatmentRow(iRowCur - 1, tr);
                                }
                            }
                            else
                            {
                                AppendTreatmentRow(iRowCur - 1, tr);
                            }
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    iRowCount += cu.BasicFeeRow.Count;

                    iRowCount += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        // The cursor sits exactly on the first treatment row of this diagnosis.
                        // The iRowCount > 0 test keeps row 0 out; there the else-if below fails
                        // too, and the walk moves on.
                        if (iRowCount > 0 && iRowCount == iRowCur)
                        {
                            //表示区分の場合
                            if (bBorder ||
                                IsFeeRow(iRowCur - 1 - cu.ObjectiveRow.Count))
                            {
                                // When the border flag is set, or the row ObjectiveRow.Count rows
                                // above the previous row is a fee row, tr becomes this diagnosis's
                                // new first row. Example: 2 basic fee rows (0, 1), 1 objective row
                                // (2), first diagnosis starting at 3; iRowCur 3 checks IsFeeRow(3
                                // - 1 - 1 = 1), a basic fee row, so tr is inserted at index 0.
                                di.TreatmentRow.Insert(0, tr);
                                return true;
                            }
                            //処置の場合
                            else
                            {
                                // Otherwise the row at that same offset is the anchor, and
                                // AppendTreatmentRow decides where tr lands.
                                AppendTreatmentRow(iRowCur - 1 - cu.ObjectiveRow.Count, tr);
                                return true;
                            }
                        }
                        else if (iRowCount < iRowCur &&
                            iRowCur < iRowCount + di.TreatmentRow.Count) //処置行中
                        {
                            // Strictly inside the diagnosis, tr takes the cursor's position and
                            // pushes the current row down. For example, a diagnosis starting at 5
                            // with iRowCur 7 inserts at index 2.
                            di.TreatmentRow.Insert(iRowCur - iRowCount, tr);
                            return true;
                        }
                        else
                        {
                            iRowCount += di.TreatmentRow.Count;
                        }
                    }

                    // Extra fee, medicine, plan and account positions all append tr to the end of
                    // this cure unit's last diagnosis, because those groups own no treatment list.
                    // A cure unit without diagnoses gives false.
                    if (iRowCount <= iRowCur &&
                            iRowCur < iRowCount + cu.ExtraFeeRow.Count)
                    {
                        if (cu.DiagnosisUnitList.Count > 0)
                        {
                            cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1].
                                TreatmentRow.Add(tr);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        iRowCount += cu.ExtraFeeRow.Count;
                    }

                    if (iRowCount <= iRowCur && iRowCur < iRowCount + cu.MedicineRow.Count)
                    {
                        if (cu.DiagnosisUnitList.Count > 0)
                        {
                            cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1].TreatmentRow.Add(tr);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        iRowCount += cu.MedicineRow.Count;
                    }

                    if (iRowCount <= iRowCur && iRowCur < iRowCount + cu.PlanRow.Count)
                    {
                        if (cu.DiagnosisUnitList.Count > 0)
                        {
                            cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1].TreatmentRow.Add(tr);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        iRowCount += cu.PlanRow.Count;
                    }

                    if (iRowCount <= iRowCur && iRowCur < iRowCount + cu.AccountRow.Count)
                    {
                        if (cu.DiagnosisUnitList.Count > 0)
                        {
                            cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1].TreatmentRow.Add(tr);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        iRowCount += cu.AccountRow.Count;
                    }
                }
            }
            // Reached for an index not covered by any tested span, such as an objective row.
            return false;
        }

        //処置行を削除
        public void DeleteTreatmentRow(int iRowCur)
        {
            // Walks rows in the order basic fee, objective, diagnosis treatment rows, extra fee,
            // plan, medicine, account. An index past the end, or on an extra fee or account row,
            // changes nothing.
            int iCount = 0;
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    if (iCount <= iRowCur && iRowCur < iCount + cu.BasicFeeRow.Count)
                    {
                        // One basic fee row is removed by its offset within the group.
                        cu.BasicFeeRow.RemoveAt(iRowCur - iCount);                        
                        return;
                    }
                    else
                    {
                        iCount += cu.BasicFeeRow.Count;
                    }
                    if (iCount <= iRowCur && iRowCur < iCount + cu.ObjectiveRow.Count)
                    {
                        // Any objective index clears the whole objective group, not just the row
                        // hit.
                        cu.ObjectiveRow.Clear();                        
                        return;
                    }
                    else
                    {
                        iCount += cu.ObjectiveRow.Count;
                    }

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (iCount <= iRowCur && iRowCur < iCount + di.TreatmentRow.Count)
                        {                          
                            // Removing a diagnosis's only row removes the whole diagnosis unit, so
                            // this path leaves no diagnosis with an empty treatment list.
                            if(di.TreatmentRow.Count <= 1)
                            {
                                cu.DiagnosisUnitList.Remove(di);
                            }
                            else
                            {
                                di.TreatmentRow.RemoveAt(iRowCur - iCount);
                            }                            

                            // When that leaves the cure unit with no diagnoses and it is the day's
                            // only cure unit, the day is dropped as well. Each removal is followed
                            // by return, so no foreach continues over a list it just changed.
                            if (cu.DiagnosisUnitList.Count == 0 &&
                                du.CureUnitList.Count == 1)
                            {
                                _rows.Remove(du);
                            }
                            return;
                        }
                        else
                        {
                            iCount += di.TreatmentRow.Count;
                        }
                    }

                    // Extra fee rows are skipped without a hit test, so deleting at those
                    // positions does nothing. Plan rows come before medicine rows, as in
                    // GetTreatmentRow.
                    iCount += cu.ExtraFeeRow.Count;
                    if (iCount <= iRowCur && iRowCur < iCount + cu.PlanRow.Count)
                    {
                        // Any plan index clears every plan row of the cure unit.
                        cu.PlanRow.Clear();
                        return;
                    }
                    else if (iCount + cu.PlanRow.Count <= iRowCur &&
                        iRowCur < iCount + cu.PlanRow.Count + cu.MedicineRow.Count)
                    {
                        // Medicine offsets are measured after the plan rows. For example, iCount
                        // 10 and 2 plan rows put medicine rows at 12 onward, so iRowCur 13 removes
                        // medicine row 1.
                        cu.MedicineRow.RemoveAt(iRowCur - iCount - cu.PlanRow.Count);
                        return;
                    }
                    else
                    {
                        iCount += cu.MedicineRow.Count;
                        iCount += cu.PlanRow.Count;
                        iCount += cu.AccountRow.Count;
                    }
                }
            }
        }

        //処置行を削除
        public void DeleteTreatmentRow(TreatmentRow tr)
        {
            // Finds tr with == across basic fee, objective, diagnosis treatment, medicine and plan
            // rows, and removes only the first match; extra fee and account rows are not searched.
            // Unlike the index overload, it never removes an emptied diagnosis unit or day. Each
            // Remove is followed by return, so the enumeration stops before it touches the changed
            // list.
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (TreatmentRow tr2 in cu.BasicFeeRow)
                    {
                        if (tr2 == tr)
                        {
                            cu.BasicFeeRow.Remove(tr2);
                            return;
                        }
                    }
                    foreach (TreatmentRow tr2 in cu.ObjectiveRow)
                    {
                        if (tr2 == tr)
                        {
                            cu.ObjectiveRow.Remove(tr2);
                            return;
                        }
                    }

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        foreach (TreatmentRow tr2 in di.TreatmentRow)
                        {
                            if (tr2 == tr)
                            {
                                di.TreatmentRow.Remove(tr2);
                                return;
                            }
                        }
                    }
                    foreach (TreatmentRow tr2 in cu.MedicineRow)
                    {
                        if (tr2 == tr)
                        {
                            cu.MedicineRow.Remove(tr2);
                            return;
                        }
                    }
                    foreach (TreatmentRow tr2 in cu.PlanRow)
                    {
                        if (tr2 == tr)
                        {
                            cu.PlanRow.Remove(tr2);
                            return;
                        }
                    }
                }
            }
        }

        //傷病名の日付
        public DateTime GetDiagnosisUnitDate(DiagnosisUnit di)
        {
            // Returns the CureDate of the day holding di, found with ==, not the diagnosis's own
            // CureDate.
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {                
                    foreach (DiagnosisUnit di2 in cu.DiagnosisUnitList)
                    {
                        if(di == di2)
                        {
                            return du.CureDate;
                        }
                    }                    
                }
            }
            // Not found gives the default DateTime, which equals DateTime.MinValue.
            return new DateTime();
        }

        //自動作成される傷病名を抜き出す
        public void GetProgressDiagnosisUnit(ArrayList al)
        {
            // Fills al with copies of diagnoses whose cure ID never reached Completed, keeping one
            // per cure ID. Entries already in al block their cure IDs too. Every element of al
            // must be a DiagnosisUnit, or the cast in the foreach below throws.
            ArrayList dicuridList = new ArrayList();
            // diseaseList holds diagnoses whose sites carry one of the listed disease codes. Later
            // each candidate is checked against their tooth sets.
            List<DiagnosisUnit> diseaseList = new List<DiagnosisUnit>();

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        // A cure ID is excluded as soon as any of its diagnoses is completed,
                        // wherever that diagnosis lies in the karte.
                        if (di.Completed && !dicuridList.Contains(di.CureID))
                        {
                            dicuridList.Add(di.CureID);
                        }

                        if (di.Sites.GetDiseaseCodeNumber(
                            new int[] { 204, 205 /* 意見参考申し入れ */ }) > 0)
                        {
                            diseaseList.Add(di);
                        }                        
                    }
                }
            }


            #region 経過の自動作成（義歯経過処理なし）
            // bOverRide turns true once the backward walk has passed a cure unit with a first-fee
            // basic row. From then on, only diagnoses whose activity pack is in the group tested
            // below are copied.
            bool bOverRide = false;
            // Walks days, cure units and diagnoses from last to first. The first copy made for a
            // cure ID is therefore its last diagnosis in list order, and the cure ID check then
            // skips the earlier ones.
            for (int i = _rows.Count - 1; i >= 0; i--)
            {
                DailyUnit du = _rows[i];
                for (int j = du.CureUnitList.Count - 1; j >= 0; j--)
                {
                    CureUnit cu = du.CureUnitList[j];
                    for (int k = cu.DiagnosisUnitList.Count - 1; k >= 0; k--)
                    {
                        DiagnosisUnit di = cu.DiagnosisUnitList[k];

                        if (!dicuridList.Contains(di.CureID))
                        {
                            bool bSame = false;
                            // The cure ID check reads al itself, so copies added during this walk
                            // count too.
                            foreach (DiagnosisUnit element in al)
                            {
                                if (element.CureID == di.CureID)
                                {
                                    bSame = true;
                                    break;
                                }
                            }
                            // Diagnoses without sites are skipped, since Sites[0] is read below.
                            if (!bSame && di.Sites.Count > 0)//項目が無いことがある
                            {
                                // The activity pack comes from the master for this day's date. It
                                // may be null and is read only for its group name.
                                ActivityPack ap = MasterBase.GetActivityMaster(du.CureDate).GetActivityPack(di.ActivityName);
                                bool diseaseContain = false;    //経過作成する傷病名中を部位を含むものが存在するか
                                bool bMismatch = false;

                                foreach (DiagnosisUnit element in diseaseList)
                                {
                                    // A listed-code diagnosis counts when it is not older than the
                                    // candidate, its sites are not exactly the same, and its first
                                    // site has at least as many teeth. diseaseContain ends true
                                    // only if some such diagnosis holds every tooth of the
                                    // candidate's first site; the first one missing a tooth stops
                                    // the scan with false. Example: candidate teeth {A, B} against
                                    // {A, B, C} gives true; against {A, C} gives false.
                                    if (element.CureDate >= di.CureDate && //傷病名の部位指定の中で新しいものを採用しない
                                        element.Sites.ExactlySame(di.Sites) == false &&
                                        di.Sites[0].Teeth.Count <= element.Sites[0].Teeth.Count)
                                    {
                                        foreach (ToothSite store in di.Sites[0].Teeth)
                                        {
                                            if (!element.Sites[0].Teeth.Contain(store))
                                            {
                                                diseaseContain = false;
                                                bMismatch = true;
                                                break;
                                            }
                                            else
                                            {
                                                diseaseContain = true;
                                            }
                                        }
                                    }
                                    if (bMismatch)
                                    {
                                        break;
                                    }
                                }

                                // && binds tighter than ||, so this reads: no first-fee row passed
                                // yet, or the pack exists and its group name is the listed one. A
                                // candidate covered by a listed-code diagnosis is never copied.
                                if (bOverRide == false || ap != null && ap.GroupName == "義歯指導")//義歯は継続初診
                                {
                                    if (!diseaseContain)
                                    {
                                        // The copy carries the day's date and no treatment rows,
                                        // which lets GetDiagnosisUnit(DiagnosisUnit) map it back
                                        // to the live unit.
                                        DiagnosisUnit di2 = new DiagnosisUnit(di);
                                        di2.CureDate = du.CureDate;
                                        di2.TreatmentRow.Clear();
                                        al.Add(di2);
                                    }
                                }
                            }
                        }
                    }

                    // Tested after this cure unit's diagnoses, so the cure unit holding the
                    // first-fee row still has its own diagnoses copied under the earlier flag
                    // value.
                    foreach (TreatmentRow tr in cu.BasicFeeRow)
                    {
                        if (GlobalMethod.IsFirstFeeItem(tr))
                        {
                            bOverRide = true;
                            break;
                        }
                    }
                }
            }
            #endregion
        }

        //完了した傷病名を抜き出す
        public ArrayList GetCompletedDiagnosisUnit(Activity ab)
        {
            // Returns DiseaseHistoryItem objects, one per distinct site set, taken from completed
            // diagnoses whose activity name ab does not report through IsPActivity. For a repeated
            // site set, the later diagnosis in walk order overwrites Start and End, so the item
            // reflects the last completed match.
            ArrayList al = new ArrayList();
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (di.Completed && !ab.IsPActivity(di.ActivityName))
                        {
                            bool bNew = true;
                            foreach (DiseaseHistoryItem di2 in al)
                            {
                                if (di2.Sites.ExactlySame(di.Sites))
                                {
                                    // Start is the date of the first day holding any diagnosis
                                    // with this cure ID, and End is the day of the completed one.
                                    // GetStartDate rescans the whole tree on each call.
                                    di2.Start = GetStartDate(di.CureID);
                                    di2.End = du.CureDate;                                    
                                    bNew = false;
                                    break;
                                }
                            }
                            if (bNew)
                            {
                                DiseaseHistoryItem di2 = new DiseaseHistoryItem(di);
                                di2.Start = GetStartDate(di.CureID);
                                di2.End = du.CureDate;
                                al.Add(di2);
                            }
                        }
                    }
                }
            }
            return al;
        }

        //治療NoによるStartDateの取得
        private DateTime GetStartDate(int idCure)
        {
            // The first day in list order holding a diagnosis with idCure wins. DateTime.MinValue
            // is returned when none does.
            foreach (DailyUnit du in _rows)
            {
                foreach(CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (di.CureID == idCure)
                        {
                            return du.CureDate;                            
                        }
                    }
                }
            }
            return new DateTime();
        }

        /// <summary>
        /// 指定行が会計データかどうかを判定
        /// </summary>
        /// <param name="iRowCur"></param>
        /// <returns></returns>
        public bool IsAccountRow(int iRowCur)
        {
            // Skips every other group of a cure unit and tests only its account rows, which come
            // last, after basic fee, objective, treatment, extra fee, medicine and plan rows.
            // Example: 1 basic fee, 0 objective, 3 treatment, 0 extra fee, 1 medicine, 1 plan and
            // 2 account rows place the account rows at 6 and 7.
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    iRow += cu.BasicFeeRow.Count;
                    iRow += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        iRow += di.TreatmentRow.Count;
                    }

                    iRow += cu.ExtraFeeRow.Count;

                    iRow += cu.MedicineRow.Count;

                    iRow += cu.PlanRow.Count;

                    //治療全体の行番号
                    if (iRow <= iRowCur && iRowCur < iRow + cu.AccountRow.Count)
                    {
                        return true;
                    }
                    else
                    {
                        iRow += cu.AccountRow.Count;
                    }
                }
            }
            return false;
        }

        //傷病名を取り出す
        public DiagnosisUnit GetDiagnosisUnit(DiagnosisUnit diParam)
        {
            // Matches on cure ID, activity name and the day's CureDate rather than the diagnosis's
            // own, so a copy whose CureDate was set to its day's date maps back to the live unit.
            // DateTime equality includes the time part. Returns null when nothing matches.
            foreach (DailyUnit du in _rows)
            {
                foreach(CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (di.CureID == diParam.CureID &&
                            di.ActivityName == diParam.ActivityName &&
                            du.CureDate == diParam.CureDate)
                        {
                            return di;
                        }
                    }
                }
            }
            return null;
        }

        //傷病名の活動名
        public string GetLastActivityName(DiagnosisUnit di)
        {
            // Tracks the activity name of the latest preceding diagnosis with di's cure ID, and
            // returns it on reaching di, which is found with Equals. An empty string means di was
            // not found or no earlier diagnosis shares its cure ID.
            string strActivityName = "";
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    foreach (DiagnosisUnit di2 in cu.DiagnosisUnitList)
                    {
                        if (di2.Equals(di))
                        {
                            return strActivityName;
                        }
                        else if (di.CureID == di2.CureID)
                        {
                            strActivityName = di2.ActivityName;
                        }
                    }
                }
            }
            return "";
        }

        //DiagnosisUnitを行からを取り出す
        public DiagnosisUnit GetDiagnosisUnit(int iRowCur)
        {
            // One past the last row stands for the position after the grid and is answered with
            // the final diagnosis.
            if (iRowCur == GetRowCount())//DrawRowのベース
            {
                return GetLastDiagnosisUnit();
            } 

            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    // Basic fee and objective rows belong to the cure unit's first diagnosis;
                    // extra fee, medicine, plan and account rows belong to its last. A cure unit
                    // without diagnoses claims none of its rows, so the walk goes on and may end
                    // with null.
                    if (iRow <= iRowCur && iRowCur < iRow + cu.BasicFeeRow.Count && cu.DiagnosisUnitList.Count > 0)
                    {
                        return cu.DiagnosisUnitList[0];
                    }
                    iRow += cu.BasicFeeRow.Count;

                    if (iRow <= iRowCur && iRowCur < iRow + cu.ObjectiveRow.Count && cu.DiagnosisUnitList.Count > 0)
                    {
                        return cu.DiagnosisUnitList[0];
                    }
                    iRow += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count)
                        {
                            return di;
                        }
                        else if (iRow <= iRowCur && iRowCur < iRow + di.Sites.Count)
                        {
                            return di;
                        }
                        iRow += di.TreatmentRow.Count;
                    }
                    if (iRow <= iRowCur && iRowCur < iRow + cu.ExtraFeeRow.Count && cu.DiagnosisUnitList.Count > 0)
                    {
                        return cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
                    }
                    iRow += cu.ExtraFeeRow.Count;

                    if (iRow <= iRowCur && iRowCur < iRow + cu.MedicineRow.Count && cu.DiagnosisUnitList.Count > 0)
                    {
                        return cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
                    }
                    iRow += cu.MedicineRow.Count;

                    // Plan and account rows are tested as one span.
                    if (iRow <= iRowCur && iRowCur < iRow + cu.PlanRow.Count + cu.AccountRow.Count &&
                            cu.DiagnosisUnitList.Count > 0)
                    {
                        return cu.DiagnosisUnitList[cu.DiagnosisUnitList.Count - 1];
                    }
                    //治療全体の行番号
                    iRow += cu.PlanRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }
            return null;
        }

        //指定行が属するDiagnosisUnitのiRowを得る
        public int GetDiagnosisUnitRow(int iRowCur)
        {
            // Returns the first row index of the diagnosis that owns iRowCur, using the same
            // site-count widening as GetDiagnosisUnit(int). Basic fee and objective rows are never
            // tested, so they give -1, as does an index past the end. Example: 2 basic fee rows
            // and a diagnosis with 3 treatment rows; iRowCur 3 gives 2.
            int iRow = 0;
            int iDi = 0;
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    iRow += cu.BasicFeeRow.Count;
                    iRow += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        // iDi carries over across cure units, and the fallback after this loop
                        // returns it.
                        iDi = iRow;
                        if (iRow <= iRowCur && iRowCur < iRow + di.TreatmentRow.Count)
                        {
                            return iDi;
                        }
                        else if (iRow <= iRowCur && iRowCur < iRow + di.Sites.Count)
                        {
                            return iDi;
                        }
                        iRow += di.TreatmentRow.Count;
                    }
                    // Extra fee, plan, medicine and account rows report the start of the last
                    // diagnosis. A cure unit without diagnoses reports the previous value of iDi.
                    if (iRow <= iRowCur &&
                        iRowCur < iRow + cu.ExtraFeeRow.Count + cu.MedicineRow.Count + cu.PlanRow.Count + cu.AccountRow.Count)
                    {
                        return iDi;
                    }
                    iRow += cu.ExtraFeeRow.Count;
                    iRow += cu.MedicineRow.Count;
                    //治療全体の行番号
                    iRow += cu.PlanRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }
            return -1;
        }

        //指定行が投薬行に含まれるかを返す
        public bool IsMedicineRow(int iRowCur)
        {
            // Places medicine rows after basic fee, objective, all treatment, plan and extra fee
            // rows, with account rows after them. Example: 1 + 0 + 4 + 1 + 0 rows before put the
            // first medicine row at 5.
            int iRow = 0;

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    iRow += cu.BasicFeeRow.Count + cu.ObjectiveRow.Count +
                            cu.GetTreatmentRowCount() + cu.PlanRow.Count + cu.ExtraFeeRow.Count;

                    if (iRow <= iRowCur && iRowCur < iRow + cu.MedicineRow.Count)
                    {
                        return true;
                    }

                    iRow += cu.MedicineRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }
            return false;
        }

        public int GetMedicineRowIndex(CureUnit cuParam)
        {
            // Returns the first medicine row position of cuParam in that same order, even when it
            // has no medicine rows. Earlier cure units advance the count by their
            // GetRowCount(true). Returns -1 when no cure unit equals cuParam by ==.
            int iRow = 0;
            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    if (cu == cuParam)
                    {
                        return iRow + cu.BasicFeeRow.Count +
                            cu.ObjectiveRow.Count + cu.GetTreatmentRowCount() + cu.PlanRow.Count + cu.ExtraFeeRow.Count;
                    }
                    else
                    {
                        iRow += cu.GetRowCount(true/*bMono*/);
                    }
                }
            }
            return -1;
        }

        public int GetProsthesisManageTeethRowIndex(ProsthesisManageTeeth pmt)
        {
            // Returns the row of the first treatment row that meets all of these: it is not a
            // cancellation, it contains one of the listed item codes, its diagnosis has pmt's cure
            // ID, and its day's date part equals pmt.Start's, so time of day is ignored. Every
            // treatment row seen advances iRow, matching or not. Returns -1 when none matches.
            int iRow = 0;  //どこからがFeeRowから処置行になったか

            foreach (DailyUnit du in _rows)
            {
                foreach (CureUnit cu in du.CureUnitList)
                {
                    iRow += cu.BasicFeeRow.Count;
                    iRow += cu.ObjectiveRow.Count;

                    foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                    {
                        foreach (TreatmentRow tr in di.TreatmentRow)
                        {
                            if (du.CureDate.Date == pmt.Start.Date && di.CureID == pmt.CureID && !tr.IsCancellation && tr.Contain(new int[] { 2385, 2386, 2387 }) /*義歯指導料*/ )
                            {
                                return iRow;
                            }
                            iRow++;
                        }
                    }                    

                    iRow += cu.ExtraFeeRow.Count;
                    iRow += cu.MedicineRow.Count;
                    //治療全体の行番号
                    iRow += cu.PlanRow.Count;
                    iRow += cu.AccountRow.Count;
                }
            }

            return -1;  // ちょっと注意
        }

        public int GetRowIndexFromExamine(int iExamine)
        {
            // Returns the row of the iExamine-th non-cancelled treatment row that
            // GlobalMethod.IsPExamine accepts, counting from 1 and only on days dated on or after
            // GetFirstDate(). Earlier days add their whole GetRowCount() without being searched.
            // Example: with iExamine 2, the first qualifying row is passed over and the second
            // one's row is returned; iExamine 0 or below never matches and gives -1.
            int iRow = 0;   //どこからがFeeRowから処置行になったか
            int iExamCount = 0;
            DateTime de = GetFirstDate();
            foreach (DailyUnit du in _rows)
            {
                if(du.CureDate >= de)
                {
                    foreach (CureUnit cu in du.CureUnitList)
                    {
                        iRow += cu.BasicFeeRow.Count;
                        iRow += cu.ObjectiveRow.Count;

                        foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
                        {
                            foreach (TreatmentRow tr in di.TreatmentRow)
                            {
                                if (!tr.IsCancellation && GlobalMethod.IsPExamine(tr)/*行の内容確認*/)
                                {
                                    iExamCount++;
                                    //初回受付期間の判定を日付から行っているため注意
                                    if (iExamCount == iExamine)//Receipt側から注意
                                    {
                                        return iRow;
                                    }
                                }
                                iRow++;
                            }
                        }

                        iRow += cu.ExtraFeeRow.Count;
                        iRow += cu.MedicineRow.Count;

                        //治療全体の行番号
                        iRow += cu.PlanRow.Count;
                        iRow += cu.AccountRow.Count;
                    }                    
                }
                else
                {
                    iRow += du.GetRowCount();
                }
            }

            return -1;  // ちょっと注意
        }

        //指定CureUnitの所見行の位置を得る
        public bool GetObjectiveRowIndex(CureUnit cuParam, ref int index) {
            // Writes the position of cuParam's first objective row, just after its basic fee rows,
            // and returns true; the position is given even when the cure unit has no objective
            // rows. When cuParam is not found, index keeps the value passed in and false is
            // returned.
            int iRow = 0;
            foreach(DailyUnit du in _rows) {
                foreach(CureUnit cu in du.CureUnitList) {
                    if(cu == cuParam) {
                        index = iRow + cu.BasicFeeRow.Count;
                        return true;
                    }
                    iRow += cu.GetRowCount(true /*bMono*/);
                }
            }
            return false;
        }
        #endregion
    }
}
