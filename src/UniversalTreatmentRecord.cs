/*
 * Models one treatment entry as a code number, an optional count and an array of additional codes,
 * and prices it through GovernmentMasterBase for a given date. GetScore multiplies the base value
 * by the count and adds each additional code's score, after AddAdditionalCode has possibly added
 * one more code. That code comes from GetAdditionalCodeString, which reads the rule group of the
 * treatment's master record and picks the entry matching the AdditionalType, unless a code of that
 * group is already attached.
 */
namespace GarreRen.AllaRa
{
	using System;
	using System.Collections.Generic;
	using GarreRen.AllaRa.GovernmentMaster;

	/// <summary>
	/// 診療行為記録を表す構造体。アディショナルコードも含んでいる
	/// </summary>
	[Serializable]
	public struct UniversalTreatmentRecord
	{
		private int _iCodeNumber;
		private float? _fNumericData;

		private UniversalTreatmentAdditionalCode[] _rguta;


		/// <summary>
		/// コード番号
		/// </summary>
		public int CodeNumber
		{
			get
			{
				return _iCodeNumber;
			}
			set
			{
				_iCodeNumber = value;
			}
		}

		/// <summary>
		/// 算定回数。点数の一部としても利用可能
		/// </summary>
		public float? NumericData
		{
			get
			{
				return _fNumericData;
			}
			set
			{
				_fNumericData = value;
			}
		}

		/// <summary>
		/// アディショナルコード
		/// </summary>
		public UniversalTreatmentAdditionalCode[] UniversalTreatmentAdditionalCode
		{
			get
			{
				return _rguta;
			}
			set
			{
				_rguta = value;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="source">コピー元</param>
		public UniversalTreatmentRecord(UniversalTreatmentRecord source)
		{
			_iCodeNumber = source.CodeNumber;
			_fNumericData = source.NumericData;

			// Needs a non-null array in the source, because its Length is read. The elements are
			// structs, so the new record's array does not share them with the source.
			_rguta = new UniversalTreatmentAdditionalCode[source.UniversalTreatmentAdditionalCode.Length];
			Array.Copy(source.UniversalTreatmentAdditionalCode, _rguta, source.UniversalTreatmentAdditionalCode.Length);
		}

		/// <summary>
		/// 空きアイテムかどうか
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return _iCodeNumber == 0;
			}
		}

		/// <summary>
		/// 点数を算出
		/// </summary>
		/// <param name="dt">算出時の基準</param>
		/// <param name="bNotRound">丸めない場合 true</param>
		/// <param name="at">アディショナルタイプ</param>
		/// <returns>算出した点数</returns>
		public float GetScore(DateTime dt, bool bNotRound, AdditionalType at)
		{
			// A null count means one: a base value of 50 with count 2 gives 100, and with no count
			// it gives 50.
			float fNumericData = _fNumericData.HasValue ? _fNumericData.Value : 1.0f;

			float fScore = GovernmentMasterBase.GetValue(dt, _iCodeNumber.ToString(), 0f);
			fScore *= fNumericData;

			if(!bNotRound) fScore = Util.Round(fScore);

			// AddAdditionalCode reads _rguta.Length, so this check leaves a record with no
			// additional-code array at its plain base score.
			if(_rguta != null)
			{
				UniversalTreatmentAdditionalCode[] rguta = AddAdditionalCode(at, dt);

				if(rguta.Length > 2)
				{
					List<UniversalTreatmentAdditionalCode> list1 = new List<UniversalTreatmentAdditionalCode>();
					List<UniversalTreatmentAdditionalCode> list2 = new List<UniversalTreatmentAdditionalCode>();

					bool succeeded = false;

					foreach (UniversalTreatmentAdditionalCode uta in rguta)
					{
						ContentRecord cr = GovernmentMasterBase.GetAdditionalContentRecord(uta.Code, dt);

						if (!cr.IsEmpty)
						{
							int iValueType = cr.GetContentInt(TreatmentField.ValueType);

							// Codes of value type 5 or 6 go to list2 and the rest to list1; codes
							// without a content record go to neither list.
							if (iValueType == 5 || iValueType == 6)
							{
								list2.Add(uta);
							}
							else
							{
								list1.Add(uta);

								if (uta.NumericData.HasValue == true)
								{
									if (uta.NumericData.Value > 1.0f)
									{
										succeeded = true;
									}
								}
							}
						}
					}

					// The split pricing needs a list1 code with a count above 1 and at least two
					// list2 codes; otherwise the else branch applies every code to the running
					// total in order.
					if (succeeded == true && list2.Count > 1)
					{
						foreach (UniversalTreatmentAdditionalCode uta in list2)
						{
							// Each list2 code gets the running score as its target, so the order
							// of the codes changes the result.
							fScore += uta.GetScore(dt, fScore, bNotRound);
						}

						foreach (UniversalTreatmentAdditionalCode uta1 in list1)
						{
							ContentRecord cr = GovernmentMasterBase.GetAdditionalContentRecord(uta1.Code, dt);

							if (!cr.IsEmpty)
							{
								string strTreatmentCode = cr.GetContentString(TreatmentField.TreatmentCode);

								// The base value of each list1 code's treatment code gets every
								// list2 code applied to it, then is multiplied by that code's
								// count (1 when null) and added to the score.
								float fBaseValue = GovernmentMasterBase.GetValue(dt, strTreatmentCode, 0f);

								foreach (UniversalTreatmentAdditionalCode uta2 in list2)
								{
									fBaseValue += uta2.GetScore(dt, fBaseValue, bNotRound);
								}

								fScore += fBaseValue * (uta1.NumericData.HasValue ? uta1.NumericData.Value : 1.0f);
							}
						}
					}
					else
					{
						foreach (UniversalTreatmentAdditionalCode uta in rguta)
						{
							// Here codes without a content record are priced as well, each seeing
							// the total left by the ones before it.
							fScore += uta.GetScore(dt, fScore, bNotRound);
						}
					}
				}
				else
				{
					foreach (UniversalTreatmentAdditionalCode uta in rguta)
					{
						fScore += uta.GetScore(dt, fScore, bNotRound);
					}
				}
			}

			if(!bNotRound) fScore = Util.Round(fScore);

			return fScore;
		}

		/// <summary>
		/// アディショナルコードを表示させるための文字列
		/// </summary>
		/// <param name="at">アディショナルタイプ</param>
		/// <param name="dt">表示基準日</param>
		/// <returns>アディショナルコードを表示させるための文字列</returns>
		public string GetAdditionalCodeString(AdditionalType at, DateTime dt)
		{
			string strResult = null;

			// Returns null for AdditionalType.None or for a code that is not in the treatment
			// master.
			if (at != AdditionalType.None && GovernmentMasterBase.IsTreatmentMaster(_iCodeNumber))
			{
				ContentRecord cr = GovernmentMasterBase.GetTreatmentMasterDef(dt).GetContentRecord(_iCodeNumber.ToString());

				string strAdditionalCode = cr.GetContentString(TreatmentField.AdditionalCode);

				// A five-character additional code starting with 'C' is resolved through its
				// group: the first record of the group is used, unless its rule group is "0000",
				// in which case the first record with another rule group replaces it.
				if(strAdditionalCode.Length == 5 && strAdditionalCode[0] == 'C')
				{
					string strGroupNumber = GovernmentMasterBase.GetGroupNumber(strAdditionalCode, dt);

					SelectCondition[] rgsc = new SelectCondition[1];
					rgsc[0] = new SelectCondition(TreatmentField.NoteAdditionalGroup, strGroupNumber);

					ContentRecord[] rgcr = GovernmentMasterBase.GetTreatmentMasterDef(dt).Select(rgsc);

					if(rgcr.Length > 0)
					{
						cr = rgcr[0];

						if(cr.GetContentString(TreatmentField.RuleAdditionalGroup) == "0000")
						{
							foreach(ContentRecord _cr in rgcr)
							{
								if(_cr.GetContentString(TreatmentField.RuleAdditionalGroup) != "0000")
								{
									cr = _cr;
									break;
								}
							}
						}
					}
				}

				strAdditionalCode = cr.GetContentString(TreatmentField.RuleAdditionalGroup);

				// A rule group of "0000" means no code is added, and the result stays null.
				if(strAdditionalCode != "0000")
				{
					List<string[]> rgas = GovernmentMasterBase.GetContents(strAdditionalCode, dt);
					foreach(string[] rgstr in rgas)
					{
						if(Util.Contain(rgstr[4], Util.GetAdditionalTypeString(at, dt)) && !Util.Contain(rgstr[4], "（入院）"))
						{
							if(strResult == null)
							{
								strResult = rgstr[2];
							}
						}

						foreach(UniversalTreatmentAdditionalCode _uta in _rguta)
						{
							if(_uta.Code == rgstr[2])
							{
								// If any row's code is already attached, null is returned at once,
								// even after a match, so a group is never added twice.
								return null;
							}
						}
					}
				}
			}

			return strResult;
		}

		/// <summary>
		/// アディショナルコードを付加する
		/// </summary>
		/// <param name="at">アディショナルタイプ</param>
		/// <param name="dt">付加された基準日</param>
		/// <returns>新しいアディショナルコード</returns>
		public UniversalTreatmentAdditionalCode[] AddAdditionalCode(AdditionalType at, DateTime dt)
		{
			int iLength = _rguta.Length;

			string strCode = GetAdditionalCodeString(at, dt);

			// The record's own array is returned, not a copy, when there is nothing to add.
			if(strCode == null) return _rguta;

			iLength++;

			UniversalTreatmentAdditionalCode[] rguta = new UniversalTreatmentAdditionalCode[iLength];

			int iStart = 0;

			bool bSetAtFirst = false;

			foreach(UniversalTreatmentAdditionalCode _uta in _rguta) {
				if(_uta.Code.Length == 5) {
					ContentRecord cr = GovernmentMasterBase.GetAdditionalContentRecord(_uta.Code, dt);

					if(!cr.IsEmpty) {
						int i = cr.GetContentInt(TreatmentField.ValueType);

						// The new code goes first if any attached five-character code has value
						// type 6 or starts with a letter from 'D' upward, and last otherwise; e.g.
						// attached codes a and b give [new, a, b] or [a, b, new]. The record's own
						// _rguta is not changed.
						if(i == 6 || _uta.Code[0] >= 'D') {
							bSetAtFirst = true;
						}
					}
				}
			}

			if(bSetAtFirst) {
				iStart = 1;
				rguta[0] = new UniversalTreatmentAdditionalCode(strCode, null);
			} else {
				iStart = 0;
				rguta[iLength - 1] = new UniversalTreatmentAdditionalCode(strCode, null);
			}


			for(int i = 0; i < _rguta.Length; i++) {
				rguta[iStart++] = _rguta[i];
			}

			return rguta;
		}
	}


	/// <summary>
	/// アディショナルコードを表す構造体
	/// </summary>
	[Serializable]
	public struct UniversalTreatmentAdditionalCode
	{
		private string _strCode;
		private float? _fNumericData;


		/// <summary>
		/// 標準歯科コード
		/// </summary>
		public string Code
		{
			get
			{
				return _strCode;
			}
			set
			{
				_strCode = value;
			}
		}

		/// <summary>
		/// 算定回数。点数の一部としても利用可能
		/// </summary>
		public float? NumericData
		{
			get
			{
				return _fNumericData;
			}
			set
			{
				_fNumericData = value;
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="strCode">標準歯科コード</param>
		/// <param name="f">算定回数</param>
		public UniversalTreatmentAdditionalCode(string strCode, float? f)
		{
			_strCode = strCode;
			_fNumericData = f;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="source">コピー元</param>
		public UniversalTreatmentAdditionalCode(UniversalTreatmentAdditionalCode source)
		{
			_strCode = source.Code;

			_fNumericData = source.NumericData;
		}

		/// <summary>
		/// 点数を算出
		/// </summary>
		/// <param name="dt">算出時の基準</param>
		/// <param name="fTarget">加算対象となる点数</param>
		/// <returns>算出した点数</returns>
		public float GetScore(DateTime dt, float fTarget, bool bNotRound) {
			float fScore = GovernmentMasterBase.GetValue(dt, _strCode, fTarget);
			float fNumericData = _fNumericData.HasValue ? _fNumericData.Value : 1.0f;

			if (_strCode == "CK001" && fNumericData >= 5.0f) {
				// For "CK001", a count of 5 or more becomes the number of 30-unit blocks, rounded
				// up: 45 gives 2, 5 gives 1, and 4 stays 4.
				fNumericData = (float)Math.Ceiling(fNumericData / 30.0f);
			}


			// Rounding applies to the unit value before it is multiplied by the count.
			if (!bNotRound) fScore = Util.Round(fScore);

			return fScore * fNumericData;
		}
	}
}
