/*
 * Defines a fixed set of difference attributes as shared static instances and turns a written name
 * back into one: Read returns the shared instance whose name matches, or else a new custom
 * attribute carrying that name. Equality compares runtime type, name and the custom flag, so a
 * custom attribute never equals a built-in one of the same name.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Comparison
{
    /// <summary>
    /// An attribute compared by the gap analysis (name, usage, length …), or a custom column
    /// (IsCustomValue) compared by its name.
    /// </summary>
    public class DifferenceAttributeType : BaseEnumType
    {
        #region Values

        public static readonly DifferenceAttributeType PresenceInReference = new DifferenceAttributeType("PresenceInReference", false);
        public static readonly DifferenceAttributeType PresenceInCompared = new DifferenceAttributeType("PresenceInCompared", false);
        public static readonly DifferenceAttributeType Usage = new DifferenceAttributeType("Usage", false);
        public static readonly DifferenceAttributeType Max = new DifferenceAttributeType("Max", false);
        public static readonly DifferenceAttributeType Description = new DifferenceAttributeType("Description", false);
        public static readonly DifferenceAttributeType Position = new DifferenceAttributeType("Position", false);
        public static readonly DifferenceAttributeType Name = new DifferenceAttributeType("Name", false);
        public static readonly DifferenceAttributeType Entries = new DifferenceAttributeType("Entries", false);
        public static readonly DifferenceAttributeType Table = new DifferenceAttributeType("Table", false);
        public static readonly DifferenceAttributeType Length = new DifferenceAttributeType("Length", false);
        public static readonly DifferenceAttributeType TriggerEvent = new DifferenceAttributeType("TriggerEvent", false);
        public static readonly DifferenceAttributeType DataType = new DifferenceAttributeType("DataType", false);
        public static readonly DifferenceAttributeType LongName = new DifferenceAttributeType("LongName", false);
        public static readonly DifferenceAttributeType EventDesc = new DifferenceAttributeType("EventDesc", false);
        public static readonly DifferenceAttributeType Comment = new DifferenceAttributeType("Comment", false);
        public static readonly DifferenceAttributeType Reference = new DifferenceAttributeType("Reference", false);
        public static readonly DifferenceAttributeType Value = new DifferenceAttributeType("Value", false);
        public static readonly DifferenceAttributeType SegmentId = new DifferenceAttributeType("SegmentId", false);
        public static readonly DifferenceAttributeType MinLength = new DifferenceAttributeType("MinLength", false);
        public static readonly DifferenceAttributeType Type = new DifferenceAttributeType("Type", false);
        public static readonly DifferenceAttributeType BasicType = new DifferenceAttributeType("BasicType", false);

        /// <summary>
        /// Declared after the static fields it lists, since static fields initialize in textual
        /// order; placed above them, every entry would still be null. A new built-in value must
        /// also be added here, or Read returns a custom attribute for its name.
        /// </summary>
        private static readonly List<DifferenceAttributeType> _values = new List<DifferenceAttributeType>
        {
            PresenceInReference,
            PresenceInCompared,
            Usage,
            Max,
            Description,
            Position,
            Name,
            Entries,
            Table,
            Length,
            TriggerEvent,
            DataType,
            LongName,
            EventDesc,
            Comment,
            Reference,
            Value,
            SegmentId,
            MinLength,
            Type,
            BasicType
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the only instances are the static values above and those made by
        /// CreateCustomAttributeType.
        /// </summary>
        private DifferenceAttributeType(string enumValue, bool isCustomValue)
            : base(enumValue)
        {
            IsCustomValue = isCustomValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the attribute is a custom column.
        /// </summary>
        public bool IsCustomValue { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Creates the attribute of a custom column.
        /// </summary>
        public static DifferenceAttributeType CreateCustomAttributeType(string name)
        {
            // Always a new instance; two custom attributes with the same name still count as equal
            // through Equals.
            return new DifferenceAttributeType(name, true);
        }

        /// <summary>
        /// Gets the attribute written under the given name (a custom column when the name is not a known attribute).
        /// </summary>
        public static DifferenceAttributeType Read(string value)
        {
            // Matching is exact and case-sensitive: Read("Usage") returns the shared Usage
            // instance, while Read("usage") or Read("MyColumn") returns a new attribute with
            // IsCustomValue true.
            return _values.FirstOrDefault(p => p.EnumValue == value) ?? CreateCustomAttributeType(value);
        }

        public override bool Equals(object obj)
        {
            DifferenceAttributeType other = obj as DifferenceAttributeType;
            // base.Equals already checks that obj has the same runtime type, and && stops when it
            // fails, so other is never null when its flag is read;
            // CreateCustomAttributeType("Max") therefore differs from Max.
            return base.Equals(obj) && other.IsCustomValue == IsCustomValue;
        }

        public override int GetHashCode()
        {
            // The hash uses the name only, which stays consistent with Equals because equal
            // attributes always share a name; a custom and a built-in attribute of the same name
            // simply share a hash.
            return base.GetHashCode();
        }

        #endregion
    }
}
