/*
 * Holds one result of a check: a severity level, a message and a flag for the user choosing to
 * ignore it. ToString returns the message so the object can be shown directly in a list.
 */
namespace GarreRen.AllaRa
{
	/// <summary>
	///     請求点検のエラー内容を格納するクラス
	/// </summary>
	public class CheckError
	{
		public enum Level
		{
			/// <summary>
			/// None is the first member, which makes it the enum's default value.
			/// </summary>
			None,
			Warning,
			Fatal,
			Info
		}

		/// <summary>
		///     エラーのレベル
		/// </summary>
		private Level _level = Level.None;

		public Level ErrorLevel
		{
			get
			{
				return this._level;
			}
			set
			{
				this._level = value;
			}
		}

		/// <summary>
		///     ユーザーによる無視
		/// </summary>
		public bool Ignore = false;

		/// <summary>
		///     エラーメッセージ
		/// </summary>
		public string Message = "";

		public CheckError(Level level, string strMessage)
		{
			this._level = level;
			Message = strMessage;
		}

		public override string ToString()
		{
			return this.Message;
		}
	}
}
