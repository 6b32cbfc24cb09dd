/*
 * Pairs a DataFilter with a DataFilterGrouping in one mutable holder. The parameterless
 * constructor leaves both null, and the other constructor sets both from its arguments.
 */
namespace Almevan.Shared.Xml
{
    public class DataFilterGroupingEntry
    {
        public DataFilterGroupingEntry()
        {
            
        }

        public DataFilterGroupingEntry(DataFilter filter, DataFilterGrouping grouping)
        {
            this.Filter = filter;
            this.Grouping = grouping;
        }

        public DataFilter Filter
        {
            get;
            set;
        }

        public DataFilterGrouping Grouping
        {
            get;
            set;
        }
    }
}
