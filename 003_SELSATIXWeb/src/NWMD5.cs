/*
 * Hashes the UTF-8 bytes of the source followed by the key with MD5 and returns the digest as
 * lowercase hex.
 */
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using SELSATIX;

namespace SELSATIX.Web {
/// <summary>
/// MD5校验码类
/// </summary>
public class NWMD5 
{
    //实现加密字符串生成校验码
	public static string EnMD5(string source, string key)
	{
		//把字符串转换为字节类型
		var content = Encoding.UTF8.GetBytes(source + key);
		MD5 md5 = MD5.Create();

		//获取转换后的字节序列（数字列表）
		var md5ToBytes = md5.ComputeHash(content);
		
		var sb = new StringBuilder(40);

		//把字节变换为字符串类型
		for (int i = 0; i < md5ToBytes.Length; i++)
		{
			// "x2" keeps leading zeros, so the 16 hash bytes always give 32 characters.
			sb.Append(md5ToBytes[i].ToString("x2"));
		}

		return sb.ToString();
	}
}

}
