/*
 * Wraps one tree-tag object (a segment group, segment or field tag) as an editable row for a
 * custom-column grid. Each property reads from the wrapped tag, either through a typed cast to
 * FieldTreeTag or SegmentTreeTag, or by reflection on a property name, so any tag type that
 * exposes that name takes part. Setters do nothing when IsReadOnly is set. Otherwise they write
 * the new value, raise Data_Changed with the old value, the new value and a propagable flag, and
 * restore the old value from the event args if a handler sets Cancelled. IsPropertyPropagable
 * finds the private Is{Name}Propagable properties by building their names, so those names must
 * stay in step with the PROPERTY_ constants.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using System.Reflection;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ElementChildrenEntryModel : ICustomColumnEntryModel
    {
        /// <summary>
        /// Raised synchronously by the Sequence, Ignore, Length, DataType, Usage, Max, Table,
        /// SegmentId and Name setters and by SetCustomPropertyValue, after the new value is already
        /// written. The sender argument is the property name or custom key, not the model; the
        /// model travels inside the event args. Min, IsGroup and ResetTable never raise it.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        /// <summary>
        /// Current position of the row. It is kept here, not on the tag, so it is independent of
        /// the wrapped element and works even when that element is null.
        /// </summary>
        private int _sequence;
        /// <summary>
        /// Moves to match _sequence only after an uncancelled change, so a Data_Changed handler
        /// that reads OldSequence still sees the position from before the edit.
        /// </summary>
        private int _oldSequence;
        private object _element;
        /// <summary>
        /// Snapshot of SegmentLink.Name, taken in the constructor and refreshed only after an
        /// uncancelled Name change on a segment. It stays null for groups, fields and segments
        /// without a link.
        /// </summary>
        private string _oldSegmentName;

        /// <summary>
        /// These strings are sent as the property name in every event. PROPERTY_MAX and
        /// PROPERTY_NAME are also used as reflection lookup names on the tag, and
        /// IsPropertyPropagable turns each one into "Is" + name + "Propagable".
        /// </summary>
        public const string PROPERTY_SEQUENCE = "Sequence";
        public const string PROPERTY_IGNORE = "Ignore";
        public const string PROPERTY_LENGTH = "Length";
        public const string PROPERTY_DATATYPE = "DataType";
        public const string PROPERTY_USAGE = "Usage";
        public const string PROPERTY_MAX = "Max";
        public const string PROPERTY_ISGROUP = "IsGroup";
        public const string PROPERTY_TABLE = "Table";

        public const string PROPERTY_SEGMENTID = "SegmentId";
        public const string PROPERTY_NAME = "Name";

        /// <summary>
        /// With no element, the getters fall back to their defaults: empty strings, false, 0, Usage
        /// CE, Min and Max "0", and a null CustomPropertyValues. The only setter that still does
        /// anything is Sequence, because it never touches the element.
        /// </summary>
        public ElementChildrenEntryModel()
        {
        }

        /// <summary>
        /// The sequence is stored as both the current and the old value, so OldSequence equals
        /// Sequence until the first accepted change.
        /// </summary>
        public ElementChildrenEntryModel(int sequence, object element, bool isReadOnly)
        {
            _sequence = sequence;
            _oldSequence = sequence;
            _element = element;
            IsReadOnly = isReadOnly;

            // Only segment tags with a non-null SegmentLink get a name snapshot. Every other
            // element leaves OldSegmentName null rather than empty.
            var tag = _element as SegmentTreeTag;
            if (tag != null && tag.SegmentLink != null)
            {
                _oldSegmentName = tag.SegmentLink.Name;
            }
        }

        public bool IsReadOnly { get; set; }

        public object TreeTag
        {
            get { return _element; }
        }

        #region ICustomColumnEntryModel

        public bool IsSegmentGroup
        {
            get { return _element is SegmentGroupTreeTag; }
        }

        public bool IsSegment
        {
            get { return _element is SegmentTreeTag; }
        }

        public bool IsField
        {
            get { return _element is FieldTreeTag; }
        }

        public string OldSegmentName
        {
            get { return _oldSegmentName; }
        }

        /// <summary>
        /// Reads the live link name each time, unlike OldSegmentName, which is a snapshot.
        /// Comparing the two after an edit shows whether the segment's name has moved.
        /// </summary>
        public string SegmentName
        {
            get
            {
                var tag = _element as SegmentTreeTag;
                if (tag != null && tag.SegmentLink != null)
                {
                    return tag.SegmentLink.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Looked up by reflection on every access, so each call to GetCustomPropertyValue or
        /// SetCustomPropertyValue repeats the lookup. The result is null when the tag has no such
        /// property or its value is not a Dictionary&lt;string, string&gt;, because of the as-cast.
        /// </summary>
        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_element != null)
                {
                    var propertyInfo = _element.GetType().GetProperty("CustomPropertyValues");
                    if (propertyInfo != null)
                    {
                        return propertyInfo.GetValue(_element, null) as Dictionary<string, string>;
                    }
                }

                return null;
            }
        }

        public int Sequence
        {
            get
            {
                return _sequence;
            }

            set
            {
                // Equal values are skipped, so setting the same sequence twice raises no event.
                if (!IsReadOnly && value != _sequence)
                {
                    var oldSequence = _sequence;
                    _sequence = value;

                    DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_SEQUENCE, oldSequence, _sequence, IsSequencePropagable);
                    OnData_Changed(PROPERTY_SEQUENCE, e);
                    // A cancel restores the value from the event args and returns before
                    // _oldSequence is updated. For example, changing 3 to 5 and cancelling leaves
                    // both fields at 3.
                    if (e.Cancelled)
                    {
                        _sequence = (int)e.OldValue;
                        return;
                    }

                    _oldSequence = _sequence;
                }
            }
        }

        public int OldSequence
        {
            get
            {
                return _oldSequence;
            }
        }

        /// <summary>
        /// The getter and setter both reach the tag's "Ignored" property by reflection. A missing
        /// property or a null value reads as false.
        /// </summary>
        public bool Ignore
        {
            get
            {
                if (_element != null)
                {
                    var propertyInfo = _element.GetType().GetProperty("Ignored");
                    if (propertyInfo != null)
                    {
                        var ignore = propertyInfo.GetValue(_element, null);
                        if (ignore != null)
                        {
                            return (bool)ignore;
                        }
                    }
                }
                return false;
            }

            set
            {
                if (!IsReadOnly)
                {
                    if (_element != null)
                    {
                        var propertyInfo = _element.GetType().GetProperty("Ignored");
                        if (propertyInfo != null)
                        {
                            var oldIgnore = propertyInfo.GetValue(_element, null);
                            // A null stored value always counts as a change, even when the new
                            // value is false. In that case the event reports false as the old
                            // value.
                            if (oldIgnore == null || value != (bool)oldIgnore)
                            {
                                bool ignoreValue = oldIgnore != null ? (bool)oldIgnore : false;

                                propertyInfo.SetValue(_element, value, null);

                                DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_IGNORE, ignoreValue, value, IsIgnorePropagable);
                                OnData_Changed(PROPERTY_IGNORE, e);
                                if (e.Cancelled)
                                {
                                    propertyInfo.SetValue(_element, e.OldValue, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies to field tags only. Other elements read 0 and ignore writes, which raise no
        /// event either.
        /// </summary>
        public int Length
        {
            get
            {
                FieldTreeTag tag = _element as FieldTreeTag;
                if (tag != null)
                {
                    return tag.Length;
                }

                return 0;
            }

            set
            {
                var tag = _element as FieldTreeTag;
                if (!IsReadOnly && tag != null && value != tag.Length)
                {
                    var oldLength = tag.Length;
                    tag.Length = value;

                    DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_LENGTH, oldLength, tag.Length, IsLengthPropagable);
                    OnData_Changed(PROPERTY_LENGTH, e);
                    // Example: changing Length from 10 to 20 and cancelling writes 10 back to the
                    // tag. The event has then reported a change that did not persist.
                    if (e.Cancelled)
                    {
                        tag.Length = (int)e.OldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Applies to field tags only. Other elements read an empty string and ignore writes.
        /// </summary>
        public string DataType
        {
            get
            {
                var tag = _element as FieldTreeTag;
                if (tag != null)
                {
                    return tag.DataType;
                }

                return string.Empty;
            }

            set
            {
                var tag = _element as FieldTreeTag;
                if (!IsReadOnly && tag != null && value != tag.DataType)
                {
                    var oldDataType = tag.DataType;
                    tag.DataType = value;

                    DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_DATATYPE, oldDataType, tag.DataType, IsDataTypePropagable);
                    OnData_Changed(PROPERTY_DATATYPE, e);
                    if (e.Cancelled)
                    {
                        tag.DataType = (string)e.OldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Read through a "UsageType" property found by reflection. When that property is missing
        /// or null, the getter reports CE.
        /// </summary>
        public string Usage
        {
            get
            {
                if (_element != null)
                {
                    var propertyInfo = _element.GetType().GetProperty("UsageType");
                    if (propertyInfo != null)
                    {
                        var usage = propertyInfo.GetValue(_element, null);
                        if (usage != null)
                        {
                            return usage.ToString();
                        }
                    }
                }
                return UsageType.CE.ToString();
            }

            set
            {
                if (!IsReadOnly)
                {
                    if (_element != null)
                    {
                        var propertyInfo = _element.GetType().GetProperty("UsageType");
                        if (propertyInfo != null)
                        {
                            var oldUsage = propertyInfo.GetValue(_element, null);
                            if (oldUsage == null || value != oldUsage.ToString())
                            {
                                // Both the old and the new usage go through EnumUtil.TryParse with
                                // O as the fallback. So a text that does not parse as a UsageType
                                // is stored as O, and Min is then set to "0".
                                UsageType oldUsageValue = EnumUtil.TryParse<UsageType>(oldUsage, UsageType.O);
                                UsageType newUsageValue = EnumUtil.TryParse<UsageType>(value, UsageType.O);
                                propertyInfo.SetValue(_element, newUsageValue, null);

                                // Min follows usage before the event fires: R forces "1" and O
                                // forces "0". Any other usage leaves Min as it was.
                                if (newUsageValue == UsageType.R)
                                {
                                    Min = "1";
                                }
                                else if (newUsageValue == UsageType.O)
                                {
                                    Min = "0";
                                }

                                DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_USAGE, oldUsageValue, newUsageValue, IsUsagePropagable);
                                OnData_Changed(PROPERTY_USAGE, e);
                                // On cancel, the old usage is restored and Min is derived again
                                // from it. Min is reset only when the restored usage is R or O;
                                // otherwise it keeps whatever the forward step wrote.
                                if (e.Cancelled)
                                {
                                    propertyInfo.SetValue(_element, e.OldValue, null);
                                    var u = (UsageType)e.OldValue;

                                    if (u == UsageType.R)
                                    {
                                        Min = "1";
                                    }
                                    else if (u == UsageType.O)
                                    {
                                        Min = "0";
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reached by reflection on a "Min" property. A missing property or a null value reads as
        /// "0".
        /// </summary>
        public string Min
        {
            get
            {
                if (_element != null && _element.GetType().GetProperty("Min") != null)
                {
                    var min = _element.GetType().GetProperty("Min").GetValue(_element, null);
                    if (min != null)
                    {
                        return min.ToString();
                    }
                }
                return "0";
            }
            // Unlike the other setters, this one raises no Data_Changed event. Changes made here,
            // including those Usage makes, are invisible to handlers.
            set
            {
                if (!IsReadOnly)
                {
                    if (_element != null)
                    {
                        var propertyInfo = _element.GetType().GetProperty("Min");
                        if (propertyInfo != null)
                        {
                            var oldMin = propertyInfo.GetValue(_element, null);
                            if (oldMin == null || value != oldMin.ToString())
                            {
                                propertyInfo.SetValue(_element, value, null);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The getter maps the stored cardinality to grid text: "*" shows as "Y", "1" shows as
        /// empty, and any other value shows as stored. A tag without a Max property shows "0".
        /// </summary>
        public string Max
        {
            get
            {
                if (_element != null)
                {
                    var propertyInfo = _element.GetType().GetProperty(PROPERTY_MAX);
                    if (propertyInfo != null)
                    {
                        var max = propertyInfo.GetValue(_element, null);
                        if (max != null)
                        {
                            var m = max.ToString();
                            switch (m)
                            {
                                case "*": return "Y";
                                case "1": return string.Empty;
                                default: return m;
                            }
                        }
                    }
                }
                return "0";
            }
            set
            {
                if (!IsReadOnly)
                {
                    if (_element != null)
                    {
                        var propertyInfo = _element.GetType().GetProperty(PROPERTY_MAX);
                        if (propertyInfo != null)
                        {
                            // This is the reverse of the getter's mapping. Entering "Y" stores "*"
                            // and entering empty stores "1", so a value read from the grid and
                            // written back compares equal and raises no event.
                            value = value == "Y" ? "*" : value == string.Empty ? "1" : value;
                            var oldMax = propertyInfo.GetValue(_element, null);
                            if (oldMax == null || value != oldMax.ToString())
                            {
                                // The event carries stored values, not display values. Changing
                                // "1" to "Y" reports "1" → "*".
                                var oldMaxValue = oldMax != null ? oldMax.ToString() : null;

                                propertyInfo.SetValue(_element, value, null);

                                DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_MAX, oldMaxValue, value, IsMaxPropagable);
                                OnData_Changed(PROPERTY_MAX, e);
                                if (e.Cancelled)
                                {
                                    propertyInfo.SetValue(_element, e.OldValue, null);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows "Y" only for segment-group tags. The setter discards whatever it is given, and no
        /// IsIsGroupPropagable exists, so IsPropertyPropagable("IsGroup") returns false.
        /// </summary>
        public string IsGroup
        {
            get
            {
                if (_element is SegmentGroupTreeTag)
                {
                    return "Y";
                }
                return string.Empty;
            }

            set
            {
            }
        }

        public string Table
        {
            get
            {
                var tag = _element as FieldTreeTag;
                if (tag != null)
                {
                    return tag.Table;
                }

                return string.Empty;
            }

            set
            {
                // Null is turned into an empty string before the comparison, so clearing a field
                // that already holds an empty table raises no event.
                value = value == null ? string.Empty : value;

                var tag = _element as FieldTreeTag;
                if (!IsReadOnly && tag != null && value != tag.Table)
                {
                    var oldTable = tag.Table;
                    tag.Table = value;

                    DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_TABLE, oldTable, tag.Table, IsTablePropagable);
                    OnData_Changed(PROPERTY_TABLE, e);
                    if (e.Cancelled)
                    {
                        tag.Table = (string)e.OldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Applies to segment tags only. Other elements read an empty string and ignore writes.
        /// </summary>
        public string SegmentId
        {
            get
            {
                var tag = _element as SegmentTreeTag;
                if (tag != null)
                {
                    return tag.SegmentId;
                }

                return string.Empty;
            }

            set
            {
                var tag = _element as SegmentTreeTag;
                if (!IsReadOnly && tag != null && value != tag.SegmentId)
                {
                    var oldSegmentId = tag.SegmentId;
                    tag.SegmentId = value;

                    DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_SEGMENTID, oldSegmentId, tag.SegmentId, IsSegmentIdPropagable);
                    OnData_Changed(PROPERTY_SEGMENTID, e);
                    if (e.Cancelled)
                    {
                        tag.SegmentId = (string)e.OldValue;
                    }
                }
            }
        }

        /// <summary>
        /// Read and written through a "Name" property found by reflection, so it works for any tag
        /// type that exposes one.
        /// </summary>
        public string Name
        {
            get
            {
                if (_element != null)
                {
                    var propertyInfo = _element.GetType().GetProperty(PROPERTY_NAME);
                    if (propertyInfo != null)
                    {
                        var name = propertyInfo.GetValue(_element, null);
                        if (name != null)
                        {
                            return name.ToString();
                        }
                    }
                }
                return string.Empty;
            }

            set
            {
                if (!IsReadOnly)
                {
                    // A null or empty value is ignored, so this setter can never clear a name.
                    if (_element != null && !string.IsNullOrEmpty(value))
                    {
                        var propertyInfo = _element.GetType().GetProperty(PROPERTY_NAME);
                        if (propertyInfo != null)
                        {
                            var oldName = propertyInfo.GetValue(_element, null);
                            if (oldName == null || value != oldName.ToString())
                            {
                                var oldNameValue = oldName != null ? oldName.ToString() : null;

                                propertyInfo.SetValue(_element, value, null);

                                DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_NAME, oldNameValue, value, IsNamePropagable);
                                OnData_Changed(PROPERTY_NAME, e);
                                if (e.Cancelled)
                                {
                                    propertyInfo.SetValue(_element, e.OldValue, null);
                                }
                                else if (IsSegment)
                                {
                                    _oldSegmentName = SegmentName;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears the field's table directly. It skips the IsReadOnly check and raises no event, so
        /// handlers are not told about it.
        /// </summary>
        public void ResetTable()
        {
            var tag = _element as FieldTreeTag;
            if (tag != null)
            {
                tag.Table = string.Empty;
            }
        }

        /// <summary>
        /// Returns the link object that matches the tag's kind. A null element or any other type
        /// yields null.
        /// </summary>
        public object GetElementLink()
        {
            if (_element is SegmentGroupTreeTag)
            {
                SegmentGroupTreeTag collectionTag = _element as SegmentGroupTreeTag;
                if (collectionTag != null)
                {
                    return collectionTag.SegmentGroupLink;
                }
            }
            else if (_element is SegmentTreeTag)
            {
                SegmentTreeTag segmentTag = _element as SegmentTreeTag;
                if (segmentTag != null)
                {
                    return segmentTag.SegmentLink;
                }
            }
            else if (_element is FieldTreeTag)
            {
                FieldTreeTag fieldTag = _element as FieldTreeTag;
                if (fieldTag != null)
                {
                    return fieldTag.FieldLink;
                }
            }

            return null;
        }

        /// <summary>
        /// A missing dictionary and a missing key both return an empty string, which is the same
        /// result as a key stored with an empty value.
        /// </summary>
        public string GetCustomPropertyValue(string key)
        {
            if (CustomPropertyValues != null && CustomPropertyValues.ContainsKey(key))
            {
                return CustomPropertyValues[key];
            }

            return string.Empty;
        }

        /// <summary>
        /// Has three outcomes: a new key is added only when the value is non-empty, an empty value
        /// removes an existing key, and a different value replaces it. IsReadOnly is not checked
        /// here.
        /// </summary>
        public void SetCustomPropertyValue(string key, string value)
        {
            if (CustomPropertyValues != null)
            {
                bool datachanged = false;
                // Stays empty when the key was absent, so adding "a" under a new key reports "" →
                // "a".
                string oldValue = string.Empty;
                bool hadKey = CustomPropertyValues.ContainsKey(key);

                if (!CustomPropertyValues.ContainsKey(key))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        CustomPropertyValues.Add(key, value);
                        datachanged = true;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        oldValue = CustomPropertyValues[key];
                        CustomPropertyValues.Remove(key);
                        datachanged = true;
                    }
                    else
                    {
                        oldValue = CustomPropertyValues[key];
                        if (oldValue != value)
                        {
                            CustomPropertyValues[key] = value;
                            datachanged = true;
                        }
                    }
                }

                if (datachanged)
                {
                    // Custom keys are never propagable. The key itself serves as the property name
                    // and as the sender.
                    DataChangedEventArgs e = new DataChangedEventArgs(this, key, oldValue, value, false);
                    OnData_Changed(key, e);
                    if (e.Cancelled)
                    {
                        // Rollback depends on whether the key existed before the call. For
                        // example, cancelling the addition of a new key removes it again, and
                        // cancelling a removal puts the old value back.
                        if (hadKey)
                        {
                            CustomPropertyValues[key] = oldValue;
                        }
                        else
                        {
                            CustomPropertyValues.Remove(key);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Example: "Length" becomes "IsLengthPropagable", which is found among the private
        /// instance properties and returns true. Unknown names and custom keys find no property and
        /// return false.
        /// </summary>
        public bool IsPropertyPropagable(string propertyName)
        {
            propertyName = string.Format("Is{0}Propagable", propertyName);
            PropertyInfo p = GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.GetProperty);
            return p != null && (bool)p.GetValue(this, null);
        }

        #endregion

        #region Private

        /// <summary>
        /// Does nothing when there are no subscribers. In that case nothing can set Cancelled, so
        /// every change stands.
        /// </summary>
        private void OnData_Changed(object sender, DataChangedEventArgs e)
        {
            if (Data_Changed != null)
            {
                Data_Changed(sender, e);
            }
        }

        /// <summary>
        /// False for groups and segments, so a sequence change spreads only for field tags, other
        /// tag types or a null element. The Ignore, Usage and Max flags below follow the same rule.
        /// </summary>
        private bool IsSequencePropagable
        {
            get
            {
                return !(_element is SegmentGroupTreeTag) && !(_element is SegmentTreeTag);
            }
        }

        private bool IsIgnorePropagable
        {
            get
            {
                return !(_element is SegmentGroupTreeTag) && !(_element is SegmentTreeTag);
            }
        }

        /// <summary>
        /// Field-level attributes (Length, DataType, Table), and SegmentId as well, are always
        /// reported as propagable, whatever the element type.
        /// </summary>
        private bool IsLengthPropagable
        {
            get
            {
                return true;
            }
        }

        private bool IsDataTypePropagable
        {
            get
            {
                return true;
            }
        }

        private bool IsUsagePropagable
        {
            get
            {
                return !(_element is SegmentGroupTreeTag) && !(_element is SegmentTreeTag);
            }
        }

        private bool IsMaxPropagable
        {
            get
            {
                return !(_element is SegmentGroupTreeTag) && !(_element is SegmentTreeTag);
            }
        }

        private bool IsTablePropagable
        {
            get
            {
                return true;
            }
        }

        private bool IsSegmentIdPropagable
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Only segment groups block the spread of a name change; segments and fields allow it.
        /// </summary>
        private bool IsNamePropagable
        {
            get
            {
                return !(_element is SegmentGroupTreeTag);
            }
        }

        #endregion
    }
}
