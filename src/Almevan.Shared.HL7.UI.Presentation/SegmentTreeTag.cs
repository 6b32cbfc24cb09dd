/*
 * Presents one segment in a tree by combining two optional sources: a SegmentLink carrying usage,
 * ignored state, cardinality and custom properties, and a SegmentDefinition carrying the id, long
 * name, description and report order. Each property reads from the object that owns it and falls
 * back to a default when that object is null, while setters write only to an object that is
 * present. Name alone spans both: it displays as "ID - long name" and parses that same form back,
 * updating both sources only when the upper-cased id passes HL7Util.IsValidSegment.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Container for segment properties
    /// </summary>
    public class SegmentTreeTag
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SegmentTreeTag()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="segmentLink">Segment link</param>
        /// <param name="segmentDefinition">Segment definiton</param>
        public SegmentTreeTag(SegmentLink segmentLink, SegmentDefinition segmentDefinition)
        {
            // Either argument may be null; the properties below then use the other source or their
            // defaults.
            SegmentLink = segmentLink;
            SegmentDefinition = segmentDefinition;
        }

        /// <summary>
        /// Reference to a segment link
        /// </summary>
        public SegmentLink SegmentLink { get; set; }

        /// <summary>
        /// Reference to a segment definition
        /// </summary>
        public SegmentDefinition SegmentDefinition { get; set; }

        /// <summary>
        /// Custom properties container
        /// </summary>
        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                // Only the link supplies custom properties, so a tag holding just a definition
                // returns null.
                return SegmentLink != null ? SegmentLink.CustomPropertyValues : null;
            }
        }


        /// <summary>
        /// Segment ID
        /// </summary>
        public string ShortName
        {
            get
            {
                // The link's name takes precedence over the definition's here.
                if (SegmentLink != null)
                {
                    return SegmentLink.Name;
                }

                if (SegmentDefinition != null)
                {
                    return SegmentDefinition.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Segment name
        /// </summary>
        public string Name
        {
            get
            {
                string name = string.Empty;
                // Opposite priority to ShortName: the definition wins. Example: Name "PID" and
                // LongName "Patient Identification" give "PID - Patient Identification".
                if (SegmentDefinition != null)
                {
                    name = SegmentDefinition.Name + " - " + SegmentDefinition.LongName;
                }
                else if (SegmentLink != null)
                {
                    return SegmentLink.Name;
                }
                return name;
            }
            set
            {
                // Null or empty input is ignored, leaving both sources unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    // The id is the text before the first dash with trailing spaces removed;
                    // leading spaces are kept.
                    string id = value.Split(new[] { '-' })[0].TrimEnd();

                    var dashPosition = value.IndexOf("-");
                    string description = string.Empty;

                    // With no dash IndexOf returns -1 and the description stays empty, so a valid
                    // id clears the definition's LongName.
                    if (dashPosition >= 0 && dashPosition < value.Length)
                    {
                        // Example: "pid -- Patient Identification" leaves "- Patient
                        // Identification" after the first dash, trimmed to "Patient
                        // Identification", while the id becomes "PID".
                        description = value.Substring(dashPosition + 1).Trim(' ', '-');
                    }

                    id = id.ToUpper();
                    // An id rejected here leaves everything unchanged without raising any error.
                    if (HL7Util.IsValidSegment(id))
                    {
                        if (SegmentLink != null)
                        {
                            // The link takes only the id; the description is stored on the
                            // definition alone.
                            SegmentLink.Name = id;
                        }

                        if (SegmentDefinition != null)
                        {
                            SegmentDefinition.Name = id;
                            SegmentDefinition.LongName = description;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Segment identifier
        /// </summary>
        public string SegmentId
        {
            // SegmentId, ReportOrder and Description come only from the definition; a tag holding
            // only a link reads them as empty or zero and ignores writes.
            get
            {
                if (SegmentDefinition != null)
                {
                    return SegmentDefinition.SegmentId;
                }

                return string.Empty;
            }
            set
            {
                if (SegmentDefinition != null)
                {
                    SegmentDefinition.SegmentId = value;
                }
            }

        }

        /// <summary>
        /// Report Order
        /// </summary>
        public int ReportOrder
        {
            get
            {
                if (SegmentDefinition != null)
                {
                    return SegmentDefinition.ReportOrder;
                }

                return 0;
            }
            set
            {
                if (SegmentDefinition != null)
                {
                    SegmentDefinition.ReportOrder = value;
                }
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                if (SegmentDefinition != null)
                {
                    return SegmentDefinition.Description;
                }

                return string.Empty;
            }
            set
            {
                if (SegmentDefinition != null)
                {
                    SegmentDefinition.Description = value;
                }
            }
        }

        /// <summary>
        /// Usage
        /// </summary>
        public UsageType UsageType
        {
            // Usage, Ignored, Min and Max come only from the link; without one they read as O,
            // false, "0" and "0".
            get
            {
                if (SegmentLink != null)
                {
                    return SegmentLink.Usage;
                }

                return UsageType.O;
            }
            set
            {
                if (SegmentLink != null)
                {
                    SegmentLink.Usage = value;
                }
            }
        }

        /// <summary>
        /// Ignored
        /// </summary>
        public bool Ignored
        {
            get
            {
                if (SegmentLink != null)
                {
                    return SegmentLink.Ignored;
                }

                return false;
            }
            set
            {
                if (SegmentLink != null)
                {
                    SegmentLink.Ignored = value;
                }
            }
        }

        /// <summary>
        /// Minimum cardinality in the link definition
        /// </summary>
        public string Min
        {
            get
            {
                if (SegmentLink != null)
                {
                    return SegmentLink.Min;
                }

                return "0";
            }
            set
            {
                if (SegmentLink != null)
                {
                    SegmentLink.Min = value;
                }
            }
        }

        /// <summary>
        /// Max cardinality in the link definition
        /// </summary>
        public string Max
        {
            get
            {
                if (SegmentLink != null)
                {
                    return SegmentLink.Max;
                }

                return "0";
            }
            set
            {
                if (SegmentLink != null)
                {
                    SegmentLink.Max = value;
                }
            }
        }
    }
}
