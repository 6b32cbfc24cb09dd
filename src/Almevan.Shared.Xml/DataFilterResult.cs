namespace Almevan.Shared.Xml
{
    /// <summary>
    /// This class represents the result of the applied <seealso cref="DataFilter"/>.
    /// </summary>
    public class DataFilterResult
    {
        /// <summary>
        /// The applied <seealso cref="DataFilter"/>.
        /// </summary>
        public DataFilter DataFilter { get; set; }

        /// <summary>
        /// True if the application of the <seealso cref="DataFilter"/> succeeded to find a message element. Otherwise, false.
        /// </summary>
        public bool Succeeded { get; set; }

        /// <summary>
        /// The message element that matches the <seealso cref="DataFilter"/> criteria.
        /// </summary>
        public FilteredMessageElement Element { get; set; }

        public DataFilterResult()
        {
            
        }

        public DataFilterResult(DataFilter dataFilter, bool succeeded, FilteredMessageElement element)
        {
            this.DataFilter = dataFilter;
            this.Succeeded = succeeded;
            this.Element = element;
        }

        public string GetDataFilterResultDisplayValue()
        {
            if (this.DataFilter != null)
            {
                return string.Format("{0} {1} {2} {3}", this.DataFilter.XPath, FilterIsTypeUtil.GetDisplayName(this.DataFilter.IsType), FilterOperationTypeUtil.GetDisplayName(this.DataFilter.OperationType), this.DataFilter.Criteria);
            }

            return string.Empty;
        }
    }
}
