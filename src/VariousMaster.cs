/*
 * Keeps an in-memory list of VariousMasterRecord entries that can be added, removed, updated,
 * reordered and queried by group. The whole list is read from and written to an XML file in the
 * user-defined folder: Load replaces the list when the file exists, and Save writes the full list
 * back.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	public class VariousMaster
	{
		private XmlSerializer _xs;
		private ArrayList _alMaster = new ArrayList();

		public VariousMaster()
		{
			Type[] lot = new Type[]{typeof(VariousMasterRecord)};
			// VariousMasterRecord is declared as an extra type so the ArrayList's elements can be
			// serialized and read back.
			_xs = new XmlSerializer(typeof(ArrayList), lot );
		}

		public void Add(VariousMasterRecord vmr)
		{
			_alMaster.Add(vmr);
		}

		public void Remove(VariousMasterRecord vmr)
		{
			_alMaster.Remove(vmr);
		}

		public void Remove(string strGroupName)
		{
			ArrayList al = Select(strGroupName);
			foreach(VariousMasterRecord vmr in al) {
				_alMaster.Remove(vmr);
			}
		}

		/// <summary>
		/// Stops at the first stored record equal to vmr by ==, then copies each of vmr's items
		/// over that record's items by index.
		/// </summary>
		public void Update(VariousMasterRecord vmr)
		{
			foreach(VariousMasterRecord o in _alMaster) {
				if(vmr == o) {
					for(int i = 0; i < vmr.Items.Count; i ++) {
						o.Items[i] = vmr.Items[i];
					}
					break;
				}
			}
		}

		/// <summary>
		/// Finds both records by ==, leaving the scan once both indexes are known, and exchanges
		/// their positions; if either is missing nothing changes.
		/// </summary>
		public void SwapOrder(VariousMasterRecord vmrSrc, VariousMasterRecord vmrDst)
		{
			int iSrc = -1;
			int iDst = -1;
			int i = 0;
			foreach(VariousMasterRecord o in _alMaster) {
				if(vmrSrc == o) {
					iSrc = i;
					if(-1 != iDst) {
						break;
					}
				}
				if(vmrDst == o) {
					iDst = i;
					if(-1 != iSrc) {
						break;
					}
				}
				i ++;
			}
			if(-1 == iSrc || -1 == iDst) {
				return;
			}
			Stack st = new Stack();
			st.Push(_alMaster[iSrc]);
			_alMaster[iSrc] = _alMaster[iDst];
			_alMaster[iDst] = st.Pop();
		}

		public ArrayList Select(string strGroupName)
		{
			ArrayList al = new ArrayList();
			foreach(VariousMasterRecord vmr in _alMaster) {
				if(vmr.Group == strGroupName) {
					al.Add(vmr);
				}
			}
			return al;
		}

		/// <summary>
		/// Returns the first non-empty value for strPart among the group's records in list order,
		/// or an empty string when none has one.
		/// </summary>
		public string SelectString(string strGroupName, string strPart)
		{
			ArrayList al = Select(strGroupName);
			foreach(VariousMasterRecord vmr in al) {
				string str = vmr.GetItem(strPart);
				if("" != str) {
					return str;
				}
			}
			return "";
		}
	
		/// <summary>
		/// Returns true when the file is missing (list left as is) or loaded. Any exception returns
		/// false, and the previous list stays because it is replaced only after deserializing
		/// succeeds.
		/// </summary>
		public bool Load()
		{
			try {
				if(System.IO.File.Exists(UserDefinedFolder.VariousMasterPathName)) {
					using(FileStream fs = new FileStream(UserDefinedFolder.VariousMasterPathName, FileMode.Open, FileAccess.Read)) {
						_alMaster = (ArrayList)_xs.Deserialize(fs);
					}
				}
				return true;
			}
			catch(System.Exception) {
			}
			return false;
		}

		public void Save()
		{
			try {
				// Serialize into memory first so a serialization error leaves the existing file intact.
				// FileMode.Create truncates an existing file. A failed save is reported in a message.
				MemoryStream ms = new MemoryStream();
				_xs.Serialize(ms, _alMaster);
				using(FileStream fs = new FileStream(UserDefinedFolder.VariousMasterPathName, FileMode.Create)) {
					ms.WriteTo(fs);
				}
			}
			catch(Exception ex) {
				Util.ShowErrorMessage("各種マスターを保存できませんでした。" + ex.Message);
			}
		}
	}
}
