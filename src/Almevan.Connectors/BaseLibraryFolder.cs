namespace Almevan.Connectors
{
	using System;
	using System.Collections.Generic;

	public class BaseLibraryFolder
	{
		bool _isSaved;
		List<BaseLibraryFolder> _libraryFolders;
		List<BaseLibraryDocument> _libraryDocuments;

		public BaseLibraryFolder()
		{
		}

		public BaseLibraryFolder(BaseLibraryFolder copy)
		{
			if (copy != null)
			{
				// Properties
				this._isSaved = copy._isSaved;
				this.Name = copy.Name;
				this.Parent = copy.Parent;
				this.Creator = copy.Creator;
				this.LastContributor = copy.LastContributor;
				this.CreationDate = copy.CreationDate;
				this.LastModifiedDate = copy.LastModifiedDate;
				this.IsReadOnly = copy.IsReadOnly;
				this.IsWriteOnly = copy.IsWriteOnly;
				if (copy.ContainsLibraryFolder)
				{
					// Create a copy of copied folders's items.
					foreach (BaseLibraryFolder libraryFolder in copy.LibraryFolders)
					{
						this.LibraryFolders.Add(new BaseLibraryFolder(libraryFolder));
					}
				}
				if (copy.ContainsLibraryDocument)
				{
					// Create a copy of band copied's items.
					foreach (BaseLibraryDocument libraryDocument in copy.LibraryDocuments)
					{
						this.LibraryDocuments.Add(new BaseLibraryDocument(libraryDocument));
					}
				}
			}
		}

		public string Name { get; set; }

		public BaseLibraryFolder Parent { get; set; }

		public string Creator { get; set; }

		public string LastContributor { get; set; }

		public DateTime CreationDate { get; set; }

		public DateTime LastModifiedDate { get; set; }

		public bool IsReadOnly { get; set; }

		public bool IsWriteOnly { get; set; }

		/// <summary>
		/// Gets root's name of the library folder.
		/// Root structure is like root/uppestLibraryFolder.../parent.
		/// </summary>
		public string RootName
		{
			get
			{
				if (Parent == null)
				{
					return string.Empty;
				}
				return Parent.GetRootNameAndName();
			}
		}

		/// <summary>
		/// Gets a value indicating whether library folder was saved successfully.
		/// </summary>
		public bool IsSaved
		{
			get { return _isSaved; }
		}

		/// <summary>
		/// Gets the library folders.
		/// </summary>
		public List<BaseLibraryFolder> LibraryFolders
		{
			get
			{
				if (_libraryFolders == null)
				{
					_libraryFolders = new List<BaseLibraryFolder>();
				}
				return _libraryFolders;
			}
			set { _libraryFolders = value; }
		}

		/// <summary>
		/// Gets a value indicating whether library folders is not null or empty.
		/// </summary>
		public bool ContainsLibraryFolder
		{
			get { return (_libraryFolders != null && _libraryFolders.Count > 0); }
		}

		/// <summary>
		/// Gets the library documents.
		/// </summary>
		public List<BaseLibraryDocument> LibraryDocuments
		{
			get
			{
				if (_libraryDocuments == null)
				{
					_libraryDocuments = new List<BaseLibraryDocument>();
				}
				return _libraryDocuments;
			}
			set { _libraryDocuments = value; }
		}

		/// <summary>
		/// Gets a value indicating whether library documents is not null or empty.
		/// </summary>
		public bool ContainsLibraryDocument
		{
			get { return (_libraryDocuments != null && _libraryDocuments.Count > 0); }
		}

		/// <summary>
		/// Gets the root name and name.
		/// </summary>
		/// <returns>Returns root name and name.</returns>
		public string GetRootNameAndName()
		{
			return this.RootName
				+ (!string.IsNullOrEmpty(this.RootName) ? "/" : string.Empty)
				+ this.Name;
		}
	}
}
