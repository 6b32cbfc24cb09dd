/*
 * Defines the enumerations used to configure HL7 message comparison: plain value sets, plus a
 * Flags set of gap-analysis options that can be combined bitwise.
 */
using System;

namespace Almevan.Shared.HL7
{
	public enum HL7MessageDifferenceSide
	{
		Message1 = 0,
		Message2 = 1
	}

	public enum CompareMessageByType
	{
		Position = 0,
		Field = 1,
		/// <summary>
		/// Members without an explicit value continue from the previous one, so Fields is 2,
		/// MessageIdentifier is 3 and MessageStreamPosition is 4.
		/// </summary>
		Fields,
		MessageIdentifier,
		MessageStreamPosition
	}

	[Flags]
	public enum GapAnalysisOptions
	{
		None = 0,
		CompareFieldByPosition = 1,
		ShowAllFilterElements = 4,
		CompareIgnoreCase = 8,
		UseStrictUsageComparison = 16,
		UseFuzzyMatching = 32,
		IgnoreInvalidTriggerEvents = 64,
		CompareNote = 128,
		AssumeNotUnderstoodEqualsCompare = 256,
		FieldSorting = 512,
		/// <summary>
		/// These aliases share values with earlier members; for example, CompareItemsByPosition |
		/// ShowAllFilterElements equals 5, the same as CompareFieldByPosition |
		/// ShowAllFilterElements.
		/// </summary>
		Unknown = None,
		CompareItemsByPosition = CompareFieldByPosition,
		ComparisonGlobal = CompareFieldByPosition,
		NoPositionDifferenceAnalysis = CompareFieldByPosition,
		DisplayNoWantedAttributes = ShowAllFilterElements
	}

	public enum HL7MessageComparisonFilterType
	{
		Exclude = 0,
		Include = 1
	}

	public enum ComparisonSendingSystemType
	{
		Both = 0,
		Specification1 = 1,
		Specification2 = 2,
		None = 3,
		Unknown = 4,
		Unspecified = 5,
		Generic = 6,
		Conformance = 7,
		RoutingInterface = 8,
		Bidirectional = Both,
		NotApplicable = Both,
		LeftToRight = Specification1,
		RightToLeft = Specification2
	}
}
