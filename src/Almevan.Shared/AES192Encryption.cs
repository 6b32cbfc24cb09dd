namespace Almevan.Shared
{
    /// <summary>
    /// AES 192 bits key Encryption service. (keys are fixed bits arrays)
    /// </summary>
    sealed class AES192Encryption : AESEncryptionBase
    {
        const int KEY_SIZE_IN_BIT = 192;
        const int KEY_SIZE_IN_BYTE = 24;

        /// <summary>
        /// Key size in Bit.
        /// </summary>
        protected override int KeySize { get { return KEY_SIZE_IN_BIT; } }

        /// <summary>
        /// Key used to encrypt the data
        /// </summary>
        protected override byte[] GetEncryptionKeyBytes()
        {
            return System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_24_BYTES");
        }
    }
}
