/*
 * Encrypts and decrypts strings with a caller-held IV that GenerateIV produces.
 */
namespace Almevan.Shared
{
    public interface IEncryptionService
    {
        string GenerateIV();
        string EncryptData(string textData, string iv);
        string DecryptData(string encryptedText, string iv);
    }
}
