/*
 * Extracts a zip archive into a destination folder and returns a FileInfo for each file written.
 * It returns an empty list if either path is empty or the source file is missing. Entries with an
 * empty Name are skipped. Entries whose path resolves outside the folder are also skipped.
 * Existing files are overwritten.
 */
using System;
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
				using (ZipArchive archive = ZipFile.OpenRead(pathSource))
				if (archive != null)
				{
					if (!Directory.Exists(pathFolderDestination))
						Directory.CreateDirectory(pathFolderDestination);

					// The trailing separator stops a sibling folder from passing the prefix check,
					// so "C:\out2\x" does not match the root "C:\out\".
					string root = Path.GetFullPath(pathFolderDestination).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
					foreach (ZipArchiveEntry entry in archive.Entries)
					{
						if (string.IsNullOrEmpty(entry.Name))
							continue;

						// An entry path such as "../x" resolves outside the root, so the check
						// below skips it.
						string path = Path.GetFullPath(Path.Combine(pathFolderDestination, entry.FullName));
						if (!path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
							continue;

						Directory.CreateDirectory(Path.GetDirectoryName(path));
						entry.ExtractToFile(path, true);

						extractedFileInformations.Add(new FileInfo(path));
					}
				}
			}

			return extractedFileInformations;
		}
	}
}
