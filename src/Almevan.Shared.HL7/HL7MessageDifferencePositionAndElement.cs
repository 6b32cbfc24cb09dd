/*
 * Pairs a difference's location in an HL7 message with the HL7MessageDifferenceElement for it, so
 * both can be passed around as one value. Both properties stay settable after construction.
 */
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
	public class HL7MessageDifferencePositionAndElement
	{
		public HL7MessageDifferencePositionAndElement(HL7MessageDifferencePosition position, HL7MessageDifferenceElement element)
		{
			Position = position;
			Element = element;
		}

		public HL7MessageDifferencePosition Position { get; set; }
		public HL7MessageDifferenceElement Element { get; set; }        
	}
}
