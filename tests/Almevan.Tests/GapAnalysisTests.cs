/*
 * Checks gap analysis at two levels. First, two minimal profiles that differ only in one field's
 * length go through the profile comparison engine, and the test asserts that exactly one
 * difference comes out. Second, segment comparison rows go through the result presenter's private
 * static ApplyFilter, reached by reflection, against a filter grouping. That grouping is built
 * either from hand-written filter entries or from the default left-to-right set. The two helpers
 * at the end build every row and profile, so in each test the rows differ only in usage or
 * repetition.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Xunit;

namespace Almevan.Tests
{
    /// <summary>
    /// Gap analysis (Workgroup, Conformance): two profiles compared by the engine the result presenter runs, and
    /// the difference filters of a grid combined.
    /// </summary>
    public class GapAnalysisTests
    {
        [Fact]
        public void CompareTwoProfiles_FindsTheFieldWhoseLengthDiffers()
        {
            // As the library's "compare versions" opens it: every message selected, the bidirectional template's attributes.
            var model = new GapAnalysisModel(LogReferenceSelectionType.ProfileComparison)
            {
                AutoSelectAllFilter = true,
                ReferenceSpecificationDefinition = CreateProfile(10),
                QuerySpecificationDefinition = CreateProfile(20)
            };
            // The comparator below takes its filter from the model, so the template, filter
            // creation and refresh all run before it is built.
            model.ApplyGapAnalysisFilters(GapAnalysisFilters.CreateInstanceForType(GapAnalysisFiltersType.Bidirectional));
            model.CreateOrLoadSpecificationFilter();
            model.RefreshSpecificationFilter();

            var comparator = new SpecificationDefinitionComparator(null, model.ReferenceSpecificationDefinition, null, model.QuerySpecificationDefinition,
                model.GetGapAnalysisFilterForSpecificationDefinitionComparator(), model.SendingSystemType, model.GapAnalysisOptions);

            // Assert.Single fails unless exactly one segment, one field and one attribute differ,
            // so this path also proves nothing else in the two profiles was reported.
            SegmentDifference segment = Assert.Single(comparator.SpecificationDifference.SegmentDifferences);
            FieldLinkDifference field = Assert.Single(segment.FieldLinkDifferences);
            Difference length = Assert.Single(field.Differences);
            // Comparing the three values as one array shows all of them in a single failure
            // message.
            Assert.Equal(new object[] { "ZPI", "Identifier", DifferenceAttributeType.Length }, new object[] { segment.Name, field.Name, length.Attribute });
        }

        [Fact]
        public void DifferenceFilters_TwoFiltersJoinedByAnd_ShowOnlyTheRowsMatchingBoth()
        {
            // Both rows come from CreateSegmentRow, so both are named ZPI and differ only in
            // usage.
            SegmentComparisonEntry required = CreateSegmentRow(UsageType.R);
            SegmentComparisonEntry optional = CreateSegmentRow(UsageType.O);
            // Two filters as the filter dialog's "Add filter" writes them: the first has no operator, the next And.
            var filters = new List<GapAnalysisDifferenceFilterEntry>
            {
                new GapAnalysisDifferenceFilterEntry { Enabled = true, OperatorType = OperatorType.None, GridType = GapAnalysisDifferenceGridType.Segment, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Like, Criteria = "O", OpeningParentheses = "(", ClosingParentheses = ")" },
                new GapAnalysisDifferenceFilterEntry { Enabled = true, OperatorType = OperatorType.And, GridType = GapAnalysisDifferenceGridType.Segment, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Name", IsType = FilterIsType.Is, OperationType = FilterOperationType.Like, Criteria = "ZPI", OpeningParentheses = "(", ClosingParentheses = ")" }
            };
            // GetDataFilterGrouping accepts FilterBase, so the entries are cast before grouping.
            DataFilterGrouping grouping = DataFilterGrouping.GetDataFilterGrouping(filters.Cast<FilterBase>());

            // The rule the result presenter applies to each row of a difference grid when its filters change.
            MethodInfo applyFilter = typeof(GapAnalysisResultControlPresenter).GetMethod("ApplyFilter", BindingFlags.NonPublic | BindingFlags.Static);
            // ApplyFilter is private and static, so it is looked up by name with a null target. If
            // it is renamed, GetMethod returns null and Invoke throws. The same row is passed as
            // both left and right sides.
            bool[] shown = new[] { required, optional }.Select(row => (bool)applyFilter.Invoke(null, new object[] { row, row, grouping })).ToArray();

            // The name filter matches both rows, so the And result depends on usage. The R row
            // fails the Usage filter (false), and the O row passes both filters (true).
            Assert.Equal(new[] { false, true }, shown);
        }

        [Fact]
        public void DifferenceFilters_SecondFilterJoinedByOr_ShowsTheRowsMatchingEither()
        {
            SegmentComparisonEntry[] rows = { CreateSegmentRow(UsageType.R), CreateSegmentRow(UsageType.O), CreateSegmentRow(UsageType.RE) };
            // The filter model marks the first filter with Nothing; the user chose Or for the second.
            var filters = new List<GapAnalysisDifferenceFilterEntry>
            {
                new GapAnalysisDifferenceFilterEntry { Enabled = true, OperatorType = OperatorType.None, GridType = GapAnalysisDifferenceGridType.Segment, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "O" },
                new GapAnalysisDifferenceFilterEntry { Enabled = true, OperatorType = OperatorType.Or, GridType = GapAnalysisDifferenceGridType.Segment, GapAnalysisSide = GapAnalysisSide.Left, PropertyName = "Usage", IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "RE" }
            };
            DataFilterGrouping grouping = DataFilterGrouping.GetDataFilterGrouping(filters.Cast<FilterBase>());

            MethodInfo applyFilter = typeof(GapAnalysisResultControlPresenter).GetMethod("ApplyFilter", BindingFlags.NonPublic | BindingFlags.Static);
            bool[] shown = rows.Select(row => (bool)applyFilter.Invoke(null, new object[] { row, row, grouping })).ToArray();

            // The R row matches neither filter. The O row matches the first, and the RE row
            // matches the second through Or.
            Assert.Equal(new[] { false, true, true }, shown);
        }

        [Fact]
        public void DefaultLeftToRightFilters_ShowTheSegmentsTheReceiverRequiresAndTheSenderLacksOrRepeatsMore()
        {
            // Rows as (sender, receiver): missing in the sender; the same; the receiver takes fewer repetitions; optional in the receiver.
            SegmentComparisonEntry[][] rows =
            {
                new[] { new SegmentComparisonEntry(null, null, "ADT_A01", null, new List<int> { 0 }, null), CreateSegmentRow(UsageType.R) },
                new[] { CreateSegmentRow(UsageType.R), CreateSegmentRow(UsageType.R) },
                new[] { CreateSegmentRow(UsageType.R, "*"), CreateSegmentRow(UsageType.R) },
                new[] { CreateSegmentRow(UsageType.R), CreateSegmentRow(UsageType.O) }
            };
            // Only the segment filters of the default left-to-right set are used, because every
            // row here is a segment row.
            List<GapAnalysisDifferenceFilterEntry> filters = GapAnalysisFilters.CreateInstanceForType(GapAnalysisFiltersType.LeftToRight).SegmentDifferenceFilters;
            DataFilterGrouping grouping = DataFilterGrouping.GetDataFilterGrouping(filters.Cast<FilterBase>());

            MethodInfo applyFilter = typeof(GapAnalysisResultControlPresenter).GetMethod("ApplyFilter", BindingFlags.NonPublic | BindingFlags.Static);
            // Each pair passes the sender as the left side and the receiver as the right side.
            bool[] shown = rows.Select(row => (bool)applyFilter.Invoke(null, new object[] { row[0], row[1], grouping })).ToArray();

            // The rows are shown when the sender has no segment link, or when the sender allows
            // "*" repetitions against the receiver's "1". Identical rows and rows the receiver
            // marks optional are hidden.
            Assert.Equal(new[] { true, false, true, false }, shown);
        }

        [Fact]
        public void ClosingAResultGrid_KeepsTheComparisonRowsItShowed()
        {
            // The result control shows each model's comparison list through a grid's binding source, as RefreshGridViewData does.
            var rows = new List<SegmentComparisonEntry> { CreateSegmentRow(UsageType.R), CreateSegmentRow(UsageType.O) };
            var grid = new Almevan.Shared.UI.CxGridView();
            grid.Columns.Add(new Telerik.WinControls.UI.GridViewTextBoxColumn("Name"));
            // The list reaches the grid only through a BindingSource, as the result control binds
            // it.
            grid.VirtualDataSource = new System.Windows.Forms.BindingSource { DataSource = rows };

            grid.Dispose();

            // The list still holds its two rows after Dispose, so disposing the grid left the
            // bound data untouched.
            Assert.Equal(2, rows.Count);
        }

        /// <summary>
        /// Every row uses segment ZPI in message structure ADT_A01, and max defaults to "1".
        /// Callers vary only usage and max.
        /// </summary>
        private static SegmentComparisonEntry CreateSegmentRow(UsageType usage, string max = "1")
        {
            var segmentLink = new SegmentLink { Name = "ZPI", Usage = usage, Max = max };
            return new SegmentComparisonEntry(new SegmentDefinition { Name = "ZPI" }, segmentLink, "ADT_A01", null, new List<int> { 0 }, null);
        }

        /// <summary>
        /// Builds a v2.5 profile with one ADT^A01 message, which holds one required ZPI segment,
        /// which holds one ST field named Identifier. Only that field's length varies, so profiles
        /// built with 10 and 20 differ in exactly one attribute.
        /// </summary>
        private static SpecificationDefinition CreateProfile(int identifierLength)
        {
            var profile = new SpecificationDefinition { HL7Version = "2.5" };
            // Registers a field definition whose data type matches the ST data type of the
            // Identifier link added below.
            profile.AddField(new FieldDefinition { DataType = "ST" });
            var segment = new SegmentDefinition { Name = "ZPI", FieldReferences = new List<FieldLink>() };
            segment.FieldReferences.Add(new FieldLink { Name = "Identifier", DataType = "ST", Usage = UsageType.R, Length = identifierLength });
            profile.AddSegment(segment);
            var segmentLink = new SegmentLink { Name = "ZPI", Usage = UsageType.R, Max = "1" };
            // The message reaches ZPI through a SegmentGroupOrSegmentLink wrapping the same kind
            // of link that the segment rows use.
            profile.AddMessage(new MessageDefinition { MsgType = "ADT", EventType = "A01", MsgStructID = "ADT_A01", SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink> { new SegmentGroupOrSegmentLink(segmentLink) } });
            return profile;
        }
    }
}
