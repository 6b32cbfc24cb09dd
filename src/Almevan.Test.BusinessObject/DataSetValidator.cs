/*
 * Checks the rows of a CxDataSet against a tree of filter conditions and flags each CxDataEntry as
 * valid or invalid. The public entry point turns a flat list of DataSetValidation filters into a
 * DataSetValidationGrouping and then walks every row of every table. For each row, the grouping is
 * evaluated recursively: its entries are combined with And or Or, down to single-column checks
 * that ValidateValue decides. When a row passes, all its entries are marked valid; a failed check
 * marks only its own entry invalid, and the per-check results of failing rows are gathered for the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

// ReSharper disable once CheckNamespace
namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Stateless. All members are static, and the only state they touch is the data set, the
    /// grouping and the result list passed between them.
    /// </summary>
    public class DataSetValidator
    {
        /// <summary>
        /// Returns true when there is nothing to check (a null data set, or a grouping with no
        /// validation). Otherwise it returns the combined verdict over all rows.
        /// dataSetValidationResults is always assigned, even on the early-return path.
        /// </summary>
        public static bool ValidateDataSet( CxDataSet dataSet, List<DataSetValidation> dataFilters, out List<DataSetValidationResult> dataSetValidationResults )
        {
            dataSetValidationResults = new List<DataSetValidationResult>();
            // The grouping built here is shared by every row evaluation below, and ValidateDataRow
            // may change its OperatorType in place.
            var dataSetValidationGrouping = DataSetValidationGrouping.GetDataSetValidationGrouping( dataFilters );
            if( dataSetValidationGrouping.ContainsDataSetValidation && dataSet is not null )
                return ValidateDataSet( dataSet, dataSetValidationGrouping, ref dataSetValidationResults );
            // A null data set or an empty filter tree counts as valid without touching any entry.
            return true;
        }

        /// <summary>
        /// Folds the row verdicts of all tables into one flag. The counter i spans tables, so the
        /// first row found seeds the result and later rows are AND-ed in. With no tables or no
        /// rows, the result stays false.
        /// </summary>
        private static bool ValidateDataSet( CxDataSet dataSet, DataSetValidationGrouping dataSetValidationGrouping, ref List<DataSetValidationResult> dataSetValidationResults )
        {
            int i = 0;
            bool isValid = false;

            if( dataSet.ContainsTable )
            {
                foreach( CxDataTable dataTable in dataSet.Tables )
                {
                    if( dataTable.ContainsRow )
                    {
                        // Columns
                        var columnIndexes = new Dictionary <string, int>();
                        // Maps each column name to its position so leaf checks can find an entry
                        // by name. Dictionary.Add throws if two columns share a name.
                        for( int j = 0; j < dataTable.Columns.Count; j++ )
                        {
                            columnIndexes.Add( dataTable.Columns[j].ColumnName, j );
                        }

                        // Rows
                        foreach( CxDataRow dataRow in dataTable.Rows )
                        {
                            // Each row gets a fresh list, so results of rows that pass are
                            // discarded rather than reported.
                            List<DataSetValidationResult> subDataSetValidationResults = new List <DataSetValidationResult>();
                            bool isValidRow = ValidateDataRow( dataRow, dataSetValidationGrouping, columnIndexes, ref subDataSetValidationResults );

                            // A passing row marks every entry valid, even entries no filter looked
                            // at. A failing row leaves the invalid flags set by the leaf checks.
                            if( isValidRow )
                            {
                                if( dataRow.ContainsEntry )
                                {
                                    foreach( CxDataEntry dataEntry in dataRow.Entries )
                                    {
                                        dataEntry.IsValid = true;
                                    }
                                }
                            }
                            else
                            {
                                dataSetValidationResults.AddRange( subDataSetValidationResults );
                            }

                            // Example: three rows that give true, false, true make isValid go
                            // true, then false, then stays false.
                            isValid = i == 0 ? isValidRow : isValid && isValidRow;
                            i++;
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Evaluates one grouping level for a row. Leaf entries go to the column check; nested
        /// groupings recurse into this method. An empty Entries list or a null argument yields
        /// false.
        /// </summary>
        private static bool ValidateDataRow( CxDataRow dataRow, DataSetValidationGrouping dataSetValidationGrouping, Dictionary <string, int> columnIndexes, ref List <DataSetValidationResult> dataSetValidationResults )
        {
            bool isValid = false;
            if( dataRow is not null && dataSetValidationGrouping is not null )
            {
                int i = 0;
                // A grouping with OperatorType None is treated as And. The change is written back
                // to the shared grouping, so it persists for later rows.
                dataSetValidationGrouping.OperatorType = dataSetValidationGrouping.OperatorType == OperatorType.None ? OperatorType.And : dataSetValidationGrouping.OperatorType;
                for( ; i < dataSetValidationGrouping.Entries.Count; i++ )
                {
                    DataSetValidationGroupingEntry dataSetValidationGroupingEntry = dataSetValidationGrouping.Entries[i];
                    if( dataSetValidationGroupingEntry.DataSetValidation is not null )
                    {
                        DataSetValidation dataSetValidation = dataSetValidationGroupingEntry.DataSetValidation;
                        bool isValidSubEntry = ValidateDataRow( dataRow, dataSetValidation, columnIndexes, true, ref dataSetValidationResults );
                        // The sub-result is computed before it is combined, so every leaf runs and
                        // records its result even after the outcome is known. Under And, index 0
                        // seeds the value: with entries true, false the result is true, then
                        // false. Under Or, the value starts from false.
                        isValid = dataSetValidationGrouping.OperatorType == OperatorType.Or ? isValid || isValidSubEntry : i == 0 ? isValidSubEntry : isValid && isValidSubEntry;
                    }
                    else if( dataSetValidationGroupingEntry.Grouping is not null )
                    {
                        // Nested groupings are combined with exactly the same rule as leaf checks.
                        bool isValidSubEntry = ValidateDataRow( dataRow, dataSetValidationGroupingEntry.Grouping, columnIndexes, ref dataSetValidationResults );
                        isValid = dataSetValidationGrouping.OperatorType == OperatorType.Or ? isValid || isValidSubEntry : i == 0 ? isValidSubEntry : isValid && isValidSubEntry;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// Checks one filter against one row's entry and appends a DataSetValidationResult when the
        /// column resolves. If the column is not found, no result is recorded.
        /// </summary>
        private static bool ValidateDataRow( CxDataRow dataRow, DataSetValidation dataSetValidation, Dictionary <string, int> columnIndexes, bool caseSensitive, ref List <DataSetValidationResult> dataSetValidationResults )
        {
            if( dataRow is not null && dataSetValidation is not null )
            {
                string columnName = dataSetValidation.ColumnName;
                int columnIndex = -1;
                // The name is first looked up among the table's column names. Only if that fails
                // is it passed to FormatUtil.TryParseInt with -1 as the default.
                if( columnIndexes.ContainsKey( columnName ) )
                {
                    columnIndex = columnIndexes[columnName];
                }
                else
                {
                    columnIndex = FormatUtil.TryParseInt( columnName, -1 );
                }

                // Any index outside the row's entries, including -1, is treated as a missing
                // column.
                if( columnIndex >= 0 && columnIndex < dataRow.Entries.Count )
                {
                    CxDataEntry dataEntry = dataRow.Entries[columnIndex];
                    
                    bool validate = ValidateValue( dataSetValidation, dataEntry, caseSensitive );

                    // Only a failure is written to the entry. Setting entries to true happens at
                    // data set level, once the whole row passes.
                    if( !validate )
                        dataEntry.IsValid = validate;

                    dataSetValidationResults.Add( new DataSetValidationResult( dataSetValidation, validate, dataEntry ) );

                    return validate;
                }

                // A missing column satisfies an Exists check whose IsType is not Is. Every other
                // filter on a missing column fails.
                if( dataSetValidation.OperationType == FilterOperationType.Exists && dataSetValidation.IsType != FilterIsType.Is )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for any OperationType not handled below. Null criteria and null values
        /// both become the empty string before comparing.
        /// </summary>
        private static bool ValidateValue( DataSetValidation dataSetValidation, CxDataEntry entry, bool caseSensitive )
        {
            bool validate = false;
            // When caseSensitive is false, both sides are lower-cased with ToLower, which follows
            // the current culture. The only caller here passes true.
            string rightCriteria = dataSetValidation.RightCriteria == null ? string.Empty : ( caseSensitive ? dataSetValidation.RightCriteria : dataSetValidation.RightCriteria.ToLower() );
            string value = entry.Value != null ? ( caseSensitive ? entry.Value : entry.Value.ToLower() ) : string.Empty;
            // Numbers are read in invariant culture with signs, decimals, exponents, surrounding
            // spaces and thousands separators, so "1,000" parses as 1000.
            const NumberStyles parseNumberStyles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent;
            switch( dataSetValidation.OperationType )
            {
                case FilterOperationType.Equals:
                    if( dataSetValidation.IsType == FilterIsType.Is )
                    {
                        if( value == rightCriteria )
                            validate = true;
                    }
                    else
                    {
                        if( value != rightCriteria )
                            validate = true;
                    }
                    break;
                case FilterOperationType.GreaterThan:
                    // Compares numerically only if both sides parse. Example: value "10" against
                    // "9" gives 10 > 9, so GreaterThan passes.
                    if( double.TryParse( value, parseNumberStyles, CultureInfo.InvariantCulture, out double v ) && double.TryParse( rightCriteria, parseNumberStyles, CultureInfo.InvariantCulture, out double c ) )
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( v > c )
                                validate = true;
                        }
                        else
                        {
                            if( !( v > c ) )
                                validate = true;
                        }
                    }
                    else
                    {
                        // If either side is not numeric, the comparison falls back to
                        // culture-aware string ordering. Example: "10" against "9x" compares as
                        // text, "10" sorts first, and GreaterThan fails.
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( value.CompareTo( rightCriteria ) > 0 )
                                validate = true;
                        }
                        else
                        {
                            if( value.CompareTo( rightCriteria ) <= 0 )
                                validate = true;
                        }
                    }
                    break;
                case FilterOperationType.GreaterThanOrEquals:
                    if( double.TryParse( value, parseNumberStyles, CultureInfo.InvariantCulture, out double v2 ) &&
                        double.TryParse( rightCriteria, parseNumberStyles, CultureInfo.InvariantCulture, out double c2 ) )
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( v2 >= c2 )
                                validate = true;
                        }
                        else
                        {
                            if( !( v2 >= c2 ) )
                                validate = true;
                        }
                    }
                    else
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( value.CompareTo( rightCriteria ) >= 0 )
                                validate = true;
                        }
                        else
                        {
                            if( value.CompareTo( rightCriteria ) < 0 )
                                validate = true;
                        }
                    }
                    break;
                case FilterOperationType.LessThan:
                    if( double.TryParse( value, parseNumberStyles, CultureInfo.InvariantCulture, out double v3 ) &&
                        double.TryParse( rightCriteria, parseNumberStyles, CultureInfo.InvariantCulture, out double c3 ) )
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( v3 < c3 )
                                validate = true;
                        }
                        else
                        {
                            if( !( v3 < c3 ) )
                                validate = true;
                        }
                    }
                    else
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( value.CompareTo( rightCriteria ) < 0 )
                                validate = true;
                        }
                        else
                        {
                            if( value.CompareTo( rightCriteria ) >= 0 )
                                validate = true;
                        }
                    }
                    break;
                case FilterOperationType.LessThanOrEquals:
                    if( double.TryParse( value, parseNumberStyles, CultureInfo.InvariantCulture, out double v4 ) &&
                        double.TryParse( rightCriteria, parseNumberStyles, CultureInfo.InvariantCulture, out double c4 ) )
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( v4 <= c4 )
                                validate = true;
                        }
                        else
                        {
                            if( !( v4 <= c4 ) )
                                validate = true;
                        }
                    }
                    else
                    {
                        if( dataSetValidation.IsType == FilterIsType.Is )
                        {
                            if( value.CompareTo( rightCriteria ) <= 0 )
                                validate = true;
                        }
                        else
                        {
                            if( value.CompareTo( rightCriteria ) > 0 )
                                validate = true;
                        }
                    }
                    break;
                // Like is a plain substring test. An empty criteria is contained in every value,
                // so Is passes and the negated form fails.
                case FilterOperationType.Like:
                    if( dataSetValidation.IsType == FilterIsType.Is )
                    {
                        if( value.Contains( rightCriteria ) )
                            validate = true;
                    }
                    else
                    {
                        if( !value.Contains( rightCriteria ) )
                            validate = true;
                    }
                    break;
                // Reached only when the column resolved, so Exists with Is passes and the negated
                // form fails here. The missing-column case is decided in ValidateDataRow.
                case FilterOperationType.Exists:
                    if( dataSetValidation.IsType == FilterIsType.Is )
                    {
                        validate = true;
                    }
                    break;
                // Null values were turned into the empty string above, so null and "" both count
                // as empty.
                case FilterOperationType.Empty:
                    if( dataSetValidation.IsType == FilterIsType.Is )
                    {
                        if( string.IsNullOrEmpty( value ) )
                            validate = true;
                    }
                    else
                    {
                        if( !string.IsNullOrEmpty( value ) )
                            validate = true;
                    }
                    break;
                // rightCriteria is used as a regular expression pattern against the value, and an
                // invalid pattern makes Regex.Match throw. Is requires a match anywhere in the
                // value; the negated form requires none.
                case FilterOperationType.Regex:
                    if( dataSetValidation.IsType == FilterIsType.Is )
                    {
                        if( Regex.Match( value, rightCriteria ).Success )
                            validate = true;
                    }
                    else
                    {
                        if( !Regex.Match( value, rightCriteria ).Success )
                            validate = true;
                    }
                    break;
                // The criteria is split on commas without trimming, and the whole value must equal
                // one piece. Example: "a,b,c" accepts "b", but "a, b" yields " b" and rejects "b".
                case FilterOperationType.In:
                    string[] values = rightCriteria.Split( new[] { ',' } );

                    if( dataSetValidation.IsType == FilterIsType.Is )
                    {
                        if( values.Contains( value ) )
                            validate = true;
                    }
                    else
                    {
                        if( !values.Contains( value ) )
                            validate = true;
                    }
                    break;
            }
            // Every operation sets validate only on success, so false is returned for any case not
            // met.
            return validate;
        }
    }
}
