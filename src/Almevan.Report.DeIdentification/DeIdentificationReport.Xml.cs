/*
 * Builds a de-identification report for XML input by creating an iTextSharp document at the report
 * path and appending four sections in a fixed order through inherited helpers: title and metadata,
 * statistics, file summary, then configuration summary. Each helper receives the document by ref,
 * so a helper may replace the instance that later steps and the final Close see. The private
 * helpers turn the args' field and data-type lists into the label lists and (label, generator)
 * pairs that the configuration section takes. The document is closed in a finally block, so a
 * failing section still closes whatever was opened.
 */
using System.Collections.Generic;

using Almevan.Report.DeIdentification.Resources;
using Almevan.Shared;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;

namespace Almevan.Report.DeIdentification
{
    public class DeIdentificationReportXml : DeIdentificationReport
    {
        public static void GenerateReport(DeIdentificationReportXmlArgs args)
        {
            iTextSharp.text.Document document = null;
            try
            {
                document = CreateDocument(args.ReportFilename);
                AddTitleAndMetaToDocument(args.SpecificationName, ref document);
                // The count shown is the number of initial files, not the number of result files.
                AddStatisticsToDocument(args.InitialsFiles.Count, args.DistinctId, null, ref document);
                AddFileSummaryToDocument(null, args.InitialDataAccessConnection, args.InitialsFiles, args.ResultsFiles, ref document);

                // The heading for the field list comes from the "XMLFieldHeader" resource, not
                // from the args.
                var xmlFieldsHeader = ResourceUtil.GetResource(Resource.ResourceManager, "XMLFieldHeader");
                // Only fields that are both enabled and marked as IDs appear here, while the
                // generator list built two lines below includes every field.
                List<string> fieldIDs = GetDeIdentificationFieldIDs(args.DeIdentificationFields);
                List<KeyValuePair<string, Almevan.Shared.Generator>> dataTypeGenerators = GetDeIdentificationDataTypeGenerators(args.DeIdentificationDataTypes);
                List<KeyValuePair<string, Almevan.Shared.Generator>> fieldsGenerators = GetDeIdentificationFieldGenerators(args.DeIdentificationFields);
                AddConfigurationSummaryToDocument(args.DeIdentificationRulesFilename, xmlFieldsHeader, fieldIDs, dataTypeGenerators, fieldsGenerators, null, ref document);
            }
            finally
            {
                // The document stays null when CreateDocument throws, and this check keeps Close
                // from being called on null.
                if (document != null)
                {
                    document.Close();
                }
            }
        }

        /// <summary>
        /// A field is kept only when Enabled and IsId are both true, so Enabled=true with
        /// IsId=false is skipped. An empty input gives an empty list, and the output keeps the
        /// input order.
        /// </summary>
        private static List<string> GetDeIdentificationFieldIDs(List<DeIdentificationField> deIdentificationFields)
        {
            List<string> output = new List<string>();
            foreach (DeIdentificationField field in deIdentificationFields)
            {
                if (field.Enabled && field.IsId)
                {
                    string fieldDisplayName = GetFieldDisplayName(field);
                    output.Add(fieldDisplayName);
                }
            }

            return output;
        }

        /// <summary>
        /// Emits one pair per field in input order, whether or not the field is enabled. Duplicate
        /// labels are all kept because the result is a list, not a dictionary.
        /// </summary>
        private static List<KeyValuePair<string, Generator>> GetDeIdentificationFieldGenerators(List<DeIdentificationField> deIdentificationFields)
        {
            List<KeyValuePair<string, Generator>> output = new List<KeyValuePair<string, Generator>>();
            foreach (DeIdentificationField field in deIdentificationFields)
            {
                output.Add(new KeyValuePair<string, Generator>(GetFieldDisplayName(field), field.Generator));
            }

            return output;
        }

        /// <summary>
        /// Each data type is labelled by its XPath alone, unlike fields, which also carry a name.
        /// </summary>
        private static List<KeyValuePair<string, Generator>> GetDeIdentificationDataTypeGenerators(List<DeIdentificationDataType> deIdentificationDataTypes)
        {
            List<KeyValuePair<string, Generator>> output = new List<KeyValuePair<string, Generator>>();
            foreach (DeIdentificationDataType dataType in deIdentificationDataTypes)
            {
                output.Add(new KeyValuePair<string, Generator>(dataType.XPath, dataType.Generator));
            }

            return output;
        }

        /// <summary>
        /// For example, Name "PatientId" with XPath "/msg/id" gives "PatientId - /msg/id". A null
        /// part concatenates as an empty string.
        /// </summary>
        private static string GetFieldDisplayName(DeIdentificationField field) => field.Name + " - " + field.XPath;
    }
}
