/*
 * Describes a group of segments inside a message: a name, usage, repetition range and custom
 * properties, with child links that are each a segment or a nested group. Ignored is not stored
 * here. It is derived from the children and pushed down to them, so it walks the whole tree below
 * the group. The copy constructor clones the children through BaseSegmentGroupOrSegmentLink, which
 * copies nested groups through this same constructor, recursing to any depth.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.HL7 
{
    public class BaseSegmentGroupLink
    {
        private string _min = "0";
        private string _max = "1";
        private Dictionary<string, string> _customPropertyValues;

        public BaseSegmentGroupLink()
        {
        }

        public BaseSegmentGroupLink(BaseSegmentGroupLink copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Description = copy.Description;
                Usage = copy.Usage;
                // Max is copied before Min because Min is checked against the current Max. For a
                // source with Min "2" and Max "5", copying Min first would compare 2 with the
                // default Max of 1 and throw.
                Max = copy.Max;
                Min = copy.Min;

                // The entries go into a new dictionary, so changes to the copy's properties do not
                // reach the source. An empty source leaves the copy's backing field unset.
                if (copy.ContainsCustomPropertyValue)
                {
                    CustomPropertyValues = new Dictionary<string, string>(copy.CustomPropertyValues);
                }

                // Each child is cloned, not shared, and the cloned children carry their own
                // Ignored state, so no separate Ignored step is needed. An empty source list
                // leaves the copy's list null.
                if (copy.ContainsSegmentGroupOrSegmentReferences)
                {
                    SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();
                    foreach (BaseSegmentGroupOrSegmentLink reference in copy.SegmentGroupOrSegmentReferences)
                    {
                        SegmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink(reference));
                    }
                }
            }
        }


        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_customPropertyValues == null)
                {
                    _customPropertyValues = new Dictionary<string, string>();
                }
                return _customPropertyValues;
            }
            set { _customPropertyValues = value; }
        }

        public bool ContainsCustomPropertyValue
        {
            get { return _customPropertyValues != null && CustomPropertyValues.Count > 0; }
        }

        public List<BaseSegmentGroupOrSegmentLink> SegmentGroupOrSegmentReferences { get; set; }

        public bool ContainsSegmentGroupOrSegmentReferences
        {
            get { return SegmentGroupOrSegmentReferences != null && SegmentGroupOrSegmentReferences.Count > 0; }
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public BaseUsageType Usage { get; set; }

        /// <summary>
        /// Reads true only when the group has children and every segment or nested group among them
        /// is ignored; links that hold neither are skipped. A group with no children reads false.
        /// With two segment children, one ignored and one not, the loop returns false at the one
        /// that is not ignored.
        /// </summary>
        public bool Ignored
        {
            get
            {
                if (ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (BaseSegmentGroupOrSegmentLink reference in SegmentGroupOrSegmentReferences)
                    {
                        if (reference.IsSegmentReference)
                        {
                            if (!reference.SegmentReference.Ignored)
                            {
                                return false;
                            }
                        }
                        else if (reference.IsSegmentGroupReference)
                        {
                            if (!reference.SegmentGroupReference.Ignored)
                            {
                                return false;
                            }
                        }
                    }
                    return true;
                }
                return false;

            }
            // Sets the flag on every direct child, and nested groups pass it on to their own
            // children, so the whole subtree follows. With no children the value is dropped, and
            // the getter still reads false after true is set.
            set
            {
                if (ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (BaseSegmentGroupOrSegmentLink reference in SegmentGroupOrSegmentReferences)
                    {
                        if (reference.IsSegmentReference)
                        {
                            reference.SegmentReference.Ignored = value;
                        }
                        else if (reference.IsSegmentGroupReference)
                        {
                            reference.SegmentGroupReference.Ignored = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null is ignored, and the value must be a non-negative integer that does not exceed a
        /// numeric Max. With Max "*", any non-negative Min passes.
        /// </summary>
        public string Min
        {
            get { return _min; }
            set
            {
                if (value != null)
                {
                    int minValue;
                    if (int.TryParse(value, out minValue))
                    {
                        if (minValue < 0)
                        {
                            throw new ArgumentException("Value must be non-negative");
                        }

                        int maxValue;
                        if (int.TryParse(Max, out maxValue) && minValue > maxValue)
                        {
                            throw new ArgumentException("Max value must be greater than or equal to Min value");
                        }

                        _min = value;
                    }
                    else
                    {
                        throw new ArgumentException("Value must be numeric");
                    }
                }
            }
        }

        /// <summary>
        /// Accepts an integer or "*"; "*" skips the comparison with Min. Any number below Min
        /// throws, and because Min is never negative, so does every negative Max.
        /// </summary>
        public string Max
        {
            get { return _max; }
            set
            {
                if (value != null)
                {
                    int maxValue;
                    if (int.TryParse(value, out maxValue) || value.Equals("*"))
                    {
                        int minValue;
                        if (!value.Equals("*") && int.TryParse(Min, out minValue) && maxValue < minValue)
                        {
                            throw new ArgumentException("Max value must be greater than or equal to Min value");
                        }
                        _max = value;
                    }
                    else
                    {
                        throw new ArgumentException("Value must be numeric or '*'");
                    }
                }
            }
        }
    }
}
