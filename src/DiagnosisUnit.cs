using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 診療ブロック
	/// </summary>
	[Serializable()]
	public class DiagnosisUnit
	{
		#region メンバ
		/// <summary>
		/// 治療記事の配列
		/// </summary>
		private TreatmentRowCollection _trs = new TreatmentRowCollection();

		/// <summary>
		/// 病名領域配列
		/// </summary>
		private SiteUnitCollection _sus = new SiteUnitCollection();

		/// <summary>
		/// 保険治療対象外
		/// </summary>
		public bool ExcludePublicInsuranceTarget = false;

		/// <summary>
		/// 終了
		/// </summary>
		public bool Completed = false;

		/// <summary>
		/// CureDB ID
		/// </summary>
		public int CureID = 0;

		/// <summary>
		/// 窓口表示名称（略名）
		/// </summary>
		public string ActivityName = "";

		/// <summary>
		/// 改正前名称
		/// </summary>
		public string RealActivityName = "";

		/// <summary>
		/// 診療日
		/// </summary>
		public DateTime CureDate = DateTime.MinValue;

		/// <summary>
		/// 警告用内容
		/// </summary>
		public string ErrorMessage = "";

		/// <summary>
		/// 画面上での不正歯データ
		/// </summary>
		private bool _bInvalidTeeth;

		/// <summary>
		/// 任意に登録できるフィールド
		/// </summary>
		private object _tag;

		/// <summary>
		/// 空白の診療ブロック
		/// </summary>
		public DiagnosisUnit()
		{
		}

		/// <summary>
		/// 単一領域で初期化する
		/// </summary>
		/// <param name="su">単一領域</param>
		/// <param name="idCure">診療ID</param>
		public DiagnosisUnit(SiteUnit su, int idCure)
		{
			// _sus is already created by its field initializer, so Sites is never null here.
			Sites.Add(su);
			CureID = idCure;
		}

		/// <summary>
		/// ソースから生成
		/// </summary>
		/// <param name="source">ソース</param>
		public DiagnosisUnit(DiagnosisUnit source)
		{
			// The two collections are new instances built from the source's collections. Tag and
			// the string fields refer to the same objects as in the source.
			ExcludePublicInsuranceTarget = source.ExcludePublicInsuranceTarget;
			Completed = source.Completed;
			CureID = source.CureID;
			ActivityName = source.ActivityName;
			RealActivityName = source.RealActivityName;
			CureDate = source.CureDate;
			_bInvalidTeeth = source.InvalidTeeth;
			_tag = source.Tag;
			_trs = new TreatmentRowCollection(source.TreatmentRow);
			_sus = new SiteUnitCollection(source.Sites);
		}
		#endregion

		#region プロパティ郡
		/// <summary>
		/// 本ブロックで作用する保険治療の配列を返す
		/// </summary>
		public TreatmentRowCollection TreatmentRow
		{
			get{return _trs;}
		}

		/// <summary>
		/// 本ブロックで作用する病名領域配列を返す
		/// </summary>
		public SiteUnitCollection Sites
		{
			get{return _sus;}
		}

		/// <summary>
		/// 画面上での不正歯データの応答
		/// </summary>
		public bool InvalidTeeth
		{
			get{return _bInvalidTeeth;}
			set{_bInvalidTeeth = value;}
		}

		/// <summary>
		/// 任意に登録できるフィールド
		/// </summary>
		public object Tag
		{
			get{return _tag;}
			set{_tag = value;}
		}
		#endregion

		#region メソッド

		/// <summary>
		/// 自費治療のみであることが分かるように
		/// キャンセル記事を削除
		/// </summary>
		/// <returns>残りの治療記事数</returns>
		public int StripCancelTreatment()
		{
			// Rows are collected first and removed afterwards, so the collection is not changed
			// while it is being enumerated.
			ArrayList al = new ArrayList();

			// A cancellation row is removed unless it has no treatment units and its comment
			// contains "保険治療なし". That row is kept as the marker of a self-pay-only block. Example:
			// one normal row, one cancellation and one marker row leave 2.
			foreach(TreatmentRow tr in TreatmentRow)
				if(tr.IsCancellation && !(tr.TreatmentUnitList.Count == 0 && tr.Comment.Text.Contains("保険治療なし")))
					al.Add(tr);

			foreach(TreatmentRow tr in al)
				TreatmentRow.Remove(tr);

			return TreatmentRow.Count;
		}

		#endregion
	}

	/// <summary>
	/// 終了した病名情報
	/// </summary>
	public class DiseaseHistoryItem : DiagnosisUnit
	{
		#region メンバ
		/// <summary>
		/// 開始日
		/// </summary>
		private DateTime _dtStart;
		/// <summary>
		/// 終了日
		/// </summary>
		private DateTime _dtEnd;

		#endregion

		#region プロパティ
		/// <summary>
		/// 病名開始日を返す・セットする
		/// </summary>
		public DateTime Start
		{
			get{return _dtStart;}
			set{_dtStart = value;}
		}

		/// <summary>
		/// 病名終了日を返す・セットする
		/// </summary>
		public DateTime End
		{
			get{return _dtEnd;}
			set{_dtEnd = value;}
		}
		#endregion

		#region メソッド郡
		/// <summary>
		/// diagnosisUnit から DiseaseHistoryItem を生成する
		/// </summary>
		/// <param name="source">治療箱</param>
		public DiseaseHistoryItem(DiagnosisUnit source) : base(source)
		{
			// CureID and ActivityName go back to a blank block's defaults. Start and End stay at
			// DateTime.MinValue until they are set.
			CureID = 0;
			ActivityName = "";
		}
		#endregion
	}
}
