/*
 * Supplies pick lists of HL7 positions (segments, fields, components and sub-components) for
 * generator settings. The lists come from an optional SpecificationDefinition plus an optional
 * base set of segment names. The string-list methods work down through the specification: first a
 * segment's field references, then the field's DataType looked up as a field definition to get its
 * components, and once more for sub-components. Entries the specification names are labelled "n -
 * Name", and every list is padded with bare numbers up to 100, so a position can be picked even
 * when nothing is defined. The KVP variants pair each label with its 1-based position.
 */
using Almevan.Shared.HL7.Specification;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.HL7
{
    public class GeneratorSettingsHL7FieldProvider : IGeneratorSettingsHL7FieldProvider
    {
        public LibraryDocument LibraryDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public HashSet<string> BaseSegmentList { get; set; }

        public List<string> GetSegments()
        {
            // Merges the base set with the specification's segment keys, skipping empty keys and
            // keys already present, and sorts the result with the default string comparer. For
            // example, base {"ZPI"} with specification keys "PID" and "MSH" gives MSH, PID, ZPI.
            HashSet<string> result = BaseSegmentList != null ? BaseSegmentList : new HashSet<string>();

            if (SpecificationDefinition != null)
            {
                foreach (KeyValuePair<string, SegmentDefinition> segmentEntry in SpecificationDefinition.Segments)
                {
                    if (!string.IsNullOrEmpty(segmentEntry.Key) && !result.Contains(segmentEntry.Key))
                    {
                        result.Add(segmentEntry.Key);
                    }
                }
            }

            return result.OrderBy(p => p).ToList();
        }

        public List<string> GetFields(string segment)
        {
            List<string> list = new List<string>();
            // If any piece is missing (no specification, empty segment name, unknown segment or no
            // field references), the list stays empty and only the numeric padding is returned.
            if (SpecificationDefinition != null && !string.IsNullOrEmpty(segment) && SpecificationDefinition.GetSegment(segment) is SegmentDefinition segmentDefinition && segmentDefinition.FieldReferences != null)
            {
                for (int i = 0; i < segmentDefinition.FieldReferences.Count; i++)
                {
                    list.Add($"{i + 1} - {segmentDefinition.FieldReferences[i].Name}");
                }
            }
            // Pads the list to 100 entries. With three named fields the list runs "1 - Name", "2 -
            // Name", "3 - Name", "4" … "100". When the specification lists more than 100, nothing
            // is added and the list is longer than 100.
            for (int i = list.Count; i < 100; i++)
            {
                list.Add((i + 1).ToString());
            }
            return list;
        }

        public List<string> GetComponents(string segment, int field)
        {
            List<string> list = new List<string>();
            // field is 1-based, hence FieldReferences[field - 1]. The Count check keeps that index
            // in range, and a field of 0 or less skips the lookup. Component names come from the
            // field definition found under that field reference's DataType.
            if (SpecificationDefinition != null && !string.IsNullOrEmpty(segment) && field > 0 && SpecificationDefinition.GetSegment(segment) is SegmentDefinition segmentDefinition && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field - 1 && SpecificationDefinition.GetField(segmentDefinition.FieldReferences[field - 1].DataType) is FieldDefinition fieldDefinition && fieldDefinition.FieldReferences != null)
            {
                for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                {
                    list.Add($"{i + 1} - {fieldDefinition.FieldReferences[i].Name}");
                }
            }
            for (int i = list.Count; i < 100; i++)
            {
                list.Add((i + 1).ToString());
            }
            return list;
        }

        public List<string> GetSubComponents(string segment, int field, int component)
        {
            List<string> list = new List<string>();
            // Same chain as GetComponents, one level deeper: the chosen component's DataType is
            // looked up again as a field definition, and its references name the sub-components.
            if (SpecificationDefinition != null && !string.IsNullOrEmpty(segment) && field > 0 && component > 0 && SpecificationDefinition.GetSegment(segment) is SegmentDefinition segmentDefinition && segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > field - 1 && SpecificationDefinition.GetField(segmentDefinition.FieldReferences[field - 1].DataType) is FieldDefinition fieldDefinition && fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > component - 1 && SpecificationDefinition.GetField(fieldDefinition.FieldReferences[component - 1].DataType) is FieldDefinition componentDefinition && componentDefinition.FieldReferences != null)
            {
                for (int i = 0; i < componentDefinition.FieldReferences.Count; i++)
                {
                    list.Add($"{i + 1} - {componentDefinition.FieldReferences[i].Name}");
                }
            }
            for (int i = list.Count; i < 100; i++)
            {
                list.Add((i + 1).ToString());
            }
            return list;
        }

        public List<KeyValuePair<string, int>> GetKVPFields(string segment)
        {
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            // position counts up from 1 alongside the labels, so each value matches the number
            // shown in "n - Name" or in the bare number.
            int position = 0;
            foreach (string field in GetFields(segment))
            {
                list.Add(new KeyValuePair<string, int>(field, ++position));
            }
            return list;
        }

        public List<KeyValuePair<string, int>> GetKVPComponents(string segment, int field, bool addHyphen)
        {
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            int position = 0;
            if (addHyphen)
            {
                // The optional leading "-" entry carries -1, a value no real position uses. It
                // moves the other entries down one slot in the list but leaves their values
                // unchanged.
                list.Add(new KeyValuePair<string, int>("-", -1));
            }
            foreach (string component in GetComponents(segment, field))
            {
                list.Add(new KeyValuePair<string, int>(component, ++position));
            }
            return list;
        }

        public List<KeyValuePair<string, int>> GetKVPSubComponents(string segment, int field, int component, bool addHyphen)
        {
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            int position = 0;
            if (addHyphen)
            {
                list.Add(new KeyValuePair<string, int>("-", -1));
            }
            foreach (string subComponent in GetSubComponents(segment, field, component))
            {
                list.Add(new KeyValuePair<string, int>(subComponent, ++position));
            }
            return list;
        }
    }
}
