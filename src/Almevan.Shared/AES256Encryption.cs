namespace Almevan.Shared
{
    /// <summary>
    /// AES 256 bits key Encryption service. (keys are fixed bits arrays)
    /// </summary>
    sealed class AES256Encryption : AESEncryptionBase
    {
        const int KEY_SIZE_IN_BIT = 256;
        const int KEY_SIZE_IN_BYTE = 32;

        /// <summary>
        /// Key size in Bit.
        /// </summary>
        protected override int KeySize { get { return KEY_SIZE_IN_BIT; } }

        /// <summary>
        /// Key used to encrypt the data
        /// </summary>
        protected override byte[] GetEncryptionKeyBytes()
        {
            return System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_PADDING");
        }
    }
}
