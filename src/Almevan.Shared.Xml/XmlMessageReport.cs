/*
 * Turns messages into report rows: for each message that loads as a namespace-aware XML document,
 * it reads one string per report field by evaluating the field's XPath. Rows follow message order
 * and values within a row follow field order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class XmlMessageReport
    {
        /// <summary>
        /// Messages that fail to load are skipped, so there can be fewer rows than pointers and
        /// rows need not line up by index with messagePointers. Null fields or pointers give an
        /// empty list.
        /// </summary>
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

        /// <summary>
        /// Returns at most one row; the list is empty when the document holds no XmlDocument or
        /// there are no fields.
        /// </summary>
        private static List<ReportValue> ExtractReportValues(XmlDocumentWithNamespaces messageDocument, List<ReportField> reportFields)
        {
            List<ReportValue> reportValues = new List<ReportValue>();

            if (messageDocument != null)
            {
                if (messageDocument.Document != null && reportFields.Count > 0)
                {
                    XmlNamespaceManager namespaceManager = messageDocument.GetNamespaceManager();
                    XPathNavigator navigator = messageDocument.CreateXPathNavigator();

                    // One value a field: the content of the first node of its XPath, empty when none.
                    reportValues.Add(new ReportValue { FieldValues = reportFields.Select(reportField => GetFieldValue(navigator, namespaceManager, messageDocument, reportField)).ToList() });
                }
            }

            return reportValues;
        }

        private static string GetFieldValue(XPathNavigator navigator, XmlNamespaceManager namespaceManager, XmlDocumentWithNamespaces messageDocument, ReportField reportField)
        {
            try
            {
                // Only XPathException is caught, giving an empty string for an XPath that will not
                // compile; a null content also becomes an empty string.
                return XPathUtil.GetNavigatorContent(navigator.SelectSingleNode(XPathUtil.NormalizeXPath(reportField.XPath), namespaceManager), messageDocument) ?? string.Empty;
            }
            catch (XPathException)
            {
                return string.Empty;
            }
        }
    }
}
