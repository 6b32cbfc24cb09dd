/*
 * Rewrites the values of chosen nodes of an XML message in a cloned copy, leaving the source
 * document untouched. The entry point keeps only enabled fields that have generator variables,
 * ordered as plain-variable fields, then XmlField-variable fields, then UnstructuredData fields.
 * For each field it selects the same XPath in the original and in the clone, pairs the matches by
 * position and gathers their original and preprocessed values into identifiers, with Id fields
 * also joined into one group identifier. DeIdentifyElements then takes a value dictionary from the
 * context's ProcessedElements, or creates one, and writes a generated value into each cloned node.
 * GenerateNewValue builds those values and records each old-to-new pair so that later free-text
 * fields can replace the same strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using Almevan.Shared.Entity.DeIdentification;
using Almevan.Shared.Util;


namespace Almevan.Shared.Xml
{
    /// <summary>
    /// A class to de-identify the content of XML messages.
    /// </summary>
    public class XmlMessageDeIdentifier : IXmlMessageDeIdentifier
    {
        /// <summary>
        /// De-identifies a single XML message, using a list of de-identification entries, and returns a de-identified XML message
        /// </summary>
        /// <param name="deIdentificationFields">The list of de-identification entries</param>
        /// <param name="messagePointer">The message to de-identify, in the form of a <see cref="MessagePointer"/>.</param>
        /// <returns>The content of the message, de-identified</returns>
        public MessageDeIdentificationResult DeIdentifySingleMessage(List<DeIdentificationField> deIdentificationFields, MessagePointer messagePointer, DeIdentificationOptions options, GenericDeIdentificationContext context)
        {
            // A null pointer gives a null result; no document is loaded.
            if (messagePointer != null)
            {
                XmlDocumentWithNamespaces sourceDocument = messagePointer.GetXmlDocumentWithNamespaces();
                return DeIdentifySingleMessage(deIdentificationFields, sourceDocument, options, context);
            }
            return null;
        }

        /// <summary>
        /// De-identifies a single XML message, using a list of de-identification entries, and returns a de-identified XML message
        /// </summary>
        /// <param name="deIdentificationFields">The list of de-identification entries</param>
        /// <param name="document">The message to de-identify, in the form of an <see cref="XmlDocumentWithNamespaces">XML Document with Namespaces</see></param>
        /// <returns>The content of the message, de-identified</returns>
        public MessageDeIdentificationResult DeIdentifySingleMessage(List<DeIdentificationField> deIdentificationFields, XmlDocumentWithNamespaces document, DeIdentificationOptions options, GenericDeIdentificationContext context)
        {
            if (document != null)
            {
                XmlDocumentWithNamespaces unModifiedWorkingDocument = document;
                // Values are always read from the untouched source while all writes go to this
                // clone, so a value written early never changes what a later field reads as its
                // original.
                XmlDocumentWithNamespaces workingDocument = document.Clone();

                XmlNamespaceManager unModifiedNamespaceManager = unModifiedWorkingDocument.GetNamespaceManager();
                XmlNamespaceManager namespaceManager = workingDocument.GetNamespaceManager();

                List<DeIdentificationFieldIdentifier> allIdentifiers = new List<DeIdentificationFieldIdentifier>();
                DeIdentificationFieldGroupIdentifier groupIdentifier = new DeIdentificationFieldGroupIdentifier();

                List<DeIdentificationField> enabledFields = new List<DeIdentificationField>();
                List<DeIdentificationField> enabledFields_variablesFile = new List<DeIdentificationField>();
                List<DeIdentificationField> enabledFields_variablesEncrypted = new List<DeIdentificationField>();
                if (deIdentificationFields != null)
                {
                    foreach (DeIdentificationField field in deIdentificationFields)
                    {
                        // Fields that are disabled or whose generator has no variable are dropped
                        // here, so their nodes keep their content. The three lists set the
                        // processing order. Plain fields run first, then XmlField copy fields, so
                        // a copied node already holds its new value. UnstructuredData fields run
                        // last, so the old-to-new pairs of all earlier fields are known when their
                        // free text is rewritten.
                        if (field.Enabled && field.Generator.ContainsVariable)
                        {
                            if (field.Generator.ContainsVariableType(VariableType.UnstructuredData))
                            {
                                enabledFields_variablesEncrypted.Add(field);
                            }
                            else if (field.Generator.ContainsVariableType(VariableType.XmlField))
                            {
                                enabledFields_variablesFile.Add(field);
                            }
                            else
                            {
                                enabledFields.Add(field);
                            }
                        }
                    }
                }
                enabledFields.AddRange(enabledFields_variablesFile);
                enabledFields.AddRange(enabledFields_variablesEncrypted);
                List<DeIdentifiedMessageElement> deIdentifiedElements = new List<DeIdentifiedMessageElement>();

                if (enabledFields.Count > 0)
                {
                    XPathNavigator unModifiedNavigator = unModifiedWorkingDocument.CreateXPathNavigator();
                    XPathNavigator workingNavigator = workingDocument.CreateXPathNavigator();
                    XmlDocumentNodeIndex nodeIndex = unModifiedWorkingDocument.GetNodeIndex();

                    for (int fieldIndex = 0; fieldIndex < enabledFields.Count; fieldIndex++)
                    {
                        DeIdentificationField field = enabledFields[fieldIndex];

                        if (field.Generator.ContainsVariable)
                        {
                            // Search the Path in both the Un-Modified working document and the working copy, so we can map each subset of elements from each version
                            unModifiedNavigator.MoveToRoot();
                            // Both selections are turned into lists so that they can be indexed.
                            // The two lists are walked side by side, with each source node giving
                            // the value and its clone counterpart receiving the new one.
                            List<XPathNavigator> unModifiedSubset = CollectionUtil.GetListFromEnumerator<XPathNavigator>(unModifiedNavigator.Select(XPathUtil.NormalizeXPath(field.XPath), unModifiedNamespaceManager).GetEnumerator());
                            List<XPathNavigator> workingSubset = CollectionUtil.GetListFromEnumerator<XPathNavigator>(workingNavigator.Select(XPathUtil.NormalizeXPath(field.XPath), unModifiedNamespaceManager).GetEnumerator());

                            // When the two documents give a different number of matches, the nodes
                            // cannot be paired by position, so this field is skipped entirely.
                            if (unModifiedSubset.Count == workingSubset.Count)
                            {
                                for (int subSetIndex = 0; subSetIndex < unModifiedSubset.Count; subSetIndex++)
                                {
                                    XPathNavigator unModifiedNavigatorItem = unModifiedSubset[subSetIndex];
                                    XPathNavigator workingNavigatorItem = workingSubset[subSetIndex];
                                    // The index is the node's position in the source document.
                                    // Only the Id path below passes it on, to the group
                                    // identifier.
                                    int elementIndex = nodeIndex.GetNodeIndex(unModifiedNavigatorItem);
                                    string originalValue = XPathUtil.GetNavigatorContent(unModifiedNavigatorItem, unModifiedWorkingDocument);
                                    // A null value becomes empty and whitespace is trimmed, so "
                                    // 42 " and "42" are treated as the same value.
                                    originalValue = originalValue != null ? originalValue.Trim() : string.Empty;

                                    // Empty nodes are left alone unless the
                                    // GenerateValueOnEmptyField option asks for a value to be
                                    // generated for them as well.
                                    if (!String.IsNullOrEmpty(originalValue) || DeIdentificationOptionsUtil.IsFlagEnabled(options, DeIdentificationOptions.GenerateValueOnEmptyField))
                                    {
                                        if (field.IsId && DeIdentificationOptionsUtil.IsFlagEnabled(options, DeIdentificationOptions.ConsiderIdAsNumeric))
                                        {
                                            // With ConsiderIdAsNumeric on, an Id value is passed
                                            // through a long parse and turned back into a string
                                            // before any comparison. This makes the numeric form
                                            // the value that is compared and stored.
                                            originalValue = FormatUtil.TryParseLong(originalValue, true).ToString();
                                        }
                                        string processedValue = originalValue;
                                        if (field.Generator != null)
                                        {
                                            // Both forms are kept. The processed value is the key
                                            // used for reuse and lookups, and the original is also
                                            // recorded for replacement in free text.
                                            processedValue = field.Generator.ExecuteGeneratorPreprocessors(originalValue);
                                        }

                                        // A field judged similar to an earlier one shares that
                                        // field's identifier, so the elements of both are
                                        // collected, matched and generated together.
                                        DeIdentificationFieldIdentifier identifier = DeIdentificationFieldIdentifier.GetSimilarIdentifier(field, allIdentifiers);

                                        if (identifier == null)
                                        {
                                            identifier = new DeIdentificationFieldIdentifier(field);
                                            allIdentifiers.Add(identifier);

                                            // if the field is an Id field, we register this identifier to the group
                                            if (field.IsId)
                                            {
                                                // Only newly created identifiers are registered. An
                                                // Id field whose identifier is being reused is
                                                // therefore never added to the group twice.
                                                groupIdentifier.Identifiers.Add(identifier);
                                            }
                                        }

                                        DeIdentificationFieldIdentifierElement element = new DeIdentificationFieldIdentifierElement(unModifiedNavigatorItem);
                                        var workingElement = new DeIdentificationFieldIdentifierElement(workingNavigatorItem);

                                        if (field.IsId)
                                        {
                                            // Id elements go through the group, which also
                                            // receives the source position. Elements of other
                                            // fields are appended directly to their identifier.
                                            groupIdentifier.AddAndUpdateRelativeValue(identifier, elementIndex, element, workingElement, originalValue, processedValue);
                                        }
                                        else
                                        {
                                            identifier.AddElement(element, workingElement, originalValue, processedValue);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Identifiers are handled in the order they were created, which follows the
                    // field order chosen above.
                    deIdentifiedElements = DeIdentifyElements(workingNavigator, namespaceManager, allIdentifiers, groupIdentifier, context, options);
                }

                // A result is returned only when the clone holds a document. Otherwise the method
                // falls through to null.
                if (workingDocument.Document != null)
                {
                    return new MessageDeIdentificationResult(XmlMessageReader.ReadMessageFromDocument(workingDocument), deIdentifiedElements);
                }
            }
            return null;
        }


        /// <summary>
        /// Generate a new value.
        /// </summary>
        public static string GenerateNewValue(DeIdentificationFieldBase settingsEntry, XPathNavigator xPathNavigator, XmlNamespaceManager namespaceManager)
        {
            // Runs the instance generator with no original or processed value and with a new
            // context, map and value dictionary. As a result no earlier value can be reused, and
            // nothing generated here is kept after the call.
            XmlMessageDeIdentifier deIdentifier = new XmlMessageDeIdentifier();
            bool addToProcessedElements = false;
            return deIdentifier.GenerateNewValue(settingsEntry, xPathNavigator, namespaceManager, null, null, new GenericDeIdentificationContext(), new Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>>(), new DeIdentificationValueDictionary(), ref addToProcessedElements);
        }


        /// <summary>
        /// Writes new values into the working navigator's document for every collected element and
        /// returns one entry per written node. The value dictionary is chosen per group identifier.
        /// When the group holds no Id fields, the dictionary lives only for this message. When the
        /// group is new, the dictionary of an equal earlier group is reused if one exists,
        /// otherwise a new one is created. When the group is already known, its stored dictionary
        /// is used, so equal Id values get the same replacements across messages.
        /// </summary>
        private List<DeIdentifiedMessageElement> DeIdentifyElements(XPathNavigator xPathNavigator, XmlNamespaceManager namespaceManager, List<DeIdentificationFieldIdentifier> elementsToProcess, DeIdentificationFieldGroupIdentifier groupIdentifier, GenericDeIdentificationContext context, DeIdentificationOptions options)
        {
            List<DeIdentifiedMessageElement> deIdentifiedElements = new List<DeIdentifiedMessageElement>();

            if (elementsToProcess.Count > 0)
            {
                // This gives each element the XPath string that is reported in the results.
                DeIdentificationFieldIdentifierElement.SetXPath(elementsToProcess, xPathNavigator, namespaceManager);

                DeIdentificationValueDictionary valuesDictionary = null;
                bool addDictionaryToContext = false;

                KeyValuePair<KeyValuePair<DeIdentificationFieldGroupIdentifierBase, FilePosition>, DeIdentificationValueDictionary>? similarGroupIdentifier = null;
                // Without Id fields the dictionary is never stored, because storing below also
                // requires at least one Id identifier.
                if (groupIdentifier.Identifiers.Count == 0)
                {
                    valuesDictionary = new DeIdentificationValueDictionary();
                    addDictionaryToContext = true;
                }
                else if (!context.ProcessedElements.ContainsKey(groupIdentifier))
                {
                    addDictionaryToContext = true;
                    // check if there is an "equals" entry in processed elements
                    if (groupIdentifier.IsComplexIdValueContainedInContext(context))
                    {
                        // An equal entry is searched for only when the group's combined Id value
                        // is already registered in the context.
                        similarGroupIdentifier = context.ProcessedElements.FindEqualsEntry(groupIdentifier);
                    }
                    if (similarGroupIdentifier != null)
                    {
                        valuesDictionary = similarGroupIdentifier.Value.Value; // the values are the same we need the dictionary
                    }
                    else
                    {
                        valuesDictionary = new DeIdentificationValueDictionary();
                    }
                }
                else
                {
                    // The flag stays false here, but GenerateNewValue can set it through its ref
                    // parameter when it has to generate a value that the dictionary did not hold.
                    valuesDictionary = context.ProcessedElements[groupIdentifier];
                }

                // Variable usage and the row positions of loaded values are reset at the start of
                // every message, before any value is generated.
                valuesDictionary.ResetVariableUsage();
                LoadedValues.ResetRowIndexForLoadedEntries();
                // Maps each original and each processed string of this message to its field and
                // new value. It is filled as elements are written and read by UnstructuredData
                // variables to rewrite free text.
                Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>> deIdentifiedValuesSoFar = new Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>>();

                foreach (DeIdentificationFieldIdentifier identifier in elementsToProcess)
                {
                    if (identifier.Elements != null && identifier.DeIdentificationField != null)
                    {
                        DeIdentificationFieldBase settingsEntry = identifier.DeIdentificationField;

                        for (int i = 0; i < identifier.Elements.Count; i++)
                        {
                            // The element and value lists are read defensively. When a list is
                            // shorter, its missing value becomes an empty string.
                            DeIdentificationFieldIdentifierElement currentElement = identifier.Elements.Count > i ? identifier.Elements[i] : null;
                            string originalValue = identifier.OriginalValues.Count > i ? identifier.OriginalValues[i] : string.Empty;
                            string processedValue = identifier.ProcessedValues.Count > i ? identifier.ProcessedValues[i] : string.Empty;
                            if (currentElement != null)
                            {
                                // If the generator has no variable, the node is set to an empty
                                // string.
                                string newValue = string.Empty;
                                if (settingsEntry.Generator.ContainsVariable)
                                {
                                    // try to find an identical element
                                    DeIdentificationFieldIdentifierElement identicalElement = settingsEntry.IsId ? null : identifier.FindElementWithSameProcessedValue(i, processedValue);
                                    if (identicalElement != null)
                                    {
                                        newValue = XPathUtil.GetNavigatorContent(identicalElement.Navigator, null);
                                        if (originalValue != null)
                                        {
                                            // The copied value is recorded under both forms of the
                                            // input, so free-text replacement can match either
                                            // one.
                                            deIdentifiedValuesSoFar[originalValue] = new KeyValuePair<DeIdentificationFieldBase, object>(settingsEntry, newValue);
                                        }
                                        if (processedValue != null)
                                        {
                                            deIdentifiedValuesSoFar[processedValue] = new KeyValuePair<DeIdentificationFieldBase, object>(settingsEntry, newValue);
                                        }
                                    }
                                    else
                                    {
                                        newValue = GenerateNewValue(settingsEntry, xPathNavigator, namespaceManager, originalValue, processedValue, context, deIdentifiedValuesSoFar, valuesDictionary, ref addDictionaryToContext);
                                    }
                                }

                                XPathUtil.SetNavigatorContent(currentElement.Navigator, newValue);

                                // Each written node is reported with its XPath, or an empty string
                                // when none was set.
                                deIdentifiedElements.Add(new DeIdentifiedMessageElement(currentElement.XPath ?? string.Empty, identifier.DeIdentificationField as DeIdentificationField));
                            }

                        }
                        // After each field, every text-file and Excel-file variable gets a reset
                        // point at its column. ColumnId is one-based, so a ColumnId of 1 becomes
                        // index 0.
                        if (settingsEntry.Generator != null)
                        {
                            foreach (Variable variable in settingsEntry.Generator.Variables)
                            {
                                if (variable.Type == VariableType.TextFile)
                                {
                                    TextFileVariable textFileVariable = variable as TextFileVariable;
                                    TextFileValues.SetResetPoint(textFileVariable.InstantiatedFilePath, textFileVariable.ColumnId - 1);
                                }
                                else if (variable.Type == VariableType.ExcelFile)
                                {
                                    ExcelFileVariable excelFileVariable = variable as ExcelFileVariable;
                                    ExcelFileValues.SetResetPoint(excelFileVariable.InstantiatedFilePath, excelFileVariable.WorksheetName, excelFileVariable.ColumnId - 1);
                                }
                            }
                        }


                    }
                }

                // The dictionary is stored only when something new was generated or the group was
                // not yet known, and only for groups that hold Id fields.
                if (addDictionaryToContext && groupIdentifier.Identifiers.Count > 0)
                {
                    if (similarGroupIdentifier != null)
                    {
                        // For a reused equal group, its entry takes the updated dictionary and
                        // this group is linked to it as a similar entry. A new group is added as
                        // its own entry instead.
                        context.ProcessedElements.UpdateEntry(similarGroupIdentifier.Value.Key, valuesDictionary);
                        context.ProcessedElements.AddSimilarEntry(similarGroupIdentifier.Value.Key.Value, groupIdentifier);
                    }
                    else
                    {
                        context.ProcessedElements.Add(groupIdentifier, valuesDictionary);
                    }
                    // Registers the combined Id value so that later messages can find this entry
                    // through the check on complex Id values.
                    groupIdentifier.AddComplexIdValueToContext(context);
                }
            }

            return deIdentifiedElements;
        }


        /// <summary>
        /// Builds one argument per generator variable. The arguments are then put into the
        /// generator's format string, or simply concatenated when there is no format. A value
        /// stored in the dictionary for the same variable, Id flag and processed value is reused.
        /// Otherwise a new value is produced by variable type and, for most types, stored. If any
        /// variable supplied a value, the result is recorded under the original and processed
        /// strings in the shared map.
        /// </summary>
        private string GenerateNewValue(DeIdentificationFieldBase settingsEntry, XPathNavigator xPathNavigator, XmlNamespaceManager namespaceManager, string originalValue, string processedValue, GenericDeIdentificationContext context, Dictionary<string, KeyValuePair<DeIdentificationFieldBase, object>> deIdentifiedElements, DeIdentificationValueDictionary variableValues, ref bool addToProcessedElements)
        {
            if (settingsEntry != null)
            {
                var generatorEntryList = settingsEntry.Generator.Variables;
                var generatorEntryFormat = settingsEntry.Generator.Format;
                bool isId = settingsEntry.IsId;

                int argumentCount = 0;
                List<FormatArgument> formatArguments = new List<FormatArgument>();
                bool variableUsed = false;
                if (!String.IsNullOrEmpty(generatorEntryFormat))
                {
                    // The array length is one more than the count returned for the format string.
                    formatArguments = StringUtil.GetFormatArguments(generatorEntryFormat, out argumentCount);
                    argumentCount++;
                }
                else
                {
                    // Without a format, there is one slot per variable and the slots are
                    // concatenated in order.
                    argumentCount = generatorEntryList.Count;
                    formatArguments = new List<FormatArgument>(argumentCount);
                }

                object[] argumentList = new object[argumentCount];
                for (int argIndex = 0; argIndex < argumentCount; argIndex++)
                {
                    // A slot with no matching variable stays null, which string.Format and
                    // string.Concat both render as empty.
                    FormatArgument formatArgument = formatArguments.Count > argIndex ? formatArguments[argIndex] : new FormatArgument(argIndex, 0, string.Empty);
                    Variable variable = generatorEntryList.Count > argIndex ? generatorEntryList[argIndex] : null;
                    if (variable != null)
                    {
                        if (string.IsNullOrEmpty(variable.Id))
                        {
                            // The id is set on the variable object itself, so values stored under
                            // it can be found again when the field is processed later.
                            variable.Id = Guid.NewGuid().ToString();
                        }

                        if (variableValues.ContainsValue(variable.Id, isId, processedValue))
                        {
                            var storedValue = variableValues.RetrieveValue(variable.Id, isId, processedValue);
                            // When the placeholder carries a format specifier, a stored string is
                            // turned into a long so that numeric formats apply. For example, a
                            // stored "42" with "{0:D6}" gives "000042".
                            if (storedValue is string && formatArgument.ContainsFormat)
                            {
                                storedValue = FormatUtil.TryParseLong(storedValue as string, true);
                            }
                            argumentList[argIndex] = storedValue;
                            variableUsed = true;
                        }
                        else
                        {
                            // Signals the caller that its dictionary has changed and needs storing
                            // in the context.
                            addToProcessedElements = true;

                            // random/increment variable can use a new value for each occurrences if each occurrence is a new value and not an already known value (as in processed elements)
                            context.VariableContext.ResetSequences();

                            if (variable.Type == VariableType.KeepOriginal)
                            {
                                // Original values are not stored in the dictionary and do not mark
                                // the variable as used.
                                argumentList[argIndex] = processedValue;
                            }
                            else if (variable.Type == VariableType.UnstructuredData)
                            {
                                UnstructuredDataVariable unstructuredDataVariable = variable as UnstructuredDataVariable;
                                string unstructuredData = processedValue;

                                // The filter pattern type defaults to regular expressions. Only
                                // enabled filter entries are passed on, together with their
                                // case-sensitivity setting.
                                FindPatternType variableTypeEnum = unstructuredDataVariable.VariableFilterPattern != null ? EnumUtil.TryParse(unstructuredDataVariable.VariableFilterPattern.Type.ToString(), FindPatternType.RegularExpressions) : FindPatternType.RegularExpressions;
                                var filterPatternArguments = unstructuredDataVariable.VariableFilterPattern != null && unstructuredDataVariable.VariableFilterPattern.ContainsEntry ?
                                    unstructuredDataVariable.VariableFilterPattern.Entries.Where(p => p.Enabled).Select(p => new FindPatternArgument(p.Pattern, p.CaseSensitive)).ToList() :
                                    new List<FindPatternArgument>();

                                if (unstructuredDataVariable.DecodeFromBase64Format)
                                {
                                    // The text is decoded before matching and encoded again
                                    // afterwards, so replacements are made on the plain text.
                                    unstructuredData = Base64Util.DecodeFromBase64(unstructuredData);
                                }

                                foreach (KeyValuePair<string, KeyValuePair<DeIdentificationFieldBase, object>> entry in deIdentifiedElements)
                                {
                                    bool replaced;
                                    // Each earlier original or processed string is replaced
                                    // case-insensitively by its new value. A null new value is
                                    // replaced with an empty string.
                                    unstructuredData = StringUtil.Replace(
                                            unstructuredData,
                                            entry.Key,
                                            entry.Value.Value != null ? entry.Value.Value.ToString() : string.Empty,
                                            StringComparison.InvariantCultureIgnoreCase,
                                            true,
                                            variableTypeEnum,
                                            filterPatternArguments,
                                            out replaced);
                                    if (!replaced)
                                    {
                                        // When the plain string was not found and the earlier
                                        // field can produce dates, both the old and the new value
                                        // are parsed as dates. They are then rendered in each
                                        // candidate format until one rendering of the old date is
                                        // found and replaced.
                                        if (entry.Value.Key.Generator.IsGeneratorWithPossibleDateOutput)
                                        {
                                            HashSet<string> originalDateFormatsToTry = DateUtil.GetUnstructuredDataDateFormats(entry.Value.Key.Generator.Variables.FirstOrDefault(p => p.Type == VariableType.DateTime) as DateTimeVariable, unstructuredDataVariable);
                                            DateTime originalDateTimeUsedForGeneration = FormatUtil.TryParseDateTime(entry.Key, originalDateFormatsToTry, DateTime.MinValue);
                                            DateTime newDateTimeUsedForGeneration = FormatUtil.TryParseDateTime(entry.Value.Value, originalDateFormatsToTry, DateTime.MinValue);
                                            // DateTime.MinValue marks a failed parse, so nothing
                                            // is tried unless both values parse.
                                            if (originalDateTimeUsedForGeneration != DateTime.MinValue && newDateTimeUsedForGeneration != DateTime.MinValue)
                                            {
                                                foreach (string dateFormat in originalDateFormatsToTry)
                                                {
                                                    string originalDateTimeUsedForGenerationString = originalDateTimeUsedForGeneration.ToString(dateFormat, CultureInfo.InvariantCulture);
                                                    string newDateTimeUsedForGenerationString = newDateTimeUsedForGeneration.ToString(dateFormat, CultureInfo.InvariantCulture);
                                                    unstructuredData = StringUtil.Replace(
                                                            unstructuredData,
                                                            originalDateTimeUsedForGenerationString,
                                                            newDateTimeUsedForGenerationString,
                                                            StringComparison.InvariantCultureIgnoreCase,
                                                            true,
                                                            variableTypeEnum,
                                                            filterPatternArguments,
                                                            out replaced);
                                                    if (replaced)
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (unstructuredDataVariable.DecodeFromBase64Format)
                                {
                                    unstructuredData = Base64Util.EncodeToBase64(unstructuredData);
                                }

                                // Free-text results are not stored in the dictionary and do not
                                // mark the variable as used.
                                argumentList[argIndex] = unstructuredData;
                            }
                            else if (variable.Type == VariableType.XmlField)
                            {
                                // The copy reads from the working navigator, so it sees any value
                                // already written to that node.
                                argumentList[argIndex] = GetValueFromCopyField(xPathNavigator, namespaceManager, variable as XmlFieldVariable);
                                variableUsed = true;
                            }
                            else
                            {
                                object generatedValue = null;
                                try
                                {
                                    // required for specific variables
                                    if (variable.Type == VariableType.EncryptValue)
                                    {
                                        (variable as EncryptValueVariable).Reference = processedValue;
                                    }
                                    else if (variable.Type == VariableType.DecryptValue)
                                    {
                                        (variable as DecryptValueVariable).Reference = processedValue;
                                    }
                                    else if (variable.Type == VariableType.DateTime)
                                    {
                                        // A date variable is given the current value as its
                                        // reference only when it is based on the actual value or
                                        // has no output format.
                                        if ((variable as DateTimeVariable).DateReferenceBase == DateGeneratorReferenceBase.ActualValue || string.IsNullOrEmpty((variable as DateTimeVariable).DateOutputFormat))
                                        {
                                            (variable as DateTimeVariable).Reference = processedValue;
                                        }
                                    }

                                    variable.Instantiate(settingsEntry.Generator, null, context.VariableContext);
                                    generatedValue = variable.InstantiatedObject;

                                    if (generatedValue is MappingTable)
                                    {
                                        MappingTable mappingTable = generatedValue as MappingTable;
                                        // A mapping table replaces the processed value with its
                                        // mapped entry. An empty or unmapped value becomes an
                                        // empty string.
                                        if (!string.IsNullOrEmpty(processedValue) && mappingTable.ContainsKey(processedValue))
                                        {
                                            generatedValue = mappingTable[processedValue];
                                        }
                                        else
                                        {
                                            generatedValue = string.Empty;
                                        }
                                    }

                                    if (variable.Type == VariableType.Numeric)
                                    {
                                        // With a scale of zero, a generated double is cast to long
                                        // so that no decimals are printed. The cast cuts toward
                                        // zero, so 12.7 becomes 12.
                                        if ((variable as NumericVariable).DecimalScale == 0 && generatedValue is double)
                                        {
                                            generatedValue = (long)(double)generatedValue;
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A failing variable is logged and leaves its slot null. That
                                    // null is still stored below.
                                    ErrorUtil.LogError(ex);
                                }

                                argumentList[argIndex] = generatedValue;
                                variableUsed = true;
                                variableValues.AddValue(variable.Id, argumentList[argIndex], isId, processedValue);
                            }
                        }
                    }
                }
                // A single null argument without a format gives null, which is then written to the
                // node. With several arguments, nulls are concatenated as empty, so "A" and null
                // give "A".
                string value = !string.IsNullOrEmpty(generatorEntryFormat) ? string.Format(generatorEntryFormat, argumentList) : argumentList.Length == 1 && argumentList[0] == null ? null : string.Concat(argumentList);
                // When every slot was KeepOriginal or free text, nothing is recorded here for
                // later free-text replacement.
                if (variableUsed)
                {
                    if (originalValue != null)
                    {
                        deIdentifiedElements[originalValue] = new KeyValuePair<DeIdentificationFieldBase, object>(settingsEntry, value);
                    }
                    if (processedValue != null)
                    {
                        deIdentifiedElements[processedValue] = new KeyValuePair<DeIdentificationFieldBase, object>(settingsEntry, value);
                    }
                }
                return value;
            }

            // A null settings entry gives an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Returns the content of the first node that matches the variable's XPath, or an empty
        /// string when nothing matches. The navigator is cloned, so the caller's position is
        /// unchanged.
        /// </summary>
        private string GetValueFromCopyField(XPathNavigator xPathNavigator, XmlNamespaceManager namespaceManager, XmlFieldVariable variable)
        {
            if (xPathNavigator != null && namespaceManager != null)
            {
                try
                {
                    XPathNavigator copy = xPathNavigator.Clone();
                    copy.MoveToRoot();
                    XPathNodeIterator iterator = copy.Select(XPathUtil.NormalizeXPath(variable.XPath), namespaceManager);
                    if (iterator != null && iterator.MoveNext())
                    {
                        return XPathUtil.GetNavigatorContent(iterator.Current, null);
                    }
                    return string.Empty;
                }
                catch
                {
                    // nothing to do
                }
            }

            // Reached when the navigator or namespace manager is null or the selection throws. The
            // XPath is returned in brackets, so "/a/b" gives "[/a/b]".
            return string.Format("[{0}]", variable.XPath);
        }

    }
}
