/*
 * Builds a spreadsheet data-validation block. Each accepted call adds a list-type validation for
 * one cell, taking its allowed values from the formula passed as name, and keeps the block's count
 * attribute in step. Callers add entries, then take the element from GetOpenXmlElement to place in
 * a worksheet.
 */
using Almevan.Shared.Util;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Almevan.Report
{
    public class DataValidations
    {
        private DocumentFormat.OpenXml.Spreadsheet.DataValidations _content;
        private uint _count;

        public DataValidations()
        {
            _content = new DocumentFormat.OpenXml.Spreadsheet.DataValidations();
        }

        public int Count
        {
            get
            {
                return (int)_count;
            }
        }

        public void AddDataValidation(string name, int rowIndex, int columnIndex)
        {
            // A null or empty name, or a negative index, is ignored silently and leaves Count
            // unchanged.
            if (string.IsNullOrEmpty(name) == false && rowIndex >= 0 && columnIndex >= 0)
            {
                var content = new DataValidation();
                content.Type = new EnumValue<DataValidationValues>(DataValidationValues.List);
                content.AllowBlank = true;
                content.ShowInputMessage = true;
                content.ShowErrorMessage = true;
                content.SequenceOfReferences = new ListValue<StringValue>();
                // The cell reference joins GetBase26 of the column index with the row index
                // exactly as given.
                content.SequenceOfReferences.Items.Add(new StringValue(string.Format("{0}{1}", StringUtil.GetBase26(columnIndex), rowIndex)));
                content.Formula1 = new Formula1(name);
                _content.Append(content);
                _count++;
                // The count attribute is set again after each append so it matches the number of
                // validations held.
                _content.Count = _count;
            }
        }

        public OpenXmlElement GetOpenXmlElement()
        {
            return _content;
        }
    }
}
