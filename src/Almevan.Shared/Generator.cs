/*
 * Builds text values from a format string and a list of variables. Instantiating a generator first
 * instantiates any other generators that its format or variables reference by `${Name}` or
 * `${Name[key]}` tokens. It then instantiates or reuses its variables through a shared
 * VariableContext and registers itself by name in a GeneratorContext. GetValue fills the format's
 * placeholders with the variable values. The static helpers scan text for these tokens,
 * instantiate the matching generators and substitute their values, with the built-in CxNow and
 * CxToday date generators taking part as well. XML writing emits attributes and nested
 * preprocessor, variable and precondition elements, while reading goes through GeneratorReaderUtil
 * and a copy.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class Generator : IXmlSerializable
    {
        /// <summary>
        /// Written as the Version attribute on every serialized generator.
        /// </summary>
        public const string VERSION = "4.2";

        public const string XML_ATTRIBUTE_VERSION = "Version";

        public const string XML_ATTRIBUTE_ID = "Id";

        public const string XML_ATTRIBUTE_NAME = "Name";

        public const string XML_ATTRIBUTE_FORMAT = "Format";

        public const string XML_ATTRIBUTE_INSTANTIATED_FORMAT = "InstantiatedFormat";

        public const string XML_ATTRIBUTE_VALUE_TYPE = "ValueType";

        public const string XML_ELEMENT_PREPROCESSOR = "Preprocessor";

        public const string XML_ELEMENT_VARIABLE = "Variable";

        public const string XML_ELEMENT_PRECONDITION = "Precondition";

        /// <summary>
        /// Generator names keep their `${...}` wrapper, so lookups compare whole tokens such as
        /// this one against Name.
        /// </summary>
        public const string STATIC_GENERATOR_NAME_TODAY = "${CxToday}";

        public const string STATIC_GENERATOR_NAME_NOW = "${CxNow}";

        public const string PATTERN_GENERATOR_GROUP_GENERATOR = "Generator";
        public const string PATTERN_GENERATOR_GROUP_GENERATOR_NAME = "GeneratorName";
        public const string PATTERN_GENERATOR_GROUP_ARRAY_CONTENT = "ArrayContent";
        public const string PATTERN_GENERATOR_GENERIC_GENERATOR_NAME = @"[A-Za-z0-9 _.\-]+";
        public const string PATTERN_GENERATOR_GENERIC_ARRAY_CONTENT = @".*?";
        /// <summary>
        /// The doubled braces survive string.Format as literal braces, with {0} taking the name
        /// pattern and {1} the key pattern. For "${Codes[M]}", group Generator is "${Codes[M]}",
        /// GeneratorName is "Codes" and ArrayContent is "M". The lazy key pattern stops at the
        /// first "]}".
        /// </summary>
        public const string PATTERN_GENERATOR = @"(?<" + PATTERN_GENERATOR_GROUP_GENERATOR + @">\$\{{(?<" + PATTERN_GENERATOR_GROUP_GENERATOR_NAME + @">{0})(?:\[(?<" + PATTERN_GENERATOR_GROUP_ARRAY_CONTENT + @">{1})\])?\}})";
        /// <summary>
        /// Matches any generator token, whatever its name; ReplaceGeneratorNameWithValueRec builds
        /// a name-specific variant from the same template.
        /// </summary>
        public static string PATTERN_GENERATOR_GENERIC = string.Format(PATTERN_GENERATOR, PATTERN_GENERATOR_GENERIC_GENERATOR_NAME, PATTERN_GENERATOR_GENERIC_ARRAY_CONTENT);

        /// <summary>
        /// Guards the lazy creation and the re-instantiation of the two shared date generators.
        /// </summary>
        private static readonly object _padLock = new object();
        private static Generator _cxNow = null;
        private static Generator _cxToday = null;

        /// <summary>
        /// Stays null until the property is first read, so the Contains* checks can test it without
        /// allocating a list.
        /// </summary>
        private List<GeneratorPreprocessor> _preprocessors = null;
        private List<Variable> _variables = null;

        public Generator()
        {
            Id = RandomUtil.GetGUID();
        }

        /// <summary>
        /// When generateNewId is false, both the generator Id and the variable ids are kept
        /// (UseSameId), so the copy shares ids with its source.
        /// </summary>
        public Generator(Generator copy, bool generateNewId)
        {
            CopyProperties(copy, generateNewId);
        }

        /// <summary>
        /// Built once with a single DateTimeVariable at offset 0 from now, output as yyyyMMdd. It
        /// is re-instantiated on every read with fresh empty contexts, so each access reflects the
        /// current time.
        /// </summary>
        public static Generator CxToday
        {
            get
            {
                lock (_padLock)
                {
                    if (_cxToday == null)
                    {
                        _cxToday = new Generator()
                        {
                            Name = STATIC_GENERATOR_NAME_TODAY,
                            ValueType = GeneratorValueType.DateTime
                        };

                        _cxToday.Variables.Add(
                            new DateTimeVariable()
                            {
                                LimitationMin = 0,
                                LimitationMax = 0,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMdd"
                            }
                        );
                    }

                    _cxToday.Instantiate(null, null, null);
                }

                return _cxToday;
            }
        }
        
        /// <summary>
        /// Same construction as CxToday, but it outputs yyyyMMddHHmmss so the time of day is kept.
        /// </summary>
        public static Generator CxNow
        {
            get
            {
                lock (_padLock)
                {
                    if (_cxNow == null)
                    {
                        _cxNow = new Generator()
                        {
                            Name = STATIC_GENERATOR_NAME_NOW,
                            ValueType = GeneratorValueType.DateTime
                        };

                        _cxNow.Variables.Add(
                            new DateTimeVariable()
                            {
                                LimitationMin = 0,
                                LimitationMax = 0,
                                DateReferenceBase = DateGeneratorReferenceBase.Now,
                                DateInputFormat = "yyyyMMddHHmmss",
                                DateOutputFormat = "yyyyMMddHHmmss"
                            }
                        );
                    }

                    _cxNow.Instantiate(null, null, null);
                }

                return _cxNow;
            }
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public string Format { get; set; }

        /// <summary>
        /// Format after the referenced generator tokens have been replaced, set by
        /// InstantiateReferencedGenerators. GetValue prefers it over Format.
        /// </summary>
        public string InstantiatedFormat { get; set; }

        /// <summary>
        /// Drives the type conversion in InstantiatedObject and the mapping-table branch of
        /// ReplaceGeneratorNameWithValueRec.
        /// </summary>
        public GeneratorValueType ValueType { get; set; }

        public List<GeneratorPreprocessor> Preprocessors
        {
            get
            {
                if (_preprocessors == null)
                {
                    _preprocessors = new List<GeneratorPreprocessor>();
                }
                return _preprocessors;
            }
            set
            {
                _preprocessors = value;
            }
        }

        /// <summary>
        /// Tests the backing field first so the check never creates an empty list.
        /// </summary>
        public bool ContainsPreprocessor
        {
            get
            {
                return _preprocessors != null && Preprocessors.Count > 0;
            }
        }

        public JsScript Precondition { get; set; }

        public bool ContainsPrecondition
        {
            get
            {
                return Precondition != null;
            }
        }

        public List<Variable> Variables
        {
            get
            {
                if (_variables == null)
                {
                    _variables = new List<Variable>();
                }
                return _variables;
            }
            set
            {
                _variables = value;
            }
        }

        public bool ContainsVariable
        {
            get
            {
                return _variables != null && Variables.Count > 0;
            }
        }

        /// <summary>
        /// True when any variable has one of the eight listed types. It is false when there are no
        /// variables.
        /// </summary>
        public bool IsGeneratorWithPossibleDateOutput
        {
            get
            {
                if (ContainsVariable)
                {
                    return Variables.Any(
                        p => p.Type == VariableType.DateTime || p.Type == VariableType.Numeric || p.Type == VariableType.ExcelFile || p.Type == VariableType.TextFile || p.Type == VariableType.Table || p.Type == VariableType.HL7Field || p.Type == VariableType.KeepOriginal || p.Type == VariableType.SQLQuery);
                }
                return false;
            }
        }

        /// <summary>
        /// Recomputes GetValue on each read and converts the string through the FormatUtil TryParse
        /// helpers according to ValueType. For MappingTable it returns the first variable object
        /// that is a MappingTable, or null if there is none. Unlisted types get the formatted
        /// string itself.
        /// </summary>
        public object InstantiatedObject
        {
            get
            {
                if (ValueType == GeneratorValueType.Char)
                {
                    string value = GetValue();
                    // Char keeps only the first character, so "XYZ" gives 'X'; an empty or null
                    // value gives '\0'.
                    return !string.IsNullOrEmpty(value) && value.Length > 0 ? value[0] : '\0';
                }
                else if (ValueType == GeneratorValueType.Boolean)
                {
                    return FormatUtil.TryParseBool(GetValue());
                }
                else if (ValueType == GeneratorValueType.Int)
                {
                    return FormatUtil.TryParseInt(GetValue());
                }
                else if (ValueType == GeneratorValueType.Long)
                {
                    return FormatUtil.TryParseLong(GetValue());
                }
                else if (ValueType == GeneratorValueType.Double)
                {
                    return FormatUtil.TryParseDouble(GetValue());
                }
                else if (ValueType == GeneratorValueType.DateTime)
                {
                    return FormatUtil.TryParseDateTime(GetValue());
                }
                else if (ValueType == GeneratorValueType.MappingTable)
                {
                    if (ContainsVariable)
                    {
                        foreach (Variable entry in Variables)
                        {
                            if (entry.InstantiatedObject is MappingTable)
                            {
                                return entry.InstantiatedObject;
                            }
                        }
                    }
                    return null;
                }
                else
                {
                    return GetValue();
                }
            }
        }

        public static bool ContainsGeneratorName(string content)
        {
            return !string.IsNullOrEmpty(content) && Regex.IsMatch(content, PATTERN_GENERATOR_GENERIC);
        }

        /// <summary>
        /// Each token is rebuilt as "${Name}" without its key, so "${Codes[M]} ${Codes[F]}" yields
        /// "${Codes}" twice. Duplicates and the order of appearance are kept.
        /// </summary>
        public static List<string> ExtractGeneratorNames(string content)
        {
            List<string> generatorNames = new List<string>();
            if (!string.IsNullOrEmpty(content))
            {
                MatchCollection matches = Regex.Matches(content, PATTERN_GENERATOR_GENERIC);
                foreach (Match match in matches)
                {
                    generatorNames.Add("${" + match.Groups[PATTERN_GENERATOR_GROUP_GENERATOR_NAME]?.ToString() + "}");
                }
            }
            return generatorNames;
        }

        /// <summary>
        /// Null content returns an empty string, and null generators leave the content unchanged.
        /// </summary>
        public static string ReplaceGeneratorValues(string content, List<Generator> generators)
        {
            content = content ?? string.Empty;

            if (!string.IsNullOrEmpty(content) && generators != null)
            {
                // Instantiation happens on copies made by the copy constructor rather than on the
                // passed generators. The shared date generators are appended last.
                List<Generator> generatorsCopy = generators.Select(p => new Generator(p, false)).ToList();
                generatorsCopy.Add(CxNow);
                generatorsCopy.Add(CxToday);

                List<string> generatorNames = ExtractGeneratorNames(content);
                if (generatorNames.Count > 0)
                {
                    GeneratorContext generatorContext = new GeneratorContext();

                    foreach (string generatorName in generatorNames)
                    {
                        // The first generator whose Name equals the whole token wins, so a caller
                        // generator named "${CxNow}" takes precedence over the built-in one.
                        Generator generator = generatorsCopy.FirstOrDefault(p => p.Name == generatorName);
                        if (generator != null)
                        {
                            // Every generator shares one GeneratorContext, so the final
                            // replacement sees all of them. Each gets its own new VariableContext,
                            // so variables are not reused across these generators.
                            generator.Instantiate(generatorsCopy, generatorContext, new VariableContext());
                        }
                    }

                    content = generatorContext.ReplaceGeneratorNames(content);
                }
            }

            return content;
        }

        /// <summary>
        /// CxToday and CxNow are replaced first, then each generator registered in the context
        /// replaces its own name. Reading each static property re-instantiates it.
        /// </summary>
        public static string ReplaceGeneratorNamesWithValue(string content, GeneratorContext generatorContext, bool isSQL)
        {
            content = content ?? string.Empty;

            if (!string.IsNullOrEmpty(content) && generatorContext != null)
            {
                content = Generator.CxToday.ReplaceGeneratorNameWithValueRec(content, generatorContext, isSQL);
                content = Generator.CxNow.ReplaceGeneratorNameWithValueRec(content, generatorContext, isSQL);

                foreach (Generator generator in generatorContext.GetGenerators())
                {
                    content = generator.ReplaceGeneratorNameWithValueRec(content, generatorContext, isSQL);
                }
            }

            return content;
        }

        /// <summary>
        /// One context pair is shared across the whole list, so a variable id instantiated by one
        /// generator is reused by later ones. Each generator receives the full list, including
        /// itself, as the generators it may reference.
        /// </summary>
        public static void InstantiateGenerators(List<Generator> generators, GeneratorContext generatorContext, VariableContext variableContext)
        {
            generatorContext = generatorContext ?? new GeneratorContext();
            variableContext = variableContext ?? new VariableContext();

            if (generators != null)
            {
                foreach (Generator generator in generators)
                {
                    generator.Instantiate(generators, generatorContext, variableContext);
                }
            }
        }

        /// <summary>
        /// The order matters. Referenced generators must be in the context before
        /// InstantiatedFormat and the variables are resolved, and registering last makes this
        /// generator visible only once its values exist. A generator with an empty Name is never
        /// registered, so it can't be substituted into text.
        /// </summary>
        public void Instantiate(List<Generator> otherGenerators, GeneratorContext generatorContext, VariableContext variableContext)
        {
            otherGenerators = otherGenerators ?? new List<Generator>();
            generatorContext = generatorContext ?? new GeneratorContext();
            variableContext = variableContext ?? new VariableContext();

            InstantiateReferencedGenerators(otherGenerators, generatorContext, variableContext);

            if (ContainsVariable)
            {
                for (int i = 0; i < Variables.Count; i++)
                {
                    Variable variable = Variables[i];
                    // A variable whose id is already in the context is swapped for the context's
                    // instance, so generators sharing a variable id share its value. Sequence
                    // variables are the exception and are re-instantiated on every call.
                    if (!variableContext.ContainsVariableId(variable.Id) || (variable is ISequenceVariable && (variable as ISequenceVariable).IsSequence))
                    {
                        Variables[i].Instantiate(this, generatorContext, variableContext);
                    }
                    else
                    {
                        Variables[i] = variableContext.GetVariable(variable.Id);
                    }
                }
            }

            if (!string.IsNullOrEmpty(Name))
            {
                generatorContext.AddGenerator(this);
            }
        }

        /// <summary>
        /// Resolves referenced generators like Instantiate, then lets every variable list its
        /// possible values. It does not reuse variables from the context or register this
        /// generator.
        /// </summary>
        public void ListPossibleValues(List<Generator> otherGenerators, GeneratorContext generatorContext, VariableContext variableContext)
        {
            otherGenerators = otherGenerators ?? new List<Generator>();
            generatorContext = generatorContext ?? new GeneratorContext();
            variableContext = variableContext ?? new VariableContext();

            InstantiateReferencedGenerators(otherGenerators, generatorContext, variableContext);

            if (ContainsVariable)
            {
                foreach (Variable variable in Variables)
                {
                    variable.ListPossibleValues(this, generatorContext, variableContext);
                }
            }
        }

        /// <summary>
        /// Only the first variable is consulted. The result is null when there are no variables or
        /// when that variable is not an IListVariable.
        /// </summary>
        public IVariableListResult GetListResult()
        {
            if (ContainsVariable)
            {
                IListVariable firstVariable = Variables.First() as IListVariable;
                if (firstVariable != null)
                {
                    return firstVariable.GetListResult();
                }
            }
            return null;
        }

        /// <summary>
        /// The format is InstantiatedFormat, else Format. If both are empty,
        /// StringUtil.AddMissingFormatArgument is asked for one, given the last variable index
        /// (Count - 1). Null variable objects become empty strings. With format "{0}-{1}" and
        /// values 12 and "AB", the result is "12-AB".
        /// </summary>
        public string GetValue()
        {
            string format = !string.IsNullOrEmpty(InstantiatedFormat) ? InstantiatedFormat : Format;
            format = !string.IsNullOrEmpty(format) ? format : StringUtil.AddMissingFormatArgument(format, Variables.Count - 1);

            List<object> variableValues = new List<object>();
            foreach (Variable variable in Variables)
            {
                variableValues.Add(variable.InstantiatedObject != null ? variable.InstantiatedObject : string.Empty);
            }

            // Without a format or without variables there is nothing to format, so callers get
            // null. ReplaceGeneratorNameWithValueRec treats null as a missing value.
            if (string.IsNullOrEmpty(format) || variableValues.Count <= 0)
            {
                return null;
            }

            return string.Format(format, variableValues.ToArray());
        }

        /// <summary>
        /// Pairs the formatted value with each variable's raw object, in list order, with nulls
        /// stored as empty strings.
        /// </summary>
        public GeneratorInstantiatedValue GetInstantiatedValue()
        {
            GeneratorInstantiatedValue instantiatedValue = new GeneratorInstantiatedValue();
            instantiatedValue.Value = GetValue();

            if (ContainsVariable)
            {
                foreach (Variable variable in Variables)
                {
                    instantiatedValue.VariableValues.Add(variable.InstantiatedObject != null ? variable.InstantiatedObject : string.Empty);
                }
            }

            return instantiatedValue;
        }

        public bool ContainsVariableType(VariableType type)
        {
            return ContainsVariable && Variables.Any(p => p.Type == type);
        }

        /// <summary>
        /// Filters by runtime type, so a variable implementing an interface TVariable is included.
        /// </summary>
        public List<TVariable> GetVariables<TVariable>()
        {
            return Variables.OfType<TVariable>().ToList();
        }

        public List<string> GetVariableIds()
        {
            return ContainsVariable ? Variables.Select(entry => entry.Id).ToList() : new List<string>();
        }

        /// <summary>
        /// Gets a fresh Id and one default String variable, and has no Name or Format, so GetValue
        /// must derive its format.
        /// </summary>
        public static Generator CreateNew()
        {
            return new Generator()
            {
                Variables = { Variable.GetDefaultInstance(VariableType.String) }
            };
        }

        /// <summary>
        /// Applies the preprocessors in list order, each working on the output of the previous one.
        /// A FindWhat that fails to compile raises an exception with a localized message that
        /// carries the regex error.
        /// </summary>
        public string ExecuteGeneratorPreprocessors(string originalValue)
        {
            string value = originalValue;

            if (!string.IsNullOrEmpty(originalValue) && ContainsPreprocessor)
            {
                foreach (GeneratorPreprocessor preprocessor in Preprocessors)
                {
                    Regex regex = null;
                    try
                    {
                        regex = new Regex(preprocessor.FindWhat);
                    }
                    catch (ArgumentException exception)
                    {
                        throw new Exception(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblGenerator_Preprocessor_InvalidRegex"), exception.Message));
                    }

                    if (regex != null)
                    {
                        // The matches are taken on the value before this preprocessor edits it, so
                        // their positions refer to the unedited string.
                        MatchCollection matches = regex.Matches(value);
                        if (matches != null)
                        {
                            string[] groupNames = RegexUtil.GetGroupNames(regex);

                            // Holds the running length change from earlier replacements and is
                            // added to each match position. A 2-char match at 3 replaced by 1 char
                            // sets index to -1, which moves the next match's original position one
                            // to the left.
                            int index = 0;
                            foreach (Match match in matches)
                            {
                                Dictionary<string, string> groupValues = RegexUtil.GetGroupValues(match, groupNames);
                                string replacedValue = RegexUtil.ReplaceWithGroupValues(preprocessor.ReplaceBy, groupValues);

                                // A match whose shifted range no longer fits inside the current
                                // value is skipped rather than edited.
                                if (!string.IsNullOrEmpty(value) && match.Index >= 0 && match.Index + index + match.Length <= value.Length)
                                {
                                    value = value.Remove(match.Index + index, match.Length);
                                    value = value.Insert(match.Index + index, replacedValue);

                                    // Equal-length replacements leave positions unchanged, so
                                    // index only moves when the lengths differ.
                                    if (string.IsNullOrEmpty(replacedValue) || match.Length != replacedValue.Length)
                                    {
                                        index += replacedValue.Length - match.Length;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// A new Id is taken when requested or when there is no source. The preprocessors,
        /// variables and precondition are copied into new lists and objects, and each is replaced
        /// only when the source has it.
        /// </summary>
        private void CopyProperties(Generator copy, bool generateNewId)
        {
            Id = generateNewId || copy == null ? RandomUtil.GetGUID() : copy.Id;

            if (copy != null)
            {
                Name = copy.Name;
                Format = copy.Format;
                InstantiatedFormat = copy.InstantiatedFormat;
                ValueType = copy.ValueType;

                if (copy.ContainsPreprocessor)
                {
                    Preprocessors = new List<GeneratorPreprocessor>(copy.Preprocessors.Select(p => new GeneratorPreprocessor(p)));
                }

                if (copy.ContainsVariable)
                {
                    Variables = new List<Variable>(
                        copy.Variables.Select(p => Variable.CreateCopy(p, generateNewId ? ObjectIdCreationType.GenerateNewId : ObjectIdCreationType.UseSameId)));
                }

                if (copy.Precondition != null)
                {
                    Precondition = new JsScript(copy.Precondition);
                }

            }
        }

        /// <summary>
        /// Collects the tokens in Format and those reported by each variable, and instantiates
        /// every one not yet in the context from otherGenerators. Each nested call gets the list
        /// minus the generator being instantiated, so recursion depth is bounded by the list length
        /// even when generators reference each other.
        /// </summary>
        private void InstantiateReferencedGenerators(List<Generator> otherGenerators, GeneratorContext generatorContext, VariableContext variableContext)
        {
            List<string> referencedGeneratorNames = ExtractGeneratorNames(Format);
            if (ContainsVariable)
            {
                foreach (Variable variable in Variables)
                {
                    referencedGeneratorNames.AddRange(variable.GetReferencedGeneratorNames());
                }
            }

            // Tokens come back without keys, so "${Codes[M]}" in Format resolves the generator
            // named "${Codes}".
            foreach (string referenceGeneratorName in referencedGeneratorNames)
            {
                if (!generatorContext.ContainsGeneratorName(referenceGeneratorName))
                {
                    Generator otherGenerator = otherGenerators.FirstOrDefault(entry => referenceGeneratorName == entry.Name);
                    if (otherGenerator != null)
                    {
                        List<Generator> generatorsCopy = new List<Generator>(otherGenerators);
                        generatorsCopy.Remove(otherGenerator);

                        otherGenerator.Instantiate(generatorsCopy, generatorContext, variableContext);
                    }
                }
            }

            if (!string.IsNullOrEmpty(Format))
            {
                // Non-SQL substitution: tokens whose generator yields null are removed here rather
                // than turned into SQL nulls.
                InstantiatedFormat = ReplaceGeneratorNamesWithValue(Format, generatorContext, false);
            }
        }

        /// <summary>
        /// Replaces this generator's own tokens in content and leaves other tokens untouched.
        /// </summary>
        private string ReplaceGeneratorNameWithValueRec(string content, GeneratorContext generatorContext, bool isSQL)
        {
            content = content ?? string.Empty;

            // Special case for mapping table objects
            // We replace them by their value instead of their string equivalent
            if (ValueType == GeneratorValueType.MappingTable)
            {
                if (InstantiatedObject is MappingTable)
                {
                    MappingTable mappingTable = InstantiatedObject as MappingTable;

                    // The token pattern is rebuilt for this name only, with the wrapper trimmed so
                    // "${Codes}" becomes "Codes". It is then matched with any key.
                    MatchCollection matches = Regex.Matches(content, string.Format(PATTERN_GENERATOR, Name.Trim(new char[] { '$', '{', '}' }), PATTERN_GENERATOR_GENERIC_ARRAY_CONTENT));
                    foreach (Match match in matches)
                    {
                        // The bracketed key, such as "M" in "${Codes[M]}", is what the mapping
                        // table is looked up with.
                        string key = match.Groups[PATTERN_GENERATOR_GROUP_ARRAY_CONTENT].Value;

                        MatchCollection keyMatches = Regex.Matches(key, PATTERN_GENERATOR_GENERIC);
                        string value = null;
                        if (keyMatches.Count > 0)
                        {
                            // With special generator
                            value = mappingTable.GetValue(ReplaceGeneratorNamesWithValue(key, generatorContext, isSQL));
                        }
                        else
                        {
                            value = mappingTable.GetValue(key);
                        }

                        // The looked-up value may itself contain generator tokens, which are
                        // expanded before insertion. For example, "${Codes[M]}" with M mapped to
                        // "Male" becomes "Male".
                        value = ReplaceGeneratorNamesWithValue(value, generatorContext, isSQL);
                        // Replaces every occurrence of this exact token, including the key, so
                        // repeated tokens are handled in one pass.
                        content = content.Replace(match.Groups[PATTERN_GENERATOR_GROUP_GENERATOR].Value, value);
                    }
                }
            }
            // Other types of generators
            else 
            {
                // GetValue is computed once here, so every occurrence of Name receives the same
                // value.
                string value = GetValue();

                if (value != null)
                {
                    content = content.Replace(Name, value);
                }
                else
                {
                    if (isSQL)
                    {
                        // In SQL text a missing value is handed to SqlUtil.ReplaceElementWithNull
                        // rather than left as an empty string.
                        content = SqlUtil.ReplaceElementWithNull(content, Name);
                    }
                    else
                    {
                        content = content.Replace(Name, string.Empty);
                    }
                }
            }

            return content;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returns null, as IXmlSerializable implementations customarily do.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Content is read only when the reader is on an element. It is parsed into a separate
        /// generator and copied with its ids kept, because ReadXml runs on an existing instance.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                Generator generator = GeneratorReaderUtil.ReadGenerator(reader);
                CopyProperties(generator, false);
            }
        }

        /// <summary>
        /// InstantiatedFormat is not written, only Format, so a read-back generator must be
        /// instantiated again. The nested elements are emitted only when present.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id?.Trim());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_FORMAT, Format);
            writer.WriteAttributeString(XML_ATTRIBUTE_VALUE_TYPE, ValueType.ToString());

            if (ContainsPreprocessor)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_PREPROCESSOR, Preprocessors);
            }

            if (ContainsVariable)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_VARIABLE, Variables);
            }

            if (Precondition != null)
            {
                XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_PRECONDITION, Precondition);
            }
        }

        #endregion IXmlSerializable Members
    }
}
