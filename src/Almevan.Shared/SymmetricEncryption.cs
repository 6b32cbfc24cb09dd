using System;
using System.Text;
using System.Security.Cryptography;

namespace Almevan.Shared
{
    // Abstract class to factor out the code shared by the symmetric algorithms
    abstract class SymmetricEncryption : IEncryptionService
    {
        /// <summary>
        /// Generates a new initialization vector.
        /// </summary>
        /// <returns>Base64 encoded initialization vector.</returns>
        public abstract string GenerateIV();

        /// <summary>
        /// Create the encryption/decryption algorithm.
        /// </summary>
        /// <param name="iv">The initialization vector to used along with the encrypted data.</param>
        /// <returns>The algorithm used to encrypt or decrypt the data.</returns>
        protected abstract SymmetricAlgorithm CreateAlgorithm(byte[] iv);

        public string EncryptData(string textData, string iv)
        {
            // convert string to stream of bytes
            byte[] dataBytes = Encoding.UTF8.GetBytes(textData);
            byte[] ivBytes = Convert.FromBase64String(iv);

            SymmetricAlgorithm serviceProvider = CreateAlgorithm(ivBytes);
            ICryptoTransform transform = serviceProvider.CreateEncryptor();

            // encrypt raw data
            byte[] encryptedBytes = transform.TransformFinalBlock(dataBytes, 0, dataBytes.Length);

            // convert encrypted raw data to string
            return Convert.ToBase64String(encryptedBytes);
        }

        public string DecryptData(string encryptedText, string iv)
        {
            // convert string to stream of bytes
            byte[] encryptedBytes = Convert.FromBase64String(encryptedText);
            byte[] ivBytes = Convert.FromBase64String(iv);

            SymmetricAlgorithm serviceProvider = CreateAlgorithm(ivBytes);
            ICryptoTransform transform = serviceProvider.CreateDecryptor();

            // decrypt raw data
            byte[] plainBytes = transform.TransformFinalBlock(encryptedBytes, 0, encryptedBytes.Length);

            // convert decrypted raw data to string
            return Encoding.UTF8.GetString(plainBytes);
        }
    }
}
