using System.Security.Cryptography;
using System.Text;

public class DFSecurity
{
	static public string MD5Hash(string text)
	{
		byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
		StringBuilder sb = new StringBuilder();
		foreach(byte b in hash)
		{
			sb.Append(b.ToString("x2"));
		}
		return sb.ToString();
	}
}
