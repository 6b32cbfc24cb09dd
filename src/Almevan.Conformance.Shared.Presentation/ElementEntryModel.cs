/*
 * Wraps one tree tag object, which may be a segment group, a segment or a field, so it can be
 * edited as a row with fixed and custom columns. Field-only values are read from the typed tag,
 * while Ignored, Usage, Min, Max, Name and the custom values are found by reflection on whatever
 * property the tag has. Most setters follow one pattern: stop if read-only, stop if unchanged,
 * write the new value, raise Data_Changed with the old and new values, and write the old value
 * back if a handler sets Cancelled. The previous sequence and segment name are kept so handlers
 * can compare them after a change.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Every getter falls back to a default (0, "0", empty string, UsageType.NONE or null) when the
	/// wrapped object has no matching type or property, so rows of mixed kinds can share one grid.
	/// </summary>
	public class ElementEntryModel : ICustomColumnEntryModel
	{
        /// <summary>
        /// These names go into DataChangedEventArgs and are also passed as the sender, so handlers
        /// can tell which column changed.
        /// </summary>
        public const string PROPERTY_SEQUENCE = "Sequence";
        public const string PROPERTY_IGNORED = "Ignored";
        public const string PROPERTY_LENGTH = "Length";
        public const string PROPERTY_DATATYPE = "DataType";
        public const string PROPERTY_USAGE = "Usage";
        public const string PROPERTY_MAX = "Max";
        public const string PROPERTY_TABLE = "Table";
        public const string PROPERTY_SEGMENTID = "SegmentId";
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_VALIDATION_RULES = "ValidationRules";

		private int _sequence;
		/// <summary>
		/// Moves to the new sequence only after a change that no handler cancelled, so it lags
		/// behind _sequence only while Data_Changed is running.
		/// </summary>
		private int _oldSequence;
		/// <summary>
		/// The wrapped tag; every property works out its type on each call rather than caching it.
		/// </summary>
		private object _element;
        /// <summary>
        /// The segment's link name from the last accepted state, updated only by the Name setter
        /// after a change that was not cancelled.
        /// </summary>
        private string _oldSegmentName; 

		public ElementEntryModel()
		{
		}

		public ElementEntryModel(int sequence, object element, bool isReadOnly)
		{
			_sequence = sequence;
			_oldSequence = sequence;
			_element = element;
			IsReadOnly = isReadOnly;

            // Only segment tags take a starting segment name; groups and fields leave it null.
            SegmentTreeTag tag = _element as SegmentTreeTag;
            if (tag != null && tag.SegmentLink != null)
            {
                _oldSegmentName = tag.SegmentLink.Name;
            }
        }

		public event EventHandler<DataChangedEventArgs> Data_Changed;

		//-----------------------------------------------------------

		public bool IsReadOnly { get; set; }

        //-----------------------------------------------------------

		public bool IsSegmentGroup { get { return _element is SegmentGroupTreeTag; } }

        //-----------------------------------------------------------

		public bool IsSegment { get { return _element is SegmentTreeTag; } }

        //-----------------------------------------------------------

		public bool IsField { get { return _element is FieldTreeTag; } }

        //-----------------------------------------------------------

        public string OldSegmentName { get { return _oldSegmentName; } }

        //-----------------------------------------------------------

        public string SegmentName
        {
            get
            {
                SegmentTreeTag tag = _element as SegmentTreeTag;
                if (tag != null && tag.SegmentLink != null)
                {
                    return tag.SegmentLink.Name;
                }
                return string.Empty;
            }
        }

        //-----------------------------------------------------------

		public int Sequence
		{
			get { return _sequence; }
			set
			{
				if (IsReadOnly)
					return;

				// Setting the same number raises no event and leaves OldSequence unchanged.
				if (value != _sequence)
				{
					int oldValue = _sequence;
					_sequence = value;

                    // The last argument is false for segments and groups and true for fields and
                    // other objects.
                    DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_SEQUENCE, oldValue, _sequence, IsSequencePropagable);
					OnData_Changed(PROPERTY_SEQUENCE, e);
					if (e.Cancelled)
					{
						// Cancellation restores from the event args, so a handler that changes
						// OldValue picks the value that is written back.
						_sequence = (int)e.OldValue;
					}
					else
					{
						_oldSequence = _sequence;
					}
				}
			}
		}

        //-----------------------------------------------------------

		public int OldSequence
		{
			get { return _oldSequence; }
		}

        //-----------------------------------------------------------

		public bool Ignored
		{
			get
			{
				if (_element != null)
				{
					// Any element type with a property named Ignored takes part; the value is cast
					// straight to bool.
					PropertyInfo pInfo = _element.GetType().GetProperty(PROPERTY_IGNORED);
					if (pInfo != null)
					{
						object val = pInfo.GetValue(_element, null);
						if (val != null)
						{
							return (bool)val;
						}
					}
				}
				return false;
			}
			set
			{
				if (IsReadOnly)
					return;

				if (_element != null)
				{
					PropertyInfo pInfo = _element.GetType().GetProperty(PROPERTY_IGNORED);
					if (pInfo != null)
					{
						object oldValue = pInfo.GetValue(_element, null);
						// A null current value always counts as a change, so a null is reported as
						// false in the event's old value.
						if (oldValue == null || value != (bool)oldValue)
						{
                            bool old = oldValue != null ? (bool)oldValue : false;
							// The element is written before the event fires, so handlers already
							// read the new value from the element.
							pInfo.SetValue(_element, value, null);

                            DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_IGNORED, old, value, IsIgnoredPropagable);
							OnData_Changed(PROPERTY_IGNORED, e);
							if (e.Cancelled)
							{
								pInfo.SetValue(_element, e.OldValue, null);
							}
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

		public int Length
		{
			get
			{
				// Only field tags carry a length; segments and groups read 0 and ignore writes.
				FieldTreeTag tag = _element as FieldTreeTag;
				if (tag != null)
				{
					return tag.Length;
				}
				return 0;
			}
			set
			{
				if (IsReadOnly)
					return;

				FieldTreeTag tag = _element as FieldTreeTag;
				if (tag != null)
				{
					if (value != tag.Length)
					{
						int oldValue = tag.Length;
						tag.Length = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_LENGTH, oldValue, tag.Length, IsLengthPropagable);
						OnData_Changed(PROPERTY_LENGTH, e);
						if (e.Cancelled)
						{
							tag.Length = (int)e.OldValue;
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

		public string DataType
		{
			get
			{
				FieldTreeTag tag = _element as FieldTreeTag;
				if (tag != null)
				{
					return tag.DataType;
				}
				return string.Empty;
			}
			set
			{
				if (IsReadOnly)
					return;

				// Segments and groups have no data type, so writes to them do nothing and raise no
				// event.
				FieldTreeTag tag = _element as FieldTreeTag;
				if (tag != null)
				{
					if (value != tag.DataType)
					{
						string oldValue = tag.DataType;
						tag.DataType = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_DATATYPE, oldValue, tag.DataType, IsDataTypePropagable);
						OnData_Changed(PROPERTY_DATATYPE, e);
						if (e.Cancelled)
						{
							tag.DataType = (string)e.OldValue;
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

		public string Usage
		{
			get
			{
				if (_element != null)
				{
					// Usage is read from a reflected property named UsageType and shown as its
					// enum name; without one it reads as NONE.
					PropertyInfo pInfo = _element.GetType().GetProperty("UsageType");
					if (pInfo != null)
					{
						object val = pInfo.GetValue(_element, null);
						if (val != null)
						{
							return val.ToString();
						}
					}
				}
				return UsageType.NONE.ToString();
			}
			set
			{
				if (IsReadOnly)
					return;

				if (_element != null)
				{
					PropertyInfo pInfo = _element.GetType().GetProperty("UsageType");
					if (pInfo != null)
					{
						object val = pInfo.GetValue(_element, null);
						// The comparison is on strings, so setting "R" when the element holds
						// UsageType.R is a no-op.
						if (val == null || value != val.ToString())
						{
							// Both old and new values go through EnumUtil.TryParse with
							// UsageType.O passed as the fallback, so the event carries enum
							// values, not strings.
							UsageType oldUsage = EnumUtil.TryParse<UsageType>(val, UsageType.O);
							UsageType newUsage = EnumUtil.TryParse<UsageType>(value, UsageType.O);
							pInfo.SetValue(_element, newUsage, null);
							// Min is kept in step with usage: for example, switching from O to R
							// writes Min "1" before handlers are told. Other usage values leave
							// Min as it was. The Min setter raises no event of its own.
							if (newUsage == UsageType.R)
							{
								Min = "1";
							}
							else if (newUsage == UsageType.O)
							{
								Min = "0";
							}

							DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_USAGE, oldUsage, newUsage, IsUsagePropagable);
							OnData_Changed(PROPERTY_USAGE, e);
							if (e.Cancelled)
							{
								// On cancellation the old usage is written back and the same Min
								// rule is applied again, so Min returns to "1" or "0" to match it.
								pInfo.SetValue(_element, e.OldValue, null);
								newUsage = (UsageType)e.OldValue;
								if (newUsage == UsageType.R)
								{
									Min = "1";
								}
								else if (newUsage == UsageType.O)
								{
									Min = "0";
								}
							}
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

        public string Min
        {
            get
            {
                // Looks up the reflected Min property twice, once to check it exists and once to
                // read it; with no property or a null value it reads "0".
                if (_element != null && _element.GetType().GetProperty("Min") != null)
                {
                    object val = _element.GetType().GetProperty("Min").GetValue(_element, null);
                    if (val != null)
                    {
                        return val.ToString();
                    }
                }
                return "0";
            }
            set
            {
                if (IsReadOnly)
                    return;

                if (_element != null)
                {
                    PropertyInfo pInfo = _element.GetType().GetProperty("Min");
                    if (pInfo != null)
                    {
                        object oldMin = pInfo.GetValue(_element, null);
                        if (oldMin == null || value != oldMin.ToString())
                        {
                            // Min changes raise no Data_Changed event and cannot be cancelled.
                            pInfo.SetValue(_element, value, null);
                        }
                    }
                }
            }
        }

        //-----------------------------------------------------------

		public string Max
		{
			get
			{
				if (_element != null)
				{
					PropertyInfo pInfo = _element.GetType().GetProperty(PROPERTY_MAX);
					if (pInfo != null)
					{
						object val = pInfo.GetValue(_element, null);
						if (val != null)
						{
							// Stored cardinality is turned into the display form: "*" becomes "Y",
							// "1" becomes an empty string, and anything else such as "3" is shown
							// as is.
							string cardinality = val.ToString();
							switch (cardinality)
							{
								case "*":
								{ 
									return "Y"; 
								}
								case "1":
								{
									return string.Empty;
								}
								default:
								{
									return cardinality;
								}
							}
						}
					}
				}
				// "0" is returned only when the element has no Max property or it holds null.
				return "0";
			}
			set
			{
				if (IsReadOnly)
					return;

				if (_element != null)
				{
					PropertyInfo pInfo = _element.GetType().GetProperty(PROPERTY_MAX);
					if (pInfo != null)
					{
						// Reverses the getter's display mapping before comparing: entering "Y"
						// stores "*", entering an empty string stores "1", and "5" stays "5". A
						// null value is not mapped and passes through as null.
						value = (value == "Y") ? "*" : ((value == string.Empty) ? "1" : value);
						object oldMax = pInfo.GetValue(_element, null);
						if (oldMax == null || value != oldMax.ToString())
						{
							// The event's old and new values are both in stored form, such as "*",
							// not display form.
							string old = oldMax != null ? oldMax.ToString() : null;
							pInfo.SetValue(_element, value, null);

                            DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_MAX, old, value, IsMaxPropagable);
							OnData_Changed(PROPERTY_MAX, e);
							if (e.Cancelled)
							{
								pInfo.SetValue(_element, e.OldValue, null);
							}
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

		public string Table
		{
			get
			{
				FieldTreeTag tag = _element as FieldTreeTag;
				if (tag != null)
				{
					return tag.Table;
				}
				return string.Empty;
			}
			set
			{
				// Null becomes an empty string before the read-only check, so a cleared cell
				// compares against the tag's stored table as an empty string.
				value = (value == null) ? string.Empty : value;

				if (IsReadOnly)
					return;

				FieldTreeTag tag = _element as FieldTreeTag;
				if (tag != null)
				{
					if (value != tag.Table)
					{
						string oldValue = tag.Table;
						tag.Table = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_TABLE, oldValue, tag.Table, IsTablePropagable);
						OnData_Changed(PROPERTY_TABLE, e);
						if (e.Cancelled)
						{
							tag.Table = (string)e.OldValue;
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

		public string SegmentId
		{
			get
			{
				SegmentTreeTag tag = _element as SegmentTreeTag;
				if (tag != null)
				{
					return tag.SegmentId;
				}
				return string.Empty;
			}
			set
			{
				if (IsReadOnly)
					return;

				// Only segment tags have a segment id; for other kinds the setter does nothing.
				SegmentTreeTag tag = _element as SegmentTreeTag;
				if (tag != null)
				{
					if (value != tag.SegmentId)
					{
						string oldValue = tag.SegmentId;
						tag.SegmentId = value;

                        DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_SEGMENTID, oldValue, tag.SegmentId, IsSegmentIdPropagable);
						OnData_Changed(PROPERTY_SEGMENTID, e);
						if (e.Cancelled)
						{
							tag.SegmentId = (string)e.OldValue;
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

		public string Name
		{
			get
			{
				if (_element != null)
				{
					PropertyInfo pInfo = _element.GetType().GetProperty(PROPERTY_NAME);
					if (pInfo != null)
					{
						object val = pInfo.GetValue(_element, null);
						if (val != null)
						{
							return val.ToString();
						}
					}
				}
				return string.Empty;
			}
			set
			{
				if (IsReadOnly)
					return;

				// A null or empty name is ignored outright, so a name can never be cleared through
				// this setter.
				if (_element != null && !string.IsNullOrEmpty(value))
				{
					PropertyInfo pInfo = _element.GetType().GetProperty(PROPERTY_NAME);
					if (pInfo != null)
					{
						object oldName = pInfo.GetValue(_element, null);
						if (oldName == null || value != oldName.ToString())
						{
							string old = oldName != null ? oldName.ToString() : null;
							pInfo.SetValue(_element, value, null);
							// Reads the property back after writing it, and fires the event only
							// if the element really holds a different value. A setter on the
							// element that refuses or rewrites the value can thus suppress the
							// event.
							if ((pInfo.GetValue(_element, null) as string) != old)
							{
                                DataChangedEventArgs e = new DataChangedEventArgs(this, PROPERTY_NAME, old, value, IsNamePropagable);
								OnData_Changed(PROPERTY_NAME, e);
								if (e.Cancelled)
								{
									pInfo.SetValue(_element, e.OldValue, null);
								}
                                else if (IsSegment)
                                {
                                    // Taken from the segment link, not from the value just set, so
                                    // OldSegmentName follows whatever name the link now reports.
                                    _oldSegmentName = SegmentName;
                                }
							}
						}
					}
				}
			}
		}

        //-----------------------------------------------------------

        public List<HL7FieldValidationRule> ValidationRules
        {
            get
            {
                List<HL7FieldValidationRule> validationRules = null;
                // Returns the rules list held by the field's link, not a copy, so callers that
                // change it change the link's list.
                FieldTreeTag tag = _element as FieldTreeTag;
                if (tag != null && tag.FieldLink != null)
                {
                    validationRules = tag.FieldLink.ValidationRules;
                }

                return validationRules;
            }
            set
            {
                // An empty list is stored as null, so later reads give null rather than an empty
                // list.
                value = CollectionUtil.IsNullOrEmpty(value) ? null : value;

                FieldTreeTag tag = _element as FieldTreeTag;
                if (tag != null && tag.FieldLink != null)
                {
                    tag.FieldLink.ValidationRules = value;
                    // Unlike the other setters, this one does not check IsReadOnly, passes the
                    // model itself as sender with a null old value, and does not check Cancelled.
                    OnData_Changed(this, new DataChangedEventArgs(this, PROPERTY_VALIDATION_RULES, null, value));
                }
            }
        }

        //-----------------------------------------------------------

		public void ResetTable()
		{
			FieldTreeTag tag = _element as FieldTreeTag;
			if (tag != null)
			{
				tag.Table = string.Empty;
			}
		}

        //-----------------------------------------------------------

        public object GetElementLink()
        {
            // Tests are done in order group, segment, field; an element of none of these types, or
            // null, yields null.
            if (_element is SegmentGroupTreeTag)
            {
                SegmentGroupTreeTag tag = _element as SegmentGroupTreeTag;
                if (tag != null)
                {
                    return tag.SegmentGroupLink;
                }
            }
            else if (_element is SegmentTreeTag)
            {
                SegmentTreeTag tag = _element as SegmentTreeTag;
                if (tag != null)
                {
                    return tag.SegmentLink;
                }
            }
            else if (_element is FieldTreeTag)
            {
                FieldTreeTag tag = _element as FieldTreeTag;
                if (tag != null)
                {
                    return tag.FieldLink;
                }
            }
            return null;
        }

        //-----------------------------------------------------------

        private void OnData_Changed(object sender, DataChangedEventArgs e)
		{
			// Handlers get the sender exactly as passed by the caller, which for most properties
			// is the property name string rather than this model.
			if (Data_Changed != null)
			{
				Data_Changed(sender, e);
			}
		}

        //-----------------------------------------------------------

		private bool IsSequencePropagable
		{
			get { return !(_element is SegmentGroupTreeTag || _element is SegmentTreeTag); }
		}

        //-----------------------------------------------------------
        private bool IsIgnoredPropagable
		{
			get { return !(_element is SegmentGroupTreeTag || _element is SegmentTreeTag); }
		}

        //-----------------------------------------------------------

		private bool IsLengthPropagable
		{
			get { return true; }
		}

        //-----------------------------------------------------------

		private bool IsDataTypePropagable
		{
			get { return true; }
		}

        //-----------------------------------------------------------

		private bool IsUsagePropagable
		{
			get { return !(_element is SegmentGroupTreeTag || _element is SegmentTreeTag); }
		}

        //-----------------------------------------------------------

		private bool IsMaxPropagable
		{
			get { return !(_element is SegmentGroupTreeTag || _element is SegmentTreeTag); }
		}

        //-----------------------------------------------------------

		private bool IsTablePropagable
		{
			get { return true; }
		}

        //-----------------------------------------------------------

		private bool IsSegmentIdPropagable
		{
			get { return true; }
		}

        //-----------------------------------------------------------

		private bool IsNamePropagable
		{
            get { return !(_element is SegmentGroupTreeTag); }
        }

        //-----------------------------------------------------------

        public Dictionary<string, string> CustomPropertyValues
        {
            // Reflection runs again on every access, and the dictionary returned is the element's
            // own instance, so changes made through it change the element.
            get
            {
                if (_element != null)
                {
                    PropertyInfo pInfo = _element.GetType().GetProperty("CustomPropertyValues");
                    if (pInfo != null)
                    {
                        return pInfo.GetValue(_element, null) as Dictionary<string, string>;
                    }
                }
                return null;
            }
        }

        //-----------------------------------------------------------

        public string GetCustomPropertyValue(string key)
        {
            // A missing dictionary or a missing key both read as an empty string.
            if (CustomPropertyValues != null && CustomPropertyValues.ContainsKey(key))
            {
                return CustomPropertyValues[key];
            }
            return string.Empty;
        }

        //-----------------------------------------------------------

        public void SetCustomPropertyValue(string key, string value)
        {
            if (CustomPropertyValues != null)
            {
                bool addedOrUpdated = false;
                string oldValue = string.Empty;
                // A new key is added only when the value is non-empty; setting an empty value on
                // an absent key raises no event.
                if (!CustomPropertyValues.ContainsKey(key))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        CustomPropertyValues.Add(key, value);
                        addedOrUpdated = true;
                    }
                }
                else
                {
                    oldValue = CustomPropertyValues[key];
                    if (oldValue != value)
                    {
                        // An existing key can be overwritten with an empty string or null, since
                        // it is only compared for inequality.
                        CustomPropertyValues[key] = value;
                        addedOrUpdated = true;
                    }
                }
                if (addedOrUpdated)
                {
                    // The key is used as both the property name and the sender, and propagation is
                    // always false for custom values.
                    DataChangedEventArgs e = new DataChangedEventArgs(this, key, oldValue, value, false);
                    OnData_Changed(key, e);
                    if (e.Cancelled)
                    {
                        // Cancelling writes the old value back instead of removing the entry, so a
                        // key that was just added stays in the dictionary with an empty string.
                        CustomPropertyValues[key] = oldValue;
                    }
                }
            }
        }
    }
}
