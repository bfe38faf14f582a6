/*
 * Encrypts and decrypts text with AES through one shared instance made on first use, whose key and
 * IV are hashes of fixed strings, so bytes written here read back only through this class.
 */
using System.Security.Cryptography;
using System.Text;

// 로컬 저장 데이터 AES 암호화
public class AesEncrypt
{
	static AesEncrypt _instance;
	public static AesEncrypt Instance
	{
		get
		{
			if (_instance == null)
				_instance = new AesEncrypt();
			return _instance;
		}
	}

	private byte[] key;
	private byte[] iv;

	private AesEncrypt()
	{
		// SHA-256 yields 32 bytes, an AES-256 key; MD5 yields 16, the AES block size an IV needs.
		key = SHA256.HashData(Encoding.UTF8.GetBytes("SwordReinforce.PrefData.Key"));
		iv = MD5.HashData(Encoding.UTF8.GetBytes("SwordReinforce.PrefData.IV"));
	}

	public byte[] EncryptStringToBytes_Aes(string plainText)
	{
		// Null is encrypted as empty text, which still gives one padded block.
		byte[] data = Encoding.UTF8.GetBytes(plainText ?? string.Empty);
		using (Aes aes = Aes.Create())
		using (ICryptoTransform enc = aes.CreateEncryptor(key, iv))
		{
			return enc.TransformFinalBlock(data, 0, data.Length);
		}
	}

	public string DecryptStringFromBytes_Aes(byte[] cipherText)
	{
		using (Aes aes = Aes.Create())
		using (ICryptoTransform dec = aes.CreateDecryptor(key, iv))
		{
			return Encoding.UTF8.GetString(dec.TransformFinalBlock(cipherText, 0, cipherText.Length));
		}
	}
}
