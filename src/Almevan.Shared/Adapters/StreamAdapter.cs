using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading.Tasks;

namespace Almevan.Shared.Adapters
{
    [ExcludeFromCodeCoverage] // Cannot unit test due to the inability to use moq, or extend the fileStream class
    public class StreamAdapter : IStreamAdapter
    {
        public async Task<string> WriteToFile(byte[] content, string filePath)
        {
            using (var outputFileStream = new FileStream(filePath, FileMode.Create))
            {
                await outputFileStream.WriteAsync(content, 0, content.Length);
                return outputFileStream.Name;
            }
        }
    }
}
