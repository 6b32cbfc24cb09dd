/*
 * Records where a difference was found in an HL7 message, at segment, field, component or
 * sub-component depth, and turns that location into text. The constructor overloads chain, so each
 * deeper level also sets every level above it; which nullable values are set then gives the depth.
 * Field, component and sub-component are stored zero-based, and the Position strings add one to
 * each. SegmentIndex is printed as stored.
 */
using System;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
	public class HL7MessageDifferencePosition
	{
		/// <summary>
		/// Segment-only position. Field, Component and SubComponent stay null, so every Position
		/// string is just the segment name.
		/// </summary>
		public HL7MessageDifferencePosition(string segment, int segmentIndex)
		{
			Segment = segment;
			SegmentIndex = segmentIndex;
		}

		/// <summary>
		/// FieldAbsoluteIndex is stored here, but none of the formatting members below read it.
		/// </summary>
		public HL7MessageDifferencePosition(string segment, int segmentIndex, int field, int fieldRepetitionIndex, int fieldAbsoluteIndex)
			: this(segment, segmentIndex)
		{
			Field = field;
			FieldRepetitionIndex = fieldRepetitionIndex;
			FieldAbsoluteIndex = fieldAbsoluteIndex;
		}

		public HL7MessageDifferencePosition(string segment, int segmentIndex, int field, int fieldRepetitionIndex, int fieldAbsoluteIndex, int component)
			: this(segment, segmentIndex, field, fieldRepetitionIndex, fieldAbsoluteIndex)
		{
			Component = component;
		}

		public HL7MessageDifferencePosition(string segment, int segmentIndex, int field, int fieldRepetitionIndex, int fieldAbsoluteIndex, int component, int subComponent)
			: this(segment, segmentIndex, field, fieldRepetitionIndex, fieldAbsoluteIndex, component)
		{
			SubComponent = subComponent;
		}

		public string Segment { get; set; }
		public int SegmentIndex { get; set; }
		/// <summary>
		/// The formatters read Field.Value whenever Component or SubComponent is set, so Field must
		/// not be null in that case. The constructors ensure this; assigning the properties
		/// directly does not.
		/// </summary>
		public int? Field { get; set; }
		public int? FieldRepetitionIndex { get; set; }
		public int? FieldAbsoluteIndex { get; set; }
		public int? Component { get; set; }
		public int? SubComponent { get; set; }

		/// <summary>
		/// Example: Segment "PID", Field 2, Component 0 and no SubComponent give "PID.3.1".
		/// Repetition and segment index are left out.
		/// </summary>
		public string Position
		{
			get
			{
				if (SubComponent.HasValue)
					return String.Format("{0}.{1}.{2}.{3}", Segment, Field.Value + 1, Component.Value + 1, SubComponent.Value + 1);
				if (Component.HasValue)
					return String.Format("{0}.{1}.{2}", Segment, Field.Value + 1, Component.Value + 1);
				return Field.HasValue ? String.Format("{0}.{1}", Segment, Field.Value + 1) : Segment;
			}
		}

		public string PositionWithFieldIndex
		{
			get
			{
				// A repetition suffix appears only after the first repetition: index 0 adds
				// nothing, and index 1 adds "[2]".
				string fieldRepetitionIndexString = FieldRepetitionIndex.HasValue && FieldRepetitionIndex.Value > 0 ? String.Format("[{0}]", FieldRepetitionIndex.Value + 1) : String.Empty;
				if (SubComponent.HasValue)
					return String.Format("{0}.{1}{2}.{3}.{4}", Segment, Field.Value + 1, fieldRepetitionIndexString, Component.Value + 1, SubComponent.Value + 1);
				if (Component.HasValue)
					return String.Format("{0}.{1}{2}.{3}", Segment, Field.Value + 1, fieldRepetitionIndexString, Component.Value + 1);
				return Field.HasValue ? String.Format("{0}.{1}{2}", Segment, Field.Value + 1, fieldRepetitionIndexString) : Segment;
			}
		}

		/// <summary>
		/// Example: Segment "OBX", SegmentIndex 2, Field 4, FieldRepetitionIndex 0 and Component 1
		/// give "OBX[2].5.2". With no Field it returns only "OBX" and drops the segment index.
		/// </summary>
		public string PositionWithIndex
		{
			get
			{
				string fieldRepetitionIndexString = FieldRepetitionIndex.HasValue && FieldRepetitionIndex.Value > 0 ? String.Format("[{0}]", FieldRepetitionIndex.Value + 1) : String.Empty;
				if (SubComponent.HasValue)
					return String.Format("{0}[{1}].{2}{3}.{4}.{5}", Segment, SegmentIndex, Field.Value + 1, fieldRepetitionIndexString, Component.Value + 1, SubComponent.Value + 1);
				if (Component.HasValue)
					return String.Format("{0}[{1}].{2}{3}.{4}", Segment, SegmentIndex, Field.Value + 1, fieldRepetitionIndexString, Component.Value + 1);
				return Field.HasValue ? String.Format("{0}[{1}].{2}{3}", Segment, SegmentIndex, Field.Value + 1, fieldRepetitionIndexString) : Segment;
			}
		}
		
		/// <summary>
		/// True when there is no component or it is the first one, at zero-based index 0.
		/// </summary>
		public bool IsComponentNullOrFirst
        {
			get
            {
				if (Component == null || Component == 0)
					return true;
				return false;
            }
        }

		/// <summary>
		/// Same test as IsComponentNullOrFirst, applied to the sub-component.
		/// </summary>
		public bool IsSubComponentNullOrFirst
		{
			get
			{
				if (SubComponent == null || SubComponent == 0)
					return true;
				return false;
			}
		}
	}
}
