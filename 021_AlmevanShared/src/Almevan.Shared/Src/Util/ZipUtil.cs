using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace Almevan.Shared.Util
{
	public class ZipUtil
	{
		public static List<FileInfo> Unzip(string pathSource, string pathFolderDestination)
		{
			List<FileInfo> extractedFileInformations = new List<FileInfo>();

			if (!string.IsNullOrEmpty(pathSource) &&
				!string.IsNullOrEmpty(pathFolderDestination) &&
				File.Exists(pathSource))
			{
				ZipArchive archive = ZipFile.OpenRead(pathSource);
				if (archive != null)
				{
					if (!Directory.Exists(pathFolderDestination))
						Directory.CreateDirectory(pathFolderDestination);

					foreach (ZipArchiveEntry entry in archive.Entries)
					{
						string path = Path.Combine(pathFolderDestination, entry.Name);
						entry.ExtractToFile(path, true);

						extractedFileInformations.Add(new FileInfo(path));
					}
				}
			}

			return extractedFileInformations;
		}
	}
}
