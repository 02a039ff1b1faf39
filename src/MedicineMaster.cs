/*
 * Keeps the program's editable medicine list, lets callers filter it by date, and reads the
 * government medicine master and a built-in table of generic-name items. The edited list is stored
 * with binary serialization, through a binder that only resolves a narrow set of types. After each
 * successful load or save, two subsets of the list are rebuilt by classification, and the
 * date-filtered row getters read those subsets. The government master is loaded on first request
 * for a date and cached in one of two slots chosen by the generation of that date. A sorted table
 * of code pairs is searched by binary search to find the entry for an old code.
 */
using System;
using System.Collections.Generic;

namespace GarreRen.AllaRa
{
	public class MedicineMaster
	{
		/// <summary>
		/// Linear scan of the edited list that returns the first record whose Equal accepts the
		/// code number of mrb, or null when none matches. Only _mrs is searched, so records that
		/// exist only in the government master or the generic-name table are not found here.
		/// </summary>
		public MedicineRecord GetMedicine(MedicineRecordBase mrb)
		{
			foreach(MedicineRecord mr in _mrs)
				if (mr.Equal(mrb.CodeNumber))
					return mr;
			return null;
		}
		/// <summary>
		/// Subsets of _mrs holding the OAct-classified and the OA-classified records. They are
		/// filled only by BuildOActRow, so they reflect _mrs as it stood at the last successful
		/// save or load.
		/// </summary>
		private MedicineRecordCollection _mrsOAct = new MedicineRecordCollection();
		private MedicineRecordCollection _mrsOA = new MedicineRecordCollection();
		/// <summary>
		/// The editable list and the source of both subsets. Load replaces this object outright
		/// instead of refilling it, so a reference to the old collection held elsewhere does not
		/// see the loaded records.
		/// </summary>
		private MedicineRecordCollection _mrs = new MedicineRecordCollection();
		/// <summary>
		/// Lazy cache of the government master with one slot per generation index. A null slot
		/// means that generation has not been requested yet. An index outside 0..1 would make the
		/// array access throw.
		/// </summary>
		private UnifiedMedicineRecordCollection[] _umrs = new UnifiedMedicineRecordCollection[2];

		public MedicineMaster()
		{
		}

		/// <summary>
		/// Splits _mrs into the two classification subsets that GetOActRow and GetOARow filter. It
		/// has to run after any change to _mrs that those getters should see.
		/// </summary>
		private void BuildOActRow()
		{
			// Both subsets are emptied first so that a repeated call does not leave duplicate
			// entries.
			_mrsOAct.Clear();
			_mrsOA.Clear();
			foreach(MedicineRecord mr in _mrs)
			{
				// A record has one Classify value, so it joins at most one subset. Records of any
				// other classification join neither.
				if (mr.Classify == MedicineClassify.OAct)
					_mrsOAct.Add(mr);
				if (mr.Classify == MedicineClassify.OA)
					_mrsOA.Add(mr);
			}
		}

		/// <summary>
		/// Writes the whole list over the previous file. Any failure is reported in a message,
		/// so a save that did not happen is not taken for one that did.
		/// </summary>
		public void SaveMedicine()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			try
			{
				// FileMode.Create truncates an existing file or creates a new one, so the file
				// always holds exactly the current list.
				System.IO.FileStream fs = new System.IO.FileStream(UserDefinedFolder.MedicinePathName,System.IO.FileMode.Create);
				f.Serialize(fs,_mrs);
				fs.Close();
				// The subsets are rebuilt only when serialization got this far without throwing.
				// That way records added with AddMedicineRow reach the OAct and OA rows only when
				// the save succeeds.
				BuildOActRow();
			}
			catch(Exception ex)
			{
				// The exception text is appended to the fixed message so the user can see the
				// cause.
				Util.ShowErrorMessage("薬剤マスターを保存できませんでした。" + ex.Message);
			}
		}

		/// <summary>
		/// Restores _mrs from the medicine file and rebuilds the subsets, returning true. When no
		/// file exists, the current list is kept and true is still returned. Any exception gives
		/// false.
		/// </summary>
		public bool Load()
		{
			try
			{
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter f = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
				// The binder must be in place before Deserialize runs, because every type named in
				// the stream is resolved through it.
				f.Binder = new MedicineBinder();
				if (System.IO.File.Exists(UserDefinedFolder.MedicinePathName))
				{
					System.IO.FileStream fs = new System.IO.FileStream(UserDefinedFolder.MedicinePathName,System.IO.FileMode.Open,System.IO.FileAccess.Read);
					// The field is assigned only after Deserialize and the cast both succeed. If
					// either throws, _mrs and the subsets keep their previous contents.
					_mrs = (MedicineRecordCollection)f.Deserialize(fs);
					fs.Close();
				}
				BuildOActRow();
				return true;
			}
			catch(Exception)
			{}
			return false;
		}

		/// <summary>
		/// Resolves each type named in the serialized stream and rejects any type that IsAllowed
		/// refuses, which aborts the whole Deserialize call.
		/// </summary>
		private class MedicineBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Type.GetType with an assembly-qualified name returns null when the type cannot
				// be resolved. That case is rejected the same way as a type that is not allowed.
				Type t = Type.GetType(typeName + ", " + assemblyName);
				if (t == null || !IsAllowed(t))
					throw new System.Runtime.Serialization.SerializationException(typeName);
				return t;
			}

			/// <summary>
			/// Decides recursively whether a type may be built during deserialization. For example,
			/// List&lt;MedicineRecord&gt; passes because its generic argument is in this assembly
			/// and List itself is a core-library type in System.Collections.Generic.
			/// </summary>
			private static bool IsAllowed(Type t)
			{
				// An array is judged by its element type alone, so MedicineRecord[] passes
				// wherever MedicineRecord does.
				if (t.IsArray)
					return IsAllowed(t.GetElementType());
				// Every generic argument must pass on its own. If they do, the generic type itself
				// still goes through the checks below.
				if (t.IsGenericType)
					foreach (Type a in t.GetGenericArguments())
						if (!IsAllowed(a))
							return false;
				// Any type from this program's assembly is accepted without further checks.
				if (t.Assembly == typeof(MedicineMaster).Assembly)
					return true;
				// Apart from this assembly, only the core library that defines object can supply
				// types. A type from any other assembly is refused.
				if (t.Assembly != typeof(object).Assembly)
					return false;
				// Inside the core library, only primitives, enums, string, DateTime, decimal,
				// TimeSpan and the collection and globalization namespaces are accepted. A
				// Dictionary<string,int> passes, but other core types such as System.IO types are
				// refused.
				return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal) || t == typeof(TimeSpan)
					|| t.Namespace == "System.Collections" || t.Namespace == "System.Collections.Generic" || t.Namespace == "System.Globalization";
			}
		}

		/// <summary>
		/// Fixed generic-name items. The first argument is the dosage-form value that
		/// GetCommonNameMaster tests against 6, the second is the display text, and the third is a
		/// quantity string from which only the unit word is kept.
		/// </summary>
		CommonNameMedicineItem[] _rgcnm = new CommonNameMedicineItem[]
			{
				new CommonNameMedicineItem(1, "【般】ブロチゾラム錠０．２５ｍｇ","０．２５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ブロチゾラム口腔内崩壊錠０．２５ｍｇ","０．２５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ細粒２０％","２０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ細粒４０％","４０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ徐放顆粒４０％","４０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ錠２００ｍｇ","２００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ徐放錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａ徐放錠２００ｍｇ","２００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】バルプロ酸Ｎａシロップ５％","５％１ｍＬ"),
				new CommonNameMedicineItem(1, "【般】ロキソプロフェンＮａ細粒１０％","１０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】ロキソプロフェンＮａ錠６０ｍｇ","６０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エチゾラム細粒１％","１％１ｇ"),
				new CommonNameMedicineItem(1, "【般】エチゾラム錠０．５ｍｇ","０．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エチゾラム錠１ｍｇ","１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン細粒１％","１％１ｇ"),
				new CommonNameMedicineItem(1, "【般】リスペリドン錠１ｍｇ","１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン錠２ｍｇ","２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン錠３ｍｇ","３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン口腔内崩壊錠１ｍｇ","１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン口腔内崩壊錠２ｍｇ","２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン口腔内崩壊錠０．５ｍｇ","０．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リスペリドン経口液０．１％","０．１％１ｍＬ"),
				new CommonNameMedicineItem(1, "【般】フルボキサミンマレイン酸塩錠２５ｍｇ","２５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】フルボキサミンマレイン酸塩錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】フルボキサミンマレイン酸塩錠７５ｍｇ","７５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドネペジル塩酸塩細粒０．５％","０．５％１ｇ"),
				new CommonNameMedicineItem(1, "【般】ドネペジル塩酸塩錠３ｍｇ","３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドネペジル塩酸塩錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドネペジル塩酸塩口腔内崩壊錠３ｍｇ","３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドネペジル塩酸塩口腔内崩壊錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エペリゾン塩酸塩顆粒１０％","１０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】エペリゾン塩酸塩錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アテノロール錠２５ｍｇ","２５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アテノロール錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ビソプロロールフマル酸塩錠２．５ｍｇ","２．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ビソプロロールフマル酸塩錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ピルシカイニド塩酸塩カプセル２５ｍｇ","２５ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ピルシカイニド塩酸塩カプセル５０ｍｇ","５０ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】エナラプリルマレイン酸塩錠２．５ｍｇ","２．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エナラプリルマレイン酸塩錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エナラプリルマレイン酸塩錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】イミダプリル塩酸塩錠２．５ｍｇ","２．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】イミダプリル塩酸塩錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】イミダプリル塩酸塩錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドキサゾシンメシル酸塩錠０．５ｍｇ","０．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドキサゾシンメシル酸塩錠１ｍｇ","１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドキサゾシンメシル酸塩錠２ｍｇ","２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ドキサゾシンメシル酸塩錠４ｍｇ","４ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】カルベジロール錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】カルベジロール錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シルニジピン錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シルニジピン錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ジルチアゼム塩酸塩錠３０ｍｇ","３０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ジルチアゼム塩酸塩錠６０ｍｇ","６０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ジルチアゼム塩酸塩徐放カプセル１００ｍｇ","１００ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ジルチアゼム塩酸塩徐放カプセル２００ｍｇ","２００ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ニフェジピンカプセル５ｍｇ","５ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ニフェジピンカプセル１０ｍｇ","１０ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ニコランジル錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ベニジピン塩酸塩錠２ｍｇ","２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ベニジピン塩酸塩錠４ｍｇ","４ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ベニジピン塩酸塩錠８ｍｇ","８ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アムロジピン錠２．５ｍｇ","２．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アムロジピン錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アムロジピン口腔内崩壊錠２．５ｍｇ","２．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アムロジピン口腔内崩壊錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ベザフィブラート徐放錠２００ｍｇ","２００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ベザフィブラート徐放錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】プラバスタチンＮａ細粒０．５％","０．５％１ｇ"),
				new CommonNameMedicineItem(1, "【般】プラバスタチンＮａ細粒１％","１％１ｇ"),
				new CommonNameMedicineItem(1, "【般】プラバスタチンＮａ錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】プラバスタチンＮａ錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シンバスタチン錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シンバスタチン錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シンバスタチン錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】フルバスタチンＮａ錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】フルバスタチンＮａ錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】フルバスタチンＮａ錠３０ｍｇ","３０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アトルバスタチン錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アトルバスタチン錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】カルボシステイン細粒５０％","５０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】カルボシステイン錠２５０ｍｇ","２５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】カルボシステイン錠５００ｍｇ","５００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】カルボシステインシロップ５％","５％１ｍＬ"),
				new CommonNameMedicineItem(1, "【般】カルボシステインシロップ用５０％","５０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】アンブロキソール塩酸塩錠１５ｍｇ","１５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アンブロキソール塩酸塩徐放カプセル４５ｍｇ","４５ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】アンブロキソール塩酸塩シロップ０．３％","０．３％１ｍＬ"),
				new CommonNameMedicineItem(1, "【般】アンブロキソール塩酸塩シロップ用１．５％","１．５％１ｇ"),
				new CommonNameMedicineItem(1, "【般】アンブロキソール塩酸塩シロップ用３％","３％１ｇ"),
				new CommonNameMedicineItem(1, "【般】アンブロキソール塩酸塩経口液０．７５％","０．７５％１ｍＬ"),
				new CommonNameMedicineItem(1, "【般】ファモチジン散１０％","１０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】ファモチジン散２％","２％１ｇ"),
				new CommonNameMedicineItem(1, "【般】ファモチジン錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ファモチジン錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ファモチジン口腔内崩壊錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ファモチジン口腔内崩壊錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】テプレノン細粒１０％","１０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】テプレノンカプセル５０ｍｇ","５０ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】レバミピド顆粒２０％","２０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】レバミピド錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】オメプラゾール錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】オメプラゾール錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ランソプラゾール口腔内崩壊錠１５ｍｇ","１５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ランソプラゾール口腔内崩壊錠３０ｍｇ","３０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ランソプラゾールカプセル１５ｍｇ","１５ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ランソプラゾールカプセル３０ｍｇ","３０ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】ラベプラゾールＮａ錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ラベプラゾールＮａ錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】メサラジン錠２５０ｍｇ","２５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】メサラジン錠５００ｍｇ","５００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】プロピベリン塩酸塩錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】プロピベリン塩酸塩錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】タムスロシン塩酸塩口腔内崩壊錠０．１ｍｇ","０．１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】タムスロシン塩酸塩口腔内崩壊錠０．２ｍｇ","０．２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドール錠０．２５μｇ","０．２５μｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドール錠０．５μｇ","０．５μｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドール錠１μｇ","１μｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドールカプセル０．２５μｇ","０．２５μｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドールカプセル０．５μｇ","０．５μｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドールカプセル１μｇ","１μｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】アルファカルシドールカプセル３μｇ","３μｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】チクロピジン塩酸塩細粒１０％","１０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】チクロピジン塩酸塩錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シロスタゾール口腔内崩壊錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】シロスタゾール口腔内崩壊錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リマプロストアルファデクス錠５μｇ","５μｇ１錠"),
				new CommonNameMedicineItem(1, "【般】イコサペント酸エチルカプセル３００ｍｇ","３００ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】イコサペント酸エチル粒状カプセル３００ｍｇ","３００ｍｇ１包"),
				new CommonNameMedicineItem(1, "【般】イコサペント酸エチル粒状カプセル６００ｍｇ","６００ｍｇ１包"),
				new CommonNameMedicineItem(1, "【般】イコサペント酸エチル粒状カプセル９００ｍｇ","９００ｍｇ１包"),
				new CommonNameMedicineItem(1, "【般】ベラプロストＮａ錠２０μｇ","２０μｇ１錠"),
				new CommonNameMedicineItem(1, "【般】サルポグレラート塩酸塩錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】サルポグレラート塩酸塩錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】球形吸着炭細粒","１ｇ"),
				new CommonNameMedicineItem(1, "【般】球形吸着炭カプセル２００ｍｇ","２００ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】アロプリノール錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アロプリノール錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】グリメピリド錠１ｍｇ","１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】グリメピリド錠３ｍｇ","３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】グリメピリド錠０．５ｍｇ","０．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】グリメピリド口腔内崩壊錠１ｍｇ","１ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】グリメピリド口腔内崩壊錠３ｍｇ","３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ボグリボース錠０．２ｍｇ","０．２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ボグリボース錠０．３ｍｇ","０．３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ボグリボース口腔内崩壊錠０．２ｍｇ","０．２ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ボグリボース口腔内崩壊錠０．３ｍｇ","０．３ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ピオグリタゾン錠１５ｍｇ","１５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ピオグリタゾン錠３０ｍｇ","３０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ピオグリタゾン口腔内崩壊錠１５ｍｇ","１５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ピオグリタゾン口腔内崩壊錠３０ｍｇ","３０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】カモスタットメシル酸塩錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エパルレスタット錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】メトトレキサートカプセル２ｍｇ","２ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】アレンドロン酸錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】アレンドロン酸錠３５ｍｇ","３５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】リセドロン酸Ｎａ錠２．５ｍｇ","２．５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ビカルタミド錠８０ｍｇ","８０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エピナスチン塩酸塩錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エピナスチン塩酸塩錠２０ｍｇ","２０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エピナスチン塩酸塩シロップ用１％","１％１ｇ"),
				new CommonNameMedicineItem(1, "【般】プランルカストカプセル１１２．５ｍｇ","１１２．５ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】プランルカストシロップ用１０％","１０％１ｇ"),
				new CommonNameMedicineItem(1, "【般】エバスチン錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エバスチン錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エバスチン口腔内崩壊錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】エバスチン口腔内崩壊錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】セチリジン塩酸塩錠５ｍｇ","５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】セチリジン塩酸塩錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】セチリジン塩酸塩シロップ用１．２５％","１．２５％１ｇ"),
				new CommonNameMedicineItem(1, "【般】ロラタジン錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ロラタジン口腔内崩壊錠１０ｍｇ","１０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】ロラタジンシロップ用１％","１％１ｇ"),
				new CommonNameMedicineItem(1, "【般】セフジニル細粒１０％","１００ｍｇ１ｇ"),
				new CommonNameMedicineItem(1, "【般】セフジニルカプセル５０ｍｇ","５０ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】セフジニルカプセル１００ｍｇ","１００ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】セフジトレンピボキシル細粒１０％","１００ｍｇ１ｇ"),
				new CommonNameMedicineItem(1, "【般】セフジトレンピボキシル錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】セフカペンピボキシル塩酸塩細粒１０％","１００ｍｇ１ｇ"),
				new CommonNameMedicineItem(1, "【般】セフカペンピボキシル塩酸塩錠７５ｍｇ","７５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】セフカペンピボキシル塩酸塩錠１００ｍｇ","１００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】クラリスロマイシン錠５０ｍｇ","５０ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】クラリスロマイシン錠２００ｍｇ","２００ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】クラリスロマイシンシロップ用１０％","１００ｍｇ１ｇ"),
				new CommonNameMedicineItem(1, "【般】イトラコナゾールカプセル５０ｍｇ","５０ｍｇ１カプセル"),
				new CommonNameMedicineItem(1, "【般】テルビナフィン塩酸塩錠１２５ｍｇ","１２５ｍｇ１錠"),
				new CommonNameMedicineItem(1, "【般】セフポドキシムプロキセチル錠１００ｍｇ","錠"),
				new CommonNameMedicineItem(6, "【般】チモロール点眼液０．２５％（１日２回）","０．２５％１ｍＬ"),
				new CommonNameMedicineItem(6, "【般】チモロール点眼液０．５％（１日２回）","０．５％１ｍＬ"),
				new CommonNameMedicineItem(6, "【般】ヒアルロン酸Ｎａ点眼液０．１％５ｍL","０．１％５ｍＬ１瓶"),
				new CommonNameMedicineItem(6, "【般】ヒアルロン酸Ｎａ点眼液０．３％０．４ｍL","０．３％０．４ｍＬ１個"),
				new CommonNameMedicineItem(6, "【般】ヒアルロン酸Ｎａ点眼液０．３％５ｍL","０．３％５ｍＬ１瓶"),
				new CommonNameMedicineItem(6, "【般】ラタノプロスト点眼液０．００５％","０．００５％１ｍＬ"),
				new CommonNameMedicineItem(6, "【般】レボフロキサシン点眼液０．５％","０．５％１ｍＬ"),
				new CommonNameMedicineItem(6, "【般】硝酸イソソルビドテープ４０ｍｇ","４０ｍｇ１枚"),
				new CommonNameMedicineItem(6, "【般】ツロブテロールテープ０．５ｍｇ","０．５ｍｇ１枚"),
				new CommonNameMedicineItem(6, "【般】ツロブテロールテープ１ｍｇ","１ｍｇ１枚"),
				new CommonNameMedicineItem(6, "【般】ツロブテロールテープ２ｍｇ","２ｍｇ１枚"),
				new CommonNameMedicineItem(6, "【般】インドメタシン軟膏１％","１％１ｇ"),
				new CommonNameMedicineItem(6, "【般】インドメタシンクリーム１％","１％１ｇ"),
				new CommonNameMedicineItem(6, "【般】インドメタシン外用液１％","１％１ｍＬ"),
				new CommonNameMedicineItem(6, "【般】ケトプロフェンパップ３０ｍｇ（１０×１４ｃｍ）","１０ｃｍ×１４ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ケトプロフェンテープ２０ｍｇ（７×１０ｃｍ）","７ｃｍ×１０ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ケトプロフェンテープ４０ｍｇ（１０×１４ｃｍ）","１０ｃｍ×１４ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ケトプロフェンパップ６０ｍｇ（２０×１４ｃｍ）","２０ｃｍ×１４ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】フェルビナク軟膏３％","３％１ｇ"),
				new CommonNameMedicineItem(6, "【般】フェルビナク外用液３％","３％１ｍＬ"),
				new CommonNameMedicineItem(6, "【般】フェルビナクパップ１４０ｍｇ（２０×１４ｃｍ）","２０ｃｍ×１４ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】フルルビプロフェンテープ４０ｍｇ（１０×１４ｃｍ）","１０ｃｍ×１４ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】フルルビプロフェンテープ２０ｍｇ（７×１０ｃｍ）","７ｃｍ×１０ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ジクロフェナクＮａゲル１％","１％１ｇ"),
				new CommonNameMedicineItem(6, "【般】ジクロフェナクＮａ外用液１％","１％１ｇ"),
				new CommonNameMedicineItem(6, "【般】ジクロフェナクＮａテープ１５ｍｇ（７×１０ｃｍ）","７ｃｍ×１０ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ジクロフェナクＮａテープ３０ｍｇ（１０×１４ｃｍ）","１０ｃｍ×１４ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ジクロフェナクＮａパップ７０ｍｇ（７×１０ｃｍ）","７ｃｍ×１０ｃｍ１枚"),
				new CommonNameMedicineItem(6, "【般】ジクロフェナクＮａパップ１４０ｍｇ（１０×１４ｃｍ）","１０ｃｍ×１４ｃｍ１枚")
			};

		/// <summary>
		/// Builds a new collection from _rgcnm on every call, one record per table entry in table
		/// order. Unlike GetUnifiedMaster, nothing is cached and the collection is not sorted. Only
		/// Text, Classify and Unit are set on each record.
		/// </summary>
		public UnifiedMedicineRecordCollection GetCommonNameMaster(DateTime dt)
		{
			UnifiedMedicineRecordCollection umrc = new UnifiedMedicineRecordCollection();

			foreach (CommonNameMedicineItem cnm in _rgcnm)
			{
				UnifiedMedicineRecord umr = new UnifiedMedicineRecord();
				umr.Text = cnm.Text;
				// A dosage-form value of 6 maps to External. Every other value, including the 1
				// used by the table, maps to Internal.
				umr.Classify = cnm.DosageForms == 6 ? MedicineClassify.External : MedicineClassify.Internal;
				// The quantity string is reduced to a single unit word. For example, "５０ｍｇ１錠"
				// becomes 錠.
				umr.Unit = SetCommonNameMedinceUnit(cnm.Unit);
				umrc.Add(umr);
			}

			return umrc;
		}

		/// <summary>
		/// Returns the first unit word, in the order tested, that occurs anywhere in str. The order
		/// decides the result when several match. "０．１％５ｍＬ１瓶" gives ｍＬ because ｍＬ is tested before
		/// 瓶.
		/// </summary>
		private String SetCommonNameMedinceUnit(String str)
		{
			if (SetCommonNameMedinceUnit(str, "錠"))
				return "錠";
			if (SetCommonNameMedinceUnit(str, "カプセル"))
				return "カプセル";
			if (SetCommonNameMedinceUnit(str, "包"))
				return "包";
			if (SetCommonNameMedinceUnit(str, "ｍＬ"))
				return "ｍＬ";
			if (SetCommonNameMedinceUnit(str, "枚"))
				return "枚";
			if (SetCommonNameMedinceUnit(str, "瓶"))
				return "瓶";
			// ｇ is tested last because it also occurs inside ｍｇ and μｇ. Testing it earlier would
			// turn "５０ｍｇ１錠" into ｇ instead of 錠.
			if (SetCommonNameMedinceUnit(str, "ｇ"))
				return "ｇ";
			// A string with none of the listed words, such as one ending in 個 with no ｍＬ, would
			// get an empty unit.
			return "";
		}

		/// <summary>
		/// string.Contains is an ordinal, case-sensitive match, so the full-width forms used here
		/// do not match half-width text such as "mL".
		/// </summary>
		private Boolean SetCommonNameMedinceUnit(String str, String strUnit)
		{
			if (str.Contains(strUnit))
				return true;
			return false;
		}


		/// <summary>
		/// Returns the government master for the generation that dt falls in, loading it from that
		/// generation's file on first use. Later calls for the same generation return the same
		/// cached collection object.
		/// </summary>
		public UnifiedMedicineRecordCollection GetUnifiedMaster(DateTime dt)
		{
			// The generation index chooses both the cache slot and, through dt, the file path.
			int iIndex = Global.GetGenerationIndex(dt);
			if (_umrs[iIndex] == null)
			{
				// The empty collection is cached before any loading. If the file is missing or
				// fails to load, that empty collection stays cached, and later calls do not try
				// again.
				_umrs[iIndex] = new UnifiedMedicineRecordCollection();
				if (System.IO.File.Exists(GenerationFolder.GovernmentMedicinePathName(dt)))
				{
					// The file is parsed with the medicine record layout and keyed by medicine
					// code, so md.Hash holds one record per code.
					GovernmentMaster.MasterDef md = new GovernmentMaster.MasterDef(GovernmentMaster.MasterSchema.MedicineMaster.RecordDefs,GovernmentMaster.MedicineField.MedicineCode);
					if (md.Load(GenerationFolder.GovernmentMedicinePathName(dt)))
					{
						// Hash.Values comes in hash order, which is why the collection is sorted
						// once all records are added.
						foreach (GovernmentMaster.ContentRecord cr in md.Hash.Values)
						{
							MedicineClassify mc = GovernmentMaster.MasterUtil.GetMedicineClassify(cr);
							// Records for which GetMedicineClassify returns None are left out of
							// the master entirely.
							if (mc != MedicineClassify.None)
							{
								UnifiedMedicineRecord umr = new UnifiedMedicineRecord();
								umr.CodeNumber = cr.GetContentInt(GovernmentMaster.MedicineField.MedicineCode);
								umr.Text = cr.GetContentString(GovernmentMaster.MedicineField.KanjiName);
								umr.Price = cr.GetContentFloat(GovernmentMaster.MedicineField.Value);
								umr.Classify = mc;
								umr.Unit = cr.GetContentString(GovernmentMaster.MedicineField.UnitName);
								umr.OldPrice = cr.GetContentFloat(GovernmentMaster.MedicineField.OldValue);
								umr.ChangeDate = cr.GetContentDate(GovernmentMaster.MedicineField.ChangeDate);
								umr.AbolishDate = cr.GetContentDate(GovernmentMaster.MedicineField.AbolishDate);
								_umrs[iIndex].Add(umr);
							}
						}
						// Sorting happens only after a successful load, using the ordering
						// UnifiedMedicineRecord defines.
						_umrs[iIndex].Sort();
					}
				}
			}
			return _umrs[iIndex];
		}

		/// <summary>
		/// Linear search of the government master for dt that returns the first record with the
		/// given code, or null. The first call for a generation also triggers loading that
		/// generation's file.
		/// </summary>
		public UnifiedMedicineRecord GetUnifiedMedicine(int iCodeNumber, DateTime dt)
		{
			UnifiedMedicineRecordCollection umrc = GetUnifiedMaster(dt);

			foreach(UnifiedMedicineRecord umr in umrc)
				if (umr.CodeNumber == iCodeNumber)
					return umr;
			return null;
		}

		/// <summary>
		/// Returns a new collection of the records in the edited list that are valid on dtTarget.
		/// When bIncludeCommonName is true, records with code number 0 are added whatever their
		/// validity.
		/// </summary>
		public MedicineRecordCollection GetMedicineRow(DateTime dtTarget, Boolean bIncludeCommonName)
		{
			return CollectRow(dtTarget, _mrs, bIncludeCommonName);
		}

		/// <summary>
		/// Date filter over the OAct subset as of the last save or load. Code-number-0 records are
		/// not let through here.
		/// </summary>
		public MedicineRecordCollection GetOActRow(DateTime dtTarget)
		{
			return CollectRow(dtTarget, _mrsOAct, false);
		}

		/// <summary>
		/// Same as GetOActRow, but over the OA subset.
		/// </summary>
		public MedicineRecordCollection GetOARow(DateTime dtTarget)
		{
			return CollectRow(dtTarget, _mrsOA, false);
		}

		/// <summary>
		/// Empties the editable list in memory only. The file and the two subsets stay unchanged
		/// until the next save or load.
		/// </summary>
		public void ClearMedicineRow()
		{
			_mrs.Clear();
		}

		/// <summary>
		/// Appends with no duplicate check, so GetMedicine would return whichever equal record
		/// comes first.
		/// </summary>
		public void AddMedicineRow(MedicineRecord mr)
		{
			_mrs.Add(mr);
		}

		/// <summary>
		/// Copies the matching records of mrsParam into a new collection and keeps their order. The
		/// records themselves are shared, not cloned.
		/// </summary>
		private MedicineRecordCollection CollectRow(DateTime dtTarget, MedicineRecordCollection mrsParam, Boolean bIncludeCommonName)
		{
			MedicineRecordCollection mrRes = new MedicineRecordCollection();
			foreach(MedicineRecord mr in mrsParam)
			{
				// The code-number test comes first, so a code-0 record is kept without calling
				// IsValid when bIncludeCommonName is true. With it false, a code-0 record is kept
				// only if IsValid(dtTarget) holds.
				if ((bIncludeCommonName && mr.CodeNumber == 0) || mr.IsValid(dtTarget))
					mrRes.Add(mr);
			}
			return mrRes;
		}

		/// <summary>
		/// Builds the code-pair table anew on each call. Entries must stay in ascending order of
		/// their first code, because GetMedicineDiffData(int) binary-searches them by that value. A
		/// first code may repeat, as three entries do here.
		/// </summary>
		static MedicineDiffData[] GetMedicineDiffData()
		{
			return new MedicineDiffData[]
				{
					new MedicineDiffData(610422188, 621228117, new DateTime(2012, 3, 31)),
					new MedicineDiffData(610431115, 622071401, new DateTime(2012, 3, 31)),
					new MedicineDiffData(610463149, 621466401, new DateTime(2012, 3, 31)),
					new MedicineDiffData(612130050, 622065501, new DateTime(2012, 3, 31)),
					new MedicineDiffData(612190242, 620350201, new DateTime(2012, 3, 31)),
					new MedicineDiffData(613110029, 620675906, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002111, 621639203, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002112, 621639303, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002256, 621070602, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002257, 621070902, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002295, 621069402, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002296, 621070202, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620002490, 621932301, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620004158, 621728702, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620004413, 622016901, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620004413, 622017101, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620004413, 622017001, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620005079, 620921501, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620005545, 621783403, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620005600, 621782703, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620005605, 621782803, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620005617, 621782903, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620007103, 622109301, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620007570, 622060801, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620008116, 621837703, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620008134, 621837803, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620008156, 621838003, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620008572, 621932201, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620009419, 621912301, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620396401, 620396402, new DateTime(2012, 3, 31)),
					new MedicineDiffData(620397101, 620397102, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621168404, 621168436, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621703903, 621703904, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621950401, 621950402, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621952601, 621952603, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621952701, 621952703, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621955801, 622054401, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621982801, 621982803, new DateTime(2012, 3, 31)),
					new MedicineDiffData(621982901, 621982903, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640411017, 621193202, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640411018, 621193302, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640411019, 621193402, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640411020, 621193502, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640411021, 621193602, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640411022, 621193702, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640433003, 620303601, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640433004, 620303303, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640443053, 621453902, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640443054, 621454002, new DateTime(2012, 3, 31)),
					new MedicineDiffData(640443055, 621454102, new DateTime(2012, 3, 31)),
					new MedicineDiffData(646150002, 621122801, new DateTime(2012, 3, 31)),
					new MedicineDiffData(647210040, 621176405, new DateTime(2012, 3, 31)),
					new MedicineDiffData(647210070, 621186702, new DateTime(2012, 3, 31)),
					new MedicineDiffData(647210071, 621186802, new DateTime(2012, 3, 31)),
					new MedicineDiffData(647210072, 621186902, new DateTime(2012, 3, 31)),
					new MedicineDiffData(660406003, 622060901, new DateTime(2012, 3, 31))
			};
		}

		/// <summary>
		/// Finds the table entry whose FromCodeNumber equals iFromCodeNumber. For a code with
		/// several entries, Array.BinarySearch returns one of them without saying which.
		/// </summary>
		public static MedicineDiffData GetMedicineDiffData(int iFromCodeNumber)
		{
			MedicineDiffData[] rgmdd = GetMedicineDiffData();

			// The probe entry only needs its first code, because the comparer reads nothing else.
			int index = Array.BinarySearch<MedicineDiffData>(rgmdd, new MedicineDiffData(iFromCodeNumber, 0, new DateTime()), new MedicineDiffDataComparer());
			// A negative index means no entry has that code. The caller then gets an instance
			// built with the parameterless constructor rather than null.
			if (index < 0)
				return new MedicineDiffData();

			return rgmdd[index];
		}
		/// <summary>
		/// Orders entries by FromCodeNumber alone, which is the order the table is written in.
		/// </summary>
		private class MedicineDiffDataComparer : IComparer<MedicineDiffData>
		{
			public int Compare(MedicineDiffData mddX, MedicineDiffData mddY)
			{
				// Only the sign of the difference matters to BinarySearch. For example, 620002111
				// against 620002112 gives -1, so the first entry sorts before the second.
				return mddX.FromCodeNumber - mddY.FromCodeNumber;
			}
		}

	}
}
