/*
 * Holds the editable de-identification rules as two binding lists: explicit segment/field
 * positions and whole data types. It forwards list and item edits as two change events. It
 * converts the rules back to entity objects and expands enabled data types into fields through the
 * specification. The remaining methods use SpecificationDefinition to build labels and drop-down
 * choices for the editor rows; without a specification they fall back to empty labels or plain
 * numbers 1 to 99.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class DeIdentificationSettingsModel
    {
        #region Fields

        /// <summary>
        /// Both lists are hooked to their ListChanged handlers from construction, and again
        /// whenever a property setter replaces them.
        /// </summary>
        private BindingList<DeIdentificationFieldModel> _fields;
        private BindingList<DeIdentificationDataTypeModel> _dataTypes;
        /// <summary>
        /// Cache for SelectedMessages; null means it is rebuilt from Messages on the next read.
        /// </summary>
        private List<Message.Message> _selectedMessages;

        #endregion

        #region Events

        /// <summary>
        /// Sender is the changed item model for an item edit, or the string "Fields" for a change
        /// to the list itself.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentificationField_Changed;
        /// <summary>
        /// Sender is the changed item model for an item edit, or the string "DataTypes" for a
        /// change to the list itself.
        /// </summary>
        public event EventHandler<EventArgs> DeIdentificationDataType_Changed;

        #endregion

        #region Constructors

        /// <summary>
        /// Hooking ListChanged before anything is added means every later Add passes through the
        /// list handlers, which subscribe to each item's Data_Changed.
        /// </summary>
        public DeIdentificationSettingsModel()
        {
            _fields = new BindingList<DeIdentificationFieldModel>();
            _fields.ListChanged += DeIdentificationFieldModelList_ListChanged;
            _dataTypes = new BindingList<DeIdentificationDataTypeModel>();
            _dataTypes.ListChanged += DeIdentificationDataTypeModelList_ListChanged;
        }

        /// <summary>
        /// Each entity is wrapped in a model. The adds trigger the list handlers, but nothing can
        /// subscribe to this instance's events yet, so no event goes out. A null list leaves that
        /// side empty.
        /// </summary>
        public DeIdentificationSettingsModel(List<DeIdentificationField> fields, List<DeIdentificationDataType> dataTypes) : this()
        {
            if (fields != null)
                foreach (DeIdentificationField field in fields)
                    _fields.Add(new DeIdentificationFieldModel(field));

            if (dataTypes != null)
                foreach (DeIdentificationDataType dataType in dataTypes)
                    _dataTypes.Add(new DeIdentificationDataTypeModel(dataType));
        }
        #endregion

        #region Private handlers

        void DeIdentificationFieldModel_DataChanged(object sender, DataChangedEventArgs e)
        {
            OnDeIdentificationField_Changed(sender, e);
        }

        void DeIdentificationDataTypeModel_DataChanged(object sender, DataChangedEventArgs e)
        {
            OnDeIdentificationDataType_Changed(sender, e);
        }

        private void DeIdentificationFieldModelList_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ItemChanged notifications are skipped; item edits reach listeners through each
            // item's Data_Changed instead. Adds, removals and resets re-hook all items and raise
            // one list-level event.
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                if (_fields != null)
                    foreach (DeIdentificationFieldModel field in _fields)
                    {
                        // Removing before adding keeps exactly one subscription per item, even
                        // though the whole list is re-walked on every change. For example, after
                        // three adds the first item is still hooked once.
                        field.Data_Changed -= DeIdentificationFieldModel_DataChanged;
                        field.Data_Changed += DeIdentificationFieldModel_DataChanged;
                    }

                OnDeIdentificationField_Changed("Fields", e);
            }
        }

        private void DeIdentificationDataTypeModelList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType != ListChangedType.ItemChanged)
            {
                if (_dataTypes != null)
                    foreach (DeIdentificationDataTypeModel dataType in _dataTypes)
                    {
                        dataType.Data_Changed -= DeIdentificationDataTypeModel_DataChanged;
                        dataType.Data_Changed += DeIdentificationDataTypeModel_DataChanged;
                    }

                OnDeIdentificationDataType_Changed("DataTypes", e);
            }
        }

        #endregion

        #region Properties

        public bool AlreadyLoad { get; set; }

        public LibraryDocument LibraryDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }
        public List<DeIdentificationField> FieldReferences { get; set; }
        public List<DeIdentificationDataType> DataTypeReferences { get; set; }

        /// <summary>
        /// Assigning the same instance does nothing. A new list is hooked and its current items are
        /// subscribed, but the assignment itself raises no change event.
        /// </summary>
        public BindingList<DeIdentificationFieldModel> Fields
        {
            get => _fields;
            set
            {
                if (value != _fields)
                {
                    _fields = value;

                    // The removal first avoids a double subscription when the new list had been
                    // hooked here before.
                    _fields.ListChanged -= DeIdentificationFieldModelList_ListChanged;
                    _fields.ListChanged += DeIdentificationFieldModelList_ListChanged;

                    foreach (DeIdentificationFieldModel field in _fields)
                    {
                        field.Data_Changed -= DeIdentificationFieldModel_DataChanged;
                        field.Data_Changed += DeIdentificationFieldModel_DataChanged;
                    }
                }
            }
        }

        public BindingList<DeIdentificationDataTypeModel> DataTypes
        {
            get => _dataTypes;
            set
            {
                if (value != _dataTypes)
                {
                    _dataTypes = value;
                    // The removal first avoids a double subscription when the new list had been
                    // hooked here before.
                    _dataTypes.ListChanged -= DeIdentificationDataTypeModelList_ListChanged;
                    _dataTypes.ListChanged += DeIdentificationDataTypeModelList_ListChanged;

                    foreach (DeIdentificationDataTypeModel dataType in _dataTypes)
                    {
                        dataType.Data_Changed -= DeIdentificationDataTypeModel_DataChanged;
                        dataType.Data_Changed += DeIdentificationDataTypeModel_DataChanged;
                    }
                }
            }
        }

        public LogReferenceSelectionModel LogReferenceSelection { get; set; }

        public List<Message.Message> Messages { get; set; }
        public HashSet<string> SegmentNames { get; set; }

        /// <summary>
        /// Built on first read as a new Message made from each entry of Messages, so later changes
        /// to Messages are not seen until the setter assigns null. Null or empty Messages gives an
        /// empty list.
        /// </summary>
        public List<Message.Message> SelectedMessages
        {
            get
            {
                if (_selectedMessages == null)
                    _selectedMessages = Messages != null && Messages.Count > 0 ? Messages.Select(m => new Message.Message(m)).ToList() : new List<Message.Message>();
                return _selectedMessages;
            }

            set => _selectedMessages = value;
        }

        public List<List<Field>> ReferenceFields { get; set; }

        public List<List<Field>> CopyFields { get; set; }
        public List<List<object>> ElementList { get; set; }

        public SplittedResultsFileModel SplittedResultsFile { get; set; }

        #endregion

        #region Public methods

        /// <summary>
        /// Converts each model with GetObjectFromModel, in list order. A null list gives an empty
        /// result.
        /// </summary>
        public List<DeIdentificationField> GetDeIdentificationFieldObjectFromModel()
        {
            List<DeIdentificationField> fields = new List<DeIdentificationField>();
            if (_fields != null)
                foreach (DeIdentificationFieldModel field in _fields)
                {
                    fields.Add(field.GetObjectFromModel());
                }
            return fields;
        }

        /// <summary>
        /// Converts each data-type model with GetObjectFromModel, in list order. A null list gives
        /// an empty result.
        /// </summary>
        public List<DeIdentificationDataType> GetDeIdentificationDataTypeObjectFromModel()
        {
            List<DeIdentificationDataType> fields = new List<DeIdentificationDataType>();
            if (_dataTypes != null)
                foreach (DeIdentificationDataTypeModel field in _dataTypes)
                {
                    fields.Add(field.GetObjectFromModel());
                }
            return fields;
        }

        /// <summary>
        /// Fields expanded from data types come first, then the explicit fields. Nothing is merged,
        /// so a position given both ways appears twice.
        /// </summary>
        public List<DeIdentificationField> GetAllGeneratedDeIdentificationFields()
        {
            List<DeIdentificationField> generatedFields = new List<DeIdentificationField>();

            // The expansion needs all three: the data types, the specification, and the segment
            // names present in the messages. When any is null, only explicit fields are returned.
            if (DataTypes != null && SpecificationDefinition != null && SegmentNames != null)
            {
                // Only enabled rows with a data type set take part, converted to entities for the
                // specification lookup.
                List<DeIdentificationDataType> inclusiveDataTypes = DataTypes.Where(dataTypeModel => dataTypeModel.Enabled && !String.IsNullOrEmpty(dataTypeModel.DataType)).Select(dataTypeModel => dataTypeModel.GetObjectFromModel()).ToList();

                generatedFields.AddRange(DeIdentificationDataType.GetDeIdenticationFields(SpecificationDefinition, inclusiveDataTypes, SegmentNames));
            }

            if (Fields != null)
                foreach (DeIdentificationFieldModel field in Fields)
                    if (field.Enabled && !String.IsNullOrEmpty(field.Segment))
                    {
                        DeIdentificationField deIdentificationField = field.GetObjectFromModel();

                        generatedFields.Add(deIdentificationField);
                    }

            return generatedFields;
        }

        public bool ContainsDataElement(DeIdentificationField toFind)
        {
            // True when GetEquivalentDataElement finds an entity-equal row.
            return GetEquivalentDataElement(toFind)!=null;
        }

        public string GetAvailableFieldName(string desiredName)
        {
            // The field entities are upcast to DeIdentificationFieldBase, which GetAvailableName
            // works on, and that method derives a name from desiredName.
            return GetDeIdentificationFieldObjectFromModel().Select<DeIdentificationField, DeIdentificationFieldBase>(field => field).ToList().GetAvailableName(desiredName);
        }

        public DeIdentificationField GetEquivalentDataElement(DeIdentificationField toFind)
        {
            if (toFind == null || Fields == null || Fields.Count == 0)
                return null;

            // Each row is compared through its entity's Equals. The returned value comes from a
            // second GetObjectFromModel call on the match; null when nothing matches.
            return Fields.FirstOrDefault(x => x.GetObjectFromModel().Equals(toFind))?.GetObjectFromModel();
        }

        public bool ContainsDataTypeElement(DeIdentificationDataType toFind)
        {
            return GetEquivalentDataTypeElement(toFind) != null;
        }

        public DeIdentificationDataType GetEquivalentDataTypeElement(DeIdentificationDataType toFind)
        {
            if (toFind == null || DataTypes == null || DataTypes.Count == 0)
                return null;

            // Each row is compared through its entity's Equals. The returned value comes from a
            // second GetObjectFromModel call on the match; null when nothing matches.
            return DataTypes.FirstOrDefault(x => x.GetObjectFromModel().Equals(toFind))?.GetObjectFromModel();
        }

        /// <summary>
        /// Takes zero-based indexes and compares them with the models' one-based values; -1 for
        /// component or sub-component means "none" and is compared unshifted. For example, ("PID",
        /// 2, 0, -1) matches a row with FieldValue 3, ComponentValue 1 and SubComponentValue -1.
        /// </summary>
        public bool ContainsDataElement(string segment, int field, int component, int subComponent)
        {
            if (Fields == null || Fields.Count == 0)
                return false;

            return Fields.Any(p => p.Segment == segment && p.FieldValue == field + 1 && p.ComponentValue == (component == -1 ? -1 : component + 1) && p.SubComponentValue == (subComponent == -1 ? -1 : subComponent + 1));
        }

        /// <summary>
        /// Builds a label such as "5 - Name" from the one-based value and the specification's name.
        /// Returns empty when the specification or field is missing or the name is empty.
        /// </summary>
        public string GetFieldName(DeIdentificationFieldModel field)
        {
            if (SpecificationDefinition != null && field != null)
            {
                string fieldName = SpecificationDefinition.GetFieldName(field.Segment, field.FieldValue);
                if (!String.IsNullOrEmpty(fieldName))
                    return $"{field.FieldValue} - {fieldName}";
            }
            return String.Empty;
        }

        public string GetComponentName(DeIdentificationFieldModel field)
        {
            if (SpecificationDefinition != null && field != null)
            {
                string fieldName = SpecificationDefinition.GetComponentName(field.Segment, field.FieldValue, field.ComponentValue);
                if (!String.IsNullOrEmpty(fieldName))
                    return $"{field.ComponentValue} - {fieldName}";
            }
            return String.Empty;
        }

        public string GetSubComponentName(DeIdentificationFieldModel field)
        {
            if (SpecificationDefinition != null && field != null)
            {
                string fieldName = SpecificationDefinition.GetSubComponentName(field.Segment, field.FieldValue, field.ComponentValue, field.SubComponentValue);
                if (!String.IsNullOrEmpty(fieldName))
                    return $"{field.SubComponentValue} - {fieldName}";
            }
            return String.Empty;
        }

        /// <summary>
        /// Drop-down choices for the field column of row filterIndex. Each field the specification
        /// lists for the row's segment is labelled with its one-based position.
        /// </summary>
        public List<string> GetPossibleField(int filterIndex)
        {
            List<string> possibleFields = new List<string>();
            if (SpecificationDefinition != null && Fields != null && Fields.Count > filterIndex)
            {
                DeIdentificationFieldModel field = Fields[filterIndex];
                if (!String.IsNullOrEmpty(field.Segment))
                {
                    SegmentDefinition segmentDefinition = SpecificationDefinition.GetSegment(field.Segment);
                    if (segmentDefinition != null && segmentDefinition.FieldReferences != null)
                    {
                        for (int i = 0; i < segmentDefinition.FieldReferences.Count; i++)
                        {
                            possibleFields.Add((i + 1) + " - " + segmentDefinition.FieldReferences[i].Name);
                        }
                    }
                }
            }

            // Without a specification, a valid row, a segment or a known segment definition, plain
            // numbers "1" to "99" (99 entries) are offered instead.
            if (possibleFields.Count == 0)
            {
                for (int i = 1; i < 100; i++)
                {
                    possibleFields.Add(i.ToString());
                }
            }

            return possibleFields;
        }

        /// <summary>
        /// Choices for the component column: the row's one-based FieldValue selects the field
        /// definition, whose data type supplies the components. For example, FieldValue 3 reads
        /// FieldReferences[2].
        /// </summary>
        public List<string> GetPossibleComponent(int filterIndex)
        {
            List<string> possibleFields = new List<string>();
            if (SpecificationDefinition != null && Fields != null && Fields.Count > filterIndex)
            {
                DeIdentificationFieldModel field = Fields[filterIndex];
                if (!String.IsNullOrEmpty(field.Segment) && field.FieldValue > 0)
                {
                    SegmentDefinition segmentDefinition = SpecificationDefinition.GetSegment(field.Segment);
                    // The count check keeps FieldValue - 1 inside the segment's field list.
                    // Out-of-range values fall back to the numbered choices.
                    if (segmentDefinition != null && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field.FieldValue - 1)
                    {
                        FieldDefinition dataTypeDefinition = SpecificationDefinition.GetField(segmentDefinition.FieldReferences[field.FieldValue - 1].DataType);
                        if (dataTypeDefinition != null && dataTypeDefinition.FieldReferences != null)
                        {
                            for (int i = 0; i < dataTypeDefinition.FieldReferences.Count; i++)
                            {
                                possibleFields.Add((i + 1) + " - " + dataTypeDefinition.FieldReferences[i].Name);
                            }
                        }
                    }
                }
            }

            if (possibleFields.Count == 0)
            {
                for (int i = 1; i < 100; i++)
                {
                    possibleFields.Add(i.ToString());
                }
            }

            return possibleFields;
        }

        /// <summary>
        /// Walks two levels: the field's data type gives the component, and that component's data
        /// type gives the sub-components listed here. Both one-based values are shifted to indexes
        /// and range-checked.
        /// </summary>
        public List<string> GetPossibleSubComponent(int filterIndex)
        {
            List<string> possibleFields = new List<string>();
            if (SpecificationDefinition != null && Fields != null && Fields.Count > filterIndex)
            {
                DeIdentificationFieldModel field = Fields[filterIndex];
                if (!String.IsNullOrEmpty(field.Segment) && field.FieldValue > 0 && field.ComponentValue > 0)
                {
                    SegmentDefinition segmentDefinition = SpecificationDefinition.GetSegment(field.Segment);
                    if (segmentDefinition != null && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field.FieldValue - 1)
                    {
                        FieldDefinition dataTypeDefinitionComp1 = SpecificationDefinition.GetField(segmentDefinition.FieldReferences[field.FieldValue - 1].DataType);
                        if (dataTypeDefinitionComp1 != null && dataTypeDefinitionComp1.FieldReferences != null && dataTypeDefinitionComp1.FieldReferences.Count > field.ComponentValue - 1)
                        {
                            FieldDefinition dataTypeDefinitionComp2 = SpecificationDefinition.GetField(dataTypeDefinitionComp1.FieldReferences[field.ComponentValue - 1].DataType);
                            if (dataTypeDefinitionComp2 != null && dataTypeDefinitionComp2.FieldReferences != null)
                            {
                                for (int i = 0; i < dataTypeDefinitionComp2.FieldReferences.Count; i++)
                                {
                                    possibleFields.Add((i + 1) + " - " + dataTypeDefinitionComp2.FieldReferences[i].Name);
                                }
                            }
                        }
                    }
                }
            }

            if (possibleFields.Count == 0)
            {
                for (int i = 1; i < 100; i++)
                {
                    possibleFields.Add(i.ToString());
                }
            }

            return possibleFields;
        }

        /// <summary>
        /// Label such as "2 - Name" for a data-type row's component, or empty when the
        /// specification or the name is missing.
        /// </summary>
        public string GetDataTypeElementComponentName(DeIdentificationDataTypeModel dataTypeElement)
        {
            if (SpecificationDefinition != null && dataTypeElement != null)
            {
                string dataTypeElementName = SpecificationDefinition.GetDataTypeElementComponentName(dataTypeElement.DataType, dataTypeElement.ComponentValue);
                if (!string.IsNullOrEmpty(dataTypeElementName))
                    return $"{dataTypeElement.ComponentValue} - {dataTypeElementName}";
            }
            return String.Empty;
        }

        /// <summary>
        /// Choices for a data-type row: the components of its data type, labelled from 1, or "1" to
        /// "99" when the data type is unknown.
        /// </summary>
        public List<string> GetPossibleDataTypeElementComponent(int filterIndex)
        {
            List<string> possibleFields = new List<string>();
            if (SpecificationDefinition != null && DataTypes != null && DataTypes.Count > filterIndex)
            {
                DeIdentificationDataTypeModel dataTypeElement = DataTypes[filterIndex];
                if (!String.IsNullOrEmpty(dataTypeElement.DataType))
                {
                    FieldDefinition dataTypeDefinition = SpecificationDefinition.GetField(dataTypeElement.DataType);
                    if (dataTypeDefinition != null && dataTypeDefinition.FieldReferences != null)
                    {
                        for (int i = 0; i < dataTypeDefinition.FieldReferences.Count; i++)
                        {
                            possibleFields.Add((i + 1) + " - " + dataTypeDefinition.FieldReferences[i].Name);
                        }
                    }
                }
            }

            if (possibleFields.Count == 0)
            {
                for (int i = 1; i < 100; i++)
                {
                    possibleFields.Add(i.ToString());
                }
            }

            return possibleFields;
        }

        /// <summary>
        /// Clearing a binding list raises a Reset change, so each cleared list fires its list-level
        /// change event.
        /// </summary>
        public void ClearDataAndDataTypeElements()
        {
            if (_fields != null)
                _fields.Clear();
            if (_dataTypes != null)
                _dataTypes.Clear();
        }

        #endregion

        #region EventHandler's handlers

        /// <summary>
        /// Passes on the sender it was given: an item model or the list name string.
        /// </summary>
        private void OnDeIdentificationField_Changed(object sender, EventArgs e)
        {
            if (DeIdentificationField_Changed != null)
                DeIdentificationField_Changed.Invoke(sender, e);
        }

        private void OnDeIdentificationDataType_Changed(object sender, EventArgs e)
        {
            if (DeIdentificationDataType_Changed != null)
                DeIdentificationDataType_Changed.Invoke(sender, e);
        }

        #endregion
    }
}
