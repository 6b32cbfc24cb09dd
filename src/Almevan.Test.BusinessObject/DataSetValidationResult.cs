/*
 * Holds the outcome of checking one DataSetValidation against one CxDataEntry, and formats the
 * checked condition as readable text.
 */
using Almevan.Shared;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Provides the result of a <see cref="DataSetValidation"/>.
    /// </summary>
    public class DataSetValidationResult
    {
        public DataSetValidationResult() { }

        public DataSetValidationResult(DataSetValidation dataSetValidation, bool succeeded, CxDataEntry dataEntry)
        {
            DataSetValidation = dataSetValidation;
            Succeeded = succeeded;
            DataEntry = dataEntry;
        }

        #region Properties

        public DataSetValidation DataSetValidation { get; set; }

        public bool Succeeded { get; set; }

        public CxDataEntry DataEntry { get; set; }

        #endregion

        /// <summary>
        /// Joins the column name, the display names of IsType and OperationType, and RightCriteria
        /// with single spaces. A missing validation yields an empty string rather than null, and a
        /// null RightCriteria leaves a trailing space.
        /// </summary>
        public string GetDataSetValidationResultDisplayValue()
        {
            if (DataSetValidation != null)
            {
                return string.Format("{0} {1} {2} {3}",
                    DataSetValidation.ColumnName,
                    FilterIsTypeUtil.GetDisplayName(DataSetValidation.IsType),
                    FilterOperationTypeUtil.GetDisplayName(DataSetValidation.OperationType),
                    DataSetValidation.RightCriteria);
            }

            return string.Empty;
        }
    }
}
