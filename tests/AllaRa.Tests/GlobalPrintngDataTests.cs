/*
 * Builds two 16-byte records in a memory stream and reads them back through one shared
 * BinaryReader with two GlobalPrintngData constructors, checking each field and that each read
 * ends on a record boundary.
 */
using System.IO;
using Xunit;

namespace GarreRen.AllaRa.Tests
{
	public class GlobalPrintngDataTests
	{
		[Fact]
		public void ReadsOneSixteenByteRecordAndStaysAligned()
		{
			var ms = new MemoryStream();
			var bw = new BinaryWriter(ms);
			// first record: enabled, X=300, Y=40, W=120, H=18, Gap=2, size 9, fixed bold font
			bw.Write(unchecked((short)(0x8000 | 300)));
			bw.Write((short)40); bw.Write((short)120); bw.Write((short)18); bw.Write((short)2);
			bw.Write((byte)9); bw.Write((byte)(0x80 | 0x02));
			// The record adds up to 2*5 + 1 + 1 + 4 = 16 bytes.
			bw.Write(new byte[] { 1, 2, 3, 4 });
			// second record: disabled, X=7, italic
			bw.Write((short)7);
			bw.Write((short)0); bw.Write((short)0); bw.Write((short)0); bw.Write((short)0);
			bw.Write((byte)0); bw.Write((byte)0x04);
			bw.Write(new byte[4]);
			ms.Position = 0;
			var br = new BinaryReader(ms);

			var first = new GlobalPrintngData(br);
			// This is checked before the second read, so that read starts at the second record.
			Assert.Equal(16, ms.Position);
			var second = new GlobalPrintngData(br);

			Assert.True(first.Enable);
			Assert.Equal(300, first.X);
			Assert.Equal(40, first.Y);
			Assert.Equal(120, first.Width);
			Assert.Equal(18, first.Height);
			Assert.Equal(2, first.Gap);
			Assert.Equal(9, first.Size);
			Assert.True(first.Bold);
			Assert.False(first.Italic);
			Assert.NotEqual("", first.FontName);

			Assert.False(second.Enable);
			Assert.Equal(7, second.X);
			Assert.True(second.Italic);
			Assert.Equal("", second.FontName);
			// Both reads together consume exactly the 32 bytes written.
			Assert.Equal(ms.Length, ms.Position);
		}
	}
}
