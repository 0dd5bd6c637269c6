/*
 * Encrypts UTF-8 text to Base64 with AES in ECB mode and PKCS7 padding, and Decrypt reverses it.
 * The one-argument overloads use a key string derived once from two static byte tables and then
 * cached. The two-argument overloads take any key string and pad or cut it to 32 bytes. Decryption
 * needs the same key string that was used to encrypt.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;


namespace TalbeDex
{
	public class AESEncryption
	{
		/// <summary>
		/// Key XORs inner with magic byte by byte, repeating magic every 20 bytes across the 28
		/// bytes of inner.
		/// </summary>
		static byte[] inner = new byte[28];

		static byte[] magic = new byte[20];

		private const int blockSize = 2000;
		private static string _Key;

		/// <summary>
		/// The key is derived on first read and cached. It XORs the tables, hashes the result with
		/// MD5 to 16 bytes, XORs each byte with the next one (the last byte is unchanged), then
		/// decodes the bytes as UTF-8.
		/// </summary>
		public static string Key
		{
			get
			{
				if (string.IsNullOrEmpty(_Key))
				{
					var key = new byte[inner.Length];
					for (int i = 0; i < inner.Length; i++)
						key[i] = (byte)(inner[i] ^ magic[i % magic.Length]);
					var md5 = new MD5CryptoServiceProvider();
					if (md5 != null)
						key = md5.ComputeHash(key);
					for (int i = 0; i < key.Length - 1; i++)
						key[i] = (byte)(key[i] ^ key[i + 1]);
					_Key = Encoding.UTF8.GetString(key);
				}
				return _Key;
			}
		}
		
		public static string Encrypt(string Data) {
			return Encrypt(Data, Key);
		}

		public static string Decrypt(string Data) {
			return Decrypt(Data, Key);
		}
		
		public static string Encrypt(string Data, string Key) {

			var ms = new MemoryStream();
			var aesProvider = new RijndaelManaged();
			byte[] inputBuffer = Encoding.UTF8.GetBytes(Data);

			byte[] encrypt = new byte[32];
			// Pads the key with spaces to 32 characters and keeps its first 32 UTF-8 bytes, so
			// "abc" gains 29 spaces and longer keys are cut.
			Array.Copy(Encoding.UTF8.GetBytes(Key.PadRight(encrypt.Length)), encrypt, encrypt.Length);

			//设置为ECB模式
			aesProvider.Mode = CipherMode.ECB;

			//设置Padding模式,
			aesProvider.Padding = PaddingMode.PKCS7;

			//填充加密key值
			aesProvider.KeySize = 128;

			// Assigning a 32-byte key sets the key size to 256 bits, replacing the 128 set above.
			aesProvider.Key = encrypt;

			CryptoStream cryptoStream = new CryptoStream(ms, aesProvider.CreateEncryptor(), CryptoStreamMode.Write);
			try {
				cryptoStream.Write(inputBuffer, 0, inputBuffer.Length);

				// Writes the final padded block, which ms would otherwise lack. For example, 20
				// input bytes give 32 cipher bytes and 44 Base64 characters.
				cryptoStream.FlushFinalBlock();

				return Convert.ToBase64String(ms.ToArray());
			}
			finally {
				cryptoStream.Close();
				ms.Close();
				aesProvider.Clear();
			}
		}
		
		public static string Decrypt(string Data, string Key) {

			// Invalid Base64 throws here, before any stream exists, and the exception is not
			// caught.
			byte[] decryptData = Convert.FromBase64String(Data);
			
			byte[] encrypt = new byte[32];
			Array.Copy(Encoding.UTF8.GetBytes(Key.PadRight(encrypt.Length)), encrypt, encrypt.Length);
			
			var ms = new MemoryStream(decryptData);
			var aesProvider = new RijndaelManaged();
			
			aesProvider.Mode = CipherMode.ECB;
			aesProvider.Padding = PaddingMode.PKCS7;
			aesProvider.KeySize = 128;
			aesProvider.Key = encrypt;
			
			
			CryptoStream cryptoStream = new CryptoStream(ms,aesProvider.CreateDecryptor(),CryptoStreamMode.Read);
			
			try{
				// Removing the padding means the plaintext is never longer than the ciphertext, so
				// this buffer is large enough. The loop reads until Read returns 0.
				byte[] buffer = new byte[decryptData.Length + 32];
				int dataLength = 0, onceLength;
				while ((onceLength = cryptoStream.Read(buffer,dataLength,buffer.Length - dataLength)) > 0)
					dataLength += onceLength;
				byte[] _Data = new byte[dataLength];
				System.Array.Copy(buffer,0,_Data,0,dataLength);
				
				return Encoding.UTF8.GetString(_Data);
			}
			finally{
				cryptoStream.Close();
				ms.Close();
				aesProvider.Clear();
			}
		}
	}
}
