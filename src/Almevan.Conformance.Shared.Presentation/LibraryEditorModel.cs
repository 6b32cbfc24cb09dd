/*
 * Holds the state a library editor view works with and searches an HL7 specification's segment and
 * data type trees for text. The constructor stores the selected tab, document, specification and
 * three flags, while SortByReportOrder reads and writes a persisted application setting instead of
 * a field. Each search walks the roots from Segments or DataTypes, then recurses through every
 * field's data type via GetField, building one display string per level. Any node whose string
 * contains the search text, ignoring case, is recorded with its full path and HL7 level.
 * SpecificationDefinition must be set before any search runs.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using System.Collections.Generic;
using System.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
    public class LibraryEditorModel
    {
        /// <summary>
        /// Leaves every property at its default, so SpecificationDefinition has to be assigned
        /// before a search is called.
        /// </summary>
        public LibraryEditorModel() { }
        public LibraryEditorModel(TabLibrary selectedTabLibrary, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, bool importElementEnabled, bool editCustomTemplateEnabled, bool isReadOnly)
        {
            SelectedTabLibrary = selectedTabLibrary;
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;
            ImportElementEnabled = importElementEnabled;
            EditCustomTemplateEnabled = editCustomTemplateEnabled;
            IsReadOnly = isReadOnly;
        }

        public bool EditCustomTemplateEnabled { get; set; }
        public bool IsReadOnly { get; set; }
        public bool ImportElementEnabled { get; set; }
        public LibraryDocument LibraryDocument { get; set; }
        public SpecificationDefinition SpecificationDefinition { get; set; }

        public TabLibrary SelectedTabLibrary { get; set; }

        /// <summary>
        /// Stored in the application settings with a default of false; the setter writes and saves
        /// only when the value actually changes, so assigning the same value does not trigger a
        /// save.
        /// </summary>
        public bool SortByReportOrder
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.LibraryEditor_SortByReportOrder, false, false); }
            set
            {
                if (value != SortByReportOrder)
                {
                    ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LibraryEditor_SortByReportOrder, value);
                    ApplicationContext.Instance.SaveAppSettings();
                }
            }
        }

		#region Search
		
		
		/// <summary>
		/// Both return null when no specification is loaded, and the search methods iterate them
		/// without checking.
		/// </summary>
		public  Dictionary<string, SegmentDefinition> Segments { get { return SpecificationDefinition == null ? null : SpecificationDefinition.Segments; } }
		public Dictionary<string, FieldDefinition> DataTypes { get { return SpecificationDefinition == null ? null : SpecificationDefinition.Fields; } }

		/// <summary>
		/// Walks every segment and each of its field references, then descends into the field's
		/// data type. For example, the third reference of segment "PID" gives the node "PID.3 -
		/// Name" with the path [segment node, field node].
		/// </summary>
		public List<SearchTreeNodeCollectionResult> SearchSegments(string search)
		{
			List<SearchTreeNodeCollectionResult> results = new List<SearchTreeNodeCollectionResult>();
			// Uppercasing both sides makes the match case-insensitive; an empty search matches
			// every node.
			string upperSearch = search.ToUpper();
			foreach (KeyValuePair<string, SegmentDefinition> segment in Segments)
			{
				SegmentDefinition segment_spec = segment.Value;
				// A segment with a null definition or no field references is skipped entirely,
				// including its own name.
				if (segment_spec != null && segment_spec.FieldReferences != null)
				{
					string segment_node = string.Format("{0} - {1}", segment_spec.Name, segment_spec.LongName);

					if (segment_node.ToUpper().Contains(upperSearch))
						AddResult(results, new List<string> { segment_node }, HL7Type.Segment);//found segment

					List<FieldLink> fields = segment_spec.FieldReferences;
					for (int i = 0; i < fields.Count; i++)
					{
						FieldLink field = fields[i];

						// The number is the one-based position in the reference list, which also
						// becomes the prefix for child nodes.
						string field_link_node = string.Format("{0}.{1}", segment_spec.Name, (i + 1));

						string field_definition_node = string.Format("{0} - {1}", field_link_node, field.Name);

						List<string> path = new List<string> { segment_node, field_definition_node };
						// A parent's match is added before its descendants' matches, so results
						// follow depth-first tree order.
						if (field_definition_node.ToUpper().Contains(upperSearch))
							AddResult(results, path, HL7Type.Field);//found field link

						// Recurse on all child definitions
						results.AddRange(SearchSegmentsFieldsLink(path, field_link_node, field.DataType, upperSearch));
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Extends the dotted prefix one level, so "PID.3" yields "PID.3.1", "PID.3.2" and so on.
		/// Recursion stops when GetField returns null or the type has no references.
		/// </summary>
		public List<SearchTreeNodeCollectionResult> SearchSegmentsFieldsLink(List<string> path, string name, string dataType, string upperSearch)
		{
			List<SearchTreeNodeCollectionResult> results = new List<SearchTreeNodeCollectionResult>();
			FieldDefinition field_spec = SpecificationDefinition.GetField(dataType);
			if (field_spec != null && field_spec.FieldReferences != null)
			{
				List<FieldLink> fields = field_spec.FieldReferences;
				for (int i = 0; i < fields.Count; i++)
				{
					FieldLink field = fields[i];
					string field_link_node = string.Format("{0}.{1}", name, (i + 1));

					string field_definition_node = string.Format("{0} - {1}", field_link_node, field.Name);

					// Each child gets its own copy because AddResult keeps the list itself, and a
					// shared list would change the paths already recorded.
					List<string> path_child = new List<string>(path);
					path_child.Add(field_definition_node);

					if (field_definition_node.ToUpper().Contains(upperSearch))
					{
						// A path of three entries is segment, field, component; anything longer
						// counts as a subcomponent.
						if (path_child.Count == 3)
							AddResult(results, path_child, HL7Type.Component);//found fieldLink for data type of segment field
						else
							AddResult(results, path_child, HL7Type.SubComponent);//found fieldLink deeper than the component level
					}

					// Recurse on all child definitions
					results.AddRange(SearchSegmentsFieldsLink(path_child, field_link_node, field.DataType, upperSearch));
				}
			}
			return results;
		}

		/// <summary>
		/// Works like SearchSegments but starts from each data type, labelled by DataTypeAndName.
		/// The root is reported as Field and its direct children as Component.
		/// </summary>
		public List<SearchTreeNodeCollectionResult> SearchDataTypes(string search)
		{
			List<SearchTreeNodeCollectionResult> results = new List<SearchTreeNodeCollectionResult>();
			string upperSearch = search.ToUpper();
			foreach (KeyValuePair<string, FieldDefinition> data_type in DataTypes)
			{
				FieldDefinition field_spec = data_type.Value;
				if (field_spec != null && field_spec.FieldReferences != null)
				{
					string data_type_name = field_spec.DataTypeAndName;

					if (data_type_name.ToUpper().Contains(upperSearch))
						AddResult(results, new List<string> { data_type_name }, HL7Type.Field);//found data type

					List<FieldLink> fields = field_spec.FieldReferences;
					for (int i = 0; i < fields.Count; i++)
					{
						FieldLink field = fields[i];

						// The prefix uses the bare DataType rather than the display label, so
						// children read like "CX.1 - Name".
						string field_link_node = string.Format("{0}.{1}", field_spec.DataType, (i + 1));

						string field_definition_node = string.Format("{0} - {1}", field_link_node, field.Name);

						List<string> path = new List<string> { data_type_name, field_definition_node };
						if (field_definition_node.ToUpper().Contains(upperSearch))
							AddResult(results, path, HL7Type.Component);//found fieldLink in data type

						// Recurse on all child definitions
						results.AddRange(SearchDataTypesFieldsLink(path, field_link_node, field.DataType, upperSearch));
					}
				}
			}
			return results;
		}

		/// <summary>
		/// Every match below a data type's direct children is reported as SubComponent, however
		/// deep it is.
		/// </summary>
		public List<SearchTreeNodeCollectionResult> SearchDataTypesFieldsLink(List<string> path, string name, string dataType, string upperSearch)
		{
			List<SearchTreeNodeCollectionResult> results = new List<SearchTreeNodeCollectionResult>();
			FieldDefinition field_spec = SpecificationDefinition.GetField(dataType);
			if (field_spec != null && field_spec.FieldReferences != null)
			{
				List<FieldLink> fields = field_spec.FieldReferences;
				for (int i = 0; i < fields.Count; i++)
				{
					FieldLink field = fields[i];
					string field_link_node = string.Format("{0}.{1}", name, (i + 1));

					string field_definition_node = string.Format("{0} - {1}", field_link_node, field.Name);

					List<string> path_child = new List<string>(path);
					path_child.Add(field_definition_node);

					if (field_definition_node.ToUpper().Contains(upperSearch))
						AddResult(results, path_child, HL7Type.SubComponent);//found fieldLink in data type type

					// Recurse on all child definitions
					results.AddRange(SearchDataTypesFieldsLink(path_child, field_link_node, field.DataType, upperSearch));
				}
			}
			return results;
		}

		/// <summary>
		/// Stores the caller's path list by reference without copying it.
		/// </summary>
		private void AddResult(List<SearchTreeNodeCollectionResult> results, List<string> path, HL7Type type)
		{
			SearchTreeNodeCollectionResult result = new SearchTreeNodeCollectionResult();
			result.Path = path;
			result.Type = type;
			results.Add(result);
		}
		
		#endregion
	}
}
