/*
 * A search result for a tree node, identified by its path. The last path element becomes the id
 * and the first attribute, and the second attribute shows the node's HL7 type as a localized
 * "label : type" text.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.Util;
namespace Almevan.Shared.HL7
{
    public class SearchTreeNodeCollectionEntry : SearchResultEntry
    {
        public SearchTreeNodeCollectionEntry(List<string> path, HL7Type type, ISearchResultIconProvider searchResultIconProvider)
        {
            // The path must have at least one element, or indexing at Count - 1 throws
            // ArgumentOutOfRangeException.
            UniqueId = path[path.Count - 1];
            Path = path;
            HL7Type = type;
            SearchResultIconProvider = searchResultIconProvider;
            Attribute1 = path[path.Count - 1];
            String hl7TypeStr = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7Type");
            String hl7TypeDisplayName = HL7TypeUtil.GetDisplayName(type);
            // The format is the localized "lblHL7Type" label, a colon, then the type's display
            // name from HL7TypeUtil.
            Attribute2 = String.Format("{0} : {1}", hl7TypeStr, hl7TypeDisplayName);
        }

        public List<String> Path { get; set; }
        public HL7Type HL7Type { get; private set; }

    }
}
