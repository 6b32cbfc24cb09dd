/*
 * Computes a list of structural differences between two JSON documents and can narrow that list
 * with JSONPath filters. Objects are walked by property name and arrays by index, and each
 * difference becomes a typed record built by the small factory methods. Every record carries the
 * Newtonsoft token path, and the optional filter step later matches those paths against paths
 * resolved from both documents. No state is kept between calls.
 */
namespace Almevan.Shared.Json.Services
{
    using Almevan.Shared.Json.Entities;
    using Almevan.Shared.Json.Enums;
    using Almevan.Shared.Util;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class JsonComparisonService : IJsonComparisonService
    {
        public IEnumerable<IJsonDifference> Compare(string baseJson, string compareToJson, JsonComparisonOptions options = null)
        {
            var baseToken = JToken.Parse(baseJson);
            var compareToToken = JToken.Parse(compareToJson);

            return Compare(baseToken, compareToToken, options);
        }

        public IEnumerable<IJsonDifference> Compare(JToken baseToken, JToken compareToToken, JsonComparisonOptions options = null)
        {
            // The whole tree is compared first, and filtering is applied afterwards to the
            // finished list, so branches outside the filter are still visited.
            var differences = this.Compare(baseToken, compareToToken);

            // A null options object, a null filter or a disabled filter returns the raw
            // differences unchanged.
            if (options?.Filter != null && options.Filter.Enabled)
            {
                differences = RemoveUnwantedDifferences(baseToken, compareToToken, options.Filter, differences);
            }

            return differences;
        }

        public IEnumerable<IJsonDifference> Compare(JToken baseToken, JToken compareToToken)
        {
            var differences = new List<IJsonDifference>();
            // Identical subtrees return an empty list at once, which is also what ends the
            // recursion for unchanged branches.
            if(JToken.DeepEquals(compareToToken, baseToken))
            {
                return differences;
            }

            // A type change stops descent at this node and gives one record at the compareTo path.
            // Integer and Float are distinct token types, so 1 against 1.0 is reported as a type
            // mismatch rather than a value change.
            if (baseToken.Type != compareToToken.Type)
            {
                differences.Add(this.CreateTypeMismatchDifference(baseToken.Type, compareToToken.Type, compareToToken.Path));
                return differences;
            }

            switch(compareToToken.Type)
            {
                case JTokenType.Object:
                    {
                        var baseObj = baseToken as JObject;
                        var compareToObj = compareToToken as JObject;
                        // The added and removed sets are name-based set differences, and these
                        // LINQ queries are deferred, so they are re-evaluated each time they are
                        // enumerated below.
                        var addedProperties = compareToObj.Properties().Select(c => c.Name).Except(baseObj.Properties().Select(c => c.Name));
                        var removedProperties = baseObj.Properties().Select(c => c.Name).Except(compareToObj.Properties().Select(c => c.Name));
                        // A name missing from the base makes the indexer return null, which never
                        // deep-equals a value, so added properties never count as same and are
                        // removed from the recursion by Except(addedProperties) instead.
                        var sameValueProperties = compareToObj.Properties().Where(c => JToken.DeepEquals(c.Value, baseToken[c.Name])).Select(c => c.Name);
                        foreach(var addedProperty in addedProperties)
                        {
                            // An added property is reported with a compact JSON preview of its new
                            // value and is not descended into, so an added object yields only this
                            // one record.
                            differences.Add(this.CreatePropertyAddedDifference(addedProperty, this.GetValuePreview(compareToToken[addedProperty]), compareToToken[addedProperty].Path));
                        }

                        foreach(var removedProperty in removedProperties)
                        {
                            differences.Add(this.CreatePropertyRemovedDifference(removedProperty, this.GetValuePreview(baseToken[removedProperty]), baseToken[removedProperty].Path));
                        }

                        // What remains are properties present on both sides with differing values,
                        // and each is compared recursively after all added and removed records.
                        // Example: base {a:1,b:2} against {a:1,b:3,c:4} gives c added, then b
                        // value changed.
                        var commonProperties = compareToObj.Properties().Select(c => c.Name).Except(addedProperties).Except(sameValueProperties);
                        foreach (var commonProperty in commonProperties)
                        {
                            var diff = this.Compare(baseObj[commonProperty], compareToObj[commonProperty]);
                            if(diff.IsNotEmpty())
                            {
                                differences.AddRange(diff);
                            }
                        }

                        break;
                    }

                case JTokenType.Array:
                    {
                        var baseArray = baseToken as JArray;
                        var compareToArray = compareToToken as JArray;
                        // Arrays are matched by position, not by content. Example: base [1,2]
                        // against [0,1,2] reports value changes at [0] and [1] and an item added
                        // at [2], because every element shifted.
                        var maxItems = Math.Max(baseArray.Count, compareToArray.Count);
                        for (var i = 0; i < maxItems; i++)
                        {
                            var baseInnerToken = baseArray.ElementAtOrDefault(i);
                            var compareToInnerToken = compareToArray.ElementAtOrDefault(i);

                            if (baseInnerToken != null && compareToInnerToken != null)
                            {
                                differences.AddRange(this.Compare(baseInnerToken, compareToInnerToken));
                            }
                            else if (baseInnerToken != null)
                            {
                                differences.Add(this.CreateItemRemovedDifference(baseInnerToken.Path));
                            }
                            else if (compareToInnerToken != null)
                            {
                                differences.Add(this.CreateItemAddedDifference(compareToInnerToken.Path));
                            }
                        }

                        break;
                    }

                default:
                    {
                        // A scalar under an object property reports that property's name, while an
                        // array element has a JArray parent, so its property name is empty.
                        var property = (baseToken.Parent as JProperty)?.Name ?? string.Empty;
                        // Both sides are turned into strings for display, and the record takes the
                        // base token's path, whereas type mismatches take the compareTo path.
                        differences.Add(this.CreateValueChangedDifference(property, baseToken.Value<string>(), compareToToken.Value<string>(), baseToken.Path));
                        break;
                    }
            }

            return differences;
        }

        private IJsonDifference CreateTypeMismatchDifference(JTokenType baseType, JTokenType compareToType, string path)
        {
            return new TypeMismatchDifference()
            {
                BaseType = baseType,
                CompareToType = compareToType,
                Path = path
            };
        }

        private IJsonDifference CreatePropertyAddedDifference(string property, string compareToValue, string path)
        {
            return new PropertyAddedDifference()
            {
                Property = property,
                Value = compareToValue,
                Path = path
            };
        }

        private IJsonDifference CreatePropertyRemovedDifference(string property, string baseValue, string path)
        {
            return new PropertyRemovedDifference()
            {
                Property = property,
                Value = baseValue,
                Path = path
            };
        }

        private IJsonDifference CreateValueChangedDifference(string property, string baseValue, string compareToValue, string path)
        {
            return new ValueChangedDifference()
            {
                Property = property,
                BaseValue = baseValue,
                CompareToValue = compareToValue,
                Path = path
            };
        }

        private IJsonDifference CreateItemAddedDifference(string path)
        {
            return new ItemAddedDifference()
            {
                Path = path
            };
        }

        private IJsonDifference CreateItemRemovedDifference(string path)
        {
            return new ItemRemovedDifference()
            {
                Path = path
            };
        }

        private string GetValuePreview(JToken jToken)
        {
            return jToken.ToString(Formatting.None);
        }

        private static IEnumerable<IJsonDifference> RemoveUnwantedDifferences(JToken baseToken, JToken compareToToken, JsonComparisonFilter filter, IEnumerable<IJsonDifference> differences)
        {
            var resolvedPaths = ResolveFilterPaths(baseToken, compareToToken, filter);
            // Any filter type other than Include excludes differences that lie within a resolved
            // path. Include keeps only those differences, so an Include filter whose paths match
            // nothing removes everything.
            if (filter.Type != JsonComparisonFilterType.Include)
            {
                differences = differences.Where(difference => !resolvedPaths.Any(resolvedPath => IsWithinPath(difference.Path, resolvedPath)));
            }
            else
            {
                differences = differences.Where(difference => resolvedPaths.Any(resolvedPath => IsWithinPath(difference.Path, resolvedPath)));
            }

            return differences;
        }

        private static bool IsWithinPath(string path, string resolvedPath)
        {
            // An empty resolved path is the document root and matches every difference. Otherwise
            // the path must match exactly or be a descendant separated by '.' or '['. For resolved
            // 'a.b', the paths 'a.b', 'a.b.c' and 'a.b[0]' match but 'a.bc' does not.
            return resolvedPath.Length == 0
                || path == resolvedPath
                || path.StartsWith(resolvedPath + ".", StringComparison.Ordinal)
                || path.StartsWith(resolvedPath + "[", StringComparison.Ordinal);
        }

        private static HashSet<string> ResolveFilterPaths(JToken baseToken, JToken compareToToken, JsonComparisonFilter filter)
        {
            // Each JSONPath is evaluated against both documents because a filtered node may exist
            // in only one of them, as with added or removed properties. The union of their
            // concrete token paths is what IsWithinPath compares against.
            var fromBase = filter.JsonPaths.SelectMany(baseToken.SelectTokens).Select(x => x.Path);
            var fromCompareTo = filter.JsonPaths.SelectMany(compareToToken.SelectTokens).Select(x => x.Path);

            return new HashSet<string>(fromBase.Union(fromCompareTo));
        }
    }
}
