/*
 * Holds the options and data for printing one side of a karte sheet: which side, and whether to
 * print the overlay, the insurance header, the disease rows, the month total and append mode. It
 * also holds fifteen site-row collections, filled from the karte when the object is built, and the
 * outline strings that the header is printed from. EnumSiteUnitCandidate scans every treatment row
 * for distinct site sets. GetInsuranceID turns the profile's insurance type and family type,
 * together with the side, into the offset entry that the printing code looks up. The printer reads
 * this object after the caller has set the flags.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;


namespace GarreRen.AllaRa
{
	/// <summary>
	/// カルテ印刷用のクラス。
	/// カルテ裏面と保険印で共通で使います。
	/// </summary>
	public class KartePrintData
	{
		/// <summary>縮文をコメントに記載するか？</summary>
		private bool _bShowReason;
		/// <summary>部位傷病名の印刷範囲</summary>
		private PrintKarteSiteUnitCollection[] _rgSites = new PrintKarteSiteUnitCollection[15];
		/// <summary>表か裏か</summary>
		private bool _bObverse;
		/// <summary>月計を印刷するか</summary>
		private bool _bPrintMonthTotal;
		/// <summary>保険データを印刷するか</summary>
		private bool _bPrintInsuraceInformation;
		/// <summary>追記モードか</summary>
		private bool _bAddMode;
		/// <summary>開始・終了日の登録時にオーバーレイを印刷するか</summary>
		private bool _bOverlay;
		/// <summary>行番号増加で一回だけオーバーレイを登録する</summary>
		private bool _bOverlay2;
		/// <summary>カルテを印刷するか</summary>
		private bool _bPrintKarte;
		/// <summary>病名を印刷するか</summary>
		private bool _bPrintDisease;
		/// <summary>有効日付</summary>
		private DateTime _dtValid;
		/// <summary>カルテ</summary>
		private Karte _karte;
		/// <summary>
		/// Header text, indexed by layout slot. The front side reads entries 0 to 61. The back side
		/// reads entries 67 to 70, so the back side needs an array of at least 71 entries.
		/// </summary>
		private string[] _strsOutline;
		/// <summary>
		/// 部位傷病名範囲
		/// </summary>
		public PrintKarteSiteUnitCollection[] Sites
		{
			get
			{
				return _rgSites;
			}

		}
		/// <summary>
		/// 縮文追記フラグ
		/// </summary>
		public bool ShowReason
		{
			get
			{
				return _bShowReason;
			}
			set
			{
				_bShowReason = value;
			}
		}
		/// <summary>
		/// 表面ならtrue,裏面ならfalse
		/// </summary>
		public bool Obverse
		{
			get
			{
				return _bObverse;
			}
			set
			{
				_bObverse = value;
			}
		}
		/// <summary>
		/// 月計を印刷するか
		/// </summary>
		public bool PrintMonthTotal
		{
			get
			{
				return _bPrintMonthTotal;
			}
			set
			{
				_bPrintMonthTotal = value;
			}
		}
		/// <summary>
		/// 保険データを印刷するか
		/// </summary>
		public bool PrintInsuraceInformation
		{
			get
			{
				return _bPrintInsuraceInformation;
			}
			set
			{
				_bPrintInsuraceInformation = value;
			}
		}
		/// <summary>
		/// 追記モードか
		/// </summary>
		public bool AddPrintMode
		{
			get
			{
				return _bAddMode;
			}
			set
			{
				_bAddMode = value;
			}
		}
		/// <summary>
		/// 開始・終了日の登録時にオーバーレイを印刷するか
		/// </summary>
		public bool Overlay
		{
			get
			{
				return _bOverlay;
			}
			set
			{
				_bOverlay = value;
			}
		}
		/// <summary>
		/// 行番号増加時にオーバーレイを印刷するか
		/// </summary>
		public bool Overlay2
		{
			get
			{
				return _bOverlay2;
			}
			set
			{
				_bOverlay2 = value;
			}
		}
		/// <summary>
		/// カルテを印字するか
		/// </summary>
		public bool PrintKarte
		{
			get
			{
				return _bPrintKarte;
			}
			set
			{
				_bPrintKarte = value;
			}
		}
		/// <summary>
		/// 病名を印字するか
		/// </summary>
		public bool PrintDisease
		{
			get
			{
				return _bPrintDisease;
			}
			set
			{
				_bPrintDisease = value;
			}
		}
		/// <summary>
		/// 有効日付
		/// </summary>
		public DateTime ValidDate
		{
			get
			{
				return _dtValid;
			}
			set
			{
				_dtValid = value;
			}
		}
		/// <summary>
		/// カルテオブジェクトのコンストラクタ
		/// </summary>
		public KartePrintData(Karte karte, DateTime dt)
		{
			// The fifteen slots are always filled here, so code that reads Sites can index them. A
			// karte with no site data gets fifteen empty collections rather than null entries.
			_karte = karte;
			_dtValid = dt;
			//★このままだと入院の分はわからない。マニュアルに記載することにする
			PrintKarteSiteUnitCollection[] rgSites = _karte.GetPrintKarteSiteUnit();
			if (rgSites == null)
			{
				for (int i = 0; i < _rgSites.Length; i++)
				{
					_rgSites[i] = new PrintKarteSiteUnitCollection();
				}
			}
			else
			{
				// If the karte returns fewer than fifteen collections, the trailing slots stay
				// null. If it returns more than fifteen, CopyTo throws.
				rgSites.CopyTo(_rgSites, 0);
			}
		}
		/// <summary>
		/// カルテプロパティ
		/// </summary>
		public Karte Karte
		{
			get
			{
				return _karte;
			}
		}
		/// <summary>
		/// 概要
		/// </summary>
		public string[] Outline
		{
			get
			{
				return _strsOutline;
			}
			set
			{
				_strsOutline = value;
			}
		}
		/// <summary>
		/// 列挙
		/// </summary>
		public ArrayList EnumSiteUnitCandidate()
		{
			// A site set is added only once, the first time it appears in row order. That first
			// row's cure date becomes the StartDate, and later rows with an exactly equal set are
			// skipped. Diagnoses with no sites are never added. Each new set is compared against
			// the whole list so far.
			ArrayList list = new ArrayList();
			foreach (DailyUnit du in _karte.Rows)
			{
				foreach (CureUnit cu in du.CureUnitList)
				{
					foreach (DiagnosisUnit diu in cu.DiagnosisUnitList)
					{
						bool bAdd = true;
						foreach (PrintKarteSiteUnitCollection pksuc in list)
						{
							if (pksuc.Sites.ExactlySame(diu.Sites))
							{
								//どっちにしろ登録はしない
								bAdd = false;
								break;
							}
						}
						if (bAdd && diu.Sites.Count > 0)
						{
							PrintKarteSiteUnitCollection pksuc = new PrintKarteSiteUnitCollection(diu.Sites);
							pksuc.StartDate = du.CureDate;
							list.Add(pksuc);
						}
					}
				}
			}
			return list;
		}
		/// <summary>
		/// 保険ページIDを返す
		/// </summary>
		/// <returns></returns>
		public OffsetType GetInsuranceID()
		{
			// The profile is fetched for new DateTime(), which is DateTime.MinValue, not for
			// ValidDate. Mapping: 社保 with 本人 gives Karte1, other 社保 gives Karte2, 国保 with 本人 gives
			// Karte3, other 国保 gives Karte4, and anything else gives Karte5. No1 is used for the
			// front and No2 for the back. For example, 国保, 家族 and the back side give No2Karte4.
			Profile prf = Karte.Profiles.GetProfile(new DateTime());//有効日付がわからないので
			string strType = prf.GetProfileItemString("InsuranceType");
			if (strType == "社保")
			{
				if (prf.GetProfileItemString("FamilyType") == "本人")
				{
					if (Obverse)
					{
						return OffsetType.No1Karte1;
					}
					return OffsetType.No2Karte1;
				}

				if (Obverse)
				{
					return OffsetType.No1Karte2;
				}
				return OffsetType.No2Karte2;
			}
			else if (strType == "国保")
			{
				if (prf.GetProfileItemString("FamilyType") == "本人")
				{
					if (Obverse)
					{
						return OffsetType.No1Karte3;
					}
					return OffsetType.No2Karte3;
				}

				if (Obverse)
				{
					return OffsetType.No1Karte4;
				}
				return OffsetType.No2Karte4;
			}

			if (Obverse)
			{
				return OffsetType.No1Karte5;
			}
			return OffsetType.No2Karte5;
		}
	}
}
