/*
 * Describes one de-identification rule: a schema data type name, an XPath suffix relative to
 * elements of that type, an enabled flag and a Generator that produces the replacement values. The
 * public static GetDeIdentificationFields walks every root element of the specification schemas
 * and recurses through group references, choices, sequences and typed elements. For each element
 * whose type matches a rule, it emits a field whose XPath is the element path plus the rule's
 * suffix, with copied preprocessors and renumbered variables. A ProcessedHierarchy carried down
 * each branch stops descent into types already met on the path. A second set of overloads records
 * type-to-hierarchy results instead, and IXmlSerializable reads and writes a rule as attributes
 * plus a Generator element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Almevan.Shared.Entity.DeIdentification;
using System.Xml.XPath;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationDataType : IXmlSerializable
    {
        #region XML Constants

        /// <summary>
        /// Attribute and element names shared by WriteXml; reading is delegated to
        /// DeIdentificationSettingsReaderUtil.
        /// </summary>
        public const string XML_ATTRIBUTE_ENABLED = "Enabled";
        public const string XML_ATTRIBUTE_DATA_TYPE = "DataType";
        public const string XML_ATTRIBUTE_XPATH = "XPath";

        public const string XML_ELEMENT_GENERATOR = "Generator";

        #endregion XML Constants

        #region Constructors

        /// <summary>
        /// Unlike the copy constructor, a new rule always starts with a generator from
        /// Generator.CreateNew.
        /// </summary>
        public DeIdentificationDataType()
        {
            Generator = Almevan.Shared.Generator.CreateNew();
        }

        /// <summary>
        /// With a null source, CopyProperties sets nothing, so Generator stays null.
        /// </summary>
        public DeIdentificationDataType(DeIdentificationDataType copy, bool generateNewId)
        {
            CopyProperties(copy, generateNewId);
        }
        
        #endregion Constructors

        #region Properties

        public bool Enabled { get; set; }
        public string DataType { get; set; }
        /// <summary>
        /// Appended directly to the element's own path, so it normally starts with '/' (for example
        /// "/Family").
        /// </summary>
        public string XPath { get; set; }
        public Generator Generator { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns an empty list when the definition is null, the rule list is null or empty, or no
        /// schema with a root element is found.
        /// </summary>
        public static List<DeIdentificationField> GetDeIdentificationFields(SpecificationDefinitionXml specificationDefinition, List<DeIdentificationDataType> dataTypes)
        {
            List<DeIdentificationField> deIdentificationFields = new List<DeIdentificationField>();

            if (specificationDefinition != null && dataTypes != null && dataTypes.Count > 0)
            {
                List<SpecificationSchemaReference> specSchemaRefs = specificationDefinition.GetSpecificationSchemaWithRootElement();
                if (specSchemaRefs.Count > 0)
                {
                    // Counters shared across the whole walk, one per trimmed, lower-cased variable
                    // id of every rule's generator, all starting at 0, so that copies made
                    // anywhere in the result get distinct numbers.
                    var variableIdsUsage = new Dictionary<string, int>();
                    foreach (var deIdType in dataTypes)
                    {
                        foreach (var varId in deIdType.Generator.GetVariableIds())
                        {
                            variableIdsUsage[varId?.Trim()?.ToLowerInvariant()] = 0;
                        }
                    }

                    foreach (var specSchemaRef in specSchemaRefs)
                    {
                        foreach (var element in specSchemaRef.SpecificationSchema.RootElements)
                        {
                            // Every root starts with an empty parent path and a fresh
                            // ProcessedHierarchy, so type tracking does not carry over between
                            // roots.
                            deIdentificationFields.AddRange(GetDeIdentificationFields(element,
                                                                                        String.Empty,
                                                                                        specSchemaRef.SpecificationSchema,
                                                                                        dataTypes,
                                                                                        variableIdsUsage,
                                                                                        new ProcessedHierarchy()));
                        }
                    }
                }
            }

            return deIdentificationFields;
        }

        /// <summary>
        /// Create a copy from given DeIdentificationDataType
        /// </summary>
        /// <param name="deIdDataType">DeIdentificationDataType to copy</param>
        /// <param name="generateNewId">if true, will generate new id (for example, when we copy an item)</param>
        private void CopyProperties(DeIdentificationDataType deIdDataType, bool generateNewId)
        {
            if (deIdDataType != null)
            {
                Enabled = deIdDataType.Enabled;
                DataType = deIdDataType.DataType;
                XPath = deIdDataType.XPath;

                // The generator is rebuilt, not shared; generateNewId is passed through so that a
                // duplicate can get its own id while deserialization keeps the stored one.
                Generator = new Generator(deIdDataType.Generator, generateNewId);
            }
        }

        /// <summary>
        /// Each match of a rule gets new variable instances whose ids are suffixed with a running
        /// number. For example, variable "Name" matched at two elements becomes "Name-1" and then
        /// "Name-2", with the counter keyed on the trimmed, lower-cased id.
        /// </summary>
        private static List<Variable> CopyVariables(DeIdentificationDataType dataType, Dictionary<string, int> variableIdsUsage)
        {
            var copyVariables = new List<Variable>();

            if (dataType.Generator.ContainsVariable)
            {
                foreach (var variable in dataType.Generator.Variables)
                {
                    var copyVariable = Variable.CreateCopy(variable, ObjectIdCreationType.NewId);

                    var variableKey = variable.Id?.Trim()?.ToLowerInvariant();
                    // An id missing from the counters gets suffix 1 without being recorded, so
                    // repeats of that id would all end in -1.
                    copyVariable.Id = $"{variable.Id}-{(variableIdsUsage.ContainsKey(variableKey) ? ++variableIdsUsage[variableKey] : 1)}";
                    copyVariables.Add(copyVariable);
                }
            }

            return copyVariables;
        }

        /// <summary>
        /// Dispatches on the schema particle kind: group references resolve to their group's child,
        /// choices and sequences visit every branch, and elements go to the Element overload.
        /// Anything else, or an empty or unresolved particle, yields an empty list.
        /// </summary>
        private static List<DeIdentificationField> GetDeIdentificationFields(ElementChild elementChild,
                                                            String parentXPath,
                                                            SpecificationSchema specificationSchema,
                                                            List<DeIdentificationDataType> dataTypes,
                                                            Dictionary<string, int> variableIds,
                                                            ProcessedHierarchy alreadyProcessedDataTypes)
        {
            if (elementChild is ElementGroupReference)
            {
                ElementGroupReference elementRef = elementChild as ElementGroupReference;
                ElementGroup elementGroup = specificationSchema.GetElementGroup(elementRef.Ref);
                if (elementGroup != null && elementGroup.Child != null)
                {
                    return GetDeIdentificationFields(elementGroup.Child, parentXPath, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes);
                }
            }
            else if (elementChild is Choice)
            {
                Choice choice = elementChild as Choice;
                if (choice.ContainsChoice)
                {
                    List<DeIdentificationField> fields = new List<DeIdentificationField>();
                    foreach (ElementChild child in choice.Choices)
                    {
                        fields.AddRange(GetDeIdentificationFields(child, parentXPath, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes));
                    }

                    return fields;
                }
            }
            else if (elementChild is Sequence)
            {
                Sequence sequence = elementChild as Sequence;
                if (sequence.ContainsChild)
                {
                    List<DeIdentificationField> fields = new List<DeIdentificationField>();
                    foreach (ElementChild child in sequence.Children)
                    {
                        fields.AddRange(GetDeIdentificationFields(child, parentXPath, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes));
                    }

                    return fields;
                }
            }
            else if (elementChild is Element)
            {
                return GetDeIdentificationFields(elementChild as Element, parentXPath, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes);
            }

            return new List<DeIdentificationField>();
        }

        /// <summary>
        /// Produces the fields for one element and its descendants. Example: a root element
        /// "Patient" with child "Name" of type "NameType", and a rule for "NameType" with XPath
        /// "/Family", give "/Patient/Name/Family".
        /// </summary>
        private static List<DeIdentificationField> GetDeIdentificationFields(Element element,
                                                            String parentXPath,
                                                            SpecificationSchema specificationSchema,
                                                            List<DeIdentificationDataType> dataTypes,
                                                            Dictionary<string, int> variableIds,
                                                            ProcessedHierarchy alreadyProcessedDataTypes)
        {
            List<DeIdentificationField> deIdentificationFields = new List<DeIdentificationField>();
            // Elements without a type name produce nothing and are not descended into.
            if (element != null && !String.IsNullOrEmpty(element.Type) &&
                specificationSchema != null && dataTypes != null)
            {
                // A type already met on this path is not expanded again, which ends recursion
                // through self-referencing types.
                bool isAlreadyProcessed = alreadyProcessedDataTypes.ContainsDataType(element.Type);

                // For a repeated type the prefix is the string form of the entry recorded for that
                // type, not the current parent path.
                string currentXPath = String.Format("{0}/{1}", isAlreadyProcessed
                                                                ? alreadyProcessedDataTypes.GetDataType(element.Type).ToString()
                                                                : parentXPath, element.Name);
                // Matching uses exact string equality on DataType, and Enabled is not checked
                // here, so several rules for the same type each add a field.
                var filteredTypes = dataTypes.Where(p => p.DataType == element.Type);
                foreach (DeIdentificationDataType deIdDataType in filteredTypes)
                {
                    // Each field gets its own GeneratorPreprocessor objects, or null when the rule
                    // has none.
                    var copiedPreprocessors = deIdDataType.Generator.ContainsPreprocessor ? deIdDataType.Generator.Preprocessors.Select(p => new GeneratorPreprocessor(p)).ToList() : null;
                    var copiedVariables = CopyVariables(deIdDataType, variableIds);
                    string currentFullXPath = currentXPath + deIdDataType.XPath;
                    deIdentificationFields.Add(new DeIdentificationField(currentFullXPath,
                                                    deIdDataType.Generator.Format,
                                                    copiedPreprocessors,
                                                    copiedVariables));
                }

                if (!isAlreadyProcessed)
                {
                    // Children work on a new hierarchy built from this one, and the caller's
                    // instance is not modified here, so siblings continue with the hierarchy as it
                    // was.
                    ProcessedHierarchy newAlreadyProccessedDataTypes = new ProcessedHierarchy(alreadyProcessedDataTypes);
                    newAlreadyProccessedDataTypes.AddElement(element.Type);
                    newAlreadyProccessedDataTypes.AddLevel(element.Name);
                    // The child particle is resolved through the schema, and its elements extend
                    // currentXPath.
                    deIdentificationFields.AddRange(GetDeIdentificationFields(specificationSchema.GetElementChild(element),
                                                                                currentXPath,
                                                                                specificationSchema,
                                                                                dataTypes,
                                                                                variableIds,
                                                                                newAlreadyProccessedDataTypes));
                }
            }

            return deIdentificationFields;
        }

        /// <summary>
        /// Walks the same particle kinds as the list-returning overload, but records each element
        /// type with its XPath hierarchy into result instead of building fields.
        /// </summary>
        private static void GetDeIdentificationFields(GetDeIdentificationFieldsResult result,
                                                            ElementChild elementChild,
                                                            XPathDataTypeHierarchy hierarchy,
                                                            SpecificationSchema specificationSchema,
                                                            List<DeIdentificationDataType> dataTypes,
                                                            Dictionary<string, int> variableIds,
                                                            ProcessedHierarchy alreadyProcessedDataTypes)
        {
            if (elementChild is ElementGroupReference)
            {
                ElementGroupReference elementRef = elementChild as ElementGroupReference;
                ElementGroup elementGroup = specificationSchema.GetElementGroup(elementRef.Ref);
                if (elementGroup != null && elementGroup.Child != null)
                {
                    GetDeIdentificationFields(result, elementGroup.Child, hierarchy, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes);
                    return;
                }
            }
            else if (elementChild is Choice)
            {
                Choice choice = elementChild as Choice;
                if (choice.ContainsChoice)
                {
                    foreach (ElementChild child in choice.Choices)
                    {
                        GetDeIdentificationFields(result, child, hierarchy, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes);
                    }
                    return;
                }
            }
            else if (elementChild is Sequence)
            {
                Sequence sequence = elementChild as Sequence;
                if (sequence.ContainsChild)
                {
                    foreach (ElementChild child in sequence.Children)
                    {
                        GetDeIdentificationFields(result, child, hierarchy, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes);
                    }
                    return;
                }
            }
            else if (elementChild is Element)
            {
                GetDeIdentificationFields(result, elementChild as Element, hierarchy, specificationSchema, dataTypes, variableIds, alreadyProcessedDataTypes);
                return;
            }
        }

        /// <summary>
        /// A newly met type adds the element name as a level to the given hierarchy and records
        /// that hierarchy for the type before descending with copies of both trackers. A repeated
        /// type records the hierarchy stored for it and stops.
        /// </summary>
        private static void GetDeIdentificationFields(GetDeIdentificationFieldsResult result,
                                                        Element element,
                                                        XPathDataTypeHierarchy hierarchy,
                                                        SpecificationSchema specificationSchema,
                                                        List<DeIdentificationDataType> dataTypes,
                                                        Dictionary<string, int> variableIds,
                                                        ProcessedHierarchy alreadyProcessedDataTypes)
        {
            if (element != null && !String.IsNullOrEmpty(element.Type) &&
                specificationSchema != null && dataTypes != null)
            {
                if (!alreadyProcessedDataTypes.ContainsDataType(element.Type))
                {
                    // AddLevel is called on the caller's hierarchy object itself, before the copy
                    // passed to the children is made.
                    hierarchy.AddLevel(element.Name);
                    result.AddResult(element.Type, hierarchy);

                    XPathDataTypeHierarchy newHierarchy = new XPathDataTypeHierarchy(hierarchy);
                    ProcessedHierarchy newAlreadyProccessedDataTypes = new ProcessedHierarchy(alreadyProcessedDataTypes);
                    newAlreadyProccessedDataTypes.AddElement(element.Type);
                    newAlreadyProccessedDataTypes.AddLevel(element.Name);
                    GetDeIdentificationFields(result,
                                                specificationSchema.GetElementChild(element),
                                                newHierarchy,
                                                specificationSchema,
                                                dataTypes,
                                                variableIds,
                                                newAlreadyProccessedDataTypes);
                }
                else
                {
                    result.AddResult(element.Type, alreadyProcessedDataTypes.GetDataType(element.Type));
                }
            }
        }

        #endregion Methods

        #region IXmlSerializable implementation

        /// <summary>
        /// Returning null is the IXmlSerializable convention for providing no schema.
        /// </summary>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Content is read only when the reader is positioned on an element after skipping
            // whitespace and similar nodes; otherwise the instance is left unchanged.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                DeIdentificationDataType deidDataType = DeIdentificationSettingsReaderUtil.ReadDeIdentificationDataType(reader);
                // Copies from the freshly read rule with generateNewId false, so the stored
                // generator id is kept.
                CopyProperties(deidDataType, false);
            }
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
            // Attributes must be written before the Generator child element; Enabled is written
            // through bool.ToString, which gives "True" or "False".
            writer.WriteAttributeString(XML_ATTRIBUTE_ENABLED, Enabled.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_DATA_TYPE, DataType);
            writer.WriteAttributeString(XML_ATTRIBUTE_XPATH, XPath);

            XmlUtil.WriteXmlSerializable(writer, XML_ELEMENT_GENERATOR, Generator);
        }
        #endregion IXmlSerializable implementation
    }
}
