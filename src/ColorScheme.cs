/*
 * Picks one of five key colors from the patient's insurance and family type through the Setting
 * indices, and keeps that choice in static state. Every screen color is then derived by blending
 * the key color toward white. GetColor, GetPen and GetBrush all read the stored index, so
 * ChangeColorScheme must run after the patient or the color settings change. Karte printing skips
 * the stored state and chooses a color for each date.
 */
using System;
using System.Drawing;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 画面の配色。保険種別・本人家族ごとに Setting.GlobalColorIndex1-4 / DefaultGlobalColorIndex
	/// で選んだ色 (黒, 赤, 青, 緑, 黄: ColorShemeSettingForm のコンボ順) を使う。
	/// Pens and brushes are new objects each call: the callers dispose them.
	/// </summary>
	public static class ColorScheme
	{
		/// <summary>
		/// Index 0 is also the fallback when a setting is out of range.
		/// </summary>
		private static readonly Color[] _KeyColors = new Color[] { Color.Black, Color.Red, Color.Blue, Color.Green, Color.Goldenrod };
		private static int _iIndex = 0;
		private static string _strInsurance = "";
		private static string _strFamily = "";

		private static Color Blend(Color c, float fWhite)
		{
			// Moves each channel by the fraction fWhite toward 255 and truncates. For example, red
			// (255,0,0) at 0.5 gives (255,127,127), because 255*0.5 = 127.5 truncates to 127.
			return Color.FromArgb((int)(c.R + (255 - c.R) * fWhite), (int)(c.G + (255 - c.G) * fWhite), (int)(c.B + (255 - c.B) * fWhite));
		}

		private static Color GetColor(int iIndex, GlobalColorElement gce)
		{
			Color c = _KeyColors[iIndex];
			switch (gce)
			{
				case GlobalColorElement.Grid: return Blend(c, 0.5f);
				case GlobalColorElement.BackGround: return Color.White;
				case GlobalColorElement.Splitter: return Blend(c, 0.3f);
				case GlobalColorElement.Text: return Color.Black;
				case GlobalColorElement.Highlight: return Blend(c, 0.75f);
				case GlobalColorElement.HighlightText: return Color.Black;
				// Keeps only 7% of the key color; black becomes (237,237,237).
				case GlobalColorElement.Zebra: return Blend(c, 0.93f);
			}
			// Any element not listed above also falls through to the unblended key color.
			return c;	// Border
		}

		public static Color GetColor(GlobalColorElement gce)
		{
			return GetColor(_iIndex, gce);
		}

		public static Pen GetPen(GlobalColorElement gce)
		{
			return new Pen(GetColor(gce));
		}

		private static Color GetColor(EffectiveShapes es)
		{
			switch (es)
			{
				case EffectiveShapes.Grid:
				case EffectiveShapes.KarteHeaderGrid:
					return GetColor(GlobalColorElement.Grid);
				case EffectiveShapes.HeaderBack:
				case EffectiveShapes.KarteHeaderBack:
				case EffectiveShapes.InactiveCell:
				case EffectiveShapes.RegionBack:
					return GetColor(GlobalColorElement.BackGround);
				case EffectiveShapes.ActiveHeaderBack:
				case EffectiveShapes.KarteActiveHeaderBack:
				case EffectiveShapes.ActiveCell:
					return GetColor(GlobalColorElement.Highlight);
				case EffectiveShapes.HeaderOuter:
				case EffectiveShapes.HeaderInner:
					return GetColor(GlobalColorElement.Border);
			}
			// Any shape not listed above also gets the text color, which is black in every scheme.
			return GetColor(GlobalColorElement.Text);	// texts and RegionFore
		}

		public static Pen GetPen(EffectiveShapes es)
		{
			return new Pen(GetColor(es));
		}

		public static Brush GetBrush(EffectiveShapes es)
		{
			return new SolidBrush(GetColor(es));
		}

		/// <summary>
		/// 配色番号 (0-4) の色一覧
		/// </summary>
		public static GlobalColorItem GetGlobalColor(int iIndex)
		{
			// Fills only the splitter, grid, background and text colors for the given scheme, and
			// leaves the stored index unchanged.
			GlobalColorItem gci = new GlobalColorItem();
			gci.SplitterColor = GetColor(iIndex, GlobalColorElement.Splitter);
			gci.GridColor = GetColor(iIndex, GlobalColorElement.Grid);
			gci.BackgroundColor = GetColor(iIndex, GlobalColorElement.BackGround);
			gci.TextColor = GetColor(iIndex, GlobalColorElement.Text);
			return gci;
		}

		/// <summary>
		/// 保険種別 ("社保", "国保", ...) と本人家族 ("本人", "家族") から配色番号を選ぶ。未選択 (-1) は 0。
		/// </summary>
		private static int GetIndex(string strInsurance, string strFamily)
		{
			Setting s = Global.Setting;
			bool bFamily = strFamily == "家族";
			int i;
			// Only the exact strings 社保 and 国保 get their own pair of indices. Any other insurance,
			// including an empty one, uses the default index, and any family text other than 家族
			// counts as the insured person.
			if (strInsurance == "社保")
				i = bFamily ? s.GlobalColorIndex2 : s.GlobalColorIndex1;
			else if (strInsurance == "国保")
				i = bFamily ? s.GlobalColorIndex4 : s.GlobalColorIndex3;
			else
				i = s.DefaultGlobalColorIndex;
			// Any value outside 0-4 falls back to 0, so the array index is always valid.
			return (i < 0 || i >= _KeyColors.Length) ? 0 : i;
		}

		/// <summary>
		/// 患者の保険で配色を切り替える。変わったら true。
		/// </summary>
		public static bool ChangeColorScheme(string strInsurance, string strFamily)
		{
			// The inputs are remembered so the overload without arguments can choose again after
			// the settings change.
			_strInsurance = strInsurance;
			_strFamily = strFamily;
			int i = GetIndex(strInsurance, strFamily);
			// False when the new patient maps to the same index, for example two insurances set to
			// the same color.
			bool bChanged = i != _iIndex;
			_iIndex = i;
			return bChanged;
		}

		/// <summary>
		/// 色設定の変更後、同じ保険で配色を選び直す
		/// </summary>
		public static void ChangeColorScheme()
		{
			ChangeColorScheme(_strInsurance, _strFamily);
		}

		/// <summary>
		/// カルテ印刷の色: 診療日の保険で選んだ配色の色
		/// </summary>
		public static Color GetKartePrintColor(Karte karte, DateTime dt)
		{
			// Uses the insurance and family type valid on dt, and returns the key color without
			// blending and without changing the stored scheme.
			return _KeyColors[GetIndex(karte.Profiles.GetProfileItemString("InsuranceType", dt), karte.Profiles.GetProfileItemString("FamilyType", dt))];
		}

		/// <summary>
		/// レセプトプレビューの枠の色 (0 黒, 1 グレー)
		/// </summary>
		public static Color GetRezeptFramePreviewColor()
		{
			// Any value other than 1 gives black.
			return Global.Setting.RezeptFrameColor == 1 ? Color.Gray : Color.Black;
		}

		/// <summary>
		/// レセプトプレビューの請求内容の色 (0 黒, 1 赤, 2 青)
		/// </summary>
		public static Color GetRezeptTextPreviewColor()
		{
			switch (Global.Setting.RezeptTextColor)
			{
				case 1: return Color.Red;
				case 2: return Color.Blue;
			}
			// Any value other than 1 and 2, including 0, gives black.
			return Color.Black;
		}
	}
}
