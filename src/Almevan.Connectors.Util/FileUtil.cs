/*
 * Converts open/save entries between the Base-prefixed type and its counterpart, in both
 * directions. Each method copies the local file by its full name, then the library part, using the
 * document or folder conversions in LibraryUtil.
 */
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Util
{
	/// <summary>
	/// Provide file utility API.
	/// </summary>
	public class FileUtil
	{
		#region [Conversion API]
		/// <summary>
		/// Return an <see cref="OpenSaveEntry"/> from a <see cref="BaseOpenSaveEntry"/>.
		/// </summary>
		public static OpenSaveEntry ConvertBaseOpenSaveEntry(BaseOpenSaveEntry baseOpenSaveEntry)
		{
			// The result is created before the null check, so a null input gives back an empty
			// entry, never null.
			OpenSaveEntry openSaveEntry = new OpenSaveEntry();

			if (baseOpenSaveEntry != null)
			{
				// The local and library parts are copied independently, so an entry that carries
				// both keeps both.
				if (baseOpenSaveEntry.LocalFile != null)
				{
					openSaveEntry.SetLocalFile(baseOpenSaveEntry.LocalFile.FullName);
				}

				if (baseOpenSaveEntry.LibraryFile != null)
				{
					// A library document takes precedence: the folder is only used when no
					// document is set, and it is then paired with the library file's Name.
					if (baseOpenSaveEntry.LibraryFile.LibraryDocument != null)
					{
						openSaveEntry.SetLibraryFile(LibraryUtil.ConvertBaseLibraryDocument(baseOpenSaveEntry.LibraryFile.LibraryDocument));
					}
					else if (baseOpenSaveEntry.LibraryFile.LibraryFolder != null)
					{
						openSaveEntry.SetLibraryFile(LibraryUtil.ConvertBaseLibraryFolder(baseOpenSaveEntry.LibraryFile.LibraryFolder), baseOpenSaveEntry.LibraryFile.Name);
					}
				}
			}

			return openSaveEntry;
		}

		/// <summary>
		/// Return a <see cref="BaseOpenSaveEntry"/> from a <see cref="OpenSaveEntry"/>.
		/// </summary>
		public static BaseOpenSaveEntry ConvertOpenSaveEntry(OpenSaveEntry openSaveEntry)
		{
			BaseOpenSaveEntry baseOpenSaveEntry = new BaseOpenSaveEntry();

			if (openSaveEntry != null)
			{
				if (openSaveEntry.LocalFile != null)
				{
					baseOpenSaveEntry.SetLocalFile(openSaveEntry.LocalFile.FullName);
				}

				if (openSaveEntry.LibraryFile != null)
				{
					if (openSaveEntry.LibraryFile.LibraryDocument != null)
					{
						// Mirrors ConvertBaseOpenSaveEntry step for step, with the reverse
						// LibraryUtil conversions. A null input again yields an empty entry.
						baseOpenSaveEntry.SetLibraryFile(LibraryUtil.ConvertLibraryDocument(openSaveEntry.LibraryFile.LibraryDocument));
					}
					else if (openSaveEntry.LibraryFile.LibraryFolder != null)
					{
						baseOpenSaveEntry.SetLibraryFile(LibraryUtil.ConvertLibraryFolder(openSaveEntry.LibraryFile.LibraryFolder), openSaveEntry.LibraryFile.Name);
					}
				}
			}

			return baseOpenSaveEntry;
		}
		#endregion
	}
}
