using System;
using System.Security.Cryptography;
using System.Text;

public class md5functions
{
	/// <summary>Lower-case hex MD5 of the text's UTF-8 bytes, as the score server computes it.</summary>
	public static string Md5Sum(string strToEncrypt)
	{
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt)));
	}
}
