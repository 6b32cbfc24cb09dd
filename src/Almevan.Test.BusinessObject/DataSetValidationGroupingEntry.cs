/*
 * Pairs a DataSetValidation with its DataSetValidationGrouping so both travel together as one
 * value; it holds no logic, and the parameterless constructor leaves both references null.
 */
namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Provides a simple encapsulation of <see cref="DataSetValidation"/> and  <see cref="DataSetValidationGrouping"/>.
    /// </summary>
    public class DataSetValidationGroupingEntry
    {
        public DataSetValidationGroupingEntry() { }

        public DataSetValidationGroupingEntry(DataSetValidation dataSetValidation, DataSetValidationGrouping grouping)
        {
            DataSetValidation = dataSetValidation;
            Grouping = grouping;
        }

        #region Properties

        public DataSetValidation DataSetValidation { get; set; }

        public DataSetValidationGrouping Grouping { get; set; }

        #endregion
    }
}
