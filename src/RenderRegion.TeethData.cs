/*
 * Turns tooth sites into the strings and per-quadrant character lists that a dental formula is
 * drawn from. GetHalves splits each tooth into halves, and each drawable half becomes a
 * CharacterSet in its quadrant. In series mode BuildCenterString first claims each jaw's midline
 * teeth, recording them in alCounted. The quadrant loop then writes the remaining sorted
 * characters, folding runs of three or more into a range.
 */
using System;
using System.Collections;

namespace GarreRen.AllaRa
{
	public partial class RenderRegion
	{
		/// <summary>
		/// 歯式を描く材料を作ります。描く歯がなければ false を返します。
		/// cs: JawParts の順 (0 上顎左, 1 上顎右, 2 下顎右, 3 下顎左) の歯。左の象限は外側から、右の象限は正中から並べます。
		/// str: 0 上顎左, 1 上顎中央, 2 上顎右, 3 下顎右, 4 下顎中央, 5 下顎左。
		/// 連続 (Series) のとき、正中をまたぐ範囲を中央に "３～３" のように書き、各象限の3本以上の連続を "７～５" と書きます。
		/// </summary>
		private bool BuildTeethData(ToothCollection teeth, out string[] str, out ChinSet[] cs)
		{
			// Both out arrays are filled before any return, so on false callers still get six
			// empty strings and four quadrants with empty lists.
			str = new string[] { "", "", "", "", "", "" };
			cs = new ChinSet[4];
			ArrayList[] alCounted = new ArrayList[4];
			bool bAny = false;
			for (int q = 0; q < 4; q++)
			{
				cs[q].AlChin = new ArrayList();
				alCounted[q] = new ArrayList();
			}
			if (teeth == null)
				return false;
			foreach (ToothSite ts in teeth)
			{
				int q = (int)ts.JawPart;
				if (q < 0 || q > 3)
					continue;
				char ch = (char)ts.ToothType;
				if (ch == '1' || ch == 'A')
					cs[q].ContainOne = true;
				// A gap half comes back as -1 and adds nothing; for LeftGap {-1, 1} only the right
				// half is added, as a post.
				int[] halves = GetHalves(ts.Condition);
				for (int h = 0; h < halves.Length; h++)
				{
					if (halves[h] < 0)
						continue;
					CharacterSet chs = new CharacterSet();
					chs.OriginData = ch;
					chs.IsPost = halves[h] == 1;
					// 全角数字・英字、ポストの永久歯は丸数字
					chs.Character = (char)(ch + ((chs.IsPost && ch <= '9') ? GetPostDiff() : GetCharDiff(ch)));
					// 分割歯の外側 (正中から遠い側) の半分: 左の象限では左半分
					chs.IsOuter = halves.Length == 2 && (h == 0) == ts.IsLeft;
					cs[q].AlChin.Add(chs);
					bAny = true;
				}
			}
			if (!bAny)
				return false;
			if (this._bSeries)
			{
				if (cs[0].ContainOne && cs[1].ContainOne)
					str[1] = this.BuildCenterString(cs, alCounted, true);
				if (cs[3].ContainOne && cs[2].ContainOne)
					str[4] = this.BuildCenterString(cs, alCounted, false);
			}
			// Maps quadrant q to its str slot: 0→0, 1→2, 2→3, 3→5.
			int[] aiStr = { 0, 2, 3, 5 };
			for (int q = 0; q < 4; q++)
			{
				bool bLeft = (q == 0 || q == 3);
				this.CharacterSort(cs[q].AlChin, bLeft);
				// 中央の文字列に使った正中側の歯は除きます
				int n = alCounted[q].Count;
				// Left quadrants list their midline teeth last and right ones list them first, so
				// the n claimed teeth are cut from the end or from the start: 5 teeth with n = 2
				// keep indexes 0–2 on the left and 2–4 on the right.
				ArrayList al = cs[q].AlChin.GetRange(bLeft ? 0 : n, cs[q].AlChin.Count - n);
				string s = "";
				for (int i = 0; i < al.Count; i++)
				{
					CharacterSet first = (CharacterSet)al[i];
					int j = i;
					while (this._bSeries && j + 1 < al.Count && !((CharacterSet)al[j + 1]).IsPost
						&& Math.Abs(((CharacterSet)al[j + 1]).Character - ((CharacterSet)al[j]).Character) == 1)
						j++;
					// A run needs j - i >= 2, that is three characters: ７,６,５ becomes "７～５", while
					// ７,６ falls through and is written one character at a time.
					if (j - i >= 2)
					{
						s += first.Character.ToString() + "～" + ((CharacterSet)al[j]).Character.ToString();
						i = j;
					}
					else
						s += first.Character;
				}
				str[aiStr[q]] = s;
			}
			return true;
		}

		/// <summary>
		/// 分割歯の (左, 右) の半分の状態: 0 通常, 1 ポスト, -1 欠け。分割でない歯は一つだけ返します。
		/// ToothSite.ToCsv が書く符号 (0, 3, 8) と同じ並びです。
		/// </summary>
		internal static int[] GetHalves(ToothCondition tc)
		{
			// Each call returns a new array; a gap case keeps only the other half, as a post, and
			// any condition not listed gives one normal half.
			switch (tc)
			{
				case ToothCondition.Post:
					return new int[] { 1 };
				case ToothCondition.Hemisection:
					return new int[] { 0, 0 };
				case ToothCondition.LeftPost:
					return new int[] { 1, 0 };
				case ToothCondition.RightPost:
					return new int[] { 0, 1 };
				case ToothCondition.BothPost:
					return new int[] { 1, 1 };
				case ToothCondition.LeftGap:
					return new int[] { -1, 1 };
				case ToothCondition.RightGap:
					return new int[] { 1, -1 };
				default:
					return new int[] { 0 };
			}
		}
	}
}
