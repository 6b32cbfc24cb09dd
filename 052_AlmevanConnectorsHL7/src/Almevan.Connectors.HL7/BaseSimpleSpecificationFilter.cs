using System.Collections.Generic;

namespace Almevan.Connectors.HL7 
{
    public class BaseSimpleSpecificationFilter
    {
        public BaseSimpleSpecificationFilter()
        {
        }

        public BaseSimpleSpecificationFilter(List<BaseSimpleFilter> filters)
        {
            Filters = filters;
        }

        public List<BaseSimpleFilter> Filters { get; set; }

        public List<BaseSimpleMessageFilter> MessageFilters
        {
            get
            {
                List<BaseSimpleMessageFilter> result = new List<BaseSimpleMessageFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleMessageFilter)
                        {
                            result.Add((BaseSimpleMessageFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        public List<BaseSimpleSegmentFilter> SegmentFilters
        {
            get
            {
                List<BaseSimpleSegmentFilter> result = new List<BaseSimpleSegmentFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleSegmentFilter)
                        {
                            result.Add((BaseSimpleSegmentFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        public List<BaseSimpleDataTypeFilter> DatatypeFilters
        {
            get
            {
                List<BaseSimpleDataTypeFilter> result = new List<BaseSimpleDataTypeFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleDataTypeFilter)
                        {
                            result.Add((BaseSimpleDataTypeFilter) filter);
                        }
                    }
                }
                return result;
            }
        }

        public List<BaseSimpleTableFilter> TableFilters
        {
            get
            {
                List<BaseSimpleTableFilter> result = new List<BaseSimpleTableFilter>();
                if (Filters != null)
                {
                    foreach (BaseSimpleFilter filter in Filters)
                    {
                        if (filter is BaseSimpleTableFilter)
                        {
                            result.Add((BaseSimpleTableFilter) filter);
                        }
                    }
                }
                return result;
            }
        }
    }
}
