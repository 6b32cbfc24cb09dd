/*
 * Builds a search hit for a document package. Its identifier joins the root and the name, its two
 * display attributes are the name and the root, and one extra attribute pairs a localized label
 * with the display name of the package type.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
	public class SearchDocumentResultEntry : SearchResultEntry
	{
		public SearchDocumentResultEntry(string rootName, string name, bool isShortcut, DocumentPackageType documentPackageType)
		{
			// For root "Docs" and name "Spec", UniqueId becomes "Docs\Spec".
			UniqueId = $"{rootName}\\{name}";
			Name = name;
			RootName = rootName;
			IsShortcut = isShortcut;
			DocumentPackageType = documentPackageType;

			Attribute1 = Name;
			Attribute2 = RootName;
			const string LABEL_DOCUMENT_TYPE = "lblDocumentPackageType";
			string label = ResourceUtil.GetResource(Resource.ResourceManager, LABEL_DOCUMENT_TYPE);
			Attributes.Add(new SearchResultAttributeEntry { Attribute2Key = label, Attribute2Value = DocumentPackageTypeUtil.GetDisplayName(DocumentPackageType) });
		}

		public string Name { get; private set; }
		public string RootName { get; private set; }
		public bool IsShortcut { get; private set; }
		public DocumentPackageType DocumentPackageType { get; private set; }
	}
}
