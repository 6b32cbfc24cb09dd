/*
 * Produces generated HL7 messages by copying template messages and overwriting their fields,
 * components and subcomponents with values built by configured generators. A call first builds a
 * list of field generators: the explicit field rules, plus, when a specification definition is
 * present, data-type generators matched to the elements found in the templates. It then runs one
 * round per configured generation count. Each round copies every template, applies each generator
 * at its position and passes the round's results to a callback. Values generated within a round
 * are cached by variable and original value, so repeated originals get the same replacement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7
{
    public class HL7MessageGenerator : IHL7MessageGenerator
    {
        /// <summary>
        /// Created anew at the start of each public generation call and shared by every round of
        /// that call; passed to variables when they are instantiated.
        /// </summary>
        private GeneratorContext _generatorContext;
        private VariableContext _variableContext;
        /// <summary>
        /// Caches generated values per variable id and original value; cleared at the start of each
        /// round.
        /// </summary>
        private MessageGeneratorValueDictionary _valueDictionary;

        public bool Cancelled { get; set; } = false;

        /// <summary>
        /// Collects the messages from every round through the callback, so the returned list holds
        /// the first round's copies first, each round in template order.
        /// </summary>
        public IList<Message.Message> GenerateMessages(IMessageGeneratorRules messageGeneratorRules, IList<Message.Message> templates,
            IHL7MessageGeneratorConfiguration configuration)
        {
            var results = new List<Message.Message>();
            MessagesGeneratedCallback messagesGeneratedCallback = generatedMessageResults =>
            {
                results.AddRange(generatedMessageResults.Select(x => x.GeneratedMessage));
            };
            GenerateMessages(messageGeneratorRules, templates, configuration, messagesGeneratedCallback);
            return results;
        }

        public void GenerateMessages(IMessageGeneratorRules messageGeneratorRules, IList<Message.Message> templates,
            IHL7MessageGeneratorConfiguration configuration, MessagesGeneratedCallback messagesGeneratedCallback)
        {
            // Fresh contexts and cache for each call, so nothing generated in an earlier call
            // leaks into this one.
            _generatorContext = new GeneratorContext();
            _variableContext = new VariableContext(_generatorContext);
            _valueDictionary = new MessageGeneratorValueDictionary();
            // Reset once per call, not once per round.
            LoadedValues.ResetLoadedEntries();

            var fieldGenerators = ExtractFieldGenerators(messageGeneratorRules, templates, configuration);

            // Cancelled is checked before each round; rounds already delivered to the callback
            // stay delivered. If it is true before the call, no round runs, since nothing here
            // resets it.
            for (var generationIndex = 0; generationIndex < configuration.GenerationNumber; generationIndex++)
            {
                if (Cancelled)
                {
                    break;
                }
                GenerateMessages(templates, configuration, fieldGenerators, messagesGeneratedCallback);
            }
        }

        public IList<IFieldGenerator> ExtractFieldGenerators(IMessageGeneratorRules messageGeneratorRules, IList<Message.Message> templates,
            IHL7MessageGeneratorConfiguration configuration)
        {
            // Explicit field rules come first and their positions are put in the key set, so a
            // data-type generator found later can never replace a rule for the same position.
            var generators = messageGeneratorRules.Fields.ToList();

            var fieldGeneratorKeys = new HashSet<string>(generators.Select(x => HL7Util.GetPositionFromSubComponent(x.Segment, x.Field, x.Component, x.SubComponent)));

            // Without a specification definition no data types can be resolved, so only the
            // explicit rules are returned.
            if (configuration.SpecificationDefinition != null)
            {
                var dataTypeGeneratorLookup = messageGeneratorRules.DataTypes.ToLookup(x => x.DataType, x => x);

                foreach (var message in templates)
                {
                    foreach (var segment in message.Segments)
                    {
                        if (segment.ContainsField)
                        {
                            foreach (var field in segment.Fields)
                            {
                                // With GenerateValueOnEmptyField off, empty or null elements get
                                // no data-type generator, at every level of nesting.
                                if (!configuration.GenerateValueOnEmptyField && field.IsEmptyOrContainsNullValue)
                                {
                                    continue;
                                }

                                if (field.HasChildren) // Check on Components
                                {
                                    foreach (var component in field.Components)
                                    {
                                        if (!configuration.GenerateValueOnEmptyField && component.IsEmptyOrContainsNullValue)
                                        {
                                            continue;
                                        }

                                        if (component.HasChildren) // Check on SubComponents
                                        {
                                            foreach (var subComponent in component.SubComponents)
                                            {
                                                if (!configuration.GenerateValueOnEmptyField && subComponent.IsEmptyOrContainsNullValue)
                                                {
                                                    continue;
                                                }

                                                // Subcomponent level: first try the specification
                                                // entry for this exact subcomponent. A generator
                                                // qualifies if it has no component index, if its
                                                // index equals this subcomponent's index, or if this
                                                // is subcomponent 1.
                                                var hl7Field = HL7Util.GetHL7FieldFromPosition(subComponent.Name);
                                                var fieldLink = configuration.SpecificationDefinition.GetFieldLink(hl7Field.Segment, hl7Field.Field ?? 0, hl7Field.Component, hl7Field.SubComponent);
                                                if (fieldLink != null)
                                                {
                                                    var dataTypeGenerator = HL7MessageGeneratorUtil.FindDataTypeGenerator(dataTypeGeneratorLookup, fieldLink.DataType, x => (x.Component == null) || (x.Component == hl7Field.SubComponent) || (hl7Field.SubComponent == 1));
                                                    if (dataTypeGenerator != null)
                                                    {
                                                        AddFieldGeneratorIfNotExist(hl7Field, dataTypeGenerator, ref fieldGeneratorKeys, ref generators);
                                                        // Skips the component-level fallback below once an
                                                        // exact match was found.
                                                        continue;
                                                    }
                                                }

                                                // Fallback: take the data type of the enclosing
                                                // component and pick the generator whose component
                                                // index equals this subcomponent's index. For
                                                // example, subcomponent 3 of component 2 uses the
                                                // component 2 data type and a generator with
                                                // Component 3.
                                                var dataTypeFieldLink = configuration.SpecificationDefinition.GetFieldLink(hl7Field.Segment, hl7Field.Field ?? 0, hl7Field.Component, null);
                                                if (dataTypeFieldLink != null)
                                                {
                                                    var dataTypeGenerator = HL7MessageGeneratorUtil.FindDataTypeGenerator(dataTypeGeneratorLookup, dataTypeFieldLink.DataType, x => x.Component.HasValue && (x.Component == hl7Field.SubComponent));
                                                    if (dataTypeGenerator != null)
                                                    {
                                                        AddFieldGeneratorIfNotExist(hl7Field, dataTypeGenerator, ref fieldGeneratorKeys, ref generators);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Component without subcomponents: same two-step
                                            // search, one level up, first the component's own
                                            // entry, then the field's data type with a generator
                                            // whose index equals this component's index.
                                            var hl7Field = HL7Util.GetHL7FieldFromPosition(component.Name);
                                            var fieldLink = configuration.SpecificationDefinition.GetFieldLink(hl7Field.Segment, hl7Field.Field ?? 0, hl7Field.Component, null);
                                            if (fieldLink != null)
                                            {
                                                var dataTypeGenerator = HL7MessageGeneratorUtil.FindDataTypeGenerator(dataTypeGeneratorLookup, fieldLink.DataType, x => (x.Component == null) || (x.Component == hl7Field.Component) || (hl7Field.Component == 1));
                                                if (dataTypeGenerator != null)
                                                {
                                                    AddFieldGeneratorIfNotExist(hl7Field, dataTypeGenerator, ref fieldGeneratorKeys, ref generators);
                                                    continue;
                                                }
                                            }

                                            var dataTypeFieldLink = configuration.SpecificationDefinition.GetFieldLink(hl7Field.Segment, hl7Field.Field ?? 0, null, null);
                                            if (dataTypeFieldLink != null)
                                            {
                                                var dataTypeGenerator = HL7MessageGeneratorUtil.FindDataTypeGenerator(dataTypeGeneratorLookup, dataTypeFieldLink.DataType, x => x.Component.HasValue && (x.Component == hl7Field.Component));
                                                if (dataTypeGenerator != null)
                                                {
                                                    AddFieldGeneratorIfNotExist(hl7Field, dataTypeGenerator, ref fieldGeneratorKeys, ref generators);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Field without components: only generators with no component
                                    // index or with index 1 qualify, since a plain field value
                                    // stands for its first component.
                                    var hl7Field = HL7Util.GetHL7FieldFromPosition(field.Name);
                                    var fieldLink = configuration.SpecificationDefinition.GetFieldLink(hl7Field.Segment, hl7Field.Field ?? 0, null, null);
                                    if (fieldLink != null)
                                    {
                                        var dataTypeGenerator = HL7MessageGeneratorUtil.FindDataTypeGenerator(dataTypeGeneratorLookup, fieldLink.DataType, x => (x.Component == null) || (x.Component == 1));
                                        if (dataTypeGenerator != null)
                                        {
                                            AddFieldGeneratorIfNotExist(hl7Field, dataTypeGenerator, ref fieldGeneratorKeys, ref generators);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Generators that use a linked field variable go last, so that the others are generated first
            var orderedGenerators = generators.Where(x => !x.Generator.ContainsVariableType(VariableType.HL7Field)).ToList();
            // Where keeps the original order, so each group stays in the order rules and
            // discovered generators were added.
            orderedGenerators.AddRange(generators.Where(x => x.Generator.ContainsVariableType(VariableType.HL7Field)));

            return orderedGenerators;
        }

        private void GenerateMessages(IList<Message.Message> templates, IHL7MessageGeneratorConfiguration configuration, IList<IFieldGenerator> fieldGenerators, MessagesGeneratedCallback messagesGeneratedCallback)
        {
            _valueDictionary.ResetValues();

            // Each template yields a new Message built from it, and generators change these, not
            // the templates.
            var generatedMessageResult = templates.Select(m => new GeneratedMessageResult {GeneratedMessage = new Message.Message(m)}).ToList();

            foreach (var result in generatedMessageResult)
            {
                foreach (var fieldGenerator in fieldGenerators)
                {
                    // Chooses the most specific level the generator names: subcomponent if both
                    // indexes are set, else component, else whole field.
                    if (fieldGenerator.Component != null && fieldGenerator.SubComponent != null)
                    {
                        GenerateSubComponentsValue(fieldGenerator, configuration, result);
                    }
                    else if (fieldGenerator.Component != null)
                    {
                        GenerateComponentsValue(fieldGenerator, configuration, result);
                    }
                    else
                    {
                        GeneratedFieldsValue(fieldGenerator, configuration, result);
                    }
                }
            }

            // The callback gets the whole round at once, after every generator has run on every
            // message.
            messagesGeneratedCallback.Invoke(generatedMessageResult);
        }

        private void GeneratedFieldsValue(IFieldGenerator fieldGenerator, IHL7MessageGeneratorConfiguration configuration, GeneratedMessageResult generatedMessageResult)
        {
            // Can return more than one field, for example several repetitions matching the
            // position.
            var fields = generatedMessageResult.GeneratedMessage.GetFieldsFromPosition(fieldGenerator.Segment, fieldGenerator.SegmentRepetition,
                fieldGenerator.Field, fieldGenerator.FieldRepetition);

            foreach (var field in fields)
            {
                if (!configuration.GenerateValueOnEmptyField && field.IsEmptyOrContainsNullValue)
                {
                    continue;
                }

                // The value is replaced and the element is recorded in GeneratedObjects, so the
                // result lists every element that changed.
                field.Value = GetGeneratedValue(fieldGenerator, field.Value, generatedMessageResult.GeneratedMessage);
                generatedMessageResult.GeneratedObjects.Add(field);
            }
        }

        private void GenerateComponentsValue(IFieldGenerator fieldGenerator, IHL7MessageGeneratorConfiguration configuration, GeneratedMessageResult generatedMessageResult)
        {
            var components = generatedMessageResult.GeneratedMessage.GetComponentsFromPosition(fieldGenerator.Segment, fieldGenerator.SegmentRepetition, fieldGenerator.Field,
                fieldGenerator.FieldRepetition, fieldGenerator.Component ?? default(int), false);

            // If the position holds no components and the generator targets component 1, the field
            // value itself is treated as that component.
            if (components.IsNotEmpty())
            {
                foreach (var component in components)
                {
                    if (!configuration.GenerateValueOnEmptyField && component.IsEmptyOrContainsNullValue)
                    {
                        continue;
                    }

                    component.Value = GetGeneratedValue(fieldGenerator, component.Value, generatedMessageResult.GeneratedMessage);
                    generatedMessageResult.GeneratedObjects.Add(component);
                }
            }
            else if (fieldGenerator.Component == 1)
            {
                GeneratedFieldsValue(fieldGenerator, configuration, generatedMessageResult);
            }
        }

        private void GenerateSubComponentsValue(IFieldGenerator fieldGenerator, IHL7MessageGeneratorConfiguration configuration, GeneratedMessageResult generatedMessageResult)
        {
            var subComponents = generatedMessageResult.GeneratedMessage.GetSubComponentsFromPosition(fieldGenerator.Segment, fieldGenerator.SegmentRepetition, fieldGenerator.Field,
                fieldGenerator.FieldRepetition, fieldGenerator.Component ?? default(int), fieldGenerator.SubComponent ?? default(int), false);

            // Likewise subcomponent 1 falls back to the component, which may in turn fall back to
            // the field, so a generator for x.1.1 still applies to an element with no separators.
            if (subComponents.IsNotEmpty())
            {
                foreach (var subComponent in subComponents)
                {
                    if (!configuration.GenerateValueOnEmptyField && subComponent.IsEmptyOrContainsNullValue)
                    {
                        continue;
                    }

                    subComponent.Value = GetGeneratedValue(fieldGenerator, subComponent.Value, generatedMessageResult.GeneratedMessage);
                    generatedMessageResult.GeneratedObjects.Add(subComponent);
                }
            }
            else if (fieldGenerator.SubComponent == 1)
            {
                GenerateComponentsValue(fieldGenerator, configuration, generatedMessageResult);
            }
        }

        private void AddFieldGeneratorIfNotExist(HL7Field hl7Field, IDataTypeGenerator dataTypeGenerator, ref HashSet<string> fieldGeneratorKeys, ref List<IFieldGenerator> fieldGenerators)
        {
            // The key uses the same position string as the explicit rules, so a position found
            // again in a later template or segment is added only once.
            var key = HL7Util.GetPositionFromHL7Field(hl7Field);
            if (!fieldGeneratorKeys.Contains(key))
            {
                var fieldGenerator = new FieldGenerator
                {
                    Enabled = dataTypeGenerator.Enabled,
                    Segment = hl7Field.Segment,
                    Field = hl7Field.Field ?? 0,
                    Component = hl7Field.Component,
                    SubComponent = hl7Field.SubComponent,
                    Generator = new Generator(dataTypeGenerator.Generator, true)
                };

                fieldGeneratorKeys.Add(key);
                fieldGenerators.Add(fieldGenerator);
            }
        }

        /// <summary>
        /// Builds one value from the generator's variables. Slot i of the value array takes
        /// variable i, and the slots are either joined directly or passed to the generator's format
        /// string.
        /// </summary>
        private string GetGeneratedValue(IFieldGenerator fieldGenerator, string originalValue, Message.Message message)
        {
            if (fieldGenerator != null)
            {
                var variables = fieldGenerator.Generator.Variables;
                var outputFormat = fieldGenerator.Generator.Format;

                var formatCount = 0;
                var formatArguments = new List<FormatArgument>();

                // With a format, the array gets one more slot than the out value from
                // GetFormatArguments, so an out value of 2 gives slots 0 to 2.
                if (!string.IsNullOrEmpty(outputFormat))
                {
                    formatArguments = StringUtil.GetFormatArguments(outputFormat, out formatCount);
                    formatCount++;
                }
                else
                {
                    // Without a format there is one slot per variable and the argument list stays
                    // empty, so every slot uses the default FormatArgument below.
                    formatCount = variables.Count;
                    formatArguments = new List<FormatArgument>(formatCount);
                }

                var generatedValues = new object[formatCount];

                for (var formatIndex = 0; formatIndex < formatCount; formatIndex++)
                {
                    var formatArgument = formatArguments.Count > formatIndex ? formatArguments[formatIndex] : new FormatArgument(formatIndex, 0, string.Empty);
                    // A slot past the last variable stays null.
                    var variable = variables.Count > formatIndex ? variables[formatIndex] : null;

                    if (variable != null)
                    {
                        // Within a round the same variable and the same original value reuse the
                        // cached result. For example, two fields that both hold the same original
                        // value get the same generated value.
                        if (_valueDictionary.ContainsValue(variable.Id, originalValue))
                        {
                            var value = _valueDictionary.GetValue(variable.Id, originalValue);
                            if (value is string && formatArgument.ContainsFormat)
                            {
                                // When the format argument carries a format specifier, a cached
                                // string is tried as a long so that numeric specifiers can apply
                                // to it.
                                value = FormatUtil.TryParseLong(value as string, true);
                            }

                            generatedValues[formatIndex] = value;
                        }
                        else
                        {
                            object generatedValue = null;

                            try
                            {
                                // Linked-field variables read the current value of another element
                                // in the same message and are not cached. Their generators were
                                // ordered last, so the linked element already holds its generated
                                // value.
                                if (variable.Type == VariableType.HL7Field)
                                {
                                    var hl7FieldVariable = variable as HL7FieldVariable;
                                    if (hl7FieldVariable != null)
                                    {
                                        // Missing repetitions default to 0, and a missing element
                                        // yields an empty string.
                                        generatedValue = message.GetElementValue(hl7FieldVariable.Segment, hl7FieldVariable.SegmentRepetition ?? 0, hl7FieldVariable.Field,
                                            hl7FieldVariable.FieldRepetition ?? 0, hl7FieldVariable.Component, hl7FieldVariable.SubComponent).GetValueOrDefault(string.Empty);
                                    }
                                }
                                else
                                {
                                    if (variable.Type == VariableType.DateTime)
                                    {
                                        // A date variable uses the original value as its reference
                                        // when it is set to use the actual value or has no output
                                        // format.
                                        if ((variable as DateTimeVariable).DateReferenceBase == DateGeneratorReferenceBase.ActualValue || string.IsNullOrEmpty((variable as DateTimeVariable).DateOutputFormat))
                                        {
                                            (variable as DateTimeVariable).Reference = originalValue;
                                        }
                                    }

                                    variable.Instantiate(fieldGenerator.Generator, null, _variableContext);
                                    generatedValue = variable.InstantiatedObject;

                                    // A numeric variable with no decimal places becomes a long by
                                    // truncation, so 3.7 becomes 3 and prints without a fraction.
                                    if (variable.Type == VariableType.Numeric && (variable as NumericVariable).DecimalScale == 0 && generatedValue is double)
                                    {
                                        generatedValue = (long)(double)generatedValue;
                                    }

                                    // Stored so later elements with this original value in the
                                    // same round reuse the result.
                                    _valueDictionary.ReplaceValue(variable.Id, originalValue, generatedValue);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failing variable is logged and leaves its slot null instead of
                                // stopping the round.
                                ErrorUtil.LogError(ex);
                            }

                            generatedValues[formatIndex] = generatedValue;
                        }
                    }
                }

                if (string.IsNullOrEmpty(outputFormat))
                {
                    // Without a format, a single null slot returns null. Otherwise the slots are
                    // concatenated, with nulls contributing nothing, so variables yielding "AB"
                    // and 12 give "AB12".
                    return generatedValues.Length == 1 && generatedValues[0] == null ? null : "" + String.Concat(generatedValues);
                }

                // Format placeholders are filled by slot index, and null slots print as empty
                // text.
                return string.Format(outputFormat, generatedValues);
            }

            // Reached only when no generator is given, so the element is set to an empty string.
            return string.Empty;
        }
    }
}
