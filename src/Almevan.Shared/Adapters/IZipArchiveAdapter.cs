/*
 * Declares asynchronously turning a sequence of ZipFileInfo entries into one byte array.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Almevan.Shared.Entity;

namespace Almevan.Shared.Adapters
{
    public interface IZipArchiveAdapter
    {
        Task<byte[]> WriteFilesToByteArray(IEnumerable<ZipFileInfo> files);
    }
}
