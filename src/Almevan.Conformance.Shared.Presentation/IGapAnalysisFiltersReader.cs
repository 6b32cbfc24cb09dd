/*
 * Builds a GapAnalysisFilters object from an XmlReader that the caller creates and passes in.
 */
using System.Xml;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisFiltersReader
	{
		GapAnalysisFilters ReadGapAnalysisFilters(XmlReader reader);
	}
}
