/*
 * Encrypts and decrypts byte arrays with DES in the provider's default CBC mode and PKCS7 padding.
 * Both directions derive the key with ConvertKey at offset 7 and the IV at offset 11. Data
 * therefore only round-trips when both sides use the same stored strings and offsets.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Text.RegularExpressions;

    public static class LuaScriptCrypto
    {
#region DES



//默认密钥
private static byte[] keyCode = System.Text.Encoding.UTF8.GetBytes("KEYPLCHD");
private static byte[] IVCode = System.Text.Encoding.UTF8.GetBytes("IVPLCHDR");
    

 public static byte[] Encrypt(byte[] data)
        {
            using (var des = new DESCryptoServiceProvider())
            {

            // DES needs an 8-byte key and IV, so each converted string must encode to exactly 8
            // UTF-8 bytes; otherwise setting Key or IV throws.
            string skeyCode = ConvertKey(System.Text.Encoding.UTF8.GetString(keyCode), 7);
 
            des.Key = System.Text.Encoding.UTF8.GetBytes(skeyCode);
            string sIVCode = ConvertKey(System.Text.Encoding.UTF8.GetString(IVCode), 11);
            des.IV = System.Text.Encoding.UTF8.GetBytes(sIVCode);

            des.Padding = PaddingMode.PKCS7;

            MemoryStream ms = new MemoryStream();
            using (var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                cs.FlushFinalBlock();
                cs.Close();
            }
            // Closing the CryptoStream also closes ms, but MemoryStream.ToArray still works on a
            // closed stream.
            var resu= ms.ToArray();
            ms.Close();
            return resu;
            }
        }


        public static byte[] Decrypt(byte[] data)
        {
            using (var des = new DESCryptoServiceProvider())
            {
            
            string skeyCode = ConvertKey(System.Text.Encoding.UTF8.GetString(keyCode), 7);

            des.Key = System.Text.Encoding.UTF8.GetBytes(skeyCode);
            string sIVCode = ConvertKey(System.Text.Encoding.UTF8.GetString(IVCode), 11);
            des.IV = System.Text.Encoding.UTF8.GetBytes(sIVCode);

            des.Padding = PaddingMode.PKCS7;

            MemoryStream ms = new MemoryStream();
            using (var cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                // Throws a CryptographicException when data is not a valid padded ciphertext for
                // this key, for example because of a wrong length or bad padding.
                cs.FlushFinalBlock();
                cs.Close();
            }
            var resu = ms.ToArray();
            ms.Close();
            return resu;
            }
        }

        /// <summary>
        /// 大小写字母替换(不能越界)
        /// </summary>
        /// <param name="str">要解码或编码的字符串</param>
        /// <param name="offset">偏移量（7或11）</param>
        /// <returns></returns>
        public static string ConvertKey(string str, int offset)
        {
            // Flips the case of each character and shifts its code by offset. Uppercase A-Z become
            // lowercase plus offset, and every other character is uppercased plus offset. With
            // offset 7, 'A' becomes 'h' and 'b' becomes 'I'. 'Z' with offset 7 becomes char 129,
            // outside ASCII, so UTF-8 spends two bytes on it.
            var builder = new StringBuilder();
            char[] ch = str.ToCharArray();
            Regex reg = new Regex("[A-Z]");
            Func<char, char> convert = ch1 => (char)(ch1 + offset);
            foreach (var c in ch)
            {
                if (reg.IsMatch(c.ToString()))
                    builder.Append(convert(c.ToString().ToLower()[0]));
                else
                    builder.Append(convert(c.ToString().ToUpper()[0]));
            }
            return builder.ToString();
        }

#endregion

}
