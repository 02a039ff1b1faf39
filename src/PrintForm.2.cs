using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 印刷用フォーム定義 (.ini) の読み込み。ParseForm(sequence) は一つのフォームを PrintFormCompanion
	/// (Layer = overlay frame, Data = data fields) として List に加え、SetCurrent で使うフォームを選ぶ。
	/// Its companion classes are in PrintForm.cs.
	/// </summary>
	public class PrintForm
	{
		private PrintFormCompanionCollection _pfcs = new PrintFormCompanionCollection();

		public PrintForm()
		{
		}

		/// <summary>
		/// The parsed forms, in ParseForm order.
		/// </summary>
		public PrintFormCompanionCollection List { get { return this._pfcs; } }

		/// <summary>
		/// Reads the form definition file (overlay .ini).
		/// </summary>
		public void LoadForm(string strPathName)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Builds the form numbered iSequence in the loaded file and adds it to List.
		/// </summary>
		public void ParseForm(int iSequence)
		{
			throw new NotImplementedException();
		}

		public void SetCurrent(int iSequence)
		{
			foreach (PrintFormCompanion pfc in this._pfcs)
			{
				pfc.Current = pfc.Sequence == iSequence;
			}
		}

		/// <summary>
		/// The form chosen by SetCurrent, or null.
		/// </summary>
		public PrintFormCompanion GetCurrent()
		{
			foreach (PrintFormCompanion pfc in this._pfcs)
			{
				if (pfc.Current)
					return pfc;
			}
			return null;
		}

		/// <summary>
		/// Paper name of the form's layer, "" when the form sets none or was not parsed.
		/// </summary>
		public string GetPaperSize(int iSequence)
		{
			PrintFormCompanion pfc = GetCompanion(iSequence);
			return pfc == null ? "" : pfc.Layer.GetPaperSize();
		}

		public bool GetLandscape(int iSequence)
		{
			PrintFormCompanion pfc = GetCompanion(iSequence);
			return pfc != null && pfc.Layer.GetLandscape();
		}

		private PrintFormCompanion GetCompanion(int iSequence)
		{
			foreach (PrintFormCompanion pfc in this._pfcs)
			{
				if (pfc.Sequence == iSequence)
					return pfc;
			}
			return null;
		}
	}
}
