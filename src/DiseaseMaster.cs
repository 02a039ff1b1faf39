/*
 * Holds disease-name records keyed by code number and stores them as an XML array. DiseaseItem
 * carries one record's names and flags, and DiseaseMaster keeps items in a Hashtable keyed by
 * CodeNumber, so at most one item exists per code. Lookups return null, "" or false for an unknown
 * code instead of throwing. Load remembers the file name that Save writes back to, and Save and
 * GetList sort by ascending code because Hashtable enumeration order is unspecified. Duplicate
 * builds a copy whose items are independent of the original's.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Reflection;
	using System.Xml.Serialization;

	/// <summary>
	/// 傷病名を表すクラス
	/// </summary>
	[Serializable]
	public class DiseaseItem
	{
		private int _iCodeNumber;
		/// <summary>
		/// String fields start as "" rather than null, so on a new item GetName reads an empty
		/// string and falls back to BaseName.
		/// </summary>
		private string _strBaseName = "";
		private string _strRezeptName = "";
		private string _strKarteName = "";
		private bool _bDisabled;
		private bool _bSeries;
		private bool _bMerge;
		private bool _bRejectExtraFee;
		private string _strExplanation = "";
		private int _iEqualCodeNumber;
		private bool _bDentureOnTooth;
		private bool _bInstantDenture;
		private bool _bDenture;
		private bool _bAllowHemisection;
		private bool _bOwnExpense;
		private ToothSelectionMode _tsm;
		private int _iGovernmentMasterCode;
		private bool _bNotPrintRezept;
		private bool _bNotPrintTeethNumber;
		private string _strActivityDiseaseGroup = "";



		/// <summary>
		/// 傷病名コード番号
		/// </summary>
		public int CodeNumber
		{
			get
			{
				return _iCodeNumber;
			}
			set
			{
				_iCodeNumber = value;
			}
		}

		/// <summary>
		/// 基本傷病名
		/// </summary>
		public string BaseName
		{
			get
			{
				return _strBaseName;
			}
			set
			{
				_strBaseName = value;
			}
		}

		/// <summary>
		/// レセプト病名
		/// </summary>
		public string RezeptName
		{
			get
			{
				return _strRezeptName;
			}
			set
			{
				_strRezeptName = value;
			}
		}

		/// <summary>
		/// カルテ病名
		/// </summary>
		public string KarteName
		{
			get
			{
				return _strKarteName;
			}
			set
			{
				_strKarteName = value;
			}
		}

		/// <summary>
		/// 無効
		/// </summary>
		public bool Disabled
		{
			get
			{
				return _bDisabled;
			}
			set
			{
				_bDisabled = value;
			}
		}

		/// <summary>
		/// シリーズ
		/// </summary>
		public bool Series
		{
			get
			{
				return _bSeries;
			}
			set
			{
				_bSeries = value;
			}
		}

		/// <summary>
		/// 全部合わせて同一傷病名
		/// </summary>
		public bool Merge
		{
			get
			{
				return _bMerge;
			}
			set
			{
				_bMerge = value;
			}
		}

		/// <summary>
		/// 同一日の加算点数を算定しない
		/// </summary>
		public bool RejectExtraFee
		{
			get
			{
				return _bRejectExtraFee;
			}
			set
			{
				_bRejectExtraFee = value;
			}
		}

		/// <summary>
		/// 算定回数説明文
		/// </summary>
		public string Explanation
		{
			get
			{
				return _strExplanation;
			}
			set
			{
				_strExplanation = value;
			}
		}

		/// <summary>
		/// 重複の場合のコード番号
		/// </summary>
		public int EqualCodeNumber
		{
			get
			{
				return _iEqualCodeNumber;
			}
			set
			{
				_iEqualCodeNumber = value;
			}
		}

		/// <summary>
		/// 義歯を歯に乗せる疾病
		/// </summary>
		public bool DentureOnTooth
		{
			get
			{
				return _bDentureOnTooth;
			}
			set
			{
				_bDentureOnTooth = value;
			}
		}

		/// <summary>
		/// 直接わくみ
		/// </summary>
		public bool InstantDenture
		{
			get
			{
				return _bInstantDenture;
			}
			set
			{
				_bInstantDenture = value;
			}
		}

		/// <summary>
		/// 義歯使用
		/// </summary>
		public bool IsDenture
		{
			get
			{
				return _bDenture;
			}
			set
			{
				_bDenture = value;
			}
		}

		/// <summary>
		/// 半分の状態を指定可能
		/// </summary>
		public bool AllowHemisection
		{
			get
			{
				return _bAllowHemisection;
			}
			set
			{
				_bAllowHemisection = value;
			}
		}

		/// <summary>
		/// 自費
		/// </summary>
		public bool OwnExpense
		{
			get
			{
				return _bOwnExpense;
			}
			set
			{
				_bOwnExpense = value;
			}
		}

		/// <summary>
		/// 歯選択
		/// </summary>
		public ToothSelectionMode ToothSelectionMode
		{
			get
			{
				return _tsm;
			}
			set
			{
				_tsm = value;
			}
		}

		/// <summary>
		/// 保険傷病名マスターコード
		/// </summary>
		public int GovernmentMasterCode
		{
			get
			{
				return _iGovernmentMasterCode;
			}
			set
			{
				_iGovernmentMasterCode = value;
			}
		}

		/// <summary>
		/// レセプトに印刷しない
		/// </summary>
		public bool NotPrintRezept
		{
			get
			{
				return _bNotPrintRezept;
			}
			set
			{
				_bNotPrintRezept = value;
			}
		}

		/// <summary>
		/// 歯種番号を印刷しない
		/// </summary>
		public bool NotPrintTeethNumber
		{
			get
			{
				return _bNotPrintTeethNumber;
			}
			set
			{
				_bNotPrintTeethNumber = value;
			}
		}

		/// <summary>
		/// 活動性う蝕活動検査対象疾病区分
		/// </summary>
		public string ActivityDiseaseGroup
		{
			get
			{
				return _strActivityDiseaseGroup;
			}
			set
			{
				_strActivityDiseaseGroup = value;
			}
		}


		/// <summary>
		/// 傷病名情報クラスのデフォルトコンストラクター
		/// </summary>
		public DiseaseItem() {
		}

		/// <summary>
		/// 傷病名情報クラスのコピーコンストラクター
		/// </summary>
		/// <param name="source">コピー元</param>
		public DiseaseItem(DiseaseItem source) {
			// Goes through Copy, so this item starts with the source's values, but later changes
			// to either item do not reach the other.
			Copy(source);
		}

		/// <summary>
		/// 傷病名情報をコピー
		/// </summary>
		/// <param name="source">コピー元</param>
		public void Copy(DiseaseItem source) {
			// All twenty fields are assigned here, though not in declaration order; a field added
			// to the class must be added here too, or copies and Duplicate will lose it.
			_iCodeNumber = source.CodeNumber;
			_strBaseName = source.BaseName;
			_strRezeptName = source.RezeptName;
			_strKarteName = source.KarteName;
			_bDisabled = source.Disabled;
			_bSeries = source.Series;
			_bMerge = source.Merge;
			_bRejectExtraFee = source.RejectExtraFee;
			_strExplanation = source.Explanation;
			_iEqualCodeNumber = source.EqualCodeNumber;
			_bAllowHemisection = source.AllowHemisection;
			_bOwnExpense = source.OwnExpense;
			_iGovernmentMasterCode = source.GovernmentMasterCode;
			_bNotPrintRezept = source.NotPrintRezept;
			_bNotPrintTeethNumber = source.NotPrintTeethNumber;
			_strActivityDiseaseGroup = source.ActivityDiseaseGroup;
			_tsm = source.ToothSelectionMode;
			_bDenture = source.IsDenture;
			_bDentureOnTooth = source.DentureOnTooth;
			_bInstantDenture = source.InstantDenture;
		}

		/// <summary>
		/// 傷病名情報の基本傷病名を返す
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			// Only the base name is returned, so converting an item to text shows BaseName and
			// never RezeptName or KarteName.
			return _strBaseName;
		}
	}

	/// <summary>
	/// 傷病名リストクラス
	/// </summary>
	public class DiseaseMaster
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
				// One past the last accepted code: with a base of 0, InRange accepts 0 through
				// 9999, and EndCode is 10000.
				return	_iCodeBase + 10000;
			}
		}

		/// <summary>
		/// 傷病名Hashテーブル
		/// </summary>
		protected Hashtable _ht = new Hashtable();
		/// <summary>
		/// 傷病名コードベース
		/// </summary>
		protected int _iCodeBase;
		/// <summary>
		/// マスターファイル名
		/// </summary>
		private string _strFileName = "";


		/// <summary>
		/// 傷病名リストのデフォルトコンストラクター
		/// </summary>
		public DiseaseMaster() {
		}

		/// <summary>
		/// 指定したコードが該当するマスターかどうかを判定
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public bool InRange(int iCodeNumber) {
			// Half-open range: a code equal to _iCodeBase is inside, and _iCodeBase + 10000 is
			// outside.
			return (iCodeNumber >= _iCodeBase) && (iCodeNumber < (_iCodeBase + 10000));
		}

		/// <summary>
		/// 傷病名を追加
		/// </summary>
		/// <param name="di">傷病名</param>
		public void Add(DiseaseItem di) {
			// An item whose code is already present is ignored, so the first item added for a code
			// stays and the later one is dropped without notice.
			if(!_ht.Contains(di.CodeNumber)) {
				_ht.Add(di.CodeNumber, di);
			}
		}

		/// <summary>
		/// 傷病名を削除
		/// </summary>
		/// <param name="di">傷病名</param>
		public void Remove(DiseaseItem di) {
			// Removal goes by code, so the stored item with that CodeNumber is removed even if it
			// is a different object; a code not in the table leaves it unchanged.
			_ht.Remove(di.CodeNumber);
		}

		/// <summary>
		/// 指定したコード番号の傷病名を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public DiseaseItem GetDiseaseItem(int iCodeNumber) {
			// The Hashtable indexer gives null for a missing key, and casting null yields null, so
			// callers get null for unknown codes.
			object o = _ht[iCodeNumber];
			return (DiseaseItem)o;
		}

		/// <summary>
		/// 医事返戻対応名称を含む、各種名称を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <param name="mn">名称の種類</param>
		/// <returns></returns>
		public string GetName(int iCodeNumber, MasterName mn) {
			string strResult = "";
			DiseaseItem di = GetDiseaseItem(iCodeNumber);
			if(di != null) {
				// Builds a property name from the enum value, e.g. MasterName.Base becomes
				// "BaseName", and reads that property of the item by reflection; an enum value
				// with no matching DiseaseItem property makes InvokeMember throw.
				string property = mn.ToString() + "Name";
				strResult = di.GetType().InvokeMember(property, BindingFlags.GetProperty, null, di, new object[0]).ToString();
				// An empty name of the requested kind falls back to BaseName; an unknown code
				// returns "".
				if("" == strResult) {
					strResult = di.BaseName;
				}
			}
			return strResult;
		}

		/// <summary>
		/// 基本名称を取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public string GetBaseName(int iCodeNumber) {
			DiseaseItem di = GetDiseaseItem(iCodeNumber);
			if(di != null) {
				return di.BaseName;
			} else {
				return "";
			}
		}

		/// <summary>
		/// 連続チェックを行うかどうかの取得
		/// </summary>
		/// <param name="iCodeNumber">傷病名コード番号</param>
		/// <returns></returns>
		public bool GetSeries(int iCodeNumber) {
			DiseaseItem di = GetDiseaseItem(iCodeNumber);
			// Returns false for an unknown code.
			return (di != null) ? di.Series : false;
		}

		/// <summary>
		/// 傷病名リストを取得
		/// </summary>
		/// <returns></returns>
		public ArrayList GetList() {
			ArrayList al = new ArrayList();
			// The values go into a new list, so sorting or editing the result leaves the table
			// alone, though the items are the same objects.
			al.AddRange(_ht.Values);
			al.Sort(new DiseaseItemComparision());
			return al;
		}

		/// <summary>
		/// 傷病名リストを設定
		/// </summary>
		/// <param name="al">傷病名リスト</param>
		public void SetList(ArrayList al) {
			// The table is cleared first, so if two items share a code, Hashtable.Add throws on
			// the second and the table keeps only the items before it.
			_ht.Clear();
			foreach(DiseaseItem di in al) {
				_ht.Add(di.CodeNumber, di);
			}
		}

		/// <summary>
		/// 傷病名数を取得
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
			// Returns one more than the largest of _iCodeBase and every stored code: with base 0
			// and codes 3 and 7 the result is 8, and with no items it is _iCodeBase + 1. The
			// result is not checked against InRange.
			int iMax = _iCodeBase;

			foreach(DiseaseItem di in _ht.Values ) {
				iMax = Math.Max(di.CodeNumber, iMax);
			}

			return iMax + 1;
		}

		/// <summary>
		/// 傷病名検索
		/// </summary>
		/// <param name="strName">傷病名</param>
		/// <param name="al">リスト</param>
		/// <returns></returns>
		public bool FindByName(string strName, ArrayList al) {
			// Matches any item whose BaseName contains strName, in table order, and appends
			// matches to the caller's list without clearing it; an empty strName matches every
			// item.
			foreach(DiseaseItem di in _ht.Values) {
				if(di.BaseName.IndexOf(strName) >= 0) {
					al.Add(di);
				}
			}

			// The result reflects the whole list, so it is true whenever the caller's list already
			// held items, even with no new match.
			return al.Count > 0;
		}

		/// <summary>
		/// ロード
		/// </summary>
		/// <param name="strFileName"></param>
		/// <returns></returns>
		public bool Load(string strFileName) {
			// The name is stored before the file is read, so Save writes to this path even when
			// the file was missing or failed to load.
			_strFileName = strFileName;
			if(File.Exists(strFileName)) {
				try {
					using(Stream stream = File.OpenRead(strFileName)) {
						Type[] rgTypeList = new Type[1];
						rgTypeList[0] = typeof(DiseaseItem);

						XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), rgTypeList);
						ArrayList al = (ArrayList)serializer.Deserialize(stream);

						stream.Close();
						// Clearing waits until deserialization succeeds, so a malformed file keeps
						// the previous contents and returns false; a duplicate code in the file
						// makes Add throw after the clear, which is caught and returns false with
						// a partly filled table.
						_ht.Clear();
						foreach(DiseaseItem di in al) {
							_ht.Add(di.CodeNumber, di);
						}

						return true;
					}
				} catch(Exception) {
				}

				return false;
			} else {
				// A missing file counts as success and leaves the table as it was.
				return true;
			}
		}

		/// <summary>
		/// ファイル保存
		/// </summary>
		public void Save() {
			try {
				ArrayList al = new ArrayList();
				al.AddRange(_ht.Values);
				// Sorting by code gives the file the same order whatever the Hashtable enumeration
				// order is.
				al.Sort(new DiseaseItemComparision());

				// Before any Load the name is empty, so File.Open throws and the failure is
				// reported in a message.
				using(Stream stream = File.Open(_strFileName, FileMode.Create)) {
					Type[] rgTypeList = new Type[1];
					rgTypeList[0] = typeof(DiseaseItem);

					XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), rgTypeList);
					serializer.Serialize(stream, al);

					stream.Close();
				}
			} catch(Exception ex) {
				Util.ShowErrorMessage("傷病名マスターを保存できませんでした。" + ex.Message);
			}
		}


		/// <summary>
		/// 現在情報を複製。データ表示中に別スレッドで書き換え動作を行う時の衝突を避けるため。基本的には一度しか行わない。
		/// </summary>
		/// <returns>複製</returns>
		public DiseaseMaster Duplicate()
		{
			DiseaseMaster dmNew = new DiseaseMaster();

			// Each item passes through the copy constructor, so edits to the items of one master
			// stay in that master.
			foreach (DiseaseItem di in _ht.Values)
			{
				dmNew.Add(new DiseaseItem(di));
			}

			dmNew._iCodeBase = _iCodeBase;

			dmNew._strFileName = _strFileName;

			return dmNew;
		}

		/// <summary>
		/// 傷病名リスト比較用クラス
		/// </summary>
		protected class DiseaseItemComparision : IComparer
		{
			/// <summary>
			/// 比較
			/// </summary>
			/// <param name="x"></param>
			/// <param name="y"></param>
			/// <returns></returns>
			public int Compare(object x, object y) {
				DiseaseItem diX = (DiseaseItem)x;
				DiseaseItem diY = (DiseaseItem)y;

				// Orders items ascending by CodeNumber, returning -1, 0 or 1.
				if (diX.CodeNumber == diY.CodeNumber)
				{
					return 0;
				}
				else if (diX.CodeNumber >= diY.CodeNumber)
				{
					return 1;
				}
				else
				{
					return -1;
				}
			}
		}
	}
}
