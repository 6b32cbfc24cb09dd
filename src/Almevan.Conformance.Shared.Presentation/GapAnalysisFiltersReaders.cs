/*
 * Turns a difference-filter document of the older single-list shape into a GapAnalysisFilters
 * object with four lists, one per grid type, by reading the XML once and then sorting its entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Selected by GapAnalysisFiltersReaderUtil when the reader sits on a
	/// GapAnalysisDifferenceFilters element, before any Version attribute is checked.
	/// </summary>
	public class GapAnalysisDifferenceFiltersReader_Legacy : IGapAnalysisFiltersReader
	{
		/// <summary>
		/// Reads the legacy data contract for difference filters, splitting its entries
		/// across the current four filter lists.
		/// </summary>
		public GapAnalysisFilters ReadGapAnalysisFilters(XmlReader reader)
		{
			var gapAnalysisFilters = GapAnalysisFilters.CreateInstanceForLegacyGapAnalysisDifferenceFilters();
			var diffFilters = new GapAnalysisDifferenceFilters();
			diffFilters.ReadXml(reader);
			// Each list is built by filtering the same entry sequence, so entries keep their file
			// order within each grid type; an entry whose GridType is none of the four values
			// appears in no list.
			gapAnalysisFilters.TriggerEventDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(diffFilters.GapAnalysisDifferenceFilterEntries.Where(entry => entry.GridType == GapAnalysisDifferenceGridType.TriggerEvent));
			gapAnalysisFilters.SegmentDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(diffFilters.GapAnalysisDifferenceFilterEntries.Where(entry => entry.GridType == GapAnalysisDifferenceGridType.Segment));
			gapAnalysisFilters.FieldDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(diffFilters.GapAnalysisDifferenceFilterEntries.Where(entry => entry.GridType == GapAnalysisDifferenceGridType.Field));
			gapAnalysisFilters.TableDifferenceFilters = new List<GapAnalysisDifferenceFilterEntry>(diffFilters.GapAnalysisDifferenceFilterEntries.Where(entry => entry.GridType == GapAnalysisDifferenceGridType.Table));
			return gapAnalysisFilters;
		}
	}
}
