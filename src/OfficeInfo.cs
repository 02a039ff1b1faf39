/*
 * Holds the clinic details printed on forms as seven strings. Each starts as "", so unset fields
 * read as empty rather than null. The class is Serializable and is written by XmlSerializer as
 * part of OfficeInfoSetting.
 */
using System;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 医療機関の情報 (帳票に印刷する): 医療機関コード、名称、住所、電話、開設者、担当医
	/// </summary>
	[Serializable]
	public class OfficeInfo
	{
		private string _strID = "";
		private string _strName = "";
		private string _strZipCode = "";
		private string _strAddress = "";
		private string _strPhone = "";
		private string _strOwner = "";
		private string _strDentist = "";

		/// <summary>
		/// XmlSerializer, which OfficeInfoSettingForm uses to write OfficeInfoSetting, needs this
		/// public parameterless constructor.
		/// </summary>
		public OfficeInfo()
		{
		}

		public string ID { get { return this._strID; } set { this._strID = value; } }

		public string Name { get { return this._strName; } set { this._strName = value; } }

		public string ZipCode { get { return this._strZipCode; } set { this._strZipCode = value; } }

		public string Address { get { return this._strAddress; } set { this._strAddress = value; } }

		public string Phone { get { return this._strPhone; } set { this._strPhone = value; } }

		/// <summary>
		/// 開設者
		/// </summary>
		public string Owner { get { return this._strOwner; } set { this._strOwner = value; } }

		/// <summary>
		/// 担当医; the prescription prints it instead of Owner when set.
		/// </summary>
		public string Dentist { get { return this._strDentist; } set { this._strDentist = value; } }
	}
}
