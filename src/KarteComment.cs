using System;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 行のコメント・テキスト。Text の☆は Sites の歯を順に指す
	/// </summary>
	[Serializable]
	public class KarteComment
	{
		#region メンバ
		private SiteUnitCollection _sus = new SiteUnitCollection();
		private object _tag;

		/// <summary>
		/// コメント
		/// </summary>
		public string Text = "";

		/// <summary>
		/// テキストの種類
		/// </summary>
		public KarteTextType TextType = KarteTextType.Body;

		/// <summary>
		/// コメントマスタの ID
		/// </summary>
		public int ID;

		/// <summary>
		/// レセプトの摘要欄に印刷する
		/// </summary>
		public bool PrintSummary;

		/// <summary>
		/// レセ電 CO レコードのコメントコード（0 以下なら 810000001）
		/// </summary>
		public int GovernmentMasterCodenumber;
		#endregion

		#region コンストラクタ
		public KarteComment()
		{
		}

		public KarteComment(string strText)
		{
			this.Text = strText;
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// ☆で参照する歯（null のこともある）
		/// </summary>
		public SiteUnitCollection Sites
		{
			get { return this._sus; }
			set { this._sus = value; }
		}

		/// <summary>
		/// 一時的なデータ（DateTime なら撮影日など、保存しない）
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
		/// 全ての値をコピーする（Sites は複製する）
		/// </summary>
		public void Copy(KarteComment source)
		{
			this.Text = source.Text;
			this.TextType = source.TextType;
			this.ID = source.ID;
			this.PrintSummary = source.PrintSummary;
			this.GovernmentMasterCodenumber = source.GovernmentMasterCodenumber;
			this._sus = source.Sites == null ? null : new SiteUnitCollection(source.Sites);
			this._tag = source.Tag;
		}

		/// <summary>
		/// 例外を出さずに、印刷される内容（テキストと☆の歯）が同じか比べる（null は等しくない）
		/// </summary>
		public bool EqualNoException(KarteComment kc)
		{
			if (kc == null)
				return false;
			if (this.Text != kc.Text)
				return false;
			if (this._sus == null || kc.Sites == null)
				return this._sus == kc.Sites || (this._sus ?? kc.Sites).Count == 0;
			return this._sus.ExactlySame(kc.Sites);
		}
		#endregion
	}
}
