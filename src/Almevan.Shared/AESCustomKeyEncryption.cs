using System;

namespace Almevan.Shared
{
    /// <summary>
    /// AES 256 bits key Encryption service. (Key is defined from the custom key)
    /// </summary>
    sealed class AESCustomKeyEncryption : AESEncryptionBase
    {
        const int KEY_SIZE_IN_BIT = 256;
        const int KEY_SIZE_IN_BYTE = 32;

        /// <summary>
        /// The custom key used to manage encryption/decryption.
        /// </summary>
        public string CustomKey { get; set; }

        /// <summary>
        /// Key size in Bit.
        /// </summary>
        protected override int KeySize { get { return KEY_SIZE_IN_BIT; } }


        /// <summary>
        /// Key used to encrypt the data
        /// </summary>
        protected override byte[] GetEncryptionKeyBytes()
        {
            var toReturn = System.Text.Encoding.UTF8.GetBytes(CustomKey);

            var baseKey = new byte[KEY_SIZE_IN_BYTE];
            int length = toReturn.Length;
            if (length > baseKey.Length)
                length = baseKey.Length;
            Array.Copy(toReturn, baseKey, length);
            return baseKey;
        }
    }
}
