/*
 * Carries the data behind a field row in the editor tree: a specification field link, a field
 * definition, a field type and a dotted position split into segment, field, component and
 * subcomponent parts. Most getters read the link when there is one, fall back to the definition,
 * and then to a fixed default. Each setter writes to the object its getter reads, and drops the
 * value when that object is null. Usage, Ignored, Min and Max use the link only, while BasicType
 * and IsFinal use the definition only. Position joins the four parts with dots, and
 * SetPositionPlusOne and SetPositionMinusOne change only the deepest part that is set.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.HL7.Specification;

    public class FieldTreeTag
    {
        #region Constructors

        /// <summary>
        /// With no link, definition or position, the getters return their defaults: empty strings,
        /// zero, UsageType.X, "0" for Min and Max, and an empty Position.
        /// </summary>
        public FieldTreeTag()
        {
        }

        /// <summary>
        /// The link and definition may each be null, and which of them is present decides where
        /// each property reads and writes.
        /// </summary>
        public FieldTreeTag(FieldLink fieldLink, FieldDefinition fieldDefinition, FieldType fieldType)
        {
            this.FieldLink = fieldLink;
            this.FieldDefinition = fieldDefinition;
            this.FieldType = fieldType;
        }

        public FieldTreeTag(FieldLink fieldLink, FieldDefinition fieldDefinition, FieldType fieldType, string position)
            : this(fieldLink, fieldDefinition, fieldType)
        {
            // The position must not be null, because Split is called on it. For example, "PID.3.1"
            // splits into the segment "PID", the field "3" and the component "1", and the
            // subcomponent stays null.
            string[] positions = position.Split('.');

            // Split always returns at least one element, so index 0 is safe. An empty position
            // gives an empty segment part.
            this.PositionSegment = positions[0];
            if (positions.Length > 1)
            {
                this.PositionField = positions[1];
            }
            if (positions.Length > 2)
            {
                this.PositionComponent = positions[2];
            }
            // Parts after the fourth dot are ignored.
            if (positions.Length > 3)
            {
                this.PositionSubComponent = positions[3];
            }
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets or sets the FieldLink.
        /// </summary>
        public FieldLink FieldLink { get; set; }

        /// <summary>
        /// Gets or sets the FieldDefinition.
        /// </summary>
        public FieldDefinition FieldDefinition { get; set; }

        /// <summary>
        /// Gets or sets the FieldType.
        /// </summary>
        public FieldType FieldType { get; set; }

        /// <summary>
        /// Gets or sets the PositionSegment.
        /// </summary>
        public string PositionSegment { get; set; }

        /// <summary>
        /// Gets or sets the PositionField.
        /// </summary>
        public string PositionField { get; set; }

        /// <summary>
        /// Gets or sets the PositionComponent.
        /// </summary>
        public string PositionComponent { get; set; }

        /// <summary>
        /// Gets or sets the PositionSubComponent.
        /// </summary>
        public string PositionSubComponent { get; set; }

        /// <summary>
        /// Gets the Custom Property values of the column
        /// </summary>
        public Dictionary<string, string> CustomPropertyValues
        {
            // Without a link this returns null rather than an empty dictionary, so callers must
            // check for null before reading.
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.CustomPropertyValues;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            // The link wins whenever it is present, even if its name is empty, so the definition's
            // name is then never shown.
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Name;
                }
                else if (this.FieldDefinition != null)
                {
                    return this.FieldDefinition.Name;
                }
                else
                {
                    return string.Empty;
                }
            }
            // Only one object is updated: with a link present the definition's name stays
            // unchanged, and with neither object present the value is dropped.
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Name = value;
                }
                else if (this.FieldDefinition != null)
                {
                    this.FieldDefinition.Name = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Description.
        /// </summary>
        public string Description
        {
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Description;
                }
                else if (this.FieldDefinition != null)
                {
                    return this.FieldDefinition.Description;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Description = value;
                }
                else if (this.FieldDefinition != null)
                {
                    this.FieldDefinition.Description = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the UsageType.
        /// </summary>
        public UsageType UsageType
        {
            // UsageType.X is returned when there is no link, for example for a data-type
            // definition row.
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Usage;
                }
                else
                {
                    return UsageType.X;
                }
            }
            // Without a link, setting usage has no effect, and the getter keeps returning X.
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Usage = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Ignored.
        /// </summary>
        public bool Ignored
        {
            get
            {
                // Ignored reads the link only, so a row without a link always reports false.
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Ignored;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Ignored = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Min.
        /// </summary>
        public string Min
        {
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Min;
                }
                else
                {
                    // Min and Max are strings, and both default to "0" when there is no link.
                    return "0";
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Min = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Max.
        /// </summary>
        public string Max
        {
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Max;
                }
                else
                {
                    return "0";
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Max = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the DataType.
        /// </summary>
        public string DataType
        {
            get
            {
                // DataType uses the same precedence as Name, so the link's data type hides the
                // definition's.
                if (this.FieldLink != null)
                {
                    return this.FieldLink.DataType;
                }
                else if (this.FieldDefinition != null)
                {
                    return this.FieldDefinition.DataType;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.DataType = value;
                }
                else if (this.FieldDefinition != null)
                {
                    this.FieldDefinition.DataType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Length.
        /// </summary>
        public int Length
        {
            // Length falls back to the definition, and to 0 when neither object is present.
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Length;
                }
                else if (this.FieldDefinition != null)
                {
                    return this.FieldDefinition.Length;
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Length = value;
                }
                else if (this.FieldDefinition != null)
                {
                    this.FieldDefinition.Length = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the Table.
        /// </summary>
        public string Table
        {
            // Table follows the same link-then-definition order, and defaults to an empty string.
            get
            {
                if (this.FieldLink != null)
                {
                    return this.FieldLink.Table;
                }
                else if (this.FieldDefinition != null)
                {
                    return this.FieldDefinition.Table;
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if (this.FieldLink != null)
                {
                    this.FieldLink.Table = value;
                }
                else if (this.FieldDefinition != null)
                {
                    this.FieldDefinition.Table = value;
                }
            }
        }

        /// <summary>
        /// Unlike DataType, BasicType reads and writes only the definition, even when a link is
        /// present, and defaults to BasicDataType.Other.
        /// </summary>
        public BasicDataType BasicType
        {
            get
            {
                if (this.FieldDefinition != null)
                {
                    return this.FieldDefinition.BasicType;
                }
                else
                {
                    return BasicDataType.Other;
                }
            }
            set
            {
                if (this.FieldDefinition != null)
                {
                    this.FieldDefinition.BasicType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        public string Position
        {
            get
            {
                // Null or empty parts are skipped, and a dot is added before each part after the
                // segment. For example, the parts "PID", "3" and "1" give "PID.3.1", and an empty
                // segment with the field "5" gives ".5".
                string position = string.Empty;

                if (!string.IsNullOrEmpty(this.PositionSegment))
                {
                    position = this.PositionSegment;
                }

                if (!string.IsNullOrEmpty(this.PositionField))
                {
                    position += "." + this.PositionField;
                }

                if (!string.IsNullOrEmpty(this.PositionComponent))
                {
                    position += "." + this.PositionComponent;
                }

                if (!string.IsNullOrEmpty(this.PositionSubComponent))
                {
                    position += "." + this.PositionSubComponent;
                }

                return position;
            }
            set
            {
                // The same rules apply here as in the four-argument constructor. Parts that the
                // new value does not include keep their old values: setting "PID.4" after
                // "PID.3.1" leaves the component "1", so Position then reads "PID.4.1".
                string[] positions = value.Split('.');

                this.PositionSegment = positions[0];
                if (positions.Length > 1)
                {
                    this.PositionField = positions[1];
                }
                if (positions.Length > 2)
                {
                    this.PositionComponent = positions[2];
                }
                if (positions.Length > 3)
                {
                    this.PositionSubComponent = positions[3];
                }
            }
        }

        public bool IsFinal
        {
            get
            {
                // The result is true only when a definition exists and it is marked final.
                if (this.FieldDefinition != null && this.FieldDefinition.IsFinal)
                {
                    return true;
                }

                return false;
            }
        }

        public bool IsDataTypeDefinition
        {
            get
            {
                // Having no link counts as a data-type definition, even when the definition is
                // also null.
                if (this.FieldLink == null)
                {
                    return true;
                }
                return false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the level property of the Position to 1 higher.
        /// </summary>
        /// <returns></returns>
        public string SetPositionPlusOne()
        {
            // Only the deepest part that is set changes, and the segment part never does. For
            // example, "PID.3.1" becomes "PID.3.2" and "PID.3" becomes "PID.4". A position with
            // only a segment is returned unchanged. int.Parse throws a FormatException if the part
            // being changed is not an integer.
            if (!string.IsNullOrEmpty(this.PositionSubComponent))
            {
                this.PositionSubComponent = (int.Parse(this.PositionSubComponent) + 1).ToString();
            }
            else if (!string.IsNullOrEmpty(this.PositionComponent))
            {
                this.PositionComponent = (int.Parse(this.PositionComponent) + 1).ToString();
            }
            else if (!string.IsNullOrEmpty(this.PositionField))
            {
                this.PositionField = (int.Parse(this.PositionField) + 1).ToString();
            }

            return this.Position;
        }

        /// <summary>
        /// Sets the level property of the Position to 1 lower.
        /// </summary>
        /// <returns></returns>
        public string SetPositionMinusOne()
        {
            // This mirrors SetPositionPlusOne, changing the deepest part that is set. Nothing
            // limits the result, so "PID.0" becomes "PID.-1".
            if (!string.IsNullOrEmpty(this.PositionSubComponent))
            {
                this.PositionSubComponent = (int.Parse(this.PositionSubComponent) - 1).ToString();
            }
            else if (!string.IsNullOrEmpty(this.PositionComponent))
            {
                this.PositionComponent = (int.Parse(this.PositionComponent) - 1).ToString();
            }
            else if (!string.IsNullOrEmpty(this.PositionField))
            {
                this.PositionField = (int.Parse(this.PositionField) - 1).ToString();
            }

            // The rebuilt dotted string is returned, so a caller can update a display from the
            // result.
            return this.Position;
        }


        #endregion
    }
}
