/*
 * Produces hash strings: MD5 of a stream or of ASCII text as uppercase hex, MD5 of UTF-16 text in
 * dashed form, and SHA-1 of a password as lowercase hex.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;
namespace netbank
{
	/// <summary>
	/// Encrypt 的摘要说明。
	/// </summary>
	public class Encrypt
	{
		public static string GetMD5(System.IO.Stream stream)
		{
			//实例化MD5
			System.Security.Cryptography.MD5  MD5=new System.Security.Cryptography.MD5CryptoServiceProvider();
			//哈希函数返回指定的流。
			byte[] a=MD5.ComputeHash(stream);
			System.Text.StringBuilder b=new System.Text.StringBuilder();
			b.Length=a.Length*2;
			//将数据组转变成字符串
			const string s="0123456789ABCDEF";
			for(int i=0;i<a.Length;i++)
			{
				// High nibble first: byte 0x3C gives '3' then 'C', so a 16-byte digest yields 32
				// characters.
				b[i*2]=s[a[i]>>4];
				b[i*2+1]=s[a[i]&0xF];
			}
			return b.ToString();
		}

		public static string GetMD5(string s)
		{
			//把此字符串转改为字节流写到内存中
			byte[] b=System.Text.Encoding.ASCII.GetBytes(s);
			// ASCII encoding replaces each non-ASCII character with '?' before hashing.
			System.IO.MemoryStream m=new System.IO.MemoryStream(b);
			return GetMD5(m);
		}

		public static string Encrypted(string cleanString)
		{
			byte[] clearBytes=new System.Text.UnicodeEncoding().GetBytes(cleanString);
			byte[] hashedBytes=((System.Security.Cryptography.HashAlgorithm)System.Security.Cryptography.CryptoConfig.CreateFromName("MD5")).ComputeHash(clearBytes);
			// BitConverter gives uppercase pairs joined by dashes, 47 characters for 16 bytes.
			return BitConverter.ToString(hashedBytes);
		}
		public static string EncryptedPassword(string psw)
		{
			SHA1 SHAEncp=new SHA1Managed();
			byte[] pswBytes=new byte[psw.Length];
			char[] tmpChr=psw.ToCharArray();
			for(   int i=0;i<pswBytes.Length ;i++)
			{
				// Convert.ToByte throws OverflowException for characters above 255.
				pswBytes[i]=Convert.ToByte(tmpChr[i]);
			}
			byte[] data = SHAEncp.ComputeHash(pswBytes);
			return BitConverter.ToString(data).Replace("-","").ToLower();
		}
	}
}
