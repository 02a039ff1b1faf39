/*
 * Keeps treatment items in a Hashtable keyed by code number and looks up their names and scores
 * for a given date. Name lookups try TreatmentAlias first and fall back to the item's own names,
 * while score lookups return 0 for an unknown code. The table is loaded from the file given to
 * Load but saved to MasterFolder.TreatmentMasterPathName, sorted by code. Load and Save are
 * virtual, so a subclass can replace how the table is read and written.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml.Serialization;

	/// <summary>
	/// 診療行為マスタクラス
	/// </summary>
	public class TreatmentMaster
	{
		/// <summary>
		/// コードベースを取得
		/// </summary>
		public int StartCode
		{
			get
			{
				return	_iCodeBase;
			}
		}

		/// <summary>
		/// 終了コードを取得
		/// </summary>
		public int EndCode
		{
			get
			{
				return	_iCodeBase + 10000;
			}
		}

		/// <summary>
		/// 診療行為Hashテーブル
		/// </summary>
		protected Hashtable _ht = new Hashtable();
		/// <summary>
		/// 診療行為コードベース
		/// </summary>
		protected int _iCodeBase;


		/// <summary>
		/// 処置行為マスタークラスのデフォルトコンストラクター
		/// </summary>
		public TreatmentMaster() {
		}

		/// <summary>
		/// 指定したコードが該当するマスターかどうかを判定
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public bool InRange(int iCodeNumber) {
			// Half-open range: _iCodeBase is inside and _iCodeBase + 10000 is outside, so EndCode
			// is an exclusive bound.
			return (iCodeNumber >= _iCodeBase) && (iCodeNumber < (_iCodeBase + 10000));
		}

		/// <summary>
		/// 診療行為を追加
		/// </summary>
		/// <param name="ti">診療行為</param>
		public void Add(TreatmentItem ti) {
			// A second item with a code already present is ignored, and the first one stays.
			if(!_ht.Contains(ti.CodeNumber)) {
				_ht.Add(ti.CodeNumber, ti);
			}
		}

		/// <summary>
		/// 診療行為を削除
		/// </summary>
		/// <param name="ti">診療行為</param>
		public void Remove(TreatmentItem ti) {
			_ht.Remove(ti.CodeNumber);
		}

		/// <summary>
		/// 指定したコード番号の診療行為を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public TreatmentItem GetTreatmentItem(int iCodeNumber) {
			object o = _ht[iCodeNumber];
			return (TreatmentItem)o;
		}

		/// <summary>
		/// 指定したコード番号の診療行為を取得
		/// </summary>
		/// <param name="tl">コード番号</param>
		/// <returns></returns>
		public TreatmentItem GetTreatmentItem(TreatmentLiteral tl) {
			// The enum value is cast to its underlying number and used directly as the code.
			return GetTreatmentItem((int)tl);
		}

		/// <summary>
		/// 医事返戻対応名称を含む、各種名称を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <param name="mn">名称の種類</param>
		/// <returns></returns>
		public string GetName(DateTime dt, int iCodeNumber, MasterName mn) {
			// A non-empty alias wins over every name kind; only an empty alias leads to the item,
			// whose name of kind mn falls back to its base name when empty. An unknown code with
			// no alias returns "".
			string strResult = TreatmentAlias.GetAliasText(iCodeNumber);
			if ("" == strResult) {
				TreatmentItem ti = GetTreatmentItem(iCodeNumber);
				if (ti != null) {
					strResult = ti.GetName(dt, mn);
					if ("" == strResult) {
						return ti.GetName(dt, MasterName.Base);
					}
				}
			}
			return strResult;
		}

		/// <summary>
		/// 基本名称を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public string GetBaseName(DateTime dt, int iCodeNumber) {
			// Same alias-first order as GetName, but the item's base name is always read.
			string strResult = TreatmentAlias.GetAliasText(iCodeNumber);

			if ("" == strResult) {
				TreatmentItem ti = GetTreatmentItem(iCodeNumber);
				if (ti != null) {
					return ti.GetName(dt, MasterName.Base);
				} else {
					return "";
				}
			}
			return strResult;
		}

		/// <summary>
		/// 診療行为リストを取得
		/// </summary>
		/// <returns></returns>
		public ArrayList GetList() {
			ArrayList al = new ArrayList();
			// The result is a new sorted list; the items in it are the stored objects.
			al.AddRange(_ht.Values);
			al.Sort(new TreatmentItemComparision());
			return al;
		}

		/// <summary>
		/// 診療行为リストを設定
		/// </summary>
		/// <param name="al"></param>
		public void SetList(ArrayList al) {
			// Cleared first, so a duplicate code in the list makes Hashtable.Add throw partway and
			// leaves only the earlier items.
			_ht.Clear();
			foreach(TreatmentItem ti in al) {
				_ht.Add(ti.CodeNumber, ti);
			}
		}

		/// <summary>
		/// 診療行為数を取得
		/// </summary>
		/// <returns></returns>
		public int GetCount() {
			return _ht.Count;
		}

		/// <summary>
		/// 新しいコードを取得
		/// </summary>
		/// <returns></returns>
		public int GetNewCodeNumber() {
			// With base 0 and codes 12 and 40 this returns 41; with no items it returns _iCodeBase
			// + 1.
			int iMax = _iCodeBase;

			foreach(TreatmentItem ti in _ht.Values ) {
				iMax = Math.Max(ti.CodeNumber, iMax);
			}
			return iMax + 1;
		}

		/// <summary>
		/// 指定したコード番号の診療行為の点数を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public int GetScore(DateTime dt, int iCodeNumber, AdditionalType at) {
			TreatmentItem ti = GetTreatmentItem(iCodeNumber);
			if(ti != null) {
				// An unknown code scores 0.
				return ti.GetScore(dt, at);
			}
			return 0;
		}

		/// <summary>
		/// 指定したコード番号の診療報酬未設定項目の点数を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public int GetUnsetScore(DateTime dt, int iCodeNumber) {
			TreatmentItem ti = GetTreatmentItem(iCodeNumber);
			if(ti != null) {
				return ti.GetUnsetScore(dt);
			}
			return 0;
		}

		/// <summary>
		/// ファイル読込
		/// </summary>
		/// <param name="strFileName"></param>
		/// <returns></returns>
		public virtual bool Load(string strFileName) {
			// The file name is not kept, unlike DiseaseMaster.Load. A missing file returns true
			// with the table unchanged, and a malformed file returns false before the table is
			// cleared.
			if(File.Exists(strFileName)) {
				try {
					using(Stream stream = File.OpenRead(strFileName)) {
						Type[] rgTypeList = new Type[1];
						rgTypeList[0] = typeof(TreatmentItem);

						XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), rgTypeList);
						ArrayList al = (ArrayList)serializer.Deserialize(stream);

						stream.Close();
						_ht.Clear();
						foreach(TreatmentItem ti in al) {
							_ht.Add(ti.CodeNumber, ti);
						}

						return true;
					}
				} catch(Exception) {
				}

				return false;
			} else {
				return true;
			}
		}

		/// <summary>
		/// ファイル保存
		/// </summary>
		public virtual void Save() {
			try {
				ArrayList al = new ArrayList();
				al.AddRange(_ht.Values);
				al.Sort(new TreatmentItemComparision());

				using(Stream stream = File.Open(MasterFolder.TreatmentMasterPathName, FileMode.Create)) {
					Type[] rgTypeList = new Type[1];
					rgTypeList[0] = typeof(TreatmentItem);

					XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), rgTypeList);
					serializer.Serialize(stream, al);

					stream.Close();
				}
			} catch(Exception ex) {
				Util.ShowErrorMessage("処置マスターを保存できませんでした。" + ex.Message);
			}
		}

		/// <summary>
		/// 点数で検索
		/// </summary>
		/// <param name="strScore"></param>
		/// <returns></returns>
		public ArrayList FindByScore(DateTime dt, string strScore) {
			int iCode = 0;
			ArrayList al = new ArrayList();
			try {
				// Parse failures for null, empty or non-numeric text are caught below and give an
				// empty list; an exception from any item's GetScore is caught too, returning the
				// matches gathered so far, unsorted.
				iCode = int.Parse(strScore);

				foreach (TreatmentItem ti in _ht.Values)
				{
					// Only the score with AdditionalType.None is compared, and disabled items are
					// skipped.
					if (ti.GetScore(dt, AdditionalType.None) == iCode && !ti.Disabled)
					{
						al.Add(ti);
					}
				}

				al.Sort(new TreatmentItemComparision());

			} catch {

			}
			return al;
		}

		/// <summary>
		/// 現在情報を複製。データ表示中に別スレッドで書き換え動作を行う時の衝突を避けるため。基本的には一度しか行わない。
		/// </summary>
		/// <returns>複製</returns>
		public TreatmentMaster Duplicate()
		{
			TreatmentMaster tmNew = new TreatmentMaster();

			foreach (TreatmentItem ti in _ht.Values)
			{
				// The same item objects are added, not copies, so the duplicate has its own table
				// but shares its items with this master.
				tmNew.Add(ti);
			}

			tmNew._iCodeBase = _iCodeBase;

			return tmNew;
		}

		/// <summary>
		/// 診療行為リスト比較用クラス
		/// </summary>
		protected class TreatmentItemComparision : IComparer
		{
			/// <summary>
			/// 比較
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare(object x, object y) {
				TreatmentItem tiX = (TreatmentItem)x;
				TreatmentItem tiY = (TreatmentItem)y;

				// Ascending by code: the sign of the difference gives the order, e.g. codes 5 and
				// 9 give -4.
				return tiX.CodeNumber - tiY.CodeNumber;
			}
		}
	}
}
