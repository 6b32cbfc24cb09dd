/*
 * Builds and edits xlsx workbooks through the Open XML SDK. It creates or opens documents, adds,
 * clones and deletes sheets, and writes cell values, column widths, rows, merges, hyperlinks, cell
 * comments, images and text boxes. It also formats a text description of a data access connection.
 * Public methods take zero-based row and column indexes, and GetCellAddress turns them into
 * one-based cell addresses that the private helpers use to find or create rows and cells. Cell
 * text is stored either inline or in the workbook's shared string table, and is cropped to
 * CELL_CONTENT_LIMIT characters with a resource marker. Images and text boxes share the
 * worksheet's first drawings part, and their relationship ids come from the highest numeric rId
 * suffix plus one.
 */
using System;
using System.Collections.Generic;
using Almevan.Report.Resources;
using Almevan.Report.Spreadsheet;
using Almevan.Shared;
using Almevan.Shared.Util;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using A = DocumentFormat.OpenXml.Drawing;
using XDR = DocumentFormat.OpenXml.Drawing.Spreadsheet;

namespace Almevan.Report.Util
{
	public static class SpreadsheetUtil
	{
		/// <summary>
		/// Upper bound on the characters written into one cell. Both the plain-value path and the
		/// rich-text shared string path crop to it, and they count the cropped marker inside the
		/// limit.
		/// </summary>
		private const int CELL_CONTENT_LIMIT = 32767;

		/// <summary>
		/// These cached enum wrappers are assigned as the DataType of every cell written here, so
		/// no new wrapper is built per cell.
		/// </summary>
		private static EnumValue<CellValues> _cellValuesString = new EnumValue<CellValues>(CellValues.String);
		private static EnumValue<CellValues> _cellValuesSharedString = new EnumValue<CellValues>(CellValues.SharedString);
		private static EnumValue<CellValues> _cellValuesNumber = new EnumValue<CellValues>(CellValues.Number);

		#region CreateSpreadsheet
		/// <summary>
		/// Creates the file at documentPath with an empty workbook and one worksheet per name, in
		/// the given order. The document is returned open, and the caller must save and dispose it.
		/// </summary>
		public static SpreadsheetDocument CreateSpreadsheet(string documentPath, params string[] sheets) {			
			// Create a spreadsheet document by supplying the filePath.
			// By default, AutoSave = true, Editable = true, and Type = xlsx.
            var document = SpreadsheetDocument.Create(documentPath, SpreadsheetDocumentType.Workbook);
			
			// Add a WorkbookPart to the document.
            document.AddWorkbookPart();
            document.WorkbookPart.Workbook = new Workbook();

			// Add Sheets to the Workbook.
            document.WorkbookPart.Workbook.AppendChild(new Sheets());

            // This goes through the public two-argument overload, so every initial sheet is
            // visible and they get SheetIds 1, 2, 3… in argument order.
            foreach (var sheet in sheets) {
				AddWorksheet(document, sheet);			
			}

            document.WorkbookPart.Workbook.Save();

			return document;
		}
		#endregion

		#region Save/Open/Close
		/// <summary>
		/// The second argument opens the package for editing, which the add, delete and update
		/// helpers here require. The caller owns and disposes the returned document.
		/// </summary>
		public static SpreadsheetDocument OpenSpreadsheet(string documentPath) {
			// Open a spreadsheet document by supplying the filePath.
			// Make the document editable by setting the editable flag to true.
            return SpreadsheetDocument.Open(documentPath, true);
		}
		#endregion

		#region Worksheet
		#region AddWorksheet
		/// <summary>
		/// Adds a visible sheet. It is a shortcut for the overload taking a visibility flag.
		/// </summary>
		public static Worksheet AddWorksheet(SpreadsheetDocument document, string sheetName) {
			return AddWorksheet(document, sheetName, true);
		}
		
		/// <summary>
		/// Wraps a new, empty SheetData in a fresh Worksheet so the private overload can attach it
		/// as a new part.
		/// </summary>
		public static Worksheet AddWorksheet(this SpreadsheetDocument document, string sheetName, bool visible) {
			return AddWorksheet(document, sheetName, visible, new Worksheet(new SheetData()));
		}

		/// <summary>
		/// Creates a new worksheet part for the given Worksheet element and registers it in the
		/// workbook's Sheets list under sheetName. The sheet name is not checked for duplicates
		/// here. Both the worksheet and the workbook are saved before returning.
		/// </summary>
		private static Worksheet AddWorksheet(SpreadsheetDocument document, string sheetName, bool visible, Worksheet worksheet) {
			// Add a WorksheetPart to the WorkbookPart.
			var worksheetPart = document.WorkbookPart.AddNewPart<WorksheetPart>();
			
			worksheetPart.Worksheet = worksheet;
			
			var sheets = document.WorkbookPart.Workbook.GetFirstChild<Sheets>();
			
			// Get a unique ID for the new sheet.
			var sheetId =	document.WorkbookPart.GetIdOfPart(worksheetPart);
			// SheetId must be unique in the workbook, so it is one more than the highest existing
			// id rather than the count of sheets. With existing ids 1, 2 and 5, the new sheet gets
			// 6, and an empty list gives 1.
			uint sheetIndex = 1;

			if(sheets.Elements<Sheet>().Count() > 0)
			{
				sheetIndex = sheets.Elements<Sheet>().Select(s => s.SheetId.Value).Max() + 1;
			}
			
			// Append the new worksheet and associate it with the workbook.
			var sheet = new Sheet() { Id = sheetId, SheetId = sheetIndex, Name = sheetName };
			// Only hidden sheets get a State attribute. Visible sheets leave it unset, which the
			// format treats as visible.
			if(!visible) {                    
                sheet.State = new EnumValue<SheetStateValues>(SheetStateValues.Hidden);
			}

			sheets.Append(sheet);

			// The worksheet is saved before the workbook so that the part content and the new
			// Sheet entry are both written to the package.
			worksheetPart.Worksheet.Save();
			document.WorkbookPart.Workbook.Save();

			return worksheet;           
		}
		#endregion

		#region CloneWorksheet
		/// <summary>
		/// Returns null when no sheet is named originalSheetName. Otherwise it deep-copies the
		/// original Worksheet element into a new visible sheet named newSheetName and reattaches
		/// its drawings part.
		/// </summary>
		public static Worksheet CloneWorksheet(SpreadsheetDocument document, string originalSheetName, string newSheetName) {
			var original = GetWorksheet(document, originalSheetName);
			if(original == null) {
				return null;
			}

			// CloneNode(true) copies the whole element tree (cells, merges, a Drawing element),
			// but not the parts that tree points to. That is why CloneImagePart must run right
			// after.
			var clone = AddWorksheet(document, newSheetName, true, original.CloneNode(true) as Worksheet);
			CloneImagePart(original, clone);

			return clone;
		}

		/// <summary>
		/// Does nothing when the original has no drawings part. Otherwise it links the original's
		/// drawings part into the clone's worksheet part.
		/// </summary>
		private static void CloneImagePart(Worksheet original, Worksheet clone) {
			if(original.WorksheetPart.DrawingsPart == null) {
				return;
			}
			// AddPart records the drawings part under a relationship id in the clone's worksheet
			// part. That id can differ from the one the copied Drawing element still holds.
			var drawingsPart =	clone.WorksheetPart.AddPart(original.WorksheetPart.DrawingsPart);
			var newDrawingsPartId = clone.WorksheetPart.GetIdOfPart(drawingsPart);

			// The copied Drawing element is repointed to the new relationship id. Without this, it
			// would name an id that the clone's part may not have.
			var drawing = clone.GetFirstChild<Drawing>();
			if(drawing != null) {
				drawing.Id = newDrawingsPartId;
			}
		}
		#endregion

		#region DeleteWorksheet
		/// <summary>
		/// Removes the Sheet entry from the workbook first and then deletes its worksheet part, so
		/// no Sheet refers to a deleted part. The workbook is saved afterwards.
		/// </summary>
		public static void DeleteWorksheet(SpreadsheetDocument document, string sheetName) {
			var workbookPart = document.WorkbookPart;

			// Get the sheet to be deleted.
			var theSheet = workbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
			// An unknown sheet name is a silent no-op rather than an error.
			if(theSheet == null) {
				return;
			}

			// Get the ID of the worksheet
			var relationshipID = theSheet.Id;
			
			// Get the WorksheetPart.
			var worksheetPart = workbookPart.GetPartById(relationshipID) as WorksheetPart;
			
			// Remove the sheet object from the collection.
			theSheet.Remove();
			
			// Delete the part.
			workbookPart.DeletePart(worksheetPart);
			workbookPart.Workbook.Save();
		}
		#endregion

		#region GetWorksheet
		/// <summary>
		/// Returns null when the document, its workbook part or the workbook is null, or when no
		/// sheet has this name. Otherwise it returns the Worksheet of the first matching Sheet
		/// entry.
		/// </summary>
		public static Worksheet GetWorksheet(this SpreadsheetDocument document, string sheetName) {
            if(document == null || document.WorkbookPart == null || document.WorkbookPart.Workbook == null) {
				return null;
			}

			Worksheet worksheet = null;

			var sheet = document.WorkbookPart.Workbook.Descendants<Sheet>().Where(s => s.Name == sheetName).FirstOrDefault();
			if(sheet != null) {
				// The Sheet's Id is the relationship id that links the workbook part to the
				// sheet's worksheet part.
				var worksheetPart = document.WorkbookPart.GetPartById(sheet.Id) as WorksheetPart;;
				worksheet = worksheetPart.Worksheet;
			}

			return worksheet;
		}
		#endregion

		#region CreateColumn
		/// <summary>
		/// min and max are zero-based column indexes and are stored one-based. For example, min 0,
		/// max 2 and width 15 yields a Column spanning 1 to 3 with a custom width of 15.
		/// </summary>
		public static Column CreateColumn(this Worksheet worksheet, int min, int max, double width) {
			var columns = worksheet.Elements<Columns>().FirstOrDefault();
			if(columns == null) {
				var sheetData = worksheet.GetFirstChild<SheetData>();
				columns = new Columns();
				// The Columns element must precede SheetData in a worksheet, so it is inserted
				// before it the first time a column is defined.
				worksheet.InsertBefore(columns, sheetData);
			}

			var column = new Column {Min = (uint)(min + 1), Max = (uint)(max + 1), Width = width, CustomWidth = true};
			columns.Append(column);

			return column;
		}
		#endregion

		#region CreateRow
		/// <summary>
		/// Returns null when the worksheet has no SheetData. rowIndex is zero-based: 0 creates row
		/// number 1.
		/// </summary>
		public static Row CreateRow(this Worksheet worksheet, uint rowIndex, double? height = null) {
			// Get the sheetData cell table.
			var sheetData = worksheet.Elements<SheetData>().FirstOrDefault();

			if(sheetData == null) {
				return null;
			}

			// Add a row to the cell table.
			var row = new Row {RowIndex = rowIndex + 1};
			sheetData.Append(row);

			// The height is written only when given. CustomHeight is needed for the stored height
			// to be honoured.
			if(height != null) {
				row.Height = height.Value;
				row.CustomHeight = true;				
			}

			return row;
		}
		#endregion

		#region CreateCell
		/// <summary>
		/// Convenience form without a formula. It forwards to the overload below.
		/// </summary>
		public static string CreateCell(this SpreadsheetDocument document, Worksheet worksheet, Row row, int rowIndex, int columnIndex, string value, uint styleIndex, CellValues cellValueType) {
			return CreateCell(document, worksheet, row, rowIndex, columnIndex, value, null, styleIndex, cellValueType);
		}

		/// <summary>
		/// Computes the address from zero-based indexes, appends a new cell to the end of the given
		/// row and fills it. It does not look for an existing cell, so it suits building a row left
		/// to right.
		/// </summary>
		public static string CreateCell(SpreadsheetDocument document, Worksheet worksheet, Row row, int rowIndex, int columnIndex, string value, string formula, uint styleIndex, CellValues cellValueType) {
			var cellName = GetCellAddress(rowIndex, columnIndex);

			// Create new cell
			var cell = AppendCellInRow(row, cellName);

			// The value, type and style are applied through the shared private UpdateValue, which
			// also crops overlong text.
			UpdateValue(document, worksheet, cell, value, formula, styleIndex, cellValueType);

			return cellName;
		}
		#endregion

		#region UpdateValue
		/// <summary>
		/// Unlike CreateCell, this finds the cell by address or inserts it in column order,
		/// creating the row if needed, then overwrites its value. It returns the address used.
		/// </summary>
		public static string UpdateValue(this SpreadsheetDocument document, Worksheet worksheet, int rowIndex, int columnIndex, string value, uint styleIndex, CellValues cellValueType = CellValues.String) {
			var cellName = GetCellAddress(rowIndex, columnIndex);

			// If the cell already exists, update its value. Otherwise create a new cell.
			var cell = InsertCellInWorksheet(worksheet, cellName);

			UpdateValue(document, worksheet, cell, value, styleIndex, cellValueType);

			return cellName;
		}

        /// <summary>
        /// Writes a rich-text value made of formatted parts into the cell at the zero-based
        /// position. The text always goes through the shared string table.
        /// </summary>
        public static void UpdateValue(SpreadsheetDocument document, Worksheet worksheet, int rowIndex, int columnIndex, StringParts values, uint cellFormat) {
			var cellName = GetCellAddress(rowIndex, columnIndex);

			// If the cell already exists, update its value. Otherwise create a new cell.
			var cell = InsertCellInWorksheet(worksheet, cellName);

			UpdateValue(document, worksheet, cell, values, cellFormat);
		}
		#endregion

		#region Cell Links
		/// <summary>
		/// RowIndex and ColumnIndex are zero-based, like the other public methods.
		/// AddCommentsInCells turns them into cell addresses.
		/// </summary>
		public struct CellComment {
			public int ColumnIndex;
			public int RowIndex;
			public string Comment;
		}

		/// <summary>
		/// Only acts when cellValue is a key in locations. It then restyles the cell at
		/// cellAddress, creating it if needed, and appends an in-workbook hyperlink whose target is
		/// locations[cellValue].
		/// </summary>
		public static void AddHyperlinkToCell(Worksheet worksheet, Hyperlinks hyperlinks, Dictionary<string, string> locations, string cellAddress, string cellValue, uint hyperlinkedStyleIndex) {
			if(locations.ContainsKey(cellValue)) {
				UpdateCellStyle(worksheet, cellAddress, hyperlinkedStyleIndex);
				hyperlinks.Append(new Hyperlink() { Reference = cellAddress, Location = locations[cellValue] });
			}
		}

		/// <summary>
		/// Attaches the collected hyperlinks only when at least one was added, so an empty
		/// Hyperlinks element is never written.
		/// </summary>
		public static void AddHyperlinksToPage(Worksheet worksheet, Hyperlinks hyperlinks) {
			if(hyperlinks.HasChildren) {
				var pageMargins = worksheet.Descendants<PageMargins>().FirstOrDefault();
				// Hyperlinks must precede PageMargins in a worksheet. When no PageMargins exists,
				// the reference is null and the SDK's InsertBefore appends at the end.
				worksheet.InsertBefore(hyperlinks, pageMargins);
			}
		}
		#endregion

		#region AddImage
		/// <summary>
		/// Anchors an image between two zero-based cell positions. It reuses the worksheet's
		/// drawings part or creates one, adds the picture anchor and stores the stream's bytes in a
		/// new image part.
		/// </summary>
		public static void InsertImage(Worksheet worksheet, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, Stream imageStream) {
			// The candidate id is one more than the highest numeric rId suffix among the worksheet
			// part's relationships. For example, rId1 and rId3 give 4, which becomes "rId4".
			var drawingPartId = GetNextRelationShipID(worksheet.WorksheetPart);
			var relationshipID = string.Format("rId{0}", drawingPartId);

			var drawingsPart = worksheet.WorksheetPart.GetPartsOfType<DrawingsPart>().FirstOrDefault();
			if(drawingsPart == null)
			{
				// This path runs only when the worksheet has no drawings part yet. The new Drawing
				// element and the new DrawingsPart share the same relationship id.
				var drawing = new Drawing { Id = relationshipID };
				if(worksheet.WorksheetPart.VmlDrawingParts == null) {
					worksheet.Append(drawing);
				}
				else {					
					// Drawing must come before LegacyDrawing in a worksheet, so it is inserted at
					// the LegacyDrawing's position, which pushes that element one step later.
					int indexOfLegacyDrawing =  GetIndexofLegacyDrawing(worksheet.WorksheetPart);

					if(indexOfLegacyDrawing != -1) {
						worksheet.InsertAt(drawing, indexOfLegacyDrawing);                       
					}
					else {
						worksheet.Append(drawing);
					}
				}

				// Creating the part with the explicit id keeps it in step with the Drawing
				// element's Id set above.
				drawingsPart = worksheet.WorksheetPart.AddNewPart<DrawingsPart>(relationshipID);
			}
			else if(drawingsPart.WorksheetDrawing != null){
				// With an existing drawing, the image relationship belongs to the drawings part.
				// The id is therefore taken from the picture blips already in that drawing, one
				// past the highest.
				drawingPartId = GetNextRelationShipId(drawingsPart.WorksheetDrawing);
				relationshipID = string.Format("rId{0}", drawingPartId);
			}

			// Generate the contains of drawing part.
			GenerateDrawingsPartImage(drawingsPart, drawingPartId, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex);            

			// The image relationship id must equal the blip Embed value that
			// GenerateDrawingsPartImage writes as "rId" plus the same drawingPartId.
			var imagePart = drawingsPart.AddNewPart<ImagePart>("image/jpg", relationshipID);
			// The stream must be seekable, since it is rewound before copying. Any earlier read
			// position is ignored.
			imageStream.Position = 0;
			
			// Avoid a strange exception because of seek operation.
			var memoryStream = new MemoryStream();
			// The bytes are copied into a memory stream, which is rewound and then fed to the
			// part.
			StreamUtil.CopyStream(imageStream, memoryStream);
			memoryStream.Position = 0;

			imagePart.FeedData(memoryStream);
		}
		#endregion
		
		#region MergeCells
		/// <summary>
		/// Records a horizontal merge on one row, from startColumnIndex to endColumnIndex, both
		/// zero-based. It first makes sure a cell exists for the merge and then appends a MergeCell
		/// to the sheet's MergeCells element.
		/// </summary>
		public static void MergeCells(this Worksheet worksheet, int rowIndex, int startColumnIndex, int endColumnIndex) {
			for(var ixCol = startColumnIndex; ixCol <= endColumnIndex; ixCol++) {
				InsertCellInWorksheet(worksheet, GetCellAddress(rowIndex, startColumnIndex));
			}

            MergeCells mergeCells;
			// An existing MergeCells element is reused, so repeated calls collect every merge in
			// one element.
			if(worksheet.Elements<MergeCells>().Count() > 0) {
				mergeCells = worksheet.Elements<MergeCells>().First();
			}
			else {
				mergeCells = new MergeCells();
                
				// In the worksheet schema, mergeCells follows these elements. The chain checks
				// them from the latest allowed predecessor back to the earliest, and places the
				// new element after the first one found.
				if(worksheet.Elements<CustomSheetView>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<CustomSheetView>().First());
				}
				else if(worksheet.Elements<DataConsolidate>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<DataConsolidate>().First());
				}
				else if(worksheet.Elements<SortState>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<SortState>().First());
				}
				else if(worksheet.Elements<AutoFilter>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<AutoFilter>().First());
				}
				else if(worksheet.Elements<Scenarios>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<Scenarios>().First());
				}
				else if(worksheet.Elements<ProtectedRanges>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<ProtectedRanges>().First());
				}
				else if(worksheet.Elements<SheetProtection>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetProtection>().First());
				}
				else if(worksheet.Elements<SheetCalculationProperties>().Count() > 0) {
					worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetCalculationProperties>().First());
				}
				else {
					// When none of those elements exist, mergeCells goes directly after SheetData,
					// which always precedes them.
					worksheet.InsertAfter(mergeCells, worksheet.Elements<SheetData>().First());
				}            
			}

			// The reference spans the two addresses on the same row. With rowIndex 0 and columns 0
			// to 2, it joins the addresses for row number 1, columns 1 to 3.
			var mergeCell = new MergeCell { Reference = new StringValue(GetCellAddress(rowIndex, startColumnIndex) + ":" + GetCellAddress(rowIndex, endColumnIndex)) };
			mergeCells.Append(mergeCell);
		}
		#endregion
		
		#region AddComments
		/// <summary>
		/// Adds one note per entry to the worksheet's comments part. It then writes a VML drawing
		/// with one hidden note shape per entry, which is what lets the notes be displayed on the
		/// cells.
		/// </summary>
		public static void AddCommentsInCells(Worksheet worksheet, List<CellComment> cellComments) {
			var commentPart = worksheet.WorksheetPart.WorksheetCommentsPart;
			if(commentPart == null) {
				commentPart = worksheet.WorksheetPart.AddNewPart<WorksheetCommentsPart>();
				commentPart.Comments = new Comments();
				commentPart.Comments.Authors = new Authors();
				commentPart.Comments.CommentList = new CommentList();
				// A newly created comments part gets exactly one author. Every comment written
				// below refers to it through AuthorId 0.
				commentPart.Comments.Authors.Append(new Author { Text = "OpenXML" });
			}

			// SingleOrDefault throws if the worksheet part already has more than one VML drawing
			// part.
			var vmlDrawingPart = worksheet.WorksheetPart.VmlDrawingParts.SingleOrDefault();
			if(vmlDrawingPart == null) {
				vmlDrawingPart = worksheet.WorksheetPart.AddNewPart<VmlDrawingPart>();
				var vmlDrawingPartRelationshipID = worksheet.WorksheetPart.GetIdOfPart(vmlDrawingPart);
				// A new VML part is linked from the worksheet through a LegacyDrawing element
				// carrying that part's relationship id.
				var legacyDrawing = new LegacyDrawing { Id = vmlDrawingPartRelationshipID };
				worksheet.Append(legacyDrawing);
			}

			// FileMode.Create truncates the VML part, so its content is rebuilt from this call's
			// list each time.
			var writer = new XmlTextWriter(vmlDrawingPart.GetStream(FileMode.Create), Encoding.UTF8);
			var vmlDrawingText = "<xml xmlns:v=\"urn:schemas-microsoft-com:vml\" xmlns:o=\"urn:schemas-microsoft-com:office:office\" xmlns:x=\"urn:schemas-microsoft-com:office:excel\"><o:shapelayout v:ext=\"edit\"><o:idmap v:ext=\"edit\" data=\"1\"/></o:shapelayout><v:shapetype id=\"_x0000_t202\" coordsize=\"21600,21600\" o:spt=\"202\" path=\"m,l,21600r21600,l21600,xe\"><v:stroke joinstyle=\"miter\"/><v:path gradientshapeok=\"t\" o:connecttype=\"rect\"/></v:shapetype>";

			// Each comment shape gets its own id, counting up from this starting value by one per
			// comment.
			var shapeId = 1025;
			foreach(var cell in cellComments) {
				// The comment Reference uses the one-based address, while the VML ClientData below
				// receives the raw zero-based RowIndex and ColumnIndex.
				var comment = new Comment { Reference = GetCellAddress(cell.RowIndex, cell.ColumnIndex), AuthorId = 0 };
				var commentText = new CommentText();
				var run = new Run();
				var formattedComment = XmlUtil.EscapeXMLCharacter(cell.Comment);
				run.Append(new Text { Text = formattedComment });
				commentText.Append(run);
				comment.Append(commentText);
				commentPart.Comments.CommentList.Append(comment);

				// VML file body
				vmlDrawingText += string.Format("<v:shape id=\"_x0000_s{2}\" type=\"#_x0000_t202\" style='position:absolute;margin-left:65.25pt;margin-top:1.5pt;width:270pt;height:59.25pt;z-index:1;visibility:hidden;mso-wrap-style:tight' fillcolor=\"#ffffe1\" o:insetmode=\"auto\"><v:fill color2=\"#ffffe1\"/><v:shadow on=\"t\" color=\"black\" obscured=\"t\"/><v:path o:connecttype=\"none\"/><v:textbox style='mso-direction-alt:auto'><div style='text-align:left'></div></v:textbox><x:ClientData ObjectType=\"Note\"><x:MoveWithCells/><x:SizeWithCells/><x:Anchor>1, 15, 0, 2, 6, 15, 4, 9</x:Anchor><x:AutoFill>False</x:AutoFill><x:Row>{0}</x:Row><x:Column>{1}</x:Column></x:ClientData></v:shape>", cell.RowIndex, cell.ColumnIndex, shapeId++);
			}

			// The root element opened in the header string is closed only after all shapes are
			// appended.
			vmlDrawingText += "</xml>";

			// WriteRaw writes the string unchanged, and closing the writer also closes the part
			// stream it was given.
			writer.WriteRaw(vmlDrawingText);
			writer.Flush();
			writer.Close();
		}
		#endregion

		#region Textbox
		/// <summary>
		/// Places a text box containing value between two zero-based cell positions. It uses the
		/// same drawing setup as InsertImage but adds no image part.
		/// </summary>
		public static void InsertTextbox(Worksheet worksheet, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, string value) {
			var drawingPartId = GetNextRelationShipID(worksheet.WorksheetPart);
			var relationshipID = string.Format("rId{0}", drawingPartId);

			var drawingsPart = worksheet.WorksheetPart.GetPartsOfType<DrawingsPart>().FirstOrDefault();
			if(drawingsPart == null) {
				var drawing = new Drawing { Id = relationshipID };
				if(worksheet.WorksheetPart.VmlDrawingParts == null) {
					worksheet.Append(drawing);
				}
				else {					
					int indexOfLegacyDrawing =  GetIndexofLegacyDrawing(worksheet.WorksheetPart);

					if(indexOfLegacyDrawing != -1) {
						worksheet.InsertAt(drawing, indexOfLegacyDrawing);                       
					}
					else {
						worksheet.Append(drawing);
					}
				}

				drawingsPart = worksheet.WorksheetPart.AddNewPart<DrawingsPart>(relationshipID);
			}
			else if(drawingsPart.WorksheetDrawing != null){
				// This id is only computed from the existing picture blips. A text box adds no
				// blip, so it never raises the next id.
				drawingPartId = GetNextRelationShipId(drawingsPart.WorksheetDrawing);
				relationshipID = string.Format("rId{0}", drawingPartId);
			}

			// Generate the contains of drawing part.
			GenerateDrawingsPartTextbox(drawingsPart, drawingPartId, startRowIndex, startColumnIndex, endRowIndex, endColumnIndex, value);         
		}
		#endregion

		#region Connection
		/// <summary>
		/// Produces a multi-line description: a name line and a type line, then optional blocks of
		/// parameters and of arguments. Each block starts with a localized heading line.
		/// </summary>
		public static string CreateDataAccessConnectionString(DataAccessConnection dataAccessConnection) {
			var connectionStrings = new StringBuilder();
			connectionStrings.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionName"), dataAccessConnection.Name));
			connectionStrings.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionType"), dataAccessConnection.Type));
		    // The parameter block is emitted only when the connection reports that it contains
		    // parameters.
		    if (dataAccessConnection.ContainsParameter) {
		        var parameters = new StringBuilder();
                parameters.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionParameters"));

		        foreach (var parameter in dataAccessConnection.Parameters) {
		            // Required entries are indented four spaces. Optional entries use three spaces
		            // plus an opening bracket, so names line up in one column, and the closing
		            // bracket marks them optional.
		            var parameterDisplayFormat = parameter.IsRequired ? "    {0} {1}" : "   [{0} {1}]";
		            // Values flagged as sensitive are masked before formatting. Other values are
		            // printed as they are.
		            var parameterValue = parameter.ContainsSensibleInformation ? RemoveSensibleInformation(parameter.Value) : parameter.Value;

                    parameters.AppendLine(string.Format(parameterDisplayFormat, parameter.Name, parameterValue));
		        }

                // The inner builder already ends with a newline, so AppendLine adds a blank line
                // after each block.
                connectionStrings.AppendLine(parameters.ToString());
            }

		    if (dataAccessConnection.ContainsArgument) {
		        var arguments = new StringBuilder();
                arguments.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager, "lblDataAccessConnectionArguments"));

		        foreach (var argument in dataAccessConnection.Arguments) {
		            var argumentDisplayFormat = argument.IsRequired ? "    {0} {1}" : "   [{0} {1}]";
		            var argumentValue = argument.ContainsSensibleInformation ? RemoveSensibleInformation(argument.Value) : argument.Value;

                    arguments.AppendLine(string.Format(argumentDisplayFormat, argument.Name, argumentValue));
                }

                connectionStrings.AppendLine(arguments.ToString());
            }

            return connectionStrings.ToString();		    
        }

        /// <summary>
        /// Replaces each character with an asterisk, so "abc" becomes "***". Null and empty values
        /// are returned unchanged.
        /// </summary>
        private static string RemoveSensibleInformation(string value) {
            return string.IsNullOrEmpty(value) ? value : new string('*', value.Length);
        }
		#endregion

		#region Utill
		/// <summary>
		/// Formula-less forwarder used by the public UpdateValue.
		/// </summary>
		private static void UpdateValue(SpreadsheetDocument document, Worksheet worksheet, Cell cell, string value, uint styleIndex, CellValues cellValueType) {
			UpdateValue(document, worksheet, cell, value, null, styleIndex, cellValueType);
		}

		/// <summary>
		/// Writes value into cell according to cellValueType. Shared strings go into the table and
		/// the cell stores their index, numbers are stored as-is, and anything else is stored
		/// inline. It then sets the formula and the style.
		/// </summary>
		private static void UpdateValue(SpreadsheetDocument document, Worksheet worksheet, Cell cell, string value, string formula, uint styleIndex, CellValues cellValueType) {
			// update the value
			value = XmlUtil.ChangeBackXmlCharacter(XmlUtil.EscapeXMLCharacter(value));
			// Overlong text is cut so that text plus marker is exactly the limit. With 40000
			// characters and a 12-character marker, the first 32755 characters are kept and the
			// marker appended, giving 32767.
			if(value.Length > CELL_CONTENT_LIMIT) {
				var croppedString = ResourceUtil.GetResource(Resource.ResourceManager, "lblSpreadsheetUtilValueCropped");
				value = value.Substring(0, Math.Min(value.Length, CELL_CONTENT_LIMIT - croppedString.Length));
				value += croppedString;
			}            

			// A shared string cell stores only the item's index in the table. The text itself is
			// stored in the table, and identical text reuses the existing item.
			if(cellValueType == CellValues.SharedString) {
				// Insert the text into the Shared String table.
				var index = InsertSharedStringItem(document.WorkbookPart, value, styleIndex);
				cell.CellValue = new CellValue(index.ToString());
				cell.DataType = _cellValuesSharedString;
			}
			else if(cellValueType == CellValues.Number) {
				cell.CellValue = new CellValue(value);
				cell.DataType = _cellValuesNumber;
			}
			else {
				// xml:space="preserve" is set on inline strings so that leading and trailing
				// whitespace survives.
				cell.SetAttribute(new OpenXmlAttribute("xml:space", string.Empty, "preserve"));
				cell.CellValue = new CellValue(value);
				cell.DataType = _cellValuesString;
			}

			// The formula is written only when non-empty. The value set above stays as the cell's
			// stored result next to it.
			if(!string.IsNullOrEmpty(formula)) {
				cell.CellFormula = new CellFormula(formula);
			}

			// Style index 0 removes the StyleIndex attribute, which leaves the cell with the
			// workbook's default format.
			if(styleIndex > 0) {
				cell.StyleIndex = styleIndex;
			}
			else {
				cell.StyleIndex = null;
			}
		}

		/// <summary>
		/// Rich-text counterpart. It always appends a new shared string item and never reuses an
		/// existing one. cellFormat 0 clears the style just as above.
		/// </summary>
		private static void UpdateValue(SpreadsheetDocument document, Worksheet worksheet, Cell cell, StringParts values, uint cellFormat) {
			// Insert the text into the Shared String table.
			var index = InsertSharedStringItem(document.WorkbookPart, values);
			cell.CellValue = new CellValue(index.ToString());
			cell.DataType = _cellValuesSharedString;

			if(cellFormat > 0) {
				cell.StyleIndex = cellFormat;
			}
			else {
				cell.StyleIndex = null;
			}
		}

		/// <summary>
		/// Used by hyperlinks. It creates the cell if it does not exist, so a link can style an
		/// empty cell.
		/// </summary>
		private static void UpdateCellStyle(Worksheet worksheet, string cellAddress, uint styleIndex) {
			var cell = InsertCellInWorksheet(worksheet, cellAddress);
			cell.StyleIndex = styleIndex;
		}

		#region Cell
		/// <summary>
		/// Finds the row by the number parsed from the address and creates it if missing. It then
		/// returns the cell whose CellReference equals the address exactly, or inserts one in
		/// column order.
		/// </summary>
		private static Cell InsertCellInWorksheet(Worksheet worksheet, string addressName) {
			var sheetData = worksheet.GetFirstChild<SheetData>();

			// If the worksheet does not contain a row with the specified row index, insert one.
			var rowIndex	= GetRowIndex(addressName);
			var row				= InsertRow(sheetData, rowIndex);

			// Every existing cell in the row must carry a CellReference, since its Value is read
			// here.
			var cell = row.Elements<Cell>().FirstOrDefault(c => c.CellReference.Value == addressName);
			if(cell == null) {
				return InsertCellInRow(row, addressName);                
			}
			return cell;
		}
		#endregion

		#region SharedString
		/// <summary>
		/// Returns the position of the first item whose InnerText equals value, appending a new
		/// item when none matches.
		/// </summary>
		private static int InsertSharedStringItem(WorkbookPart wbPart, string value, uint defaultFormatIndex) {
			var index = 0;
			var found = false;

			var shareStringPart = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
			if(shareStringPart == null) {
				shareStringPart = wbPart.AddNewPart<SharedStringTablePart>();
			}
			var sharedStringTable = shareStringPart.SharedStringTable;
			if(sharedStringTable == null) {
				shareStringPart.SharedStringTable = new SharedStringTable();
				shareStringPart.SharedStringTable.Save();
				sharedStringTable = shareStringPart.SharedStringTable;
			}

			// Iterate through all the items in the Shared String table. If the text already exists, return its index.
            foreach (var ssItem in sharedStringTable.Elements<SharedStringItem>()) {
				// index counts the items before the match. When nothing matches, it ends equal to
				// the item count, which is exactly the position of the item appended below. For
				// example, with three non-matching items the new one gets 3.
				if (ssItem.InnerText == value) {
					found = true;
					break;
				}
				index++;
			}

			// The text does not exist in the part. Create the SharedStringItem and return its index.
			if (!found) {
				// Whitespace is preserved so that the stored text matches value exactly in later
				// comparisons.
				sharedStringTable.AppendChild(new SharedStringItem(new Text { Space = SpaceProcessingModeValues.Preserve, Text = value }));
				sharedStringTable.Save();
			}

			return index;
		}

		/// <summary>
		/// Builds one shared string item with a run per part, copying font settings from each
		/// part's cell format. It returns the item's index, which is always the last one in the
		/// table.
		/// </summary>
		private static int InsertSharedStringItem(WorkbookPart wbPart, StringParts stringParts) {
			var shareStringPart = wbPart.GetPartsOfType<SharedStringTablePart>().FirstOrDefault();
			if(shareStringPart == null) {
				shareStringPart = wbPart.AddNewPart<SharedStringTablePart>();
			}
			var sharedStringTable = shareStringPart.SharedStringTable;
			if(sharedStringTable == null) {
				shareStringPart.SharedStringTable = new SharedStringTable();
				shareStringPart.SharedStringTable.Save();
				sharedStringTable = shareStringPart.SharedStringTable;
			}

			// Without a styles part, no font is resolved and every run is written without
			// properties.
			var stylesPart = wbPart.GetPartsOfType<WorkbookStylesPart>().FirstOrDefault();
			{
				var sharedStringItem = new SharedStringItem();
				CellFormat cellFormat = null;
				Font font = null;

				var croppedString = ResourceUtil.GetResource(Resource.ResourceManager, "lblSpreadsheetUtilValueCropped");
                var charactersLeft = CELL_CONTENT_LIMIT;

				// Add each text to shared string item
				foreach(var stringPart in stringParts.Parts) {
					// The format and font are looked up again only when nothing is cached yet, or
					// when the part's format is a different element from the cached one.
					// Consecutive parts with the same FormatId reuse the cached font.
					if(stylesPart != null && (cellFormat == null || font == null || !ReferenceEquals(cellFormat, stylesPart.Stylesheet.CellFormats.ElementAtOrDefault((int)stringPart.FormatId)))) {
						cellFormat = stylesPart.Stylesheet.CellFormats.ElementAtOrDefault((int)stringPart.FormatId) as CellFormat;
						// A format without a FontId, or an out-of-range index, leaves font null,
						// and the run is then written unformatted.
						font = cellFormat != null && cellFormat.FontId.HasValue ? stylesPart.Stylesheet.Fonts.ElementAtOrDefault((int)cellFormat.FontId.Value) as Font : null;
					}

					var run = new Run();
					if(font != null) {
						var runProperties = new RunProperties();
						runProperties.Append(new FontSize { Val = font.FontSize.Val });
						if(font.Color != null && font.Color.Rgb != null) {
							runProperties.Append(new Color { Rgb = font.Color.Rgb });
						}
						runProperties.Append(new RunFont { Val = font.FontName.Val });
						if(font.FontFamilyNumbering != null) {
							runProperties.Append(new FontFamilyNumbering { Val = font.FontFamilyNumbering.Val });
						}
						if(font.Bold != null) {
							runProperties.Append(new Bold());
						}

						run.Append(runProperties);
					}

					var text = stringPart.Text;
					// A part is cropped when it and the marker would not fit in the remaining
					// budget. With 100 characters left, a 95-character part and a 10-character
					// marker, it keeps 90 characters plus the marker, exactly 100.
					if(charactersLeft - (text.Length + croppedString.Length) < 0) {
						text = text.Substring(0, charactersLeft - croppedString.Length);
						text = text + croppedString;
					}

					// After a crop, the budget reaches exactly 0 and the loop stops, so later
					// parts are dropped.
					charactersLeft = charactersLeft - text.Length;
					run.Append(new Text { Space = SpaceProcessingModeValues.Preserve, Text = text });
					sharedStringItem.Append(run);

					// Limit to Excel
					if(charactersLeft == 0)
						break;
				}

				// Because the item is appended last, its index is the table's item count minus
				// one, which the method returns.
				sharedStringTable.AppendChild(sharedStringItem);
				sharedStringTable.Save();
			}

			// Shared string index
			return sharedStringTable.Elements<SharedStringItem>().Count() - 1;
		}
		#endregion

		#region Address
		/// <summary>
		/// Returns the number that starts at the first digit and runs to the end of the address.
		/// For "AB12", the letters fail to parse, and at "1" the remainder "12" parses to 12. An
		/// address without digits gives 0.
		/// </summary>
		private static uint GetRowIndex(string address) {
			uint rowIndex;
			uint rowNumber = 0;

			for(var i = 0; i < address.Length; i++) {
				if(uint.TryParse(address.Substring(i, 1), out rowIndex) && uint.TryParse(address.Substring(i, address.Length - i), out rowIndex)) {
					rowNumber = rowIndex;
					break;
				}				
			}

			return rowNumber;
		}
		#endregion

		#region Row
		/// <summary>
		/// Looks up the row by its one-based RowIndex and appends a new one when none exists. Every
		/// existing row must carry a RowIndex.
		/// </summary>
		private static Row InsertRow(SheetData wsData, uint rowIndex) {
			var row = wsData.Elements<Row>().FirstOrDefault(r => r.RowIndex.Value == rowIndex);
			if(row == null) {
				row = new Row();
				row.RowIndex = rowIndex;
				wsData.Append(row);
			}
			return row;
		}
		#endregion

		#region Cell
		/// <summary>
		/// Inserts a new cell before the first cell with a higher column number, which keeps the
		/// row's cells in column order.
		/// </summary>
		private static Cell InsertCellInRow(Row row, string address) {
			Cell cell = null;
			var cellReference = GetColumnIndexFromCellAddress(address);

			foreach(var current in row.Elements<Cell>()) {
				// Column numbers are compared, not the reference strings. Comparing strings would
				// put a two-letter column such as AA before B.
				if(GetColumnIndexFromCellAddress(current.CellReference.Value) > cellReference) {
					cell = current;
					break;
				}
			}

			var newCell = new Cell { CellReference = address };
			// When no later cell exists, the reference is null and the SDK's InsertBefore appends
			// the new cell at the end of the row.
			row.InsertBefore(newCell, cell);

			return newCell;
		}

		/// <summary>
		/// Appends without any ordering or duplicate check. It relies on the caller writing columns
		/// left to right.
		/// </summary>
		private static Cell AppendCellInRow(Row row, string addressName) {
			var cell = new Cell { CellReference = addressName };
			row.Append(cell);
			return cell;
		}

		/// <summary>
		/// Converts zero-based indexes to an address: the column number columnIndex + 1 passes
		/// through StringUtil.GetBase26, followed by the row number rowIndex + 1.
		/// </summary>
		private static string GetCellAddress(int rowIndex, int columnIndex) {
			return string.Format("{0}{1}", StringUtil.GetBase26(columnIndex + 1), rowIndex + 1);
		}

		/// <summary>
		/// Parses the letters of an address as a one-based base-26 column number. It throws on a
		/// null or empty address.
		/// </summary>
		private static int GetColumnIndexFromCellAddress(string cellAddress) {
			if(String.IsNullOrEmpty(cellAddress))
				throw new ArgumentNullException("cellAddress");

			// Digits are removed and the letters upper-cased. For "ab12" the letters become "AB",
			// giving 1, then 1 × 26 + 2 = 28.
			var characters = Regex.Replace(cellAddress, "[0-9]", string.Empty).ToUpperInvariant().ToCharArray();
			var index = 0;
			for (var i = 0; i < characters.Length; i++) {
				index *= 26;
				index += (characters[i] - 'A') + 1;
			}
			return index;
		}

		/// <summary>
		/// Returns the child position of the worksheet's first LegacyDrawing element, or -1 when
		/// there is none.
		/// </summary>
		private static int GetIndexofLegacyDrawing(WorksheetPart sheet1) {

			for(var index = 0; index < sheet1.Worksheet.ChildElements.Count; index++) {
				if(sheet1.Worksheet.ChildElements[index] is LegacyDrawing) {
					return index;
				}            
			}

			return -1;
		}
		#endregion

		#region DrawingPart
		/// <summary>
		/// Scans every relationship id of the worksheet part, strips "rId", parses the remainder
		/// and returns the highest value plus one. With no relationships it returns 1.
		/// </summary>
		private static int GetNextRelationShipID(WorksheetPart sheet1) {
			var nextID = 0;

			var ids = new List<int>();
            foreach (var p in sheet1.Parts) {
				ids.Add(FormatUtil.TryParseInt(p.RelationshipId.Replace("rId", string.Empty)));
			}

			if(ids.Count > 0) {
				nextID = ids.Max() + 1;
			}
			else {
				nextID = 1;
			}

			return nextID;
		}

		/// <summary>
		/// Derives the next image id within a drawing from the Embed ids of the blips in its
		/// pictures. A null drawing, or one with no picture blips, gives 1.
		/// </summary>
		private static int GetNextRelationShipId(XDR.WorksheetDrawing worksheetDrawing) {
			var nextID = 1;

			if(worksheetDrawing != null) {
				var ids = new List<int>();

				// Use TwoCellAnchor, it is the available anchor of image
				foreach(var twoCellAnchor in worksheetDrawing.OfType<XDR.TwoCellAnchor>()) {
					// Only pictures inside two-cell anchors are counted, and anchors holding text
					// boxes or other shapes contribute nothing.
					XDR.Picture picture = twoCellAnchor.OfType<XDR.Picture>().FirstOrDefault();
					XDR.BlipFill blipFill = picture != null ? picture.OfType<XDR.BlipFill>().FirstOrDefault() : null;
					A.Blip blip = blipFill != null ? blipFill.OfType<A.Blip>().FirstOrDefault() : null;
                    if (blip != null && blip.Embed.HasValue) {
                        ids.Add(FormatUtil.TryParseInt(blip.Embed.Value.Replace("rId", string.Empty)));
					}
				}

				// For example, blips embedding rId2 and rId5 give 6.
				nextID = ids.Count > 0 ? ids.Max() + 1 : 1;
			}

			// If there is no WorksheetDrawing, return  default value - 1
			return nextID;
		}

		/// <summary>
		/// Appends one picture anchor to the drawing, creating the drawing root with its namespace
		/// prefixes when the part has none yet. Its blip points at "rId" plus drawingPartId.
		/// </summary>
		private static void GenerateDrawingsPartImage(DrawingsPart drawingsPart, int drawingPartId, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex) {
			var worksheetDrawing = drawingsPart.WorksheetDrawing;
			if(worksheetDrawing == null) {
				worksheetDrawing = new XDR.WorksheetDrawing();
				worksheetDrawing.AddNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
				worksheetDrawing.AddNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");

				drawingsPart.WorksheetDrawing = worksheetDrawing;
			}

			//Start Anchor
			var twocellAnchor = new XDR.TwoCellAnchor();
			// With OneCell editing, the picture moves with its top-left cell but keeps its size
			// when cells are resized.
			twocellAnchor.EditAs = XDR.EditAsValues.OneCell;
			var fromMarker = new XDR.FromMarker();
			// Marker indexes are written as given, zero-based, with no +1 conversion, unlike cell
			// addresses.
			fromMarker.Append(new XDR.ColumnId(startColumnIndex.ToString()));
			fromMarker.Append(new XDR.ColumnOffset("0"));
			fromMarker.Append(new XDR.RowId(startRowIndex.ToString()));
			fromMarker.Append(new XDR.RowOffset("0"));

			var toMarker = new XDR.ToMarker();
			toMarker.Append(new XDR.ColumnId(endColumnIndex.ToString()));
			toMarker.Append(new XDR.ColumnOffset("0"));
			toMarker.Append(new XDR.RowId(endRowIndex.ToString()));
			toMarker.Append(new XDR.RowOffset("0"));

			var picture = new XDR.Picture();
            var nonVisualPictureProperties = new XDR.NonVisualPictureProperties();
            // The drawing object id is drawingPartId + 1, and the name uses drawingPartId. For an
            // id of 4, that gives object id 5 and name "Picture 4".
            var nonVisualDrawingProperties = new XDR.NonVisualDrawingProperties { Id = (uint)(drawingPartId + 1), Name = string.Format("Picture {0}", drawingPartId) };

            var nonVisualPictureDrawingProperties = new XDR.NonVisualPictureDrawingProperties();
			nonVisualPictureDrawingProperties.Append(new A.PictureLocks { NoChangeAspect = true });
			nonVisualPictureProperties.Append(nonVisualDrawingProperties);
			nonVisualPictureProperties.Append(nonVisualPictureDrawingProperties);

			var blipFill = new XDR.BlipFill();

			// Link the specified blip
			var blip = new A.Blip { Embed = string.Format("rId{0}", drawingPartId), CompressionState = A.BlipCompressionValues.Print };
			// The relationships namespace is declared on the blip so that its Embed attribute is
			// written with the r prefix.
			blip.AddNamespaceDeclaration("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");

			// Creation effect
			var stretch = new A.Stretch();
			stretch.Append(new A.FillRectangle());
			blipFill.Append(blip);
			blipFill.Append(stretch);

			// Set the size of image
            var shapeProperties = new XDR.ShapeProperties();
			var offsetTransform = new A.Transform2D();
			offsetTransform.Append(new A.Offset { X = 1257300, Y = 762000 });
			offsetTransform.Append(new A.Extents { Cx = 2943225, Cy = 2257425 });
			var presetGeometry = new A.PresetGeometry { Preset = A.ShapeTypeValues.Rectangle };
			presetGeometry.Append(new A.AdjustValueList());
			shapeProperties.Append(offsetTransform);
			shapeProperties.Append(presetGeometry);

			// Attach the imag to picture
			picture.Append(nonVisualPictureProperties);
			picture.Append(blipFill);
			picture.Append(shapeProperties);

			twocellAnchor.Append(fromMarker);
			twocellAnchor.Append(toMarker);
			twocellAnchor.Append(picture);
			twocellAnchor.Append(new XDR.ClientData());

			// Append the picture element to worksheet drawing
			worksheetDrawing.Append(twocellAnchor);
		}

		/// <summary>
		/// Appends one text box anchor holding value as a single run, creating the drawing root
		/// when the part has none yet.
		/// </summary>
		private static void GenerateDrawingsPartTextbox(DrawingsPart drawingsPart, int drawingPartId, int startRowIndex, int startColumnIndex, int endRowIndex, int endColumnIndex, string value) {
			var worksheetDrawing = drawingsPart.WorksheetDrawing;
			if(worksheetDrawing == null) {
				worksheetDrawing = new XDR.WorksheetDrawing();
				worksheetDrawing.AddNamespaceDeclaration("xdr", "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing");
				worksheetDrawing.AddNamespaceDeclaration("a", "http://schemas.openxmlformats.org/drawingml/2006/main");

				drawingsPart.WorksheetDrawing = worksheetDrawing;
			}

			// Anchor Start
			var twocellAnchor = new XDR.TwoCellAnchor();
			var fromMarker = new XDR.FromMarker();
			fromMarker.Append(new XDR.ColumnId(startColumnIndex.ToString()));
			// The start and end markers carry fixed offsets inside their cells, so the box's
			// placement within the anchor cells does not vary with the text.
			fromMarker.Append(new XDR.ColumnOffset("85725"));
			fromMarker.Append(new XDR.RowId(startRowIndex.ToString()));
			fromMarker.Append(new XDR.RowOffset("57150"));

			var toMarker = new XDR.ToMarker();
			toMarker.Append(new XDR.ColumnId(endColumnIndex.ToString()));
			toMarker.Append(new XDR.ColumnOffset("4752975"));
			toMarker.Append(new XDR.RowId(endRowIndex.ToString()));
			toMarker.Append(new XDR.RowOffset("333375"));

			var shape = new XDR.Shape { Macro = "", TextLink = "" };
			var nonVisualShapeProperties = new XDR.NonVisualShapeProperties();
			var shapeIndex = nonVisualShapeProperties.Elements<XDR.NonVisualDrawingProperties>().Count() + 1;
			// Every text box here gets drawing object id 2.
			var nonVisualDrawingProperties = new XDR.NonVisualDrawingProperties { Id = 2, Name = string.Format("TextBox {0}", shapeIndex) };
            var nonVisualShapeDrawingProperties = new XDR.NonVisualShapeDrawingProperties { TextBox = true };
			nonVisualShapeProperties.Append(nonVisualDrawingProperties);
			nonVisualShapeProperties.Append(nonVisualShapeDrawingProperties);


			var shapeProperties = new XDR.ShapeProperties();

			var transform = new A.Transform2D();
			var offset = new A.Offset {X = 600075, Y = 581025};
			var extents = new A.Extents {Cx = 1838325, Cy = 466725};
			transform.Append(offset);
			transform.Append(extents);

			var presetGeometry = new A.PresetGeometry { Preset = A.ShapeTypeValues.Rectangle };
			presetGeometry.Append(new A.AdjustValueList());

			var solidFill = new A.SolidFill();
			solidFill.Append(new A.SchemeColor { Val = A.SchemeColorValues.Light1 });

			var outline = new A.Outline {Width = 9525, CompoundLineType = A.CompoundLineValues.Single};

			var lineFill = new A.SolidFill();
			var schemeColor = new A.SchemeColor {Val = A.SchemeColorValues.Light1};
			var shade = new A.Shade {Val = 50000};
			schemeColor.Append(shade);
			lineFill.Append(schemeColor);

			outline.Append(lineFill);

			shapeProperties.Append(transform);
			shapeProperties.Append(presetGeometry);
			shapeProperties.Append(solidFill);
			shapeProperties.Append(outline);
			
			var shapeStyle = new XDR.ShapeStyle();
			var lineReference = new A.LineReference {Index = (UInt32Value) 0U};
			lineReference.Append(new A.RgbColorModelPercentage {RedPortion = 0, GreenPortion = 0, BluePortion = 0});

			var fillReference = new A.FillReference {Index = (UInt32Value) 0U};
			fillReference.Append(new A.RgbColorModelPercentage {RedPortion = 0, GreenPortion = 0, BluePortion = 0});

			var effectReference = new A.EffectReference {Index = (UInt32Value) 0U};
			effectReference.Append(new A.RgbColorModelPercentage {RedPortion = 0, GreenPortion = 0, BluePortion = 0});

			var fontReference = new A.FontReference {Index = A.FontCollectionIndexValues.Minor};
			fontReference.Append(new A.SchemeColor {Val = A.SchemeColorValues.Dark1});

			shapeStyle.Append(lineReference);
			shapeStyle.Append(fillReference);
			shapeStyle.Append(effectReference);
			shapeStyle.Append(fontReference);

			var textBody = new XDR.TextBody();

			var bodyProperties = new A.BodyProperties
			{
				VerticalOverflow = A.TextVerticalOverflowValues.Clip,
				HorizontalOverflow = A.TextHorizontalOverflowValues.Clip,
				Wrap = A.TextWrappingValues.Square,
				RightToLeftColumns = false,
				Anchor = A.TextAnchoringTypeValues.Top
			};

			var listStyle = new A.ListStyle();

			var paragraph = new A.Paragraph();
			var run = new A.Run();
			// The text is written as one run, at a fixed size of 1100 in hundredths of a point,
			// which is 11 pt.
			var runProperties = new A.RunProperties {Language = "en-US", FontSize = 1100};
			var text = new DocumentFormat.OpenXml.Drawing.Text { Text = value };

			run.Append(runProperties);
			run.Append(text);

			paragraph.Append(run);

			textBody.Append(bodyProperties);
			textBody.Append(listStyle);
			textBody.Append(paragraph);

			shape.Append(nonVisualShapeProperties);
			shape.Append(shapeProperties);
			shape.Append(shapeStyle);
			shape.Append(textBody);

			var clientData = new XDR.ClientData();

			twocellAnchor.Append(fromMarker);
			twocellAnchor.Append(toMarker);
			twocellAnchor.Append(shape);
			twocellAnchor.Append(clientData);

			// Append the picture element to worksheet drawing
			worksheetDrawing.Append(twocellAnchor);
		}
		#endregion
		#endregion
		#endregion
	}
}
