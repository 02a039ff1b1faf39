/*
 * Encrypts and decrypts strings with DES, using one key string for both key and IV. Text is UTF-8
 * encoded and the ciphertext travels as Base64, so both directions must be given the same key
 * string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GarreRen.AllaRa
{
	/// <summary>
	/// 文字列を暗号化・復号化するクラスです。
	/// </summary>
	public class EncryptUtil{
		//暗号化する： 文字列
		public static string EncryptString(string str,string strKey)
		{
			byte[] bytesBuff = Encoding.UTF8.GetBytes(str);
			DESCryptoServiceProvider des=new DESCryptoServiceProvider();
			byte[] bytesIVKey= Encoding.UTF8.GetBytes(strKey);
			// The same key bytes are fitted to the key size and to the IV size, which are both
			// eight bytes for DES.
			des.Key = ResizeBytesArray(bytesIVKey,des.Key.Length);
			des.IV  = ResizeBytesArray(bytesIVKey,des.IV.Length);
			MemoryStream ms = new MemoryStream();
			ICryptoTransform encrypt = des.CreateEncryptor();
			CryptoStream cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write);
			cs.Write(bytesBuff,0,bytesBuff.Length);
			cs.FlushFinalBlock();
			byte[] encryptBytes=ms.ToArray();
			cs.Close();
			ms.Close();
			return Convert.ToBase64String(encryptBytes);
		}
		//復号化する： 文字列
		public static string DecryptString(string str,string strKey)
		{
			try{
			DESCryptoServiceProvider des=new DESCryptoServiceProvider();
			byte[] bytesIVKey= Encoding.UTF8.GetBytes(strKey);
			des.Key = ResizeBytesArray(bytesIVKey,des.Key.Length);
			des.IV  = ResizeBytesArray(bytesIVKey,des.IV.Length);
			byte[] bytesBuff=Convert.FromBase64String(str);
			MemoryStream ms = new MemoryStream(bytesBuff);
			ICryptoTransform decrypt = des.CreateDecryptor();
			CryptoStream cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Read);
			StreamReader sr=new StreamReader(cs,Encoding.UTF8);
			string decryptString=sr.ReadToEnd();
			sr.Close();
			cs.Close();
			ms.Close();
			return decryptString;
			}catch{
			}
			// Any failure, such as invalid Base64 or bad padding, returns an empty string instead
			// of throwing.
			return "";
		}
		private static byte[] ResizeBytesArray(byte[] bytes, int newSize)
		{
			byte[] newBytes = new byte[newSize];
			// Shorter input is zero-padded, so a 3-byte key gives its 3 bytes followed by 5 zeros.
			if( bytes.Length <= newSize ){
				for(int i = 0; i < bytes.Length; i++ ){
					newBytes[i] = bytes[i];
				}
			}else{
				int total=0;
				for(int i = 0; i < bytes.Length; i++ ){
					// Longer input is folded with XOR, so for a 10-byte key into 8 bytes, bytes 8
					// and 9 are XORed into positions 0 and 1.
					newBytes[total++] ^= bytes[i];
					if(total>=newBytes.Length){
						total=0;
					}
				}
			}
			return newBytes;
		}
	}
}
