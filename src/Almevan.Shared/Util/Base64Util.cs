/*
 * Converts strings to and from Base64 over their UTF-8 bytes, and null passes through unchanged in
 * both directions.
 */
using System;
using System.Text;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Base64 encoding of UTF-8 strings.
    /// </summary>
    public static class Base64Util
    {
        #region Public methods

        public static string EncodeToBase64(this string value)
        {
            return value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
        }

        public static string DecodeFromBase64(this string base64)
        {
            // Input that is not valid Base64 makes Convert.FromBase64String throw a
            // FormatException.
            return base64 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }

        #endregion
    }
}
