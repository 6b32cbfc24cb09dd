/*
 * Builds an Open XML spreadsheet DefinedNames element from named cell ranges, each stored as an
 * absolute, sheet-qualified reference.
 */
using Almevan.Shared.Util;
using DocumentFormat.OpenXml;

namespace Almevan.Report
{
    public class DefinedNames
    {
        private DocumentFormat.OpenXml.Spreadsheet.DefinedNames _content;

        public DefinedNames()
        {
            _content = new DocumentFormat.OpenXml.Spreadsheet.DefinedNames();
        }

        public void AddDefinedName(string name, string sheetName, int left, int top, int right, int bottom)
        {
            // Quotes in the sheet name are doubled, so a sheet named Q1's yields 'Q1''s'; rows are
            // written unchanged.
            string reference = string.Format("'{0}'!${1}${2}:${3}${4}", sheetName.Replace("'", "''"), StringUtil.GetBase26(left), top, StringUtil.GetBase26(right), bottom);
            _content.Append(new DocumentFormat.OpenXml.Spreadsheet.DefinedName() { Name = name, Text = reference });
        }

        /// <summary>
        /// Returns the same element the class appends to, so later names still show up in it.
        /// </summary>
        public OpenXmlElement GetOpenXmlElement()
        {
            return _content;
        }
    }
}
