/*
 * Keeps a text and extra-text alias for each code number, loaded lazily from an XML file into a
 * static ArrayList and rewritten in full on every change. GetAlias fills the cache, GetAliasText
 * reads through it, and SetAlias updates, adds or removes an entry and then saves. A missing,
 * empty or unreadable file yields an empty list, and saving an empty list deletes the file.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections;


namespace GarreRen.AllaRa {
	/// <summary>
	/// XmlSerializer needs the public parameterless constructor and the public read-write
	/// properties below.
	/// </summary>
	[Serializable]
	public class Alias {
		public AliasType AliasType { get { return this._at; } set { this._at = value; } }

		int _iCodeNumber;
		AliasType _at = AliasType.Treatment;
		string _strText = "";
		string _strExtraText = "";

		public Alias() {
		}

		public int CodeNumber { get { return this._iCodeNumber; } set { this._iCodeNumber = value; } }
		public string Text { get { return this._strText; } set { this._strText = value; } }
		public string ExtraText { get { return this._strExtraText; } set { this._strExtraText = value; } }

		public Alias(int iCodeNumber, string strText, string strExtraText) {
			this._iCodeNumber = iCodeNumber;
			this._strText = strText;
			this._strExtraText = strExtraText;
		}

		public override string ToString() {
			return this._strText;
		}
	}

	public static class TreatmentAlias {
		/// <summary>
		/// Null until the first GetAlias call; afterwards never null, since every load path assigns
		/// a list.
		/// </summary>
		static ArrayList _rga;

		public static Alias GetAlias(int iCodeNumber) {
			if (TreatmentAlias._rga == null) {
				if (File.Exists(FileName.Alias)) {
					using (Stream fs = File.OpenRead(FileName.Alias)) {
						if (fs.Length > 0) {
							try {
								Type[] types = new Type[] { 
									typeof(Alias), 
								};
								// Alias is passed as an extra type so the untyped ArrayList
								// elements can be read back as Alias objects.
								XmlSerializer xs = new XmlSerializer(typeof(ArrayList), types);
								TreatmentAlias._rga = (ArrayList)xs.Deserialize(fs);
							} catch (Exception) {
								TreatmentAlias._rga = new ArrayList();
							}
						} else {
							TreatmentAlias._rga = new ArrayList();
						}
						fs.Close();
					}
				} else {
					TreatmentAlias._rga = new ArrayList();
				}
			}
			// Linear scan that returns the first entry with the code, or null if none has it.
			foreach (Alias al in TreatmentAlias._rga) {
				if (al.CodeNumber == iCodeNumber)
					return al;
			}
			return null;
		}

		public static string GetAliasText(int iCodeNumber) {
			Alias al = TreatmentAlias.GetAlias(iCodeNumber);
			if (al != null)
				return al.Text;
			return "";
		}

		public static void SetAlias(int iCodeNumber, string strText, string strExtraText) {
			bool bFound = false;
			if (TreatmentAlias._rga == null)
				TreatmentAlias.GetAlias(iCodeNumber);
			if (TreatmentAlias._rga != null) {
				foreach (Alias al in TreatmentAlias._rga) {
					if (al.CodeNumber == iCodeNumber) {
						// Both texts empty removes the entry, and the break right after Remove
						// stops the enumerator from running on the changed list.
						if ("" == strText && "" == strExtraText) {
							TreatmentAlias._rga.Remove(al);
						} else {
							al.Text = strText;
							al.ExtraText = strExtraText;
						}
						bFound = true;
						break;
					}
				}
			}
			if (!bFound) {
				if (! string.IsNullOrEmpty(strText) || ! string.IsNullOrEmpty(strExtraText)) {
					TreatmentAlias._rga.Add(new Alias(iCodeNumber, strText, strExtraText));
				}
			}
			try {
				if (TreatmentAlias._rga.Count > 0) {
					using (Stream fs = File.Create(FileName.Alias)) {
						Type[] types = new Type[] { 
							typeof(Alias), 
						};
						XmlSerializer xs = new XmlSerializer(typeof(ArrayList), types);
						xs.Serialize(fs, TreatmentAlias._rga);
						fs.Close();
					}
				} else {
					File.Delete(FileName.Alias);
				}
			} catch (Exception) {
				// 握りつぶす
			}
		}
	}
}
