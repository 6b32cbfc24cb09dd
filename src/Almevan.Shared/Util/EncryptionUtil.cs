using System;
using System.IO;
using System.Security.Cryptography;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Encryption of strings and files (the licence file, saved secrets) with the AES 256 encryption service:
    /// the result holds the initialization vector and the encrypted data, both in Base64.
    /// </summary>
    public static class EncryptionUtil
    {
        #region Constants

        private const char SEPARATOR = ':';

        #endregion

        #region Fields

        private static readonly IEncryptionService _encryptionService = new AES256Encryption();

        #endregion

        #region Public methods

        /// <summary>
        /// Encrypts a string.
        /// </summary>
        public static string Encrypt(string toEncrypt)
        {
            if (toEncrypt == null)
            {
                return null;
            }
            string iv = _encryptionService.GenerateIV();
            return iv + SEPARATOR + _encryptionService.EncryptData(toEncrypt, iv);
        }

        /// <summary>
        /// Decrypts a string made by <see cref="Encrypt"/>; null when it is not such a string.
        /// </summary>
        public static string Decrypt(string toDecrypt)
        {
            if (string.IsNullOrEmpty(toDecrypt))
            {
                return null;
            }
            int index = toDecrypt.IndexOf(SEPARATOR);
            if (index <= 0)
            {
                return null;
            }
            try
            {
                return _encryptionService.DecryptData(toDecrypt.Substring(index + 1).Trim(), toDecrypt.Substring(0, index));
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Encrypts a string with the AES 256 encryption service keyed by the given key.
        /// </summary>
        public static string Encrypt(string toEncrypt, string key)
        {
            if (toEncrypt == null)
            {
                return null;
            }
            IEncryptionService encryptionService = new AESCustomKeyEncryption { CustomKey = key };
            string iv = encryptionService.GenerateIV();
            return iv + SEPARATOR + encryptionService.EncryptData(toEncrypt, iv);
        }

        /// <summary>
        /// Decrypts a string made by <see cref="Encrypt(string, string)"/> with the same key; null when it is not such a string.
        /// </summary>
        public static string Decrypt(string toDecrypt, string key)
        {
            if (string.IsNullOrEmpty(toDecrypt))
            {
                return null;
            }
            int index = toDecrypt.IndexOf(SEPARATOR);
            if (index <= 0)
            {
                return null;
            }
            try
            {
                return new AESCustomKeyEncryption { CustomKey = key }.DecryptData(toDecrypt.Substring(index + 1).Trim(), toDecrypt.Substring(0, index));
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts the content of a file; null when the file does not exist or cannot be decrypted.
        /// </summary>
        public static string DecryptFile(string pathSource)
        {
            if (string.IsNullOrEmpty(pathSource) || !File.Exists(pathSource))
            {
                return null;
            }
            return Decrypt(File.ReadAllText(pathSource));
        }

        #endregion
    }
}
