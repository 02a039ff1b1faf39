using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 帳票の種類 (PrintDocumentType) ごとの医療機関情報。Global.OfficeInfoSetting が
	/// FileName.OfficeInfo に XmlSerializer で保存する。
	/// </summary>
	[Serializable]
	public class OfficeInfoSetting
	{
		private OfficeInfo[] _ois;

		/// <summary>
		/// One empty OfficeInfo per PrintDocumentType.
		/// </summary>
		public OfficeInfoSetting()
		{
			int c = Enum.GetValues(typeof(PrintDocumentType)).Length;
			this._ois = new OfficeInfo[c];
			for (int i = 0; i < c; i++)
			{
				this._ois[i] = new OfficeInfo();
			}
		}

		/// <summary>
		/// Indexed by (int)PrintDocumentType.
		/// </summary>
		public OfficeInfo[] OfficeInfos { get { return this._ois; } set { this._ois = value; } }

		/// <summary>
		/// The entry of the document type. An entry missing from an older file is added empty.
		/// </summary>
		public OfficeInfo GetOfficeInfo(PrintDocumentType pdt)
		{
			int i = (int)pdt;
			if (this._ois == null || this._ois.Length <= i)
			{
				OfficeInfo[] ois = new OfficeInfo[i + 1];
				if (this._ois != null)
				{
					this._ois.CopyTo(ois, 0);
				}
				this._ois = ois;
			}
			if (this._ois[i] == null)
			{
				this._ois[i] = new OfficeInfo();
			}
			return this._ois[i];
		}
	}
}
