/*
 * Declares an asynchronous write of a byte array to a file path that yields a string.
 */
using System.Threading.Tasks;

namespace Almevan.Shared.Adapters
{
    public interface IStreamAdapter
    {
        Task<string> WriteToFile(byte[] content, string filePath);
    }
}
