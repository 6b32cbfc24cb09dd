using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class RecentlyOpenedFiles : IXmlSerializable
	{
		#region Constants

		private const string XML_ELEMENT_ENTRY = "Entry";
		#endregion
		#region Members

		private Dictionary<DocumentPackageType, RecentlyOpenedFileEntry> _entriesByDocumentType;

		#endregion

		#region Properties

		public Dictionary<DocumentPackageType, RecentlyOpenedFileEntry> EntriesByDocumentType
		{
			get
			{
				if (_entriesByDocumentType == null)
				{
					_entriesByDocumentType = new Dictionary<DocumentPackageType, RecentlyOpenedFileEntry>();
				}

				return _entriesByDocumentType;
			}
		}
		#endregion
		#region Public methods

		/// <summary>
		/// Gets the list of recent files by document type.
		/// </summary>
		/// <param name="type">The type of the document.</param>
		/// <param name="libraryPath">Library path.</param>
		/// <returns></returns>
		public List<string> GetFiles(DocumentPackageType type, string libraryPath)
		{
			return GetFiles([type], libraryPath);
		}

		/// <summary>
		/// Gets the list of recent files for a specific list of document types.
		/// </summary>
		/// <param name="types">The types of the documents.</param>
		/// <param name="libraryPath">Library path.</param>
		/// <returns></returns>
		public List<string> GetFiles(List<DocumentPackageType> types, string libraryPath)
		{
			var recentFiles = new List<RecentFile>();

			if (!string.IsNullOrEmpty(libraryPath))
			{
				recentFiles.AddRange(GetLibraryFiles(types, libraryPath));
			}

			recentFiles.AddRange(GetLocalFiles(types));
			return recentFiles
					.OrderByDescending(entry => entry.Timestamp)
					.Select(entry => entry.Filename)
					.Take(5)
					.ToList();
		}

		/// <summary>
		/// Adds the specified file to the list of recent files.
		/// </summary>
		/// <param name="documentPackageType">The type of the document.</param>
		/// <param name="openSaveEntry">Entry.</param>
		/// <param name="libraryPath">Library path.</param>
		public static void AddRecentFile(DocumentPackageType documentPackageType, OpenSaveEntry openSaveEntry, string libraryPath)
		{
			if (openSaveEntry != null)
			{
				AddRecentFile(documentPackageType, [openSaveEntry], libraryPath);
			}
		}

		/// <summary>
		/// Adds the specific list of files to the list of recentfiles.
		/// </summary>
		/// <param name="documentPackageType">The type of the document.</param>
		/// <param name="openSaveEntries">The list of files to add.</param>
		/// <param name="libraryPath">Library path.</param>
		public static void AddRecentFile(DocumentPackageType documentPackageType, IEnumerable<OpenSaveEntry> openSaveEntries, string libraryPath)
		{
			if (openSaveEntries != null)
			{
				var entries = ApplicationContext.Instance.RecentFiles;
				var recentlyOpenedFileEntry = entries.GetOrCreateRecentlyOpenedFileEntry(documentPackageType);
				foreach (var openSaveEntry in openSaveEntries.Take(5))
				{
					if (openSaveEntry.UseLibrary)
					{
						recentlyOpenedFileEntry.AddServerFile(libraryPath, openSaveEntry.DisplayFullName);
					}
					else
					{
						recentlyOpenedFileEntry.AddLocalFile(openSaveEntry.LocalFullName);
					}
				}

				ApplicationContext.Instance.RecentFiles = entries;
			}
		}

		/// <summary>
		/// Removes a given recent file entry.
		/// </summary>
		/// <param name="documentPackageType">The type of the document.</param>
		/// <param name="openSaveEntry">Entry.</param>
		/// <param name="libraryPath">Library path.</param>
		public static void RemoveRecentFile(DocumentPackageType documentPackageType, OpenSaveEntry openSaveEntry, string libraryPath)
		{
			if (openSaveEntry != null)
			{
				RemoveRecentFile(documentPackageType, openSaveEntry.DisplayFullName, libraryPath);
			}
		}

		/// <summary>
		/// Removes a given recent file entry.
		/// </summary>
		/// <param name="documentPackageType">The type of the document.</param>
		/// <param name="filename">The name of the file..</param>
		/// <param name="libraryPath">Library path.</param>
		public static void RemoveRecentFile(DocumentPackageType documentPackageType, string filename, string libraryPath)
		{
			var entries = ApplicationContext.Instance.RecentFiles;
			entries.RemoveFile(documentPackageType, libraryPath, filename);
			ApplicationContext.Instance.RecentFiles = entries;
		}
		#endregion

		#region IXmlSerializable methods

		public XmlSchema GetSchema()
		{
			return null;
		}

		public void ReadXml(XmlReader reader)
		{
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				bool wasEmpty = reader.IsEmptyElement;
				reader.ReadStartElement();
				if (!wasEmpty)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						if (reader.LocalName == "File") //Needed for backward compatibility
						{
							string fileName = reader.ReadElementString();
							if (!string.IsNullOrEmpty(fileName))
							{
								GetOrCreateRecentlyOpenedFileEntry(DocumentPackageType.Generic).LocalFiles.Add(new RecentFile(fileName));
							}
						}
						else if (reader.LocalName == XML_ELEMENT_ENTRY)
						{
							var recentlyOpenedFileEntry = new RecentlyOpenedFileEntry();
							recentlyOpenedFileEntry.ReadXml(reader);
							EntriesByDocumentType[recentlyOpenedFileEntry.DocumentType] = recentlyOpenedFileEntry;
						}
						else
						{
							reader.Skip();
						}
					}
					reader.ReadEndElement();
				}
			}
		}

		public void WriteXml(XmlWriter writer)
		{
			if (_entriesByDocumentType != null && _entriesByDocumentType.Count > 0)
			{
				XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_ENTRY, _entriesByDocumentType.Values);
			}
		}

		#endregion
		#region Private methods

		/// <summary>
		/// Searches all the recent files.
		/// </summary>
		/// <param name="type">The type of the document.</param>
		/// <returns>The list of entries matching the specific criteria.</returns>
		private RecentlyOpenedFileEntry GetRecentlyOpenedFileEntry(DocumentPackageType type)
		{
			if (!EntriesByDocumentType.ContainsKey(type))
			{
				return null;
			}
			return EntriesByDocumentType[type];
		}

		/// <summary>
		/// Searches all the recent files.
		/// </summary>
		/// <param name="type">The type of the document.</param>
		/// <returns>The list of entries matching the specific criteria.</returns>
		private RecentlyOpenedFileEntry GetOrCreateRecentlyOpenedFileEntry(DocumentPackageType type)
		{
			var entry = GetRecentlyOpenedFileEntry(type);
			if (entry == null)
			{
				EntriesByDocumentType[type] = entry = new RecentlyOpenedFileEntry(type);
			}

			return entry;
		}

		/// <summary>
		/// Gets all the local files.
		/// </summary>
		/// <param name="types">The document types.</param>
		/// <returns></returns>
		private List<RecentFile> GetLocalFiles(List<DocumentPackageType> types)
		{
			var entries = new List<RecentFile>();
			foreach (var documentPackageType in types)
			{
				var recentlyOpenedFileEntry = GetRecentlyOpenedFileEntry(documentPackageType);
				if (recentlyOpenedFileEntry != null)
				{
					entries.AddRange(recentlyOpenedFileEntry.LocalFiles);
				}
			}

			return entries;
		}

		/// <summary>
		/// Gets the library files.
		/// </summary>
		/// <param name="types">The document types.</param>
		/// <param name="libraryPath">The library path.</param>
		/// <returns></returns>
		private List<RecentFile> GetLibraryFiles(List<DocumentPackageType> types, string libraryPath)
		{
			var entries = new List<RecentFile>();
			foreach (var documentPackageType in types)
			{
				var recentlyOpenedFileEntry = GetRecentlyOpenedFileEntry(documentPackageType);
				if (recentlyOpenedFileEntry != null)
				{
					entries.AddRange(recentlyOpenedFileEntry.GetServerFiles(libraryPath));
				}
			}

			return entries;
		}

		/// <summary>
		/// Removes the specified file.
		/// </summary>
		/// <param name="type">The type of the document.</param>
		/// <param name="libraryPath">The library path.</param>
		/// <param name="file">The file.</param>
		private void RemoveFile(DocumentPackageType type, string libraryPath, string file)
		{
			if (EntriesByDocumentType.ContainsKey(type))
			{
				EntriesByDocumentType[type].RemoveServerFile(libraryPath, file);
				EntriesByDocumentType[type].RemoveLocalFile(file);
			}
		}
		#endregion
	}
}
