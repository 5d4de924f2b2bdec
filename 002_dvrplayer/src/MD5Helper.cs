/*
 * Hashes a byte buffer with MD5 and returns the digest as lowercase hex, or logs and returns null
 * if hashing throws.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

 
public class MD5Helper
{
	public static String CalculateMD5(byte[] buffer)
	{
		try
		{
			MD5 md5 = MD5.Create();
			byte[] retVal = md5.ComputeHash(buffer); 
			
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < retVal.Length; i++)
			{
				// "x2" gives two lowercase hex digits per byte, padding e.g. 10 to "0a".
				sb.Append(retVal[i].ToString("x2")); 
			}
			return sb.ToString();
		}
		catch (Exception)
		{
			Log.Error("CalculateMD5 Failed");
		}		
		return null;
	}
}
