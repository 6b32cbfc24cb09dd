/*
 * Packs a set of named in-memory files into a single zip archive and returns the archive bytes.
 * Everything stays in memory: one entry is created per ZipFileInfo, its content is written, and
 * the finished stream is copied out.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using System.Collections.Generic;
using Almevan.Shared.Entity;

namespace Almevan.Shared.Adapters
{
    [ExcludeFromCodeCoverage]
    public class ZipArchiveAdapter : IZipArchiveAdapter
    {
        public async Task<byte[]> WriteFilesToByteArray(IEnumerable<ZipFileInfo> files)
        {
            //Create memory stream
            using (var compressedFileStream = new MemoryStream())
            {
                //Create Zip
                using (var zipArchive = new ZipArchive(compressedFileStream, ZipArchiveMode.Create, true))
                {
                    //Write files
                    foreach (var file in files)
                    {
                        //Create entry
                        var entry = zipArchive.CreateEntry(file.FileName);
                        //Write to stream
                        using (var entryStream = entry.Open())
                        {
                            await entryStream.WriteAsync(file.Content, 0, file.Content.Length);
                        }
                    }                    
                }

                //Return memory stream as byte array
                return compressedFileStream.ToArray();
            }
        }
    }
}
