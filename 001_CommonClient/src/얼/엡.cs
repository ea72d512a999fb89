namespace 얼
{
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;

	internal static class 엡
	{
		/// <summary>
		/// 설정 값을 AES로 암호화하고 복호화합니다. 키는 주어진 문자열의 SHA-256이며, 임의의 IV를 암호문 앞에 두고 Base64로 씁니다.
		/// </summary>
		internal static class 얢
		{
			internal static string 얼(string key, string plain)
			{
				using(Aes aes = Aes.Create())
				{
					aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
					byte[] cipher = aes.EncryptCbc(Encoding.UTF8.GetBytes(plain), aes.IV);
					byte[] result = new byte[aes.IV.Length + cipher.Length];
					aes.IV.CopyTo(result, 0);
					cipher.CopyTo(result, aes.IV.Length);
					return Convert.ToBase64String(result);
				}
			}

			internal static string abh(string key, string cipher)
			{
				byte[] data = Convert.FromBase64String(cipher);
				using(Aes aes = Aes.Create())
				{
					aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
					byte[] iv = data.AsSpan(0, aes.BlockSize / 8).ToArray();
					return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(iv.Length), iv));
				}
			}
		}
	}
}
