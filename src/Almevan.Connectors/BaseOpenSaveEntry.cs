/*
 * Describes a file to open or save: a local file, an optional library file and an encoding.
 * IsEmpty is set to true by the parameterless constructor and carried over by the copy
 * constructor; every other constructor leaves it false. The string constructor wraps the path in a
 * FileInfo, and the Set methods later replace either file without changing IsEmpty.
 */
namespace Almevan.Connectors
{
	using System.IO;
	using System.Text;

	public class BaseOpenSaveEntry
	{
		public BaseOpenSaveEntry()
		{
			this.IsEmpty = true;
		}

		public BaseOpenSaveEntry(string fileName) : this(new FileInfo(fileName))
		{
		}

		public BaseOpenSaveEntry(FileInfo localFile)
		{
			this.LocalFile = localFile;
		}

		public BaseOpenSaveEntry(FileInfo localFile, BaseLibraryFileInfo libraryFile) : this(localFile)
		{
			this.LibraryFile = libraryFile;
		}

		public BaseOpenSaveEntry(BaseOpenSaveEntry copy)
		{
			// A null copy leaves all properties at their defaults, so IsEmpty stays false.
			if (copy != null)
			{
				//Properties
				this.IsEmpty = copy.IsEmpty;
				this.Encoding = copy.Encoding;
				if (copy.LocalFile != null)
				{
					// New FileInfo and BaseLibraryFileInfo objects are built here, while Encoding
					// is assigned by reference.
					this.LocalFile = new FileInfo(copy.LocalFile.FullName);
				}
				if (copy.LibraryFile != null)
				{
					this.LibraryFile = new BaseLibraryFileInfo(copy.LibraryFile);
				}
			}
		}

		public bool IsEmpty { get; private set; }

		public Encoding Encoding { get; set; }

		public FileInfo LocalFile { get; private set; }

		public BaseLibraryFileInfo LibraryFile { get; private set; }

		public void SetLocalFile(string filePath)
		{
			this.LocalFile = new FileInfo(filePath);
		}

		public void SetLibraryFile(BaseLibraryDocument libraryDocument)
		{
			this.LibraryFile = new BaseLibraryFileInfo(libraryDocument);
		}

		public void SetLibraryFile(BaseLibraryFolder libraryFolder, string name)
		{
			this.LibraryFile = new BaseLibraryFileInfo(libraryFolder, name);
		}
	}
}
