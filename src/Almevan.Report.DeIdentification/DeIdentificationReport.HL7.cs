/*
 * Builds an iTextSharp report document for an HL7 de-identification run. GenerateReport creates
 * the document and then appends sections in a fixed order: title and metadata, message statistics,
 * file summary and configuration summary. The private helpers turn the argument dictionaries and
 * lists into string rows or name/generator pairs for those sections. The same document is passed
 * by ref to each inherited Add method and is closed in the finally block even when a step throws.
 */
using System.Collections.Generic;
using System.Linq;

using Almevan.Report.DeIdentification.Resources;
using Almevan.Shared;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.HL7;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;

namespace Almevan.Report.DeIdentification
{
    public class DeIdentificationReportHL7 : DeIdentificationReport
    {
        public static void GenerateReport(DeIdentificationReportHL7Args args)
        {
            // Starts as null so the finally block can tell whether CreateDocument returned a
            // document.
            iTextSharp.text.Document document = null;
            try
            {
                document = CreateDocument(args.ReportFilename);
                // When no library document is given, the title section gets an empty string
                // instead of a name.
                AddTitleAndMetaToDocument(args.LibraryDocument != null ? args.LibraryDocument.Name : string.Empty, ref document);

                // The total is the sum of the per-file values, so a summary of {a: 3, b: 2} gives
                // 5.
                int resultsFilesCount = args.ResultsFilesSummary.Sum(entry => entry.Value);
                var statistics = GetStatistics(args.CountByMessage);
                AddStatisticsToDocument(resultsFilesCount, args.DistinctId, statistics, ref document);

                string splitResultsOption = SplitResultsOptionsUtil.GetDisplayName(args.SplitResultsOption);
                string splitResultsParam = string.Empty;
                // Only CustomizedSize and MessageCount add parameter text. Any other option leaves
                // splitResultsParam empty, so splittingOptions is just the display name.
                switch (args.SplitResultsOption)
                {
                    case SplitResultsOptions.CustomizedSize:
                        splitResultsParam = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "SplitResultsOptions_CustomizedSize_Params"), args.CustomizedSize);
                        break;
                    case SplitResultsOptions.MessageCount:
                        splitResultsParam = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "SplitResultsOptions_MessageCount_Params"), args.MessageCount);
                        break;
                }
                // The parameter text is appended directly after the display name with no
                // separator, so any spacing must come from the resource format string.
                string splittingOptions = $"{splitResultsOption}{splitResultsParam}";
                var initialFiles = GetFileList(args.InitialsFilesSummary);
                var resultsFiles = GetFileList(args.ResultsFilesSummary);
                AddFileSummaryToDocument(splittingOptions, args.InitialDataAccessConnection, initialFiles, resultsFiles, ref document);

                string hl7FieldsHeader = ResourceUtil.GetResource(Resource.ResourceManager, "HL7FieldHeader");
                // Only fields that are both enabled and flagged as IDs appear in this list.
                List<string> fieldIDs = GetDeIdentificationFieldIDs(args.SpecificationDefinition, args.Fields);
                List<KeyValuePair<string, Generator>> dataTypeGenerators = GetDeIdentificationDataTypeGenerators(args.SpecificationDefinition, args.DataTypes);
                // Unlike the ID list, every field is listed here whether or not it is enabled.
                List<KeyValuePair<string, Generator>> fieldsGenerators = GetDeIdentificationFieldGenerators(args.SpecificationDefinition, args.Fields);
                // A null specification passes a null table library on to the configuration
                // section.
                TableLibrary tableLibrary = args.SpecificationDefinition != null ? args.SpecificationDefinition.TableLibrary : null;
                AddConfigurationSummaryToDocument(args.DeIdentificationFilename, hl7FieldsHeader, fieldIDs, dataTypeGenerators, fieldsGenerators, tableLibrary, ref document);
            }
            finally
            {
                // The document is still null if CreateDocument threw, and then there is nothing to
                // close.
                if (document != null)
                {
                    document.Close();
                }
            }
        }

        /// <summary>
        /// Returns a table whose first row is the localized header, followed by one row per trigger
        /// event in the dictionary's enumeration order. For example, {"A01": 4} yields [[header],
        /// ["A01", "4"]].
        /// </summary>
        private static List<List<string>> GetStatistics(Dictionary<string, int> countByMessage)
        {
            List<List<string>> output = new List<List<string>>();
            List<string> header = new List<string>();
            header.Add(ResourceUtil.GetResource(Resource.ResourceManager, "TriggerEvent"));
            header.Add(ResourceUtil.GetResource(Resource.ResourceManager, "Count"));
            output.Add(header);
            foreach (var itr in countByMessage)
            {
                List<string> row = new List<string>();
                row.Add(itr.Key);
                row.Add(itr.Value.ToString());
                output.Add(row);
            }

            return output;
        }

        /// <summary>
        /// Each entry is formatted with the FileItemFormat resource, with the file name as argument
        /// {0} and its count as argument {1}.
        /// </summary>
        private static List<string> GetFileList(Dictionary<string, int> filesSummary)
        {
            List<string> output = new List<string>();
            foreach (var itr in filesSummary)
            {
                output.Add(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "FileItemFormat"), itr.Key, itr.Value));
            }

            return output;
        }

        /// <summary>
        /// Skips any field that is disabled or not marked as an ID, and keeps the input order for
        /// the rest.
        /// </summary>
        private static List<string> GetDeIdentificationFieldIDs(SpecificationDefinition specification, List<DeIdentificationField> fields)
        {
            List<string> output = new List<string>();
            foreach (DeIdentificationField field in fields)
            {
                if (field.Enabled && field.IsId)
                {
                    string fieldDisplayName = GetFieldDisplayName(specification, field);
                    output.Add(fieldDisplayName);
                }
            }

            return output;
        }

        private static List<KeyValuePair<string, Generator>> GetDeIdentificationFieldGenerators(SpecificationDefinition specification, List<DeIdentificationField> deIdentificationFields)
        {
            List<KeyValuePair<string, Generator>> output = new List<KeyValuePair<string, Generator>>();
            foreach (DeIdentificationField field in deIdentificationFields)
            {
                output.Add(new KeyValuePair<string, Generator>(GetFieldDisplayName(specification, field), field.Generator));
            }

            return output;
        }

        /// <summary>
        /// Each data type is labelled by its long name, resolved from the specification using both
        /// the data type and the component.
        /// </summary>
        private static List<KeyValuePair<string, Generator>> GetDeIdentificationDataTypeGenerators(SpecificationDefinition specification, List<DeIdentificationDataType> deIdentificationDataTypes)
        {
            List<KeyValuePair<string, Generator>> output = new List<KeyValuePair<string, Generator>>();
            foreach (DeIdentificationDataType dataType in deIdentificationDataTypes)
            {
                string dataTypeName = SpecificationDefinitionUtil.GetDataTypeLongName(specification, dataType.DataType, dataType.Component);
                output.Add(new KeyValuePair<string, Generator>(dataTypeName, dataType.Generator));
            }

            return output;
        }

        /// <summary>
        /// Joins the field's own name and its HL7 long name with " - ". For example, a field named
        /// "MRN" becomes "MRN - " followed by the long name looked up from its segment, field,
        /// component and subcomponent.
        /// </summary>
        private static string GetFieldDisplayName(SpecificationDefinition specification, DeIdentificationField field) => field.Name + " - " + SpecificationDefinitionUtil.GetHL7FieldLongName(specification, field.Segment, field.Field, field.Component, field.SubComponent);
    }
}
