/*
 * Identifies where in an HL7 message a validation error sits, from segment id and sequence down to
 * sub-component. Positions are zero-based, and -1 marks a level that was not given. ToString turns
 * them into one-based dotted text, and Equals compares all six values.
 */
using System.Text;

namespace Almevan.Shared.HL7
{
	public class HL7MessageValidationErrorLocation
	{
		/// <summary>
		/// All levels start at -1 so that ToString skips any level a narrower constructor does not
		/// set.
		/// </summary>
		public HL7MessageValidationErrorLocation()
		{
			SegmentSequence = -1;
			FieldPosition = -1;
			FieldRepetition = -1;
			ComponentPosition = -1;
			SubComponentPosition = -1;
		}

		public HL7MessageValidationErrorLocation(string segmentId, int segmentSequence) : this()
		{
			SegmentId = segmentId;
			SegmentSequence = segmentSequence;
		}

		/// <summary>
		/// Each wider constructor chains to the previous one and sets one more level, so anything
		/// left unset keeps -1.
		/// </summary>
		public HL7MessageValidationErrorLocation(string segmentId, int segmentSequence, int fieldPosition, int fieldRepetition) : this(segmentId, segmentSequence)
		{
			FieldPosition = fieldPosition;
			FieldRepetition = fieldRepetition;
		}

		public HL7MessageValidationErrorLocation(string segmentId, int segmentSequence, int fieldPosition, int fieldRepetition, int componentPosition) : this(segmentId, segmentSequence, fieldPosition, fieldRepetition)
		{
			ComponentPosition = componentPosition;
		}

		public HL7MessageValidationErrorLocation(string segmentId, int segmentSequence, int fieldPosition, int fieldRepetition, int componentPosition, int subComponentPosition) : this(segmentId, segmentSequence, fieldPosition, fieldRepetition, componentPosition)
		{
			SubComponentPosition = subComponentPosition;
		}

		/// <summary>
		/// This constructor does not chain to the default one: with a null copy, the numbers stay 0
		/// and the id stays null instead of -1.
		/// </summary>
		public HL7MessageValidationErrorLocation(HL7MessageValidationErrorLocation copy)
		{
			CopyProperties(copy);
		}

		public string SegmentId { get; set; }
		public int SegmentSequence { get; set; }
		public int FieldPosition { get; set; }
		public int FieldRepetition { get; set; }
		public int ComponentPosition { get; set; }
		public int SubComponentPosition { get; set; }

		/// <summary>
		/// SegmentSequence is not printed. For example, "PID" with field 2, repetition 1, component
		/// 0 and no sub-component gives "PID.3[2].1"; repetition 0 is left out, so a first
		/// repetition prints no brackets.
		/// </summary>
		public override string ToString()
		{
			StringBuilder positionBuilder = new StringBuilder();
			positionBuilder.Append(SegmentId);

			if (FieldPosition >= 0)
			{
				positionBuilder.AppendFormat(".{0}", FieldPosition + 1);
			}

			if (FieldRepetition > 0)
			{
				positionBuilder.AppendFormat("[{0}]", FieldRepetition + 1);
			}

			if (ComponentPosition >= 0)
			{
				positionBuilder.AppendFormat(".{0}", ComponentPosition + 1);
			}

			if (SubComponentPosition >= 0)
			{
				positionBuilder.AppendFormat(".{0}", SubComponentPosition + 1);
			}

			return positionBuilder.ToString();
		}

		public bool Equals(HL7MessageValidationErrorLocation other)
		{
			if (other == null)
			{
				return false;
			}

			// Unlike ToString, the comparison includes SegmentSequence, so two locations can print
			// the same text and still differ.
			return SegmentId == other.SegmentId &&
				SegmentSequence == other.SegmentSequence &&
				FieldPosition == other.FieldPosition &&
				FieldRepetition == other.FieldRepetition &&
				ComponentPosition == other.ComponentPosition &&
				SubComponentPosition == other.SubComponentPosition;
		}

		private void CopyProperties(HL7MessageValidationErrorLocation copy)
		{
			if (copy != null)
			{
				SegmentId = copy.SegmentId;
				SegmentSequence = copy.SegmentSequence;
				FieldPosition = copy.FieldPosition;
				FieldRepetition = copy.FieldRepetition;
				ComponentPosition = copy.ComponentPosition;
				SubComponentPosition = copy.SubComponentPosition;
			}
		}
	}
}
