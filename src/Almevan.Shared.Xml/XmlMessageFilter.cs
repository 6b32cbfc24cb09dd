/*
 * Decides which XML messages pass a tree of data filters, and reports per-filter outcomes for a
 * single message. Each public entry point turns the filter list into a DataFilterGrouping, loads
 * each message as a namespace-aware document, and walks the grouping recursively: groups combine
 * their entries with And or Or, each leaf filter selects nodes by XPath, and ValidateValue
 * compares each node's text with the filter's criteria. FilterMessages short-circuits and keeps
 * the first matching node of each filter it evaluates. The grouping overload of ValidateMessage
 * evaluates every entry and keeps the first failing node. Load errors collected across a batch are
 * raised once through a static event.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Globalization;
using System.Linq;
using System.Xml.XPath;

using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class XmlMessageFilter
    {
        /// <summary>
        /// Raised only from OnLoadMessages_Error, which FilterMessages calls once after its loop;
        /// the public ValidateMessage gathers load errors into a local but does not raise them.
        /// </summary>
        public static event EventHandler<LoadMessagesErrorEventArgs> LoadMessages_Error;

        /// <summary>
        /// Returns one result per passing message, in input order. With no filters every message
        /// passes with no elements, even one whose XML would not load; with filters, a message that
        /// fails to load is left out. A null message list gives an empty list.
        /// </summary>
        public static List<MessageFilterResult> FilterMessages(List<DataFilter> dataFilters, List<IMessage> messages, bool caseSensitive)
        {
            List<MessageFilterResult> filteredMessages = new List<MessageFilterResult>();

            DataFilterGrouping dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(dataFilters);
            if (dataFilterGrouping.ContainsFilters && messages != null)
            {
                List<FilteredMessageElement> messageElements;
                XmlDocumentWithNamespaces messageWithXmlNamespaces;

                // Passed by ref to every load, so failures from all messages can gather in one
                // object that is raised once after the loop.
                LoadMessagesErrorEventArgs loadMessagesErrorEventArgs = null;
                for (int i = 0; i < messages.Count; i++)
                {
                    IMessage message = messages[i];
                    messageWithXmlNamespaces = message.GetXmlDocumentWithNamespaces(ref loadMessagesErrorEventArgs);
                    if (messageWithXmlNamespaces != null)
                    {
                        // A fresh list per message, so matched elements from one message never mix
                        // into another's result.
                        messageElements = new List<FilteredMessageElement>();

                        // A non-null return means the message passed the whole grouping; the
                        // elements list then holds the paths of the nodes that matched.
                        XmlDocumentWithNamespaces messageDocument = FilterSingleMessage(messageWithXmlNamespaces, dataFilterGrouping, caseSensitive, ref messageElements);
                        if (messageDocument != null)
                        {
                            filteredMessages.Add(new MessageFilterResult(message, messageElements));
                        }
                    }
                }

                // Called even when every message loaded; OnLoadMessages_Error itself ignores null
                // or error-free args.
                OnLoadMessages_Error(loadMessagesErrorEventArgs);
            }
            else if (messages != null)
            {
                foreach (IMessage message in messages)
                {
                    filteredMessages.Add(new MessageFilterResult(message));
                }
            }

            return filteredMessages;
        }

        /// <summary>
        /// Returns true with an empty result list when there are no filters, the message is null or
        /// its XML fails to load; otherwise every filter is evaluated and its outcome and first
        /// failing node are recorded.
        /// </summary>
        public static bool ValidateMessage(IMessage message, List<DataFilter> dataFilters, out List<DataFilterResult> dataFilterResults)
        {
            dataFilterResults = new List<DataFilterResult>();

            DataFilterGrouping dataFilterGrouping = DataFilterGrouping.GetDataFilterGrouping(dataFilters);
            if (dataFilterGrouping.ContainsFilters && message != null)
            {

                LoadMessagesErrorEventArgs loadMessagesErrorEventArgs = null;
                XmlDocumentWithNamespaces messageWithXmlNamespaces = message.GetXmlDocumentWithNamespaces(ref loadMessagesErrorEventArgs);
                if (messageWithXmlNamespaces != null)
                {
                    // The grouping overload always compares case-sensitively, since it has no
                    // caseSensitive parameter.
                    return ValidateMessage(messageWithXmlNamespaces, dataFilterGrouping, ref dataFilterResults);
                }
            }

            return true;
        }

        protected static void OnLoadMessages_Error(LoadMessagesErrorEventArgs e)
        {
            if (e != null && e.ContainsMessageError)
            {
                // The event is static, so the type object is passed as sender.
                LoadMessages_Error?.Invoke(typeof(XmlMessageFilter), e);
            }
        }

        #region Private Methods

        /// <summary>
        /// Evaluates a grouping with short-circuiting and returns the same document when it passes,
        /// null when it fails. Or stops at the first passing entry and And at the first failing
        /// one, so the result is the outcome of the last entry evaluated. Example: Or over [false,
        /// true, x] stops at the second entry, x is never checked, and the document is returned. An
        /// empty Entries list, or one where no entry holds a filter or grouping, returns null.
        /// </summary>
        private static XmlDocumentWithNamespaces FilterSingleMessage(XmlDocumentWithNamespaces messageDocument, DataFilterGrouping dataFilterGrouping, bool caseSensitive, ref List<FilteredMessageElement> elements)
        {
            XmlDocumentWithNamespaces resultMessageDocument = null;

            int counter = 0;
            bool allowMessage = false;

            // A None operator is rewritten to And on the grouping object itself, so the change
            // persists for later messages and later calls.
            dataFilterGrouping.OperatorType = (dataFilterGrouping.OperatorType == OperatorType.None) ? OperatorType.And : dataFilterGrouping.OperatorType;
            for (; counter < dataFilterGrouping.Entries.Count; counter++)
            {
                DataFilterGroupingEntry entry = dataFilterGrouping.Entries[counter];

                if (entry.Filter != null)
                {
                    DataFilter filter = entry.Filter;

                    FilteredMessageElement element = null;
                    // returnValidValue true makes the leaf stop at the first node that satisfies
                    // the filter, so the filter passes when any selected node passes, and element
                    // points to that node.
                    allowMessage = ValidateMessage(messageDocument, filter, caseSensitive, true, ref element);
                    // Elements are appended as entries are evaluated, so a filter that matched
                    // inside a nested group leaves its element in the list even when that group as
                    // a whole fails.
                    if (element != null)
                    {
                        elements.Add(element);
                    }

                    if (dataFilterGrouping.OperatorType == OperatorType.Or && allowMessage)
                    {
                        break;
                    }
                    else if (dataFilterGrouping.OperatorType == OperatorType.And && !allowMessage)
                    {
                        break;
                    }
                }
                else if (entry.Grouping != null)
                {
                    // A nested group passes when its recursive call returns the document rather
                    // than null; its matched elements go into the same list.
                    allowMessage = FilterSingleMessage(messageDocument, entry.Grouping, caseSensitive, ref elements) != null;
                    if (dataFilterGrouping.OperatorType == OperatorType.Or && allowMessage || dataFilterGrouping.OperatorType == OperatorType.And && !allowMessage)
                    {
                        break;
                    }
                }
            }

            if (allowMessage)
            {
                resultMessageDocument = messageDocument;
            }

            return resultMessageDocument;
        }

        /// <summary>
        /// Unlike FilterSingleMessage, evaluates every entry without short-circuiting, so
        /// dataFilterResults gets one result per leaf filter, nested groups included, in tree
        /// order. Returns false for a null document or grouping and for empty Entries.
        /// </summary>
        private static bool ValidateMessage(XmlDocumentWithNamespaces messageDocument, DataFilterGrouping dataFilterGrouping, ref List<DataFilterResult> dataFilterResults)
        {
            bool validateMessage = false;
            if (messageDocument != null && dataFilterGrouping != null)
            {
                int counter = 0;
                // Same persistent None-to-And rewrite as in FilterSingleMessage.
                dataFilterGrouping.OperatorType = (dataFilterGrouping.OperatorType == OperatorType.None) ? OperatorType.And : dataFilterGrouping.OperatorType;
                for (; counter < dataFilterGrouping.Entries.Count; counter++)
                {
                    DataFilterGroupingEntry entry = dataFilterGrouping.Entries[counter];

                    if (entry.Filter != null)
                    {
                        FilteredMessageElement element = null;
                        // Always case-sensitive here; returnValidValue false makes the leaf stop
                        // at the first node that fails, so the filter passes only when every
                        // selected node passes, and element points to the failing node.
                        bool filterValidateMessage = ValidateMessage(messageDocument, entry.Filter, true, false, ref element);

                        dataFilterResults.Add(new DataFilterResult(entry.Filter, filterValidateMessage, element));

                        // Or accumulates from false; for And the counter == 0 test lets the first
                        // entry set the value on its own instead of being ANDed with the initial
                        // false. Example: And over [true, false, true] gives true, then false,
                        // then false.
                        validateMessage = dataFilterGrouping.OperatorType == OperatorType.Or ? validateMessage || filterValidateMessage : (counter == 0 || validateMessage) && filterValidateMessage;
                    }
                    else if (entry.Grouping != null)
                    {
                        bool groupingValidateMessage = ValidateMessage(messageDocument, entry.Grouping, ref dataFilterResults);
                        validateMessage = dataFilterGrouping.OperatorType == OperatorType.Or ? validateMessage || groupingValidateMessage : (counter == 0 || validateMessage) && groupingValidateMessage;
                    }
                }
            }

            return validateMessage;
        }

        /// <summary>
        /// Selects all nodes matching the filter's XPath and tests each node's content with
        /// ValidateValue; the result is that of the node where the loop stopped, or of the last
        /// node. With returnValidValue true it stops at the first passing node, otherwise at the
        /// first failing one, and only then sets element to that node's XPath. With no node
        /// selected the result is false, except for a negated Exists filter, which passes.
        /// </summary>
        private static bool ValidateMessage(XmlDocumentWithNamespaces messageDocument, DataFilter filter, bool caseSensitive, bool returnValidValue, ref FilteredMessageElement element)
        {
            bool validateMessage = false;

            if (messageDocument != null && messageDocument.Document != null)
            {
                // Any exception, such as from an XPath that will not compile or an invalid regex
                // pattern, is swallowed, leaving validateMessage at whatever it held then, false
                // if no node had been tested.
                try
                {
                    XmlNamespaceManager namespaceManager = messageDocument.GetNamespaceManager();
                    XPathNavigator navigator = messageDocument.CreateXPathNavigator();

                    // Start at the root so the XPath is resolved against the whole document.
                    navigator.MoveToRoot();
                    bool nodeFound = false;
                    foreach (XPathNavigator subNavigator in navigator.Select(XPathUtil.NormalizeXPath(filter.XPath), namespaceManager))
                    {
                        // Records that at least one node was selected, for the Exists check after
                        // the loop.
                        nodeFound = true;
                        // get content
                        string navigatorContent = XPathUtil.GetNavigatorContent(subNavigator, messageDocument);

                        // get valid message
                        validateMessage = ValidateValue(filter, navigatorContent, caseSensitive);
                        // Example with returnValidValue false and nodes valued 5, 7, 2 against
                        // greater than 3: 5 and 7 pass, 2 fails, so the loop stops there with
                        // false and element names the third node.
                        if ((returnValidValue && validateMessage) || (!returnValidValue && !validateMessage))
                        {
                            string xpath = XPathUtil.GetXPath(subNavigator);
                            element = new FilteredMessageElement(xpath);

                            break;
                        }
                    }

                    // Exists with Is is decided by ValidateValue once a node is found; the negated
                    // form can only pass here, where no node was selected.
                    if (!nodeFound && filter.OperationType == FilterOperationType.Exists && filter.IsType != FilterIsType.Is)
                    {
                        validateMessage = true;
                    }
                }
                catch
                {
                }
            }

            return validateMessage;
        }

        /// <summary>
        /// Tests one node's text against a filter, treating any IsType other than Is as the negated
        /// test. When not case-sensitive both criteria and value are lowercased with the current
        /// culture, and a null on either side becomes an empty string. An operation not handled
        /// below returns false.
        /// </summary>
        private static bool ValidateValue(DataFilter filter, string value, bool caseSensitive)
        {
            bool allowMessage = false;

            string filterCriteria = filter.Criteria == null ? string.Empty : caseSensitive ? filter.Criteria : filter.Criteria.ToLower();
            value = value == null ? string.Empty : caseSensitive ? value : value.ToLower();

            double numericValue;
            double numericCriteria;

            switch (filter.OperationType)
            {
                case FilterOperationType.Equals:
                    if (filter.IsType == FilterIsType.Is)
                    {
                        if (value == filterCriteria)
                        {
                            allowMessage = true;
                        }
                    }
                    else
                    {
                        if (value != filterCriteria)
                        {
                            allowMessage = true;
                        }
                    }
                    break;

                case FilterOperationType.GreaterThan:
                    // Compares as numbers only when both sides parse as invariant-culture numbers
                    // with sign, decimals, thousands separators or exponent allowed; otherwise
                    // falls back to culture-sensitive string CompareTo. Example: 10 against 9 is
                    // numeric and passes, 1,000 parses as 1000, and abc against 9 compares as
                    // text.
                    if (double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericValue) &&
                        double.TryParse(filterCriteria, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericCriteria))
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (numericValue > numericCriteria)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (!(numericValue > numericCriteria))
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    else
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (value.CompareTo(filterCriteria) > 0)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            // The text fallback of the negated form uses <= 0, so equal strings
                            // pass it.
                            if (value.CompareTo(filterCriteria) <= 0)
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    break;

                // Same parse-then-text rule as GreaterThan; equal values pass the Is form and fail
                // the negated form.
                case FilterOperationType.GreaterThanOrEquals:
                    if (double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericValue) &&
                        double.TryParse(filterCriteria, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericCriteria))
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (numericValue >= numericCriteria)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (!(numericValue >= numericCriteria))
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    else
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (value.CompareTo(filterCriteria) >= 0)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (value.CompareTo(filterCriteria) < 0)
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    break;

                // Same parse-then-text rule; equal values fail the Is form and pass the negated
                // form.
                case FilterOperationType.LessThan:
                    if (double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericValue) &&
                        double.TryParse(filterCriteria, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericCriteria))
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (numericValue < numericCriteria)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (!(numericValue < numericCriteria))
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    else
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (value.CompareTo(filterCriteria) < 0)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (value.CompareTo(filterCriteria) >= 0)
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    break;

                // Same parse-then-text rule; equal values pass the Is form and fail the negated
                // form.
                case FilterOperationType.LessThanOrEquals:
                    if (double.TryParse(value, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericValue) &&
                        double.TryParse(filterCriteria, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent,
                                            CultureInfo.InvariantCulture, out numericCriteria))
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (numericValue <= numericCriteria)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (!(numericValue <= numericCriteria))
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    else
                    {
                        if (filter.IsType == FilterIsType.Is)
                        {
                            if (value.CompareTo(filterCriteria) <= 0)
                            {
                                allowMessage = true;
                            }
                        }
                        else
                        {
                            if (value.CompareTo(filterCriteria) > 0)
                            {
                                allowMessage = true;
                            }
                        }
                    }
                    break;

                // A plain substring test, not a wildcard pattern; an empty criteria is contained
                // in every value, so the Is form passes and the negated form fails for any node.
                case FilterOperationType.Like:
                    if (filter.IsType == FilterIsType.Is)
                    {
                        if (value.Contains(filterCriteria))
                        {
                            allowMessage = true;
                        }
                    }
                    else
                    {
                        if (!value.Contains(filterCriteria))
                        {
                            allowMessage = true;
                        }
                    }
                    break;

                // Reached only for a selected node, so the Is form passes and the negated form
                // fails; the no-node case is decided by the caller.
                case FilterOperationType.Exists:
                    if (filter.IsType == FilterIsType.Is)
                    {
                        allowMessage = true;
                    }
                    break;

                // Only a zero-length string counts as empty; whitespace content does not.
                case FilterOperationType.Empty:
                    if (filter.IsType == FilterIsType.Is)
                    {
                        if (string.IsNullOrEmpty(value))
                        {
                            allowMessage = true;
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(value))
                        {
                            allowMessage = true;
                        }
                    }
                    break;

                case FilterOperationType.Regex:
                    if (filter.IsType == FilterIsType.Is)
                    {
                        // Uses the raw Criteria rather than the lowercased copy and leaves case to
                        // RegexOptions.IgnoreCase. Match succeeds on a match anywhere in the value
                        // unless the pattern anchors it, and an empty pattern matches every value.
                        Match match = Regex.Match(value, filter.Criteria ?? string.Empty, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            allowMessage = true;
                        }
                    }
                    else
                    {
                        Match match = Regex.Match(value, filter.Criteria ?? string.Empty, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
                        if (!match.Success)
                        {
                            allowMessage = true;
                        }
                    }
                    break;

                case FilterOperationType.In:
                    // Split on commas without trimming, and an item must equal the whole value.
                    // Example: criteria a,b matches value b, but a, b yields the item " b" and
                    // does not match.
                    string[] values = filterCriteria.Split(',');
                    if (filter.IsType == FilterIsType.Is)
                    {
                        if (values.Contains(value))
                        {
                            allowMessage = true;
                        }
                    }
                    else
                    {
                        if (!values.Contains(value))
                        {
                            allowMessage = true;
                        }
                    }
                    break;
            }

            return allowMessage;
        }

        #endregion
    }
}
