/*
 * Commit request for one library document. Its descriptive properties read through to that
 * document, and the caller sets the commit type and the comment.
 */
using System;

namespace Almevan.Shared
{
	public class ServerCommitEntry
	{
		private LibraryDocument _libraryDocument;

		/// <summary>
		/// This constructor leaves the document null. The read-through properties then fall back to
		/// empty strings, the Generic type and false, and CommitVersionType and Comment keep their
		/// type defaults.
		/// </summary>
		public ServerCommitEntry()
		{
		}

		public ServerCommitEntry(LibraryDocument libraryDocument)
		{
			_libraryDocument = libraryDocument;
			CommitVersionType = ServerCommitVersionType.Major;
			Comment = string.Empty;
		}

		public LibraryDocument LibraryDocument
		{
			get { return _libraryDocument; }
		}

		public string RootName
		{
			get { return LibraryDocument == null ? string.Empty : LibraryDocument.RootName; }
		}

		public string Name
		{
			get { return LibraryDocument == null ? string.Empty : LibraryDocument.Name; }
		}

		public DocumentPackageType Type
		{
			get { return LibraryDocument == null ? DocumentPackageType.Generic : LibraryDocument.Type;}
		}

		public string Version
		{
			get { return LibraryDocument == null ? string.Empty : LibraryDocument.Version;}
		}

		public bool IsShortcut
		{
			get { return LibraryDocument == null ? false : LibraryDocument.IsShortcut;}
		}

		public ServerCommitVersionType CommitVersionType { get; set; }
		public string Comment { get; set; }
	}
}
