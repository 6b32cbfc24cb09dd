/*
 * Holds one library document's metadata: identity, location, lock and authorship fields,
 * timestamps, size, version and a dictionary of extra property values. The copy constructor copies
 * every field, with Parent assigned as is and a new dictionary built for property values.
 */
namespace Almevan.Connectors
{
	using System;
	using System.Collections.Generic;
    
	public class BaseLibraryDocument
	{
		bool _isSaved;
		Dictionary<BaseLibraryDocumentPropertyType, string> _propertyValues;

		public BaseLibraryDocument()
		{
		}

		/// <summary>
		/// A null copy leaves every member at its default.
		/// </summary>
		public BaseLibraryDocument(BaseLibraryDocument copy)
		{
			if (copy != null)
			{
				// Properties
				this._isSaved = copy._isSaved;
				this.Id = copy.Id;
				this.Name = copy.Name;
				this.Type = copy.Type;
				this.ShortcutPath = copy.ShortcutPath;
				this.Parent = copy.Parent;
				this.IsReadOnly = copy.IsReadOnly;
				this.LockOwner = copy.LockOwner;
				this.Creator = copy.Creator;
				this.LastContributor = copy.LastContributor;
				this.CreationDate = copy.CreationDate;
				this.LastModifiedDate = copy.LastModifiedDate;
				this.Size = copy.Size;
				this.Version = copy.Version;
				this.IsDirty = copy.IsDirty;
				// Checked first so an empty or never-created source dictionary is not allocated
				// through its lazy getter; the new dictionary keeps the two documents' entries
				// independent.
				if (copy.ContainsPropertyValue)
				{
					this.PropertyValues = new Dictionary<BaseLibraryDocumentPropertyType, string>(copy.PropertyValues);
				}
			}
		}

		public string Id { get; set; }

		public string Name { get; set; }

		public BaseDocumentPackageType Type { get; set; }

		public string ShortcutPath { get; set; }

		public bool IsReadOnly { get; set; }

		public string LockOwner { get; set; }

		public BaseLibraryFolder Parent { get; set; }

		public string Creator { get; set; }

		public string LastContributor { get; set; }

		public DateTime CreationDate { get; set; }

		public DateTime LastModifiedDate { get; set; }

		public long Size { get; set; }

		public bool IsDirty { get; set; }

		public string Version { get; set; }

		public Dictionary<BaseLibraryDocumentPropertyType, string> PropertyValues
		{
			get
			{
				// Created on first read, so reads never return null, even after null was set.
				if (_propertyValues == null)
				{
					_propertyValues = new Dictionary<BaseLibraryDocumentPropertyType, string>();
				}
				return _propertyValues;
			}
			set { _propertyValues = value; }
		}

		public bool ContainsPropertyValue
		{
			// Tests the field first so this check never creates an empty dictionary.
			get { return (_propertyValues != null && PropertyValues.Count > 0); }
		}
	}
}
