/*
 * One chart row holds a list of treatment units, an optional comment, an untyped extra payload and
 * row flags. The copy constructor gives the copy its own units, comment and AccountInfo, but
 * shares other extra payloads and Tag with the source. The query methods test the unit list by
 * code, count or score. GetText joins the unit texts and any medicine texts for display.
 */
using System;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテの一行（処置・コメント・投薬・会計など）
	/// ExtraData には AccountInfo, MedicineRecordBaseCollection, LaughingGas, ExtraFeeType が入る
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(ExtraFeeType))]
	public class TreatmentRow
	{
		#region メンバ
		/// <summary>
		/// A new row starts with an empty unit list and a non-null comment, but the copy
		/// constructor can set the comment to null.
		/// </summary>
		private TreatmentUnitCollection _tus = new TreatmentUnitCollection();
		private KarteComment _kc = new KarteComment();
		private object _objExtra;
		private object _tag;

		/// <summary>
		/// 取消
		/// </summary>
		public bool IsCancellation;

		/// <summary>
		/// 取消日（復活したら MinValue）
		/// </summary>
		public DateTime CancellationDate = DateTime.MinValue;

		/// <summary>
		/// 投薬の種類
		/// </summary>
		public MedicineType MedicineType = MedicineType.None;

		/// <summary>
		/// 単独処置（単独で削除できる行）
		/// </summary>
		public bool IsIsolated;

		/// <summary>
		/// 元になったセット名（TreatmentPiece.SetName）
		/// </summary>
		public string CureDescriptionName = "";

		/// <summary>
		/// 部位内の病名のインデックス
		/// </summary>
		public int DiseaseUnitIndex;

		/// <summary>
		/// 添付文書のパス
		/// </summary>
		public string DocPathName;

		/// <summary>
		/// チェック用の警告
		/// </summary>
		public string ErrorMessage;

		/// <summary>
		/// 行の後ろに歯面を表示する歯（読込後は空の配列のこともある）
		/// </summary>
		public ToothCollection ExtraTeeth;
		#endregion

		#region コンストラクタ
		public TreatmentRow()
		{
		}

		/// <summary>
		/// コピー。コメント・処置項目・会計は複製し、その他の ExtraData は共有する
		/// </summary>
		/// <param name="source">ソース</param>
		public TreatmentRow(TreatmentRow source)
		{
			foreach (TreatmentUnit tu in source.TreatmentUnitList)
				this._tus.Add(new TreatmentUnit(tu));
			// A null comment in the source stays null in the copy, not an empty comment, so the
			// null check keeps its meaning.
			if (source.Comment != null)
				this._kc.Copy(source.Comment);
			else
				this._kc = null;
			// 会計はコピー側で書き換えられるので複製する
			if (source.ExtraData is AccountInfo)
				this._objExtra = new AccountInfo((AccountInfo)source.ExtraData);
			else
				this._objExtra = source.ExtraData;
			// The same Tag object is assigned, so both rows refer to it.
			this._tag = source.Tag;
			this.IsCancellation = source.IsCancellation;
			this.CancellationDate = source.CancellationDate;
			this.MedicineType = source.MedicineType;
			this.IsIsolated = source.IsIsolated;
			this.CureDescriptionName = source.CureDescriptionName;
			this.DiseaseUnitIndex = source.DiseaseUnitIndex;
			this.DocPathName = source.DocPathName;
			this.ErrorMessage = source.ErrorMessage;
			// When the source has no extra teeth, the copy's ExtraTeeth stays null.
			if (source.ExtraTeeth != null)
				this.ExtraTeeth = new ToothCollection(source.ExtraTeeth);
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// この行の処置項目
		/// </summary>
		public TreatmentUnitCollection TreatmentUnitList
		{
			get { return this._tus; }
		}

		/// <summary>
		/// この行のコメント・テキスト
		/// </summary>
		public KarteComment Comment
		{
			get { return this._kc; }
			set { this._kc = value; }
		}

		/// <summary>
		/// 付加データ
		/// </summary>
		public object ExtraData
		{
			get { return this._objExtra; }
			set { this._objExtra = value; }
		}

		/// <summary>
		/// 一時的なデータ（保存しない）
		/// </summary>
		[XmlIgnore]
		public object Tag
		{
			get { return this._tag; }
			set { this._tag = value; }
		}
		#endregion

		#region メソッド
		/// <summary>
		/// いずれかのコードの処置項目を含むか
		/// </summary>
		public bool Contain(params int[] rgCodeNumber)
		{
			// True when any unit's code appears among the arguments; called with no codes, IndexOf
			// finds nothing and the result is false.
			foreach (TreatmentUnit tu in this._tus)
				if (Array.IndexOf(rgCodeNumber, tu.CodeNumber) >= 0)
					return true;
			return false;
		}

		/// <summary>
		/// 指定行の処置項目を全て含むか
		/// </summary>
		public bool Contain(TreatmentRow tr)
		{
			// An empty argument row is never contained. Only codes are matched through Find, so
			// Multiple and repeated codes are ignored; e.g. this row [1,2] contains [2,2].
			if (tr.TreatmentUnitList.Count == 0)
				return false;
			foreach (TreatmentUnit tu in tr.TreatmentUnitList)
				if (this._tus.Find(tu.CodeNumber) == null)
					return false;
			return true;
		}

		/// <summary>
		/// 処置項目（コードと回数）が同じか
		/// </summary>
		public bool SameTreatmentUnitList(TreatmentRow tr)
		{
			if (tr.TreatmentUnitList.Count != this._tus.Count)
				return false;
			// Units are compared position by position, so the same units in another order differ;
			// e.g. codes [1,2] against [2,1] give false.
			for (int i = 0; i < this._tus.Count; i++)
			{
				if (this._tus[i].CodeNumber != tr.TreatmentUnitList[i].CodeNumber
					|| this._tus[i].Multiple != tr.TreatmentUnitList[i].Multiple)
					return false;
			}
			return true;
		}

		/// <summary>
		/// 点数のある処置項目があるか
		/// </summary>
		public bool HasScore()
		{
			// Only the per-unit Score is tested, not Score × Multiple.
			foreach (TreatmentUnit tu in this._tus)
				if (tu.Score > 0)
					return true;
			return false;
		}

		/// <summary>
		/// 保険の処置を含むか（取消されておらず処置項目がある）
		/// </summary>
		public bool HasInsuranceTreatment()
		{
			// A cancelled row never counts, and neither does a row with only a comment or extra
			// data.
			return !this.IsCancellation && this._tus.Count > 0;
		}

		/// <summary>
		/// 処置項目の表示文字列（名称×回数、投薬行は薬剤名も）
		/// </summary>
		public string GetText()
		{
			string str = "";
			foreach (TreatmentUnit tu in this._tus)
			{
				// Units are separated by spaces, and the count is shown only above one; e.g. A
				// with Multiple 2, then B with 1, gives "A×2 B".
				if (str != "")
					str += " ";
				str += tu.Text;
				if (tu.Multiple > 1)
					str += "×" + tu.Multiple.ToString();
			}
			// Medicine names are added only when ExtraData is a medicine collection, after the
			// units and with the same separator; other payloads add nothing.
			if (this._objExtra is MedicineRecordBaseCollection)
			{
				foreach (MedicineRecordBase mrb in (MedicineRecordBaseCollection)this._objExtra)
				{
					if (str != "")
						str += " ";
					str += mrb.Text;
				}
			}
			return str;
		}
		#endregion
	}
}
