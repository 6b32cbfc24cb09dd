/*
 * Holds the settings and outcome of one task run: the waits, the encoding, the log file options,
 * the start and end times, the verdict, the raw result text, the error text, and the list of
 * validations to apply. The static GetVerdict reads ValidationType and hands the task to one
 * verdict method per kind. Each verdict method inspects Result, or a subclass's structured result,
 * marks the validations, fills Error and returns an ExecutionStatus that the caller stores in
 * Verdict. Result must be filled before GetVerdict runs, and several verdict methods overwrite
 * Error. Subclasses supply Type, Copy, ReadXml and WriteXml, and reuse CopyProperties,
 * WriteXmlAttributes and WriteXmlElements for the shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Text.RegularExpressions;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Json;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Json.Services;
using Almevan.Shared.Service.JavascriptEngine;
using Almevan.Shared.Util;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject.Entity.JavascriptEngine;
using Almevan.Test.BusinessObject.Resources;

using Message = Almevan.Shared.HL7.Message.Message;
using IMessage = Almevan.Shared.HL7.Message.IMessage;

namespace Almevan.Test.BusinessObject
{
    /// <summary>
    /// Subclasses must implement Type, Copy, ReadXml and WriteXml; the base class only offers the
    /// shared copy and write helpers that those implementations call.
    /// </summary>
    public abstract class BaseTaskExecution : IXmlSerializable
    {
        #region Constants

        // XML Attributes
        public const string XML_ATTRIBUTE_TYPE = "Type";
        /// <summary>
        /// These strings are the attribute names that WriteXmlAttributes writes, so changing a
        /// value changes the XML produced, and documents written with the old name no longer carry
        /// the attribute under the new one.
        /// </summary>
        public const string XML_ATTRIBUTE_PARENT_ID = "ParentId";
        public const string XML_ATTRIBUTE_WAIT_BEFORE_START = "WaitBeforeStart";
        public const string XML_ATTRIBUTE_WAIT_AFTER_END = "WaitAfterEnd";
        public const string XML_ATTRIBUTE_ENCODING = "Encoding";
        public const string XML_ATTRIBUTE_LOGS_FILE_PATH = "LogsFilePath";
        public const string XML_ATTRIBUTE_LOGS_FILE_APPEND = "LogsFileAppend";
        public const string XML_ATTRIBUTE_LOGS_FILE_ENCODING = "LogsFileEncoding";
        public const string XML_ATTRIBUTE_START_TIME = "StartTime";
        public const string XML_ATTRIBUTE_END_TIME = "EndTime";
        public const string XML_ATTRIBUTE_VERDICT = "Verdict";
        public const string XML_ATTRIBUTE_VALIDATION_TYPE = "ValidationType";
        public const string XML_ATTRIBUTE_SPECIFICATION_ID = "SpecificationId";
        /// <summary>
        /// Written from ExpectedMessageCount, which only the HL7 verdict reads.
        /// </summary>
        public const string XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT = "ExpectedMessageCount";

        // XML Elements
        public const string XML_ELEMENT_RESULT = "Result";
        /// <summary>
        /// WriteXmlElements always writes the Result element, writes the Error element only when
        /// Error is non-empty, and writes Validation entries only when the list holds any.
        /// </summary>
        public const string XML_ELEMENT_ERROR = "Error";
        public const string XML_ELEMENT_VALIDATION = "Validation";

        #endregion Constants

        #region Members

        /// <summary>
        /// Backing list for Validations, created lazily by its getter; ContainsValidation reads
        /// this field directly so that checking for validations does not allocate a list.
        /// </summary>
        private List<Validation> _validations;

        #endregion Members

        #region Properties

        /// <summary>
        /// Written as the Type attribute, and also used to build the resource key
        /// "lblTestElementType_BaseTaskExecution_EmptyResult_" plus the Type name for empty-result
        /// errors, so each Type value that reaches those paths needs a matching resource.
        /// </summary>
        public abstract TestElementType Type { get; }

        public String ParentId { get; set; }

        public int WaitBeforeStart { get; set; }

        public int WaitAfterEnd { get; set; }

        public String Encoding { get; set; }

        public String LogsFilePath { get; set; }

        public bool LogsFileAppend { get; set; }

        public String LogsFileEncoding { get; set; }


        /// <summary>
        /// StartTime and EndTime are written with DateUtil.StandardFormat, so any reader of the XML
        /// has to parse that same format.
        /// </summary>
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        /// <summary>
        /// GetVerdict does not assign this property; it returns the status, and the caller decides
        /// whether to store it here.
        /// </summary>
        public ExecutionStatus Verdict { get; set; }

        /// <summary>
        /// The raw output that every verdict method reads; the HL7, XML, JSON and Javascript paths
        /// parse or evaluate it, and GetCheckListVerdict appends passing checklist text to it.
        /// </summary>
        public String Result { get; set; }

        /// <summary>
        /// Replaced outright by the HL7, XML and DataSet verdicts (it is set to an empty string
        /// when they succeed), set only on failure by the Basic, JSON, HTTP and Javascript
        /// verdicts, and appended to by the checklist verdict.
        /// </summary>
        public String Error { get; set; }

        /// <summary>
        /// Chooses which verdict method GetVerdict runs; a value with no case in that switch yields
        /// Skipped.
        /// </summary>
        public ValidationType ValidationType { get; set; }

        public String SpecificationId { get; set; }

        /// <summary>
        /// In the HL7 verdict, a value of -1 or less turns the count check off, while 0 and above
        /// require exactly that many parsed messages. For example, 2 expected against 3 parsed adds
        /// a mismatch error. A value above zero also turns an empty Result into an error.
        /// </summary>
        public int ExpectedMessageCount { get; set; }

        /// <summary>
        /// Reading this property creates the backing list on first use, so code that only wants to
        /// test for entries should use ContainsValidation instead.
        /// </summary>
        public List<Validation> Validations
        {
            get
            {
                if (_validations == null)
                {
                    _validations = new List<Validation>();
                }
                return _validations;
            }
        }

        /// <summary>
        /// True only when the list exists and holds at least one entry, whether or not that entry
        /// is enabled; disabled entries therefore still count in the XML and DataSet empty-result
        /// checks.
        /// </summary>
        public bool ContainsValidation
        {
            get
            {
                return _validations != null && _validations.Count > 0;
            }
        }

        #endregion Properties

        #region Static Methods

        /// <summary>
        /// A null task skips the switch and returns Succeeded; this is also why the catch below can
        /// write to executionTask without a null check, since the try body touches nothing else
        /// that could throw for a null task.
        /// </summary>
        public static ExecutionStatus GetVerdict(BaseTaskExecution executionTask, SpecificationDefinition specificationDefinition,
            SpecificationDefinitionXml specificationDefinitionXml)
        {
            ExecutionStatus verdict = ExecutionStatus.Succeeded;
            try
            {
                if (executionTask != null)
                {
                    switch (executionTask.ValidationType)
                    {
                        case ValidationType.HL7:
                            {
                                verdict = GetHL7Verdict(executionTask, specificationDefinition);
                            }
                            break;
                        case ValidationType.XML:
                            {
                                verdict = GetXMLVerdict(executionTask, specificationDefinitionXml);
                            }
                            break;
                        case ValidationType.DataSet:
                            {
                                verdict = GetDataSetVerdict(executionTask);
                            }
                            break;
                        case ValidationType.CheckList:
                            {
                                verdict = GetCheckListVerdict(executionTask);
                            }
                            break;
                        case ValidationType.Json:
                            {
                                verdict = GetJsonVerdict(executionTask);
                            }
                            break;
                        case ValidationType.Javascript:
                            {
                                verdict = GetJavascriptVerdict(executionTask);
                            }
                            break;
                        case ValidationType.HttpRequestResult:
                            {
                                verdict = GetHttpRequestResultVerdict(executionTask);
                            }
                            break;
                        case ValidationType.Default:
                            {
                                verdict = GetBasicVerdict(executionTask);
                            }
                            break;
                        // ValidationType values without a case here mark the task Skipped, not
                        // failed.
                        default:
                            {
                                verdict = ExecutionStatus.Skipped;
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception a verdict method lets escape lands here, for example an
                // ArgumentException from Regex.IsMatch on an invalid pattern in GetBasicVerdict;
                // the error text is replaced by a generic resource message, and the exception
                // details go only to the log.
                verdict = ExecutionStatus.ExecutionFailed;
                executionTask.Error = ResourceUtil.GetResource(Resource.ResourceManager,
                    nameof(Resource.lblBaseTaskExecution_GetVerdictFailed));

                ErrorUtil.LogError(exception);
            }
            return verdict;
        }

        /// <summary>
        /// Only enabled BasicValidation entries are checked. MustContain, MustNotContain,
        /// MatchingRegex and MustNotMatchRegex must each pass on their own. The ContainAtLeast
        /// entries form an OR group in which one match is enough. Each checked entry gets its
        /// Succeeded set, so the UI can show which one failed.
        /// </summary>
        private static ExecutionStatus GetBasicVerdict(BaseTaskExecution executionTask)
        {
            var verdict = ExecutionStatus.Succeeded;

            // Look for validation
            if (executionTask.ContainsValidation)
            {
                var hasMatchOperation = false;
                var matchOperationCount = 0;
                // Materialised once, because the same list is walked again below to build the
                // failure text.
                var basicValidations = executionTask.Validations.OfType<BasicValidation>().Where(entry => entry.Enabled).ToList();
                foreach (var basicValidation in basicValidations)
                {
                    switch (basicValidation.Operator)
                    {
                        // A ContainAtLeast entry that misses does not fail the verdict by itself;
                        // it only counts toward the group check after the loop.
                        case ValidationOperationType.ContainAtLeast:
                            {
                                matchOperationCount++;
                                // The substring test ignores case, and a null or empty Result
                                // never contains anything, so with an empty Result every
                                // ContainAtLeast and MustContain entry fails.
                                basicValidation.Succeeded = !string.IsNullOrEmpty(executionTask.Result) &&
                                    executionTask.Result.Contains(basicValidation.Value, StringComparison.OrdinalIgnoreCase);
                                hasMatchOperation |= basicValidation.Succeeded.Value;
                            }
                            break;

                        case ValidationOperationType.MustContain:
                            {
                                basicValidation.Succeeded = !string.IsNullOrEmpty(executionTask.Result) &&
                                    executionTask.Result.Contains(basicValidation.Value, StringComparison.OrdinalIgnoreCase);
                                if (!basicValidation.Succeeded.Value)
                                {
                                    verdict = ExecutionStatus.ValidationFailed;
                                }
                            }
                            break;

                        case ValidationOperationType.MustNotContain:
                            {
                                // The inverse of MustContain: an empty or null Result passes,
                                // because it contains nothing.
                                basicValidation.Succeeded = string.IsNullOrEmpty(executionTask.Result) ||
                                    !executionTask.Result.Contains(basicValidation.Value, StringComparison.OrdinalIgnoreCase);
                                if (!basicValidation.Succeeded.Value)
                                {
                                    verdict = ExecutionStatus.ValidationFailed;
                                }
                            }
                            break;

                        case ValidationOperationType.MatchingRegex:
                            {
                                // Regex.IsMatch searches anywhere in Result with default options,
                                // so the pattern is case-sensitive, unlike the Contains checks,
                                // and only matches the whole text if it is anchored; an empty
                                // Result fails.
                                basicValidation.Succeeded = !string.IsNullOrEmpty(executionTask.Result) &&
                                    Regex.IsMatch(executionTask.Result, basicValidation.Value);
                                if (!basicValidation.Succeeded.Value)
                                {
                                    verdict = ExecutionStatus.ValidationFailed;
                                }
                            }
                            break;

                        case ValidationOperationType.MustNotMatchRegex:
                            {
                                // An empty or null Result passes, because there is nothing to
                                // match; operators not handled in this switch leave their entry's
                                // Succeeded unchanged.
                                basicValidation.Succeeded = string.IsNullOrEmpty(executionTask.Result) ||
                                    !Regex.IsMatch(executionTask.Result, basicValidation.Value);
                                if (!basicValidation.Succeeded.Value)
                                {
                                    verdict = ExecutionStatus.ValidationFailed;
                                }
                            }
                            break;
                    }
                }

                // The OR group fails only when it has members and none matched. For example,
                // entries "abc" and "xyz" against Result "XYZ!" pass through the case-insensitive
                // match on "xyz", while Result "def" fails both and so fails the task.
                if (!hasMatchOperation && matchOperationCount > 0)
                {
                    verdict = ExecutionStatus.ValidationFailed;
                }

                // Every entry whose Succeeded is false is listed, so a ContainAtLeast entry that
                // missed also appears whenever the verdict failed for another reason, even if its
                // group passed.
                if (verdict == ExecutionStatus.ValidationFailed)
                {
                    var displayedValidations = new List<string>();
                    var basicValidationFailedFormat = ResourceUtil.GetResource(Resource.ResourceManager,
                    nameof(Resource.lblBaseTaskExecution_ValidationFailedFormat));
                    foreach (var basicValidation in basicValidations.Where(entry => entry.Succeeded.HasValue && !entry.Succeeded.Value))
                    {
                        displayedValidations.Add(string.Format(basicValidationFailedFormat,
                            ValidationOperationTypeUtil.GetDisplayName(basicValidation.Operator), basicValidation.Value));
                    }
                    // The listed failures are joined with ", " into the format resource; Error is
                    // only written on failure, so on success any earlier Error value remains.
                    executionTask.Error = string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                        nameof(Resource.lblBaseTaskExecution_BasicValidationFailed)), string.Join(", ", displayedValidations.ToArray()));
                }
            }
            return verdict;
        }

        /// <summary>
        /// Parses Result into HL7 messages and gathers every problem into one error text: parse or
        /// emptiness problems, a message count mismatch, field validation failures, differences
        /// from an expected message, and conformance failures against the specification. The
        /// verdict is ValidationFailed exactly when that text is non-empty, and Error is always
        /// replaced by the text, which is empty on success.
        /// </summary>
        private static ExecutionStatus GetHL7Verdict(BaseTaskExecution executionTask, SpecificationDefinition specificationDefinition)
        {
            var verdict = ExecutionStatus.Succeeded;
            StringBuilder errors = new StringBuilder();
            List<Message> messages = null;
            try
            {
                // A parse exception is logged and swallowed, so an unparsable Result follows the
                // same path as one that yields no messages.
                messages = Message.CreateMessagesFromString(executionTask.Result);
            }
            catch (Exception exception)
            {
                ErrorUtil.LogError(exception);
            }

            // A non-empty Result that yields no messages is reported as unreadable. An empty
            // Result is an error only if a message count above zero is expected or any enabled
            // validation of any kind exists; otherwise the task succeeds with an empty Error.
            if (messages == null || messages.Count == 0)
            {
                if (!string.IsNullOrEmpty(executionTask.Result))
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        nameof(Resource.lblBaseTaskExecution_CannotReadHL7Message)));
                }
                else if (executionTask.ExpectedMessageCount > 0 || (executionTask.ContainsValidation && executionTask.Validations.Any(entry => entry.Enabled)))
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        $"lblTestElementType_BaseTaskExecution_EmptyResult_{executionTask.Type.ToString()}"));
                }
            }
            else
            {
                // With, for example, 1 expected and 2 parsed, the resource is formatted with (1,
                // "", 2, "s"), so the plural suffix follows each count.
                if (executionTask.ExpectedMessageCount > -1 && messages.Count != executionTask.ExpectedMessageCount)
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        nameof(Resource.lblBaseTaskExecution_ExpectedMessageCountMismatch), executionTask.ExpectedMessageCount,
                        executionTask.ExpectedMessageCount != 1 ? "s" : string.Empty, messages.Count, messages.Count != 1 ? "s" : string.Empty));
                }

                if (executionTask.ContainsValidation)
                {
                    // The enabled HL7 field validations are turned into data filters once, and
                    // every parsed message is checked against the same filter list.
                    var hl7Validations = executionTask.Validations.OfType<HL7Validation>().Where(entry => entry.Enabled).ToList();
                    if (hl7Validations.Count > 0)
                    {
                        var errorsAdded = false;
                        // A 1-based position in the parsed list, advanced for every message
                        // whether or not it failed, so the IDs in Error match message order in
                        // Result.
                        var messageID = 1;
                        var segmentFieldValidationService = new SegmentFieldValidationService(new HL7FieldMarkerService());
                        segmentFieldValidationService.WithSpecificationDefinition(specificationDefinition);
                        var dataFilters = hl7Validations.Select(entry => entry.ToDataFilter()).ToList();
                        foreach (var message in messages)
                        {
                            try
                            {
                                var validationResult = segmentFieldValidationService.ValidateMessage(message, dataFilters);
                                if (!validationResult.ValidationSucceeded)
                                {
                                    // The section header is written once, before the first failing
                                    // message, with a blank line in front if earlier errors
                                    // already exist.
                                    if (!errorsAdded)
                                    {
                                        if (errors.Length > 0)
                                        {
                                            errors.AppendLine();
                                        }
                                        errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                                            nameof(Resource.lblBaseTaskExecution_HL7ValidationFailed)));
                                        errorsAdded = true;
                                    }
                                    errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                        nameof(Resource.lblBaseTaskExecution_ValidationMessageID)), messageID));
                                    errors.AppendLine(validationResult.GetDisplayValue(true));
                                }
                            }
                            catch (SegmentFieldValidationException exception)
                            {
                                errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                    nameof(Resource.lblBaseTaskExecution_ValidationMessageID)), messageID));
                                errors.AppendLine(exception.Message);
                            }
                            messageID++;
                        }
                    }

                    // Only the first enabled comparison whose ExpectedMessage is non-empty takes
                    // part; any further comparison entries are ignored.
                    var messageComparisonValidation = executionTask.Validations.OfType<MessageComparisonValidation>().FirstOrDefault(
                        entry => entry.Enabled && !string.IsNullOrEmpty(entry.ExpectedMessage));
                    if (messageComparisonValidation != null)
                    {
                        var options = new MessageComparisonConfiguration();
                        options.CaseSensitiveComparison = true;
                        options.MessageComparisonFilter = messageComparisonValidation.HL7MessageComparisonFilter;
                        // The expected text is parsed here outside any local try, so a parse
                        // exception escapes to GetVerdict; the returned keys are message
                        // identifiers or 1-based positions, depending on the comparison
                        // identification.
                        var differenceLogDictionary = FindMessagePairsAndCompare(Message.CreateMessagesFromString(messageComparisonValidation.ExpectedMessage),
                            messages, messageComparisonValidation.HL7MessageComparisonIdentification, messageComparisonValidation.HL7MessageComparisonFilter);
                        // Only the no-difference case writes Succeeded on the comparison
                        // validation.
                        if (CollectionUtil.IsNullOrEmpty(differenceLogDictionary))
                        {
                            messageComparisonValidation.Succeeded = true;
                        }
                        else
                        {
                            if (errors.Length > 0)
                            {
                                errors.AppendLine();
                            }
                            errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                                    nameof(Resource.lblBaseTaskExecution_MessageComparisonValidationFailed)));
                            // For each key, an ID line is written, followed by one indented line
                            // per difference.
                            foreach (var differenceLog in differenceLogDictionary)
                            {
                                errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                    nameof(Resource.lblBaseTaskExecution_ValidationMessageID)), differenceLog.Key));
                                foreach (var differenceEntry in differenceLog.Value)
                                {
                                    errors.AppendLine($"  - {differenceEntry.GetDifferenceLog()}");
                                }
                            }
                        }
                    }

                    var messageConformanceValidation = executionTask.Validations.OfType<MessageConformanceValidation>()
                        .FirstOrDefault(entry => entry.Enabled);
                    // Conformance checking needs a specification definition; when none is passed,
                    // an enabled conformance validation is skipped without adding any error.
                    if (messageConformanceValidation != null && specificationDefinition != null)
                    {
                        var errorsAdded = false;
                        var messageID = 1;
                        // Validator options come from the application settings, falling back to
                        // HL7MessageValidatorOptions.None.
                        var validatorOptions = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<HL7MessageValidatorOptions>(
                             AppSettingType.HL7_VALIDATOR_OPTIONS, HL7MessageValidatorOptions.None, false);
                        foreach (var message in messages)
                        {
                            var validationErrors = new List<HL7MessageValidationErrorEventArgs>();
                            // The validator adds its findings to validationErrors; each finding is
                            // reported below as a position followed by its error text.
                            HL7MessageValidator.ValidateMessage(message, specificationDefinition, null, validatorOptions, validationErrors);
                            if (validationErrors.Count > 0)
                            {
                                if (!errorsAdded)
                                {
                                    if (errors.Length > 0)
                                    {
                                        errors.AppendLine();
                                    }
                                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                                        nameof(Resource.lblBaseTaskExecution_MessageConformanceValidationFailed)));
                                    errorsAdded = true;
                                }
                                errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                    nameof(Resource.lblBaseTaskExecution_ValidationMessageID)), messageID));
                                foreach (var validationError in validationErrors)
                                {
                                    errors.AppendLine($" - {validationError.Position}: {validationError.Error}");
                                }
                            }
                            messageID++;
                        }
                    }
                }
            }

            // Every check above only adds text, so the presence of any text is the single failure
            // condition.
            if (errors.Length > 0)
            {
                verdict = ExecutionStatus.ValidationFailed;
            }

            executionTask.Error = errors.ToString();

            return verdict;
        }

        /// <summary>
        /// Pairs expected messages with actual ones and collects the differences for each pair,
        /// keyed by a display ID. When either list is null or empty it returns an empty dictionary,
        /// which the caller treats as a match. When the identification names a field, messages are
        /// paired by that field's value; otherwise they are paired by position.
        /// </summary>
        private static Dictionary<string, List<HL7MessageDifference>> FindMessagePairsAndCompare(List<Message> expectedMessages, List<Message> testMessages,
            HL7MessageComparisonIdentification hl7MessageComparisonIdentification, HL7MessageComparisonFilter hl7MessageComparisonFilter)
        {
            Dictionary<string, List<HL7MessageDifference>> results = new Dictionary<string, List<HL7MessageDifference>>();
            try
            {
                if (CollectionUtil.IsNullOrEmpty(expectedMessages) || CollectionUtil.IsNullOrEmpty(testMessages))
                {
                    return results;
                }

                var expectedIMessages = expectedMessages.OfType<IMessage>().ToList();
                var testIMessages = testMessages.OfType<IMessage>().ToList();
                var messageComparisonConfiguration = new MessageComparisonConfiguration()
                {
                    MessageComparisonIdentification = hl7MessageComparisonIdentification,
                    MessageComparisonFilter = hl7MessageComparisonFilter,
                };
                if (hl7MessageComparisonIdentification != null && hl7MessageComparisonIdentification.ContainsField)
                {
                    // This mutates the identification object owned by the caller's validation, so
                    // the numeric setting stays on that object after the call.
                    hl7MessageComparisonIdentification.ConsiderIdAsNumeric = true;
                    Action<Almevan.Shared.HL7.Comparison.MessageComparisonResult> resultAction = (x) =>
                    {
                        if (x.Differences != null && x.Differences.Any())
                        {
                            // Keys are the message identifiers, so two differing results that
                            // report the same identifier make Dictionary.Add throw, which the
                            // catch below logs and rethrows.
                            results.Add(x.MessageIdentifier.GetMessageID(), x.Differences);
                        }
                    };
                    HL7MessageComparator.CompareMessagesListsByFields(expectedIMessages, testIMessages, messageComparisonConfiguration, resultAction, null);
                }
                else
                {
                    Action<Almevan.Shared.HL7.Comparison.MessageComparisonResult> resultAction = (x) =>
                    {
                        if (x.Differences != null && x.Differences.Any())
                        {
                            // Adds 1 to ProgessionIndex, so an index of 0 becomes key "1", which
                            // matches the 1-based message IDs used in the HL7 verdict output.
                            results.Add((x.ProgessionIndex + 1).ToString(), x.Differences);
                        }
                    };
                    HL7MessageComparator.CompareMessagesListsByPosition(expectedIMessages, testIMessages, messageComparisonConfiguration, resultAction, null);
                }
            }
            catch (Exception exception)
            {
                // The exception is logged here and then rethrown, so it still reaches GetVerdict,
                // which marks the task ExecutionFailed.
                ErrorUtil.LogError(exception);
                throw;
            }
            return results;
        }

        /// <summary>
        /// Reads Result as a single XML message, applies the enabled XML filters, and optionally
        /// checks conformance against the XML specification. As in the HL7 verdict, Error is always
        /// replaced by the collected text, and any text means ValidationFailed. No message count
        /// check is made here.
        /// </summary>
        private static ExecutionStatus GetXMLVerdict(BaseTaskExecution executionTask, SpecificationDefinitionXml specificationDefinitionXml)
        {
            var verdict = ExecutionStatus.Succeeded;
            StringBuilder errors = new StringBuilder();
            Almevan.Shared.Xml.Message xmlMessage = null;
            try
            {
                xmlMessage = Almevan.Shared.Xml.XmlMessageReader.ReadMessageFromString(executionTask.Result, true);
            }
            catch (Exception exception)
            {
                // A read exception is logged and swallowed, so a bad document is handled below
                // like a null message.
                ErrorUtil.LogError(exception);
            }

            if (xmlMessage == null)
            {
                // An empty Result becomes an error when any validation exists, enabled or not,
                // because ContainsValidation counts disabled entries too.
                if (!string.IsNullOrEmpty(executionTask.Result))
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        nameof(Resource.lblBaseTaskExecution_CannotReadXMLMessage)));
                }
                else if (executionTask.ContainsValidation)
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        $"lblTestElementType_BaseTaskExecution_EmptyResult_{executionTask.Type.ToString()}"));
                }
            }
            else
            {
                // The single message is wrapped in a list so that the loops below follow the same
                // shape as the HL7 ones; messageID therefore only ever reads 1.
                var messages = new List<Almevan.Shared.Xml.Message>() { xmlMessage };
                var xmlValidations = executionTask.Validations.OfType<XMLValidation>().Where(entry => entry.Enabled).ToList();
                if (xmlValidations.Count > 0)
                {
                    var errorsAdded = false;
                    var messageID = 1;
                    foreach (var message in messages)
                    {
                        var dataFilters = xmlValidations.Select(entry => entry.ToDataFilter()).ToList();
                        List<Almevan.Shared.Xml.DataFilterResult> filterValidationResults = null;
                        // On failure the out list holds one result per filter, and only the failed
                        // ones are written, each as an indented line.
                        if (!XmlMessageFilter.ValidateMessage(message, dataFilters, out filterValidationResults))
                        {
                            if (!errorsAdded)
                            {
                                if (errors.Length > 0)
                                {
                                    errors.AppendLine();
                                }
                                errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                                    nameof(Resource.lblBaseTaskExecution_XMLValidationFailed)));
                                errorsAdded = true;
                            }
                            errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                nameof(Resource.lblBaseTaskExecution_ValidationMessageID)), messageID));
                            foreach (var filterResult in filterValidationResults)
                            {
                                if (!filterResult.Succeeded)
                                {
                                    errors.AppendLine($"  - {filterResult.GetDataFilterResultDisplayValue()}");
                                }
                            }
                        }
                        messageID++;
                    }
                }

                var messageConformanceValidation = executionTask.Validations.OfType<MessageConformanceValidation>().FirstOrDefault(entry => entry.Enabled);
                if (messageConformanceValidation != null && specificationDefinitionXml != null)
                {
                    var errorsAdded = false;
                    var messageID = 1;
                    var specificationDefinitionValidator = new SpecificationDefinitionValidator();
                    foreach (var message in messages)
                    {
                        // The message is written to a temporary file with a GUID-based name,
                        // because the conformance validator takes a file path rather than a
                        // message object.
                        var tempPath = FileUtil.GetTempFilePath(RandomUtil.GetGUID());
                        Almevan.Shared.Xml.XmlMessageWriter.WriteMessage(tempPath, message.GetMessageObject(), false, true);
                        var validationErrors = new List<XmlMessageValidationError>();
                        // An error is reported only when the validator returns false and also
                        // supplies at least one error.
                        if (!specificationDefinitionValidator.Validate(tempPath, specificationDefinitionXml, ref validationErrors) && validationErrors.Count > 0)
                        {
                            if (!errorsAdded)
                            {
                                if (errors.Length > 0)
                                {
                                    errors.AppendLine();
                                }
                                errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                                    nameof(Resource.lblBaseTaskExecution_MessageConformanceValidationFailed)));
                                errorsAdded = true;
                            }
                            errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                nameof(Resource.lblBaseTaskExecution_ValidationMessageID)), messageID));
                            foreach (var validationError in validationErrors)
                            {
                                errors.AppendLine($"  - {validationError.Message}");
                            }
                            messageID++;
                        }
                    }
                }
            }

            if (errors.Length > 0)
            {
                verdict = ExecutionStatus.ValidationFailed;
            }

            executionTask.Error = errors.ToString();

            return verdict;
        }

        /// <summary>
        /// Only SQLQueryTaskExecution provides a structured dataset, through QueryResult. Any other
        /// task type reaches the dataSet == null branch, where a non-empty Result is reported as an
        /// unreadable dataset.
        /// </summary>
        private static ExecutionStatus GetDataSetVerdict(BaseTaskExecution executionTask)
        {
            var verdict = ExecutionStatus.Succeeded;
            var errors = new StringBuilder();
            CxDataSet dataSet = null;
            if (executionTask is SQLQueryTaskExecution)
            {
                dataSet = (executionTask as SQLQueryTaskExecution).QueryResult;
            }

            if (dataSet == null)
            {
                if (!string.IsNullOrEmpty(executionTask.Result))
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        nameof(Resource.lblBaseTaskExecution_CannotReadDataSet)));
                }
                else if (executionTask.ContainsValidation)
                {
                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                        $"lblTestElementType_BaseTaskExecution_EmptyResult_{executionTask.Type.ToString()}"));
                }
            }
            else
            {
                var dataSetValidations = executionTask.Validations.OfType<DataSetValidation>().Where(entry => entry.Enabled).ToList();
                if (dataSetValidations.Count > 0)
                {
                    var errorsAdded = false;
                    List<DataSetValidationResult> dataSetValidationResults;
                    // On failure the out list carries one result per checked entry; only the
                    // failed ones are reported, grouped by table and then by row.
                    if (!DataSetValidator.ValidateDataSet(dataSet, dataSetValidations, out dataSetValidationResults))
                    {
                        var addedRowIndexes = new HashSet<int>();
                        var addedTables = new HashSet<CxDataTable>();
                        foreach (var dataSetValidationResult in dataSetValidationResults)
                        {
                            if (!dataSetValidationResult.Succeeded)
                            {
                                var dataEntry = dataSetValidationResult.DataEntry;
                                if (!errorsAdded)
                                {
                                    if (errors.Length > 0)
                                    {
                                        errors.AppendLine();
                                    }
                                    errors.AppendLine(ResourceUtil.GetResource(Resource.ResourceManager,
                                        nameof(Resource.lblBaseTaskExecution_DataSetValidationFailed)));
                                    errorsAdded = true;
                                }

                                // A table header appears only when the dataset has more than one
                                // table, and only the first time that table is seen; meeting a new
                                // table clears the row set, so row numbers are repeated for each
                                // table. For example, failures at table 0 row 2, table 0 row 2 and
                                // table 1 row 2 print the table 0 header, row 2, two lines, then
                                // the table 1 header, row 2 and one line.
                                if (dataSet.Tables.Count > 1 && dataEntry.Table != null && !addedTables.Contains(dataEntry.Table))
                                {
                                    addedRowIndexes.Clear();
                                    addedTables.Add(dataEntry.Table);
                                    errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                        nameof(Resource.lblBaseTaskExecution_ValidationTableIndex)),
                                        dataEntry.Table.TableIndex));
                                }

                                // Each row header is printed once within the current table, and
                                // every failed entry of that row follows it as an indented line.
                                if (!addedRowIndexes.Contains(dataEntry.RowIndex))
                                {
                                    addedRowIndexes.Add(dataEntry.RowIndex);
                                    errors.AppendLine(string.Format(ResourceUtil.GetResource(Resource.ResourceManager,
                                        nameof(Resource.lblBaseTaskExecution_ValidationRowIndex)), dataEntry.RowIndex));
                                }
                                errors.AppendLine($"  - {dataSetValidationResult.GetDataSetValidationResultDisplayValue()}");
                            }
                        }
                    }
                }
            }

            if (errors.Length > 0)
            {
                verdict = ExecutionStatus.ValidationFailed;
            }

            executionTask.Error = errors.ToString();

            return verdict;
        }

        /// <summary>
        /// Combines the statuses of the enabled checklist entries through GetStatusDisplayPriority,
        /// starting from Succeeded, so with no enabled entries the task succeeds. Entry text is
        /// appended rather than assigned, so running this twice on the same task duplicates the
        /// text.
        /// </summary>
        private static ExecutionStatus GetCheckListVerdict(BaseTaskExecution taskExecution)
        {
            var verdict = ExecutionStatus.Succeeded;

            // Look for validations
            var checkListValidations = taskExecution.Validations.OfType<CheckListValidation>().Where(entry => entry.Enabled).ToList();
            foreach (var checkListValidation in checkListValidations)
            {
                verdict = ExecutionStatusUtil.GetStatusDisplayPriority(verdict, checkListValidation.Status);

                if (!string.IsNullOrEmpty(checkListValidation.Result))
                {
                    if (ExecutionStatusUtil.IsFailedStatus(checkListValidation.Status))
                    {
                        // A failed entry's text goes to Error and any other entry's text goes to
                        // Result; += on a null string just yields the added text, since C# string
                        // concatenation treats null as empty.
                        taskExecution.Error += $"{checkListValidation.Result}{Environment.NewLine}";
                    }
                    else
                    {
                        taskExecution.Result += $"{checkListValidation.Result}{Environment.NewLine}";
                    }
                }
            }
            return verdict;
        }

        private static ExecutionStatus GetJsonVerdict(BaseTaskExecution executionTask)
        {
            var verdict = ExecutionStatus.Succeeded;
            var errorBuilder = new StringBuilder();

            // This is a deferred LINQ query: IsNotEmpty and Evaluate each enumerate it, so
            // ToCriterion runs again on each pass.
            var evaluationCriteria = executionTask.Validations.OfType<JsonPathValidation>().Where(x => x.Enabled).Select(x => x.ToCriterion());

            if (evaluationCriteria.IsNotEmpty())
            {
                // Every enabled JSONPath criterion is evaluated against the raw Result text, and
                // each failed evaluation becomes one line of the error.
                var evaluationResults = new JsonEvaluationService().Evaluate(executionTask.Result, evaluationCriteria, new JsonEvaluationOptions(), null);

                var failedEvaluations = evaluationResults.Where(x => !x.Succeeded);

                if (failedEvaluations.IsNotEmpty())
                {
                    errorBuilder.AppendLine(string.Join(Environment.NewLine, failedEvaluations.Select(x => x.ToString()).ToArray()));
                }
            }

            // Only the first enabled comparison is used; its ExpectedJson is compared with Result,
            // and each difference becomes one line.
            var jsonComparisonValidation = executionTask.Validations.OfType<JsonComparisonValidation>().FirstOrDefault(x => x.Enabled);

            if (jsonComparisonValidation != null)
            {
                var jsonComparisonService = new JsonComparisonService();

                var jsonDifferences = jsonComparisonService.Compare(jsonComparisonValidation.ExpectedJson, executionTask.Result);

                if (jsonDifferences.IsNotEmpty())
                {
                    errorBuilder.AppendLine(string.Join(Environment.NewLine, jsonDifferences.Select(x => x.ToString()).ToArray()));
                }
            }

            // Error is written only when the path or comparison checks failed, so on success any
            // earlier Error value remains.
            if (errorBuilder.Length > 0)
            {
                executionTask.Error = errorBuilder.ToString();

                verdict = ExecutionStatus.ValidationFailed;
            }

            return verdict;
        }

        /// <summary>
        /// The HTTP check applies only to WebServiceTaskExecution; on any other task type an
        /// enabled status code validation is ignored, and the task succeeds.
        /// </summary>
        private static ExecutionStatus GetHttpRequestResultVerdict(BaseTaskExecution executionTask)
        {
            var verdict = ExecutionStatus.Succeeded;
            var httpRequestResultValidation = executionTask.Validations.OfType<HttpRequestResultValidation>().FirstOrDefault(x => x.Enabled);
            if (httpRequestResultValidation != null)
            {
                if (executionTask is WebServiceTaskExecution webServiceTaskExecution)
                {
                    var expectedStatusCode = httpRequestResultValidation.ExpectedStatusCode;
                    var gotStatusCode = webServiceTaskExecution.RequestResult.ResponseStatusCode;
                    if (expectedStatusCode != gotStatusCode)
                    {
                        // The failure text is a literal English string built from both status
                        // codes' display values, not a resource.
                        executionTask.Error = $"Expected HTTP Response Status Code to be {expectedStatusCode.GetDisplayValue()}, but was {gotStatusCode.GetDisplayValue()}";
                        verdict = ExecutionStatus.ValidationFailed;
                    }
                }
            }
            return verdict;
        }

        /// <summary>
        /// Runs each enabled script of the first enabled Javascript validation through one engine
        /// and one shared context built from Result. Any text a script passes to the error callback
        /// is collected, and if any is collected the task fails with that text as Error.
        /// </summary>
        private static ExecutionStatus GetJavascriptVerdict(BaseTaskExecution executionTask)
        {
            var verdict = ExecutionStatus.Succeeded;

            var javascriptValidation = executionTask.Validations.OfType<JavascriptValidation>().FirstOrDefault(x => x.Enabled);

            if (javascriptValidation != null)
            {
                var validationRules = javascriptValidation.ValidationRules.Where(x => x.Enabled).ToList();

                if (validationRules.IsNotEmpty())
                {
                    var javascriptEngineService = new JurassicJavascriptEngineService();

                    var javascriptEngineContext = new TaskValidationJavascriptEngineContext(executionTask.Result);

                    var sbError = new StringBuilder();

                    foreach (var jsScript in validationRules)
                    {
                        // The third argument appends each reported error line to sbError, which
                        // drives the verdict; the fourth sends other engine output to the info log
                        // without affecting the verdict.
                        javascriptEngineService.Execute(jsScript.Script, javascriptEngineContext, (callback) => sbError.AppendLine(callback), ErrorUtil.LogInfo);
                    }

                    if (sbError.Length > 0)
                    {
                        executionTask.Error = sbError.ToString();

                        verdict = ExecutionStatus.ValidationFailed;
                    }
                }
            }

            return verdict;
        }

        #endregion Static Methods

        #region Constructor

        public BaseTaskExecution()
            : base()
        {

        }

        /// <summary>
        /// Records the given execution ID as ParentId.
        /// </summary>
        public BaseTaskExecution(string executionId)
            : this()
        {
            ParentId = executionId;
        }

        #endregion Constructor

        #region Copy

        /// <summary>
        /// Subclasses create their own instance and are expected to fill it through CopyProperties.
        /// </summary>
        public abstract BaseTaskExecution Copy();

        /// <summary>
        /// Copy properties of entry to this
        /// </summary>
        protected void CopyProperties(BaseTaskExecution copy, bool copySubElements)
        {
            // A null source leaves this instance unchanged. Type is abstract and is not copied.
            // Validations are added to the existing list rather than replacing it, and when
            // copySubElements is false both objects share the same validation instances, so
            // Succeeded values written by a later verdict on either one show on both.
            if (copy != null)
            {
                ParentId = copy.ParentId;
                WaitBeforeStart = copy.WaitBeforeStart;
                WaitAfterEnd = copy.WaitAfterEnd;
                Encoding = copy.Encoding;
                LogsFilePath = copy.LogsFilePath;
                LogsFileAppend = copy.LogsFileAppend;
                LogsFileEncoding = copy.LogsFileEncoding;
                StartTime = copy.StartTime;
                EndTime = copy.EndTime;
                Verdict = copy.Verdict;
                ValidationType = copy.ValidationType;
                SpecificationId = copy.SpecificationId;
                ExpectedMessageCount = copy.ExpectedMessageCount;
                Result = copy.Result;
                Error = copy.Error;

                if (copy.ContainsValidation)
                {
                    Validations.AddRange(copy.Validations.Select(entry => copySubElements ? entry.Copy() : entry));
                }
            }
        }

        #endregion Copy

        #region IXmlSerializable Implementation

        public XmlSchema GetSchema()
        {
            // No schema is provided; the XML layout is defined only by the ReadXml and WriteXml
            // implementations.
            return null;
        }

        public abstract void ReadXml(XmlReader reader);

        public abstract void WriteXml(XmlWriter writer);

        /// <summary>
        /// Must be called before WriteXmlElements within the same element, because XmlWriter does
        /// not allow attributes after child content has been written.
        /// </summary>
        protected void WriteXmlAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_PARENT_ID, ParentId);
            writer.WriteAttributeString(XML_ATTRIBUTE_WAIT_BEFORE_START, WaitBeforeStart.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_WAIT_AFTER_END, WaitAfterEnd.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_ENCODING, Encoding);
            writer.WriteAttributeString(XML_ATTRIBUTE_LOGS_FILE_PATH, LogsFilePath);
            writer.WriteAttributeString(XML_ATTRIBUTE_LOGS_FILE_APPEND, LogsFileAppend.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LOGS_FILE_ENCODING, LogsFileEncoding);
            // Both times use DateUtil.StandardFormat so that they can be read back in a fixed
            // format.
            writer.WriteAttributeString(XML_ATTRIBUTE_START_TIME, StartTime.ToString(DateUtil.StandardFormat));
            writer.WriteAttributeString(XML_ATTRIBUTE_END_TIME, EndTime.ToString(DateUtil.StandardFormat));
            // Enum values are written by name, so renaming an enum member changes the XML that is
            // written.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERDICT, Verdict.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_VALIDATION_TYPE, ValidationType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_SPECIFICATION_ID, SpecificationId);
            writer.WriteAttributeString(XML_ATTRIBUTE_EXPECTED_MESSAGE_COUNT, ExpectedMessageCount.ToString());
        }

        protected void WriteXmlElements(XmlWriter writer)
        {
            // Result is passed through SanitizeXmlString before writing, while Error is written as
            // it stands.
            writer.WriteElementString(XML_ELEMENT_RESULT, Result.SanitizeXmlString());
            if (!string.IsNullOrEmpty(Error))
            {
                writer.WriteElementString(XML_ELEMENT_ERROR, Error);
            }

            if (ContainsValidation)
            {
                // Every entry is written under the Validation element name, disabled ones
                // included.
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_VALIDATION, Validations);
            }
        }

        #endregion IXmlSerializable Implementation
    }
}
