/*
 * Describes one HL7 segment in XML form (name, description and a list of field entries) and
 * converts it in both directions. GetFromSpecification builds these from a specification's segment
 * definitions and hands each segment's fields to SegmentSubStructure.GetFromSpecification with the
 * same filter. GetSegmentDefinition turns one back into a BaseSegmentDefinition by asking each
 * SegmentSubStructure for its field link.
 */
namespace Almevan.Connectors.Ensemble
{
    using Almevan.Connectors.HL7;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class SegmentStructure
    {
        #region Constructors

        #region SegmentStructure

        public SegmentStructure()
        {
        }

        #endregion

        #region SegmentStructure

        public SegmentStructure(string name, string description)
        {
            Name = name;
            Description = description;
        }

        #endregion

        #endregion

        #region Properties

        #region Name

        [XmlAttribute("name")]
        public string Name
        {
            get;
            set;
        }

        #endregion

        #region Description

        [XmlAttribute("description")]
        public string Description
        {
            get;
            set;
        }

        #endregion

        #region SegmentSubStructures

        [XmlElement("SegmentSubStructure")]
        public List<SegmentSubStructure> SegmentSubStructures
        {
            get;
            set;
        }

        #endregion

        #endregion

        #region Methods

        #region GetSegmentDefinition

        public BaseSegmentDefinition GetSegmentDefinition()
        {
            BaseSegmentDefinition segmentDefinition = new BaseSegmentDefinition();
            segmentDefinition.Name = Name;
            segmentDefinition.LongName = Description;
            // When SegmentSubStructures is null, FieldReferences is not assigned and keeps
            // whatever a new BaseSegmentDefinition starts with; an empty list gives an empty
            // FieldReferences list.
            if (SegmentSubStructures != null)
            {
                segmentDefinition.FieldReferences = new List<BaseFieldLink>();
                // Field links are added in list order, so field position follows the order of
                // SegmentSubStructures.
                foreach (SegmentSubStructure segmentSubStructure in SegmentSubStructures)
                {
                    segmentDefinition.FieldReferences.Add(segmentSubStructure.GetFieldLink());
                }
            }

            return segmentDefinition;
        }

        #endregion

        #region GetFromSpecification

        public static List<SegmentStructure> GetFromSpecification(BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            List<SegmentStructure> segmentStructures = new List<SegmentStructure>();
            // A null specification or segment dictionary yields an empty list.
            if (specificationDefinition != null && specificationDefinition.Segments != null)
            {
                foreach (KeyValuePair<string, BaseSegmentDefinition> kvpSegment in specificationDefinition.Segments)
                {
                    // A null filter selects every segment; otherwise the dictionary key must be
                    // selected.
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedSegmentFilter(kvpSegment.Key))
                    {
                        // The dictionary key becomes the name, and a missing or empty LongName is
                        // replaced by the literal "Description". Such a segment therefore converts
                        // back with LongName "Description" rather than empty.
                        SegmentStructure segmentStructure = new SegmentStructure(kvpSegment.Key, !string.IsNullOrEmpty(kvpSegment.Value.LongName) ? kvpSegment.Value.LongName : "Description");
                        segmentStructure.SegmentSubStructures = SegmentSubStructure.GetFromSpecification(specificationDefinition, kvpSegment.Value, simpleSpecificationFilter);
                        segmentStructures.Add(segmentStructure);
                    }
                }
            }

            return segmentStructures;
        }

        #endregion

        #endregion
    }
}
