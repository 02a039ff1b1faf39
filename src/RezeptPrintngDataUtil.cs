/*
 * Reads and writes fixed-size printing records, located by treatment code, in the file of the
 * revision generation that applies at Global.Now. GetData and SetData both go through GetOffset,
 * so they address the same 16 bytes for a given code.
 */
using System;
using System.IO;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// レセプト印字データ (GenerationFolder.GetRezeptPrintngData) の診療行為ごとのレコード。
	/// 6000 バイト目から 16 バイトずつ、コード番号 1 から並ぶ (PrintRezeptBase.LoadTreatmentData と同じ配置)。
	/// </summary>
	public static class RezeptPrintngDataUtil
	{
		private const int _Base = 6000;
		private const int _RecordSize = 16;

		/// <summary>
		/// Code 1 sits at byte 6000 and code 3 at 6000 + 2 * 16 = 6032. The long cast keeps the
		/// multiplication from overflowing int when codes are large.
		/// </summary>
		private static long GetOffset(int iCodeNumber)
		{
			return _Base + (long)(iCodeNumber - 1) * _RecordSize;
		}

		/// <summary>
		/// コード番号の印字データ。ファイルやレコードがなければ空データ (Enable = false)。
		/// </summary>
		public static PrintRezept.RezeptTreatmentPrintngData GetData(int iCodeNumber)
		{
			string strFileName = GenerationFolder.GetRezeptPrintngData(Global.Now);
			if (iCodeNumber > 0 && File.Exists(strFileName))
			{
				using (FileStream fs = new FileStream(strFileName, FileMode.Open, FileAccess.Read))
				{
					// The whole record must fit in the file. A 6020-byte file has no room for code
					// 2, because 6016 + 16 = 6032, so GetData returns an empty record.
					if (fs.Length >= GetOffset(iCodeNumber) + _RecordSize)
					{
						fs.Seek(GetOffset(iCodeNumber), SeekOrigin.Begin);
						return new PrintRezept.RezeptTreatmentPrintngData(new BinaryReader(fs));
					}
				}
			}
			return new PrintRezept.RezeptTreatmentPrintngData();
		}

		/// <summary>
		/// コード番号の印字データを書き込む。ファイルが短ければ 0 で延長される。
		/// </summary>
		public static void SetData(int iCodeNumber, PrintRezept.RezeptTreatmentPrintngData rtpd)
		{
			if (iCodeNumber <= 0) throw new ArgumentOutOfRangeException("iCodeNumber");
			string strFileName = GenerationFolder.GetRezeptPrintngData(Global.Now);
			using (FileStream fs = new FileStream(strFileName, FileMode.OpenOrCreate, FileAccess.Write))
			{
				fs.Seek(GetOffset(iCodeNumber), SeekOrigin.Begin);
				BinaryWriter bw = new BinaryWriter(fs);
				// 先頭ワードの符号ビットが有効フラグ、下位 15 ビットが X
				bw.Write(unchecked((short)((rtpd.Enable ? 0x8000 : 0) | (rtpd.X & 0x7FFF))));
				bw.Write((short)rtpd.Y);
				bw.Write((byte)rtpd.Location);
				bw.Write((byte)rtpd.Format);
				bw.Write((byte)rtpd.Option);
				bw.Write((byte)rtpd.Size);
				// Two shorts, four bytes and eight zero bytes make exactly _RecordSize (2 + 2 + 4
				// + 8 = 16), so the next code's record is left untouched.
				bw.Write(new byte[8]);
				bw.Flush();
			}
		}
	}
}
