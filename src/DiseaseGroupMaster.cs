namespace GarreRen.AllaRa
{
	using System;
	using System.Collections;
	using System.IO;
	using System.Xml.Serialization;

	/// <summary>
	/// 疾病セットリストクラス
	/// </summary>
	public class DiseaseGroupMaster
	{
		/// <summary>
		/// Kept in insertion order; lookups scan it linearly and the first group with a matching
		/// name wins.
		/// </summary>
		private ArrayList _al = new ArrayList();
		private string _strFileName;

		/// <summary>
		/// コンストラクター
		/// </summary>
		public DiseaseGroupMaster() {
		}


		/// <summary>
		/// 指定した疾病セットが登録済みであるかどうかの取得
		/// </summary>
		/// <param name="dg">調べたい疾病セット</param>
		/// <returns>登録済み(true)、未登録(false)</returns>
		public bool Contain(DiseaseGroup dg) {
			// Membership is by name only, so two distinct groups with the same name count as one.
			return GetDiseaseGroup(dg.Name) != null;
		}

		/// <summary>
		/// 指定した名前の疾病セットが登録済みであるかどうかの取得
		/// </summary>
		/// <param name="strName">調べたい疾病セットの名前</param>
		/// <returns>登録済み(true)、未登録(false)</returns>
		public bool Contain(string strName) {
			return GetDiseaseGroup(strName) != null;			
		}


		/// <summary>
		/// 指定した名前の疾病セットの取得
		/// </summary>
		/// <param name="strName">疾病セットの名前</param>
		/// <returns>疾病セット</returns>
		public DiseaseGroup GetDiseaseGroup(string strName) {
			// Linear scan; returns null when no group has this name, including a null name if no
			// group name is null.
			foreach(DiseaseGroup dg in _al) {
				if(dg.Name == strName) {
					return dg;
				}
			}

			return null;
		}

		/// <summary>
		/// 疾病セットを追加
		/// </summary>
		/// <param name="dg">追加したい疾病セット</param>
		public void Add(DiseaseGroup dg) {
			// A group whose name is already present is silently ignored, so names stay unique
			// through Add.
			if(!Contain(dg)) {
				_al.Add(dg);
			}
		}

		/// <summary>
		/// 指定した疾病セットを削除
		/// </summary>
		/// <param name="dg">削除したい疾病セット</param>
		public void Remove(DiseaseGroup dg) {
			_al.Remove(dg);
		}

		/// <summary>
		/// 指定したインデックスの疾病セットを削除
		/// </summary>
		/// <param name="index">インデックス</param>
		public void RemoveAt(int index) {
			_al.RemoveAt(index);
		}


		/// <summary>
		/// 疾病リストを取得
		/// </summary>
		/// <returns></returns>
		public ArrayList GetList() {
			// Returns the live list, not a copy; changes made by the caller alter this master
			// directly.
			return _al;
		}

		/// <summary>
		/// 疾病リストを設定
		/// </summary>
		/// <param name="al">疾病リスト</param>
		public void SetList(ArrayList al) {
			// The items are copied from the argument before Clear, so the list from GetList can be
			// passed back in.
			ArrayList alSrc = new ArrayList(al);
			_al.Clear();
			_al.AddRange(alSrc);
		}

		/// <summary>
		/// 指定した傷病名コード番号を含む疾病セットのリストを取得
		/// </summary>
		/// <param name="iCodeNumber">コード番号</param>
		/// <returns></returns>
		public ArrayList GetList(int iCodeNumber) {
			ArrayList alResult = new ArrayList();
			foreach(DiseaseGroup dg in _al) {
				// A group that lists the same code twice is added twice to the result.
				foreach(int _iCodeNumber in dg.List) {
					if(_iCodeNumber == iCodeNumber) {
						alResult.Add(dg);
					}
				}
			}

			return alResult;
		}

		/// <summary>
		/// 指定した名前の疾病セットのリストを取得
		/// </summary>
		/// <param name="strName">疾病セットの名前</param>
		/// <returns></returns>
		public ArrayList GetList(string strName) {
			ArrayList alResult = new ArrayList();
			foreach(DiseaseGroup dg in _al) {
				if(strName == dg.Name) {
					alResult.Add(dg);
				}
			}

			return alResult;
		}
		/// <summary>
		/// 指定した名前の疾病セットに含まれる疾病のコードリストを返す
		/// </summary>
		/// <param name="strGroupName">グループ名</param>
		/// <returns>疾病コードのarray</returns>
		public int[] GetDiseaseCodeNumbers(string strGroupName) {
			DiseaseGroup dg = GetDiseaseGroup(strGroupName);
			// Throws NullReferenceException when no group has this name.
			int[] rgCode = new int[dg.List.Count];

			for(int i = 0; i < dg.List.Count; i++) {
				rgCode[i] = (int)dg.List[i];
			}

			return rgCode;
		}

		/// <summary>
		/// 指定した傷病名コード番号が属する疾病区分の取得
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public string GetGroupDivision(int iCodeNumber) {
			// An unknown code gives "" from GetGroupName, which falls to "Other".
			switch(GetGroupName(iCodeNumber)) {
				case "C":
				case "C4":
					return "C";
				case "P(他)":
				case "P":
				case "G":
					return "P";
				case "Pul":
					return "Pul";
				case "Per":
				case "Per(他)":
					return "Per";
				case "MT":
				case "破折(義歯)":
				case "不適合(義歯)":
				case "MT(リソウ)":
				case "BrMT":
					return "MT";
				default:
					return "Other";
			}
		}

		/// <summary>
		/// 指定した傷病名コード番号が属する疾病カテゴリ名の取得
		/// </summary>
		/// <param name="iCodeNumber"></param>
		/// <returns></returns>
		public string GetGroupName(int iCodeNumber) {
			// When several groups contain the code, the first one in list order decides the name.
			ArrayList al = GetList(iCodeNumber);
			if(al.Count > 0) {
				DiseaseGroup dg = (DiseaseGroup)al[0];
				return dg.Name;
			} else {
				return "";
			}
		}

		/// <summary>
		/// ロード
		/// </summary>
		/// <param name="strFileName"></param>
		/// <returns></returns>
		public bool Load(string strFileName) {
			// The list is reset before reading, so a failed read leaves the master empty rather
			// than holding old data.
			_al = new ArrayList();
			if(File.Exists(strFileName)) {
				try {
					using(Stream stream = File.OpenRead(strFileName)) {
						Type[] rgtItems = new Type[1];
						rgtItems[0] = typeof(DiseaseGroup);

						XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), rgtItems);
						_al = (ArrayList)serializer.Deserialize(stream);

						stream.Close();
						// The file name is remembered on a successful read or a missing file; Save
						// after a failed read gets a null name, and SaveAs reports the resulting
						// exception.
						_strFileName = strFileName;
						return true;
					}
				} catch(Exception) {
				}
				return false;
			}

			// A missing file counts as success with an empty list.
			_strFileName = strFileName;
			return true;
		}

		/// <summary>
		/// 保存
		/// </summary>
		public void Save() {
			SaveAs(_strFileName);
		}
		
		/// <summary>
		/// ファイル名を指定して保存
		/// </summary>
		/// <param name="strFileName">ファイル名</param>
		public void SaveAs(string strFileName) {
			try {
				// FileMode.Create truncates an existing file, so a serializer failure partway can
				// leave it incomplete; every error is reported in a message.
				using(Stream stream = File.Open(strFileName, FileMode.Create)) {
				
					Type[] rgtItems = new Type[1];
					rgtItems[0] = typeof(DiseaseGroup);

					XmlSerializer serializer = new XmlSerializer(typeof(ArrayList), rgtItems);
					serializer.Serialize(stream, _al);

					stream.Close();
				}
			} catch(Exception ex) {
				Util.ShowErrorMessage("傷病名グループマスターを保存できませんでした。" + ex.Message);
			}
		}
	}
}
