using System;
using System.Security.Cryptography;

namespace Almevan.Shared
{
    /// <summary>
    /// AES Encryption service: the key size and the key are given by the subclasses.
    /// </summary>
    abstract class AESEncryptionBase : SymmetricEncryption
    {
        const int IV_SIZE_IN_BYTE = 16;

        /// <summary>
        /// Key size in Bit.
        /// </summary>
        protected abstract int KeySize { get; }

        /// <summary>
        /// Key used to encrypt the data
        /// </summary>
        protected abstract byte[] GetEncryptionKeyBytes();

        /// <summary>
        /// Generates a new initialization vector.
        /// </summary>
        /// <returns>Base64 encoded initialization vector.</returns>
        public override string GenerateIV()
        {
            byte[] iv = new byte[IV_SIZE_IN_BYTE];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(iv);
            }
            return Convert.ToBase64String(iv);
        }

        /// <summary>
        /// Create the AES algorithm with the key of the subclass.
        /// </summary>
        protected override SymmetricAlgorithm CreateAlgorithm(byte[] iv)
        {
            Aes algorithm = Aes.Create();
            algorithm.KeySize = KeySize;
            algorithm.Key = GetEncryptionKeyBytes();
            algorithm.IV = iv;
            algorithm.Mode = CipherMode.CBC;
            algorithm.Padding = PaddingMode.PKCS7;
            return algorithm;
        }
    }
}
