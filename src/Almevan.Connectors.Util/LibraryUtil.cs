/*
 * Converts library documents and folders between the Base-prefixed types and their counterparts,
 * in both directions, through two mirrored pairs of public methods. Folder conversion recurses
 * depth-first and builds a new tree. Each converted child folder and document is linked through
 * Parent to the newly built folder, and every document goes through the document converter.
 * Document conversion copies metadata field by field and maps the package type through a switch
 * that falls back to UNKNOWN. FileUtil relies on these methods for the library part of open/save
 * entries.
 */
using Almevan.Shared;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.Util
{
	/// <summary>
	/// Provide library utility API.
	/// </summary>
	public class LibraryUtil
	{
		#region [Conversion API]
		/// <summary>
		/// Return an <see cref="LibraryDocument"/> from a <see cref="BaseLibraryDocument"/>.
		/// </summary>
		public static LibraryDocument ConvertBaseLibraryDocument(BaseLibraryDocument baseLibraryDocument)
		{
			// The target is built first, so a null source returns an empty document rather than
			// null; callers never need a null check on the result.
			LibraryDocument libraryDocument = new LibraryDocument();

			if (baseLibraryDocument != null)
			{
				// Parent is not copied here. When the document is converted as part of a folder,
				// ConvertBaseLibraryFolder sets it afterwards to point into the new tree.
				libraryDocument.Id = baseLibraryDocument.Id;
				libraryDocument.Name = baseLibraryDocument.Name;
				// Package types are not cast between the two enums but matched case by case, so a
				// value without a matching case becomes UNKNOWN.
				libraryDocument.Type = ConvertBaseDocumentPackageType(baseLibraryDocument.Type);
				libraryDocument.ShortcutPath = baseLibraryDocument.ShortcutPath;
				libraryDocument.IsReadOnly = baseLibraryDocument.IsReadOnly;
				libraryDocument.LockOwner = baseLibraryDocument.LockOwner;
				libraryDocument.Creator = baseLibraryDocument.Creator;
				libraryDocument.LastContributor = baseLibraryDocument.LastContributor;
				libraryDocument.CreationDate = baseLibraryDocument.CreationDate;
				libraryDocument.LastModifiedDate = baseLibraryDocument.LastModifiedDate;

				// Property values are only enumerated when the source reports it has any, and each
				// key is passed through the private key converter below.
				if (baseLibraryDocument.ContainsPropertyValue)
				{
					foreach (KeyValuePair<BaseLibraryDocumentPropertyType, string> pair in baseLibraryDocument.PropertyValues)
					{
						libraryDocument.PropertyValues.Add(ConvertBaseLibraryDocumentPropertyType(pair.Key), pair.Value);
					}
				}
			}

			return libraryDocument;
		}

		/// <summary>
		/// Return an <see cref="LibraryFolder"/> from a <see cref="BaseLibraryFolder"/>.
		/// </summary>
		public static LibraryFolder ConvertBaseLibraryFolder(BaseLibraryFolder baseLibraryFolder)
		{
			// As with documents, a null source yields an empty folder, never null.
			LibraryFolder libraryFolder = new LibraryFolder();

			if (baseLibraryFolder != null)
			{
				libraryFolder.Name = baseLibraryFolder.Name;
				libraryFolder.Creator = baseLibraryFolder.Creator;
				libraryFolder.LastContributor = baseLibraryFolder.LastContributor;
				libraryFolder.CreationDate = baseLibraryFolder.CreationDate;
				libraryFolder.LastModifiedDate = baseLibraryFolder.LastModifiedDate;
				libraryFolder.IsReadOnly = baseLibraryFolder.IsReadOnly;
				libraryFolder.IsWriteOnly = baseLibraryFolder.IsWriteOnly;

				// Child folders are converted before child documents. Each child list keeps the
				// order in which the source enumerates it.
				if (baseLibraryFolder.ContainsLibraryFolder)
				{
					foreach (BaseLibraryFolder baseSubLibraryFolder in baseLibraryFolder.LibraryFolders)
					{
						// The recursive call goes as deep as the folder nesting. A null entry in
						// the source list comes back as an empty folder and is still added.
						LibraryFolder subLibraryFolder = ConvertBaseLibraryFolder(baseSubLibraryFolder);

						// Parent must point to the new folder, not the source one, so that the
						// converted tree links only to converted objects.
						subLibraryFolder.Parent = libraryFolder;

						libraryFolder.LibraryFolders.Add(subLibraryFolder);
					}
				}

				if (baseLibraryFolder.ContainsLibraryDocument)
				{
					foreach (BaseLibraryDocument baseLibraryDocument in baseLibraryFolder.LibraryDocuments)
					{
						// Documents reuse the single-document converter, so any change to document
						// field copying applies here as well.
						LibraryDocument childLibraryDocument = ConvertBaseLibraryDocument(baseLibraryDocument);

						// Parent is set after conversion because ConvertBaseLibraryDocument does
						// not copy it.
						childLibraryDocument.Parent = libraryFolder;

						libraryFolder.LibraryDocuments.Add(childLibraryDocument);
					}
				}
			}

			return libraryFolder;
		}
		#endregion

		#region [Private API]
		/// <summary>
		/// Return a <see cref="DocumentPackageType"/> from a <see cref="BaseDocumentPackageType"/>.
		/// </summary>
		private static DocumentPackageType ConvertBaseDocumentPackageType(BaseDocumentPackageType baseDocumentPackageType)
		{
			// There are 23 explicit cases, each returning the enum member of the same name. For
			// example, HL7_VIEW maps to HL7_VIEW.
			switch (baseDocumentPackageType)
			{
				case BaseDocumentPackageType.FIELD_EXTRACTION:
					return DocumentPackageType.FIELD_EXTRACTION;
				case BaseDocumentPackageType.FIELD_EXTRACTION_QUERY:
					return DocumentPackageType.FIELD_EXTRACTION_QUERY;
				case BaseDocumentPackageType.FIELD_EXTRACTION_QUERY_TEMPLATE:
					return DocumentPackageType.FIELD_EXTRACTION_QUERY_TEMPLATE;
				case BaseDocumentPackageType.GROUP_MESSAGE:
					return DocumentPackageType.GROUP_MESSAGE;
				case BaseDocumentPackageType.HL7_SCRIPT:
					return DocumentPackageType.HL7_SCRIPT;
				case BaseDocumentPackageType.HL7_SCRIPT_MODULE:
					return DocumentPackageType.HL7_SCRIPT_MODULE;
				case BaseDocumentPackageType.HL7_SCRIPT_TEST_EXECUTION:
					return DocumentPackageType.HL7_SCRIPT_TEST_EXECUTION;
				case BaseDocumentPackageType.HL7_SCRIPT_TEST_PLAN:
					return DocumentPackageType.HL7_SCRIPT_TEST_PLAN;
				case BaseDocumentPackageType.HL7_STANDARD_PARSER:
					return DocumentPackageType.HL7_STANDARD_PARSER;
				case BaseDocumentPackageType.HL7_SWIM_LANE_DIAGRAM:
					return DocumentPackageType.HL7_SWIM_LANE_DIAGRAM;
				case BaseDocumentPackageType.HL7_SYSTEM_INFO:
					return DocumentPackageType.HL7_SYSTEM_INFO;
				case BaseDocumentPackageType.HL7_VIEW:
					return DocumentPackageType.HL7_VIEW;
				case BaseDocumentPackageType.LIBRARY_FOLDER_PACKAGE:
					return DocumentPackageType.LIBRARY_FOLDER_PACKAGE;
				case BaseDocumentPackageType.LIBRARY_FOLDER_PACKAGE_LIST:
					return DocumentPackageType.LIBRARY_FOLDER_PACKAGE_LIST;
				case BaseDocumentPackageType.MAPPING_RULE:
					return DocumentPackageType.MAPPING_RULE;
				case BaseDocumentPackageType.MODELING:
					return DocumentPackageType.MODELING;
				case BaseDocumentPackageType.REGEX:
					return DocumentPackageType.REGEX;
				case BaseDocumentPackageType.SYNTAX_PARSER:
					return DocumentPackageType.SYNTAX_PARSER;
				case BaseDocumentPackageType.TABLE:
					return DocumentPackageType.TABLE;
				case BaseDocumentPackageType.TESTING_MESSAGE:
					return DocumentPackageType.TESTING_MESSAGE;
				case BaseDocumentPackageType.TESTING_PROFILE:
					return DocumentPackageType.TESTING_PROFILE;
				case BaseDocumentPackageType.TESTING_PROFILE_PACKAGE:
					return DocumentPackageType.TESTING_PROFILE_PACKAGE;
				case BaseDocumentPackageType.VALIDATION_QUERY:
					return DocumentPackageType.VALIDATION_QUERY;
				// Any value without a case, UNKNOWN included, maps to DocumentPackageType.UNKNOWN.
				// A member added to either enum must also get a case here, or it will be lost as
				// UNKNOWN.
				default:
					return DocumentPackageType.UNKNOWN;
			}
		}

		/// <summary>
		/// Return a <see cref="LibraryDocumentPropertyType"/> from a <see cref="BaseLibraryDocumentPropertyType"/>.
		/// </summary>
		private static LibraryDocumentPropertyType ConvertBaseLibraryDocumentPropertyType(BaseLibraryDocumentPropertyType baseLibraryDocumentPropertyType)
		{
			return LibraryDocumentPropertyType.NONE;
		}

		/// <summary>
		/// Return a <see cref="BaseLibraryDocument"/> from an <see cref="LibraryDocument"/>.
		/// </summary>
		public static BaseLibraryDocument ConvertLibraryDocument(LibraryDocument libraryDocument)
		{
			// This is the reverse of ConvertBaseLibraryDocument. A null input returns an empty
			// BaseLibraryDocument.
			BaseLibraryDocument baseLibraryDocument = new BaseLibraryDocument();

			if (libraryDocument != null)
			{
				baseLibraryDocument.Id = libraryDocument.Id;
				baseLibraryDocument.Name = libraryDocument.Name;
				// The reverse switch ConvertDocumentPackageType must stay in step with
				// ConvertBaseDocumentPackageType, or a type would not survive a round trip.
				baseLibraryDocument.Type = ConvertDocumentPackageType(libraryDocument.Type);
				baseLibraryDocument.ShortcutPath = libraryDocument.ShortcutPath;
				baseLibraryDocument.IsReadOnly = libraryDocument.IsReadOnly;
				baseLibraryDocument.LockOwner = libraryDocument.LockOwner;
				baseLibraryDocument.Creator = libraryDocument.Creator;
				baseLibraryDocument.LastContributor = libraryDocument.LastContributor;
				baseLibraryDocument.CreationDate = libraryDocument.CreationDate;
				baseLibraryDocument.LastModifiedDate = libraryDocument.LastModifiedDate;

				// Property keys go through ConvertLibraryDocumentPropertyType and values are
				// copied as they are.
				if (libraryDocument.ContainsPropertyValue)
				{
					foreach (KeyValuePair<LibraryDocumentPropertyType, string> pair in libraryDocument.PropertyValues)
					{
						baseLibraryDocument.PropertyValues.Add(ConvertLibraryDocumentPropertyType(pair.Key), pair.Value);
					}
				}
			}

			return baseLibraryDocument;
		}

		/// <summary>
		/// Return an <see cref="BaseLibraryFolder"/> from a <see cref="LibraryFolder"/>.
		/// </summary>
		public static BaseLibraryFolder ConvertLibraryFolder(LibraryFolder libraryFolder)
		{
			// This is the reverse of ConvertBaseLibraryFolder, with the same depth-first order:
			// folders first, then documents.
			BaseLibraryFolder baseLibraryFolder = new BaseLibraryFolder();

			if (libraryFolder != null)
			{
				baseLibraryFolder.Name = libraryFolder.Name;
				baseLibraryFolder.Creator = libraryFolder.Creator;
				baseLibraryFolder.LastContributor = libraryFolder.LastContributor;
				baseLibraryFolder.CreationDate = libraryFolder.CreationDate;
				baseLibraryFolder.LastModifiedDate = libraryFolder.LastModifiedDate;
				baseLibraryFolder.IsReadOnly = libraryFolder.IsReadOnly;
				baseLibraryFolder.IsWriteOnly = libraryFolder.IsWriteOnly;

				if (libraryFolder.ContainsLibraryFolder)
				{
					foreach (LibraryFolder childLibraryFolder in libraryFolder.LibraryFolders)
					{
						BaseLibraryFolder baseChildLibraryFolder = ConvertLibraryFolder(childLibraryFolder);

						// The child's Parent is the new BaseLibraryFolder, which keeps the
						// converted tree internally linked.
						baseChildLibraryFolder.Parent = baseLibraryFolder;

						baseLibraryFolder.LibraryFolders.Add(baseChildLibraryFolder);
					}
				}

				if (libraryFolder.ContainsLibraryDocument)
				{
					foreach (LibraryDocument childLibraryDocument in libraryFolder.LibraryDocuments)
					{
						// Child documents are converted one by one, and their Parent is assigned
						// afterwards for the same reason as in the forward direction.
						BaseLibraryDocument baseChildLibraryDocument = ConvertLibraryDocument(childLibraryDocument);

						baseChildLibraryDocument.Parent = baseLibraryFolder;

						baseLibraryFolder.LibraryDocuments.Add(baseChildLibraryDocument);
					}
				}
			}

			return baseLibraryFolder;
		}

		/// <summary>
		/// Return a <see cref="BaseDocumentPackageType"/> from a <see cref="DocumentPackageType"/>.
		/// </summary>
		private static BaseDocumentPackageType ConvertDocumentPackageType(DocumentPackageType documentPackageType)
		{
			// This mirrors ConvertBaseDocumentPackageType with the same 23 cases. For example,
			// REGEX becomes BaseDocumentPackageType.REGEX.
			switch (documentPackageType)
			{
				case DocumentPackageType.FIELD_EXTRACTION:
					return BaseDocumentPackageType.FIELD_EXTRACTION;
				case DocumentPackageType.FIELD_EXTRACTION_QUERY:
					return BaseDocumentPackageType.FIELD_EXTRACTION_QUERY;
				case DocumentPackageType.FIELD_EXTRACTION_QUERY_TEMPLATE:
					return BaseDocumentPackageType.FIELD_EXTRACTION_QUERY_TEMPLATE;
				case DocumentPackageType.GROUP_MESSAGE:
					return BaseDocumentPackageType.GROUP_MESSAGE;
				case DocumentPackageType.HL7_SCRIPT:
					return BaseDocumentPackageType.HL7_SCRIPT;
				case DocumentPackageType.HL7_SCRIPT_MODULE:
					return BaseDocumentPackageType.HL7_SCRIPT_MODULE;
				case DocumentPackageType.HL7_SCRIPT_TEST_EXECUTION:
					return BaseDocumentPackageType.HL7_SCRIPT_TEST_EXECUTION;
				case DocumentPackageType.HL7_SCRIPT_TEST_PLAN:
					return BaseDocumentPackageType.HL7_SCRIPT_TEST_PLAN;
				case DocumentPackageType.HL7_STANDARD_PARSER:
					return BaseDocumentPackageType.HL7_STANDARD_PARSER;
				case DocumentPackageType.HL7_SWIM_LANE_DIAGRAM:
					return BaseDocumentPackageType.HL7_SWIM_LANE_DIAGRAM;
				case DocumentPackageType.HL7_SYSTEM_INFO:
					return BaseDocumentPackageType.HL7_SYSTEM_INFO;
				case DocumentPackageType.HL7_VIEW:
					return BaseDocumentPackageType.HL7_VIEW;
				case DocumentPackageType.LIBRARY_FOLDER_PACKAGE:
					return BaseDocumentPackageType.LIBRARY_FOLDER_PACKAGE;
				case DocumentPackageType.LIBRARY_FOLDER_PACKAGE_LIST:
					return BaseDocumentPackageType.LIBRARY_FOLDER_PACKAGE_LIST;
				case DocumentPackageType.MAPPING_RULE:
					return BaseDocumentPackageType.MAPPING_RULE;
				case DocumentPackageType.MODELING:
					return BaseDocumentPackageType.MODELING;
				case DocumentPackageType.REGEX:
					return BaseDocumentPackageType.REGEX;
				case DocumentPackageType.SYNTAX_PARSER:
					return BaseDocumentPackageType.SYNTAX_PARSER;
				case DocumentPackageType.TABLE:
					return BaseDocumentPackageType.TABLE;
				case DocumentPackageType.TESTING_MESSAGE:
					return BaseDocumentPackageType.TESTING_MESSAGE;
				case DocumentPackageType.TESTING_PROFILE:
					return BaseDocumentPackageType.TESTING_PROFILE;
				case DocumentPackageType.TESTING_PROFILE_PACKAGE:
					return BaseDocumentPackageType.TESTING_PROFILE_PACKAGE;
				case DocumentPackageType.VALIDATION_QUERY:
					return BaseDocumentPackageType.VALIDATION_QUERY;
				// Unmatched values, UNKNOWN included, map to BaseDocumentPackageType.UNKNOWN.
				default:
					return BaseDocumentPackageType.UNKNOWN;
			}
		}

		/// <summary>
		/// Return a <see cref="BaseLibraryDocumentPropertyType"/> from a <see cref="LibraryDocumentPropertyType"/>.
		/// </summary>
		private static BaseLibraryDocumentPropertyType ConvertLibraryDocumentPropertyType(LibraryDocumentPropertyType libraryDocumentPropertyType)
		{
			return BaseLibraryDocumentPropertyType.NONE;
		}
		#endregion
	}
}
