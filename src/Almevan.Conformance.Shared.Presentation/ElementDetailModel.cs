/*
 * Wraps one node of a specification tree (a specification, message, segment group, segment or
 * field tag) together with its parent tag, and exposes the node's attributes as properties. Each
 * setter writes the new value onto the tag and raises EntryData_Changed so a handler can veto it
 * through DataChangedEventArgs.Cancelled. On a veto the setter restores the old value; otherwise
 * it calls UpdateSpecification. UpdateSpecification compares the snapshotted old key (segment
 * name, field data type or MsgStructID) with the current one, re-keys or replaces entries in the
 * shared SpecificationDefinition, and then raises Data_Changed. The Enabled, Is and Has flags
 * depend only on the runtime type of the element and on whether a parent exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ElementDetailModel
    {
        /// <summary>
        /// A null _parent changes many rules below: it enables renaming, data type and length
        /// editing, and switches UpdateSpecification from re-keying dictionaries to writing
        /// definitions back under their existing keys.
        /// </summary>
        private object _parent = null;
        private object _element = null;

        /// <summary>
        /// Raised before the change reaches the specification; a handler may set Cancelled on the
        /// args to make the setter roll the tag back. Its sender argument is the property-name
        /// string, not this model.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> EntryData_Changed;
        /// <summary>
        /// Raised only after an uncancelled change has gone through UpdateSpecification, with this
        /// model as sender.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        /// <summary>
        /// These names serve three purposes: the reflection lookup key for Name and Description,
        /// the property name inside DataChangedEventArgs, and the sender passed to
        /// EntryData_Changed.
        /// </summary>
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_IS_TRIGGER_EVENT = "IsTriggerEvent";
        public const string PROPERTY_IS_RESPONSE = "IsResponse";
        public const string PROPERTY_SEGMENT_ID = "SegmentId";
        public const string PROPERTY_TRIGGER_EVENT = "TriggerEvent";
        public const string PROPERTY_RESPONSE = "Response";
        public const string PROPERTY_DESCRIPTION = "Description";
        public const string PROPERTY_DATA_TYPE = "DataType";
        public const string PROPERTY_LENGTH = "Length";
        public const string PROPERTY_BASIC_TYPE = "BasicType";

        /// <summary>
        /// Leaves the element and parent null. The value getters then return empty strings, zero,
        /// false or BasicDataType.ST, and the element-backed setters do nothing.
        /// </summary>
        public ElementDetailModel()
        {
        }

        /// <summary>
        /// Snapshots the element's current key so a later change can be compared against it. A
        /// specification stores its library document name and a message its MsgStructID, whatever
        /// the parent. A segment or field stores its definition name or data type only when there
        /// is no parent; otherwise its snapshot stays null.
        /// </summary>
        public ElementDetailModel(object parent, object element, int sequence, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition, bool editCustomTemplateEnabled, bool isReadOnly)
        {
            _parent = parent;
            _element = element;
            this.Sequence = sequence;
            this.LibraryDocument = libraryDocument;
            this.SpecificationDefinition = specificationDefinition;
            this.EditCustomTemplateEnabled = editCustomTemplateEnabled;
            this.IsReadOnly = isReadOnly;

            if (_element is SpecificationTreeTag)
            {
                SpecificationTreeTag specificationTreeTag = element as SpecificationTreeTag;
                if (specificationTreeTag != null && specificationTreeTag.LibraryDocument != null)
                {
                    _oldSpecificationName = specificationTreeTag.LibraryDocument.Name;
                }
            }
            else if (_element is MessageTreeTag)
            {
                MessageTreeTag messageTreeTag = element as MessageTreeTag;
                if (messageTreeTag != null && messageTreeTag.MessageDefinition != null)
                {
                    _oldMessageMsgStructID = messageTreeTag.MessageDefinition.MsgStructID;
                }
            }
            else if (_parent == null)
            {
                if (_element is SegmentTreeTag)
                {
                    SegmentTreeTag segmentTreeTag = element as SegmentTreeTag;
                    if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                    {
                        _oldSegmentName = segmentTreeTag.SegmentDefinition.Name;
                    }
                }
                else if (_element is FieldTreeTag)
                {
                    FieldTreeTag fieldTreeTag = element as FieldTreeTag;
                    if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null)
                    {
                        _oldFieldDataType = fieldTreeTag.FieldDefinition.DataType;
                    }
                }
            }
        }

        public bool EditCustomTemplateEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Checked at the start of every element-backed setter; when true those setters return
        /// silently and raise no event.
        /// </summary>
        public bool IsReadOnly
        {
            get;
            set;
        }

        public int Sequence
        {
            get;
            set;
        }

        public string ElementTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public LibraryDocument LibraryDocument
        {
            get;
            private set;
        }

        /// <summary>
        /// The specification whose Segments, Fields and Messages dictionaries UpdateSpecification
        /// rewrites. When it is null, edits still reach the tag and Data_Changed still fires, but
        /// no dictionary is touched.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition
        {
            get;
            set;
        }

        public List<string> OtherSpecificationNames
        {
            get;
            set;
        }

        public List<CustomColumn> CustomColumns
        {
            get;
            set;
        }

        public object Parent
        {
            get { return _parent; }
        }

        public object Element
        {
            get { return _element; }
        }

        public bool ElementEnabled
        {
            get
            {
                // True only for a segment group, segment or field that has a parent; specification
                // and message tags always give false.
                return (_parent != null &&
                    (_element is SegmentGroupTreeTag || _element is SegmentTreeTag || _element is FieldTreeTag));
            }
        }

        public bool NameEnabled
        {
            get
            {
                // Specifications and messages can always be renamed; any other element only when
                // it has no parent.
                return (_element is SpecificationTreeTag || _element is MessageTreeTag || _parent == null);
            }
        }

        public bool SegmentIdEnabled
        {
            get
            {
                // Only a segment with no parent; a segment under a parent keeps its id read-only
                // here, although the SegmentId setter itself does not check this.
                return ((_element is SegmentTreeTag && _parent == null));
            }
        }

        public bool MessageTypeEnabled
        {
            get
            {
                return _element is MessageTreeTag;
            }
        }

        public bool TriggerEventEnabled
        {
            get
            {
                // Same test as ResponseEnabled: the element must be a message that is not
                // currently flagged as a response.
                return _element is MessageTreeTag && !(_element as MessageTreeTag).IsResponse;
            }
        }

        public bool ResponseEnabled
        {
            get
            {
                return _element is MessageTreeTag && !(_element as MessageTreeTag).IsResponse;
            }
        }

        public bool DescriptionEnabled
        {
            get
            {
                return true;
            }
        }

        public bool DataTypeEnabled
        {
            get
            {
                // DataTypeEnabled and LengthEnabled share one rule: a field tag with no parent.
                return _element is FieldTreeTag && _parent == null;
            }
        }

        public bool LengthEnabled
        {
            get
            {
                return _element is FieldTreeTag && _parent == null;
            }
        }

        public bool BasicTypeEnabled
        {
            get
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                // Needs a field with no parent and a loaded definition whose FieldReferences is
                // null or empty. For example, a definition listing two FieldReferences gives
                // false.
                if (fieldTreeTag != null && _parent == null && fieldTreeTag.FieldDefinition != null)
                {
                    if (fieldTreeTag.FieldDefinition.FieldReferences == null || fieldTreeTag.FieldDefinition.FieldReferences.Count == 0)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public string Name
        {
            get
            {
                if (_element != null)
                {
                    // Looks up a public property called Name by reflection, so any tag type works;
                    // returns empty when the element, the property or its value is null.
                    PropertyInfo propertyInfo = _element.GetType().GetProperty(ElementDetailModel.PROPERTY_NAME);

                    if (propertyInfo != null)
                    {
                        object value = propertyInfo.GetValue(_element, null);

                        if (value != null)
                        {
                            return value.ToString();
                        }
                    }
                }

                return string.Empty;
            }
            set
            {
                // Ignored when read-only, when the element is null, or when the value is null or
                // empty.
                if (!IsReadOnly)
                {
                    if (_element != null && !string.IsNullOrEmpty(value))
                    {
                        if (_element is SpecificationTreeTag)
                        {
                            // Remove invalid characters and trim "." at the start of the name
                            const string pattern = @"[?:\\\/*""<>|]";
                            // For example "..Lab:Orders?" loses ':' and '?' to give "..LabOrders",
                            // then the leading dots go, leaving "LabOrders". Dots after the first
                            // other character are kept.
                            value = Regex.Replace(value, pattern, string.Empty).TrimStart(new[] { '.' });
                        }

                        PropertyInfo propertyInfo = _element.GetType().GetProperty(ElementDetailModel.PROPERTY_NAME);

                        // Checked again because stripping can leave nothing: "..." or "??" end up
                        // empty and the rename is dropped.
                        if (propertyInfo != null && !string.IsNullOrEmpty(value))
                        {
                            object currentValue = propertyInfo.GetValue(_element, null);

                            // Only a real change goes on; assigning the same text raises no event.
                            if (currentValue == null || value != currentValue.ToString())
                            {
                                string oldValue = currentValue != null ? currentValue.ToString() : null;

                                // The tag is updated before the event so handlers already see the
                                // new name on the element. A veto writes OldValue back, which may
                                // be null if the element had no name.
                                propertyInfo.SetValue(_element, value, null);

                                DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_NAME, oldValue, value, this.IsNamePropagable);

                                OnEntryData_Changed(ElementDetailModel.PROPERTY_NAME, e);

                                if (e.Cancelled)
                                {
                                    propertyInfo.SetValue(_element, e.OldValue, null);
                                    return;
                                }

                                // UpdateSpecification must run while the snapshot still holds the
                                // previous key. The snapshot is refreshed only afterwards, so the
                                // next rename compares against this one.
                                UpdateSpecification(e);
                                if (_element is SpecificationTreeTag)
                                {
                                    _oldSpecificationName = SpecificationName;
                                }

                                // For a segment or field with a parent, SegmentName and
                                // FieldDataType are empty, so the snapshot becomes empty.
                                // UpdateSpecification takes the parent branch for those elements
                                // and does not read it.
                                if (_element is MessageTreeTag)
                                {
                                    _oldMessageMsgStructID = MessageMsgStructID;
                                }
                                else if (_element is SegmentTreeTag)
                                {
                                    _oldSegmentName = SegmentName;
                                }
                                else if (_element is FieldTreeTag)
                                {
                                    _oldFieldDataType = FieldDataType;
                                }
                            }
                        }
                    }
                }
            }
        }

        public bool IsTriggerEvent
        {
            get
            {
                // The inverse of IsResponse: both are stored in the single
                // MessageTreeTag.IsResponse flag, so a non-message element reads false for both.
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                return (messageTreeTag != null && !messageTreeTag.IsResponse);
            }
            set
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                if (!IsReadOnly)
                {
                    if (messageTreeTag != null)
                    {
                        // Old and new values are in trigger-event sense, which is why the rollback
                        // negates OldValue before writing IsResponse. There is no equality check,
                        // so assigning the current value still raises EntryData_Changed.
                        bool oldValue = !messageTreeTag.IsResponse;

                        messageTreeTag.IsResponse = !value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_IS_TRIGGER_EVENT, oldValue, !messageTreeTag.IsResponse, this.IsIsTriggerEventPropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_IS_TRIGGER_EVENT, e);

                        if (e.Cancelled)
                        {
                            messageTreeTag.IsResponse = !(bool)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public bool IsResponse
        {
            get
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                return (messageTreeTag != null && messageTreeTag.IsResponse);
            }
            set
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                if (!IsReadOnly)
                {
                    if (messageTreeTag != null)
                    {
                        // Unlike IsTriggerEvent, the values are in response sense and the rollback
                        // writes OldValue back without negation.
                        bool oldValue = messageTreeTag.IsResponse;

                        messageTreeTag.IsResponse = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_IS_RESPONSE, oldValue, messageTreeTag.IsResponse, this.IsIsResponsePropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_IS_RESPONSE, e);

                        if (e.Cancelled)
                        {
                            messageTreeTag.IsResponse = (bool)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public string SegmentId
        {
            get
            {
                SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;

                if (segmentTreeTag != null)
                {
                    return segmentTreeTag.SegmentId;
                }

                return string.Empty;
            }
            set
            {
                SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;

                if (!IsReadOnly)
                {
                    if (segmentTreeTag != null)
                    {
                        // Any segment tag accepts a new id here, with or without a parent, and
                        // null is stored as given. The change is flagged propagable for every
                        // segment.
                        string oldValue = segmentTreeTag.SegmentId;

                        segmentTreeTag.SegmentId = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_SEGMENT_ID, oldValue, segmentTreeTag.SegmentId, this.IsSegmentIdPropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_SEGMENT_ID, e);

                        if (e.Cancelled)
                        {
                            segmentTreeTag.SegmentId = (string)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public int ReportOrder
        {
            get
            {
                SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;

                if (segmentTreeTag != null)
                {
                    return segmentTreeTag.ReportOrder;
                }

                return 0;
            }
            set
            {
                SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;

                if (!IsReadOnly)
                {
                    if (segmentTreeTag != null)
                    {
                        // Uses the literal "ReportOrder" instead of a constant and always passes
                        // false as the propagable flag; the getter returns 0 for elements that are
                        // not segments.
                        int oldValue = segmentTreeTag.ReportOrder;

                        segmentTreeTag.ReportOrder = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, "ReportOrder", oldValue, segmentTreeTag.ReportOrder, false);

                        OnEntryData_Changed("ReportOrder", e);

                        if (e.Cancelled)
                        {
                            segmentTreeTag.ReportOrder = (int)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public string TriggerEvent
        {
            get
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                if (messageTreeTag != null)
                {
                    return messageTreeTag.TriggerEvent;
                }

                return string.Empty;
            }
            set
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                if (!IsReadOnly)
                {
                    if (messageTreeTag != null)
                    {
                        // As with the other message setters, the value is not compared with the
                        // current one first, and trigger event and response changes are never
                        // flagged propagable.
                        string oldValue = messageTreeTag.TriggerEvent;

                        messageTreeTag.TriggerEvent = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_TRIGGER_EVENT, oldValue, messageTreeTag.TriggerEvent, this.IsTriggerEventPropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_TRIGGER_EVENT, e);

                        if (e.Cancelled)
                        {
                            messageTreeTag.TriggerEvent = (string)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public string Response
        {
            get
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                if (messageTreeTag != null)
                {
                    return messageTreeTag.Response;
                }

                return string.Empty;
            }
            set
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;

                if (!IsReadOnly)
                {
                    if (messageTreeTag != null)
                    {
                        string oldValue = messageTreeTag.Response;

                        messageTreeTag.Response = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_RESPONSE, oldValue, messageTreeTag.Response, this.IsResponsePropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_RESPONSE, e);

                        if (e.Cancelled)
                        {
                            messageTreeTag.Response = (string)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public string Description
        {
            get
            {
                if (_element != null)
                {
                    // Same reflection lookup as Name, so any tag exposing a Description property
                    // is supported.
                    PropertyInfo propertyInfo = _element.GetType().GetProperty(ElementDetailModel.PROPERTY_DESCRIPTION);
                    if (propertyInfo != null)
                    {
                        object value = propertyInfo.GetValue(_element, null);
                        if (value != null)
                        {
                            return value.ToString();
                        }
                    }
                }

                return string.Empty;
            }
            set
            {
                // Trailing CR and LF are stripped before the comparison, so "Note\r\n" matches a
                // stored "Note" and raises nothing. Unlike Name, a null value is accepted and may
                // be stored.
                if (value != null)
                {
                    value = value.TrimEnd(new[] { '\n', '\r' });
                }

                if (!IsReadOnly)
                {
                    if (_element != null)
                    {
                        PropertyInfo propertyInfo = _element.GetType().GetProperty(ElementDetailModel.PROPERTY_DESCRIPTION);

                        if (propertyInfo != null)
                        {
                            object currentValue = propertyInfo.GetValue(_element, null);

                            // When the stored description is null, the change proceeds even if the
                            // new value is also null, because the text comparison only runs
                            // against a non-null current value.
                            if (currentValue == null || value != currentValue.ToString())
                            {
                                string oldValue = currentValue != null ? currentValue.ToString() : null;

                                propertyInfo.SetValue(_element, value, null);

                                DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_DESCRIPTION, oldValue, value, this.IsDescriptionPropagable);

                                OnEntryData_Changed(ElementDetailModel.PROPERTY_DESCRIPTION, e);

                                if (e.Cancelled)
                                {
                                    propertyInfo.SetValue(_element, e.OldValue, null);
                                    return;
                                }

                                UpdateSpecification(e);
                            }
                        }
                    }
                }
            }
        }

        public string DataType
        {
            get
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                if (fieldTreeTag != null)
                {
                    return fieldTreeTag.DataType;
                }

                return string.Empty;
            }
            set
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                if (!IsReadOnly)
                {
                    if (fieldTreeTag != null)
                    {
                        string oldValue = fieldTreeTag.DataType;

                        // Written to the tag's DataType. UpdateSpecification compares the snapshot
                        // with FieldDefinition.DataType through FieldDataType, which is empty for
                        // a field that has a parent.
                        fieldTreeTag.DataType = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_DATA_TYPE, oldValue, fieldTreeTag.DataType, this.IsDataTypePropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_DATA_TYPE, e);

                        if (e.Cancelled)
                        {
                            fieldTreeTag.DataType = (string)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);

                        // Refreshes the data-type snapshot after UpdateSpecification, the same
                        // order Name uses, so the next change compares against this one.
                        if (_element is FieldTreeTag)
                        {
                            _oldFieldDataType = FieldDataType;
                        }
                    }
                }
            }
        }

        public int Length
        {
            get
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                if (fieldTreeTag != null)
                {
                    return fieldTreeTag.Length;
                }

                return 0;
            }
            set
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                if (!IsReadOnly)
                {
                    if (fieldTreeTag != null)
                    {
                        // Length changes are never flagged propagable; the getter returns 0 for
                        // elements that are not fields.
                        int oldValue = fieldTreeTag.Length;

                        fieldTreeTag.Length = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_LENGTH, oldValue, fieldTreeTag.Length, this.IsLengthPropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_LENGTH, e);

                        if (e.Cancelled)
                        {
                            fieldTreeTag.Length = (int)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        public BasicDataType BasicType
        {
            get
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                if (fieldTreeTag != null)
                {
                    return fieldTreeTag.BasicType;
                }

                // Non-field elements report BasicDataType.ST rather than a separate empty value,
                // so ST alone does not show that the element is a field.
                return BasicDataType.ST;
            }
            set
            {
                FieldTreeTag fieldTreeTag = _element as FieldTreeTag;

                if (!IsReadOnly)
                {
                    if (fieldTreeTag != null)
                    {
                        BasicDataType oldValue = fieldTreeTag.BasicType;

                        fieldTreeTag.BasicType = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, ElementDetailModel.PROPERTY_BASIC_TYPE, oldValue, fieldTreeTag.BasicType, this.IsBasicTypePropagable);

                        OnEntryData_Changed(ElementDetailModel.PROPERTY_BASIC_TYPE, e);

                        if (e.Cancelled)
                        {
                            fieldTreeTag.BasicType = (BasicDataType)e.OldValue;
                            return;
                        }

                        UpdateSpecification(e);
                    }
                }
            }
        }

        /// <summary>
        /// Snapshot of the specification name, taken in the constructor and after each rename;
        /// UpdateSpecification does not read it.
        /// </summary>
        private string _oldSpecificationName = null;
        public string OldSpecificationName
        {
            get { return _oldSpecificationName; }
        }

        public string SpecificationName
        {
            get
            {
                SpecificationTreeTag specificationTreeTag = _element as SpecificationTreeTag;
                // Empty when the element is not a specification or has no library document.
                if (specificationTreeTag != null && specificationTreeTag.LibraryDocument != null)
                {
                    return specificationTreeTag.LibraryDocument.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Previous MsgStructID, the key of the Messages dictionary, compared with
        /// MessageMsgStructID to decide whether that dictionary must be re-keyed.
        /// </summary>
        private string _oldMessageMsgStructID = null;
        public string OldMessageMsgStructID
        {
            get { return _oldMessageMsgStructID; }
        }

        public string MessageMsgStructID
        {
            get
            {
                MessageTreeTag messageTreeTag = _element as MessageTreeTag;
                if (messageTreeTag != null && messageTreeTag.MessageDefinition != null)
                {
                    return messageTreeTag.MessageDefinition.MsgStructID;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Previous segment definition name, the key of the Segments dictionary; the constructor
        /// sets it only for segments without a parent.
        /// </summary>
        private string _oldSegmentName = null;
        public string OldSegmentName
        {
            get { return _oldSegmentName; }
        }

        public string SegmentName
        {
            get
            {
                // Empty for a segment that has a parent, which keeps the re-key test in
                // UpdateSpecification from ever firing for it.
                if (_parent == null)
                {
                    SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;
                    if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                    {
                        return segmentTreeTag.SegmentDefinition.Name;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Previous FieldDefinition.DataType, the key of the Fields dictionary; the constructor
        /// sets it only for fields without a parent.
        /// </summary>
        private string _oldFieldDataType;

        public string OldFieldDataType
        {
            get { return _oldFieldDataType; }
        }

        public string FieldDataType
        {
            get
            {
                // Empty for a field that has a parent, for the same reason as SegmentName.
                if (_parent == null)
                {
                    FieldTreeTag fieldTreeTag = _element as FieldTreeTag;
                    if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null)
                    {
                        return fieldTreeTag.FieldDefinition.DataType;
                    }
                }
                return string.Empty;
            }
        }

        public bool IsSpecification
        {
            get
            {
                return _element is SpecificationTreeTag;
            }
        }

        public bool IsMessage
        {
            get
            {
                return _element is MessageTreeTag;
            }
        }

        public bool IsSegmentGroup
        {
            get
            {
                return _element is SegmentGroupTreeTag;
            }
        }

        public bool IsSegment
        {
            get
            {
                return _element is SegmentTreeTag;
            }
        }

        public bool IsField
        {
            get
            {
                return _element is FieldTreeTag;
            }
        }

        public bool HasTriggerEvent
        {
            get
            {
                // HasTriggerEvent and HasResponse are true for any message, whereas
                // TriggerEventEnabled and ResponseEnabled also require that it is not a response.
                return _element is MessageTreeTag;
            }
        }

        public bool HasSegmentId
        {
            get
            {
                return _element is SegmentTreeTag;
            }
        }

        public bool HasResponse
        {
            get
            {
                return _element is MessageTreeTag;
            }
        }

        private void OnEntryData_Changed(object sender, DataChangedEventArgs e)
        {
            // Handlers run synchronously, so they can set Cancelled before the calling setter
            // checks it.
            if (EntryData_Changed != null)
            {
                EntryData_Changed.Invoke(sender, e);
            }
        }

        private void OnData_Changed(object sender, DataChangedEventArgs e)
        {
            if (Data_Changed != null)
            {
                Data_Changed.Invoke(sender, e);
            }
        }

        /// <summary>
        /// The propagable flags go in the last DataChangedEventArgs argument and depend only on
        /// element type and parent, never on the value. A name change is propagable only for a
        /// segment with no parent.
        /// </summary>
        private bool IsNamePropagable
        {
            get
            {
                return _element is SegmentTreeTag && _parent == null;
            }
        }

        private bool IsIsTriggerEventPropagable
        {
            get
            {
                return false;
            }
        }

        private bool IsIsResponsePropagable
        {
            get
            {
                return false;
            }
        }

        private bool IsSegmentIdPropagable
        {
            get
            {
                // True for any segment, whether or not it has a parent.
                return _element is SegmentTreeTag;
            }
        }

        private bool IsTriggerEventPropagable
        {
            get
            {
                return false;
            }
        }

        private bool IsResponsePropagable
        {
            get
            {
                return false;
            }
        }

        private bool IsDescriptionPropagable
        {
            get
            {
                // True for any segment and for a field that has a parent; a field without a parent
                // gives false.
                return _element is SegmentTreeTag || (_element is FieldTreeTag && _parent != null);
            }
        }

        private bool IsDataTypePropagable
        {
            get
            {
                // Data type and basic type changes are flagged propagable for every element, while
                // length, trigger event, response and message direction changes never are.
                return true;
            }
        }

        private bool IsLengthPropagable
        {
            get
            {
                return false;
            }
        }

        private bool IsBasicTypePropagable
        {
            get
            {
                return true;
            }
        }

        private void UpdateSpecification(DataChangedEventArgs e)
        {
            // Does nothing, not even Data_Changed, when the args are null or cancelled. Otherwise
            // it syncs the specification if there is one and then raises Data_Changed.
            if (e != null && !e.Cancelled)
            {
                if (this.SpecificationDefinition != null)
                {
                    // With no parent, a segment or field change can alter the dictionary key
                    // itself; with a parent, the edited definition object is stored back under its
                    // existing key.
                    if (_parent == null)
                    {
                        if (_element is SegmentTreeTag)
                        {
                            // All three conditions must hold. For example, renaming segment ZPI to
                            // ZPX rebuilds Segments keyed by each definition's current Name, so
                            // the entry formerly under "ZPI" sits under "ZPX". Then both names are
                            // passed to UpdateSegmentReferenceName. If two definitions now share a
                            // name, ToDictionary throws ArgumentException after the tag has
                            // already changed.
                            if (!string.IsNullOrEmpty(_oldSegmentName) && !string.IsNullOrEmpty(SegmentName) && _oldSegmentName != SegmentName)
                            {
                                this.SpecificationDefinition.Segments = this.SpecificationDefinition.Segments.Values.ToDictionary(p => p.Name, p => p);
                                this.SpecificationDefinition.UpdateSegmentReferenceName(_oldSegmentName, SegmentName);
                            }
                        }
                        else if (_element is FieldTreeTag)
                        {
                            // Same pattern for fields, keyed by DataType: a change from one data
                            // type to another rebuilds Fields and passes both types to
                            // UpdateFieldReferenceDataType. A duplicate data type makes
                            // ToDictionary throw.
                            if (!string.IsNullOrEmpty(_oldFieldDataType) && !string.IsNullOrEmpty(FieldDataType) && _oldFieldDataType != FieldDataType)
                            {
                                this.SpecificationDefinition.Fields = this.SpecificationDefinition.Fields.Values.ToDictionary(p => p.DataType, p => p);
                                this.SpecificationDefinition.UpdateFieldReferenceDataType(_oldFieldDataType, FieldDataType);
                            }
                        }
                    }
                    else
                    {
                        // Messages are re-keyed only in this branch, for elements with a parent. A
                        // message without a parent takes the first branch, where no case matches,
                        // so Messages is left as is.
                        if (_element is MessageTreeTag)
                        {
                            if (!string.IsNullOrEmpty(_oldMessageMsgStructID) && !string.IsNullOrEmpty(MessageMsgStructID) && _oldMessageMsgStructID != MessageMsgStructID)
                            {
                                this.SpecificationDefinition.Messages = this.SpecificationDefinition.Messages.Values.ToDictionary(p => p.MsgStructID, p => p);
                            }
                        }
                        else if (_element is SegmentTreeTag)
                        {
                            SegmentTreeTag segmentTreeTag = _element as SegmentTreeTag;
                            if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                            {
                                // A segment under a parent is written back only when the
                                // specification already has an entry for its name, so no new key
                                // is added here.
                                if (SpecificationDefinition.ContainsSegment(segmentTreeTag.SegmentDefinition.Name))
                                {
                                    SpecificationDefinition.Segments[segmentTreeTag.SegmentDefinition.Name] = segmentTreeTag.SegmentDefinition;
                                }
                            }
                        }
                        else if (_parent is SegmentTreeTag)
                        {
                            SegmentTreeTag segmentTreeTag = _parent as SegmentTreeTag;
                            if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                            {
                                SpecificationDefinition.Segments[segmentTreeTag.SegmentDefinition.Name] = segmentTreeTag.SegmentDefinition;
                            }
                        }
                        else if (_parent is FieldTreeTag)
                        {
                            FieldTreeTag fieldTreeTag = _parent as FieldTreeTag;
                            if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null)
                            {
                                SpecificationDefinition.Fields[fieldTreeTag.FieldDefinition.DataType] = fieldTreeTag.FieldDefinition;
                            }
                        }
                    }
                }

                // Runs even when SpecificationDefinition is null, so listeners hear of every
                // uncancelled change.
                OnData_Changed(this, e);
            }
        }
    }
}
