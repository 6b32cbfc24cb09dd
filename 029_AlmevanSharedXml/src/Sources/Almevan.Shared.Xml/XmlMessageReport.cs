using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class XmlMessageReport
    {
        public static List<ReportValue> ExtractReportValues(List<ReportField> reportFields, List<MessagePointer> messagePointers)
        {
            List<ReportValue> reportValues = new List<ReportValue>();

            if (reportFields != null && messagePointers != null)
            {
                for (int i = 0; i < messagePointers.Count; i++)
                {
                    XmlDocumentWithNamespaces messageDocument = messagePointers[i].GetXmlDocumentWithNamespaces();
                    if (messageDocument != null)
                    {
                        reportValues.AddRange(ExtractReportValues(messageDocument, reportFields));
                    }
                }
            }

            return reportValues;
        }

        private static List<ReportValue> ExtractReportValues(XmlDocumentWithNamespaces messageDocument, List<ReportField> reportFields)
        {
            List<ReportValue> reportValues = new List<ReportValue>();

            if (messageDocument != null)
            {
                if (messageDocument.Document != null)
                {
                }
            }

            return reportValues;
        }
    }
}
