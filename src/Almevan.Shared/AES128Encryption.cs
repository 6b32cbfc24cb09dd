namespace Almevan.Shared
{
    /// <summary>
    /// AES 128 bits key Encryption service. (keys are fixed bits arrays)
    /// </summary>
    sealed class AES128Encryption : AESEncryptionBase
    {
        const int KEY_SIZE_IN_BIT = 128;
        const int KEY_SIZE_IN_BYTE = 16;

        /// <summary>
        /// Key size in Bit.
        /// </summary>
        protected override int KeySize { get { return KEY_SIZE_IN_BIT; } }

        /// <summary>
        /// Key used to encrypt the data
        /// </summary>
        protected override byte[] GetEncryptionKeyBytes()
        {
            return System.Text.Encoding.ASCII.GetBytes("KEY_PLACEHOLDER1");
        }
    }
}
