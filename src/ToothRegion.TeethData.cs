/*
 * Builds the same formula data as RenderRegion.BuildTeethData, but in a single six-slot layout
 * that cs and str share. Each entry is a ToothSet built from its ToothSite. Each quadrant's chin
 * is found through aiChin, halves come from RenderRegion.GetHalves, and series folding is turned
 * off while marking.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	public partial class ToothRegion
	{
		/// <summary>
		/// 歯式を描く材料を作ります。描く歯がなければ false を返します。
		/// cs と str は同じ並び: 0 上顎左, 1 上顎中央, 2 上顎右, 3 下顎右, 4 下顎中央, 5 下顎左
		/// (cs[1], cs[4] は空)。左の象限は外側から、右の象限は正中から並べ、DrawTeeth は str の一文字ずつを cs の歯に対応させます。
		/// 連続 (Series) のとき、正中をまたぐ範囲を中央に "３～３" のように書き、各象限の3本以上の連続を "７～５" と書きます。
		/// 印付け (AllowMark) の間は歯を一本ずつ押せるように連続の表記をしません。
		/// </summary>
		private bool BuildTeethData(ToothCollection teeth, out string[] str, out ChinSet[] cs)
		{
			str = new string[] { "", "", "", "", "", "" };
			// All six slots get a ChinSet and a counter list, including the empty centers 1 and 4,
			// so no slot is null.
			cs = new ChinSet[6];
			ArrayList[] alCounted = new ArrayList[6];
			int[] aiChin = { 0, 2, 3, 5 };		// JawParts の順の象限の位置
			bool bSeries = this._bSeries && !this._bAllowMark;
			bool bAny = false;
			for (int i = 0; i < 6; i++)
			{
				cs[i] = new ChinSet();
				alCounted[i] = new ArrayList();
			}
			if (teeth == null)
				return false;
			foreach (ToothSite ts in teeth)
			{
				int q = (int)ts.JawPart;
				if (q < 0 || q > 3)
					continue;
				ChinSet chin = cs[aiChin[q]];
				char ch = (char)ts.ToothType;
				if (ch == '1' || ch == 'A')
					chin.ContainOne = true;
				int[] halves = RenderRegion.GetHalves(ts.Condition);
				for (int h = 0; h < halves.Length; h++)
				{
					if (halves[h] < 0)
						continue;
					ToothSet tset = new ToothSet(ts);
					tset.OriginData = ch;
					// IsPost follows the condition, so each half carries its own.
					tset.Condition = halves[h] == 1 ? ToothCondition.Post : ToothCondition.Normal;
					// 全角数字・英字、ポストの永久歯は丸数字
					tset.Character = (char)(ch + ((halves[h] == 1 && ch <= '9') ? POSTDIFF : GetCharDiff(ch)));
					// 分割歯の外側 (正中から遠い側) の半分: 左の象限では左半分
					tset.IsOuter = halves.Length == 2 && (h == 0) == ts.IsLeft;
					chin.AlChin.Add(tset);
					bAny = true;
				}
			}
			if (!bAny)
				return false;
			if (bSeries)
			{
				// The upper center pairs upper left at 0 with upper right at 2; the lower one
				// pairs 5 with 3.
				if (cs[0].ContainOne && cs[2].ContainOne)
					str[1] = this.BuildCenterString(cs, alCounted, true);
				if (cs[5].ContainOne && cs[3].ContainOne)
					str[4] = this.BuildCenterString(cs, alCounted, false);
			}
			foreach (int c in aiChin)
			{
				// In the six-slot layout the left quadrants are 0 and 5.
				bool bLeft = (c == 0 || c == 5);
				this.CharacterSort(cs[c].AlChin, bLeft);
				// 中央の文字列に使った正中側の歯は除きます
				int n = alCounted[c].Count;
				// With n teeth claimed by the center, left lists drop their last n and right lists
				// drop their first n.
				ArrayList al = cs[c].AlChin.GetRange(bLeft ? 0 : n, cs[c].AlChin.Count - n);
				string s = "";
				for (int i = 0; i < al.Count; i++)
				{
					ToothSet first = (ToothSet)al[i];
					int j = i;
					// Neighbours may differ by 1 in either direction, so ５,６,７ folds into a range
					// as well as ７,６,５.
					while (bSeries && j + 1 < al.Count && !((ToothSet)al[j + 1]).IsPost
						&& Math.Abs(((ToothSet)al[j + 1]).Character - ((ToothSet)al[j]).Character) == 1)
						j++;
					if (j - i >= 2)
					{
						s += first.Character.ToString() + "～" + ((ToothSet)al[j]).Character.ToString();
						i = j;
					}
					else
						s += first.Character;
				}
				// c is already the str slot, since cs and str share the layout.
				str[c] = s;
			}
			return true;
		}
	}
}
