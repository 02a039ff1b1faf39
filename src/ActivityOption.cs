/*
 * Keeps a list of code numbers for each activity name in an XML file, using a static ArrayList as
 * the in-memory copy. GetActivityOption loads the file into that list on its first call and then
 * looks entries up by exact name. SetActivityOption updates, adds or removes one entry and
 * rewrites the whole file, or deletes the file once the list is empty. SetActivityOption only acts
 * once the list exists, so a GetActivityOption call must come first.
 */
using System;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	///     診療行為別の設定を保存／取得するクラス
	/// </summary>
	public static class ActivityOptionManager
	{
		#region プライベートメンバ

		/// <summary>
		/// Shared list of ActivityOption entries; stays null until the first GetActivityOption call
		/// loads it.
		/// </summary>
		private static ArrayList _rga;

		#endregion


		#region パブリック メソッド

		/// <summary>
		///     診療行為名を指定して、設定値を取得する
		/// </summary>
		public static ActivityOption GetActivityOption(string strActivityName)
		{
			// The load runs at most once. A missing file, an empty file or a read failure each
			// leave an empty list, so a lookup then returns null rather than throwing.
			if (_rga == null)
			{
				if (File.Exists(FileName.ActivityOption))
				{
					using (var s = File.OpenRead(FileName.ActivityOption))
					{
						if (s.Length > 0)
						{
							try
							{
								var t = new[] { typeof(ActivityOption) };
								// The extra type array lets XmlSerializer read and write
								// ActivityOption elements inside the untyped ArrayList.
								var xs = new XmlSerializer(typeof(ArrayList), t);
								_rga = (ArrayList)xs.Deserialize(s);
							}
							catch (Exception)
							{
								_rga = new ArrayList();
							}
						}
						else
						{
							_rga = new ArrayList();
						}

						s.Close();
					}
				}
				else
				{
					_rga = new ArrayList();
				}
			}

			// Returns the first entry whose name matches exactly, as the shared instance itself,
			// so edits to it change the list.
			foreach (ActivityOption ao in _rga)
			{
				if (ao.ActivityName == strActivityName)
				{
					return ao;
				}
			}

			return null;
		}

		/// <summary>
		///		1件の診療行為設定情報を保存する
		/// </summary>
		public static void SetActivityOption(ActivityOption aoParam)
		{
			var bFound = false;

			if (_rga != null)
			{
				foreach (ActivityOption ao in _rga)
				{
					if (ao.ActivityName == aoParam.ActivityName)
					{
						// An empty code array removes the entry; the break straight after Remove
						// keeps the loop from going on over the changed list.
						if (0 == aoParam.Codes.Length)
						{
							_rga.Remove(ao);
						}
						else
						{
							ao.Codes = aoParam.Codes;
						}
						bFound = true;
						break;
					}
				}

				// A name that is not yet listed is added only when it carries at least one code.
				if (!bFound && aoParam.Codes.Length > 0)
				{
					_rga.Add(aoParam);
				}

				try
				{
					// Write and delete errors are swallowed, so the list in memory can differ from
					// the file.
					if (_rga.Count > 0)
					{
						using (var s = File.Create(FileName.ActivityOption))
						{
							var t = new[] { typeof(ActivityOption) };
							var xs = new XmlSerializer(typeof(ArrayList), t);
							xs.Serialize(s, _rga);
							s.Close();
						}
					}
					else
					{
						File.Delete(FileName.ActivityOption);
					}
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion
	}

	/// <summary>
	///     診療行為の設定情報
	/// </summary>
	[Serializable()]
	public class ActivityOption
	{
		#region プライベートメンバ

		private string _strActivityName = "";
		private int[] _rgi;

		#endregion


		#region Null コンストラクタ

		public ActivityOption()
		{
		}

		#endregion


		#region コンストラクタ

		public ActivityOption(string strActivityName)
		{
			_strActivityName = strActivityName;
		}

		#endregion


		#region パブリック プロパティ

		public string ActivityName
		{
			get
			{
				return _strActivityName;
			}
			set
			{
				_strActivityName = value;
			}
		}

		public int[] Codes
		{
			get
			{
				return _rgi;
			}
			set
			{
				_rgi = value;
			}
		}

		#endregion


		#region パブリック メソッド

		public override string ToString()
		{
			return _strActivityName;
		}

		#endregion
	}
}
