/*
 * Encrypts text with AES under a password: PBKDF2 with SHA-256, a fixed salt and 1000 iterations
 * stretches the password into 48 bytes, the first 32 the key and the last 16 the IV, and the UTF-8
 * text's ciphertext comes back as Base64.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class StringCipher
{
	static readonly byte[] salt = Encoding.UTF8.GetBytes("StringCipher.salt");

	public static string Encrypt(string plainText, string password)
	{
		byte[] keyAndIv = Rfc2898DeriveBytes.Pbkdf2(password, salt, 1000, HashAlgorithmName.SHA256, 48);
		using (Aes aes = Aes.Create())
		{
			aes.Key = keyAndIv[..32];
			aes.IV = keyAndIv[32..];
			byte[] plain = Encoding.UTF8.GetBytes(plainText);
			using (ICryptoTransform encryptor = aes.CreateEncryptor())
			{
				return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
			}
		}
	}
}
