/*
 * Keeps the rows of one cure unit in six TreatmentRowCollections, plus a list of diagnosis units
 * that each carry their own treatment rows. GetAllRows returns the groups in chart order;
 * HasTreatmentItem walks that array, while GetRowCount adds up the group counts. GetFee sums the
 * scores of the basic fee rows, the medicine rows, the treatment rows of the diagnosis units not
 * excluded from public insurance, and the extra fee from GetExtraScore. It then turns that score
 * into the patient's amount using the BurdenData. The Hashtable ht passed through these calls
 * collects receipt details along the way.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一回の診療（診療日の中の診療単位）
	/// 行の並び: 診察料, 所見, 各診療ブロックの処置, 加算, 予定, 投薬, 会計
	/// </summary>
	[Serializable]
	public class CureUnit
	{
		#region メンバ
		private TreatmentRowCollection _trsBasicFee = new TreatmentRowCollection();
		private TreatmentRowCollection _trsObjective = new TreatmentRowCollection();
		private TreatmentRowCollection _trsExtraFee = new TreatmentRowCollection();
		private TreatmentRowCollection _trsMedicine = new TreatmentRowCollection();
		private TreatmentRowCollection _trsPlan = new TreatmentRowCollection();
		private TreatmentRowCollection _trsAccount = new TreatmentRowCollection();
		private DiagnosisUnitCollection _dus = new DiagnosisUnitCollection();

		/// <summary>
		/// 担当医（"" はプロフィールの担当医）
		/// </summary>
		private string _strDentist = "";

		/// <summary>
		/// 障害者・訪問診療などの算定モード
		/// </summary>
		private FeeType _ft;

		/// <summary>
		/// 最後に印刷した薬剤情報・処方せん
		/// </summary>
		private MedicineDocumentData _mdd;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 空の診療単位（診療ブロックと会計行は KarteClass.NewCureUnit が追加する）
		/// </summary>
		public CureUnit()
		{
		}

		/// <summary>
		/// 深いコピー。行・診療ブロックも複製するので、コピーを変更しても元は変わらない
		/// </summary>
		/// <param name="source">ソース</param>
		public CureUnit(CureUnit source)
		{
			CopyRows(source.BasicFeeRow, this._trsBasicFee);
			CopyRows(source.ObjectiveRow, this._trsObjective);
			CopyRows(source.ExtraFeeRow, this._trsExtraFee);
			CopyRows(source.MedicineRow, this._trsMedicine);
			CopyRows(source.PlanRow, this._trsPlan);
			CopyRows(source.AccountRow, this._trsAccount);
			foreach (DiagnosisUnit di in source.DiagnosisUnitList)
			{
				DiagnosisUnit diNew = new DiagnosisUnit(di);
				// The rows are cleared and refilled with TreatmentRow copies, so diNew's rows are
				// new objects whatever the DiagnosisUnit constructor put there.
				diNew.TreatmentRow.Clear();
				CopyRows(di.TreatmentRow, diNew.TreatmentRow);
				this._dus.Add(diNew);
			}
			this._strDentist = source.Dentist;
			this._ft = source.FeeType;
			// This value is assigned as it is, not passed through a copy constructor like the rows
			// are.
			this._mdd = source.MedicineDocumentData;
		}

		/// <summary>
		/// Appends copies in source order. trsDest is not cleared first.
		/// </summary>
		private static void CopyRows(TreatmentRowCollection trsSource, TreatmentRowCollection trsDest)
		{
			foreach (TreatmentRow tr in trsSource)
				trsDest.Add(new TreatmentRow(tr));
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 診察料（初診・再診など）
		/// </summary>
		public TreatmentRowCollection BasicFeeRow
		{
			get { return this._trsBasicFee; }
		}

		/// <summary>
		/// 所見
		/// </summary>
		public TreatmentRowCollection ObjectiveRow
		{
			get { return this._trsObjective; }
		}

		/// <summary>
		/// 加算（ExtraData は ExtraFeeType）
		/// </summary>
		public TreatmentRowCollection ExtraFeeRow
		{
			get { return this._trsExtraFee; }
		}

		/// <summary>
		/// 投薬（ExtraData は MedicineRecordBaseCollection）
		/// </summary>
		public TreatmentRowCollection MedicineRow
		{
			get { return this._trsMedicine; }
		}

		/// <summary>
		/// 予定
		/// </summary>
		public TreatmentRowCollection PlanRow
		{
			get { return this._trsPlan; }
		}

		/// <summary>
		/// 会計（0 または 1 行、ExtraData は AccountInfo）
		/// </summary>
		public TreatmentRowCollection AccountRow
		{
			get { return this._trsAccount; }
		}

		/// <summary>
		/// 診療ブロック
		/// </summary>
		public DiagnosisUnitCollection DiagnosisUnitList
		{
			get { return this._dus; }
		}

		/// <summary>
		/// 担当医
		/// </summary>
		public string Dentist
		{
			get { return this._strDentist; }
			set { this._strDentist = value; }
		}

		/// <summary>
		/// 算定モード
		/// </summary>
		public FeeType FeeType
		{
			get { return this._ft; }
			set { this._ft = value; }
		}

		/// <summary>
		/// 最後に印刷した薬剤情報・処方せん
		/// </summary>
		public MedicineDocumentData MedicineDocumentData
		{
			get { return this._mdd; }
			set { this._mdd = value; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// 全ての行の配列（6 種類の行と各診療ブロックの処置行）
		/// </summary>
		internal ArrayList GetAllRows()
		{
			ArrayList al = new ArrayList();
			al.Add(this._trsBasicFee);
			al.Add(this._trsObjective);
			foreach (DiagnosisUnit di in this._dus)
				al.Add(di.TreatmentRow);
			al.Add(this._trsExtraFee);
			al.Add(this._trsPlan);
			al.Add(this._trsMedicine);
			al.Add(this._trsAccount);
			return al;
		}

		/// <summary>
		/// 会計情報（なければ null）
		/// </summary>
		public AccountInfo GetAccountInfo()
		{
			// Only the first account row is read. If its ExtraData is not an AccountInfo, "as"
			// yields null.
			if (this._trsAccount.Count > 0)
				return this._trsAccount[0].ExtraData as AccountInfo;
			return null;
		}

		/// <summary>
		/// 点数と患者負担額を求める。
		/// 点数 = 診察料 + 各診療ブロック（公費対象外を除く）の処置 + 投薬 + 加算。取消行は数えない。
		/// 金額 = 点数 × 10 円 × 負担率、10 円未満四捨五入。免除なら 0、回数制限つきの上限額は一回ごとに適用し、
		/// 「初回のみ」（制限回数 200）なら初回以外は 0。月の上限額と未来院請求は Karte.GetFee が扱う
		/// </summary>
		public void GetFee(bool bFirstTime, DateTime dt, BurdenData bd, CalculateMode cm, Hashtable ht, bool bInfant, out int iScore, out int iAmount)
		{
			// Objective, plan and account rows add no score.
			iScore = this._trsBasicFee.GetScores(dt, cm, ht, this._ft, bInfant);
			foreach (DiagnosisUnit di in this._dus)
			{
				if (!di.ExcludePublicInsuranceTarget)
					iScore += di.TreatmentRow.GetScores(dt, cm, ht, this._ft, bInfant);
			}
			iScore += this._trsMedicine.GetScores(dt, cm, ht, this._ft, bInfant);
			iScore += GetExtraScore(dt, cm, ht);

			// 点数 × 10 円 × 負担率(%) を 10 円単位に四捨五入（例: 123 点 3 割 = 369 円 → 370 円）
			iAmount = (iScore * bd.BurdenRate + 50) / 100 * 10;
			// Exemption takes precedence over any limit.
			if (bd.EnableExemption)
				iAmount = 0;
			else if (bd.EnableLimit && bd.LimitTimes > 0)
			{
				// For example, an amount of 370 yen with a LimitPayment of 300 becomes 300, while
				// a unit that is not the first under a first-time-only burden pays 0.
				if (bd.IsFirstTimeOnly && !bFirstTime)
					iAmount = 0;
				else
					iAmount = Math.Min(iAmount, bd.LimitPayment);
			}
		}

		/// <summary>
		/// 処置・手術の時間外・休日・深夜加算の点数。加算行（ExtraFeeRow）の種類の割合
		/// （GlobalMethod.GetExtraFeeItem の Numerator/100）を、時間外加算を許可された処置項目
		/// （TreatmentItem.PermitExtraFee）ごとに掛け、1 点未満を四捨五入して合計する。
		/// 取消行と公費対象外の診療ブロックは数えない。ht には処置項目と同じ明細書の区分で集める
		/// </summary>
		public int GetExtraScore(DateTime dt, CalculateMode cm, Hashtable ht)
		{
			// The type comes from the first non-cancelled extra fee row alone, so any later extra
			// fee rows are ignored.
			ExtraFeeType eft = GetExtraFeeType();
			if (eft == ExtraFeeType.None)
				return 0;
			ExtraFeeItem efi = GlobalMethod.GetExtraFeeItem(eft);
			int iScore = 0;
			foreach (DiagnosisUnit di in this._dus)
			{
				if (di.ExcludePublicInsuranceTarget)
					continue;
				foreach (TreatmentRow tr in di.TreatmentRow)
				{
					if (tr.IsCancellation)
						continue;
					foreach (TreatmentUnit tu in tr.TreatmentUnitList)
					{
						TreatmentItem ti = MasterBase.Master.Treatment.GetTreatmentItem(tu.CodeNumber);
						if (ti == null || !ti.PermitExtraFee)
							continue;
						// Each treatment unit is rounded to whole points before summing. For
						// example, score 36, multiple 1 and numerator 40 give (1440 + 50) / 100 =
						// 14.
						int iExtra = (tu.Score * tu.Multiple * efi.Numerator + 50) / 100;
						switch (cm)
						{
							case CalculateMode.Simple:
								GlobalMethod.CollectReceiptDetails(cm, ht, GlobalMethod.GetReceiptName(ti.ReceiptGroup), iExtra);
								break;
							case CalculateMode.Complex:
								ReceiptDetailItem rdi = new ReceiptDetailItem(tu, GlobalMethod.GetReceiptName(ti.ReceiptGroup));
								rdi.Text = efi.Text + "(" + tu.Text + ")";
								rdi.Score = iExtra;
								rdi.Multiple = 1;
								GlobalMethod.CollectReceiptDetails(cm, ht, rdi.Text, rdi);
								break;
						}
						iScore += iExtra;
					}
				}
			}
			return iScore;
		}

		/// <summary>
		/// 加算行の種類（取消されていない最初の加算行、なければ None）
		/// </summary>
		private ExtraFeeType GetExtraFeeType()
		{
			// Returns None when every extra fee row is cancelled or holds some other ExtraData.
			foreach (TreatmentRow tr in this._trsExtraFee)
				if (!tr.IsCancellation && tr.ExtraData is ExtraFeeType)
					return (ExtraFeeType)tr.ExtraData;
			return ExtraFeeType.None;
		}

		/// <summary>
		/// カルテ上の行数。bAll が真なら全行、偽なら最後の処置行まで（診察料・所見・処置）
		/// </summary>
		public int GetRowCount(bool bAll)
		{
			// Without bAll the count covers only the basic fee, objective and treatment rows,
			// which come first in chart order.
			int i = this._trsBasicFee.Count + this._trsObjective.Count + GetTreatmentRowCount();
			if (bAll)
				i += this._trsExtraFee.Count + this._trsPlan.Count + this._trsMedicine.Count + this._trsAccount.Count;
			return i;
		}

		/// <summary>
		/// 診療ブロックの処置行の数
		/// </summary>
		public int GetTreatmentRowCount()
		{
			int i = 0;
			foreach (DiagnosisUnit di in this._dus)
				i += di.TreatmentRow.Count;
			return i;
		}

		/// <summary>
		/// 時間外・休日・深夜の加算があるか（診察料の加算項目、または訪問診療などで加算項目を付けない加算行）
		/// </summary>
		public bool HasExtraFee(DateTime dt)
		{
			foreach (TreatmentRow tr in this._trsBasicFee)
			{
				if (tr.IsCancellation)
					continue;
				foreach (TreatmentUnit tu in tr.TreatmentUnitList)
					if (GlobalMethod.IsExtraFee(tu.CodeNumber))
						return true;
			}
			// This covers an extra fee that appears only as an extra fee row, with no extra-fee
			// item among the basic fee rows.
			return GetExtraFeeType() != ExtraFeeType.None;
		}

		/// <summary>
		/// 取消されていない初診料があるか
		/// </summary>
		public bool HasFirstFee()
		{
			foreach (TreatmentRow tr in this._trsBasicFee)
				if (!tr.IsCancellation && GlobalMethod.IsFirstFeeItem(tr))
					return true;
			return false;
		}

		/// <summary>
		/// 投薬が院外処方か
		/// </summary>
		public bool HasPrescription()
		{
			foreach (TreatmentRow tr in this._trsMedicine)
				if (tr.MedicineType == MedicineType.Prescription)
					return true;
			return false;
		}

		/// <summary>
		/// 取消されていない処置項目があるか
		/// </summary>
		public bool HasTreatmentItem()
		{
			// Every group is checked, including the plan and account rows. A row counts only if it
			// has at least one treatment unit.
			foreach (TreatmentRowCollection trs in GetAllRows())
				foreach (TreatmentRow tr in trs)
					if (!tr.IsCancellation && tr.TreatmentUnitList.Count > 0)
						return true;
			return false;
		}
		#endregion
	}
}
