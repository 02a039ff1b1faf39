/*
 * Holds one chart day: its date, the unset-charge flag and the CureUnit list it owns. The copy
 * constructor builds a new CureUnit from each source unit rather than sharing them.
 * StripCancelTreatment is the only mutating method: it removes cancelled rows from the fee rows,
 * the medicine rows and each DiagnosisUnit, then totals what remains. The other methods only read
 * the units.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 一診療日（カルテの日付単位）
	/// </summary>
	[Serializable]
	public class DailyUnit
	{
		#region メンバ
		/// <summary>
		/// 診療日
		/// </summary>
		private DateTime _dtCure = DateTime.MinValue;

		/// <summary>
		/// その日の診療単位
		/// </summary>
		private CureUnitCollection _cus = new CureUnitCollection();

		/// <summary>
		/// 未来院請求
		/// </summary>
		private bool _bUnsetCharge;
		#endregion

		#region コンストラクタ
		/// <summary>
		/// 空の診療日（CureUnit は KarteClass.NewDailyUnit が追加する）
		/// </summary>
		public DailyUnit()
		{
		}

		/// <summary>
		/// 深いコピー。レセプト作成用に複製し、コピーを変更しても元のカルテは変わらない
		/// </summary>
		/// <param name="source">ソース</param>
		public DailyUnit(DailyUnit source)
		{
			this._dtCure = source.CureDate;
			this._bUnsetCharge = source.IsUnsetCharge;
			// Each unit passes through the CureUnit copy constructor, so the two days hold
			// different unit objects in the same order.
			foreach (CureUnit cu in source.CureUnitList)
				this._cus.Add(new CureUnit(cu));
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// 診療日
		/// </summary>
		public DateTime CureDate
		{
			get { return this._dtCure; }
			set { this._dtCure = value; }
		}

		/// <summary>
		/// 診療単位の配列
		/// </summary>
		public CureUnitCollection CureUnitList
		{
			get { return this._cus; }
		}

		/// <summary>
		/// 未来院請求の日（窓口負担 0、来院日数に数えない）
		/// </summary>
		public bool IsUnsetCharge
		{
			get { return this._bUnsetCharge; }
			set { this._bUnsetCharge = value; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// カルテ上の行数
		/// </summary>
		public int GetRowCount()
		{
			int i = 0;
			foreach (CureUnit cu in this._cus)
				i += cu.GetRowCount(true);
			return i;
		}

		/// <summary>
		/// 取消行を削除し、残った治療行（診察料・処置・投薬）の数を返す
		/// </summary>
		public int StripCancelTreatment()
		{
			int i = 0;
			foreach (CureUnit cu in this._cus)
			{
				// Each term is the count left after stripping, not the count removed. A unit with
				// 3 fee rows, one of them cancelled, and 2 medicine rows adds 2 + 2 = 4 before its
				// diagnosis rows.
				i += StripCancel(cu.BasicFeeRow);
				i += StripCancel(cu.MedicineRow);
				foreach (DiagnosisUnit di in cu.DiagnosisUnitList)
					i += di.StripCancelTreatment();
			}
			return i;
		}

		/// <summary>
		/// 取消行を削除して残りの行数を返す
		/// </summary>
		private static int StripCancel(TreatmentRowCollection trs)
		{
			// Cancelled rows are gathered first and removed in a second pass, because removing
			// them inside the first loop would change trs under its own enumeration.
			ArrayList al = new ArrayList();
			foreach (TreatmentRow tr in trs)
				if (tr.IsCancellation)
					al.Add(tr);
			foreach (TreatmentRow tr in al)
				trs.Remove(tr);
			return trs.Count;
		}

		/// <summary>
		/// 取消されていない行に指定コードの処置があるか
		/// </summary>
		public bool ContainTreatment(int iCodeNumber)
		{
			foreach (CureUnit cu in this._cus)
				foreach (TreatmentRowCollection trs in cu.GetAllRows())
					foreach (TreatmentRow tr in trs)
						if (!tr.IsCancellation && tr.Contain(iCodeNumber))
							return true;
			return false;
		}

		/// <summary>
		/// 投薬行があるか
		/// </summary>
		public bool HasMedicineRow()
		{
			foreach (CureUnit cu in this._cus)
				if (cu.MedicineRow.Count > 0)
					return true;
			return false;
		}
		#endregion
	}
}
