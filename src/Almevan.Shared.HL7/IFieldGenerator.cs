/*
 * Rule that attaches a Generator to one HL7 position, given by segment name and field number and
 * optionally narrowed by repetition, component and subcomponent; it serializes itself as XML.
 */
using System.Xml.Serialization;

namespace Almevan.Shared.HL7
{
    public interface IFieldGenerator : IXmlSerializable
    {
        bool Enabled { get; set; }
        string Segment { get; set; }
        int? SegmentRepetition { get; set; }
        /// <summary>
        /// Field is the only non-nullable position index, so every rule must name a field even when
        /// the other levels are left unset.
        /// </summary>
        int Field { get; set; }
        int? FieldRepetition { get; set; }
        int? Component { get; set; }
        int? SubComponent { get; set; }
        Generator Generator { get; set; }
    }
}
