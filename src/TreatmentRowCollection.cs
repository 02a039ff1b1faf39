/*
 * Holds the treatment rows of one entry without duplicates and turns them into scores. Add,
 * Insert, AddRange and the copy constructor all skip a row that List.Contains already finds.
 * GetScores walks the rows, skips cancelled ones and chooses a scoring path by the row's
 * ExtraData: LaughingGas data, a medicine record collection, or no data, in which case
 * CalcTreamtnetScore sums its treatment units. Alongside the total, these paths feed receipt
 * details into the caller's hashtable through GlobalMethod.CollectReceiptDetails. Simple mode
 * records a score per group name, and Complex mode records ReceiptDetailItem entries keyed by
 * text.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// TreatmentRowCollection の概要の説明です。
	/// </summary>
	[Serializable]
    public class TreatmentRowCollection : CollectionBase 
	{
        public TreatmentRow this[int index]
        {
            get
            {
                return (TreatmentRow)List[index];
            }
        }

        public void Add(TreatmentRow tr)
        {
            if (!List.Contains(tr))
                List.Add(tr);
        }
        public void AddRange(TreatmentRowCollection trs)
        {
            foreach(TreatmentRow tr in trs)
                Add(tr);
        }
        public void Insert(int index,TreatmentRow tr)
        {
            // A duplicate is dropped silently, without checking the index. Otherwise an index
            // outside 0 to Count throws ArgumentOutOfRangeException.
            if (!List.Contains(tr))
                List.Insert( index, tr );
        }
        public void Remove(TreatmentRow tr)
        {
			// CollectionBase throws ArgumentException for a row it does not hold. The empty catch
			// turns that, and any other failure here, into a no-op.
			try
			{	
				List.Remove(tr);
			}
			catch{}
        }
        
        public TreatmentRowCollection(TreatmentRowCollection trs)
		{
			// A null source gives an empty collection.
			if(trs!=null)
			{
				foreach(TreatmentRow tr in trs)
				{
					Add(tr);
				}
			}
		}
        public TreatmentRowCollection()
        {
        }
        public bool IsEmpty()
        {
            int i = 0;
			foreach(TreatmentRow tr in this)
			{
				// Any row with ExtraData or comment text makes the collection non-empty. Otherwise
				// it is empty only when no row has a treatment unit, and a collection with no rows
				// counts as empty.
				if(tr.ExtraData!=null)
					return false;
				if(tr.Comment.Text!="")
					return false;
				i += tr.TreatmentUnitList.Count;
			}
			return i==0;
		}

        /// <summary>
        /// TreatmentRowの全項目の合計点数＋薬の点数を求める　
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="cm"></param>
        /// <param name="ht"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        public int GetScores(DateTime dt, CalculateMode cm, Hashtable ht, FeeType ft, bool bInfant)
        {
            int score = 0, scorewk = 0;
            foreach (TreatmentRow tr in this)
            {
                // Cancelled rows add neither score nor receipt details.
                if (tr.IsCancellation)
                    continue;
                if (tr.ExtraData != null)
                {
                    if (tr.ExtraData is LaughingGas)
                    {
						// A gas row with treatment units is scored from those units alone. Without
						// units, BuildGasString supplies both the receipt text and the score.
						if(tr.TreatmentUnitList.Count>0)
						{
							scorewk = CalcTreamtnetScore(tr,cm,ht,ft,bInfant,dt);
						}
						else
						{
							string re = GlobalMethod.BuildGasString((LaughingGas)tr.ExtraData, KarteRenderType.Render,out scorewk);
							// Only Simple and Complex modes record details; in any other mode the
							// score is still added to the total.
							switch (cm)
							{
								case CalculateMode.Simple:
									GlobalMethod.CollectReceiptDetails(cm, ht, "麻酔", scorewk);
									break;
								case CalculateMode.Complex:
									ReceiptDetailItem rdi = new ReceiptDetailItem();
									rdi.Text = re;
									rdi.Score = scorewk;
									rdi.Multiple = 1;
									rdi.Group = "麻酔";
									GlobalMethod.CollectReceiptDetails(cm, ht, rdi.Text, rdi);
									break;
							}
						}
						score += scorewk;
                    }
                    else if (tr.ExtraData is MedicineRecordBaseCollection)
                    {
                        MedicineRecordBaseCollection mc = (MedicineRecordBaseCollection)tr.ExtraData;
                        // Several records on a row that is not OAct are priced as one mix by
                        // CalcMixedDrug, and that mixed score is what is added. Complex mode still
                        // lists each record as its own item with its individual score.
                        if (mc.Count > 1 && tr.MedicineType != MedicineType.OAct)
                        {
                            string re;
                            scorewk = GlobalMethod.CalcMixedDrug(dt, mc, out re);
                            switch (cm)
                            {
                                case CalculateMode.Simple:
                                    GlobalMethod.CollectReceiptDetails(cm, ht, "投薬", scorewk);
                                    break;
                                case CalculateMode.Complex:
                                    foreach (MedicineRecordBase mrb in mc)
                                    {
                                        int iItemScore;
                                        string strReceipt = GlobalMethod.BuildMedicineString(dt, mrb,
                                            true, true, out iItemScore, out re);
                                        ReceiptDetailItem rdi = new ReceiptDetailItem();
                                        rdi.Text = strReceipt;
                                        rdi.Score = iItemScore;
                                        rdi.Multiple = 1;
                                        rdi.Group = "投薬";
                                        GlobalMethod.CollectReceiptDetails(cm, ht, rdi.Text, rdi);
                                    }
                                    break;
                            }
                            score += scorewk;
                        }
                        else if (mc.Count > 0 && tr.MedicineType != MedicineType.Prescription)
                        {
                        	String strDummyDrName="";

                            String str = GlobalMethod.BuildMedicineString(dt, mc[0], true, true,
                                out scorewk, out strDummyDrName);

                            switch (cm)
                            {
                                case CalculateMode.Simple:
                                    if (tr.MedicineType != MedicineType.Prescription)
                                    {
                                        String strMedicineName = "";
                                        // The group name follows the medicine type. Injection is
                                        // 注射, OAct is 麻酔 only when the row has a score and stays
                                        // empty otherwise, and every other type is 投薬.
                                        switch (tr.MedicineType)
                                        {
                                            default:
                                                strMedicineName = "投薬";
                                                break;
                                            case MedicineType.Injection:
                                                strMedicineName = "注射";
                                                break;
                                            case MedicineType.OAct:
                                                if (tr.HasScore())
                                                    strMedicineName = "麻酔";
                                                break;
                                        }
                                        GlobalMethod.CollectReceiptDetails(cm, ht, strMedicineName, scorewk);
                                    }
                                    break;
                                case CalculateMode.Complex:
                                    ReceiptDetailItem rdi = new ReceiptDetailItem();
                                    rdi.Text = str;
                                    rdi.Score = scorewk;
                                    rdi.Multiple = 1;
                                    if (tr.MedicineType == MedicineType.OAct)
                                    {
                                        // An OAct row without a score is not collected in Complex
                                        // mode; the break leaves the switch before the item is
                                        // recorded.
                                        if (!tr.HasScore())
                                            break;
                                        rdi.Group = "麻酔";
                                    }
                                    else
                                        rdi.Group = "投薬";
                                    GlobalMethod.CollectReceiptDetails(cm, ht, rdi.Text, rdi);
                                    break;
                            }
                            // For OAct the row's treatment units are scored too, and the medicine
                            // score counts only when the units score above 0. Units worth 30 with
                            // a drug worth 12 add 42, while units worth 0 add nothing, although
                            // the drug may already have been recorded in the details.
                            if (tr.MedicineType == MedicineType.OAct)
                            {
                                int iSyuzyutu=CalcTreamtnetScore(tr, cm, ht, ft, bInfant, dt);
                                if(iSyuzyutu>0)
                                    score += iSyuzyutu+scorewk;
                            }
                            else
                            {
                                score += scorewk;
                            }
                        }
                    }
                }
                else
                {
					// Rows without ExtraData are scored purely from their treatment units.
					score += CalcTreamtnetScore(tr,cm,ht,ft,bInfant,dt);
                }
            }
            return score;
        }
        /// <summary>
        /// 点数を計算する
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cm"></param>
        /// <param name="ht"></param>
        /// <param name="ft"></param>
        /// <param name="bInfant"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        int CalcTreamtnetScore(TreatmentRow row,CalculateMode cm, Hashtable ht, FeeType ft, bool bInfant, DateTime dt)
        {
        	int score = 0;
			TreatmentItem ti;
			foreach (TreatmentUnit u in row.TreatmentUnitList)
            {
                // Each unit is first resolved by GlobalMethod.ReplaceRealData for the fee type,
                // infant flag and date. The resolved unit's code then selects the master item.
                TreatmentUnit tu = GlobalMethod.ReplaceRealData(ft, u, bInfant,dt);
				ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
				// Units whose code has no master treatment item add no score and no receipt
				// detail.
				if(ti!=null)
				{
					// Score times Multiple (for example 50 points twice gives 100) is both
					// recorded under the master item's receipt group and added to the total.
					int s1 = tu.Score*tu.Multiple;
					switch(cm)
					{
						case CalculateMode.Simple:
							GlobalMethod.CollectReceiptDetails(cm, ht, GlobalMethod.GetReceiptName(ti.ReceiptGroup), s1);
							break;
						case CalculateMode.Complex:
							ReceiptDetailItem ri=new ReceiptDetailItem(tu,GlobalMethod.GetReceiptName(ti.ReceiptGroup));
							GlobalMethod.CollectReceiptDetails(cm, ht, ri.Text, ri);
							break;
					}
					score += s1;
				}
            }
            return score;
        }
        /// <summary>
        /// コードに合致するアイテムがあるかどうか？
        /// </summary>
        /// <param name="iCodeNumber"></param>
        /// <returns></returns>
        public bool Contain(int iCodeNumber)
        {
            foreach (TreatmentRow tr in this)
            {
                if (tr.Contain(iCodeNumber))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 病名インデックスを持つ最初の行を削除する
        /// </summary>
        public void Compact()
        {
			foreach (TreatmentRow tr in this)
			{
				// Only the first row with a DiseaseUnitIndex above 0 is removed per call. The
				// break is needed because removing while the foreach runs would make the
				// enumerator throw on its next step.
				if(tr.DiseaseUnitIndex>0)
				{
					Remove(tr);
                    break;
				}
            }
        }
	}
}
