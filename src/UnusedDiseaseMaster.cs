/*
 * Keeps a list of unused disease codes in UserDefinedFolder.UnusedDiseasePathName. The list is
 * loaded on first use, and the whole list is saved each time Add stores a new code.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 未使用傷病リストのクラス
	/// </summary>
	public class UnusedDiseaseMaster
	{
		// ***変数
		private ArrayList _al;


		public UnusedDiseaseMaster() {
		}


		// ***public:
		/// <summary>
		/// 未使用傷病コードを追加
		/// </summary>
		/// <param name="iCodeNumber">追加する傷病名のコード</param>
		public void Add(int iCodeNumber) {
			EnsureList();

			// A code already present is ignored and causes no save.
			if(!_al.Contains(iCodeNumber)) {
				_al.Add(iCodeNumber);
				Save();
			}
		}

		/// <summary>
		/// 疾病リストを返す
		/// </summary>
		/// <returns></returns>
		public ArrayList GetList() {
			EnsureList();
			// The live list is returned, so changes made through it are written only at the next
			// Add that saves.
			return _al;
		}



		/// <summary>
		/// リスト初期化
		/// </summary>
		private void EnsureList() {	
			if(_al == null) {
				// A missing file leaves _al null after a successful Load, and a failed read
				// returns false; both cases end with a new empty list.
				if(!Load(UserDefinedFolder.UnusedDiseasePathName) || _al == null) {
					_al = new ArrayList();
				}
			}
		}

		/// <summary>
		/// ロード
		/// </summary>
		/// <param name="strFileName"></param>
		/// <returns></returns>
		private bool Load(string strFileName) {
			if(File.Exists(strFileName)) {
				try {
					using(Stream stream = File.OpenRead(strFileName)) {
						XmlSerializer serializer = new XmlSerializer(typeof(ArrayList));
						_al = (ArrayList)serializer.Deserialize(stream);

						stream.Close();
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
		/// 保存
		/// </summary>
		private void Save() {
			if(_al != null) {
				// Write errors are swallowed without any message.
				try {
					using(Stream stream = File.Open(UserDefinedFolder.UnusedDiseasePathName, FileMode.Create)) {
						XmlSerializer serializer = new XmlSerializer(typeof(ArrayList));
						serializer.Serialize(stream, _al);

						stream.Close();
					}
				} catch(Exception) {
				}
			}
		}
	}
}
