/*
 * Keeps a shared, lazily loaded list of ExclusiveConditionItem records, each matched by its
 * PublicNumber, and stores the list as XML at UserDefinedFolder.ExclusiveCondition. A missing,
 * empty or unreadable file yields an empty list. GetItems, GetItem and SetItem load on first use
 * and then work only on the in-memory list. SetItem changes memory alone; Save replaces the list,
 * drops empty items and then rewrites or deletes the file.
 */
using System;
using System.IO;
using System.Collections;
using System.Xml.Serialization;

namespace GarreRen.AllaRa
{
	public static class ExclusiveCondition
	{
		private static ArrayList _al = null;

		/// <summary>
		/// ファイルから，設定値のロードを行ないます.
		/// </summary>
		public static void Load()
		{
			// Once a list exists, later calls return here, so the file is read once per process.
			if (_al != null)
			{
				return;
			}

			if (File.Exists(UserDefinedFolder.ExclusiveCondition) == false)
			{
				_al = new ArrayList();
				return;
			}

			using (Stream st = File.OpenRead(UserDefinedFolder.ExclusiveCondition))
			{
				if (st.Length == 0)
				{
					_al = new ArrayList();
					return;
				}

				try
				{
					// Passing the item type lets the serializer handle elements of that type
					// inside the untyped ArrayList.
					Type[] types = {typeof(ExclusiveConditionItem)};
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ArrayList), types);
					_al = (System.Collections.ArrayList)xmlSerializer.Deserialize(st);
				} 
				catch (Exception)
				{
					// A malformed file is treated like a missing one and produces no exception.
					_al = new ArrayList();
				}
			}
		}

		/// <summary>
		/// ファイルに，設定値の保存を行ないます.
		/// </summary>
		public static void Save(ExclusiveConditionItem[] ecis)
		{
			_al = new ArrayList();
			foreach (ExclusiveConditionItem eci in ecis)
			{
				_al.Add(eci);
			}

			// Compact runs before the count check, so a set made only of empty items deletes the
			// file instead of writing an empty list.
			Compact();

			if (_al.Count == 0)
			{
				File.Delete(UserDefinedFolder.ExclusiveCondition);
				return;
			}

			using (Stream st = File.Create(UserDefinedFolder.ExclusiveCondition))
			{
				try
				{
					Type[] types = {typeof(ExclusiveConditionItem)};
					XmlSerializer xmlSerializer = new XmlSerializer(typeof(ArrayList), types);
					xmlSerializer.Serialize(st, _al);
				} 
				catch (Exception ex)
				{
					Util.ShowErrorMessage("公費デフォルト設定を保存できませんでした。" + ex.Message);
				}
			}
		}

		public static ExclusiveConditionItem[] GetItems()
		{
			if (_al == null)
			{
				Load();
			}

			return _al.ToArray(typeof(ExclusiveConditionItem)) as ExclusiveConditionItem[];
		}

		/// <summary>
		/// 公費負担者番号に該当するアイテムがあれば返す. なければNull.
		/// 完全にPublicNumberが一致するものを取得するのではなく，
		/// 元設定のPublicNumberが，引数で渡されたstrPublicNumberの全部又は先頭部分にあるかどうかで判定する.
		/// </summary>
		public static ExclusiveConditionItem GetItem(string strPublicNumber)
		{
			if (_al == null)
			{
				Load();
			}

			ExclusiveConditionItem retEci = null;
			foreach (ExclusiveConditionItem eci in _al)
			{
				// The longest stored prefix wins: with stored "12" and "1234", the argument
				// "123456" matches both and returns the "1234" item, while "13" matches neither
				// and returns null.
				if (eci.PublicNumber.Length <= strPublicNumber.Length
					&& eci.PublicNumber == strPublicNumber.Substring(0, eci.PublicNumber.Length))
				{
					if ( retEci == null
					 || retEci.PublicNumber.Length < eci.PublicNumber.Length)
					{
						retEci = eci;
					}
				}
			}
			return retEci;
		}

		/// <summary>
		/// PublicNumber に一致アイテムを入れ替えます.
		/// 一致しなかった場合は，新規に追加.
		/// </summary>
		public static void SetItem(ExclusiveConditionItem eciNew)
		{
			if (_al == null)
			{
				Load();
			}

			for (int i = 0; i < _al.Count; ++i)
			{
				ExclusiveConditionItem eci = (ExclusiveConditionItem) _al[i];
				// Matching here is exact, unlike GetItem's prefix match, and only the first equal
				// entry is replaced.
				if (eci.PublicNumber == eciNew.PublicNumber )
				{
					_al[i] = eciNew;
					return;
				}
			}
			_al.Add(eciNew);
		}

		/// <summary>
		/// 中身が空のアイテムを削除する.
		/// </summary>
		private static void Compact()
		{
			ArrayList al = new ArrayList();
			foreach (ExclusiveConditionItem eci in _al)
			{
				// An item is kept only if it has a PublicNumber and has either non-empty burden
				// data or a non-empty Combination.
				if ("" != eci.PublicNumber)
				{
					if ( ! eci.BurdenData.IsEmpty()
					 || "" != eci.Combination)
					{
						al.Add(eci);
					}
				}
			}
			_al = al;
		}
	}

	public class ExclusiveConditionItem
	{
		public string PublicNumber
		{
			get 
			{
				return _strPublicNumber; 
			}
			set
			{
				_strPublicNumber = value;
			}
		}
		public string Combination
		{
			get 
			{
				return _strCombination; 
			}
			set
			{
				_strCombination = value;
			}
		}

		public BurdenData BurdenData
		{
			get 
			{
				return _bd; 
			}
			set
			{
				_bd = value;
			}
		}

		/// <summary>
		/// New items start with empty strings and a new BurdenData.
		/// </summary>
		private string _strPublicNumber = "";
		private string _strCombination = "";
		private BurdenData _bd = new BurdenData();
	}
}
