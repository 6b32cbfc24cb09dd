using System;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Collections.Generic;

using iTextSharp.text;
using iTextSharp.text.pdf;

using Almevan.Report.Util;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Util;
using Almevan.Shared.Table;

namespace Almevan.Report.DeIdentification
{
    /// <summary>
    /// The class is abstract, so only derived report classes use these protected static helpers,
    /// and it holds no instance state.
    /// </summary>
    public abstract class DeIdentificationReport
    {
        /// <summary>
        /// Creates or overwrites the PDF at resultFilePath and returns the Document already open,
        /// ready for content. Closing it is left to the caller.
        /// </summary>
        protected static Document CreateDocument(String resultFilePath)
        {
            Document document = new Document();
            PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(resultFilePath, FileMode.Create));
            // The page event is attached before Open, so it is in place for the first page and
            // draws the headers at the start of each page.
            writer.PageEvent = new CustomPageEvent();

            // Author, creation date, creator and title are set before Open, because iText writes
            // document metadata only when it is added before the document is opened.
            document.AddAuthor(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "PDFDocumentProperty_Author"));
            document.AddCreationDate();
            document.AddCreator(ResourceUtil.GetResource(Almevan.Report.DeIdentification.Resources.Resource.ResourceManager, "PDFDocumentProperty_Creator"));
            document.AddTitle(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "PDFDocumentProperty_Title"));
            document.Open();

            return document;
        }

        /// <summary>
        /// Writes the title block: a two-line title, then label/value paragraphs for the
        /// application name and version, the current date and time, the computer and the
        /// specification name. Blank lines frame the block.
        /// </summary>
        protected static void AddTitleAndMetaToDocument(String specificationName, ref Document document)
        {
            // AppendLine puts each resource string on its own line, so the single Title1 element
            // shows them as two lines.
            StringBuilder title = new StringBuilder();
            title.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdProcessSummaryTitle"));
            title.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ProtectedHealthInformationTitle"));

            document.Add(Chunk.Newline);
            document.Add(PDFUtil.CreateTitle1(title.ToString()));

            // The application name and version come from ApplicationContext and are joined as
            // "<name> - <version>".
            String applicationDisplayNameAndVersion = String.Format("{0} - {1}", ApplicationContext.Instance.ApplicationDisplayName, ApplicationContext.Instance.ApplicationVersion);
            document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SoftwareVersion"), applicationDisplayNameAndVersion));

            document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdentificationDateTimeLabel"),
                                          DateUtil.GetSystemFullDateTimeString(DateTime.Now)));

            // The ComputerNameValue resource is a format string that receives the host name as {0}
            // and the IP address as {1}.
            String computerName = String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ComputerNameValue"),
                                                NetworkUtil.GetHostName(),
                                                NetworkUtil.GetIpAddress());
            document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ComputerNameLabel"), computerName));

            document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SpecificationFileLabel"), specificationName));

            document.Add(Chunk.Newline);
        }

        /// <summary>
        /// Writes the statistics heading and the total message and distinct ID counts. The
        /// statistics grid is added only when statistics is not null.
        /// </summary>
        protected static void AddStatisticsToDocument(int totalMessageCount, int distinctIDCount, List<List<String>> statistics, ref Document document)
        {
            document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "StatisticsTitle")));

            document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "NumberOfMessagesLabel"), totalMessageCount.ToString()));
            document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "NumberOfDistinctIdLabel"), distinctIDCount.ToString()));

            if (statistics != null)
            {
                document.Add(StatisticsSection(statistics));
            }

            document.Add(Chunk.Newline);
        }

        /// <summary>
        /// Writes the file structure part. Each piece is skipped on its own when its input is null,
        /// or for fileStructure when it is empty, so any mix of them can appear, followed by one
        /// blank line.
        /// </summary>
        protected static void AddFileSummaryToDocument(String fileStructure, DataAccessConnection dataAccessConnection, List<String> initialFiles, List<String> destinationFiles, ref Document document)
        {
            document.Add(PDFUtil.CreateTitle2(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "FileStructureTitle")));

            if (!String.IsNullOrEmpty(fileStructure))
            {
                String resultsPerisistenceModeLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ResultsPersistenceModeLabel");
                document.Add(PDFUtil.CreateParagraph(resultsPerisistenceModeLabel, fileStructure));
            }

            if (dataAccessConnection != null)
            {
                String dataAccessConnectionLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblDeIdentificationReportMessagesSource");
                // PDFUtil lays out the connection details from the connection object, under the
                // messages source label.
                document.Add(PDFUtil.CreateDataAccessConnectionSection(dataAccessConnectionLabel, dataAccessConnection));
            }

            if(initialFiles != null)
            {
                String initialFilesLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "InitialFilesLabel");
                document.Add(FilesReportSection(initialFilesLabel, initialFiles));
            }
            
            if (destinationFiles != null)
            {
                String destinationFilesLabel = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIDFilesLabel");
                document.Add(FilesReportSection(destinationFilesLabel, destinationFiles));
            }
            
            document.Add(Chunk.Newline);
        }

        /// <summary>
        /// Writes the configuration summary: the de-identification file name when given, then the
        /// ID grid, the data type generators and the field generators. Each list part appears only
        /// when its list is not null, and each part is followed by a blank line.
        /// </summary>
        protected static void AddConfigurationSummaryToDocument(String deIdentificationFilename, String deIdentificationFieldHeader, List<String> ids, List<KeyValuePair<String, Generator>> dataTypeGenerators, List<KeyValuePair<String, Generator>> fieldGenerators, TableLibrary tableLibrary, ref Document document)
        {
            document.Add(PDFUtil.CreateTitle1(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdConfigurationSummaryTitle")));

            if (!String.IsNullOrEmpty(deIdentificationFilename))
            {
                document.Add(PDFUtil.CreateParagraph(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdentificationFileLabel"),
                                              deIdentificationFilename));
                document.Add(Chunk.Newline);
            }

            if (ids != null)
            {
                // The field header given by the caller heads both the ID grid and the field
                // generators section below. The data types section uses the DataTypeHeader
                // resource instead.
                document.Add(IDSection(deIdentificationFieldHeader, ids));
                document.Add(Chunk.Newline);
            }

            if (dataTypeGenerators != null)
            {
                String generatorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdentificationDataTypesSection_Title");
                String generatorDescription = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdentificationDataTypesSection_Description");
                String generatorHeader = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DataTypeHeader");
                document.Add(GeneratorsSection(generatorTitle, generatorDescription, generatorHeader, dataTypeGenerators, tableLibrary));
                document.Add(Chunk.Newline);
            }

            if (fieldGenerators != null)
            {
                String generatorTitle = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdentificationFieldsSection_Title");
                String generatorDescription = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DeIdentificationFieldsSection_Description");
                document.Add(GeneratorsSection(generatorTitle, generatorDescription, deIdentificationFieldHeader, fieldGenerators, tableLibrary));
                document.Add(Chunk.Newline);
            }
        }

        /// <summary>
        /// Builds the first-page header. Outside the workgroup edition it is a two-column table
        /// with one logo on the left and the other on the right. In the workgroup edition it is a
        /// one-column table with only the right-hand logo.
        /// </summary>
        private static iTextSharp.text.IElement FirstPageHeaderSection()
        {
            PdfPTable table;

            if (!ApplicationContext.Instance.IsWorkgroupEdition)
            {
                table = PDFUtil.CreateAlignmentTable(2);
                // Each logo is encoded as PNG into memory so its bytes can be passed to
                // PDFUtil.CreateImageCell. ToArray copies the bytes, so disposing the stream
                // afterwards leaves the cell's data intact.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    Resources.Resource.CloakLogo.Save(memoryStream, ImageFormat.Png);
                    PdfPCell cell = PDFUtil.CreateImageCell(memoryStream.ToArray());
                    cell.HorizontalAlignment = PdfPCell.ALIGN_LEFT;
                    cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                    table.AddCell(cell);
                }
            }
            else
            {
                // Uses one column, so the single right-aligned logo added below fills the row.
                table = PDFUtil.CreateAlignmentTable(1);
            }

            using (MemoryStream memoryStream = new MemoryStream())
            {
                Resources.Resource.AlmevanLogo.Save(memoryStream, ImageFormat.Png);
                PdfPCell cell = PDFUtil.CreateImageCell(memoryStream.ToArray());
                cell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                table.AddCell(cell);
            }

            return table;
        }

        /// <summary>
        /// Builds the header for every page after the first: the right-hand logo alone,
        /// right-aligned, in a one-column table.
        /// </summary>
        private static iTextSharp.text.IElement PagesHeaderSection()
        {
            PdfPTable table = PDFUtil.CreateAlignmentTable(1);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                Resources.Resource.AlmevanLogo.Save(memoryStream, ImageFormat.Png);
                PdfPCell cell = PDFUtil.CreateImageCell(memoryStream.ToArray());
                cell.HorizontalAlignment = PdfPCell.ALIGN_RIGHT;
                cell.VerticalAlignment = PdfPCell.ALIGN_TOP;
                table.AddCell(cell);
            }

            return table;
        }

        /// <summary>
        /// Builds a grid under the StatisticsGridTitle resource with two relative column widths of
        /// 196 each, so the columns share the width equally.
        /// </summary>
        private static iTextSharp.text.IElement StatisticsSection(List<List<String>> data)
        {
            return PDFUtil.CreateGrid(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "StatisticsGridTitle"), new[] { 196f, 196f }, data);
        }

        /// <summary>
        /// Builds a two-cell row with the bold label in the narrow column and the file list in the
        /// wide one. The widths 98 and 490 give a 1:5 split.
        /// </summary>
        private static iTextSharp.text.IElement FilesReportSection(String label, List<String> files)
        {
            PdfPTable filesReportSection = PDFUtil.CreateAlignmentTable(new float[] { 98f, 490f });

            PdfPCell cell = PDFUtil.CreateAlignmentCell();
            cell.Phrase = PDFUtil.CreateBoldText(label);

            PdfPCell reportFilesCell = PDFUtil.CreateAlignmentCell();
            reportFilesCell.AddElement(PDFUtil.CreateList(files));

            filesReportSection.AddCell(cell);
            filesReportSection.AddCell(reportFilesCell);

            return filesReportSection;
        }

        /// <summary>
        /// Builds a one-column grid of IDs with the IDGridTitle and IDGridDescription resources, a
        /// header row holding the given header, and one text row per id.
        /// </summary>
        private static iTextSharp.text.IElement IDSection(String header, List<String> ids)
        {
            TableData table = new TableData(true);
            table.Title = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IDGridTitle");
            table.Description = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IDGridDescription");
            // The single width 196 + 294 + 98 = 588 is the sum of the three generator column
            // widths used in GeneratorsSection.
            table.RelativeWidths = new List<float>() { 196 + 294 + 98 };

            TableDataRow headerRow = new TableDataRow(true);
            headerRow.AddTextCell(header);
            table.AddRow(headerRow);

            foreach (String id in ids)
            {
                table.AddTextRow(id, false);
            }

            return PDFUtil.CreateGrid(table);
        }

        /// <summary>
        /// Builds one generator table with columns weighted 196, 294 and 98 (2:3:1). It has a bold
        /// header spanning all three columns, a row naming the preprocessor, settings and format
        /// columns, then two rows per generator.
        /// </summary>
        private static iTextSharp.text.IElement GeneratorsSection(String title, String description, String generatorHeader, List<KeyValuePair<String, Generator>> generators, TableLibrary tableLibrary)
        {
            TableData table = new TableData(false);
            table.Title = title;
            table.Description = description;
            table.RelativeWidths = new List<float>() { 196, 294, 98 };

            TableDataRow headerRow = new TableDataRow(true);
            headerRow.AddTextCell(generatorHeader, 3);
            table.AddRow(headerRow);

            TableDataRow columnHeaderRow = new TableDataRow(true);
            // The column labels are set not bold, unlike the spanning header above, though both
            // rows are created as header rows.
            columnHeaderRow.AddCell(new TableDataCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GeneratorHeader_Preprocessor")) { Bold = false });
            columnHeaderRow.AddCell(new TableDataCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GeneratorHeader_GeneratorSettings")) { Bold = false });
            columnHeaderRow.AddCell(new TableDataCell(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GeneratorHeader_Format")) { Bold = false });
            table.AddRow(columnHeaderRow);

            // colorSwitch flips once per generator, not once per row. A generator's name row and
            // settings row share one shade, and neighbouring generators alternate: the first is
            // true, the second false, the third true.
            bool colorSwitch = true;
            foreach (KeyValuePair<String, Generator> keyValuePair in generators)
            {
                TableDataRow nameRow = new TableDataRow() { ColorSwitch = colorSwitch };
                // The key spans all three columns in bold above the row with its settings.
                nameRow.AddCell(new TableDataCell(keyValuePair.Key) { ColSpan = 3, Bold = true });
                table.AddRow(nameRow);

                TableDataRow generatorRow = new TableDataRow() { ColorSwitch = colorSwitch };
                generatorRow.AddTextCell(GetPreprocessorSettings(keyValuePair.Value));
                // The settings column holds a nested table. It is passed the same colorSwitch, so
                // its row is shaded like the outer rows.
                generatorRow.AddTableCell(GetGeneratorSettings(keyValuePair.Value, tableLibrary, colorSwitch));
                generatorRow.AddTextCell(GetGeneratorFormat(keyValuePair.Value));
                table.AddRow(generatorRow);

                colorSwitch = !colorSwitch;
            }

            return PDFUtil.CreateGrid(table);
        }

        /// <summary>
        /// Returns one line per preprocessor, formatted by the PreprocessorValue resource with
        /// FindWhat as {0} and ReplaceBy as {1}. A null generator, or one without preprocessors,
        /// gives an empty string.
        /// </summary>
        private static String GetPreprocessorSettings(Generator generator)
        {
            StringBuilder stringBuilder = new StringBuilder();

            if (generator != null && generator.ContainsPreprocessor)
            {
                foreach (GeneratorPreprocessor generatorPreprocessor in generator.Preprocessors)
                {
                    stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "PreprocessorValue"),
                                                           generatorPreprocessor.FindWhat,
                                                           generatorPreprocessor.ReplaceBy));
                }
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns a nested table weighted 98:196. With no generator or no variables, the table has
        /// no rows.
        /// </summary>
        private static TableData GetGeneratorSettings(Generator generator, TableLibrary tableLibrary, bool colorSwitch)
        {
            TableData generatorVariables = new TableData(false);
            generatorVariables.RelativeWidths = new List<float>() { 98, 196 };

            if (generator != null && generator.ContainsVariable)
            {
                TableDataRow row = new TableDataRow() { ColorSwitch = colorSwitch };
                // Every variable adds two cells to the same row: its type label with its index in
                // braces, then its settings text.
                for (int i = 0; i < generator.Variables.Count; i++)
                {
                    Variable variable = generator.Variables[i];

                    String variableTypeValue;
                    String generatorSettingsValue;
                    GenerateVariableSettings(tableLibrary, variable, out variableTypeValue, out generatorSettingsValue);

                    // The doubled braces are literal. For index 0 and a type shown as Static, this
                    // yields "Static {0}", matching the placeholders used in the format column.
                    row.AddCell(new TableDataCell(String.Format("{0} {{{1}}}", variableTypeValue, i)) { Border = 0, HorizontalAlignment = PdfPCell.ALIGN_RIGHT });
                    row.AddCell(new TableDataCell(generatorSettingsValue) { Border = 0 });
                }

                generatorVariables.AddRow(row);
            }

            return generatorVariables;
        }

        /// <summary>
        /// Returns an empty string for a null generator and the generator's own Format when it is
        /// set. Otherwise it returns one placeholder per variable, in order.
        /// </summary>
        private static String GetGeneratorFormat(Generator generator)
        {
            if (generator == null)
            {
                return String.Empty;
            }
            else if (String.IsNullOrEmpty(generator.Format))
            {
                StringBuilder stringBuilder = new StringBuilder();
                // With no Format, Variables is read directly. Three variables give "{0}{1}{2}",
                // since "{{{0}}}" writes a brace, the index and a brace.
                for (int i = 0; i < generator.Variables.Count; i++)
                {
                    stringBuilder.AppendFormat("{{{0}}}", i);
                }

                return stringBuilder.ToString();
            }
            else
            {
                return generator.Format;
            }
        }

        /// <summary>
        /// Sets variableTypeValue to the display name of the variable's type and settingsValue to a
        /// multi-line description chosen by that type. A null variable leaves both empty, and a
        /// type with no case here gives its name with empty settings.
        /// </summary>
        private static void GenerateVariableSettings(TableLibrary tableLibrary, Variable variable, out String variableTypeValue, out String settingsValue)
        {
            StringBuilder stringBuilder = new StringBuilder();
            variableTypeValue = String.Empty;

            if (variable != null)
            {
                variableTypeValue = VariableTypeUtil.GetDisplayName(variable.Type);

                switch (variable.Type)
                {
                    case VariableType.Static:
                        // A null static value is shown as empty text before it is passed to the
                        // format.
                        String value = ((StaticVariable)variable).ValueContent ?? String.Empty;
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "StaticValue"), value));
                        break;

                    case VariableType.String:
                        StringVariable stringVariable = (StringVariable)variable;
                        // The GenerateString resource takes the minimum as {0} and the maximum as
                        // {1}. Each enabled option then adds its own line.
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GenerateString"),
                                                               stringVariable.LimitationMin,
                                                               stringVariable.LimitationMax));
                        if (stringVariable.IncludeLowercaseLetter)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IncludeLowercaseLetter"));
                        }
                        if (stringVariable.IncludeUppercaseLetter)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IncludeUppercaseLetter"));
                        }
                        if (stringVariable.IncludeDigit)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IncludeDigit"));
                        }
                        if (stringVariable.IncludeSpecialCharacter)
                        {
                            // The list of allowed special characters is inserted into the
                            // IncludeSpecialCharacter format.
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IncludeSpecialCharacter"), stringVariable.IncludeSpecialCharacterList));
                        }
                        if (stringVariable.AllowNull)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                        }
                        break;

                    case VariableType.LoremIpsum:
                        LoremIpsumVariable loremIpsumVariable = (LoremIpsumVariable)variable;
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GenerateString"),
                                                               loremIpsumVariable.LimitationMin,
                                                               loremIpsumVariable.LimitationMax));
                        if (loremIpsumVariable.AllowNull)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                        }
                        break;

                    case VariableType.Boolean:
                        BooleanVariable booleanVariable = (BooleanVariable)variable;
                        // A sequence only notes whether it continues rather than recycles. A
                        // random value notes instead whether nulls may occur.
                        if (booleanVariable.IsSequence)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                            if (!booleanVariable.IsSequenceRecycling)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                            }
                        }
                        else
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                            if (booleanVariable.AllowNull)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                            }
                        }
                        break;

                    case VariableType.Numeric:
                        NumericVariable numericVariable = (NumericVariable)variable;
                        if (numericVariable.IsSequence)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GenerateValue"),
                                                                   numericVariable.LimitationMin,
                                                                   numericVariable.LimitationMax));
                            // The scale is shown as a step size, 0.1 raised to DecimalScale. A
                            // scale of 2 gives about 0.01, and a scale of 0 gives 1.
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DecimalScale"),
                                                                   Math.Pow(0.1, numericVariable.DecimalScale)));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IncrementSequenceValue"),
                                                                   numericVariable.IncrementSequenceValue));
                            if (!numericVariable.IsSequenceRecycling)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                            }
                        }
                        else
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GenerateValue"),
                                                                   numericVariable.LimitationMin,
                                                                   numericVariable.LimitationMax));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DecimalScale"),
                                                                   Math.Pow(0.1, numericVariable.DecimalScale)));
                            if (numericVariable.AllowNull)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                            }
                        }
                        break;

                    case VariableType.DateTime:
                        DateTimeVariable dateTimeVariable = (DateTimeVariable)variable;
                        if (dateTimeVariable.IsSequence)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GenerateDate"),
                                                                   dateTimeVariable.LimitationMin,
                                                                   dateTimeVariable.LimitationMax,
                                                                   DateGeneratorIntervalUtil.GetDisplayName(dateTimeVariable.DateModifier)));
                            // AppendFormat does not end the line. A specific reference date is
                            // appended to the same line, and the AppendLine after it closes the
                            // line.
                            stringBuilder.AppendFormat(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DateReferenceBase"), DateGeneratorReferenceBaseUtil.GetDisplayName(dateTimeVariable.DateReferenceBase));
                            if (dateTimeVariable.DateReferenceBase == DateGeneratorReferenceBase.SpecificDate)
                            {
                                stringBuilder.AppendFormat(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DateReferenceBase_SpecificDate"), dateTimeVariable.Reference);
                            }
                            stringBuilder.AppendLine();
                            String actualFieldValue = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DateOutputFormat_ActualFieldValue");
                            // An empty output format falls back to the localized label for the
                            // actual field value.
                            String outputFormatValue = String.IsNullOrEmpty(dateTimeVariable.DateOutputFormat) ? actualFieldValue : dateTimeVariable.DateOutputFormat;
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "Format"),
                                                                   outputFormatValue));
                            // The increment amount goes in as {0} and the display name of its date
                            // interval as {1}.
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IncrementSequenceValueAndModifier"),
                                                                   dateTimeVariable.IncrementSequenceValue,
                                                                   DateGeneratorIntervalUtil.GetDisplayName(dateTimeVariable.IncrementSequenceDateModifier)));
                            if (!dateTimeVariable.IsSequenceRecycling)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                            }
                        }
                        else
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "GenerateDate"),
                                                                   dateTimeVariable.LimitationMin,
                                                                   dateTimeVariable.LimitationMax,
                                                                   DateGeneratorIntervalUtil.GetDisplayName(dateTimeVariable.DateModifier)));
                            stringBuilder.AppendFormat(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DateReferenceBase"),
                                                               DateGeneratorReferenceBaseUtil.GetDisplayName(dateTimeVariable.DateReferenceBase));
                            if (dateTimeVariable.DateReferenceBase == DateGeneratorReferenceBase.SpecificDate)
                            {
                                stringBuilder.AppendFormat(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DateReferenceBase_SpecificDate"),
                                                                   dateTimeVariable.Reference);
                            }
                            stringBuilder.AppendLine();
                            String actualFieldValue = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "DateOutputFormat_ActualFieldValue");
                            String outputFormatValue = String.IsNullOrEmpty(dateTimeVariable.DateOutputFormat) ? actualFieldValue : dateTimeVariable.DateOutputFormat;

                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "Format"),
                                                                   outputFormatValue));
                            if (dateTimeVariable.AllowNull)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                            }
                        }
                        break;

                    case VariableType.Table:
                        TableVariable tableVariable = (TableVariable)variable;

                        // The pattern match fails both when the library is null and when no
                        // metadata is found for the id, and both cases go to the else branch.
                        if (tableLibrary != null && tableLibrary.GetTableMetadataById(tableVariable.TableId) is TableMetadata tableMetadata)
                        {
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "TableType"),
                                                                   TableTypeUtil.GetDisplayName(tableMetadata.Type)));
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "Table"), tableMetadata.Name));
                            if (tableVariable.IsSequence)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                                // A LimitationMax of 0 or below adds no limitation line. The SQL
                                // query, text file and Excel file cases use the same test.
                                if (tableVariable.LimitationMax > 0)
                                {
                                    stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                           tableVariable.LimitationMin,
                                                                           tableVariable.LimitationMax));
                                }
                                if (!tableVariable.IsSequenceRecycling)
                                {
                                    stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                                }
                            }
                            else
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                                if (tableVariable.LimitationMax > 0)
                                {
                                    stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                           tableVariable.LimitationMin,
                                                                           tableVariable.LimitationMax));
                                }
                                if (tableVariable.AllowNull)
                                {
                                    stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                                }
                            }
                        }
                        else
                        {
                            // Without table metadata, the variable is labelled with the Static
                            // type name and its settings stay empty.
                            variableTypeValue = VariableTypeUtil.GetDisplayName(VariableType.Static);
                        }

                        break;

                    case VariableType.SQLQuery:
                        SQLQueryVariable sqlQueryVariable = (SQLQueryVariable)variable;

                        // The connection name and the query are each written only when they are
                        // not null or empty.
                        if (!String.IsNullOrEmpty(sqlQueryVariable.DatabaseConnectionName))
                        {
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "Connection"), sqlQueryVariable.DatabaseConnectionName));
                        }

                        if (!String.IsNullOrEmpty(sqlQueryVariable.SQLQuery))
                        {
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SQLQuery"), sqlQueryVariable.SQLQuery));
                        }

                        if (sqlQueryVariable.IsSequence)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                            if (sqlQueryVariable.LimitationMax > 0)
                            {
                                stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                       sqlQueryVariable.LimitationMin,
                                                                       sqlQueryVariable.LimitationMax));
                            }
                            if (!sqlQueryVariable.IsSequenceRecycling)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                            }
                        }
                        else
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                            if (sqlQueryVariable.LimitationMax > 0)
                            {
                                stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                       sqlQueryVariable.LimitationMin,
                                                                       sqlQueryVariable.LimitationMax));
                            }
                            if (sqlQueryVariable.AllowNull)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                            }
                        }
                        break;

                    case VariableType.TextFile:
                        TextFileVariable textFileVariable = (TextFileVariable)variable;

                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "FilePath"), textFileVariable.FilePath));
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "Column"), textFileVariable.ColumnId));
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ColumnDelimiter"), textFileVariable.ColumnDelimiter));

                        // Row numbers are stored from 0, with -1 meaning unset, and are shown from
                        // 1. MinRow 0 shows "1" and MinRow -1 shows nothing. The MinMaxRow line
                        // appears when either bound is set.
                        String minRow = textFileVariable.MinRow > -1 ? (textFileVariable.MinRow + 1).ToString() : String.Empty;
                        String maxRow = textFileVariable.MaxRow > -1 ? (textFileVariable.MaxRow + 1).ToString() : String.Empty;
                        if (!String.IsNullOrEmpty(minRow) || !String.IsNullOrEmpty(maxRow))
                        {
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "MinMaxRow"), minRow, maxRow));
                        }

                        if (textFileVariable.IsSequence)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                            if (textFileVariable.LimitationMax > 0)
                            {
                                stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                       textFileVariable.LimitationMin,
                                                                       textFileVariable.LimitationMax));
                            }
                            if (!textFileVariable.IsSequenceRecycling)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                            }
                        }
                        else
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                            if (textFileVariable.LimitationMax > 0)
                            {
                                stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                       textFileVariable.LimitationMin,
                                                                       textFileVariable.LimitationMax));
                            }
                            if (textFileVariable.AllowNull)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                            }
                        }
                        break;

                    case VariableType.ExcelFile:
                        ExcelFileVariable excelCellRangeVariable = (ExcelFileVariable)variable;

                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "FilePath"), excelCellRangeVariable.FilePath));
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "WorksheetName"), excelCellRangeVariable.WorksheetName));
                        // The column number is shown through StringUtil.GetBase26 rather than as a
                        // plain number.
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "Column"), StringUtil.GetBase26(excelCellRangeVariable.ColumnId)));

                        // minRow and maxRow are the locals declared in the TextFile case. All case
                        // sections share one switch scope, so they are reassigned here.
                        minRow = excelCellRangeVariable.MinRow > -1 ? (excelCellRangeVariable.MinRow + 1).ToString() : String.Empty;
                        maxRow = excelCellRangeVariable.MaxRow > -1 ? (excelCellRangeVariable.MaxRow + 1).ToString() : String.Empty;
                        if (!String.IsNullOrEmpty(minRow) || !String.IsNullOrEmpty(maxRow))
                        {
                            stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "MinMaxRow"), minRow, maxRow));
                        }

                        // This uses the same sequence and random layout as the text file case.
                        if (excelCellRangeVariable.IsSequence)
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsSequence"));
                            if (excelCellRangeVariable.LimitationMax > 0)
                            {
                                stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                       excelCellRangeVariable.LimitationMin,
                                                                       excelCellRangeVariable.LimitationMax));
                            }
                            if (!excelCellRangeVariable.IsSequenceRecycling)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "SequenceContinue"));
                            }
                        }
                        else
                        {
                            stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "IsRandom"));
                            if (excelCellRangeVariable.LimitationMax > 0)
                            {
                                stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UseLimitation"),
                                                                       excelCellRangeVariable.LimitationMin,
                                                                       excelCellRangeVariable.LimitationMax));
                            }
                            if (excelCellRangeVariable.AllowNull)
                            {
                                stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "AllowNulls"));
                            }
                        }
                        break;

                    case VariableType.UnstructuredData:
                        // Unstructured data and keep-original variables have no settings of their
                        // own and show one fixed line each.
                        stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "UnstructuredData"));
                        break;

                    case VariableType.KeepOriginal:
                        stringBuilder.AppendLine(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "KeepOriginal"));
                        break;

                    case VariableType.HL7Field:
                        HL7FieldVariable hl7FieldVariable = (HL7FieldVariable)variable;

                        // HL7Util.GetPositionFromSubComponent combines segment, field, component
                        // and subcomponent into one position string for the HL7FieldSourceField
                        // format.
                        String fieldPosition = HL7Util.GetPositionFromSubComponent(hl7FieldVariable.Segment, hl7FieldVariable.Field, hl7FieldVariable.Component, hl7FieldVariable.SubComponent);
                        stringBuilder.AppendLine(String.Format(ResourceUtil.GetResource(Resources.Resource.ResourceManager, "HL7FieldSourceField"), fieldPosition));
                        break;

                    case VariableType.XmlField:
                        XmlFieldVariable xmlFieldVariable = (XmlFieldVariable)variable;

                        // The XPath is written as it is, without a label.
                        stringBuilder.AppendLine(xmlFieldVariable.XPath);
                        break;
                }
            }

            // Settings are empty when nothing was appended, as for a null variable or a table
            // variable without metadata.
            settingsValue = stringBuilder.ToString();
        }

        /// <summary>
        /// CreateDocument installs this page event, which adds the header element at the start of
        /// every page.
        /// </summary>
        private class CustomPageEvent : PdfPageEventHelper
        {
            public override void OnStartPage(PdfWriter writer, Document document)
            {
                base.OnStartPage(writer, document);

                // Page 1 gets the header that may carry two logos, and every later page gets the
                // single-logo header. Each header is followed by a blank line.
                if (document.PageNumber == 1)
                {
                    document.Add(DeIdentificationReport.FirstPageHeaderSection());
                    document.Add(Chunk.Newline);
                }
                else
                {
                    document.Add(DeIdentificationReport.PagesHeaderSection());
                    document.Add(Chunk.Newline);
                }
            }
        }
    }
}
