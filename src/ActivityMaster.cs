/*
 * Defines the activity master's data model and the comparers that order it. ActivityPack holds the
 * settings for one activity, including lists of ActivityCureDescriptionItem and
 * ChainActivityDescription entries, and ActivityCureDescription holds the rules that decide
 * whether a cure unit may be billed on a given date. The static TreatmentDisplayOrderList keeps
 * user-chosen item orders in memory, loads them lazily from an XML file on first use, and writes
 * them back only when Save is called. ActivityPack.GetCureDescriptionList reads that order, stamps
 * it onto each item's Order field, and sorts by it.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using GarreRen.AllaRa;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// ActivityCureDescription を ソート可能にする比較クラス
	/// </summary>
	public class CureDescriptionCompare : IComparer
	{
		#region IComparer メンバ

		/// <summary>
		/// Orders ActivityCureDescription objects by Name using String.Compare, which compares by
		/// the current culture. ActivityCureDescriptionCollection.Sort uses it. Both arguments are
		/// cast directly, so any other element type throws InvalidCastException.
		/// </summary>
		public int Compare(object x, object y)
		{
			ActivityCureDescription a1 = (ActivityCureDescription)x;
			ActivityCureDescription a2 = (ActivityCureDescription)y;

			return String.Compare(a1.Name, a2.Name);
		}

		#endregion
	}

	public class ChainActivityDescriptionComparer : IComparer
	{
		#region IComparer メンバ

		public int Compare(object x, object y)
		{
			// Entries whose SortOrder is 0 on both sides are ordered by name. Otherwise the
			// SortOrder difference decides the order, so an entry with 0 sorts before one with 3,
			// because 0 - 3 = -3.
			ChainActivityDescription cax = x as ChainActivityDescription;
			ChainActivityDescription cay = y as ChainActivityDescription;

			if (cax.SortOrder == 0 && cay.SortOrder == 0)
			{
				return String.Compare(cax.ActivityName, cay.ActivityName);
			}
			return cax.SortOrder - cay.SortOrder;
		}

		#endregion
	}

	/// <summary>
	/// ActivityPack を ソート可能にする比較クラス
	/// </summary>
	public class ActivityPackComparer : IComparer
	{
		#region IComparer メンバ

		/// <summary>
		/// Follows the same rule as ChainActivityDescriptionComparer but returns only -1, 0 or 1.
		/// Example: orders 0 and 5 give -1, and 5 and 5 give 0 whatever the names are, so equal
		/// non-zero orders never fall back to the name.
		/// </summary>
		public int Compare(object x, object y)
		{
			ActivityPack a1 = (ActivityPack)x;
			ActivityPack a2 = (ActivityPack)y;

			if (a1.SortOrder == 0 && a2.SortOrder == 0)
			{
				return String.Compare(a1.ActivityName, a2.ActivityName);
			}
			else if (a1.SortOrder == a2.SortOrder)
			{
				return 0;
			}
			else if (a1.SortOrder >= a2.SortOrder)
			{
				return 1;
			}
			return -1;
		}

		#endregion
	}

	/// <summary>
	/// 行為の結果をいれる構造体
	/// </summary>
	[Serializable]
	public class ActivityResult
	{
		/// <summary>
		/// Both lists are created once and exposed only through getters, so callers fill them in
		/// place instead of replacing them.
		/// </summary>
		private ArrayList _alDisease = new ArrayList();				// DiseaseUnit
		private ArrayList _alTreatment = new ArrayList();			// TreatmentDetail
		public string ActivityName = "";							// 行為名
		public DiagnosisUnit Diagnosis = new DiagnosisUnit();       // 診査結果
		public bool UnsetActivity;									// 行為の設定解除を行うか
		public bool Completed;										// 完全に行為ができたかどうか
		public string ErrorMessage;									// エラーメッセージ
		public DateTime CureDate = new DateTime();					// 治療日
		public int ImpressionCommentID;								// 傷病後Comment
		public int PlanCommentID;									// 傷病前Comment
		/// <summary>
		/// -1 means no disease unit has been chosen yet.
		/// </summary>
		public int DiseaseIndex = -1;								// DiseaseUnit.Index
		public bool PSpecialMedicine;								// 特別対象薬物
		public bool IgnoreActivityName;								// 行為名を使わない

		/// <summary>
		/// 傷病名のリスト
		/// </summary>
		public ArrayList DiseaseList
		{
			get { return _alDisease; }
		}

		/// <summary>
		/// 治療内容のリスト
		/// </summary>
		public ArrayList TreatmentList
		{
			get { return _alTreatment; }
		}

		/// <summary>
		/// 主治療を含んでいるかどうか
		/// </summary>
		/// <returns></returns>
		public bool ContainPrimaryTreatment()
		{
			// The foreach casts every element to TreatmentPiece, so TreatmentList must hold only
			// that type. The loop stops at the first primary entry, and an empty list gives false.
			foreach (TreatmentPiece tp in TreatmentList)
			{
				if (tp.PrimaryTreatment)
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// 処置で使用される支台装置のデータ構造体
	/// </summary>
	[Serializable]
	public class ChainActivityDescription
	{
		/// <summary>
		/// Visible and SortOrder are XmlIgnore, so only ActivityName, Duration and Unit survive XML
		/// storage. After loading, the other two are back at true and 0.
		/// </summary>
		public ChainActivityDescription()
		{
		}

		public ChainActivityDescription(string str)
		{
			ActivityName = str;
		}

		/// <summary>
		/// Copies all five fields, including the two that XML storage ignores. ActivityPack's copy
		/// constructor uses this so that each copied pack gets its own chain entries.
		/// </summary>
		public ChainActivityDescription(ChainActivityDescription source)
		{
			ActivityName = source.ActivityName;
			Duration = source.Duration;
			Unit = source.Unit;
			SortOrder = source.SortOrder;
			Visible = source.Visible;
		}

		public string ActivityName = "";
		public int Duration;
		public ChainActivityDurationUnit Unit;
		[XmlIgnore]
		public bool Visible = true;
		[XmlIgnore]
		public int SortOrder;

		public override string ToString()
		{
			return ActivityName;
		}
	}

	/// <summary>
	/// 行為の表示順を表現
	/// </summary>
	[Serializable]
	public class ActivityDisplayOrder
	{
		public string ActivityName = "";
		public int Order = 0;
		public bool Visible = false;

		public ActivityDisplayOrder()
		{
		}

		public ActivityDisplayOrder(string strActivityName, int iOrder, bool bVisible)
		{
			ActivityName = strActivityName;
			Order = iOrder;
			Visible = bVisible;
		}
	}

	/// <summary>
	/// Holds the display order of activities. Lookups go by ActivityName.
	/// </summary>
	[Serializable]
	public class ActivityDisplayOrderList
	{
		private List<ActivityDisplayOrder> _list = new List<ActivityDisplayOrder>();

		public ActivityDisplayOrderList()
		{
		}

		public List<ActivityDisplayOrder> List
		{
			get { return _list; }
			set { _list = value; }
		}

		public ActivityDisplayOrder GetActivityDisplayOrder(string strActivityName)
		{
			// Returns an entry only when exactly one entry matches. No match and duplicate names
			// both give null, so a duplicate hides every copy of that name.
			var ado = _list.Where(n => n.ActivityName == strActivityName);
			if (ado.Count() == 1)
			{
				return ado.ElementAt(0);
			}
			return null;
		}
	}

	/// <summary>
	/// 治療項目の表示順
	/// </summary>
	[Serializable]
	public class TreatmentDisplayOrder
	{
		/// <summary>
		/// Holds the per-item order for one activity, keyed by CureDescriptionItemName. The
		/// XmlSerializer stores it through the List property.
		/// </summary>
		public string ActivityName = "";
		private List<TreatmentDisplayOrderItem> _list = new List<TreatmentDisplayOrderItem>();

		public TreatmentDisplayOrder()
		{
		}

		public TreatmentDisplayOrder(string strActivityName)
		{
			ActivityName = strActivityName;
		}

		public List<TreatmentDisplayOrderItem> List
		{
			get { return _list; }
			set { _list = value; }
		}

		public TreatmentDisplayOrderItem GetTreatmentDisplayOrderItem(string strCureDescriptionItemName)
		{
			// As with activity lookups, exactly one match is required, and zero or several matches
			// return null.
			var tdoi = _list.Where(n => n.CureDescriptionItemName == strCureDescriptionItemName);
			if (tdoi.Count() == 1)
			{
				return tdoi.ElementAt(0);
			}
			return null;
		}
	}

	/// <summary>
	/// 治療項目の表示順
	/// </summary>
	[Serializable]
	public class TreatmentDisplayOrderItem
	{
		public string CureDescriptionItemName = "";
		/// <summary>
		/// -1 means no order is set, and GetCureDescriptionList then falls back to the item's
		/// position.
		/// </summary>
		public int Order = -1;
		public ActivityDefinition Definition;
		public bool Hide;

		public TreatmentDisplayOrderItem()
		{
		}

		public TreatmentDisplayOrderItem(string strCureDescriptionItemName, int iOrder, ActivityDefinition def, bool bHide)
		{
			CureDescriptionItemName = strCureDescriptionItemName;
			Order = iOrder;
			Definition = def;
			Hide = bHide;
		}
	}

	/// <summary>
	/// 治療項目一覧, static 
	/// </summary>
	public static class TreatmentDisplayOrderList
	{
		/// <summary>
		/// The cache starts as null and is filled from disk on the first Get or Set call, or by
		/// Reset.
		/// </summary>
		static TreatmentDisplayOrderList()
		{
		}

		/// <summary>
		/// Shared by every caller. Changes made through SetTreatmentDisplayOrder stay in memory
		/// until Save writes them.
		/// </summary>
		private static List<TreatmentDisplayOrder> _list = null;

		/// <summary>
		/// 行為に関する治療の順番を返す
		/// </summary>
		/// <param name="strActivityName">行為の名前</param>
		/// <returns></returns>
		public static TreatmentDisplayOrder GetTreatmentDisplayOrder(string strActivityName)
		{
			if (_list == null)
			{
				_list = Load();
			}
			// When the activity has no entry, or has duplicate entries, this returns a fresh empty
			// object with an empty ActivityName that is not put into the cache. Editing that
			// object changes nothing until it is passed to SetTreatmentDisplayOrder.
			var t = _list.Where(n => n.ActivityName == strActivityName);
			if (t.Count() == 1)
			{
				return t.ElementAt(0);
			}
			return new TreatmentDisplayOrder();
		}

		/// <summary>
		/// 行為に関する治療の順番を設定
		/// </summary>
		/// <param name="tdo">行為と順位の設定クラス</param>
		/// <returns></returns>
		public static bool SetTreatmentDisplayOrder(TreatmentDisplayOrder tdo)
		{
			if (_list == null)
			{
				_list = Load();
			}
			// Updates the first entry with the same ActivityName. An empty item list removes that
			// entry, and a non-empty one replaces its items.
			for (int i = 0; i < _list.Count; ++i)
			{
				if (_list[i].ActivityName == tdo.ActivityName)
				{
					if (tdo.List.Count == 0)
					{
						_list.RemoveAt(i);
						return true;
					}
					// The items are copied before Clear because tdo may be the very object cached
					// here, as returned by GetTreatmentDisplayOrder. Without the copy, clearing
					// _list[i].List would also empty tdo.List and the AddRange would add nothing.
					List<TreatmentDisplayOrderItem> items = new List<TreatmentDisplayOrderItem>(tdo.List);
					_list[i].List.Clear();
					_list[i].List.AddRange(items);
					return true;
				}
			}
			// A new activity is stored by reference, not copied, so later edits to tdo show in the
			// cache. It returns false only when nothing was cached and tdo has no items.
			if (tdo.List.Count > 0)
			{
				_list.Add(tdo);
				return true;
			}
			return false;
		}

		/// <summary>
		/// ロード
		/// </summary>
		/// <returns></returns>
		private static List<TreatmentDisplayOrder> Load()
		{
			// A missing file, or any read or deserialize error, is swallowed and yields an empty
			// list. The extraTypes argument lets the serializer handle the item type inside each
			// order.
			if (File.Exists(UserDefinedFolder.TreatmentOrder))
			{
				try
				{
					using (FileStream f = new FileStream(UserDefinedFolder.TreatmentOrder, FileMode.Open, FileAccess.Read))
					{
						List<TreatmentDisplayOrder> list = null;
						Type[] extraTypes = new Type[] { typeof(TreatmentDisplayOrderItem) };
						XmlSerializer x = new XmlSerializer(typeof(List<TreatmentDisplayOrder>), extraTypes);
						list = (List<TreatmentDisplayOrder>)x.Deserialize(f);
						return list;
					}
				}
				catch (Exception)
				{
				}
			}
			return new List<TreatmentDisplayOrder>();
		}

		/// <summary>
		/// リセット
		/// </summary>
		public static void Reset()
		{
			// Throws away unsaved in-memory changes by reloading from disk.
			_list = Load();
		}

		/// <summary>
		/// セーブ
		/// </summary>
		public static void Save()
		{
			// Writes the cached list as it currently stands, and every exception is swallowed, so
			// a failed write leaves no trace. An empty list deletes the file rather than writing
			// an empty document, and Load then returns an empty list as well.
			try
			{
				if (_list.Count == 0)
				{
					if (File.Exists(UserDefinedFolder.TreatmentOrder))
					{
						File.Delete(UserDefinedFolder.TreatmentOrder);
					}
					return;
				}
				// FileMode.Create truncates any existing file before the new XML is written.
				using (FileStream f = new FileStream(UserDefinedFolder.TreatmentOrder, FileMode.Create, FileAccess.Write))
				{
					Type[] extraTypes = new Type[] { typeof(TreatmentDisplayOrderItem) };
					XmlSerializer x = new XmlSerializer(typeof(List<TreatmentDisplayOrder>), extraTypes);
					x.Serialize(f, _list);
				}
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// 行為パックのコレクション
	/// </summary>
	[Serializable]
	public class ActivityPackCollection : CollectionBase
	{
		/// <summary>
		/// インクリメンタ
		/// </summary>
		public ActivityPack this[int index] { get { return (ActivityPack)List[index]; } }

		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="ap"></param>
		public void Add(ActivityPack ap)
		{
			// A typed wrapper over CollectionBase. The indexer casts each stored element back to
			// ActivityPack.
			List.Add(ap);
		}

		/// <summary>
		/// 挿入
		/// </summary>
		/// <param name="index"></param>
		/// <param name="ap"></param>
		public void Insert(int index, ActivityPack ap)
		{
			List.Insert(index, ap);
		}

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="ap"></param>
		public void Remove(ActivityPack ap)
		{
			List.Remove(ap);
		}
	}

	/// <summary>
	/// 行為の処置単位の項目
	/// </summary>
	[Serializable]
	public class ActivityCureDescriptionItem
	{
		#region コンストラクタ
		public ActivityCureDescriptionItem()
		{
		}

		/// <summary>
		/// Copies only the four backing fields. ShowShortName, Order and TreatmentDisplayOrderItem
		/// in the copy start at false, -1 and null.
		/// </summary>
		public ActivityCureDescriptionItem(ActivityCureDescriptionItem source)
		{
			_strName = source.Name;
			_def = source.Definition;
			_bPrimaryTreatment = source.PrimaryTreatment;
			_bIgnoreScore = source.IgnoreScore;
		}

		public ActivityCureDescriptionItem(string strName, ActivityDefinition def, bool bPrimaryTreatment, bool bIgnoreScore)
		{
			_strName = strName;
			_def = def;
			_bPrimaryTreatment = bPrimaryTreatment;
			_bIgnoreScore = bIgnoreScore;
		}
		#endregion

		private string _strName = "";
		private ActivityDefinition _def;
		private bool _bPrimaryTreatment;
		private bool _bIgnoreScore;
		/// <summary>
		/// Marked NonSerialized, so binary serialization skips these display-time fields.
		/// GetCureDescriptionList overwrites Order each time it runs.
		/// </summary>
		[NonSerialized]
		public bool ShowShortName;
		[NonSerialized]
		public int Order = -1;
		[NonSerialized]
		public TreatmentDisplayOrderItem TreatmentDisplayOrderItem;

		public string Name
		{
			get { return _strName; }
			set { _strName = value; }
		}

		public ActivityDefinition Definition
		{
			get { return _def; }
			set { _def = value; }
		}

		public bool PrimaryTreatment
		{
			get { return _bPrimaryTreatment; }
			set { _bPrimaryTreatment = value; }
		}

		public bool IgnoreScore
		{
			get { return _bIgnoreScore; }
			set { _bIgnoreScore = value; }
		}

		public override string ToString()
		{
			if (ShowShortName)
			{
				return _strName;
			}
			string str;
			// Any Definition other than the two user-default values is shown as 絶対算定.
			switch (_def)
			{
				case ActivityDefinition.UserDefaultOff:
					str = "デフォルト Off";
					break;
				case ActivityDefinition.UserDefaultOn:
					str = "デフォルト On";
					break;
				default:
					str = "絶対算定";
					break;
			}
			// Example: name "X", UserDefaultOn, primary, score not ignored gives "X (デフォルト On) *
			// ", with an empty last slot. A "0" marks IgnoreScore.
			return string.Format("{0} ({1}) {2} {3}", _strName, str, _bPrimaryTreatment ? "*" : "", _bIgnoreScore ? "0" : "");
		}
	}

	/// <summary>
	/// 行為データの格納構造体
	/// </summary>
	[Serializable]
	public class ActivityPack
	{
		/// <summary>
		/// Holds every setting of one activity. The lists are created once and exposed through
		/// read-only properties, and callers fill them in place.
		/// </summary>
		private string _strGroupName = "";
		private string _strActivityName = "";
		private string _strDisplayName = "";
		private string _strName = "";
		private bool _bIgnoreActivityName;
		private bool _bUnsetActivity;
		private bool _bFixedOrder;
		private ActivityTargetTooth _att;
		private bool _bPrimaryDisease;
		private ArrayList _alChainActivity = new ArrayList();
		private ActivityAssumption _assumption;
		private ArrayList _alassumptionValue = new ArrayList();
		private ActivityException _exception;
		private ArrayList _alexceptionValue = new ArrayList();
		private string _strErrorMessage = "";
		private ActivityErrorBehavior _errorBehavior;
		private ArrayList _alCureDescription = new ArrayList();
		private ToothFillType _tft;			// Primary == false の行為に関して、フィルの書き込みための情報である
		private ToothGroupUnit _tgu;
		private int _iOrder;

		/// <summary>
		/// UserDefined and Visible are left out of XML storage, so after loading they are false and
		/// true.
		/// </summary>
		[XmlIgnore]
		public bool UserDefined;			// ユーザー定義 or システム定義
		[XmlIgnore]
		public bool Visible = true;
		public bool Primary = true;			// Primaryか、Secondaryか
		public bool Orthodontics;			// 矯正か
		public bool AllowHookBar;			// Clasp, Retainer 使用
		public bool MakeArtificialSet;		// 義歯作製
		public bool SetArtificialSet;		// 義歯装着
		public string DiseaseGroupName = "";
		public int ImpressionCommentID;
		public int PlanCommentID;
		public int Argb;
		public bool ShowQuickPane;
		public bool ShowOralInformation;
		public bool ShowGroup;

		#region コンストラクタ
		public ActivityPack()
		{
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="source"></param>
		public ActivityPack(ActivityPack source)
		{
			Primary = source.Primary;
			Orthodontics = source.Orthodontics;
			AllowHookBar = source.AllowHookBar;
			MakeArtificialSet = source.MakeArtificialSet;
			SetArtificialSet = source.SetArtificialSet;
			GroupName = source.GroupName;
			ActivityName = source.ActivityName;
			Name = source.Name;
			DisplayName = source.DisplayName;
			IgnoreActivityName = source.IgnoreActivityName;
			UnsetActivity = source.UnsetActivity;
			FixedOrder = source.FixedOrder;
			TargetTooth = source.TargetTooth;
			PrimaryDisease = source.PrimaryDisease;
			UserDefined = source.UserDefined;
			Assumption = source.Assumption;
			// The assumption, exception and cure description lists are copied shallowly, so the
			// copy shares the same element objects with the source. Only the chain activities get
			// new ChainActivityDescription instances.
			_alassumptionValue.AddRange(source.AssumptionValue);
			Exception = source.Exception;
			_alexceptionValue.AddRange(source.ExceptionValue);
			DiseaseGroupName = source.DiseaseGroupName;
			foreach (ChainActivityDescription cad in source.ChainActivity)
			{
				_alChainActivity.Add(new ChainActivityDescription(cad));
			}
			ErrorMessage = source.ErrorMessage;
			ErrorBehavior = source.ErrorBehavior;
			_alCureDescription.AddRange(source.CureDescription);
			Argb = source.Argb;
			FillType = source.FillType;
			ShowOralInformation = source.ShowOralInformation;
			ShowQuickPane = source.ShowQuickPane;
			ShowGroup = source.ShowGroup;
			GroupUnit = source.GroupUnit;
			ImpressionCommentID = source.ImpressionCommentID;
			PlanCommentID = source.PlanCommentID;
			SortOrder = source.SortOrder;
			Visible = source.Visible;
		}
		#endregion

		#region プロパティ
		public string GroupName
		{
			get { return _strGroupName; }
			set { _strGroupName = value; }
		}

		public string ActivityName
		{
			get { return _strActivityName; }
			set { _strActivityName = value; }
		}

		public string DisplayName
		{
			get { return _strDisplayName; }
			set { _strDisplayName = value; }
		}

		public string Name
		{
			get { return _strName; }
			set { _strName = value; }
		}

		public bool IgnoreActivityName
		{
			get { return _bIgnoreActivityName; }
			set { _bIgnoreActivityName = value; }
		}

		public bool UnsetActivity
		{
			get { return _bUnsetActivity; }
			set { _bUnsetActivity = value; }
		}

		public bool FixedOrder
		{
			get { return _bFixedOrder; }
			set { _bFixedOrder = value; }
		}

		public ActivityTargetTooth TargetTooth
		{
			get { return _att; }
			set { _att = value; }
		}

		public bool PrimaryDisease
		{
			get { return _bPrimaryDisease; }
			set { _bPrimaryDisease = value; }
		}

		/// <summary>
		/// Settingクラスで管理しているシステム既定の色を使用する場合に使用
		/// </summary>
		/// <returns></returns>
		public Color GetFillColor()
		{
			// Argb holds a packed 32-bit colour, and SetFillColor stores Color.ToArgb, so the two
			// calls make a round trip.
			return Color.FromArgb(Argb);
		}

		public void SetFillColor(Color cr)
		{
			Argb = cr.ToArgb();
		}

		public ToothFillType FillType
		{
			get { return _tft; }
			set { _tft = value; }
		}

		public ToothGroupUnit GroupUnit
		{
			get { return _tgu; }
			set { _tgu = value; }
		}

		/// <summary>
		/// 装置の算定
		/// </summary>
		public ArrayList ChainActivity
		{
			get { return _alChainActivity; }
		}

		/// <summary>
		/// 行為の前提条件
		/// </summary>
		public ActivityAssumption Assumption
		{
			get { return _assumption; }
			set { _assumption = value; }
		}

		/// <summary>
		/// 前提条件となり得る値のリスト
		/// </summary>
		public ArrayList AssumptionValue
		{
			get { return _alassumptionValue; }
		}

		/// <summary>
		/// 例外条件
		/// </summary>
		public ActivityException Exception
		{
			get { return _exception; }
			set { _exception = value; }
		}

		/// <summary>
		/// 例外条件となり得る値のリスト
		/// </summary>
		public ArrayList ExceptionValue
		{
			get { return _alexceptionValue; }
		}

		/// <summary>
		/// エラーメッセージ
		/// </summary>
		public string ErrorMessage
		{
			get { return _strErrorMessage; }
			set { _strErrorMessage = value; }
		}

		/// <summary>
		/// エラーならどのように処理するか
		/// </summary>
		public ActivityErrorBehavior ErrorBehavior
		{
			get { return _errorBehavior; }
			set { _errorBehavior = value; }
		}

		/// <summary>
		/// 行為の処置単位
		/// </summary>
		public ArrayList CureDescription
		{
			get { return _alCureDescription; }
		}
		#endregion

		public override string ToString()
		{
			// Shows ActivityName, with " *" added when the pack is hidden.
			string str = ActivityName;
			if (!Visible)
			{
				str += " *";
			}
			return str;
		}

		public int SortOrder
		{
			get { return _iOrder; }
			set { _iOrder = value; }
		}

		public bool IsHemisectionActivity(Activity ac)
		{
			// Resolves each item to its ActivityCureDescription through the given Activity and
			// returns true at the first one whose Dependence is HemisectionComment.
			foreach (ActivityCureDescriptionItem acdi in CureDescription)
			{
				ActivityCureDescription acd = ac.GetCureDescription(acdi);
				if (acd.Dependence == ActivityDependence.HemisectionComment)
				{
					return true;
				}
			}
			return false;
		}

		public string GetActivityName()
		{
			// Prefers Name when it is not empty and otherwise uses ActivityName. Example: Name "",
			// ActivityName "A", Visible false gives "A *".
			string str = (_strName != "") ? _strName : _strActivityName;
			if (!Visible)
			{
				str += " *";
			}
			return str;
		}

		public ArrayList GetDiseaseList()
		{
			ArrayList al = new ArrayList();
			// Returns an empty list when no master is loaded.
			if (MasterBase.Master != null)
			{
				// DiseaseGroupName is a ';'-separated list of category names. Each category adds
				// its system group's codes first and then matching user-defined codes.
				string[] cats = DiseaseGroupName.Split(new char[] { ';' });
				var udg = MasterBase.Master.GetUserDefinedDiseaseGroup();
				foreach (string cat in cats)
				{
					DiseaseGroup dg = MasterBase.CurrentActivityMaster.DiseaseGroupMaster.GetDiseaseGroup(cat);
					if (dg != null)
					{
						al.AddRange(dg.List);
					}
					// The user-defined groups are scanned again for every category. A code is
					// added when its item's ActivityDiseaseGroup equals the category, and every
					// code that has an item is added when the category is "その他". A code that
					// matches more than one category therefore appears more than once.
					if (udg.Count() > 0)
					{
						foreach (DiseaseGroup d in udg)
						{
							foreach (int iCode in d.List)
							{
								DiseaseItem di = MasterBase.Master.UserDefinedDisease.GetDiseaseItem(iCode);
								if (di != null && (cat == di.ActivityDiseaseGroup || cat == "その他"))
								{
									al.Add(iCode);
								}
							}
						}
					}
				}
			}
			return al;
		}

		public ArrayList GetCureDescriptionList()
		{
			ArrayList al = new ArrayList();
			// Looks up the user's saved order for this activity, which may be an empty object when
			// none exists.
			TreatmentDisplayOrder tdo = TreatmentDisplayOrderList.GetTreatmentDisplayOrder(ActivityName);
			for (int count = 0; count < CureDescription.Count; count++)
			{
				ActivityCureDescriptionItem acdItem = CureDescription[count] as ActivityCureDescriptionItem;
				TreatmentDisplayOrderItem tdoItem = tdo.GetTreatmentDisplayOrderItem(acdItem.Name);
				// A saved order of 0 or more wins, and otherwise the item's position is used.
				// Example: items A, B, C with a saved order 0 only for C give A=0, B=1, C=0. This
				// writes Order on the shared item objects themselves.
				if (tdoItem != null && tdoItem.Order >= 0)
				{
					acdItem.Order = tdoItem.Order;
				}
				else
				{
					acdItem.Order = count;
				}
				al.Add(acdItem);
			}
			// ArrayList.Sort is not stable, so items with equal Order, such as A and C above, have
			// no guaranteed relative order.
			al.Sort(new CureDescriptionItemCompare());
			return al;
		}

		public class CureDescriptionItemCompare : IComparer
		{
			#region IComparer メンバ

			public int Compare(object x, object y)
			{
				ActivityCureDescriptionItem a1 = x as ActivityCureDescriptionItem;
				ActivityCureDescriptionItem a2 = y as ActivityCureDescriptionItem;
				// Sorts ascending by the Order that GetCureDescriptionList assigned just before.
				return a1.Order - a2.Order;
			}

			#endregion
		}
	}

	/// <summary>
	/// 行為の格納構造体
	/// </summary>
	[Serializable]
	public class ActivityStorage
	{
		/// <summary>
		/// Groups the activity packs, cure descriptions and disease groups. The setters let a
		/// serializer replace whole collections.
		/// </summary>
		private ActivityPackCollection _aps = new ActivityPackCollection();
		private ActivityCureDescriptionCollection _acds = new ActivityCureDescriptionCollection();
		private ArrayList _ald = new ArrayList();

		public ActivityPackCollection ActivityPackList
		{
			get { return _aps; }
			set { _aps = value; }
		}

		public ActivityCureDescriptionCollection CureDescriptionList
		{
			get { return _acds; }
			set { _acds = value; }
		}

		public ArrayList DiseaseGroup
		{
			get { return _ald; }
			set { _ald = value; }
		}
	}

	/// <summary>
	/// 行為の処置単位（CureDescription）格納構造体
	/// </summary>
	[Serializable]
	public class ActivityCureDescriptionCollection : CollectionBase
	{
		/// <summary>
		/// インクリメンタ
		/// </summary>
		public ActivityCureDescription this[int index] { get { return (ActivityCureDescription)List[index]; } }

		/// <summary>
		/// 追加
		/// </summary>
		/// <param name="acd"></param>
		public void Add(ActivityCureDescription acd)
		{
			// A typed wrapper over CollectionBase. The indexer casts each stored element back to
			// ActivityCureDescription.
			List.Add(acd);
		}

		/// <summary>
		/// 挿入
		/// </summary>
		/// <param name="index"></param>
		/// <param name="acd"></param>
		public void Insert(int index, ActivityCureDescription acd)
		{
			List.Insert(index, acd);
		}

		/// <summary>
		/// 削除
		/// </summary>
		/// <param name="acd"></param>
		public void Remove(ActivityCureDescription acd)
		{
			List.Remove(acd);
		}

		/// <summary>
		/// 内部のリストを ActivityCureDescription の Name でソートする
		/// </summary>
		public void Sort()
		{
			// Sorts InnerList directly by Name with CureDescriptionCompare.
			InnerList.Sort(new CureDescriptionCompare());
		}
	}

	/// <summary>
	/// 行為の処置単位の構造体
	/// </summary>
	public class ActivityCureDescription
	{
		#region コンストラクタ
		/// <summary>
		/// Holds the billing rules for one cure unit, and Allow applies them to a date and a target
		/// site.
		/// </summary>
		public ActivityCureDescription()
		{
		}

		/// <summary>
		/// コピー
		/// </summary>
		/// <param name="source"></param>
		public ActivityCureDescription(ActivityCureDescription source)
		{
			// The four int lists are copied into this object's own ArrayLists. HouseCall,
			// Restriction, RestrictionTimes, SameTime, SameTime2, AllowG, AllowP, AllOnly,
			// PrimaryTreatment and IgnoreScore are not copied and keep their defaults.
			Name = source.Name;
			CommentID = source.CommentID;
			_alTreatment.AddRange(source.Treatment);
			_alExceptionTreatment.AddRange(source.ExceptionTreatment);
			_alExceptionTreatment2.AddRange(source.ExceptionTreatment2);
			_alFollowDisease.AddRange(source.FollowDiseaseList);
			Definition = source.Definition;
			Dependence = source.Dependence;
			Plural = source.Plural;
			Operation = source.Operation;
			Operation2 = source.Operation2;
			TeethCondition = source.TeethCondition;
			TeethCondition2 = source.TeethCondition2;
			Qualification = source.Qualification;
			Qualification2 = source.Qualification2;
			FollowDisease = source.FollowDisease;
			ChangeDisease = source.ChangeDisease;
			Tag = source.Tag;
		}

		/// <summary>
		/// Compares the four code lists and the listed enum and flag fields. Name, CommentID, Tag,
		/// HouseCall, Restriction, RestrictionTimes, the SameTime flags and AllowG, AllowP and
		/// AllOnly are not compared.
		/// </summary>
		public bool Equal(ActivityCureDescription source)
		{
			if (!SameIntArray(_alTreatment, source.Treatment))
			{
				return false;
			}
			if (!SameIntArray(_alExceptionTreatment, source.ExceptionTreatment))
			{
				return false;
			}
			if (!SameIntArray(_alExceptionTreatment2, source.ExceptionTreatment2))
			{
				return false;
			}
			if (!SameIntArray(_alFollowDisease, source.FollowDiseaseList))
			{
				return false;
			}
			if (Definition != source.Definition)
			{
				return false;
			}
			if (Dependence != source.Dependence)
			{
				return false;
			}
			if (Plural != source.Plural)
			{
				return false;
			}
			if (Operation != source.Operation)
			{
				return false;
			}
			if (Operation2 != source.Operation2)
			{
				return false;
			}
			if (TeethCondition != source.TeethCondition)
			{
				return false;
			}
			if (TeethCondition2 != source.TeethCondition2)
			{
				return false;
			}
			if (Qualification != source.Qualification)
			{
				return false;
			}
			if (Qualification2 != source.Qualification2)
			{
				return false;
			}
			if (FollowDisease != source.FollowDisease)
			{
				return false;
			}
			if (ChangeDisease != source.ChangeDisease)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Requires equal counts and then checks that each source value is present in the target,
		/// without counting repeats. Example: [1,1,2] and [1,2,2] are judged the same. Each element
		/// is unboxed as int.
		/// </summary>
		private bool SameIntArray(ArrayList alSrc, ArrayList alDst)
		{
			if (alSrc.Count == alDst.Count)
			{
				foreach (int i in alSrc)
				{
					if (!alDst.Contains(i))
					{
						return false;
					}
				}
				return true;
			}
			return false;
		}
		#endregion

		private ArrayList _alTreatment = new ArrayList();			// 含まれている処置
		private ArrayList _alExceptionTreatment = new ArrayList();	// 含まれていてもカウントしない処置リスト
		private ArrayList _alExceptionTreatment2 = new ArrayList();	// 含まれていてもカウントしない処置リスト(vs分冊)
		private ArrayList _alFollowDisease = new ArrayList();		// 追従をありとする傷病名のリスト
		private HouseCallCondition _hcc;
		private ActivityQualification _qualification;
		private ActivityQualification _qualification2;
		private ActivityTeethCondition _teethCondition;
		private ActivityTeethCondition _teethCondition2;
		private ActivityDependence _dependence;
		private ActivityPlural _plural;
		private ActivityRestriction _restriction;
		private int _iRestrictionTimes;
		private ActivityOperation _operation;
		private ActivityOperation _operation2;
		private bool _bSameTime;
		private bool _bSameTime2;
		[NonSerialized]
		public ActivityDefinition Definition;
		[NonSerialized]
		public object Tag;
		[NonSerialized]
		public bool PrimaryTreatment;
		[NonSerialized]
		public bool IgnoreScore;

		public string Name = "";
		public int CommentID;	// vs0.4　Ver.gを区別するときに異なるCommentIDを付けられる
		public bool FollowDisease;	// vs1.0
		public bool ChangeDisease;	// vs1.0
		public bool AllowG;
		public bool AllowP;
		public bool AllOnly;

		public ArrayList Treatment
		{
			get { return _alTreatment; }
		}

		public ArrayList ExceptionTreatment
		{
			get { return _alExceptionTreatment; }
		}

		public ArrayList ExceptionTreatment2
		{
			get { return _alExceptionTreatment2; }
		}

		#region プロパティ
		public HouseCallCondition HouseCall
		{
			get { return _hcc; }
			set { _hcc = value; }
		}

		public ActivityQualification Qualification
		{
			get { return _qualification; }
			set { _qualification = value; }
		}

		public ActivityQualification Qualification2
		{
			get { return _qualification2; }
			set { _qualification2 = value; }
		}

		public ActivityTeethCondition TeethCondition
		{
			get { return _teethCondition; }
			set { _teethCondition = value; }
		}

		public ActivityTeethCondition TeethCondition2
		{
			get { return _teethCondition2; }
			set { _teethCondition2 = value; }
		}

		public ActivityDependence Dependence
		{
			get { return _dependence; }
			set { _dependence = value; }
		}

		public ActivityPlural Plural
		{
			get { return _plural; }
			set { _plural = value; }
		}

		public ActivityRestriction Restriction
		{
			get { return _restriction; }
			set { _restriction = value; }
		}

		public int RestrictionTimes
		{
			get { return _iRestrictionTimes; }
			set { _iRestrictionTimes = value; }
		}

		public ActivityOperation Operation
		{
			get { return _operation; }
			set { _operation = value; }
		}

		public ActivityOperation Operation2
		{
			get { return _operation2; }
			set { _operation2 = value; }
		}

		public bool SameTime
		{
			get { return _bSameTime; }
			set { _bSameTime = value; }
		}

		public bool SameTime2
		{
			get { return _bSameTime2; }
			set { _bSameTime2 = value; }
		}

		public ArrayList FollowDiseaseList
		{
			get { return _alFollowDisease; }
		}
		#endregion

		public bool Allow(DateTime dtCure, Activity.CollectFixedParam cfp, bool bHouseCall)
		{
			// Checks run in order: the house call condition, then AllOnly, then the P/G disease
			// filter, and last the restriction count. The first check that fails returns false.
			DiseaseUnitCollection duc = cfp.TargetSiteUnit.DiseaseUnitList;
			// Allow requires a house call, Reject forbids one, and Ignore skips this check.
			if (_hcc != HouseCallCondition.Ignore)
			{
				if (_hcc == HouseCallCondition.Allow)
				{
					if (!bHouseCall)
					{
						return false;
					}
				}
				else if(_hcc == HouseCallCondition.Reject)
				{
					if (bHouseCall)
					{
						return false;
					}
				}
			}
			if (AllOnly)
			{
				if (!cfp.All)
				{
					return false;
				}
			}
			// With neither AllowP nor AllowG set, there is no disease filter. Otherwise at least
			// one disease unit on the target site must be P with AllowP or G with AllowG, and an
			// empty disease list gives false.
			if (AllowP == false && AllowG == false)
			{
				return CheckRestriction(dtCure, cfp);
			}
			else
			{
				foreach (DiseaseUnit du in duc)
				{
					if ((GlobalMethod.IsP(du.CodeNumber) && AllowP)
						|| (GlobalMethod.IsG(du.CodeNumber) && AllowG))
					{
						return CheckRestriction(dtCure, cfp);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 制限をチェックする
		/// </summary>
		/// <param name="dtCure">治療日</param>
		/// <param name="cfp"></param>
		/// <returns></returns>
		private bool CheckRestriction(DateTime dtCure, Activity.CollectFixedParam cfp)
		{
			// The restriction is measured from the karte's start date.
			DateTime dt = cfp.Karte.GetStartDate();
			bool bCut = false;
			switch (Restriction)
			{
				// StartMonth limits only cures in the same calendar month as the start.
				case ActivityRestriction.StartMonth:
					bCut = dt.Year == dtCure.Year && dt.Month == dtCure.Month;
					break;
				case ActivityRestriction.FollowMonth:
					// Moves to the first day of the month after the start. A start on the 20th
					// therefore limits cures from the 1st of the next month onward.
					dt = new DateTime(dt.Year, dt.Month, 1).AddMonths(1);
					bCut = dtCure.Date >= dt;
					break;
				case ActivityRestriction.AllMonth:
					// AllMonth limits every cure on or after the start date. Any other Restriction
					// value leaves bCut false.
					bCut = dt.Date <= dtCure.Date;
					break;
			}
			// Outside the limited period the cure is always allowed. Inside it, the cure is
			// allowed only while RestrictionTimes exceeds the karte's count of this unit's
			// treatments. Example: times 2 with count 1 is allowed, count 2 is refused, and times
			// 0 is always refused.
			return bCut == false || _iRestrictionTimes > cfp.Karte.GetTreatmentCount(dtCure, _alTreatment);
		}

		/// <summary>
		/// CommentID は同じだが、複数用意されている Comment の arg0 が Ver.g であれば Hemi Comment を、
		/// Comment Designer でエントリーされていなければ、Ver.g エントリーされていなければ 0 を返す。
		/// Comment Designer でエントリーされていなければそのまま CommentID を返す
		/// </summary>
		/// <param name="strActivityName">行為の名前</param>
		/// <returns></returns>
		/// <comment>
		///		Eagle Ver.0.6
		///		CommentID は同じだが、arg0 が異なる Comment を処理するための機能。
		///		Ver.g の算定の時は、Hemi Comment を BillUnit の decCommentTable にの対してセットする、通常の時は Ver.g Comment を
		///		セットする、Ver.g の算定が有効でひとつも Ver.g Comment が有効でない時は 0 を返す
		/// </comment>
		public int GetCommentID(string strActivityName)
		{
			// An alternate ID of 0 falls back to this unit's own CommentID, -1 becomes 0, and any
			// other value is returned as is.
			int iRet = MasterBase.Master.Comment.CommentPairs.GetAlternateID(strActivityName, Name);
			if (iRet == 0)
			{
				return CommentID;
			}
			else if (iRet == -1)
			{
				return 0;
			}
			return iRet;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class DiseaseInfo
	{
		public string Text = "";
		public int CodeNumber = 0;
		public bool Series = true;

		public DiseaseInfo()
		{
		}

		public override string ToString()
		{
			// Pads the code to four characters, so code 12 with text "T" shows as "  12 T".
			return CodeNumber.ToString().PadLeft(4, ' ') + " " + Text;
		}
	}

	public class MasterInfo
	{
		public int CodeNumber;
		public string Text = "";
		public int Score;

		public MasterInfo()
		{
		}

		public override string ToString()
		{
			// A code of 0 or less shows only the text, and a positive score is appended. Example:
			// code 5, text "T", score 30 gives "   5 T (30)".
			string str = (CodeNumber > 0) ? (CodeNumber.ToString().PadLeft(4, ' ') + " " + Text) : Text;
			if (Score > 0)
			{
				str += " (" + Score.ToString() + ")";
			}
			return str;
		}
	}

}
