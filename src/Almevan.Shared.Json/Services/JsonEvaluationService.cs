/*
 * Evaluates criteria against a JSON document and returns pass or fail records for the tokens each
 * criterion selects. Every enabled criterion selects tokens with its JSONPath and then either
 * checks presence or tests each token's text with the chosen operation, inverting the outcome
 * depending on its IsType setting. Ordering operations compare numerically when both sides parse
 * and fall back to string ordering otherwise. Equals, ordering, Like, Regex, In and InTable honour
 * the case-sensitivity option, and InTable also needs a specification definition holding the named
 * table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Almevan.Shared.Json.Services
{
    public class JsonEvaluationService : IJsonEvaluationService
    {
        public IEnumerable<JsonEvaluationResult> Evaluate(string jsonDocument, IEnumerable<JsonEvaluationCriterion> criteria, JsonEvaluationOptions options, SpecificationDefinition specificationDefinition)
        {
            return Evaluate(JToken.Parse(jsonDocument), criteria, options, specificationDefinition);
        }

        public IEnumerable<JsonEvaluationResult> Evaluate(JToken jsonDocument, IEnumerable<JsonEvaluationCriterion> criteria, JsonEvaluationOptions options, SpecificationDefinition specificationDefinition)
        {
            var results = new List<JsonEvaluationResult>();
            foreach (var criterion in criteria)
            {
                // Results are concatenated in criterion order, so one criterion can add zero, one
                // or many entries.
                results.AddRangeIfNotNull(Evaluate(jsonDocument, criterion, options, specificationDefinition));
            }

            return results;
        }

        static IEnumerable<JsonEvaluationResult> Evaluate(JToken jsonDocument, JsonEvaluationCriterion criterion, JsonEvaluationOptions options, SpecificationDefinition specificationDefinition)
        {
            // A disabled criterion yields no results, neither a pass nor a fail.
            if (!criterion.Enabled)
            {
                return new List<JsonEvaluationResult>();
            }

            // The matched tokens are materialised once. For every operation other than Exists, a
            // path that matches nothing produces no result, so the criterion neither passes nor
            // fails.
            var jTokenList = jsonDocument.SelectTokens(criterion.Path).ToList();
            if (criterion.OperationType == FilterOperationType.Exists)
            {
                return EvaluateExists(jsonDocument, criterion, jTokenList);
            }

            var results = new List<JsonEvaluationResult>();
            foreach (var jToken in jTokenList)
            {
                var succeeded = false;
                // Every operation tests this text. String values come without quotes, objects and
                // arrays render as JSON text, and a JSON null becomes an empty string.
                var value = jToken.ToString();
                switch (criterion.OperationType)
                {
                    case FilterOperationType.Equals:
                        succeeded = IsEqual(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.GreaterThan:
                        succeeded = IsGreaterThan(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.GreaterThanOrEquals:
                        succeeded = IsGreaterThanOrEquals(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.LessThan:
                        succeeded = IsLessThan(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.LessThanOrEquals:
                        succeeded = IsLessThanOrEquals(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.Like:
                        succeeded = IsLike(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.Empty:
                        succeeded = IsEmpty(value, options);
                        break;
                    case FilterOperationType.Regex:
                        succeeded = IsMatchingRegex(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.In:
                        succeeded = In(value, criterion.ExpectedValue, options);
                        break;
                    case FilterOperationType.InTable:
                        succeeded = InTable(value, criterion.ExpectedValue, options, specificationDefinition);
                        break;
                    default:
                        // An operation type not listed above throws instead of recording a result.
                        throw new ArgumentOutOfRangeException();
                }

                // Any IsType other than Is inverts the outcome, so the inverted form of Equals
                // passes for every token whose text differs.
                succeeded = criterion.IsType == FilterIsType.Is ? succeeded : !succeeded;
                results.Add(CreateResult(succeeded, jToken, value, criterion));
            }

            return results;
        }

        private static IEnumerable<JsonEvaluationResult> EvaluateExists(JToken jsonDocument, JsonEvaluationCriterion criterion, List<JToken> tokens)
        {
            // When tokens match, each gets its own record with the value "present" that passes
            // only for Is. When none match, a single "not present" record is placed at the
            // document's own path, which is empty for the root, and it passes only for the
            // inverted form.
            if (tokens.IsNotEmpty())
            {
                var succeeded = criterion.IsType == FilterIsType.Is;
                return tokens.Select(x => CreateResult(succeeded, x, "present", criterion));
            }

            var succeededWhenAbsent = criterion.IsType != FilterIsType.Is;
            return new List<JsonEvaluationResult>()
            {
                CreateResult(succeededWhenAbsent, jsonDocument, "not present", criterion)
            };
        }

        static bool IsEqual(string value, string expectedValue, JsonEvaluationOptions options)
        {
            var comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return value.Equals(expectedValue, comparison);
        }

        static bool IsGreaterThan(string value, string expectedValue, JsonEvaluationOptions options)
        {
            // Values are compared numerically only when both sides parse. "10" against "9" is
            // greater by value, but "10abc" against "9" compares as text and is less, because '1'
            // sorts before '9'.
            if (TryParseDouble(value, expectedValue, out var valueD, out var expectedValueD))
            {
                return valueD > expectedValueD;
            }

            var comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return String.Compare(value, expectedValue, comparison) > 0;
        }

        static bool IsGreaterThanOrEquals(string value, string expectedValue, JsonEvaluationOptions options)
        {
            if (TryParseDouble(value, expectedValue, out var valueD, out var expectedValueD))
            {
                return valueD >= expectedValueD;
            }

            var comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return String.Compare(value, expectedValue, comparison) >= 0;
        }

        static bool IsLessThan(string value, string expectedValue, JsonEvaluationOptions options)
        {
            if (TryParseDouble(value, expectedValue, out var valueD, out var expectedValueD))
            {
                return valueD < expectedValueD;
            }

            var comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return String.Compare(value, expectedValue, comparison) < 0;
        }

        static bool IsLessThanOrEquals(string value, string expectedValue, JsonEvaluationOptions options)
        {
            if (TryParseDouble(value, expectedValue, out var valueD, out var expectedValueD))
            {
                return valueD <= expectedValueD;
            }

            var comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return String.Compare(value, expectedValue, comparison) <= 0;
        }

        static bool IsLike(string value, string expectedValue, JsonEvaluationOptions options)
        {
            var comparison = options.CaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            // Like is a substring test, not a wildcard pattern, so "abc" is like "b".
            return value.Contains(expectedValue, comparison);
        }

        static bool IsEmpty(string value, JsonEvaluationOptions options)
        {
            // Whitespace-only text is not empty, while a JSON null or an empty string passes,
            // because both render as empty text.
            return String.IsNullOrEmpty(value);
        }

        static bool IsMatchingRegex(string value, string expectedValue, JsonEvaluationOptions options)
        {
            var regexOptions = options.CaseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase;
            // Regex.IsMatch succeeds on a match anywhere in the text, so a pattern needs ^ and $
            // to test the whole value, and an invalid pattern throws ArgumentException.
            return Regex.IsMatch(value, expectedValue, regexOptions);
        }

        static bool In(string value, string expectedValue, JsonEvaluationOptions options)
        {
            // ExpectedValue is read as a CSV list, and each entry is compared with the same
            // equality and case rule as Equals.
            var expectedValues = expectedValue.FromCSV<List<string>>();
            return expectedValues.Any(x => IsEqual(value, x, options));
        }

        static bool InTable(string value, string tableName, JsonEvaluationOptions options, SpecificationDefinition specificationDefinition)
        {
            // A missing specification or a missing table throws ArgumentNullException instead of
            // producing a failed result, and the exception ends the whole Evaluate call,
            // discarding results from the other criteria.
            if (specificationDefinition == null)
            {
                throw new ArgumentNullException("SpecificationDefinition", "There is no profile defined for JSON Validator. Therefore, InTable criterion cannot be validated.");
            }

            // For InTable, the criterion's ExpectedValue is used as the id of the table to look
            // up.
            var metadata = specificationDefinition.GetTableMetadataById(tableName);
            if (metadata?.Table == null)
            {
                throw new ArgumentNullException("Table", $"There is no table '{tableName}' defined in the profile. Therefore, InTable criterion cannot be validated.");
            }

            return metadata.Table.EntryExists(value, options.CaseSensitive);
        }

        static bool TryParseDouble(string value, string expectedValue, out double valueD, out double expectedValueD)
        {
            var culture = CultureInfo.InvariantCulture;
            var nstyles = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent;
            // The non-short-circuit & runs both parses, which the compiler needs so that both out
            // parameters are definitely assigned, and the result is true only when both succeed.
            // Invariant culture with these styles accepts text such as "1,234.5", " -2 " or "1e3"
            // but not hex or currency symbols.
            return double.TryParse(value, nstyles, culture, out valueD) & double.TryParse(expectedValue, nstyles, culture, out expectedValueD);
        }

        private static JsonEvaluationResult CreateResult(bool succeeded, JToken jToken, string value, JsonEvaluationCriterion criterion)
        {
            return new JsonEvaluationResult()
            {
                Succeeded = succeeded,
                Path = jToken.Path,
                Value = value,
                Criterion = criterion
            };
        }
    }
}
