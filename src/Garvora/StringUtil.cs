/*
 * Decodes a Base64 string into bytes and reads them as UTF-8 text.
 */
using System;
using System.Text;

namespace Garvora
{
    /// <summary>
    /// 字符串工具
    /// </summary>
    public static class StringUtil
    {
        /// <summary>
        /// Base64转为UTF8字符串
        /// </summary>
        public static string Base64ToCommonString(string base64)
        {
            // Null or invalid Base64 input throws from Convert.FromBase64String.
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
