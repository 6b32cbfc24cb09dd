/*
 * Provides three parts of an HL7 message comparison: a base for comparison rows that flag
 * differing properties and keep tooltips and custom column values, a context that indexes element
 * values per message side, and a container for two messages with their differences and string
 * parts. The context must be filled through AddElement for both sides before FindSimilarValue
 * runs, because FindSimilarValue only reads those indexes. FindSimilarValue then changes value
 * differences in place when the same value occurs somewhere else in the other message.
 */
namespace Almevan.Shared.HL7
{
    using System.Collections.Generic;

    /// <summary>
    /// Base for rows that show comparison results in custom columns; derived classes supply the
    /// custom value store, and the difference and tooltip collections are created on first use.
    /// </summary>
    public abstract class BaseComparisonEntry : ICustomColumnEntryModel
    {
        private HashSet<string> _propertyDifferences;
        private Dictionary<string, string> _propertyToolTips;

        public bool IsDifferent { get; set; }

        /// <summary>
        /// Created on first read, so this getter never returns null and callers can add to it
        /// directly.
        /// </summary>
        public HashSet<string> PropertyDifferences
        {
            get
            {
                if (_propertyDifferences == null)
                {
                    _propertyDifferences = new HashSet<string>();
                }

                return _propertyDifferences;
            }
        }

        public Dictionary<string, string> PropertyToolTips
        {
            get
            {
                if (_propertyToolTips == null)
                {
                    _propertyToolTips = new Dictionary<string, string>();
                }

                return _propertyToolTips;
            }
        }

        /// <summary>
        /// Checks the backing fields before the properties so that asking does not create empty
        /// collections; &amp;&amp; binds tighter than ||, so either collection being non-empty is
        /// enough.
        /// </summary>
        public bool ContainsProperty => _propertyDifferences != null && PropertyDifferences.Count > 0 ||
                                        _propertyToolTips != null && PropertyToolTips.Count > 0;

        public bool IsPropertyDifferent(string property) => PropertyDifferences.Contains(property);

        public bool IsPropertyToolTipExists(string property) => PropertyToolTips.ContainsKey(property);

        /// <summary>
        /// Returns null rather than throwing when no tooltip was stored for the property.
        /// </summary>
        public string GetPropertyToolTip(string property) => IsPropertyToolTipExists(property) ? PropertyToolTips[property] : null;

        /// <summary>
        /// May be null; both GetCustomPropertyValue and SetCustomPropertyValue then do nothing with
        /// it.
        /// </summary>
        public abstract Dictionary<string, string> CustomPropertyValues { get; }

        /// <summary>
        /// A null store or a missing key yields an empty string, not null.
        /// </summary>
        public string GetCustomPropertyValue(string key) => CustomPropertyValues != null && CustomPropertyValues.ContainsKey(key) ? CustomPropertyValues[key] : string.Empty;

        /// <summary>
        /// A null or empty value removes the key or skips adding it, so this method never stores an
        /// empty value. For example, if key A holds x, setting A to an empty string removes A, and
        /// GetCustomPropertyValue then returns an empty string.
        /// </summary>
        public void SetCustomPropertyValue(string key, string value)
        {
            if (CustomPropertyValues != null)
            {
                if (!CustomPropertyValues.ContainsKey(key))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        CustomPropertyValues.Add(key, value);
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(value))
                    {
                        CustomPropertyValues.Remove(key);
                    }
                    else if (CustomPropertyValues[key] != value)
                    {
                        // Writes only when the value actually changes.
                        CustomPropertyValues[key] = value;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Indexes message elements by their value for each side, so a differing value can be looked up
    /// among the other message's elements.
    /// </summary>
    public class HL7MessageComparatorElementContext
    {
        /// <summary>
        /// Maps each value seen in message 1 to every position and element that holds it; duplicate
        /// values share one list.
        /// </summary>
        private Dictionary<string, List<HL7MessageDifferencePositionAndElement>> _elements1;
        private Dictionary<string, List<HL7MessageDifferencePositionAndElement>> _elements2;

        private Dictionary<string, List<HL7MessageDifferencePositionAndElement>> Elements1 => _elements1 ?? (_elements1 = new Dictionary<string, List<HL7MessageDifferencePositionAndElement>>());

        private Dictionary<string, List<HL7MessageDifferencePositionAndElement>> Elements2 => _elements2 ?? (_elements2 = new Dictionary<string, List<HL7MessageDifferencePositionAndElement>>());

        /// <summary>
        /// Skips null elements, elements with a null or empty Value, and any side other than
        /// Message1 or Message2.
        /// </summary>
        public void AddElement(HL7MessageDifferencePosition position, HL7MessageDifferenceElement element, HL7MessageDifferenceSide side)
        {
            if (element != null)
            {
                string key = element.Value;

                // Any other side yields null here, so the element is dropped by the check below.
                Dictionary<string, List<HL7MessageDifferencePositionAndElement>> elements = side == HL7MessageDifferenceSide.Message1 ? Elements1 : side == HL7MessageDifferenceSide.Message2 ? Elements2 : null;

                if (!string.IsNullOrEmpty(element.Value) && elements != null)
                {
                    if (!elements.ContainsKey(key))
                    {
                        // The first occurrence of a value creates its list, and later occurrences
                        // append to it.
                        elements.Add(key, new List<HL7MessageDifferencePositionAndElement>());
                    }

                    elements[key].Add(new HL7MessageDifferencePositionAndElement(position, element));
                }
            }
        }

        /// <summary>
        /// Reclassifies field, component and subcomponent value differences whose value occurs
        /// elsewhere in the other message, and attaches those occurrences. It reads both
        /// MessageElement1 and MessageElement2 of each such difference, so both must be set.
        /// </summary>
        public void FindSimilarValue(List<HL7MessageDifference> differences)
        {
            foreach (HL7MessageDifference difference in differences)
            {
                if (difference.Type == HL7MessageDifferenceType.FieldValue ||
                    difference.Type == HL7MessageDifferenceType.ComponentValue ||
                    difference.Type == HL7MessageDifferenceType.SubComponentValue)
                {
                    string value1 = difference.MessageElement1.Value;
                    string value2 = difference.MessageElement2.Value;

                    // The message 1 value is checked against message 2 first; when it matches, the
                    // message 2 value is not checked. For example, if a field holds ABC in message
                    // 1 and XYZ in message 2, and ABC also occurs at two other positions in
                    // message 2, the type becomes FieldValueInDifferentLocation and both positions
                    // go into SimilarElements2.
                    if (!string.IsNullOrEmpty(value1) && Elements2.ContainsKey(value1) && Elements2[value1].Count > 0)
                    {
                        // Keeps the level of the difference: field becomes field, component
                        // becomes component, and anything else here becomes subcomponent.
                        difference.Type = (difference.Type == HL7MessageDifferenceType.FieldValue
                                              ? HL7MessageDifferenceType.FieldValueInDifferentLocation
                                              : difference.Type == HL7MessageDifferenceType.ComponentValue
                                                  ? HL7MessageDifferenceType.ComponentValueInDifferentLocation
                                                  : HL7MessageDifferenceType.SubComponentValueInDifferentLocation);

                        foreach (HL7MessageDifferencePositionAndElement positionAndElement in Elements2[value1])
                        {
                            difference.SimilarElements2.Add(positionAndElement);
                        }
                    }
                    else if (!string.IsNullOrEmpty(value2) && Elements1.ContainsKey(value2) && Elements1[value2].Count > 0)
                    {
                        difference.Type = (difference.Type == HL7MessageDifferenceType.FieldValue
                                              ? HL7MessageDifferenceType.FieldValueInDifferentLocation
                                              : difference.Type == HL7MessageDifferenceType.ComponentValue
                                                  ? HL7MessageDifferenceType.ComponentValueInDifferentLocation
                                                  : HL7MessageDifferenceType.SubComponentValueInDifferentLocation);

                        foreach (HL7MessageDifferencePositionAndElement positionAndElement in Elements1[value2])
                        {
                            difference.SimilarElements1.Add(positionAndElement);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    ///     Object holding information at comparison between two messages.
    /// </summary>
    public class HL7MessageComparisonEntry
    {
        /// <summary>
        ///     Creates an instance of <see cref="HL7MessageComparisonEntry"/>.
        /// </summary>
        public HL7MessageComparisonEntry()
        {
        }

        /// <summary>
        ///     Creates an instance of <see cref="HL7MessageComparisonEntry"/>.
        /// </summary>
        public HL7MessageComparisonEntry(Message.Message message1, Message.Message message2, List<HL7MessageDifference> differences, List<StringPart> messageParts1, List<StringPart> messageParts2)
        {
            // Keeps the given references, including the lists, without copying them. A null
            // differences list is allowed, since DifferenceCount then reports 0 and
            // ContainsDifference is false.
            Message1 = message1;
            Message2 = message2;
            Differences = differences;
            MessageParts1 = messageParts1;
            MessageParts2 = messageParts2;
        }

        /// <summary>
        ///     Message 1
        /// </summary>
        public Message.Message Message1 { get; set; }

        /// <summary>
        ///     Message 2
        /// </summary>
        public Message.Message Message2 { get; set; }

        /// <summary>
        ///     The difference that exist between message 1 and message 2
        /// </summary>
        public List<HL7MessageDifference> Differences { get; set; }

        /// <summary>
        ///     Contains message 1 as string parts
        /// </summary>
        public List<StringPart> MessageParts1 { get; set; }

        /// <summary>
        ///     Contains message 2 as string parts
        /// </summary>
        public List<StringPart> MessageParts2 { get; set; }

        /// <summary>
        ///     Number of determined differences
        /// </summary>
        public int DifferenceCount => Differences?.Count ?? 0;

        /// <summary>
        ///     Property indicating that message comparison contains at least one difference
        /// </summary>
        public bool ContainsDifference => DifferenceCount > 0;

        /// <summary>
        ///     Property indicating that message comparison contains message 1
        /// </summary>
        public bool ContainsMessage1 => Message1 != null;

        /// <summary>
        ///     Property indicating that message comparison contains message 2
        /// </summary>
        public bool ContainsMessage2 => Message2 != null;
    }
}
