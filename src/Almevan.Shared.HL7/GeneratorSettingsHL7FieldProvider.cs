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
            HashSet<string> result = BaseSegmentList != null ? BaseSegmentList : new HashSet<string>();

            if (SpecificationDefinition != null)
            {
                foreach (KeyValuePair<string, SegmentDefinition> obj in SpecificationDefinition.Segments)
                {
                    if (!string.IsNullOrEmpty(obj.Key) && !result.Contains(obj.Key))
                    {
                        result.Add(obj.Key);
                    }
                }
            }

            return result.OrderBy(p => p).ToList();
        }

        public List<string> GetFields(string segment)
        {
            List<string> list = new List<string>();
            if (SpecificationDefinition != null && !string.IsNullOrEmpty(segment) && SpecificationDefinition.GetSegment(segment) is SegmentDefinition segment2 && segment2.FieldReferences != null)
            {
                for (int i = 0; i < segment2.FieldReferences.Count; i++)
                {
                    string item = $"{i + 1} - {segment2.FieldReferences[i].Name}";
                    list.Add(item);
                }
            }
            for (int i = list.Count; i < 100; i++)
            {
                list.Add((i + 1).ToString());
            }
            return list;
        }

        public List<string> GetComponents(string segment, int field)
        {
            List<string> list = new List<string>();
            if (SpecificationDefinition != null && !string.IsNullOrEmpty(segment) && field > 0 && SpecificationDefinition.GetSegment(segment) is SegmentDefinition segment2 && segment2.FieldReferences != null && segment2.FieldReferences.Count > field - 1 && SpecificationDefinition.GetField(segment2.FieldReferences[field - 1].DataType) is FieldDefinition field2 && field2.FieldReferences != null)
            {
                for (int i = 0; i < field2.FieldReferences.Count; i++)
                {
                    string item = $"{i + 1} - {field2.FieldReferences[i].Name}";
                    list.Add(item);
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
            if (SpecificationDefinition != null && !string.IsNullOrEmpty(segment) && field > 0 && component > 0 && SpecificationDefinition.GetSegment(segment) is SegmentDefinition segment2 && segment2.FieldReferences != null && segment2.FieldReferences.Count > field - 1 && SpecificationDefinition.GetField(segment2.FieldReferences[field - 1].DataType) is FieldDefinition field2 && field2.FieldReferences != null && field2.FieldReferences.Count > component - 1 && SpecificationDefinition.GetField(field2.FieldReferences[component - 1].DataType) is FieldDefinition field3 && field3.FieldReferences != null)
            {
                for (int i = 0; i < field3.FieldReferences.Count; i++)
                {
                    string item = $"{i + 1} - {field3.FieldReferences[i].Name}";
                    list.Add(item);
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
            int num = 0;
            foreach (string field in GetFields(segment))
            {
                list.Add(new KeyValuePair<string, int>(field, ++num));
            }
            return list;
        }

        public List<KeyValuePair<string, int>> GetKVPComponents(string segment, int field, bool addHyphen)
        {
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            int num = 0;
            if (addHyphen)
            {
                list.Add(new KeyValuePair<string, int>("-", -1));
            }
            foreach (string component in GetComponents(segment, field))
            {
                list.Add(new KeyValuePair<string, int>(component, ++num));
            }
            return list;
        }

        public List<KeyValuePair<string, int>> GetKVPSubComponents(string segment, int field, int component, bool addHyphen)
        {
            List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
            int num = 0;
            if (addHyphen)
            {
                list.Add(new KeyValuePair<string, int>("-", -1));
            }
            foreach (string subComponent in GetSubComponents(segment, field, component))
            {
                list.Add(new KeyValuePair<string, int>(subComponent, ++num));
            }
            return list;
        }
    }
}
