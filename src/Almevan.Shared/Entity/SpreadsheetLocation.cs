/*
 * Groups an OpenXML spreadsheet document, one of its worksheets and a row index.
 */
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace Almevan.Shared.Entity
{
	public class SpreadsheetLocation
	{
		public SpreadsheetDocument Document { get; set; }
		public Worksheet Worksheet { get; set; }
		public int RowIndex { get; set; }
	}
}
