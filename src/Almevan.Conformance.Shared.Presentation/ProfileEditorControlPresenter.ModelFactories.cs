/*
 * Builds the models and settings that the profile editor's actions hand to dialogs: selector lists
 * for segments and data types, and the Excel column layout and filter or table objects for
 * importing tables. It also works out an element's position among its parent's children from the
 * two tree tags. The selector builders read the SpecificationDefinition reached from a tree node
 * and return null when there is none. The import helpers turn a user's ImportTablesSelection into
 * the objects that are keyed by table ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.Table;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.HL7.Comparison;

namespace Almevan.Conformance.Shared.Presentation
{
    public partial class ProfileEditorControlPresenter : BaseEditorControlPresenter
    {
        #region Create

        /// <summary>
        /// Returns null when the node gives no specification definition. Otherwise it lists every
        /// segment, shown through the resource format with name and long name, and sorted by that
        /// text.
        /// </summary>
        private LibraryElementSelectorModel CreateSegmentLibraryElementSelectorModel(TreeNode node, bool selectElement)
        {
            SpecificationDefinition specificationDefinition = node.GetSpecificationDefinition();

            if (specificationDefinition != null)
            {
                LibraryElementSelectorModel libraryElementSelectorModel = new LibraryElementSelectorModel
                {
                    SelectElement = selectElement,
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlLibraryElementSelectorSegment"),
                };
                string segmentNameTextFormat = ResourceUtil.GetResource(_resourceManager, "lblSegmentNameTextFormat");
                // The sort key is the formatted display string, not the segment name itself.
                libraryElementSelectorModel.Elements.AddRange(specificationDefinition.Segments.Values.Select(entry => new KeyValuePair<string, object>(string.Format(segmentNameTextFormat, entry.Name, entry.LongName), entry)).OrderBy(entry => entry.Key));

                // The message is chosen by whether any segment was listed, so an empty
                // specification gets the "no segment" text.
                if (libraryElementSelectorModel.ContainsElement)
                {
                    libraryElementSelectorModel.Message = ResourceUtil.GetResource(_resourceManager, "msgLibraryElementSelectorSegment");
                }
                else
                {
                    libraryElementSelectorModel.Message = ResourceUtil.GetResource(_resourceManager, "msgLibraryElementSelector_NoSegment");
                }

                return libraryElementSelectorModel;
            }

            return null;
        }

        /// <summary>
        /// Lists the field definitions returned by GetMissingBasicFieldDefinitions for the
        /// specification's fields, shown as data type and name and sorted by that text. Unlike the
        /// segment model, the message is the same whether or not the list is empty.
        /// </summary>
        private LibraryElementSelectorModel CreateDataTypeLibraryElementSelectorModel(TreeNode node, bool selectElement)
        {
            SpecificationDefinition specificationDefinition = node.GetSpecificationDefinition();

            if (specificationDefinition != null)
            {
                LibraryElementSelectorModel libraryElementSelectorModel = new LibraryElementSelectorModel
                {
                    SelectElement = selectElement,
                    Title = ResourceUtil.GetResource(_resourceManager, "ttlLibraryElementSelectorDataType"),
                    Message = ResourceUtil.GetResource(_resourceManager, "msgLibraryElementSelectorDataType")
                };
                string fieldNameTextFormat = ResourceUtil.GetResource(_resourceManager, "lblFieldNameTextFormat");
                List<FieldDefinition> fieldDefinitions = SpecificationDefinitionUtil.GetMissingBasicFieldDefinitions(specificationDefinition.Fields.Values.ToList());
                libraryElementSelectorModel.Elements.AddRange(fieldDefinitions.Select(entry => new KeyValuePair<string, object>(string.Format(fieldNameTextFormat, entry.DataType, entry.Name), entry)).OrderBy(entry => entry.Key));
                return libraryElementSelectorModel;
            }
            return null;
        }

        #endregion // Create

        #region GetZeroBasedSequence

        /// <summary>
        /// Gives the child's position in the parent's reference list. Tag pairs that don't match a
        /// case below return 0.
        /// </summary>
        private static int GetZeroBasedSequence(object tag, object parentTag)
        {
            if (tag is SegmentTreeTag segmentTreeTag)
            {
                if (parentTag is MessageTreeTag messageTreeTag)
                {
                    // Parent is Message Definition
                    if (messageTreeTag.MessageDefinition != null)
                    {
                        // Under a message, 0 is kept for the message's single SegmentReference,
                        // and entries in the list are shifted up by one. For example, a match at
                        // list index 2 returns 3, and no match (-1) returns 0.
                        if (messageTreeTag.MessageDefinition.ContainsSegmentReference && messageTreeTag.MessageDefinition.SegmentReference == segmentTreeTag.SegmentLink)
                        {
                            return 0;
                        }
                        else if (messageTreeTag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences)
                        {
                            return messageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.FindIndex(entry => entry.IsSegmentReference && entry.SegmentReference == segmentTreeTag.SegmentLink) + 1;
                        }
                    }
                }
                else if (parentTag is SegmentGroupTreeTag segmentGroupTreeTag)
                {
                    // Parent is SegmentGroup definition
                    if (segmentGroupTreeTag.SegmentGroupLink != null)
                    {
                        if (segmentGroupTreeTag.SegmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
                        {
                            // Under a segment group there is no shift. A match at index 2 returns
                            // 2, and no match returns -1.
                            return segmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.FindIndex(entry => entry.IsSegmentReference && entry.SegmentReference == segmentTreeTag.SegmentLink);
                        }
                    }
                }
            }
            else if (tag is SegmentGroupTreeTag secondSegmentGroupTreeTag)
            {
                if (parentTag is MessageTreeTag parentMessageTreeTag)
                {
                    // Parent is Message Definition
                    if (parentMessageTreeTag.MessageDefinition != null)
                    {
                        if (parentMessageTreeTag.MessageDefinition.ContainsSegmentGroupOrSegmentReferences)
                        {
                            // Segment groups use the same shift by one under a message as segments
                            // do.
                            return parentMessageTreeTag.MessageDefinition.SegmentGroupOrSegmentReferences.FindIndex(entry => entry.IsSegmentGroupReference && entry.SegmentGroupReference == secondSegmentGroupTreeTag.SegmentGroupLink) + 1;
                        }
                    }
                }
                else if (parentTag is SegmentGroupTreeTag parentSegmentGroupTreeTag)
                {
                    // Parent is SegmentGroup definition
                    if (parentSegmentGroupTreeTag.SegmentGroupLink != null)
                    {
                        if (parentSegmentGroupTreeTag.SegmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
                        {
                            return parentSegmentGroupTreeTag.SegmentGroupLink.SegmentGroupOrSegmentReferences.FindIndex(entry => entry.IsSegmentGroupReference && entry.SegmentGroupReference == secondSegmentGroupTreeTag.SegmentGroupLink);
                        }
                    }
                }
            }
            else if (tag is FieldTreeTag fieldTreeTag)
            {
                if (parentTag is SegmentTreeTag segmentDefinitionTreeTag)
                {
                    // Segment definition is the parent
                    if (segmentDefinitionTreeTag.SegmentDefinition != null)
                    {
                        if (segmentDefinitionTreeTag.SegmentDefinition.ContainsFieldReference)
                        {
                            // Fields use IndexOf on the parent's field references, with no shift.
                            // A field that is not found gives -1.
                            return segmentDefinitionTreeTag.SegmentDefinition.FieldReferences.IndexOf(fieldTreeTag.FieldLink);
                        }
                    }
                }
                else if (parentTag is FieldTreeTag parentFieldTreeTag)
                {
                    // Field Definition is the parent
                    if (parentFieldTreeTag.FieldDefinition != null)
                    {
                        if (parentFieldTreeTag.FieldDefinition.ContainsFieldReference)
                        {
                            return parentFieldTreeTag.FieldDefinition.FieldReferences.IndexOf(fieldTreeTag.FieldLink);
                        }
                    }
                }
            }
            return 0;
        }

        #endregion // GetZeroBasedSequence

        #region Import

        /// <summary>
        /// The column layout used to read tables from a spreadsheet. Description, value and comment
        /// sit in columns 1, 2 and 3, and data starts at row 2. Column names come from shared UI
        /// resources.
        /// </summary>
        private List<ImportTableInfosExcelColumn> CreateDefaultImportConfigurations()
        {
            string descriptionColumnName = ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblTableImportColumnMapping_Description");
            string valueColumnName = ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblTableImportColumnMapping_Value");
            string commentColumnName = ResourceUtil.GetResource(Almevan.Shared.UI.Resources.Resource.ResourceManager, "lblTableImportColumnMapping_Comment");

            List<ImportTableInfosExcelColumn> defaultExcelHeaders = new List<ImportTableInfosExcelColumn>
            {
                new ImportTableInfosExcelColumn
                {
                    ColumnName = descriptionColumnName,
                    ColumnIndex = 1,
                    StartRowIndex = 2
                },
                new ImportTableInfosExcelColumn
                {
                    ColumnName = valueColumnName,
                    ColumnIndex = 2,
                    StartRowIndex = 2
                },
                new ImportTableInfosExcelColumn
                {
                    ColumnName = commentColumnName,
                    ColumnIndex = 3,
                    StartRowIndex = 2
                }
            };

            // The built-in list is passed as the default for the ExcelTableColumnMapping setting,
            // and the returned list is used.
            return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<List<ImportTableInfosExcelColumn>>(AppSettingType.ExcelTableColumnMapping, defaultExcelHeaders, true);
        }

        /// <summary>
        /// Every selected table becomes a filter entry keyed by its Id. A duplicate Id makes
        /// ToDictionary throw ArgumentException.
        /// </summary>
        private SimpleSpecificationFilter CreateSpecificationFilterFromImportTablesSelection(ImportTablesSelection selection)
        {
            return new SimpleSpecificationFilter
            {
                ImportMode = selection.ImportMode,
                Tables = selection.Tables.ToDictionary(x => x.Id, x => new SimpleTableFilter(x, true))
            };
        }

        /// <summary>
        /// Builds a table library from the selected tables, keyed by Id. Duplicate Ids make
        /// ToDictionary throw, as in the filter builder.
        /// </summary>
        private TableLibrary CreateTableLibraryFromImportTablesSelection(ImportTablesSelection selection)
        {
            return new TableLibrary
            {
                TableEntries = selection.Tables.ToDictionary(x => x.Id, x => x)
            };
        }

        #endregion // Import
    }
}
