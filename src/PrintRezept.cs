/*
 * Wraps a PrintRezeptBase implementation (built as PrintRezeptG1 for the target month) and
 * forwards printing, preview, counting and loading calls to it, while optionally turning each
 * saved rezept into CSV claim records through the nested CsvRece. Saving follows a fixed order:
 * BeginSaveRezeptPrintPage, then SaveRezeptPrintPage once per rezept, then EndSaveRezeptPrintPage,
 * which appends trailer records and writes the files. SaveCsv first folds related additional
 * treatment units into additional codes on their parent item. It then writes header,
 * tooth/disease, medicine, treatment, extra-fee and comment records in distinction-code order.
 * Nested structs read print-layout entries from binary readers, and nested serializable classes
 * hold the areas, items and pages laid out for printing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GarreRen.AllaRa.GovernmentMaster;

namespace GarreRen.AllaRa
{
  /// <summary>
  /// Dental Documentを印刷
  /// </summary>
  public class PrintRezept
  {
    /// <summary>
    /// Every public printing call is forwarded to this object; the constructor always sets it to a
    /// PrintRezeptG1 for the target month.
    /// </summary>
    PrintRezeptBase _pr;
    /// <summary>
    /// Target month, passed to CsvRece.BeginSaveRecord and used as the date for master group
    /// lookups in FakeAdditionalCode and AddAdditionalCode.
    /// </summary>
    DateTime _dtTarget;
    /// <summary>
    /// Null unless the constructor was asked for CSV output; Begin/End saving and SaveCsv check for
    /// null before using it.
    /// </summary>
    CsvRece _csv;
    /// <summary>
    /// Preview flag used only by Print; PrintRezeptData takes its own preview argument instead.
    /// </summary>
    bool _bPreview;
    /// <summary>
    /// 対象年月
    /// </summary>
    public DateTime TargetDate
    {
      get { return _dtTarget; }
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="dtTarget">対象年月</param>
    /// <param name="bToCsv">CSVを出力するかどうか</param>
    /// <param name="bPreview">プレビューかどうか</param>
    /// <param name="bListOnly">一覧のみかどうか</param>
    public PrintRezept(DateTime dtTarget, bool bToCsv, bool bPreview, bool bListOnly)
    {
      _dtTarget = dtTarget;
      _bPreview = bPreview;
      // The CSV writer is created only on request; bListOnly makes it keep every rezept in its
      // first list and skip the batch header and second list.
      if (bToCsv)
        _csv = new CsvRece(bListOnly);
      _pr = new PrintRezeptG1(dtTarget);
    }
    /// <summary>
    /// プレビューかどうかを設定
    /// </summary>
    /// <param name="bPreview"></param>
    public void SetRezeptPreview(bool bPreview)
    {
      // Only affects later Print calls, which pass this flag to the implementation.
      _bPreview = bPreview;
    }
    /// <summary>
    /// レセプト印刷項目を返す
    /// </summary>
    public RezeptPrintItemCollection GetRezeptPrintItems()
    {
      return _pr.GetRezeptPrintItems();
    }
    /// <summary>
    /// レセプト印刷項目を読み込む
    /// </summary>
    public bool LoadRezeptPrintItems()
    {
      return _pr.LoadRezeptPrintItems();
    }
    /// <summary>
    /// プレビューの準備
    /// </summary>
    public PrintDocument PrePreviewRezept()
    {
      return _pr.PrePreviewRezept();
    }
    /// <summary>
    /// レセプトデータのプレビュー
    /// </summary>
    public int PreviewRezeptData(string strCodeNumber, string strInsuranceType, string strTargetDate)
    {
      return _pr.PreviewRezeptData(strCodeNumber, strInsuranceType, strTargetDate);
    }
    /// <summary>
    /// レセプト印刷項目が空かどうか
    /// </summary>
    public bool EmptyRezeptPrintItems(DateTime dt)
    {
      return _pr.EmptyRezeptPrintItems(dt);
    }
    /// <summary>
    /// 社保の総括表フォームを返す
    /// </summary>
    public SocialInsuranceSummaryForm GetSocialInsuranceSummaryForm()
    {
      return _pr.GetNormalSocialInsuranceSummaryForm();
    }
    /// <summary>
    /// 国保の総括表フォームを返す
    /// </summary>
    public NationalInsuranceSummaryForm GetNationalInsuranceSummaryForm()
    {
      return _pr.GetNationalInsuranceSummaryForm();
    }
    /// <summary>
    /// 返戻分のレセプト印刷項目を結合
    /// </summary>
    /// <param name="al"></param>
    public void MergeReturnRezeptPrintItems(ArrayList al)
    {
      _pr.MergeReturnRezeptPrintItems(al);
    }
    /// <summary>
    /// レセプトデータを印刷
    /// </summary>
    public void PrintRezeptData(SelectedInsurance si, string[] strCodeNumbers, bool bPreview)
    {
      _pr.PrintRezeptData(si, strCodeNumbers, bPreview);
    }
    /// <summary>
    /// 保険種別ごとの件数を返す
    /// </summary>
    public bool GetCount(out int cSocial, out int cNational, out int cOld, out int cSocialPaper, out int cNationalPaper, out int cOldPaper)
    {
      // The six counts are filled by the implementation; the return value is passed through
      // unchanged.
      return _pr.GetCount(out cSocial, out cNational, out cOld, out cSocialPaper, out cNationalPaper, out cOldPaper);
    }
    /// <summary>
    /// 件数を返す
    /// </summary>
    public int GetCount()
    {
      return _pr.GetCount();
    }
    /// <summary>
    /// 問題のあるレセプトの一覧を返す
    /// </summary>
    public ArrayList GetRezeptProblemItemList(SelectedInsurance si)
    {
      return _pr.GetRezeptProblemItemList(si);
    }
    /// <summary>
    /// レセプト印刷ページの保存開始
    /// </summary>
    /// <param name="dtSubmit">提出月</param>
    public void BeginSaveRezeptPrintPage(DateTime dtSubmit)
    {
      // The implementation starts its own save first; the CSV writer then gets the target month
      // and the submit month, and a zero-tick dtSubmit makes it use the target month plus one.
      _pr.BeginSaveRezeptPrintPage();
      if (_csv != null)
        _csv.BeginSaveRecord(_dtTarget, dtSubmit);
    }
    /// <summary>
    /// レセプト印刷ページを保存
    /// </summary>
    public RezeptPrintItem SaveRezeptPrintPage(string strPathName, RezeptPrintData rpd, RezeptTargetDateItem LateRequestItem)
    {
      // Whatever item the implementation returns drives the CSV conversion; a null item means no
      // CSV records for this rezept.
      RezeptPrintItem rpi = _pr.SaveRezeptPrintPage(strPathName, rpd, LateRequestItem);
      SaveCsv(rpi, rpd);
      return rpi;
    }
    /// <summary>
    /// CSVの内容を返す
    /// </summary>
    public List<string> GetCsvContents(RezeptPrintData rpd)
    {
      // Runs the same conversion as a real save with no path and no late-request item; the
      // instance must have been built with CSV output, because _csv is read directly here.
      RezeptPrintItem rpi = _pr.SaveRezeptPrintPage(null, rpd, null);
      SaveCsv(rpi, rpd);
      // Returns the first list only, which holds social-insurance rezepts, or every rezept in
      // list-only mode.
      return _csv.GetCsvList();
    }
    /// <summary>
    /// CSVのレコードを保存
    /// </summary>
    void SaveCsv(RezeptPrintItem rpi, RezeptPrintData rpd)
    {
      // Nothing is written when the implementation returned no item or CSV output is off.
      if (rpi == null || _csv == null)
        return;
      // The header goes first because it also increments the per-list rezept counter and score
      // total that the RE record and the trailer use.
      _csv.SaveHeaderRecord(rpd, rpi);
      // Laughing-gas entries are consumed in order, one for each treatment whose item code is
      // 2011, in both passes below.
      ArrayList alGas = rpd.GetLaughingGas(false);
      // Each tooth collection produces HS records pairing teeth with disease names.
      ArrayList alTeeth = GetToothCollection();
      foreach (SiteUnitCollection sus in alTeeth)
      {
        _csv.SaveSitesRecord(rpd, sus);
      }
      TreatmentUnitCollection tus = rpd.GetTreatmentUnits();
      // tis runs parallel to tus; an entry stays null when its unit is not converted, and the
      // second pass skips those.
      TreatmentItem[] tis = new TreatmentItem[tus.Count];
      // First pass: build each unit's item with its additional codes folded in and default numeric
      // data filled.
      int iGas = 0;
      // 加算コードを整える
      for (int iIdx = 0; iIdx < tus.Count; iIdx++)
      {
        TreatmentUnit tu = tus[iIdx];
        // A unit is converted only when it has a code and is either a comment code or carries a
        // positive score; units zeroed earlier by FakeAdditionalCode fail the first test.
        if (tu.CodeNumber > 0 && (GlobalMethod.IsComment(tu.CodeNumber) || tu.Score > 0))
        {
          // The master item is wrapped in a new TreatmentItem before additional codes are attached
          // to it.
          TreatmentItem ti = new TreatmentItem(MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber));
          if (ti != null)
          {
            float fDuration = 0;
            // For item 2011 the next gas entry's Duration minus 30 becomes the value given to
            // folded additional codes; e.g. 75 gives 45, while 30 or less gives zero or below,
            // which FakeAdditionalCode ignores.
            if (ti.CodeNumber == 2011 && iGas < alGas.Count)
              fDuration = (alGas[iGas++] as PrintLaughingGas).Duration - 30f;
            // Folding zeroes the code number of every absorbed unit in tus, so later iterations of
            // both passes no longer treat those units as separate treatments.
            tis[iIdx] = FakeAdditionalCode(ti, tus, tu, fDuration);
            for (int iRecord = 0; iRecord < tis[iIdx].UniversalTreatmentRecords.Length; iRecord++)
            {
              UniversalTreatmentRecord utr = tis[iIdx].UniversalTreatmentRecords[iRecord];
              ContentRecord cr = GovernmentMasterBase.GetTreatmentMasterDef(tu.CureDate).GetContentRecord(utr.CodeNumber.ToString());
              // A record whose master content has a positive notch-table value and no numeric data
              // gets 1 as its numeric data.
              if (!cr.IsEmpty && cr.GetContentInt(TreatmentField.NotchTable) > 0 && !utr.NumericData.HasValue)
                tis[iIdx].UniversalTreatmentRecords[iRecord].NumericData = 1f;
              for (int iCode = 0; iCode < utr.UniversalTreatmentAdditionalCode.Length; iCode++)
              {
                UniversalTreatmentAdditionalCode utac = utr.UniversalTreatmentAdditionalCode[iCode];
                cr = GovernmentMasterBase.GetAdditionalContentRecord(utac.Code, tu.CureDate);
                // The same rule for additional codes uses the unit's Multiple instead of 1; e.g.
                // Multiple 3 gives 3.0.
                if (!cr.IsEmpty && cr.GetContentInt(TreatmentField.NotchTable) > 0 && !utac.NumericData.HasValue)
                  tis[iIdx].UniversalTreatmentRecords[iRecord].UniversalTreatmentAdditionalCode[iCode].NumericData = (float)tu.Multiple;
              }
            }
          }
        }
      }
      // 診療行為を記録
      int iDistPrev = 0;
      // Second pass writes the records; iDistPrev holds the distinction code of the last written
      // item so each medicine block (21, 44, 54) is emitted once, as the codes pass it, and
      // bExtraFee keeps the extra-fee block to a single output.
      bool bExtraFee = true;
      // Dated X-ray comments are written only for the first item 706.
      bool bXRayComment = true;
      // Reset so the gas entries pair up with the 2011 items in the same order as in the first
      // pass.
      iGas = 0;
      // Index of the last converted item, or -1 when none; the extra-fee block falls back to being
      // written after it.
      int iLast = GetLastIndex(tis);
      for (int iIdx = 0; iIdx < tus.Count; iIdx++)
      {
        TreatmentUnit tu = tus[iIdx];
        // May be forced to 1 below when the unit's count moves onto an additional code.
        int iMultiple = tu.Multiple;
        // Units skipped in the first pass, or items with distinction code 0, write nothing and
        // leave iDistPrev unchanged.
        if (tu.CodeNumber > 0 && tis[iIdx] != null && tis[iIdx].DistinctionCode > 0)
        {
          // Items 2533 to 2535 are rewritten into one record with code 313000550 plus a single
          // DM00n additional code.
          if (tis[iIdx].CodeNumber >= 2533 && tis[iIdx].CodeNumber <= 2535)
          {
            TreatmentItem tiCopy = new TreatmentItem(tis[iIdx]);
            // Only single-record items are rewritten; otherwise the copy is stored unchanged.
            if (tiCopy.UniversalTreatmentRecords.Length == 1)
            {
              int iDM = 8;
              // For these codes iDM is code − 2532 + 4, so 2533, 2534 and 2535 give 5, 6 and 7,
              // and the additional code becomes "DM005", "DM006" or "DM007".
              if (tis[iIdx].CodeNumber > 2532)
                iDM = tis[iIdx].CodeNumber - 2532 + 4;
              tiCopy.UniversalTreatmentRecords[0].CodeNumber = 313000550;
              tiCopy.UniversalTreatmentRecords[0].UniversalTreatmentAdditionalCode = new UniversalTreatmentAdditionalCode[1];
              tiCopy.UniversalTreatmentRecords[0].UniversalTreatmentAdditionalCode[0].Code = string.Format("DM00{0}", iDM);
              // The unit's Multiple is carried on the additional code, the record's own numeric
              // data is cleared, and the record count passed on becomes 1.
              tiCopy.UniversalTreatmentRecords[0].UniversalTreatmentAdditionalCode[0].NumericData = (float)tu.Multiple;
              tiCopy.UniversalTreatmentRecords[0].NumericData = null;
              iMultiple = 1;
            }
            tis[iIdx] = tiCopy;
          }
          // Medicine blocks whose target code lies above iDistPrev and at or below this item's
          // code are written before the item; e.g. previous 13 and current 44 write dose (21) and
          // special/other (44) medicines but not 54.
          SaveMedicineReocrd(21, iDistPrev, rpd, tis[iIdx].DistinctionCode, MedicineType.Dose);
          SaveMedicineReocrd(44, iDistPrev, rpd, tis[iIdx].DistinctionCode, MedicineType.Special);
          SaveMedicineReocrd(44, iDistPrev, rpd, tis[iIdx].DistinctionCode, MedicineType.Other);
          SaveMedicineReocrd(54, iDistPrev, rpd, tis[iIdx].DistinctionCode, MedicineType.OAct);
          ToothCollection teeth = null;
          // Teeth are attached only to comment codes, or to items that print teeth other than
          // 1077, and only from the first site when it has teeth.
          if (GlobalMethod.IsComment(tu.CodeNumber) || tis[iIdx].PrintTooth && tis[iIdx].CodeNumber != 1077)
          {
            if (tis[iIdx].PrintTooth && tu.Sites != null && tu.Sites.Count > 0 && tu.Sites[0].Teeth.Count > 0)
              teeth = tu.Sites[0].Teeth;
          }
          int iScore = 0;
          // When Outline[28] is "0", the item's score is computed on the karte's unset date and
          // overrides every record's score in SaveTreatmentRecord; otherwise 0 lets that method
          // compute scores itself.
          if (rpd.Outline[28] == "0")
          {
            DateTime dtUnset = rpd.Karte.GetUnsetDate(rpd.TargetDate);
            iScore = tis[iIdx].GetScore(dtUnset, AdditionalType.None);
          }
          _csv.SaveTreatmentRecord(rpd, tis[iIdx], iScore, iMultiple, teeth, tu);
          // An item with teeth is followed by a CO record with code 810000001 carrying the item's
          // rezept name and the teeth.
          if (teeth != null)
          {
            int iDistCode = tis[iIdx].DistinctionCode;
            string strName = tis[iIdx].GetSafeName(MasterName.Rezept);
            List<string> list = _csv.GetList(rpd);
            char chDivision = CsvReceUtil.GetInsuranceDivision(rpd, false);
            list.Add(CsvReceUtil.GenerateCORecord(iDistCode, chDivision, 810000001, strName, teeth));
          }
          // 撮影日のコメント
          if (bXRayComment && tis[iIdx].CodeNumber == 706)
          {
            TreatmentRowCollection trs = rpd.GetOtherAreaComment(GlobalMethod.GetXRayOtherAreaCommentCodeNumber());
            foreach (TreatmentRow tr in trs)
            {
              if (tr.Comment.Tag is DateTime)
              {
                string strDay = ((DateTime)tr.Comment.Tag).Day.ToString().PadLeft(2, '0');
                strDay = Util.WideString(strDay);
                _csv.SaveRecord(rpd, CsvReceUtil.GenerateCORecord(31, CsvReceUtil.GetInsuranceDivision(rpd, tu.ExcludePublicInsuranceTarget), tr.Comment.GovernmentMasterCodenumber, strDay, null));
              }
            }
            bXRayComment = false;
          }
          // The gas IY and TO records follow item 2011, using the same entry that supplied the
          // duration in the first pass.
          if (tis[iIdx].CodeNumber == 2011 && iGas < alGas.Count)
          {
            SaveLaughingGasReocrd(rpd, tis[iIdx], alGas[iGas] as PrintLaughingGas, tu.CureDate);
            iGas++;
          }
          // 加算
          if (bExtraFee)
          {
            // Extra fees are written after the last item, or earlier after the item whose next
            // entry exists and has distinction code 44 or higher; && binds tighter than ||, and
            // iIdx + 1 stays in range because iIdx is below iLast in that case.
            if (iIdx == iLast || tis[iIdx + 1] != null && 44 <= tis[iIdx + 1].DistinctionCode)
            {
              char ch = CsvReceUtil.GetInsuranceDivision(rpd, tu.ExcludePublicInsuranceTarget);
              TreatmentRowCollection trsFee = rpd.GetExtraFeeUnit();
              foreach (TreatmentRow tr in trsFee)
              {
                ExtraFeeItem efi = (ExtraFeeItem)tr.ExtraData;
                AdditionalType at = Util.GetAdditionalType(efi.ExtraFeeType);
                // The row's Tag holds the fee as an int; rows with zero or a negative fee are
                // skipped.
                int iFee = (int)tr.Tag;
                if (iFee > 0)
                {
                  for (int iUnit = 0; iUnit < tr.TreatmentUnitList.Count; iUnit++)
                  {
                    TreatmentUnit tuFee = tr.TreatmentUnitList[iUnit];
                    TreatmentItem tiFee = MasterBase.Master.Treatment.GetTreatmentItem(tuFee.CodeNumber);
                    if (tiFee != null)
                    {
                      // Additional codes for the fee's type are attached and sorted before the
                      // first record is written.
                      tiFee = AddAdditionalCode(tiFee, at);
                      if (tiFee.UniversalTreatmentRecords.Length > 0)
                      {
                        // Each unit becomes an SS record with count 1; only the first carries
                        // distinction 44 and only the last carries the fee, e.g. three units with
                        // fee 50 give (44, 0), (0, 0), (0, 50).
                        _csv.SaveRecord(rpd, CsvReceUtil.GenerateSSRecord(iUnit == 0 ? 44 : 0, ch, iUnit == tr.TreatmentUnitList.Count - 1 ? iFee : 0, 1, tiFee.UniversalTreatmentRecords[0], tu.CureDate));
                      }
                    }
                  }
                }
              }
              // Set after the first time the placement test passes, even when the fee rows
              // produced no records.
              bExtraFee = false;
            }
          }
          iDistPrev = tis[iIdx].DistinctionCode;
        }
      }
      // Blocks never reached by the items are written at the end by passing the target as the
      // current code; e.g. a last item of 13 writes all four medicine kinds, and a last item of 44
      // writes only OAct.
      if (iDistPrev < 21)
      {
        SaveMedicineReocrd(21, iDistPrev, rpd, 21, MedicineType.Dose);
      }
      if (iDistPrev < 44)
      {
        SaveMedicineReocrd(44, iDistPrev, rpd, 44, MedicineType.Special);
        SaveMedicineReocrd(44, iDistPrev, rpd, 44, MedicineType.Other);
      }
      if (iDistPrev < 54)
      {
        SaveMedicineReocrd(54, iDistPrev, rpd, 54, MedicineType.OAct);
      }
      // カルテのコメント
      foreach (KarteComment kc in rpd.KarteComments)
      {
        // Comments without a master code are written as free text with code 810000001.
        int iCode = kc.GovernmentMasterCodenumber > 0 ? kc.GovernmentMasterCodenumber : 810000001;
        string[] strTexts;
        // Free text keeps the whole comment with ☆ removed; coded comments are split on ☆ into
        // parts, and each part is paired by index with the comment's sites.
        if (iCode == 810000001)
        {
          strTexts = new string[1];
          strTexts[0] = kc.Text.Replace("☆", "");
        }
        else
        {
          strTexts = kc.Text.Split(new char[] { '☆' }, StringSplitOptions.RemoveEmptyEntries);
        }
        for (int iText = 0; iText < strTexts.Length; iText++)
        {
          // Removes "、", "？" and line breaks from each part, then trims it.
          strTexts[iText] = strTexts[iText].Replace("、", "");
          strTexts[iText] = strTexts[iText].Replace("？", "");
          strTexts[iText] = strTexts[iText].Replace("\r\n", "").Trim();
        }
        char chDivision = CsvReceUtil.GetInsuranceDivision(rpd, false);
        for (int iText = 0; iText < strTexts.Length; iText++)
        {
          ToothCollection teeth = null;
          if (iText < kc.Sites.Count)
            teeth = kc.Sites[iText].Teeth;
          string strText = strTexts[iText];
          // Only codes 810000001 and 830000040 keep their text; any other code writes an empty
          // text field beside the code.
          switch (iCode)
          {
            case 810000001: break;
            case 830000040: break;
            default: strText = ""; break;
          }
          string strRecord = CsvReceUtil.GenerateCORecord(99, chDivision, iCode, strText, teeth);
          // A record identical to one in the trailing run of records with the same two-letter
          // prefix is not written again.
          if (!_csv.Contain(rpd, strRecord))
            _csv.SaveRecord(rpd, strRecord);
        }
      }
      // Adds the rezept to the prefecture-specific lists when that output applies.
      _csv.SaveSpecialPublic(rpi);
    }
    /// <summary>
    /// 最後の有効な診療行為の添え字を返す
    /// </summary>
    int GetLastIndex(TreatmentItem[] tis)
    {
      // Scans from the end; returns -1 when every entry is null, so the caller's last-index test
      // never matches.
      for (int iIdx = tis.Length - 1; iIdx >= 0; iIdx--)
      {
        if (tis[iIdx] != null)
          return iIdx;
      }
      return -1;
    }
    /// <summary>
    /// 薬剤のレコードを保存
    /// </summary>
    /// <param name="iDistTarget">記録する区分</param>
    /// <param name="iDistPrev">直前の区分</param>
    /// <param name="rpd"></param>
    /// <param name="iDistCur">現在の区分</param>
    /// <param name="mt">薬剤の種類</param>
    void SaveMedicineReocrd(int iDistTarget, int iDistPrev, RezeptPrintData rpd, int iDistCur, MedicineType mt)
    {
      // Writes only when the target code lies after the previous item's code and at or before the
      // current one, which makes each block appear exactly once in code order.
      if (iDistPrev < iDistTarget && iDistTarget <= iDistCur)
      {
        // Each group's first record carries the target distinction code and the rest carry 0,
        // because iDist is cleared after the first record.
        ArrayList al = rpd.GetMedicineRecords(mt, true);
        foreach (MedicineRecordBaseCollection mrbs in al)
        {
          int iDist = iDistTarget;
          for (int iIdx = 0; iIdx < mrbs.Count; iIdx++)
          {
            MedicineRecordBase mrb = mrbs[iIdx];
            MedicineClassify mc = mrb.Classify;
            // Other medicines are always recorded as dental-only, and the OAct classification is
            // recorded as None.
            if (mt == MedicineType.Other)
              mc = MedicineClassify.DentalOnly;
            if (mc == MedicineClassify.OAct)
              mc = MedicineClassify.None;
            string str;
            // Groups of two or more starting with an Internal or Once record are written as mixed;
            // the mixed-drug value is computed only on the group's last record and is 0 on the
            // others.
            if (mrbs.Count > 1 && (mrbs[0].Classify == MedicineClassify.Internal || mrbs[0].Classify == MedicineClassify.Once))
            {
              int iMixed = 0;
              if (mrbs.Count - 1 == iIdx)
                iMixed = GlobalMethod.CalcMixedDrug(rpd.TargetDate, mrbs);
              str = CsvReceUtil.GenerateIYRecord(iDist, CsvReceUtil.GetInsuranceDivision(rpd, false), mrbs.CureDate, mrb, mc, true, iMixed);
            }
            else
            {
              str = CsvReceUtil.GenerateIYRecord(iDist, CsvReceUtil.GetInsuranceDivision(rpd, false), mrbs.CureDate, mrb, mc, false, 0);
            }
            _csv.SaveRecord(rpd, str);
            if (iDistTarget == 44)
            {
              // In the 44 block, records with codes 620006554 or 689530014 are followed by a CO
              // record with a fixed text and the teeth rezept data holds for that medicine.
              if (mrb.CodeNumber == 620006554 || mrb.CodeNumber == 689530014)
              {
                str = CsvReceUtil.GenerateCORecord(44, CsvReceUtil.GetInsuranceDivision(rpd, false), 810000001, "特定薬剤部位", rpd.GetSpecialMedicineTeeth(mrb.CodeNumber));
                _csv.SaveRecord(rpd, str);
              }
            }
            iDist = 0;
          }
        }
      }
    }
    /// <summary>
    /// 笑気のレコードを保存
    /// </summary>
    void SaveLaughingGasReocrd(RezeptPrintData rpd, TreatmentItem ti, PrintLaughingGas plg, DateTime dtTarget)
    {
      // An IY record for the gas, followed by its TO record, both dated on the treatment's cure
      // date.
      string str = CsvReceUtil.GenerateIYRecord(CsvReceUtil.GetInsuranceDivision(rpd, false), dtTarget, plg);
      _csv.SaveRecord(rpd, str);
      str = CsvReceUtil.GenerateTORecord(CsvReceUtil.GetInsuranceDivision(rpd, false), plg, dtTarget);
      _csv.SaveRecord(rpd, str);
    }
    /// <summary>
    /// 同じ診療行為に属する加算を加算コードとして付け加える
    /// </summary>
    TreatmentItem FakeAdditionalCode(TreatmentItem ti, TreatmentUnitCollection tus, TreatmentUnit tu, float fDuration)
    {
      // For each record with master content, sets numeric data from a matching unit, folds in
      // rule, note and material additional groups, then adds the unit's own additional-type codes;
      // ti is replaced as codes accumulate.
      if (ti.UniversalTreatmentRecords != null)
      {
        for (int iRecord = 0; iRecord < ti.UniversalTreatmentRecords.Length; iRecord++)
        {
          UniversalTreatmentRecord utr = ti.UniversalTreatmentRecords[iRecord];
          ContentRecord cr = GovernmentMasterBase.GetTreatmentMasterDef(tu.CureDate).GetContentRecord(utr.CodeNumber.ToString());
          if (!cr.IsEmpty)
          {
            if (cr.GetContentInt(TreatmentField.NotchTable) > 0)
            {
              // SaveMultiple returns null when no unit with the same Order matches this record's
              // code, and then numeric data is left as it is.
              float? fMultiple = SaveMultiple(ti, tus, utr.CodeNumber, tu);
              if (fMultiple.HasValue)
              {
                // The value is tu.Multiple, or 1 when the matching unit's value equals it; e.g.
                // tu.Multiple 2 with SaveMultiple 2 gives 1, and with SaveMultiple 3 gives 2.
                float fValue = tu.Multiple;
                if (fMultiple.Value == tu.Multiple)
                  fValue = 1f;
                utr.NumericData = fValue;
              }
            }
            string strGroup = cr.GetContentString(TreatmentField.RuleAdditionalGroup);
            // Rule groups are folded only for the listed group codes; other rule groups are
            // ignored.
            if (strGroup == "A011" || strGroup == "A012" || strGroup == "A013" || strGroup == "A030" || strGroup == "A031" || strGroup == "A032" || strGroup == "A034")
            {
              if (strGroup.Length == 4 && strGroup != "0000")
              {
                // Each master row gives the folded unit's item code in column 3 and the additional
                // code string in column 2.
                List<string[]> listRule = GovernmentMasterBase.GetContents(strGroup, _dtTarget);
                foreach (string[] strs in listRule)
                {
                  int iCode = Util.IntFromString(strs[3]);
                  ti = FakeAdditionalCode(ti, tus, iRecord, iCode, strs[2], fDuration, tu, listRule);
                }
              }
            }
            strGroup = cr.GetContentString(TreatmentField.NoteAdditionalGroup);
            // Note and material groups are used whenever the group field is four characters and
            // not "0000".
            if (strGroup.Length == 4 && strGroup != "0000")
            {
              List<string[]> listNote = GovernmentMasterBase.GetContents(strGroup, _dtTarget);
              foreach (string[] strs in listNote)
              {
                int iCode = Util.IntFromString(strs[3]);
                ti = FakeAdditionalCode(ti, tus, iRecord, iCode, strs[2], fDuration, tu, listNote);
              }
            }
            strGroup = cr.GetContentString(TreatmentField.MaterialAdditionalGroup);
            if (strGroup.Length == 4 && strGroup != "0000")
            {
              List<string[]> listMaterial = GovernmentMasterBase.GetContents(strGroup, _dtTarget);
              foreach (string[] strs in listMaterial)
              {
                int iCode = Util.IntFromString(strs[3]);
                ti = FakeAdditionalCode(ti, tus, iRecord, iCode, strs[2], fDuration, tu, listMaterial);
              }
            }
            // Runs once for each record with master content, and each call covers all records of
            // the item.
            ti = AddAdditionalCode(ti, tu.AdditionalType);
          }
        }
      }
      return ti;
    }
    /// <summary>
    /// 加算の種類に応じた加算コードを付け加え、並べ替える
    /// </summary>
    TreatmentItem AddAdditionalCode(TreatmentItem ti, AdditionalType at)
    {
      // With None nothing is added and the codes are only sorted.
      if (at != AdditionalType.None)
      {
        // Additional codes are added on a new TreatmentItem, so the item passed in is not the one
        // receiving them.
        ti = new TreatmentItem(ti);
        for (int iRecord = 0; iRecord < ti.UniversalTreatmentRecords.Length; iRecord++)
        {
          ti.UniversalTreatmentRecords[iRecord].UniversalTreatmentAdditionalCode = ti.UniversalTreatmentRecords[iRecord].AddAdditionalCode(at, _dtTarget);
        }
      }
      if (ti.UniversalTreatmentRecords != null)
      {
        for (int iRecord = 0; iRecord < ti.UniversalTreatmentRecords.Length; iRecord++)
        {
          ti.UniversalTreatmentRecords[iRecord].UniversalTreatmentAdditionalCode = SortUniversalTreatmentAdditionalCode(ti.UniversalTreatmentRecords[iRecord]);
        }
      }
      return ti;
    }
    /// <summary>
    /// 指定した加算コードを付け加える
    /// </summary>
    TreatmentItem FakeAdditionalCode(TreatmentItem ti, TreatmentUnitCollection tus, int idx, int iAdditionalCodeNumber, string strCode, float fDuration, TreatmentUnit tu, List<string[]> list)
    {
      // Every early exit returns the input item; the new item is returned only when a matching
      // unit was found.
      if (ti.UniversalTreatmentRecords == null)
        return ti;
      TreatmentItem tiRet = new TreatmentItem(ti);
      UniversalTreatmentRecord utr = tiRet.UniversalTreatmentRecords[idx];
      // For these CI and EN codes, nothing is added when the record already has any code listed in
      // the same group, so a group contributes at most one code.
      if (strCode == "CI002" || strCode == "CI003" || strCode == "CI004" || strCode == "EN014" || strCode == "EN015" || strCode == "EN016" || strCode == "EN017" || strCode == "EN018")
      {
        if (0 < utr.UniversalTreatmentAdditionalCode.Length)
        {
          foreach (UniversalTreatmentAdditionalCode utac in utr.UniversalTreatmentAdditionalCode)
          {
            foreach (string[] strs in list)
            {
              if (utac.Code == strs[2])
                return ti;
            }
          }
        }
      }
      // CM003, CM004 and CM005 exclude each other: once one is present, no other is added.
      if (strCode == "CM003" || strCode == "CM004" || strCode == "CM005")
      {
        if (0 < utr.UniversalTreatmentAdditionalCode.Length)
        {
          foreach (UniversalTreatmentAdditionalCode utac in utr.UniversalTreatmentAdditionalCode)
          {
            if (utac.Code == "CM003" || utac.Code == "CM004" || utac.Code == "CM005")
              return ti;
          }
        }
      }
      foreach (TreatmentUnit tuAdd in tus)
      {
        TreatmentItem tiAdd = MasterBase.Master.Treatment.GetTreatmentItem(tuAdd.CodeNumber);
        // The matching unit must be a unit whose master item's first record has the group's code
        // number and must share tu's Order.
        if (tiAdd != null && tiAdd.UniversalTreatmentRecords != null && tiAdd.UniversalTreatmentRecords.Length > 0 && tiAdd.UniversalTreatmentRecords[0].CodeNumber == iAdditionalCodeNumber && tu.Order == tuAdd.Order)
        {
          if (tiRet.UniversalTreatmentRecords.Length > 0)
          {
            // The array is grown by one, keeping existing codes in order, so the new code always
            // lands in the last slot.
            if (utr.UniversalTreatmentAdditionalCode.Length == 0)
            {
              utr.UniversalTreatmentAdditionalCode = new UniversalTreatmentAdditionalCode[1];
            }
            else
            {
              int iLength = utr.UniversalTreatmentAdditionalCode.Length;
              UniversalTreatmentAdditionalCode[] utacs = new UniversalTreatmentAdditionalCode[iLength];
              Array.Copy(utr.UniversalTreatmentAdditionalCode, utacs, iLength);
              utr.UniversalTreatmentAdditionalCode = new UniversalTreatmentAdditionalCode[iLength + 1];
              Array.Copy(utacs, utr.UniversalTreatmentAdditionalCode, iLength);
            }
            float? fValue = null;
            int iNotch = 0;
            ContentRecord cr = GovernmentMasterBase.GetTreatmentMasterDef(tu.CureDate).GetContentRecord(iAdditionalCodeNumber.ToString());
            if (!cr.IsEmpty)
              iNotch = cr.GetContentInt(TreatmentField.NotchTable);
            // The value is set when the code has a notch table, or when the unit's count is above
            // 1 and differs from tu's; equal counts give 1, e.g. tu 1 and unit 3 give 3, while a
            // notch-table code with both at 2 gives 1.
            if (iNotch > 0 || tuAdd.Multiple > 1 && tu.Multiple != tuAdd.Multiple)
            {
              fValue = (float)tuAdd.Multiple;
              if (tu.Multiple == tuAdd.Multiple)
                fValue = 1f;
            }
            // A positive laughing-gas duration replaces any count-based value.
            if (fDuration > 0)
              fValue = fDuration;
            utr.UniversalTreatmentAdditionalCode[utr.UniversalTreatmentAdditionalCode.Length - 1] = new UniversalTreatmentAdditionalCode(strCode, fValue);
          }
          // Zeroing the unit's code marks it as consumed, so it is not folded twice and SaveCsv
          // does not write it as its own treatment.
          tuAdd.CodeNumber = 0;
          tiRet.UniversalTreatmentRecords[idx] = utr;
          return tiRet;
        }
      }
      return ti;
    }
    /// <summary>
    /// 指定した文字で始まる加算コードをリストに追加
    /// </summary>
    void AddLocalList(char ch, List<UniversalTreatmentAdditionalCode> list, UniversalTreatmentAdditionalCode[] utacs)
    {
      foreach (UniversalTreatmentAdditionalCode utac in utacs)
      {
        // Reads the first character, so every code must be non-empty.
        if (utac.Code[0] == ch)
          list.Add(utac);
      }
    }
    /// <summary>
    /// 加算コードを並べ替える
    /// </summary>
    UniversalTreatmentAdditionalCode[] SortUniversalTreatmentAdditionalCode(UniversalTreatmentRecord utr)
    {
      UniversalTreatmentAdditionalCode[] utacs = utr.UniversalTreatmentAdditionalCode;
      // Arrays of two or more are rebuilt in prefix order C, A, B, D, E, and codes starting with
      // other letters are left out; e.g. {"A1","CM003","Z9"} becomes {"CM003","A1"}.
      if (utacs != null && utacs.Length > 1)
      {
        List<UniversalTreatmentAdditionalCode> list = new List<UniversalTreatmentAdditionalCode>();
        AddLocalList('C', list, utacs);
        AddLocalList('A', list, utacs);
        AddLocalList('B', list, utacs);
        AddLocalList('D', list, utacs);
        AddLocalList('E', list, utacs);
        return list.ToArray();
      }
      return utacs;
    }
    /// <summary>
    /// 加算の回数を返す
    /// </summary>
    float? SaveMultiple(TreatmentItem ti, TreatmentUnitCollection tus, int iAdditionalCodeNumber, TreatmentUnit tu)
    {
      // Uses the same match and value rule as FakeAdditionalCode but changes nothing; returns null
      // when no unit matches or the rule gives no value.
      foreach (TreatmentUnit tuAdd in tus)
      {
        TreatmentItem tiAdd = MasterBase.Master.Treatment.GetTreatmentItem(tuAdd.CodeNumber);
        if (tiAdd != null && tiAdd.UniversalTreatmentRecords != null && tiAdd.UniversalTreatmentRecords.Length > 0 && tiAdd.UniversalTreatmentRecords[0].CodeNumber == iAdditionalCodeNumber && tu.Order == tuAdd.Order && ti.UniversalTreatmentRecords.Length > 0)
        {
          float? fRet = null;
          int iNotch = 0;
          ContentRecord cr = GovernmentMasterBase.GetTreatmentMasterDef(tu.CureDate).GetContentRecord(iAdditionalCodeNumber.ToString());
          if (!cr.IsEmpty)
            iNotch = cr.GetContentInt(TreatmentField.NotchTable);
          if (iNotch > 0 || tuAdd.Multiple > 1 && tu.Multiple != tuAdd.Multiple)
          {
            fRet = (float)tuAdd.Multiple;
            if (tu.Multiple == tuAdd.Multiple)
              fRet = 1f;
          }
          return fRet;
        }
      }
      return null;
    }
    /// <summary>
    /// レセプト印刷ページの保存終了
    /// </summary>
    /// <param name="strPathName"></param>
    public void EndSaveRezeptPrintPage(string strPathName)
    {
      // The implementation finishes first, then the CSV writer adds trailer records and writes its
      // files.
      _pr.EndSaveRezeptPrintPage(strPathName);
      if (_csv != null)
        _csv.EndSaveRecord();
    }
    /// <summary>
    /// レセプト印刷データを設定
    /// </summary>
    /// <param name="rpd"></param>
    public void SetRezeptPrintData(RezeptPrintData rpd)
    {
      _pr.SetRezeptPrintData(rpd);
    }
    /// <summary>
    /// 歯式の一覧を返す
    /// </summary>
    public ArrayList GetToothCollection()
    {
      string str = null;
      // The string filled by the implementation is discarded.
      return _pr.GetToothCollection(ref str);
    }
    /// <summary>
    /// 印刷
    /// </summary>
    /// <param name="g"></param>
    public bool Print(Graphics g)
    {
      // Uses the stored preview flag set by the constructor or SetRezeptPreview.
      return _pr.Print(g, _bPreview);
    }
    /// <summary>
    /// 読み込み
    /// </summary>
    /// <param name="dt"></param>
    public void Load(DateTime dt)
    {
      _pr.Load(dt);
    }
    /// <summary>
    /// 保存されたレセプトの対象年月を返す
    /// </summary>
    public static DateTime GetRezeptTargetDate()
    {
      // Any failure, a missing file, or an empty collection yields default(DateTime), whose Ticks
      // is 0.
      try
      {
        // The stored result file is read back with BinaryFormatter as a RezeptPrintItemCollection.
        if (File.Exists(ArchiveFolder.RezeptResult))
        {
          RezeptPrintItemCollection rpis;
          BinaryFormatter bf = new BinaryFormatter();
          using (FileStream fs = new FileStream(ArchiveFolder.RezeptResult, FileMode.Open, FileAccess.Read))
          {
            rpis = (RezeptPrintItemCollection)bf.Deserialize(fs);
          }
          if (rpis != null && rpis.Count > 0)
            return rpis.TargetDate;
        }
      }
      catch
      {
      }
      return new DateTime();
    }
    /// <summary>
    /// レセプトファイルが目印のファイルより新しいかどうか
    /// </summary>
    public static bool IsValidRezeptFile()
    {
      try
      {
        // Valid only when the result file was written after the marker file; a missing result file
        // gives a default timestamp and so false.
        if (File.Exists(DataFolder.MarkFile))
          return GetRezeptFileTimeStamp() > File.GetLastWriteTime(DataFolder.MarkFile);
        // A missing marker is created empty and the call returns false, so the check succeeds only
        // after the result file is written again.
        File.CreateText(DataFolder.MarkFile).Close();
      }
      catch
      {
      }
      return false;
    }
    /// <summary>
    /// レセプトファイルの更新日時を返す
    /// </summary>
    static DateTime GetRezeptFileTimeStamp()
    {
      try
      {
        // Returns default(DateTime) when the file is missing or its time cannot be read.
        if (File.Exists(ArchiveFolder.RezeptResult))
          return File.GetLastWriteTime(ArchiveFolder.RezeptResult);
      }
      catch
      {
      }
      return new DateTime();
    }

    #region 定数（列挙型）

    /// <summary>
    /// 診療行為システム
    /// </summary>
    public struct RezeptTreatmentPrintngData
    {
      /// <summary>
      /// Set from the sign bit of the first Int16 read from the layout file.
      /// </summary>
      bool _bEnable;
      int _ix;
      int _iy;
      RezeptTreatmentLocation _rtl;
      RezeptTreatmentFormat _rtf;
      int _iOption;
      int _iSize;
      /// <summary>
      /// 印刷対象の診療行為があるかどうか
      /// </summary>
      public bool Enable
      {
        get { return _bEnable; }
      }
      /// <summary>
      /// 診療行為欄の左端
      /// </summary>
      public int X
      {
        get { return _ix; }
      }
      /// <summary>
      /// 診療行為の上端
      /// </summary>
      public int Y
      {
        get { return _iy; }
      }
      /// <summary>
      /// 領域の単位（A:絶対単位 B:左側の文章B幅から算出）
      /// </summary>
      public RezeptTreatmentLocation Location
      {
        get { return _rtl; }
      }
      /// <summary>
      /// テキストの縦横
      /// </summary>
      public RezeptTreatmentFormat Format
      {
        get { return _rtf; }
        set { _rtf = value; }
      }
      /// <summary>
      /// テキストのオプション（偶数でしか登録されていない）
      /// </summary>
      public int Option
      {
        get { return _iOption; }
      }
      /// <summary>
      /// テキストの大きさ（偶数でしか登録されていない）
      /// </summary>
      public int Size
      {
        get { return _iSize; }
      }
      /// <summary>
      /// データが空データかどうか
      /// </summary>
      public bool IsEmpty
      {
        get
        {
          // Empty only means printing is disabled; the other fields may still hold values.
          return _bEnable == false;
        }
      }
      /// <summary>
      /// データのコピー
      /// </summary>
      /// <param name="source">コピー対象データ</param>
      public RezeptTreatmentPrintngData(RezeptTreatmentPrintngData source)
      {
        _bEnable = source.Enable;
        _ix = source.X;
        _iy = source.Y;
        _rtl = source.Location;
        _rtf = source.Format;
        _iOption = source.Option;
        _iSize = source.Size;
      }
      /// <summary>
      /// データの初期化
      /// </summary>
      /// <param name="bEnable">印刷対象の診療行為があるかどうか</param>
      /// <param name="iX">診療行為欄の左端</param>
      /// <param name="iY">診療行為の上端</param>
      /// <param name="location">領域の単位（A:絶対単位 B:左側の文章B幅から算出）</param>
      /// <param name="format">テキストの縦横</param>
      /// <param name="iOption">テキストのオプション（偶数でしか登録されていない）</param>
      /// <param name="iSize">テキストの大きさ（偶数でしか登録されていない）</param>

      public RezeptTreatmentPrintngData(bool bEnable, int iX, int iY, RezeptTreatmentLocation location, RezeptTreatmentFormat format, int iOption, int iSize)
      {
        _bEnable = bEnable;
        _ix = iX;
        _iy = iY;
        _rtl = location;
        _rtf = format;
        _iOption = iOption;
        _iSize = iSize;
      }
      /// <summary>
      /// 同じかどうか
      /// </summary>

      public bool Equal(RezeptTreatmentPrintngData source)
      {
        // Compares all seven fields, with no tolerance.
        return (_bEnable == source.Enable && _ix == source.X && _iy == source.Y && _rtl == source.Location && _rtf == source.Format && _iOption == source.Option && _iSize == source.Size);
      }
      /// <summary>
      /// ファイルから初期化
      /// </summary>
      /// <param name="br">バイナリデータの読み込み</param>

      public RezeptTreatmentPrintngData(BinaryReader br)
      {
        try
        {
          // The first Int16 packs enable into the sign bit and X into the low 15 bits; e.g. 0x8064
          // reads as a negative short, giving enabled with X 100.
          short iEnable = br.ReadInt16();
          _bEnable = iEnable < 0;
          _ix = iEnable & 0x7FFF;
          _iy = br.ReadInt16();
          _rtl = (RezeptTreatmentLocation)br.ReadByte();
          _rtf = (RezeptTreatmentFormat)br.ReadByte();
          _iOption = br.ReadByte();
          _iSize = br.ReadByte();
          // Each entry is 16 bytes: 2 + 2 + 1 + 1 + 1 + 1 read plus 8 skipped.
          br.ReadBytes(8);
        }
        catch
        {
          // A read failure leaves a disabled entry with zero position and default location and
          // format.
          _bEnable = false;
          _ix = 0;
          _iy = 0;
          _rtl = RezeptTreatmentLocation.Absolute;
          _rtf = RezeptTreatmentFormat.None;
          _iOption = 0;
          _iSize = 0;
        }
      }
    }
    /// <summary>
    /// エリアシステム
    /// </summary>
    public struct RezeptAreaPrintngData
    {
      /// <summary>
      /// Set from the high bit of the first Int16, which also packs X in its low 15 bits.
      /// </summary>
      bool _bEnable;
      int _ix;
      int _iy;
      int _iWidth;
      int _iHeight;
      int _iGap;
      int _iSize;
      /// <summary>
      /// Packed in the high bit of the third Int16, beside the width.
      /// </summary>
      bool _bVertical;
      /// <summary>
      /// Not stored in the file; starts at 0 and is set through Lines.
      /// </summary>
      int _cLine;
      /// <summary>
      /// 印刷対象のエリアがあるかどうか
      /// </summary>
      public bool Enable
      {
        get { return _bEnable; }
      }
      /// <summary>
      /// 終末の左端
      /// </summary>
      public int X
      {
        get { return _ix; }
      }
      /// <summary>
      /// 終末の上端
      /// </summary>
      public int Y
      {
        get { return _iy; }
      }
      /// <summary>
      /// 終末の幅（B様式の場合0）
      /// </summary>
      public int Width
      {
        get { return _iWidth; }
      }
      /// <summary>
      /// 終末の高さ（B様式の場合0）
      /// </summary>
      public int Height
      {
        get { return _iHeight; }
      }
      /// <summary>
      /// 文章相互の間隔
      /// </summary>
      public int Gap
      {
        get { return _iGap; }
      }
      /// <summary>
      /// 文章の大きさ
      /// </summary>
      public int Size
      {
        get { return _iSize; }
      }
      /// <summary>
      /// 終末の幅・高さが入れ替わっているかどうか
      /// </summary>
      public bool Vertical
      {
        get { return _bVertical; }
        set { _bVertical = value; }
      }
      /// <summary>
      /// 行数
      /// </summary>
      public int Lines
      {
        get { return _cLine; }
        set { _cLine = value; }
      }
      /// <summary>
      /// 印刷対象のエリアを返す
      /// </summary>
      public RectangleF GetRectangleF()
      {
        // Stored values are in tenths, so X 125 gives 12.5.
        return new RectangleF((float)_ix / 10, (float)_iy / 10, (float)_iWidth / 10, (float)_iHeight / 10);
      }
      /// <summary>
      /// 印刷対象のエリアを返す
      /// </summary>
      public Rectangle GetRectangle()
      {
        // Each value is divided by ten and rounded up, so 125 gives 13 and 120 gives 12.
        return new Rectangle((int)Math.Ceiling((float)_ix / 10), (int)Math.Ceiling((float)_iy / 10), (int)Math.Ceiling((float)_iWidth / 10), (int)Math.Ceiling((float)_iHeight / 10));
      }
      /// <summary>
      /// ファイルデータから初期化
      /// </summary>
      /// <param name="br">バイナリデータの読み込み</param>

      public RezeptAreaPrintngData(BinaryReader br)
      {
        try
        {
          short iWidth = br.ReadInt16();
          // The short is widened with sign extension before masking, so a set top bit still
          // compares equal to 0x8000.
          _bEnable = (iWidth & 0x8000) == 0x8000;
          _ix = iWidth & 0x7FFF;
          _iy = br.ReadInt16();
          iWidth = br.ReadInt16();
          _bVertical = (iWidth & 0x8000) == 0x8000;
          _iWidth = iWidth & 0x7FFF;
          _iHeight = br.ReadInt16();
          _iGap = br.ReadInt16();
          _iSize = br.ReadByte();
          _cLine = 0;
          // Each entry is 16 bytes: five Int16 values, one byte, and 5 skipped bytes.
          br.ReadBytes(5);
        }
        catch
        {
          _bEnable = false;
          _ix = 0;
          _iy = 0;
          _iWidth = 0;
          _iHeight = 0;
          _iGap = 0;
          _iSize = 0;
          _cLine = 0;
          _bVertical = false;
        }
      }
    }
    /// <summary>
    /// 小計を印刷するか
    /// </summary>
    public struct RezeptSubtotalPrintngData
    {
      bool _bEnable;
      int _ix;
      int _iy;
      int _iyStart;
      int _iyEnd;
      /// <summary>
      /// 印刷対象の小計があるかどうか
      /// </summary>
      public bool Enable
      {
        get { return _bEnable; }
      }
      /// <summary>
      /// 左端
      /// </summary>
      public int X
      {
        get { return _ix; }
      }
      /// <summary>
      /// 上端
      /// </summary>
      public int Y
      {
        get { return _iy; }
      }
      /// <summary>
      /// 上端の開始
      /// </summary>
      public int StartY
      {
        get { return _iyStart; }
      }
      /// <summary>
      /// 上端の終了
      /// </summary>
      public int EndY
      {
        get { return _iyEnd; }
      }

      /// <summary>
      /// ファイルデータから初期化
      /// </summary>
      /// <param name="br">バイナリデータの読み込み</param>

      public RezeptSubtotalPrintngData(BinaryReader br)
      {
        try
        {
          short iEnable = br.ReadInt16();
          // Same packing as the treatment entry: sign bit for enable, low 15 bits for X.
          _bEnable = iEnable < 0;
          _ix = iEnable & 0x7FFF;
          _iy = br.ReadInt16();
          _iyStart = br.ReadInt16();
          _iyEnd = br.ReadInt16();
          // Each entry is 16 bytes: four Int16 values plus 8 skipped bytes.
          br.ReadBytes(8);
        }
        catch
        {
          _bEnable = false;
          _ix = 0;
          _iy = 0;
          _iyStart = 0;
          _iyEnd = 0;
        }
      }
    }
    /// <summary>
    /// その他のエリアの種類
    /// </summary>
    public enum RezeptOtherAreaType
    {
      /// <summary>
      /// 病名
      /// </summary>
      Disease,
      /// <summary>
      /// 使用薬剤点数合計
      /// </summary>
      MedicineScore,
      /// <summary>
      /// 内服薬
      /// </summary>
      InternalMedicine,
      /// <summary>
      /// 頓服薬
      /// </summary>
      PillMedicine,
      /// <summary>
      /// 外用薬（液状）
      /// </summary>
      LiquidMedicine,
      /// <summary>
      /// 注射薬
      /// </summary>
      InjectionMedicine,
      /// <summary>
      /// 新製義歯加算
      /// </summary>
      AdjustNewDenture,
      /// <summary>
      /// 解放性床義歯管理料加算
      /// </summary>
      AdjustFloorDenture,
      /// <summary>
      /// 義歯調整加算１
      /// </summary>
      AdjustDenture1,
      /// <summary>
      /// 義歯調整加算２
      /// </summary>
      AdjustDenture2,
      /// <summary>
      /// 義歯調整加算年号
      /// </summary>
      AdjustDentureYear,
      /// <summary>
      /// 義歯調整加算月数
      /// </summary>
      AdjustDentureMonth,
      /// <summary>
      /// 総合計
      /// </summary>
      Total,
      /// <summary>
      /// 一部負担
      /// </summary>
      Share,
      /// <summary>
      /// 公費負担点数合計
      /// </summary>
      ScoreOfPublicExpense,
      /// <summary>
      /// 公費負担額合計
      /// </summary>
      ShareOfPublicExpense,
    }
    /// <summary>
    /// 印刷エリア項目の種類
    /// </summary>
    public enum RezeptPrintAreaItemType
    {
      /// <summary>
      /// テキスト項目
      /// </summary>
      Text,
      /// <summary>
      /// 混合薬用
      /// </summary>
      MixDrug,
      /// <summary>
      /// 歯と結びついているデータか
      /// </summary>
      ToothText,
    }
    #endregion
    #region 印刷エリア要素のクラス
    /// <summary>
    /// 印刷予定のエリアの項目
    /// </summary>
    [Serializable]
    public class RezeptPrintAreaItem
    {
      object _data;
      RectangleF _rect = new RectangleF();
      RezeptPrintAreaItemType _rpait;
      object _tag;
      /// <summary>
      /// 必要最低限のデータで生成する。
      /// </summary>
      public RezeptPrintAreaItem()
      {
      }
      /// <summary>
      /// 必要最低限のデータで生成する。
      /// </summary>
      /// <param name="source"></param>
      public RezeptPrintAreaItem(RezeptPrintAreaItem source)
      {
        _data = source.Data;
        _rect = source.Rectangle;
        _rpait = source.Type;
        _tag = source.Tag;
      }
      /// <summary>
      /// データ本体
      /// </summary>
      public object Data
      {
        get { return _data; }
        set
        {
          // The type is chosen from the value's runtime type, so a null value is not accepted
          // here: GetType is called on it.
          _data = value;
          Type t = _data.GetType();
          if (t == typeof(string))
          {
            _rpait = RezeptPrintAreaItemType.Text;
          }
          else if (t == typeof(MedicineRecordBaseCollection))
          {
            _rpait = RezeptPrintAreaItemType.MixDrug;
          }
          else
          {
            // Anything other than a string or a medicine group is treated as tooth-linked text,
            // except a KarteComment without sites, which is stored as its plain text.
            _rpait = RezeptPrintAreaItemType.ToothText;
            if (_data is KarteComment)
            {
              KarteComment kc = _data as KarteComment;
              if (kc.Sites == null || kc.Sites.Count == 0)
              {
                _rpait = RezeptPrintAreaItemType.Text;
                _data = kc.Text;
              }
            }
          }
        }
      }
      /// <summary>
      /// 印刷領域
      /// </summary>
      public RectangleF Rectangle
      {
        get { return _rect; }
        set { _rect = value; }
      }
      /// <summary>
      /// 印刷項目の種類
      /// </summary>
      public RezeptPrintAreaItemType Type
      {
        get { return _rpait; }
        set { _rpait = value; }
      }
      /// <summary>
      /// データの文字列をとりあえず返す。
      /// MixDrgaやCommentなどもToString()するので常にこれで文字列を返してはいけない。
      /// </summary>
      public string Text
      {
        get
        {
          // Empty for any item that is not plain text, even when data is set.
          if (_data != null && _rpait == RezeptPrintAreaItemType.Text)
            return _data.ToString();
          return "";
        }
        set
        {
          // Setting text always makes the item plain text.
          _data = value;
          _rpait = RezeptPrintAreaItemType.Text;
        }
      }
      /// <summary>
      /// データを判別するための目印
      /// </summary>
      public object Tag
      {
        get { return _tag; }
        set { _tag = value; }
      }
    }
    /// <summary>
    /// 印刷項目エリアの合計点数を表す構造体
    /// </summary>
    [Serializable]
    public class RezeptPrintSubtotalItem
    {
      PointF _pt;
      int _iScore;
      /// <summary>
      /// 印刷位置
      /// </summary>
      public PointF Point
      {
        get { return _pt; }
        set { _pt = value; }
      }
      /// <summary>
      /// 点数小計
      /// </summary>
      public int Score
      {
        get { return _iScore; }
        set { _iScore = value; }
      }
      /// <summary>
      /// コンストラクタ
      /// </summary>
      /// <param name="pt">印刷位置</param>
      /// <param name="iScore">小計</param>
      public RezeptPrintSubtotalItem(PointF pt, int iScore)
      {
        _pt = pt;
        _iScore = iScore;
      }
    }
    #endregion
    #region 印刷エリア印刷要素のコレクション
    /// <summary>
    /// RezeptPrintAreaItemのコレクションのクラス
    /// </summary>
    [Serializable]
    public class RezeptPrintAreaItemCollection : CollectionBase
    {
      /// <summary>
      /// 空の要素を生成
      /// </summary>

      public RezeptPrintAreaItemCollection()
      {
      }
      /// <summary>
      /// インデックスプロパティ
      /// </summary>
      /// <param name="index"></param>
      public RezeptPrintAreaItem this[int index]
      {
        get { return (RezeptPrintAreaItem)(List[index]); }
      }
      /// <summary>
      /// レセプト印刷エリア項目を追加
      /// </summary>
      /// <param name="rpai">レセプト印刷エリア項目</param>
      public void Add(RezeptPrintAreaItem rpai)
      {
        List.Add(rpai);
      }
      /// <summary>
      /// 最後のテキスト項目を返す
      /// </summary>
      public RezeptPrintAreaItem GetLastTextItem()
      {
        RezeptPrintAreaItem rpaiRet = null;
        // Searches from the end; null when no item is plain text.
        for (int iRet = Count - 1; iRet >= 0; iRet--)
        {
          RezeptPrintAreaItem rpai = this[iRet];
          if (rpai.Type == RezeptPrintAreaItemType.Text)
          {
            rpaiRet = rpai;
            break;
          }
        }
        return rpaiRet;
      }

      /// <summary>
      /// 最後の項目を返す。
      /// </summary>
      public RezeptPrintAreaItem GetLastItem()
      {
        if (Count > 0)
          return this[Count - 1];
        return null;
      }
      /// <summary>
      /// 高さを返す
      /// </summary>
      public float GetHeight()
      {
        float fRet = 0;
        // Items are treated as stacked, so heights add up.
        foreach (RezeptPrintAreaItem rpai in this)
          fRet += rpai.Rectangle.Height;
        return fRet;
      }
      /// <summary>
      /// 長さを返す
      /// </summary>
      public float GetWidth()
      {
        float fRet = 0;
        // Width is that of the widest item, not a sum.
        foreach (RezeptPrintAreaItem rpai in this)
          fRet = Math.Max(fRet, rpai.Rectangle.Width);
        return fRet;
      }
      /// <summary>
      /// 配置済みの印刷アイテムすべてを含む矩形を返す
      /// </summary>
      public RectangleF GetUnionRectangle()
      {
        // An empty collection gives an empty rectangle.
        if (Count == 0)
          return new RectangleF();

        // Starting at 1000 for left and top and at 0 for right and bottom makes the result exact
        // when item coordinates lie between 0 and 1000.
        float fLeft = 1000;
        float fTop = 1000;
        float fRight = 0;
        float fBottom = 0;
        foreach (RezeptPrintAreaItem rpai in this)
        {
          fLeft = Math.Min(fLeft, rpai.Rectangle.X);
          fTop = Math.Min(fTop, rpai.Rectangle.Y);
          fRight = Math.Max(fRight, rpai.Rectangle.X + rpai.Rectangle.Width);
          fBottom = Math.Max(fBottom, rpai.Rectangle.Y + rpai.Rectangle.Height);
        }
        return new RectangleF(fLeft, fTop, fRight - fLeft, fBottom - fTop);
      }
      /// <summary>
      /// 最後の項目と同じ高さに配置済みのアイテムの幅の合計を返す
      /// </summary>
      public float GetLastWidth()
      {
        float fRet = 0;
        if (Count > 0)
        {
          // Adds widths backward while items share the last item's Y; e.g. widths 5 at Y 10, 3 and
          // 4 at Y 20 give 7.
          float fY = this[Count - 1].Rectangle.Y;
          for (int iIdx = Count - 1; iIdx >= 0; iIdx--)
          {
            RectangleF rf = this[iIdx].Rectangle;
            if (fY != rf.Y)
              break;
            fRet += rf.Width;
          }
        }
        return fRet;
      }
      /// <summary>
      /// 指定した比較メソッドでテキストをソートする
      /// </summary>
      /// <param name="comp">比較メソッド</param>

      public void Sort(IComparer comp)
      {
        // Sorts the underlying list in place with the given comparer.
        InnerList.Sort(comp);
      }
    }
    /// <summary>
    /// 印刷領域
    /// </summary>
    [Serializable]
    public class RezeptPrintArea
    {
      RectangleF _rect = new RectangleF();
      PointF _ptScale = new PointF();
      RezeptPrintAreaItemCollection _rpais = new RezeptPrintAreaItemCollection();
      /// <summary>
      /// 印刷領域
      /// </summary>
      public RectangleF Rectangle
      {
        get
        {
          return _rect;
        }
        set
        {
          _rect = value;
        }
      }
      /// <summary>
      /// 印刷項目間の縮尺
      /// </summary>
      public PointF Scale
      {
        get { return _ptScale; }
      }
      /// <summary>
      /// 印刷項目
      /// </summary>
      public RezeptPrintAreaItemCollection ItemList
      {
        get { return _rpais; }
      }
    }
    /// <summary>
    /// 印刷予定領域
    /// </summary>
    [Serializable]
    public class RezeptPrintAreaCollection : CollectionBase
    {
      int _iScale;
      object _tag;
      /// <summary>
      /// 印刷領域群間の縮尺
      /// </summary>
      public int Scale
      {
        get { return _iScale; }
        set { _iScale = value; }
      }
      /// <summary>
      /// 全印刷項目の合計サイズを返す
      /// </summary>

      public SizeF GetSize()
      {
        float width = 0;
        float height = 0;
        // Each area adds its widest item's width and its stacked height.
        foreach (RezeptPrintArea rpa in this)
        {
          width += rpa.ItemList.GetWidth();
          height += rpa.ItemList.GetHeight();
        }
        return new SizeF(width, height);
      }
      /// <summary>
      /// データを判断する目印
      /// </summary>
      public object Tag
      {
        get
        {
          return _tag;
        }
        set
        {
          _tag = value;
        }
      }
      /// <summary>
      /// RezeptPrintAreaItemのコレクションを整備
      /// </summary>

      public RezeptPrintAreaCollection()
      {
        // Starts with one area so GetLastArea works on a new collection.
        Add(new RezeptPrintArea());
      }
      /// <summary>
      /// インデックである位置の印刷アイテムを返す
      /// </summary>
      /// <param name="index">インデックス</param>
      /// <returns>指定した印刷アイテム</returns>
      public RezeptPrintArea this[int index]
      {
        get { return (RezeptPrintArea)(List[index]); }
      }
      /// <summary>
      /// 印刷アイテムの追加
      /// </summary>
      /// <param name="rpa"></param>
      public void Add(RezeptPrintArea rpa)
      {
        List.Add(rpa);
      }
      /// <summary>
      /// 最後の領域を返す
      /// </summary>
      public RezeptPrintArea GetLastArea()
      {
        // Relies on the area added by the constructor when nothing else was added.
        return this[Count - 1];
      }
    }
    /// <summary>
    /// RezeptPrintAreaのコレクションを表すクラス
    /// </summary>
    [Serializable]
    public class RezeptPrintAreaCollectionList : ArrayList
    {
      /// <summary>
      /// コンストラクタ
      /// </summary>

      public RezeptPrintAreaCollectionList()
      {
        // Starts with one area collection so GetLastCollection works immediately.
        Add(new RezeptPrintAreaCollection());
      }
      /// <summary>
      /// インデックス
      /// </summary>
      /// <param name="index"></param>
      public new RezeptPrintAreaCollection this[int index]
      {
        get { return (RezeptPrintAreaCollection)base[index]; }
      }
      /// <summary>
      /// 追加メソッド
      /// </summary>
      /// <param name="rpa"></param>
      public new void Add(RezeptPrintAreaCollection rpa)
      {
        base.Add(rpa);
      }
      /// <summary>
      /// 最終項目を返すメソッド
      /// </summary>
      public RezeptPrintAreaCollection GetLastCollection()
      {
        return this[Count - 1];
      }
    }
    #endregion
    #region 印刷前に整える要素のコレクション群
    /// <summary>
    /// レセプト印刷ページクラス
    /// </summary>
    [Serializable]
    public class RezeptPrintPage
    {
      PrintSitesCollection _pss = new PrintSitesCollection();
      /// <summary>
      /// ページ数
      /// </summary>
      public int Page
      {
        get
        {
          // Page count is the longest area list in the table or the number of tooth pages,
          // whichever is larger; since the tooth collection starts with one page, it is at least
          // 1.
          int iRet = 0;
          foreach (RezeptPrintAreaCollectionList ral in _htArea.Values)
          {
            iRet = Math.Max(ral.Count, iRet);
          }
          return Math.Max(iRet, _pss.Count);
        }
      }
      /// <summary>
      /// 現在の印刷ページ
      /// </summary>
      public int CurrentPage
      {
        get { return _iPageCur; }
        set { _iPageCur = value; }
      }
      /// <summary>
      /// 印刷歯式プロパティ
      /// </summary>
      public PrintSitesCollection Sites
      {
        get { return _pss; }
      }
      /// <summary>
      /// 現在の印刷歯式を返す
      /// </summary>
      public PrintSites GetCurrentSites()
      {
        // Null when the current page has no tooth page.
        if (CurrentPage < Sites.Count)
          return Sites[CurrentPage];
        return null;
      }
      /// <summary>
      /// 印刷する診療行為の一覧
      /// </summary>
      public TreatmentUnitCollection TreatmentList
      {
        get { return _tus; }
      }
      /// <summary>
      /// 小計
      /// </summary>
      public ArrayList Subtotals
      {
        get { return _alSubtotal; }
      }
      /// <summary>
      /// 印刷地域の配列
      /// </summary>
      public Hashtable Areas
      {
        get { return _htArea; }
      }
      /// <summary>
      /// 薬剤点数の内訳
      /// </summary>
      public int[] MedicineScore
      {
        get { return _iMedicine; }
      }
      /// <summary>
      /// 薬剤の内訳の文字列
      /// </summary>
      public string MedicineText
      {
        get { return _strMedicineText; }
        set { _strMedicineText = value; }
      }
      TreatmentUnitCollection _tus = new TreatmentUnitCollection();
      ArrayList _alSubtotal = new ArrayList();
      Hashtable _htArea = new Hashtable();
      int _iPageCur;
      /// <summary>
      /// 合計点数
      /// </summary>
      public int TotalScore;
      /// <summary>
      /// Indexed by (int)MedicineClassify, with room for nine classifications.
      /// </summary>
      int[] _iMedicine = new int[9];
      string _strMedicineText = "";
      /// <summary>
      /// 設定した薬剤合計点数の内訳を表す文字列を返す
      /// </summary>
      /// <param name="strMedicine">予め返す文字列</param>
      public string SetMedicine(string[] strMedicine)
      {
        // Visits Internal, Once, External and Injection in that order, and only those with a
        // positive score add to the text.
        string str = "";
        str = SetMedicine(MedicineClassify.Internal, str, strMedicine);
        str = SetMedicine(MedicineClassify.Once, str, strMedicine);
        str = SetMedicine(MedicineClassify.External, str, strMedicine);
        str = SetMedicine(MedicineClassify.Injection, str, strMedicine);
        return str;
      }
      string SetMedicine(MedicineClassify mc, string str, string[] strMedicine)
      {
        // Each classification with a score appends it to MedicineText with a "・" separator and
        // adds its label plus strMedicine entry to the returned string; e.g. Internal 12 and
        // Injection 30 append "12・30".
        if (MedicineScore[(int)mc] > 0)
        {
          // MedicineText is kept on the page, so repeated calls keep appending to it.
          if ("" != MedicineText)
          {
            MedicineText += "・";
          }
          MedicineText += MedicineScore[(int)mc].ToString();
          if ("" != str)
          {
            str += "  ";
          }
          str += GlobalMethod.ClassifyStringFromClassify(mc) + " " + strMedicine[(int)mc];
        }
        return str;
      }
    }
    /// <summary>
    /// 印刷歯式クラス
    /// </summary>
    [Serializable]
    public class PrintSites : CollectionBase
    {
      /// <summary>
      /// インデックスプロパティ
      /// </summary>
      /// <param name="index"></param>
      public SiteUnitCollection this[int index]
      {
        get { return (SiteUnitCollection)(List[index]); }
      }
      /// <summary>
      /// 歯式項目を追加
      /// </summary>
      /// <param name="sus"></param>

      public void Add(SiteUnitCollection sus)
      {
        List.Add(sus);
      }
    }
    /// <summary>
    /// PrintSitesクラスのコレクションクラス
    /// </summary>
    [Serializable]
    public class PrintSitesCollection : CollectionBase
    {
      /// <summary>
      /// 新規項目追加
      /// </summary>
      public PrintSitesCollection()
      {
        // Starts with one empty tooth page, so GetCurrentPage always has a page.
        New();
      }
      /// <summary>
      /// インデックス参照
      /// </summary>
      /// <param name="index">インデックス</param>
      public PrintSites this[int index]
      {
        get { return (PrintSites)(List[index]); }
      }
      /// <summary>
      /// 追加
      /// </summary>
      /// <param name="ps"></param>
      public void Add(PrintSites ps)
      {
        List.Add(ps);
      }
      /// <summary>
      /// 新しいページを作成
      /// </summary>
      public void New()
      {
        List.Add(new PrintSites());
      }
      /// <summary>
      /// 現在のページを返す。
      /// </summary>
      public PrintSites GetCurrentPage()
      {
        // The page most recently added.
        return this[Count - 1];
      }
    }
    #endregion
    /// <summary>
    /// 印刷領域を持つSiteUnitCollection
    /// </summary>
    [Serializable]
    public class PrintSiteUnitCollection : SiteUnitCollection
    {
      Rectangle _rect = new Rectangle();
      /// <summary>
      /// 新しくコレクションを初期化する
      /// </summary>
      /// <param name="sus"></param>
      /// <param name="rect"></param>
      public PrintSiteUnitCollection(SiteUnitCollection sus, Rectangle rect)
        : base(sus)
      {
        // The base constructor receives the site units and this adds the rectangle they occupy.
        _rect = rect;
      }
      /// <summary>
      /// 中身を表す四角
      /// </summary>
      public Rectangle Rect
      {
        get { return _rect; }
      }
    }
    /// <summary>
    /// CSV用クラス
    /// </summary>
    class CsvRece
    {
      /// <summary>
      /// Social-insurance records, or every record in list-only mode; it is also the list
      /// GetCsvList returns.
      /// </summary>
      List<string> _list1;
      /// <summary>
      /// National-insurance records; created only when not in list-only mode.
      /// </summary>
      List<string> _list2;
      /// <summary>
      /// Rezept counts per list, used as RE sequence numbers and in the trailer.
      /// </summary>
      int _iRece1;
      int _iRece2;
      int _iTotalScore1;
      int _iTotalScore2;
      DateTime _dtTarget;
      DateTime _dtSubmit;
      // 福祉医療費助成
      List<string> _list83;
      /// <summary>
      /// The three lists, keyed by the first two digits of the public number, exist only when
      /// PrefecturesID is 22 and list-only mode is off.
      /// </summary>
      List<string> _list84;
      List<string> _list85;
      bool _bListOnly;
      /// <summary>
      /// コンストラクタ
      /// </summary>
      public CsvRece(bool bListOnly)
      {
        _bListOnly = bListOnly;
      }
      /// <summary>
      /// 記録開始
      /// </summary>
      /// <param name="dtTarget"></param>
      /// <param name="dtSubmit">提出月</param>
      public void BeginSaveRecord(DateTime dtTarget, DateTime dtSubmit)
      {
        // Counts and score totals restart with each save sequence.
        _iRece1 = _iRece2 = _iTotalScore1 = _iTotalScore2 = 0;
        _dtTarget = dtTarget;
        if (dtSubmit.Ticks > 0)
          _dtSubmit = dtSubmit;
        else
          _dtSubmit = dtTarget.AddMonths(1);
        // List-only mode stops here, with no batch header and no second list.
        _list1 = new List<string>();
        if (_bListOnly)
          return;
        _list2 = new List<string>();
        // 福祉医療費助成
        if (Global.PrefecturesID == 22)
        {
          // Prefecture-specific lists are recreated each time.
          _list83 = new List<string>();
          _list84 = new List<string>();
          _list85 = new List<string>();
        }
        // The first line of each list is a batch header marked 1 or 2 for the list.
        _list1.Add(CsvReceUtil.GenerateRecordUK(1, _dtSubmit, _dtTarget));
        _list2.Add(CsvReceUtil.GenerateRecordUK(2, _dtSubmit, _dtTarget));
      }
      /// <summary>
      /// ヘッダーレコードを保存
      /// </summary>
      /// <param name="rpd"></param>
      /// <param name="rpi"></param>
      public void SaveHeaderRecord(RezeptPrintData rpd, RezeptPrintItem rpi)
      {
        string str = GenerateIRRecord(rpd);
        List<string> list;
        // Picks the same list as GetList.
        if (rpd.IsSocialInsurance || _bListOnly)
        {
          list = _list1;
          // Counting happens before the RE record is built, so the first rezept in a list gets
          // number 1.
          _iRece1++;
          _iTotalScore1 += rpi.Score;
        }
        else
        {
          list = _list2;
          _iRece2++;
          _iTotalScore2 += rpi.Score;
        }
        list.Add(str);
        list.Add(GenerateRERecord(rpd));
        // 提出先世帯情報
        bool bHo = !(GetReceType(rpd) == 3212);
        // HO is left out only for type 3212; KO is added for 3212 or whenever the type is not
        // marked single, e.g. 3122 gives both HO and KO.
        bool bKo = GetReceType(rpd) == 3212 || rpd.Outline[36] != "1単独";
        if (bHo)
          list.Add(GenerateHORecord(rpd, rpi));
        if (bKo)
          list.Add(GenerateKORecord(rpd, rpi));
      }
      /// <summary>
      /// 歯式と傷病名をセットで保存
      /// </summary>
      public void SaveSitesRecord(RezeptPrintData rpd, SiteUnitCollection sus)
      {
        // Two units whose second is auxiliary become one HS record that carries the auxiliary
        // unit's teeth at the end.
        if (sus.Count == 2 && sus[1].Auxiliary)
        {
          SaveSu(rpd, sus[0], true, 0, sus[1]);
          return;
        }
        for (int iIdx = 0; iIdx < sus.Count; iIdx++)
        {
          bool bAddTeeth = true;
          int iCount = 0;
          SiteUnit su = sus[iIdx];
          if (iIdx > 0)
          {
            // Teeth are left out when they equal the previous unit's teeth.
            bAddTeeth = !su.Teeth.Equal(sus[iIdx - 1].Teeth);
          }
          // The change flag is 0 for a single unit or a unit without diseases, 1 for earlier units
          // and 2 for the last; e.g. three units with diseases give 1, 1, 2.
          if (su.DiseaseUnitList.Count > 0 && sus.Count > 1)
          {
            if (iIdx == sus.Count - 1)
            {
              iCount = 2;
            }
            else
            {
              iCount = 1;
            }
          }
          SaveSu(rpd, su, bAddTeeth, iCount, null);
        }
      }
      /// <summary>
      /// 傷病名レコードを保存
      /// </summary>
      /// <param name="rpd"></param>
      /// <param name="str"></param>
      public void SaveRecord(RezeptPrintData rpd, string str)
      {
        // Adds to whichever list the rezept's insurance selects.
        List<string> list = GetList(rpd);
        list.Add(str);
      }
      /// <summary>
      /// 記録した一覧を返す
      /// </summary>
      public List<string> GetCsvList()
      {
        return _list1;
      }
      /// <summary>
      /// 今生成しようとしているCSVがあるかどうかを判定
      /// </summary>
      /// <param name="rpd"></param>
      /// <param name="str"></param>
      public bool Contain(RezeptPrintData rpd, string str)
      {
        List<string> list = GetList(rpd);
        // Scans backward only through the trailing run of records sharing the new record's
        // two-letter prefix; e.g. a list ending in CO, CO compares only those two.
        if (str.Length >= 2)
        {
          string str2 = str.Substring(0, 2);
          for (int iIdx = list.Count - 1; iIdx >= 0; iIdx--)
          {
            string strW = list[iIdx];
            if (strW.Length >= 2)
            {
              if (strW.Substring(0, 2) == str2)
              {
                if (strW == str)
                {
                  return true;
                }
              }
              else
              {
                // Any record with another prefix ends the search; records shorter than two
                // characters are passed over.
                break;
              }
            }
          }
        }
        return false;
      }
      /// <summary>
      /// 診療行為をセット
      /// </summary> 
      public void SaveTreatmentRecord(RezeptPrintData rpd, TreatmentItem ti, int iScoreParam, int iMultiple, ToothCollection teeth, TreatmentUnit tu)
      {
        if (ti.UniversalTreatmentRecords != null)
        {
          List<string> list = GetList(rpd);
          char ch = CsvReceUtil.GetInsuranceDivision(rpd, tu.ExcludePublicInsuranceTarget);
          // iSkip指定されていたら次から保険データ
          int iSkip = -1;
          // When there are several records and the first is an SI record, iSkip becomes the index
          // of the first non-SI record, splitting the item into two groups that each get a
          // distinction code and a score.
          if (ti.UniversalTreatmentRecords.Length > 1 && GovernmentMasterBase.GetTreatmentRecordDivision(ti.UniversalTreatmentRecords[0].CodeNumber) == TreatmentRecordDivision.SI)
          {
            for (int index = 1; index < ti.UniversalTreatmentRecords.Length; index++)
            {
              if (iSkip == -1 && GovernmentMasterBase.GetTreatmentRecordDivision(ti.UniversalTreatmentRecords[index].CodeNumber) != TreatmentRecordDivision.SI)
              {
                iSkip = index;
              }
            }
          }
          {
            TreatmentItem tiWork;
            UniversalTreatmentRecord[] utrs;
            for (int iRecord = 0; iRecord < ti.UniversalTreatmentRecords.Length; iRecord++)
            {
              if (ti.DistinctionCode > 0)
              {
                UniversalTreatmentRecord utr = ti.UniversalTreatmentRecords[iRecord];
                TreatmentRecordDivision trd = GovernmentMasterBase.GetTreatmentRecordDivision(utr.CodeNumber);
                int iDistCode = 0;
                // Only each group's first record carries the distinction code.
                if (iRecord == 0 || iRecord == iSkip)
                {
                  iDistCode = ti.DistinctionCode;
                }
                int iScore = 0;
                int iMult = iMultiple;
                // The last record of the first group gets the score of records 0 to iSkip − 1;
                // e.g. [SI, SI, TO, TO] gives iSkip 2, so record 1 scores the first two records
                // and record 3 the rest.
                if (iRecord == iSkip - 1)
                {
                  tiWork = new TreatmentItem(ti);
                  utrs = new UniversalTreatmentRecord[iSkip];
                  Array.Copy(ti.UniversalTreatmentRecords, utrs, iSkip);
                  tiWork.UniversalTreatmentRecords = utrs;
                  iScore = tiWork.GetScore(rpd.TargetDate, AdditionalType.None);
                }
                else if (iRecord == ti.UniversalTreatmentRecords.Length - 1)
                {
                  if (iSkip > -1)
                  {
                    tiWork = new TreatmentItem(ti);
                    utrs = new UniversalTreatmentRecord[ti.UniversalTreatmentRecords.Length - iSkip];
                    for (int i = 0; i < ti.UniversalTreatmentRecords.Length - iSkip; i++)
                    {
                      utrs[i] = ti.UniversalTreatmentRecords[iSkip + i];
                    }
                    tiWork.UniversalTreatmentRecords = utrs;
                    iScore = tiWork.GetScore(rpd.TargetDate, AdditionalType.None);
                  }
                  else
                  {
                    iScore = ti.GetScore(rpd.TargetDate, AdditionalType.None);
                  }
                }
                // For items counted more than once the score becomes per-unit and the count is
                // scaled; e.g. score 90 with Multiple 3 gives 30, and division truncates.
                if (ti.Multiple > 1)
                {
                  iScore /= ti.Multiple;
                  iMult *= ti.Multiple;
                }
                // A positive score from the caller replaces every record's score, including
                // records that would get 0.
                if (0 < iScoreParam)
                {
                  iScore = iScoreParam;
                }
                switch (trd)
                {
                  // Comment records are written elsewhere, so they are skipped here.
                  case TreatmentRecordDivision.CO: continue;
                  case TreatmentRecordDivision.SS:
                    {
                      list.Add(CsvReceUtil.GenerateSSRecord(iDistCode, ch, iScore, iMult, utr, tu.CureDate));
                      break;
                    }
                  case TreatmentRecordDivision.SI:
                    // Code 170011710 with the single additional code 170022290 becomes three SI
                    // records: 170011710 and 170022290 with score 0, then 170028810 with the score
                    // plus the master score of item 472.
                    if (utr.CodeNumber == 170011710 && utr.UniversalTreatmentAdditionalCode.Length == 1)
                    {
                      if (utr.UniversalTreatmentAdditionalCode[0].Code == 170022290.ToString())
                      {
                        UniversalTreatmentRecord x1710_2290 = new UniversalTreatmentRecord(utr);
                        int x1710_2290_Score = iScore;
                        x1710_2290.CodeNumber = 170011710;
                        x1710_2290.NumericData = null;
                        list.Add(CsvReceUtil.GenerateSIRecord(iDistCode, ch, 0, 1, x1710_2290, tu.CureDate));
                        x1710_2290.CodeNumber = 170022290;
                        x1710_2290.NumericData = null;
                        list.Add(CsvReceUtil.GenerateSIRecord(iDistCode, ch, 0, 1, x1710_2290, tu.CureDate));
                        x1710_2290.CodeNumber = 170028810;
                        x1710_2290.NumericData = null;
                        x1710_2290_Score += MasterBase.Master.Treatment.GetScore(rpd.TargetDate, 472, AdditionalType.None);
                        list.Add(CsvReceUtil.GenerateSIRecord(iDistCode, ch, x1710_2290_Score, 1, x1710_2290, tu.CureDate));
                        // If any later record is 170028810, iRecord is set to the length so the
                        // loop ends and the remaining records are not written.
                        for (int i = iRecord + 1; i < ti.UniversalTreatmentRecords.Length; i++)
                        {
                          if (ti.UniversalTreatmentRecords.Length > 0 && ti.UniversalTreatmentRecords[i].CodeNumber == 170028810)
                          {
                            iRecord = ti.UniversalTreatmentRecords.Length;
                          }
                        }
                        continue;
                      }
                    }
                    list.Add(CsvReceUtil.GenerateSIRecord(iDistCode, ch, iScore, iMult, utr, tu.CureDate));
                    break;
                  case TreatmentRecordDivision.TO:
                    list.Add(CsvReceUtil.GenerateTORecord(iDistCode, ch, ti.CodeNumber, iScore, iMult, utr, tu.CureDate));
                    break;
                }
              }
            }
          }
        }
      }
      /// <summary>
      /// 歯式のレコードを生成
      /// </summary>
      /// <param name="su"></param>
      /// <param name="bAddTeeth"></param>
      /// <param name="iChange">変化のフラグ</param>
      /// <param name="suEx">山型歯式</param>
      private void SaveSu(RezeptPrintData rpd, SiteUnit su, bool bAddTeeth, int iChange, SiteUnit suEx)
      {
        // Nothing is added to the list when the unit has no diseases.
        List<string> list = GetList(rpd);
        StringBuilder sb = new StringBuilder();
        CreateHSRecord(sb);
        if (bAddTeeth)
        {
          string strTeeth = su.GetCsvTeeth();
          sb.Append(strTeeth);
        }
        sb.Append(',');

        if (su.DiseaseUnitList.Count > 0)
        {
          CreateDisease(sb, su, 0);
          if (su.DiseaseUnitList.Count > 1)
          {
            // A second disease count field is filled only when there is more than one disease.
            sb.Append(su.DiseaseUnitList.Count);
          }
          sb.Append(',');
          if (iChange > 0)
          {
            sb.Append(iChange);
          }
          sb.Append(",,");
          if (suEx != null)
          {
            // For the auxiliary form, prefecture 25 writes code 810000001 with a fixed text, and
            // any other prefecture writes code 820000140 with an empty text, before the auxiliary
            // teeth.
            if (Global.PrefecturesID == 25)
            {
              sb.Append("810000001,");
              sb.Append("床,");
            }
            else
            {
              sb.Append("820000140,");
              sb.Append(',');
            }
            sb.Append(suEx.GetCsvTeeth());
            list.Add(sb.ToString());
          }
          else
          {
            sb.Append(',');
            sb.Append(',');
            list.Add(sb.ToString());

            // Each further disease gets its own HS record without teeth but with the same change
            // flag.
            for (int i = 1; i < su.DiseaseUnitList.Count; i++)
            {
              sb = new StringBuilder();
              CreateHSRecord(sb);
              sb.Append(',');
              CreateDisease(sb, su, i);
              sb.Append(',');
              if (iChange > 0)
              {
                sb.Append(iChange);
              }
              sb.Append(",,,,");
              list.Add(sb.ToString());
            }
          }
        }
      }
      private void CreateDisease(StringBuilder sb, SiteUnit su, int idx)
      {
        DiseaseUnit du = su.DiseaseUnitList[idx];
        DiseaseItem di = MasterBase.Master.GetDiseaseItem(du.CodeNumber);
        // A master code of 0 is written as 999, the code used for disease names without a master
        // entry.
        int iCode = di.GovernmentMasterCode;
        if (0 == iCode)
          iCode = 999;
        string strKana = "";
        if (999 != iCode)
        {
          // The site's appendix gives the modifier; when it yields nothing, the disease's own
          // prefix is tried.
          strKana = GetPrefix(su.Appendix, ref iCode);
          // 上下が空ならば、収載名の上下を使用
          if (string.IsNullOrEmpty(strKana))
            strKana = GetPrefix(du.Prefix, ref iCode);
          // A disease with appendix "の疑い" gets "8002" appended to its modifier codes.
          if (du.Appendix == "の疑い")
          {
            strKana += "8002";
          }
        }
        // Written as seven digits, so 999 becomes "0000999".
        sb.Append(iCode.ToString("0000000"));
        sb.Append(',');
        sb.Append(strKana);
        sb.Append(',');
        // Only code 999 carries the disease name, converted by CsvReceUtil.ToWideChar with the
        // site appendix in front.
        if (iCode == 999)
        {
          sb.Append(CsvReceUtil.ToWideChar(su.Appendix + du.ToString()));
        }
        sb.Append(',');
      }
      private string GetPrefix(string strPrefix, ref int iCode)
      {
        // Five fixed prefixes map to four-digit modifier codes; an empty prefix returns "" and
        // leaves the code as it is, and any other prefix sets the code to 999.
        string strKana = "";
        switch (strPrefix)
        {
          case "上顎": strKana = "1051"; break;
          case "下顎": strKana = "1003"; break;
          case "右側": strKana = "2001"; break;
          case "左側": strKana = "2014"; break;
          case "両側": strKana = "2058"; break;
          default: if ("" != strPrefix) { iCode = 999; } strKana = ""; break;
        }
        return strKana;
      }
      /// <summary>
      /// 今のデータセットに対応するリストを返す
      /// </summary>
      /// <param name="rpd">データセット</param>
      /// <returns>今のデータセットに対応するリスト</returns>
      public List<string> GetList(RezeptPrintData rpd)
      {
        // Social rezepts and every rezept in list-only mode go to the first list, all others to
        // the second.
        if (rpd.IsSocialInsurance || _bListOnly)
          return _list1;
        else
          return _list2;
      }
      /// <summary>
      /// リストの書き込み
      /// </summary>
      /// <param name="strFolder"></param>
      /// <param name="strFileName"></param>
      /// <param name="list"></param>
      private void FlushList(string strFolder, string strFileName, List<string> list)
      {
        try
        {
          // Files go under the user's Personal folder in a fixed subfolder, then one named from
          // the target month ("y" format) and the submit month, then strFolder.
          string strFolderBase = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
          strFolderBase = Path.Combine(strFolderBase, "イーグルレセプトファイル");
          strFolderBase = Path.Combine(strFolderBase, _dtTarget.ToString("y") + "診療分(" + _dtSubmit.Month.ToString() + "月提出)");
          strFolderBase = Path.Combine(strFolderBase, strFolder);
          Directory.CreateDirectory(strFolderBase);
          string strPath = Path.Combine(strFolderBase, strFileName);
          // The old file is removed first, so a list that is too short leaves no file at all.
          File.Delete(strPath);
          // A list holding only its batch header (one line) is not written.
          if (list.Count > 1)
          {
            // Lines are written with code page 932 (Shift_JIS); any exception is swallowed.
            using (StreamWriter sw = new StreamWriter(strPath, false, Encoding.GetEncoding(932)))
            {
              foreach (string str in list)
              {
                sw.WriteLine(str);
              }
            }
          }
        }
        catch (Exception)
        {
        }
      }
      /// <summary>
      /// 記録終了
      /// </summary>

      public void EndSaveRecord()
      {
        // A trailer with the rezept count and total score is added only when the list got at least
        // one rezept.
        if (_iRece1 > 0)
          _list1.Add(CsvReceUtil.GenerateRecordGO(_iRece1, _iTotalScore1));
        if (_iRece2 > 0)
          _list2.Add(CsvReceUtil.GenerateRecordGO(_iRece2, _iTotalScore2));
        FlushList("社保提出分", CsvReceUtil.UkeFile, _list1);
        FlushList("国保提出分", CsvReceUtil.UkeFile, _list2);
        // 福祉医療費助成
        if (Global.PrefecturesID == 22)
        {
          // Every non-empty prefecture list gets a header with its two-digit number, row count and
          // submit month, then its rows, all in one file whose name includes an ID for the target
          // month.
          List<string> list = new List<string>();
          int iFolder;
          foreach (List<string> list22 in new List<string>[] { _list83, _list84, _list85 })
          {
            if (list22.Count > 0)
            {
              iFolder = 85;
              if (list22 == _list83) iFolder = 83;
              else if (list22 == _list84) iFolder = 84;
              list.Add(CsvReceUtil.Csv22Header(iFolder, list22.Count, _dtSubmit));
              list.AddRange(list22);
            }
          }
          if (list.Count > 0)
          {
            FlushList("福祉医療費助成リスト", string.Format("KEN{0}.CSV", EagleLicense.GetID(_dtTarget)), list);
          }
        }
      }
      /// <summary>
      /// 当レコードが公費の時の特殊処理（大分県の福祉医療費助成リストを出力するため)
      /// </summary>
      /// <param name="rpi"></param>
      public void SaveSpecialPublic(RezeptPrintItem rpi)
      {
        // 福祉医療費助成
        if (Global.PrefecturesID == 22)
        {
          // Only 8-character public numbers starting with 83, 84 or 85 are listed.
          string strNum = rpi.RealPublicNumber;
          if (strNum.Length == 8)
          {
            List<string> list = null;
            switch (strNum.Substring(0, 2))
            {
              case "83":
                list = _list83; break;
              case "84":
                list = _list84; break;
              case "85":
                list = _list85; break;
            }
            if (list != null)
            {
              // Rows are numbered from 1 in each list, and the burden rate is divided by ten, e.g.
              // 30 becomes 3.
              list.Add(CsvReceUtil.Csv22Data(_dtSubmit, list.Count + 1, strNum, _dtTarget, rpi.RecipientNumber, NormalizeName(rpi.PatientName, rpi.GetOutlineItem(RezeptOutlineType.Phonetic)), rpi.Birthday, rpi.BurdenRate / 10, rpi.DaysOfCure, rpi.Score, rpi.Amount));
            }
          }
        }
      }
      /// <summary>
      /// 要素('IR')を作る
      /// </summary>
      /// <param name="rpd"></param>

      string GenerateIRRecord(RezeptPrintData rpd)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("IR,"); // レコード識別情報
        // 1 for social insurance, 2 otherwise.
        sb.Append(rpd.IsSocialInsurance ? 1 : 2); // 診療報酬請求書
        sb.Append(',');
        sb.Append(GlobalMethod.GetSafePrefecturesID()); // 都道府県番号
        sb.Append(",3,");
        sb.Append(EagleLicense.GetSafeID(rpd.TargetDate));
        sb.Append(",,"); // 機関（保険者）コード 受給者番号
        // Dates in these records are formatted by CsvReceUtil.ToDateString with the given pattern.
        sb.Append(CsvReceUtil.ToDateString(_dtSubmit, "GYYMM"));
        sb.Append(',');
        sb.Append(CsvReceUtil.GetOfficePhone()); // 歯科医療機関 電 話
        sb.Append(',');
        DateTime dt = _dtSubmit;
        // When Outline[28] is "0", the permission string uses the month after the karte's unset
        // date instead of the submit month.
        if (rpd.Outline[28] == "0")
        {
          dt = rpd.Karte.GetUnsetDate(rpd.TargetDate).AddMonths(1);
        }
        sb.Append(CsvReceUtil.PermissionString(dt)); // 審査表 情報
        return sb.ToString();
      }
      /// <summary>
      /// 要素('RE')を作る
      /// </summary>
      /// <param name="rpd"></param>
      string GenerateRERecord(RezeptPrintData rpd)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("RE,"); // 識別情報
        // The counter was already incremented by SaveHeaderRecord, so this is the rezept's 1-based
        // number within its list.
        sb.Append(rpd.IsSocialInsurance ? _iRece1 : _iRece2); // 審査支払機関に提出する年月内(またはレセプト番号)
        sb.Append(',');
        sb.Append(GetReceType(rpd).ToString("0000")); // レセプト種別
        sb.Append(',');
        if (rpd.Outline[28] == "0")
        {
          // The same Outline[28] "0" case uses the unset date as the treatment month.
          sb.Append(CsvReceUtil.ToDateString(rpd.Karte.GetUnsetDate(rpd.TargetDate), "GYYMM"));
        }
        else
        {
          sb.Append(CsvReceUtil.ToDateString(rpd.TargetDate, "GYYMM")); // 診療（請求）年月
        }
        sb.Append(',');
        sb.Append(NormalizeName(rpd.Outline[13], rpd.Outline[54])); // 氏名漢字
        sb.Append(',');
        // The first character of the sex field is written.
        sb.Append(rpd.Outline[14][0]); // 性別
        sb.Append(',');
        // DateTime.Parse throws FormatException when the birthday text cannot be parsed, and that
        // exception is not caught here.
        sb.Append(CsvReceUtil.ToDateString(DateTime.Parse(rpd.Outline[56]), "GYYMMDD")); // 生年月日
        sb.Append(',');
        // The benefit rate is filled only for non-social, non-old rezepts.
        if (!rpd.IsSocialInsurance && !rpd.IsOld)
        {
          sb.Append(rpd.BurdenData.BenefitRate.ToString()); // 給付割合
        }
        sb.Append(",,"); // 特記事項
        sb.Append(CsvReceUtil.ToDateString(rpd.GetFirstDate(), "GYYMMDD")); // 実日数
        sb.Append(',');
        // In the Outline[28] "0" case the outcome is 3 for death and 4 otherwise; in other cases
        // it is the DiseaseStatus value plus one, e.g. 0 gives 1.
        if (rpd.Outline[28] == "0")
        {
          if (rpd.Karte.DiseaseStatus == DiseaseStatus.Death)
          {
            sb.Append(3);
          }
          else
          {
            sb.Append(4);
          }
        }
        else
        {
          sb.Append((int)rpd.Karte.DiseaseStatus + 1);
        }
        sb.Append(",,"); // 転帰・治ゆ日 療養区分
        // 措置入院の変更
        switch (rpd.Certificate)
        {
          // Type1 writes '3', Type2 writes '1', and no certificate leaves the field empty.
          case Certificates.Type1: sb.Append('3'); break;
          case Certificates.Type2: sb.Append('1'); break;
        }
        sb.Append(',');
        sb.Append(Karte.GetSpecialComment(rpd.SpecialComment)); // 特記事項
        sb.Append(",,");
        sb.Append(rpd.Outline[0]); // 保険者番号
        sb.Append(",,,");
        if (rpd.Outline[28] == "0")
        {
          // 再審査特記 全角２文字
          sb.Append("01");
        }
        // In the Outline[28] "0" case "01" has just been written into this field.
        sb.Append(",,,,,,");
        return sb.ToString();
      }
      /// <summary>
      /// 氏名と名前のフリガナから、記録するための氏名を得る
      /// </summary>
      /// <param name="strName"></param>
      /// <param name="strPhonetic"></param>
      string NormalizeName(string strName, string strPhonetic)
      {
        // A name that fails the check is replaced by its phonetic form.
        if (!Util.IsERezeptValidString(strName))
        {
          strName = strPhonetic;
        }
        // Names longer than 20 characters made only of characters 0x20 to 0x7F keep their
        // characters, with commas turned into spaces so the CSV fields stay intact; every other
        // name goes through Util.WideString.
        if (strName.Length > 20)
        {
          bool bOnlyPaddingASC2 = true;
          foreach (char ch in strName)
          {
            if ((ch < 0x20) || (ch > 0x7F))
            {
              bOnlyPaddingASC2 = false;
              break;
            }
          }
          if (bOnlyPaddingASC2)
          {
            return strName.Replace(',', ' ');
          }
        }
        return Util.WideString(strName);
      }
      /// <summary>
      /// 要素('HO')を作る
      /// </summary>
      /// <param name="rpd"></param>
      /// <param name="rpi"></param>
      string GenerateHORecord(RezeptPrintData rpd, RezeptPrintItem rpi)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("HO,"); // 識別情報
        sb.Append(rpd.Outline[9]); // 保険者番号
        sb.Append(',');
        sb.Append(Util.WideString(rpd.Outline[11])); // 記号
        sb.Append(',');
        sb.Append(Util.WideString(rpd.Outline[12])); // 番号
        sb.Append(',');
        sb.Append(rpd.Outline[28]); // 枝番 本人・家族
        sb.Append(',');
        sb.Append(rpi.Score); // 本人・家族給付点数
        sb.Append(",,,"); // 未対応データ
        // Three fixed reason texts map to 1, 2 and 3; any other value leaves the field empty.
        switch (rpd.Outline[16])
        {
          case "職務上": sb.Append(1); break; // 職務上の事由
          case "下船後３月以内": sb.Append(2); break;
          case "通勤災害": sb.Append(3); break;
        }
        sb.Append(",,"); // 未対応データ
        // The amount is written only for rezepts with a certificate.
        if (rpd.Certificate != Certificates.None)
        {
          sb.Append(rpd.GetAmount()); // 公害負担金分本人・家族給付点/金額
        }
        sb.Append(',');
        // Disaster-act rezepts get 2 on or after a fixed cutoff date and 3 before it.
        if (Karte.IsNationalDisasterAct(rpd.SpecialComment))
        {
          if (rpd.TargetDate.Date >= new DateTime(2011, 7, 1))
            sb.Append(2); // 理震分本人・家族給付点数（金額）
          else
            sb.Append(3); // 理震分本人・家族給付点数（金額）
        }
        sb.Append(",,");
        return sb.ToString();
      }
      /// <summary>
      /// 世帯情報要素を組み立てる
      /// </summary>
      /// <param name="rpd"></param>
      /// <param name="rpi"></param>
      string GenerateKORecord(RezeptPrintData rpd, RezeptPrintItem rpi)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("KO,"); // 識別情報
        sb.Append(rpd.Outline[7]); // 被保険者証等記号
        sb.Append(',');
        string strNumber = rpd.Outline[8];
        // A number made only of spaces is left out.
        if (!Util.IsSpaceString(strNumber))
          sb.Append(strNumber); // 被保険者証等番号
        sb.Append(",,");
        // When Outline[28] is empty, Outline[29] fills the insured-person field instead.
        if ("" == rpd.Outline[28])
          sb.Append(rpd.Outline[29]); // 本人・家族
        else
          sb.Append(rpd.Outline[28]);
        sb.Append(',');
        // The public score is used when positive, otherwise the total score.
        if (rpi.PublicScore > 0)
          sb.Append(rpi.PublicScore);	// 公費給付点数
        else
          sb.Append(rpi.Score);
        sb.Append(',');
        int iAmount = rpi.GetAmount();
        // The amount field stays empty unless positive.
        if (iAmount > 0)
          sb.Append(iAmount);	// 公費給付金額
        sb.Append(",,,");
        return sb.ToString();
      }
      /// <summary>
      /// 公費情報要素
      /// </summary>
      /// <param name="rpd"></param>
      /// <param name="rpi"></param>
      string GenerateKHRecord(RezeptPrintData rpd, RezeptPrintItem rpi)
      {
        StringBuilder sb = new StringBuilder();
        sb.Append("KH,");
        return sb.ToString();
      }
      /// <summary>
      /// 'HS'レコードの先頭を生成
      /// </summary>
      private void CreateHSRecord(StringBuilder sb)
      {
        // Starts an HS record with two empty fields after the record name.
        sb.Append("HS,");
        sb.Append(",,");
      }
      /// <summary>
      /// レセプトコードを取得
      /// </summary>
      private int GetReceType(RezeptPrintData rpd)
      {
        int iRecePre = 0;
        // レセ前半
        switch (rpd.Outline[35])
        {
          // Social and national insurance start at 3110 and add 2, 4, 6 or 8 by Outline[37]; e.g.
          // "2本外" gives 3112.
          case "1社": case "1国":	// 保険種別
            iRecePre = 3110;
            switch (rpd.Outline[37])	// 保険の種別
            {
              case "2本外": iRecePre += 2; break;
              case "4六外": iRecePre += 4; break;
              case "6家外": iRecePre += 6; break;
              case "8高外一": iRecePre += 8; break;
              case "0高外7": break;
            }
            break;
          case "2公費":
            // Public-expense-only rezepts are 3212 before the combination adjustment.
            iRecePre = 3212; break;
          case "3後期": // 老人保険
            // Outline[35] "3後期" gives 3318, or 3310 when Outline[37] is "0高外7".
            iRecePre = 3318;
            switch (rpd.Outline[37])	// 保険の種別
            {
              case "0高外7": iRecePre = 3310; break;
            }
            break;
          case "4退職":
            // Outline[35] "4退職" starts at 3410 with the same +2, +4, +6 steps but no +8 case.
            iRecePre = 3410;
            switch (rpd.Outline[37])	// 保険の種別
            {
              case "2本外": iRecePre += 2; break;
              case "4六外": iRecePre += 4; break;
              case "6家外": iRecePre += 6; break;
            }
            break;
        }
        // 単独の場合のみ、+10で組み合わせレセになる。
        if (rpd.Outline[36] != "1単独")
          iRecePre += 10;
        // Combined rezepts have 10 added, e.g. 3112 becomes 3122; an unrecognized Outline[35]
        // leaves 0 before that step.
        return iRecePre;
      }
    }
  }
}
