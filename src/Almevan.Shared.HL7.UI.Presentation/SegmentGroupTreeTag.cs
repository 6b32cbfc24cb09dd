/*
 * Exposes a segment group link's properties to a tree node by forwarding every read and write to
 * the SegmentGroupLink it wraps. The link is optional: with no link, getters fall back to fixed
 * defaults (empty strings, usage O, not ignored, cardinality "0", no custom properties) and
 * setters do nothing. A tag built with the parameterless constructor therefore stays inert until
 * SegmentGroupLink is assigned.
 */
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class SegmentGroupTreeTag
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SegmentGroupTreeTag()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="segmentGroupLink">Segment group link</param>
        public SegmentGroupTreeTag(SegmentGroupLink segmentGroupLink)
        {
            // The link may be null; every property then uses its default instead of throwing.
            SegmentGroupLink = segmentGroupLink;
        }

        /// <summary>
        /// Reference to a Segment group link
        /// </summary>
        public SegmentGroupLink SegmentGroupLink { get; set; }

        /// <summary>
        /// Custom properties container
        /// </summary>
        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                // Returns whatever the link exposes, or null when there is no link, so callers
                // must handle null.
                return SegmentGroupLink != null ? SegmentGroupLink.CustomPropertyValues : null;
            }
        }

        /// <summary>
        /// Segment group name
        /// </summary>
        public string Name
        {
            get
            {
                if (SegmentGroupLink != null)
                {
                    return SegmentGroupLink.Name;
                }

                return string.Empty;
            }
            set
            {
                // Writes go straight into the wrapped link, so every holder of that same link sees
                // the new name; without a link the value is dropped.
                if (SegmentGroupLink != null)
                {
                    SegmentGroupLink.Name = value;
                }
            }
        }

        /// <summary>
        /// Segment group description
        /// </summary>
        public string Description
        {
            get
            {
                if (SegmentGroupLink != null)
                {
                    return SegmentGroupLink.Description;
                }

                return string.Empty;
            }
            set
            {
                if (SegmentGroupLink != null)
                {
                    SegmentGroupLink.Description = value;
                }
            }
        }

        /// <summary>
        /// Segment group usage
        /// </summary>
        public UsageType UsageType
        {
            get
            {
                if (SegmentGroupLink != null)
                {
                    return SegmentGroupLink.Usage;
                }

                // Without a link the usage reads as O.
                return UsageType.O;
            }
            set
            {
                if (SegmentGroupLink != null)
                {
                    SegmentGroupLink.Usage = value;
                }
            }
        }

        /// <summary>
        /// Custom property to determine if a segment group can be ignored in a generated message
        /// </summary>
        public bool Ignored
        {
            get
            {
                if (SegmentGroupLink != null)
                {
                    return SegmentGroupLink.Ignored;
                }

                // Without a link the group reads as not ignored, and setting Ignored has no
                // effect.
                return false;
            }
            set
            {
                if (SegmentGroupLink != null)
                {
                    SegmentGroupLink.Ignored = value;
                }
            }
        }

        /// <summary>
        /// Minimum cardinality as depicted in message standards
        /// </summary>
        public string Min
        {
            get
            {
                if (SegmentGroupLink != null)
                {
                    return SegmentGroupLink.Min;
                }

                // Cardinality is kept as text; with no link both Min and Max read as "0".
                return "0";
            }
            set
            {
                if (SegmentGroupLink != null)
                {
                    SegmentGroupLink.Min = value;
                }
            }
        }

        /// <summary>
        /// Maximum cardinality as depicted in message standards
        /// </summary>
        public string Max
        {
            get
            {
                if (SegmentGroupLink != null)
                {
                    return SegmentGroupLink.Max;
                }

                return "0";
            }
            set
            {
                if (SegmentGroupLink != null)
                {
                    SegmentGroupLink.Max = value;
                }
            }
        }
    }
}
