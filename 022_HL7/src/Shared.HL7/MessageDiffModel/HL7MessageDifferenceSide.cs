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
		UseFuzzyMatching = 32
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
		None = 3
	}
}
