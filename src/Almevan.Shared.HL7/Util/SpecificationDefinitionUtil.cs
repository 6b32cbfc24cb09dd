/*
 * Static helpers around specification definitions of HL7 v2 messages. They read and write these
 * definitions as packages together with their custom template, control values, reverse-engineering
 * parts and tables. They generate a sample message template from a message definition, and they
 * infer field, component and sub-component definitions and basic data types from received values.
 * They walk message structures to match received segments and relax usages, and they build
 * position labels and pick lists. Generation runs from GenerateMessageTemplateFromSpecification
 * through ProcessSegmentGroupOrSegment to CreateMessageTemplateSegment and GetGeneratedValue; the
 * only shared state is the lazily built basic-type list and the default encoding characters.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Almevan.Shared.HL7.MessageTemplateConfiguration;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.HL7.Message;

#endregion Using Directives

namespace Almevan.Shared.HL7.Util
{
    public class SpecificationDefinitionUtil
    {
        #region Fields

        #region XML Attributes

        /// <summary>
        /// Attribute names read from the root element of the definition XML when only its id and
        /// name are wanted.
        /// </summary>
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";

        #endregion XML Attributes

        /// <summary>
        /// Contains all <see cref="BasicDataType"/>
        /// </summary>
        private static IEnumerable<BasicDataType> _basicDataTypes;

        #endregion Fields

        #region Methods

        #region Static Methods

        /// <summary>
        /// Loads a specificationDefinition package from a stream, and gets the Id and the name.
        /// </summary>
        /// <param name="stream">the stream to get the SpecificationDefinition from.</param>
        /// <param name="id">the Id returned.</param>
        /// <param name="name">the name returned.</param>
        public static void GetSpecificationDefinitionIdAndName(Stream stream, out string id, out string name)
        {
            // Both outputs start empty, so a null stream, a package of another type or a swallowed
            // exception all return empty strings; a root element that lacks one of the attributes
            // sets that output to null.
            id = String.Empty;
            name = String.Empty;

            if (stream != null)
            {
                try
                {
                    // A stream that is not a valid package throws here, and the exception is
                    // absorbed by the catch below.
                    using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
                    {
                        // Check if SpecificationDefinition package file exists.
                        PackagePart packageInfoPart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("/packageInfo.xml"));
                        PackageInfo packageInfo = packageInfoPart != null ? StreamUtil.GetObjectFromStream<PackageInfo>(packageInfoPart.GetStream()) : null;
                        // Only packages whose info part declares the SpecificationDefinition type
                        // are read; any other type leaves id and name empty.
                        if (packageInfo != null && packageInfo.PackageType == PackageType.SpecificationDefinition)
                        {
                            PackagePart specificationDefinitionPart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("/specificationDefinition.xml"), false);
                            if (specificationDefinitionPart != null)
                            {
                                // Read the id and the name
                                XmlTextReader textReader = new XmlTextReader(specificationDefinitionPart.GetStream());
                                // Clearing XmlResolver keeps the reader from resolving external
                                // entities or DTD references found in the part.
                                textReader.XmlResolver = null;
                                // MoveToContent skips the declaration and whitespace up to the
                                // root element; only the root's attributes are read, so the rest
                                // of the definition is not parsed.
                                if (textReader.MoveToContent() == XmlNodeType.Element)
                                {
                                    id = textReader[XML_ATTRIBUTE_ID];
                                    name = textReader[XML_ATTRIBUTE_NAME];
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Do not crash the caller because we ignore files
                }
            }
        }

        /// <summary>
        /// Stream overload: a null stream gives null. A stream that is not a package raises
        /// FileFormatException, which is rethrown as a PackageException of type InvalidPackage. A
        /// valid package of another type throws from the package overload.
        /// </summary>
        public static SpecificationDefinition LoadSpecificationDefinitionPackage(Stream stream)
        {
            SpecificationDefinition SpecificationDinition = null;

            if (stream != null)
            {
                try
                {
                    using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
                    {
                        SpecificationDinition = LoadSpecificationDefinitionPackage(package);
                    }
                }
                catch (FileFormatException ex)
                {
                    throw new PackageException(ex.Message, PackageExceptionType.InvalidPackage);
                }
            }
            return SpecificationDinition;
        }

        /// <summary>
        /// Loads a specificationDefinition package from a file.
        /// </summary>
        /// <param name="pathSource">the path for the file.</param>
        /// <returns>the SpecificationDefinition.</returns>
        public static SpecificationDefinition LoadSpecificationDefinitionPackage(string pathSource)
        {
            // Path overload: a null or empty path gives null. Errors raised while opening the file
            // or reading the package reach the caller unchanged.
            SpecificationDefinition specificationDefinition = null;

            if (!String.IsNullOrEmpty(pathSource))
            {
                using (Package package = Package.Open(pathSource, FileMode.Open, FileAccess.Read))
                {
                    specificationDefinition = LoadSpecificationDefinitionPackage(package);
                }
            }
            return specificationDefinition;
        }

        /// <summary>
        /// Loads the reference specificationDefinition
        /// </summary>
        /// <returns>the reference specificationDefinition</returns>
        public static SpecificationDefinition LoadReferenceSpecificationDefinition()
        {
            // The reference specification is found by the id kept in the application settings. A
            // missing id, a missing library entry, an entry of another package type or a download
            // that leaves no local file all give null.
            string specificationDefinitionId = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId);
            if (!String.IsNullOrEmpty(specificationDefinitionId))
            {
                GetLibraryDocumentResult getLibraryDocumentResult = LibraryUtil.GetLibraryDocument(specificationDefinitionId, null);
                if (getLibraryDocumentResult.Found && getLibraryDocumentResult.OpenSaveEntry.LibraryExists && getLibraryDocumentResult.OpenSaveEntry.DocumentPackageType == DocumentPackageType.SpecificationDefinition)
                {
                    // The download comes first, so that LocalExists reflects the local copy that
                    // the load below reads.
                    LibraryUtil.DownloadLibraryDocument(getLibraryDocumentResult.OpenSaveEntry);
                    if (getLibraryDocumentResult.OpenSaveEntry.LocalExists)
                    {
                        try
                        {
                            return LoadSpecificationDefinitionPackage(getLibraryDocumentResult.OpenSaveEntry.LocalFullName);
                        }
                        catch (Exception ex)
                        {
                            // A failure to load is logged and becomes a null result instead of
                            // reaching the caller.
                            ErrorUtil.LogError(ex);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Saves the specificationDefinition in a package written to the given stream.
        /// </summary>
        public static void SaveSpecificationDefinitionPackage(SpecificationDefinition specificationDefinition, Stream stream)
        {
            // Nothing is written when either the definition or the stream is null.
            if (specificationDefinition != null && stream != null)
            {
                // Creates the file.
                try
                {
                    // Creates the package when creating the file.
                    using (Package package = Package.Open(stream, FileMode.Create))
                    {
                        // Parts are added while the package is open; disposing the package at the
                        // end of the using block writes them out to the stream.
                        SaveSpecificationDefinitionPackage(package, specificationDefinition);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and wrapped in a PackageException of type Undefined,
                    // with the original exception kept as the inner exception.
                    ErrorUtil.LogError(ex);
                    throw new PackageException(ex.Message, ex, PackageExceptionType.Undefined);
                }
            }
        }

        /// <summary>
        /// Loads a specificationDefinition xml from a file.
        /// </summary>
        /// <param name="pathSource">the path for the file.</param>
        /// <returns>the SpecificationDefinition.</returns>
        public static SpecificationDefinition LoadSpecificationDefinitionXml(string pathSource)
        {
            // Deserializes the specificationDefinitionXml
            return XmlUtil.Deserialize<SpecificationDefinition>(pathSource);
        }

        /// <summary>
        /// Fills e.TableLibrary from the package at e.FilePath. An empty path sets it to null, a
        /// null argument does nothing, and load errors reach the caller.
        /// </summary>
        public static void GetTableLibrary(TableLibraryProvider_GetEventArgs e)
        {
            if (e != null)
            {
                SpecificationDefinition specificationDefinition = LoadSpecificationDefinitionPackage(e.FilePath);

                e.TableLibrary = specificationDefinition != null ? specificationDefinition.TableLibrary : null;
            }
        }

        /// <summary>
        /// Appends each of the six basic data types ST, NM, SI, DT, DTM and TM that the list lacks,
        /// matched by DataType code, and returns the same list instance. A null list is returned as
        /// null. E.g. a list holding only ST and DT gains NM, SI, DTM and TM, in that order.
        /// </summary>
        public static List<FieldDefinition> GetMissingBasicFieldDefinitions(List<FieldDefinition> existingFieldDefinitions)
        {
            if (existingFieldDefinitions != null)
            {
                if (!existingFieldDefinitions.Any(p => p.DataType == "ST"))//String
                {
                    existingFieldDefinitions.Add(new FieldDefinition { DataType = "ST", Name = "String Data", BasicType = BasicDataType.String });
                }
                if (!existingFieldDefinitions.Any(p => p.DataType == "NM"))//Numeric
                {
                    existingFieldDefinitions.Add(new FieldDefinition { DataType = "NM", Name = "Numeric", BasicType = BasicDataType.Numeric });
                }
                if (!existingFieldDefinitions.Any(p => p.DataType == "SI"))//Sequence ID
                {
                    existingFieldDefinitions.Add(new FieldDefinition { DataType = "SI", Name = "Sequence ID", BasicType = BasicDataType.NumericNonNegative });
                }
                if (!existingFieldDefinitions.Any(p => p.DataType == "DT"))//Date
                {
                    existingFieldDefinitions.Add(new FieldDefinition { DataType = "DT", Name = "Date", BasicType = BasicDataType.Date });
                }
                if (!existingFieldDefinitions.Any(p => p.DataType == "DTM"))//Date/Time
                {
                    existingFieldDefinitions.Add(new FieldDefinition { DataType = "DTM", Name = "Date/Time", BasicType = BasicDataType.DateTime });
                }
                if (!existingFieldDefinitions.Any(p => p.DataType == "TM"))//Time
                {
                    existingFieldDefinitions.Add(new FieldDefinition { DataType = "TM", Name = "Time", BasicType = BasicDataType.Time });
                }
            }
            return existingFieldDefinitions;
        }

        #region Message Template (Specific)

        /// <summary>
        /// The result holds the message's own segment reference first, when it has one, followed by
        /// the segments produced from each top-level segment or group link, in order. Segments is
        /// only assigned here when one of these parts exists, so a null definition yields a message
        /// with no segments added.
        /// </summary>
        public static Message.Message GenerateMessageTemplateFromSpecification(MessageDefinition messageDefinition, SpecificationDefinition specificationDefinition, GenerateMessageTemplateConfiguration configuration)
        {
            Message.Message template = new Message.Message();
            if (messageDefinition != null)
            {
                // Add the Segment Reference
                if (messageDefinition.ContainsSegmentReference)
                {
                    template.Segments = new List<Message.Segment>();
                    Message.Segment segment = CreateMessageTemplateSegment(messageDefinition.SegmentReference, messageDefinition, specificationDefinition, configuration);
                    template.Segments.Add(segment);
                }

                // Add the SegmentOrSegmentGroup Links
                if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (SegmentGroupOrSegmentLink pair in messageDefinition.SegmentGroupOrSegmentReferences)
                    {
                        // Created here as well, because the list was only set above when the
                        // definition has a segment reference.
                        if (template.Segments == null)
                        {
                            template.Segments = new List<Message.Segment>();
                        }
                        template.Segments.AddRange(ProcessSegmentGroupOrSegment(pair, messageDefinition, specificationDefinition, configuration));
                    }
                }
            }
            return template;
        }

        /// <summary>
        /// Builds one template segment. Each field chosen by configuration.FieldsToGenerate is
        /// named by its 1-based position and is given either components, which may hold
        /// sub-components, or a single generated value. The header and event segments, recognised
        /// by resource names, get fixed delimiter, message type, version and event values in place
        /// of generated ones.
        /// </summary>
        public static Message.Segment CreateMessageTemplateSegment(SegmentLink segmentLink, MessageDefinition messageDefinition, SpecificationDefinition specificationDefinition, GenerateMessageTemplateConfiguration configuration)
        {
            string namMessageHeaderSegmentName = ResourceUtil.GetResource(Resource.ResourceManager, "namMessageHeaderSegmentName");
            string namMessageEventSegmentName = ResourceUtil.GetResource(Resource.ResourceManager, "namMessageEventSegmentName");
            // Neither the lookup result nor the link is checked for null, so the link must name a
            // segment that exists in the specification.
            SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentLink.Name);
            Message.Segment segmentObject = new Message.Segment(segmentDefinition.SegmentId);
            // With AllMandatory, only links up to the last required one are kept; the optional
            // links in between stay, so the list index still equals the field position.
            var fieldLinksToGenerate = GetElementsToGenerate(segmentDefinition.FieldReferences, configuration.FieldsToGenerate);
            for (var fieldIndex = 0; fieldIndex < fieldLinksToGenerate.Count; ++fieldIndex)
            {
                var fieldLink = fieldLinksToGenerate[fieldIndex];
                // The definition of the field's data type supplies its component links; a null
                // definition yields no component links, and the field then takes the single-value
                // path.
                FieldDefinition fieldDefinition = specificationDefinition.GetField(fieldLink.DataType);
                // Field names use the 1-based position after the segment name, e.g. index 2 in
                // segment PID gives "PID.3".
                string fieldName = $"{segmentObject.Name}.{fieldIndex + 1}";
                Message.Field fieldObject = new Message.Field(fieldName);

                List<FieldLink> componentLinksToGenerate = GetElementsToGenerate(fieldDefinition?.FieldReferences, configuration.ComponentsToGenerate);
                if (componentLinksToGenerate.IsNotEmpty())
                {
                    fieldObject.Components = new List<Message.Component>();
                    for (var componentIndex = 0; componentIndex < componentLinksToGenerate.Count; ++componentIndex)
                    {
                        var componentLink = componentLinksToGenerate[componentIndex];
                        FieldDefinition componentDefinition = specificationDefinition.GetField(componentLink.DataType);
                        // The component's data type label is the field data type plus position,
                        // e.g. "CX.1", while the name used for generated text follows the field
                        // position, e.g. "PID.3.1".
                        var componentDataType = $"{fieldDefinition.DataType}.{componentIndex + 1}";
                        var componentName = $"{fieldName}.{componentIndex + 1}";
                        Message.Component componentObject = new Message.Component(componentDataType);

                        List<FieldLink> subComponentLinksToGenerate = GetElementsToGenerate(componentDefinition?.FieldReferences, configuration.SubComponentsToGenerate);
                        if (subComponentLinksToGenerate.IsNotEmpty())
                        {
                            componentObject.SubComponents = new List<Message.SubComponent>();
                            for (var subComponentIndex = 0; subComponentIndex < subComponentLinksToGenerate.Count; ++subComponentIndex)
                            {
                                var subComponentLink = subComponentLinksToGenerate[subComponentIndex];
                                FieldDefinition subComponentDefinition = specificationDefinition.GetField(subComponentLink.DataType);
                                var subComponentDataType = $"{componentDefinition.DataType}.{subComponentIndex + 1}";
                                var subComponentName = $"{componentName}.{subComponentIndex + 1}";
                                Message.SubComponent subComponentObject = new Message.SubComponent(subComponentDataType);
                                // The table comes from the nearest level that has one, but a
                                // parent's table only passes to its first child. Sub-component 1
                                // of component 1 can take the field's table. Sub-component 1 of
                                // component 2 can only take that component's table. Any later
                                // sub-component uses only its own table.
                                var tableId = subComponentLink.IsTableSet()
                                    ? subComponentLink.Table
                                    : subComponentIndex == 0 && componentLink.IsTableSet()
                                        ? componentLink.Table
                                        : componentIndex == 0 && fieldLink.IsTableSet()
                                            ? fieldLink.Table
                                            : string.Empty;
                                subComponentObject.Value = GetGeneratedValue(tableId, subComponentLink, subComponentDefinition, specificationDefinition, configuration, subComponentName);
                                componentObject.SubComponents.Add(subComponentObject);
                            }
                        }
                        // Only add component value if there are no subcomponents, because it used to generate 2 times the same messages.
                        else if (componentDefinition != null)
                        {
                            // If component not have subcomponents then validate if exist a table in first position.
                            var tableId = componentLink.IsTableSet() ? componentLink.Table : componentIndex == 0 && fieldLink.IsTableSet() ? fieldLink.Table : string.Empty;
                            // Reached only for a component that has no sub-components and a known
                            // definition, so nested content is not generated twice. The inherited
                            // table follows the same first-child rule, and a component without a
                            // definition gets no value.
                            componentObject.Value = GetGeneratedValue(tableId, componentLink, componentDefinition, specificationDefinition, configuration, componentName);
                            if (segmentObject.Name.Equals(namMessageHeaderSegmentName))
                            {
                                // The message type is the trigger event, or the structure id when
                                // there is no trigger event, split at underscores. E.g. "ADT_A01"
                                // gives "ADT" for MSH-9.1 and "A01" for MSH-9.2. MSH-9.3 receives
                                // the whole "ADT_A01", but only when that component is R or RE.
                                string messageType = !String.IsNullOrEmpty(messageDefinition.TriggerEvent) ? messageDefinition.TriggerEvent : messageDefinition.MsgStructID;
                                string[] messageTypeParts = messageType.Split('_');
                                string messageTypeStructure = messageTypeParts[0].Trim();
                                string messageTypeEvent = (messageTypeParts.Length > 1) ? messageTypeParts[1] : string.Empty;
                                // fieldIndex and componentIndex are 0-based, so field index 8 is
                                // MSH-9 and field index 11 is MSH-12.
                                if (fieldIndex == 8 && componentIndex == 0)
                                {
                                    componentObject.Value = messageTypeStructure;
                                }
                                else if (fieldIndex == 8 && componentIndex == 1)
                                {
                                    componentObject.Value = messageTypeEvent;
                                }
                                else if (fieldIndex == 8 && componentIndex == 2 && componentLink.IsUsageROrRE())
                                {
                                    componentObject.Value = messageType;
                                }
                                else if (fieldIndex == 11 && componentIndex == 0) // MSH-12.1
                                {
                                    componentObject.Value = specificationDefinition.HL7Version;
                                }
                            }
                        }
                        fieldObject.Components.Add(componentObject);
                    }
                }
                else
                {
                    // A field without components gets one generated value; the header and event
                    // segments then overwrite specific positions with fixed values.
                    fieldObject.Value = GetGeneratedValue(fieldLink.Table, fieldLink, fieldDefinition, specificationDefinition, configuration, fieldObject.Name);
                    if (segmentObject.Name.Equals(namMessageHeaderSegmentName))
                    {
                        if (fieldIndex == 0) // MSH-1
                        {
                            // MSH-1 and MSH-2 carry the encoding characters themselves, taken from
                            // the defaults read from resources: MSH-2 joins the component, repeat,
                            // escape and sub-component delimiters, in that order.
                            fieldObject.Value = EncodingCharacters.FieldDelimiter;
                        }
                        else if (fieldIndex == 1) // MSH-2
                        {
                            fieldObject.Value = EncodingCharacters.ComponentDelimiter + EncodingCharacters.RepeatDelimiter + EncodingCharacters.EscapeDelimiter + EncodingCharacters.SubComponentDelimiter;
                        }
                        else if (fieldIndex == 8) // MSH-9
                        {
                            string messageType = !String.IsNullOrEmpty(messageDefinition.TriggerEvent) ? messageDefinition.TriggerEvent : messageDefinition.MsgStructID;
                            string[] messageTypeParts = messageType.Split('_');
                            string messageTypeStructure = messageTypeParts[0].Trim();
                            string messageTypeEvent = (messageTypeParts.Length > 1) ? messageTypeParts[1] : string.Empty;
                            // As a single value, MSH-9 joins the structure and the event with the
                            // component delimiter, e.g. "ADT" + delimiter + "A01"; a type without
                            // an underscore gives only the structure.
                            fieldObject.Value = messageTypeStructure + (!String.IsNullOrEmpty(messageTypeEvent) ? EncodingCharacters.ComponentDelimiter + messageTypeEvent : string.Empty);
                        }
                        else if (fieldIndex == 11) // MSH-12
                        {
                            fieldObject.Value = specificationDefinition.HL7Version;
                        }
                    }
                    if (segmentObject.Name.Equals(namMessageEventSegmentName) && fieldIndex == 0) // EVN-1
                    {
                        // EVN-1 takes the message definition's event type in place of a generated
                        // value.
                        fieldObject.Value = messageDefinition.EventType;
                    }
                }
                segmentObject.Fields.Add(fieldObject);
            }
            return segmentObject;
        }

        /// <summary>
        /// A non-empty table id takes precedence over the data type. Otherwise the basic type picks
        /// the generator, and String or any unlisted type uses the string generator.
        /// fieldDefinition must not be null when no table id is given.
        /// </summary>
        public static string GetGeneratedValue(string tableId, FieldLink fieldLink, FieldDefinition fieldDefinition, SpecificationDefinition specificationDefinition, GenerateMessageTemplateConfiguration configuration, string fieldPosition)
        {
            if (!string.IsNullOrEmpty(tableId))
            {
                return GetGeneratedTableValue(tableId, specificationDefinition?.TableLibrary, configuration.TableGeneratorConfiguration);
            }
            switch (fieldDefinition.BasicType)
            {
                case BasicDataType.Date:
                case BasicDataType.DateTime:
                case BasicDataType.Time:
                    return GetGeneratedDateTimeValue(fieldDefinition, configuration.DateTimeGeneratorConfiguration);
                case BasicDataType.Numeric:
                case BasicDataType.NumericNonNegative:
                    return GetGeneratedNumericValue(fieldDefinition, fieldLink);
                default: //String
                    return GetGeneratedStringValue(fieldDefinition, fieldLink, fieldPosition, configuration.StringGeneratorConfiguration);
            }
        }

        /// <summary>
        /// Empty and ProfileDefaultValue leave the value empty, and TableId writes the id itself.
        /// RandomValue and any unlisted type draw an entry from the table found in the library;
        /// with no library, null is passed to RandomUtil.
        /// </summary>
        private static string GetGeneratedTableValue(string tableId, TableLibrary tableLibrary, TableGeneratorConfiguration configuration)
        {
            var generatedValue = String.Empty;
            switch (configuration.GeneratorType)
            {
                case TableGeneratorType.Empty:
                    generatedValue = String.Empty;
                    break;
                case TableGeneratorType.TableId:
                    generatedValue = tableId;
                    break;
                case TableGeneratorType.ProfileDefaultValue:
                    break;
                case TableGeneratorType.RandomValue:
                default:
                    generatedValue = RandomUtil.GetRandomEntryFromTable(tableLibrary?.GetTableById(tableId));
                    break;
            }
            // Table entries may contain delimiter characters. Each delimiter is prefixed with the
            // escape character, field delimiter first, so that it is read as data rather than as a
            // separator.
            if (!string.IsNullOrEmpty(generatedValue))
            {
                // Escape special characters
                generatedValue = AddNeededEscapeCharacters(generatedValue, EncodingCharacters.FieldDelimiter, EncodingCharacters.EscapeDelimiter);
                generatedValue = AddNeededEscapeCharacters(generatedValue, EncodingCharacters.RepeatDelimiter, EncodingCharacters.EscapeDelimiter);
                generatedValue = AddNeededEscapeCharacters(generatedValue, EncodingCharacters.ComponentDelimiter, EncodingCharacters.EscapeDelimiter);
                generatedValue = AddNeededEscapeCharacters(generatedValue, EncodingCharacters.SubComponentDelimiter, EncodingCharacters.EscapeDelimiter);
            }
            return generatedValue;
        }

        private static string GetGeneratedDateTimeValue(FieldDefinition fieldDefinition, DateTimeGeneratorConfiguration configuration)
        {
            // GetGeneratedValue only sends Date, DateTime and Time here, and each of these takes
            // its format from the configuration.
            string format = "yyyyMMddHHmmss";
            switch (fieldDefinition.BasicType)
            {
                case BasicDataType.Date:
                    format = configuration.DateFormat;
                    break;
                case BasicDataType.DateTime:
                    format = configuration.DateTimeFormat;
                    break;
                case BasicDataType.Time:
                    format = configuration.TimeFormat;
                    break;
            }
            try
            {
                // The current local time is formatted. A bad configured format raises
                // FormatException, which becomes a visible "--invalid ... format" value instead of
                // stopping generation.
                DateTime now = DateTime.Now;
                return now.ToString(format);
            }
            catch (FormatException)
            {
                return String.Format("--invalid {0} format '{1}'", fieldDefinition.BasicType, format);
            }
        }

        private static string GetGeneratedNumericValue(FieldDefinition fieldDefinition, FieldLink fieldLink)
        {
            // A link length of 0 means no limit. The random string gets minimum length 1 and
            // maximum min(length, 4), e.g. a length of 2 caps it at 2 characters.
            var maxLength = fieldLink.Length != 0 ? fieldLink.Length : int.MaxValue;
            return RandomUtil.GetString(1, Math.Min(maxLength, 4), false, false, true, false);
        }

        private static string GetGeneratedStringValue(FieldDefinition fieldDefinition, FieldLink fieldLink, string fieldPosition, StringGeneratorConfiguration configuration)
        {
            string generatedString = string.Empty;
            switch (configuration.GeneratorType)
            {
                case StringGeneratorType.Empty:
                    generatedString = string.Empty;
                    break;
                // The element's dotted position, e.g. "PID.3.1", becomes its value.
                case StringGeneratorType.ElementPosition:
                    generatedString = fieldPosition;
                    break;
                case StringGeneratorType.RandomValue:
                    // Same cap as for numbers: up to 4 characters, or fewer when the link's length
                    // is shorter.
                    var maxLength = fieldLink.Length != 0 ? fieldLink.Length : int.MaxValue;
                    generatedString = RandomUtil.GetString(1, Math.Min(maxLength, 4), true, true, true, false);
                    break;
                case StringGeneratorType.ProfileDefaultValue:
                    break;
                case StringGeneratorType.ElementName:
                default:
                    // ElementName and any unlisted type use the link's name.
                    generatedString = fieldLink.Name;
                    break;
            }
            // Encloses optional values with square brackets
            if (configuration.EncloseOptionalValueWithSquareBrackets && !fieldLink.IsUsageROrRE())
            {
                // Only links that are not R or RE are bracketed, empty values included, which
                // gives "[]"; e.g. an optional element named "Alias" becomes "[Alias]".
                generatedString = $"[{generatedString}]";
            }
            return generatedString;
        }

        #endregion Message Template (Specific)

        #region Reverse Engineering (Specific)

        /// <summary>
        /// Keeps the candidates whose structure HL7MessageReader accepts for this field, in list
        /// order; any null argument gives an empty list.
        /// </summary>
        public static List<FieldDefinition> FindSimilarFieldDefinition(Message.Field field, List<FieldDefinition> listToValid, SpecificationDefinition specificationDefinition)
        {
            List<FieldDefinition> similarDefinitions = new List<FieldDefinition>();
            if (field != null && specificationDefinition != null && listToValid != null)
            {
                foreach (FieldDefinition fieldDefinition in listToValid)
                {
                    // For now only check if the structure is compatible.
                    if (HL7MessageReader.ValidateFieldWithDataTypeStructure(field, fieldDefinition, specificationDefinition))
                    {
                        similarDefinitions.Add(fieldDefinition);
                    }
                }
            }
            return similarDefinitions;
        }

        /// <summary>
        /// Same filter at component level, in list order; any null argument gives an empty list.
        /// </summary>
        public static List<FieldDefinition> FindSimilarComponentDefinition(Component component, List<FieldDefinition> listToValid, SpecificationDefinition specificationDefinition)
        {
            List<FieldDefinition> similarDefinitions = new List<FieldDefinition>();
            if (component != null && specificationDefinition != null && listToValid != null)
            {
                foreach (FieldDefinition fieldDefinition in listToValid)
                {
                    // For now only check if the structure is compatible. 
                    // We also need validate if basic type is compatible. if not, the tree have incorrect information.
                    if (HL7MessageReader.ValidateComponentWithDataTypeStructure(component, fieldDefinition, specificationDefinition))
                    {                        
                        similarDefinitions.Add(fieldDefinition);
                    }
                }
            }
            return similarDefinitions;
        }

        public static List<FieldDefinition> FindSimilarSubComponentDefinition(SubComponent subComponent, List<FieldDefinition> listToValid, SpecificationDefinition specificationDefinition)
        {
            List<FieldDefinition> similarDefinitions = new List<FieldDefinition>();
            if (subComponent != null && specificationDefinition != null && listToValid != null)
            {
                foreach (FieldDefinition fieldDefinition in listToValid)
                {
                    // A sub-component only matches a data type without references of its own whose
                    // basic type the value fits, using strict formats only. E.g. "12" fits NM, SI
                    // and ST definitions but not DT or TM, because it is too short for either.
                    if ((fieldDefinition.FieldReferences == null || fieldDefinition.FieldReferences.Count == 0) && GetElementBasicTypeList(subComponent.Value, false).Contains(fieldDefinition.BasicType))
                    {
                        similarDefinitions.Add(fieldDefinition);
                    }
                }
            }
            return similarDefinitions;
        }

        /// <summary>
        /// A null segment still yields a definition, one without name or fields. Otherwise the
        /// segment's definition is required, appears exactly once and has one field definition per
        /// field object, in order.
        /// </summary>
        public static SegmentDefinition CreateSegmentDefinitonFromSegment(Message.Segment segmentObject)
        {
            SegmentDefinition segmentDefinition = new SegmentDefinition();
            if (segmentObject != null)
            {
                segmentDefinition.Name = segmentObject.Name;
                // Removes any parenthesised part of the name, e.g. "ZPD(2)" gives SegmentId "ZPD";
                // the pattern is greedy, so it runs from the first "(" to the last ")".
                segmentDefinition.SegmentId = Regex.Replace(segmentObject.Name, @"\(.*\)", String.Empty);
                segmentDefinition.LongName = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewSegment"), segmentDefinition.Name);
                segmentDefinition.Min = "1";
                segmentDefinition.Max = "1";
                segmentDefinition.Usage = UsageType.R;

                if (segmentObject.Fields != null)
                {
                    for (int i = 0; i < segmentObject.Fields.Count; i++)
                    {
                        FieldDefinition fieldDefinition = CreateFieldDefinitionFromField(segmentObject.Fields[i]);
                        if (fieldDefinition != null)
                        {
                            // The list is created on the first field, so a segment without fields
                            // keeps Fields null.
                            if (segmentDefinition.Fields == null)
                            {
                                segmentDefinition.Fields = new List<FieldDefinition>();
                            }
                            segmentDefinition.Fields.Add(fieldDefinition);
                        }
                    }
                }
            }
            return segmentDefinition;
        }

        /// <summary>
        /// With components, the definition gets one component definition per component and stays
        /// String. Otherwise the value decides the basic type, and an empty value makes the field
        /// optional with Min 0.
        /// </summary>
        public static FieldDefinition CreateFieldDefinitionFromField(Message.Field fieldObject)
        {
            FieldDefinition fieldDefinition = null;
            if (fieldObject != null)
            {
                fieldDefinition = new FieldDefinition();
                fieldDefinition.Name = fieldObject.Name;
                fieldDefinition.Min = "1";
                fieldDefinition.Max = "1";
                fieldDefinition.Usage = UsageType.R;
                fieldDefinition.BasicType = BasicDataType.String;
                if (fieldObject.Components != null && fieldObject.Components.Count > 0)
                {
                    for (int i = 0; i < fieldObject.Components.Count; i++)
                    {
                        FieldDefinition componentDefinition = CreateComponentDefinitionFromComponent(fieldObject.Components[i]);
                        if (componentDefinition != null)
                        {
                            if (fieldDefinition.Fields == null)
                            {
                                fieldDefinition.Fields = new List<FieldDefinition>();
                            }
                            fieldDefinition.Fields.Add(componentDefinition);
                        }
                    }
                }
                else
                {
                    BasicDataType basicType = GetElementBasicType(fieldObject.Value);
                    fieldDefinition.BasicType = basicType;
                    if (String.IsNullOrEmpty(fieldObject.Value))
                    {
                        fieldDefinition.Min = "0";
                        fieldDefinition.Usage = UsageType.O;
                    }
                }
            }
            return fieldDefinition;
        }

        /// <summary>
        /// Infers one field definition from every occurrence of the same field position across
        /// samples. When any occurrence has components, the widest one sets the component count and
        /// each component is inferred from all occurrences. Otherwise the field becomes the
        /// specification's data type for the basic type that all non-empty values share. An empty
        /// or null list gives null.
        /// </summary>
        public static FieldDefinition CreateFieldDefinitionFromField(List<Message.Field> fieldObjectList, FieldDefinition baseDefinition, SpecificationDefinition specificationDefinition, int indexElement)
        {
            FieldDefinition fieldDefinition = null;
            if (fieldObjectList != null && fieldObjectList.Count > 0)
            {
                int componentQuantity = 0;
                foreach (var field in fieldObjectList)
                {
                    if (field.Components != null)
                    {
                        // The component count is the maximum over occurrences, e.g. occurrences
                        // with 2 and 4 components give 4.
                        componentQuantity = field.Components.Count > componentQuantity ? field.Components.Count : componentQuantity;
                    }
                }

                if (componentQuantity > 0)
                {
                    fieldDefinition = new FieldDefinition();
                    // DataType takes the first occurrence's Name, and the display name is the
                    // resource text formatted with the 1-based position, e.g. index 2 gives 3.
                    fieldDefinition.DataType = fieldObjectList[0].Name;
                    fieldDefinition.Name = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewSegmentField"), indexElement + 1);
                    fieldDefinition.Min = "1";
                    fieldDefinition.Max = "1";
                    fieldDefinition.Usage = UsageType.R;
                    fieldDefinition.BasicType = BasicDataType.String;
                    for (int i = 0; i < componentQuantity; i++)
                    {
                        bool isMandatory = true;
                        List<Component> componentObjectList = new List<Component>();
                        // When a base definition is given, its link at the same position supplies
                        // the component name and the data type definition used one level down.
                        FieldLink componentLink = (baseDefinition != null && baseDefinition.FieldReferences != null && baseDefinition.FieldReferences.Count > i) ? baseDefinition.FieldReferences[i] : null;
                        FieldDefinition componentDefinition = componentLink != null ? specificationDefinition.GetField(componentLink.DataType) : null;
                        string componentName = string.Format("{0}.{1}", fieldDefinition.Name, i + 1);

                        foreach (var field in fieldObjectList)
                        {
                            // Each occurrence contributes its i-th component. For i = 0, a field
                            // without components counts as its own first component, holding the
                            // field value. Anything else marks the position as missing, and the
                            // component becomes O. E.g. values "A^B" and "C" give component 1 the
                            // values "A" and "C" (required) and component 2 only "B" (optional).
                            if (field.Components != null && field.Components.Count > i)
                            {
                                // Add the compenent value.
                                componentObjectList.Add(field.Components[i]);
                            }
                            else if (i == 0 && field.Value != null)
                            {
                                componentObjectList.Add(new Component(componentName, field.Value));
                            }
                            else
                            {
                                isMandatory = false;
                            }
                        }
                        {
                            // The inner block only scopes variables. A component definition is
                            // always attempted, and a non-null one is added with a link whose
                            // usage is R only when every occurrence had the position.
                            FieldDefinition componentDefinitionTmp = CreateComponentDefinitionFromComponent(componentObjectList, componentDefinition, specificationDefinition, i);
                            if (componentDefinitionTmp != null)
                            {
                                FieldLink newComponentReference = new FieldLink
                                {
                                    DataType = componentDefinitionTmp.DataType,
                                    Name = (componentLink != null) ? componentLink.Name : componentDefinitionTmp.Name,
                                    Usage = isMandatory ? UsageType.R : UsageType.O
                                };
                                // On this fresh definition both lists start null, so the first
                                // component creates them together and they stay index-aligned.
                                if (fieldDefinition.Fields == null || fieldDefinition.FieldReferences == null)
                                {
                                    fieldDefinition.Fields = new List<FieldDefinition>();
                                    fieldDefinition.FieldReferences = new List<FieldLink>();
                                }
                                fieldDefinition.Fields.Add(componentDefinitionTmp);
                                fieldDefinition.FieldReferences.Add(newComponentReference);
                            }
                        }
                    }
                }
                else
                {
                    // Without components, any null or empty occurrence makes the field optional;
                    // the basic type comes from the non-empty values only.
                    bool isMandatory = true;
                    List<string> valueList = new List<string>();
                    foreach (var field in fieldObjectList)
                    {
                        if (String.IsNullOrEmpty(field.Value))
                        {
                            isMandatory = false;
                        }
                        valueList.Add(field.Value);
                    }

                    // Built from the specification's data type definition for the shared basic
                    // type, then given a positional name and Min and Max of 1, with Min lowered to
                    // 0 when the field is optional.
                    fieldDefinition = new FieldDefinition(GetDataTypeWithBasicType(GetElementBasicType(valueList), specificationDefinition));
                    fieldDefinition.Name = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewSegmentField"), indexElement + 1);
                    fieldDefinition.Min = "1";
                    fieldDefinition.Max = "1";
                    fieldDefinition.Usage = UsageType.R;
                    if (!isMandatory)
                    {
                        fieldDefinition.Min = "0";
                        fieldDefinition.Usage = UsageType.O;
                    }
                }
            }
            return fieldDefinition;
        }

        /// <summary>
        /// Single-component inference: Min and Max are not set. Sub-components each become a
        /// definition; otherwise the value gives the basic type, and an empty value makes the
        /// component optional.
        /// </summary>
        public static FieldDefinition CreateComponentDefinitionFromComponent(Component componentObject)
        {
            FieldDefinition componentDefinition = null;
            if (componentObject != null)
            {
                componentDefinition = new FieldDefinition();
                componentDefinition.Name = componentObject.Name;
                componentDefinition.Usage = UsageType.R;
                componentDefinition.BasicType = BasicDataType.String;
                if (componentObject.SubComponents != null && componentObject.SubComponents.Count > 0)
                {
                    for (int i = 0; i < componentObject.SubComponents.Count; i++)
                    {
                        FieldDefinition subComponentDefinition = CreateSubComponentDefinitionFromSubComponent(componentObject.SubComponents[i]);
                        if (subComponentDefinition != null)
                        {
                            if (componentDefinition.Fields == null)
                            {
                                componentDefinition.Fields = new List<FieldDefinition>();
                            }
                            componentDefinition.Fields.Add(subComponentDefinition);
                        }
                    }
                }
                else
                {
                    BasicDataType basicType = GetElementBasicType(componentObject.Value);
                    componentDefinition.BasicType = basicType;
                    if (String.IsNullOrEmpty(componentObject.Value))
                    {
                        componentDefinition.Usage = UsageType.O;
                    }
                }
            }
            return componentDefinition;
        }

        /// <summary>
        /// The same inference one level down: the widest occurrence sets the sub-component count,
        /// and a component without sub-components stands in as sub-component 1. A missing position
        /// makes that sub-component optional. Unlike the field level, no Min or Max is set, and the
        /// base definition only supplies names.
        /// </summary>
        public static FieldDefinition CreateComponentDefinitionFromComponent(List<Component> componentObjectList, FieldDefinition baseDefinition, SpecificationDefinition specificationDefinition, int indexElement)
        {
            FieldDefinition componentDefinition = null;
            if (componentObjectList != null && componentObjectList.Count > 0)
            {
                int subComponentQuantity = 0;
                foreach (var component in componentObjectList)
                {
                    if (component.SubComponents != null)
                    {
                        subComponentQuantity = component.SubComponents.Count > subComponentQuantity ? component.SubComponents.Count : subComponentQuantity;
                    }
                }

                if (subComponentQuantity > 0)
                {
                    componentDefinition = new FieldDefinition();
                    // DataType takes the first occurrence's Name, as at the field level.
                    componentDefinition.DataType = componentObjectList[0].Name;
                    componentDefinition.Name = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewFieldComponent"), indexElement + 1);
                    componentDefinition.Usage = UsageType.R;
                    componentDefinition.BasicType = BasicDataType.String;
                    for (int i = 0; i < subComponentQuantity; i++)
                    {
                        bool isMandatory = true;
                        List<SubComponent> subComponentObjectList = new List<SubComponent>();
                        FieldLink subComponentLink = (baseDefinition != null && baseDefinition.FieldReferences != null && baseDefinition.FieldReferences.Count > i) ? baseDefinition.FieldReferences[i] : null;
                        string subComponentName = string.Format("{0}.{1}", componentDefinition.Name, i + 1);

                        foreach (var component in componentObjectList)
                        {
                            if (component.SubComponents != null && component.SubComponents.Count > i)
                            {
                                // Add the subCompenent value.
                                subComponentObjectList.Add(component.SubComponents[i]);
                            }
                            else if (i == 0 && component.Value != null)
                            {
                                // A component without sub-components counts as its own first
                                // sub-component, holding the component value.
                                subComponentObjectList.Add(new SubComponent(subComponentName, component.Value));
                            }
                            else
                            {
                                isMandatory = false;
                            }
                        }
                        {
                            FieldDefinition subComponentDefinitionTmp = CreateSubComponentDefinitionFromSubComponent(subComponentObjectList, specificationDefinition, i);
                            if (subComponentDefinitionTmp != null)
                            {
                                FieldLink newSubComponentReference = new FieldLink
                                {
                                    DataType = subComponentDefinitionTmp.DataType,
                                    Name = (subComponentLink != null) ? subComponentLink.Name : subComponentDefinitionTmp.Name,
                                    Usage = isMandatory ? UsageType.R : UsageType.O
                                };
                                if (componentDefinition.Fields == null || componentDefinition.FieldReferences == null)
                                {
                                    componentDefinition.Fields = new List<FieldDefinition>();
                                    componentDefinition.FieldReferences = new List<FieldLink>();                                    
                                }
                                componentDefinition.Fields.Add(subComponentDefinitionTmp);
                                componentDefinition.FieldReferences.Add(newSubComponentReference);
                            }
                        }
                    }
                }
                else
                {
                    bool isMandatory = true;
                    List<string> valueList = new List<string>();
                    foreach (var component in componentObjectList)
                    {
                        if (String.IsNullOrEmpty(component.Value))
                        {
                            isMandatory = false;
                        }
                        valueList.Add(component.Value);
                    }

                    componentDefinition = new FieldDefinition(GetDataTypeWithBasicType(GetElementBasicType(valueList), specificationDefinition));
                    componentDefinition.Name = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewFieldComponent"), indexElement + 1);
                    componentDefinition.Usage = UsageType.R;

                    if (!isMandatory)
                    {
                        componentDefinition.Usage = UsageType.O;
                    }
                }
            }
            return componentDefinition;
        }

        /// <summary>
        /// Usage follows the value alone: null or empty gives O, and anything else gives R.
        /// </summary>
        public static FieldDefinition CreateSubComponentDefinitionFromSubComponent(SubComponent subComponentObject)
        {
            FieldDefinition subComponentDefinition = null;
            if (subComponentObject != null)
            {
                subComponentDefinition = new FieldDefinition();
                subComponentDefinition.Name = subComponentObject.Name;
                BasicDataType basicType = GetElementBasicType(subComponentObject.Value);
                subComponentDefinition.BasicType = basicType;
                if (String.IsNullOrEmpty(subComponentObject.Value))
                {
                    subComponentDefinition.Usage = UsageType.O;
                }
                else
                {
                    subComponentDefinition.Usage = UsageType.R;
                }
            }
            return subComponentDefinition;
        }

        /// <summary>
        /// Any null or empty occurrence makes the sub-component optional; the data type is the
        /// specification's definition for the basic type that the non-empty values share.
        /// </summary>
        public static FieldDefinition CreateSubComponentDefinitionFromSubComponent(List<SubComponent> subComponentObjectList, SpecificationDefinition specificationDefinition, int indexElement)
        {
            FieldDefinition subComponentDefinition = null;
            if (subComponentObjectList != null && subComponentObjectList.Count > 0)
            {
                bool isMandatory = true;
                List<string> valueList = new List<string>();
                foreach (var component in subComponentObjectList)
                {
                    if (String.IsNullOrEmpty(component.Value))
                    {
                        isMandatory = false;
                    }
                    valueList.Add(component.Value);
                }

                subComponentDefinition = new FieldDefinition(GetDataTypeWithBasicType(GetElementBasicType(valueList), specificationDefinition));
                subComponentDefinition.Name = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "namNewFieldComponent"), indexElement + 1);
                subComponentDefinition.Usage = UsageType.R;

                if (!isMandatory)
                {
                    subComponentDefinition.Usage = UsageType.O;
                }
            }
            return subComponentDefinition;
        }

        /// <summary>
        /// Maps the basic type to a code: Date DT, DateTime DTM, Time TM, NumericNonNegative SI,
        /// Numeric NM and anything else ST. It then looks the code up, then any definition with the
        /// same basic type, and finally adds a placeholder. specificationDefinition must not be
        /// null.
        /// </summary>
        public static FieldDefinition GetDataTypeWithBasicType(BasicDataType basicType, SpecificationDefinition specificationDefinition)
        {
            string basicTypeId = "ST";
            switch (basicType)
            {
                case BasicDataType.Date:
                    basicTypeId = "DT";
                    break;
                case BasicDataType.DateTime:
                    basicTypeId = "DTM";
                    break;
                case BasicDataType.Time:
                    basicTypeId = "TM";
                    break;
                case BasicDataType.NumericNonNegative:
                    basicTypeId = "SI";
                    break;
                case BasicDataType.Numeric:
                    basicTypeId = "NM";
                    break;
                default:
                    basicTypeId = "ST";
                    break;
            }
            FieldDefinition basicDefinition = specificationDefinition.GetField(basicTypeId);
            if (basicDefinition == null)
            {
                // When several definitions share the basic type, the dictionary's enumeration
                // order decides which one is taken.
                basicDefinition = specificationDefinition.Fields.Where(f => f.Value.BasicType == basicType).Select(f => f.Value).FirstOrDefault();
            }

            if (basicDefinition == null)
            {
                // Adds a placeholder named by the code to the specification when neither lookup
                // found anything.
                basicDefinition = GetUnknownDataType(specificationDefinition, basicType, basicTypeId);
            }
            return basicDefinition;
        }

        /// <summary>
        /// Tests run in order. The four compact layouts give DateTime, and so does a full timestamp
        /// with a four-digit offset. Anything DateTime.TryParse accepts gives Time, as does a time
        /// with an offset. Any invariant number gives Numeric, and everything else, including null,
        /// empty or a quote value, gives String. Order matters: an eight-digit yyyyMMdd value is
        /// DateTime, not Numeric.
        /// </summary>
        public static BasicDataType GetElementBasicType(string value)
        {
            if (!StringUtil.IsNullOrEmptyOrQuote(value))
            {
                DateTime dateTime;

                // ORUR01 and ORUZ01 originally fail when passed into DateTime.TryParse, the first for having it in the Date data type and the second for having integers.
                string[] formats = { "yyyyMMdd", "yyyyMMddHHmm", "yyyyMMddHHmmss", "yyyyMMddHHmmss.ffff" };
                if (DateTime.TryParseExact(value, formats, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime))
                {
                    return BasicDataType.DateTime;
                }
                // Removing negative and positive offsets before parsing to see if it works with the DateTime TryParseExact format.
                if (Regex.IsMatch(value, @"[+|-]\d{4}$") && DateTime.TryParseExact(value.Substring(0, value.Length - 5), "yyyyMMddhhmmss.ffff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime))
                {
                    // The last five characters are taken as a sign and four digits and removed
                    // before the rest is matched against the full timestamp layout.
                    return BasicDataType.DateTime;
                }
                // DateTime.TryParse uses the current culture, so what counts as Time here depends
                // on the machine's regional settings.
                if (DateTime.TryParse(value, out dateTime))
                {
                    return BasicDataType.Time;
                }
                if (Regex.IsMatch(value, @"[+|-]\d{4}$") && DateTime.TryParseExact(value.Substring(0, value.Length - 5), "hhmmss.ffff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime))
                {
                    return BasicDataType.Time;
                }
            
                double integer;
                // NumberStyles.Any under the invariant culture accepts signs, thousands
                // separators, exponents and currency symbols.
                if (Double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out integer))
                {
                    return BasicDataType.Numeric;
                }
            }
            return BasicDataType.String;
        }

        /// <summary>
        /// Intersects the basic types that each non-empty value fits, with extended date parsing
        /// on, so only types shared by all values remain. A single survivor is returned as it is.
        /// Otherwise the first one present is chosen in the order Date, DateTime, Time,
        /// NumericNonNegative, Numeric, String. E.g. survivors Numeric, NumericNonNegative and
        /// String give NumericNonNegative; no non-empty value gives String.
        /// </summary>
        public static BasicDataType GetElementBasicType(List<string> valueList)
        {
            List<BasicDataType> result = new List<BasicDataType>();
            foreach (string value in valueList)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var list = GetElementBasicTypeList(value, true);
                    // The first non-empty value seeds the set, and each later value can only
                    // narrow it.
                    result = result.Count > 0 ? result.ToArray().Intersect(list.ToArray()).ToList() : list;
                }
            }

            if (result.Count == 1) // Return the unique result.
            {
                return result[0];
            }

            // The specification basic type could forcing the datatype to date/datetime/time so we need to validate it.
            if (result.Contains(BasicDataType.Date))
            {
                return BasicDataType.Date;
            }
            if (result.Contains(BasicDataType.DateTime))
            {
                return BasicDataType.DateTime;
            }
            if (result.Contains(BasicDataType.Time))
            {
                return BasicDataType.Time;
            }
            if (result.Contains(BasicDataType.NumericNonNegative))
            {
                return BasicDataType.NumericNonNegative;
            }
            if (result.Contains(BasicDataType.Numeric))
            {
                return BasicDataType.Numeric;
            }
            return BasicDataType.String;
        }

        /// <summary>
        /// Tests the value against each BasicDataType value in enum order; the result keeps that
        /// order.
        /// </summary>
        public static List<BasicDataType> GetElementBasicTypeList(string value, bool tryExtendedDateFormat)
        {
            List<BasicDataType> basicTypeList = new List<BasicDataType>();
            foreach (BasicDataType basicType in BasicDataTypes)
            {
                if (ValidateBasicType(value, basicType, tryExtendedDateFormat))
                {
                    basicTypeList.Add(basicType);
                }
            }
            return basicTypeList;
        }

        /// <summary>
        /// Null, empty or quote values fit only String. Date needs exact yyyyMMdd. DateTime accepts
        /// the compact layouts, a timestamp with an offset, or, when tryExtendedDateFormat is set,
        /// whatever DateUtil.TryParse accepts. Time needs four or more characters that
        /// DateTime.TryParse accepts, or a time with an offset. NumericNonNegative needs a number
        /// that is not negative, and String or any unlisted type accepts everything.
        /// </summary>
        public static bool ValidateBasicType(string value, BasicDataType basicType, bool tryExtendedDateFormat)
        {
            if (!StringUtil.IsNullOrEmptyOrQuote(value))
            {
                // A value like '0000' would be accepted by TryParse, so exact formats are used where possible.
                DateTime dateTime;
                switch (basicType)
                {
                    case BasicDataType.Date:
                        string[] formatsDate = { "yyyyMMdd" };

                        if ((value.Length >= 6) && DateTime.TryParseExact(value, formatsDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                        { }
                        else
                        {
                            return false;
                        }
                        break;
                    case BasicDataType.DateTime:
                        string[] formatsDateTime = { "yyyyMMdd", "yyyyMMddHHmm", "yyyyMMddHHmmss", "yyyyMMddHHmmss.ffff" };

                        // In practice, the values coming in are being trucated to fit their corrent length, so in the meantime, this will work, will have to add datetime digit checks in the future.
                        // Allows us to parse 2 special cases. ORU_Z01 of structure 4.1 originally fail the "TryParseExact" due to having integers, so we process those with the TryParse method.
                        // A positive or negative utc offset at the end of the value is also accepted.
                        if (((value.Length >= 6) && DateTime.TryParseExact(value, formatsDateTime, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime)) || ((value.Contains("-") || value.Contains("+")) && (Regex.IsMatch(value, @"[+|-]\d{4}$") && DateTime.TryParseExact(value.Substring(0, value.Length - 5), "yyyyMMddhhmmss.ffff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime))) || (tryExtendedDateFormat && DateUtil.TryParse(value, out dateTime)))
                        { }
                        else
                        {
                            return false;
                        }
                        break;
                    case BasicDataType.Time:
                        // && binds tighter than ||, so the four-character minimum only applies to
                        // the TryParse branch; a time with an offset is accepted whatever its
                        // length.
                        if ((value.Length >= 4) && DateTime.TryParse(value, out dateTime) || ((value.Contains("-") || value.Contains("+")) && (Regex.IsMatch(value, @"[+|-]\d{4}$") && DateTime.TryParseExact(value.Substring(0, value.Length - 5), "hhmmss.ffff", DateTimeFormatInfo.InvariantInfo, DateTimeStyles.None, out dateTime))))
                        { }
                        else
                        {
                            return false;
                        }
                        break;
                    case BasicDataType.Numeric:
                        double valueAsNumber;
                        if (Double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out valueAsNumber))
                        { }
                        else
                        {
                            return false;
                        }
                        break;

                    case BasicDataType.NumericNonNegative:
                        double valueAsNonNegative;
                        if (Double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out valueAsNonNegative))
                        {
                            // E.g. "-0.5" parses but is rejected here, while "0" is accepted.
                            if (valueAsNonNegative < 0)
                            {
                                return false;
                            }                            
                        }
                        else
                        {
                            return false;
                        }
                        break;

                    case BasicDataType.String:
                    default:
                        return true;
                }
            }
            else
            {
                if (basicType == BasicDataType.String)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Reached when a date, time or numeric case matched and left the switch with break.
            return true;
        }


        /// <summary>
        /// Returns a new list with the elements after lastSegmentPosition. Positions below -1 count
        /// as -1, which gives the whole list, and a position at or past the last index gives an
        /// empty list. E.g. 5 items with position 1 give the items at indexes 2 to 4 (GetRange(2,
        /// 3)).
        /// </summary>
        public static List<Message.Segment> GetSegmentAfterIndex(List<Message.Segment> segmentList, int lastSegmentPosition)
        {
            if (segmentList != null)
            {
                lastSegmentPosition = (lastSegmentPosition < -1) ? -1 : lastSegmentPosition;
                if (lastSegmentPosition < segmentList.Count - 1)
                {
                    return segmentList.GetRange(lastSegmentPosition + 1, segmentList.Count - lastSegmentPosition - 1);
                }
            }
            return new List<Message.Segment>();
        }

        /// <summary>
        /// String version of the same slicing, with the same clamping and empty results.
        /// </summary>
        public static List<string> GetSegmentAfterIndex(List<string> segmentList, int lastSegmentPosition)
        {
            if (segmentList != null)
            {
                lastSegmentPosition = (lastSegmentPosition < -1) ? -1 : lastSegmentPosition;
                if (lastSegmentPosition < segmentList.Count - 1)
                {
                    return segmentList.GetRange(lastSegmentPosition + 1, segmentList.Count - lastSegmentPosition - 1);
                }
            }
            return new List<string>();
        }

        /// <summary>
        /// True only when the link is the last element of the group, compared by reference.
        /// </summary>
        public static bool IsLastSegmentOfGroup(SegmentLink segmentLink, List<SegmentLink> segmentGroupLinkList)
        {
            if (segmentLink != null && segmentGroupLinkList != null && segmentGroupLinkList.Count > 0 && segmentGroupLinkList[segmentGroupLinkList.Count - 1] == segmentLink)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Membership is tested with SegmentLink.Equals, unlike the reference comparison used by
        /// the neighbouring helpers.
        /// </summary>
        public static bool IsInSegmentGroup(SegmentLink segmentLink, List<SegmentLink> segmentGroupLinkList)
        {
            if (segmentLink != null && segmentGroupLinkList != null && segmentGroupLinkList.Count > 0)
            {
                if (segmentGroupLinkList.Where(s => s.Equals(segmentLink)).Count() > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the index, by reference, of the group's first link within segmentLinkList, or -1
        /// when it is absent or either list is empty.
        /// </summary>
        public static int GetFirstSegmentLinkOfGroupIndex(List<SegmentLink> segmentLinkList, List<SegmentLink> segmentGroupLinkList)
        {
            if (segmentLinkList != null && segmentLinkList.Count > 0 && segmentGroupLinkList != null && segmentGroupLinkList.Count > 0)
            {
                for (int i = 0; i < segmentLinkList.Count; i++)
                {
                    if (segmentLinkList[i] == segmentGroupLinkList[0])
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Same as the overload below, discarding the target's field position.
        /// </summary>
        public static string CreateTemplateMissingContentField(SegmentDefinition segmentDefinition, Message.Segment segmentObject, FieldLink fieldLink, string fieldDelimiter, out int lastFieldPosition)
        {
            int fieldPosition;
            return CreateTemplateMissingContentField(segmentDefinition, segmentObject, fieldLink, fieldDelimiter, out fieldPosition, out lastFieldPosition);
        }

        /// <summary>
        /// Builds the field delimiters needed to reach fieldLink's position in a segment that lacks
        /// it. While fields remain, consecutive fields with the same name count as one position
        /// (repetitions), and each field object advances lastFieldPosition. Once they run out, each
        /// further position adds a delimiter. E.g. fields at positions 1 and 2 with a target at
        /// index 4 give lastFieldPosition 1 and three delimiters.
        /// </summary>
        public static string CreateTemplateMissingContentField(SegmentDefinition segmentDefinition, Message.Segment segmentObject, FieldLink fieldLink, string fieldDelimiter, out int fieldPosition, out int lastFieldPosition)
        {
            // An empty delimiter falls back to the default delimiter from resources.
            fieldDelimiter = (!String.IsNullOrEmpty(fieldDelimiter)) ? fieldDelimiter : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultFieldDelimiter");
            fieldPosition = -1;
            lastFieldPosition = -1;
            StringBuilder missingContent = new StringBuilder();
            if (segmentDefinition != null && segmentDefinition.FieldReferences != null && fieldLink != null)
            {
                // Verify if the segment is a MSH, because it have a different logic to tun with fields.
                string namMessageHeaderSegmentName = ResourceUtil.GetResource(Resource.ResourceManager, "namMessageHeaderSegmentName");
                // An unknown link gives -1, which skips the loop and returns an empty string.
                fieldPosition = segmentDefinition.GetFieldPosition(fieldLink);
                int mshIndex = 0;
                int mshField = 0;
                string lastFieldName = string.Empty;
                if (fieldPosition >= 0)
                {
                    // mshIndex counts definition positions up to the target, while mshField counts
                    // the field objects in the segment; the loop stops at the target or at the end
                    // of the definition.
                    while (mshIndex <= fieldPosition && mshIndex < segmentDefinition.FieldReferences.Count)
                    {
                        if (segmentObject == null || segmentObject.Fields == null || segmentObject.Fields.Count <= mshField)
                        {
                            // In the header segment, the separator after the name is itself field
                            // 1, so no separate delimiter is written for definition position 1.
                            if (!(segmentDefinition.Name.Equals(namMessageHeaderSegmentName) && mshIndex == 1))
                            {
                                missingContent.Append(fieldDelimiter);
                            }
                            mshIndex++;
                        }
                        else
                        {
                            // A field with the same name as the previous one is a repetition and
                            // does not advance the definition position.
                            if (!lastFieldName.Equals(segmentObject.Fields[mshField].Name))
                            {
                                mshIndex++;
                            }
                            lastFieldName = segmentObject.Fields[mshField].Name;
                            mshField++;
                            lastFieldPosition = lastFieldPosition + 1;
                        }
                    }
                }
            }
            return missingContent.ToString();
        }

        public static string CreateTemplateMissingContentComponent(FieldDefinition fieldDefinition, Message.Field fieldObject, FieldLink componentLink, string componentDelimiter, out int lastComponentPosition)
        {
            int componentPosition;
            return CreateTemplateMissingContentComponent(fieldDefinition, fieldObject, componentLink, componentDelimiter, out componentPosition, out lastComponentPosition);
        }

        /// <summary>
        /// Walks the definition positions up to the target component. A position the field already
        /// has advances lastComponentPosition, and a missing one adds a delimiter, except position
        /// 0, which needs none. Repetitions are not merged here. E.g. one existing component and a
        /// target at index 3 give lastComponentPosition 0 and three delimiters.
        /// </summary>
        public static string CreateTemplateMissingContentComponent(FieldDefinition fieldDefinition, Message.Field fieldObject, FieldLink componentLink, string componentDelimiter, out int componentPosition, out int lastComponentPosition)
        {
            // An empty delimiter falls back to the default component delimiter from resources.
            componentDelimiter = (!String.IsNullOrEmpty(componentDelimiter)) ? componentDelimiter : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter");
            componentPosition = -1;
            lastComponentPosition = -1;
            StringBuilder missingContent = new StringBuilder();

            if (fieldDefinition != null && fieldDefinition.FieldReferences != null && componentLink != null)
            {
                componentPosition = fieldDefinition.GetFieldPosition(componentLink);
                int i = 0;
                if (componentPosition >= 0)
                {
                    while (i <= componentPosition && i < fieldDefinition.FieldReferences.Count)
                    {
                        if (fieldObject == null || fieldObject.Components == null || fieldObject.Components.Count <= i)
                        {
                            if (i > 0)
                            {
                                missingContent.Append(componentDelimiter);
                            }
                        }
                        else
                        {
                            lastComponentPosition = lastComponentPosition + 1;
                        }
                        i++;
                    }
                }
            }
            return missingContent.ToString();
        }

        public static string CreateTemplateMissingContentSubComponent(FieldDefinition componentDefinition, Component componentObject, FieldLink subComponentLink, string subComponentDelimiter, out int lastSubComponentPosition)
        {
            int subComponentPosition;
            return CreateTemplateMissingContentSubComponent(componentDefinition, componentObject, subComponentLink, subComponentDelimiter, out subComponentPosition, out lastSubComponentPosition);
        }

        /// <summary>
        /// Same walk one level down: existing sub-components advance lastSubComponentPosition, and
        /// each missing position after the first adds a delimiter.
        /// </summary>
        public static string CreateTemplateMissingContentSubComponent(FieldDefinition componentDefinition, Component componentObject, FieldLink subComponentLink, string subComponentDelimiter, out int subComponentPosition, out int lastSubComponentPosition)
        {
            // An empty delimiter falls back to the default sub-component delimiter from resources.
            subComponentDelimiter = (!String.IsNullOrEmpty(subComponentDelimiter)) ? subComponentDelimiter : ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultSubComponentDelimiter");
            subComponentPosition = -1;
            lastSubComponentPosition = -1;
            StringBuilder missingContent = new StringBuilder();

            if (componentDefinition != null && componentDefinition.FieldReferences != null && subComponentLink != null)
            {
                subComponentPosition = componentDefinition.GetFieldPosition(subComponentLink);
                int i = 0;
                if (subComponentPosition >= 0)
                {
                    while (i <= subComponentPosition && i < componentDefinition.FieldReferences.Count)
                    {
                        if (componentObject == null || componentObject.SubComponents == null || componentObject.SubComponents.Count <= i)
                        {
                            if (i > 0)
                            {
                                missingContent.Append(subComponentDelimiter);
                            }
                        }
                        else
                        {
                            lastSubComponentPosition = lastSubComponentPosition + 1;
                        }
                        i++;
                    }
                }
            }
            return missingContent.ToString();
        }

        /// <summary>
        /// Determine if the first segment of segmentList matches any segmentLink.  
        /// </summary>
        public static bool IsSegmentListContainsAnySegmentLink(List<Message.Segment> segmentList, List<SegmentLink> segmentLinkList)
        {
            // The loop returns on its first pass, so only segmentList[0] is tested; names are
            // compared with case-sensitive Equals.
            if (segmentList != null && segmentList.Count > 0 && segmentLinkList != null)
            {
                foreach (var segment in segmentList)
                {
                    if (segmentLinkList.Where(s => segment.Name.Equals(s.Name)).Count() > 0)
                    {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Determine if the first segment of segmentList matches any segmentLink.  
        /// </summary>
        public static bool IsSegmentListContainsAnySegmentLink(List<string> segmentList, List<SegmentLink> segmentLinkList)
        {
            if (segmentList != null && segmentList.Count > 0 && segmentLinkList != null)
            {
                foreach (string segment in segmentList)
                {
                    return segmentLinkList.Where(s => segment.Equals(s.Name)).Count() > 0;
                    // Only the first element of the list is validated.
                }
            }
            return false;
        }

        /// <summary>
        /// Gathers, over the top-level links, the lists that the recursive helper returns for
        /// repeating ("*") groups; top-level plain segments add nothing.
        /// </summary>
        public static List<List<SegmentLink>> GetAllSegmentLinkFromRepeatingSegmentGroupInMessage(MessageDefinition messageDefinition)
        {
            List<List<SegmentLink>> segmentLinkList = new List<List<SegmentLink>>();

            // Look for repeating segment or segmentGroup in the messageDefinition
            if (messageDefinition != null && messageDefinition.ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < messageDefinition.SegmentGroupOrSegmentReferences.Count; i++)
                {
                    List<List<SegmentLink>> segmentsFound = GetAllSegmentLinkFromRepeatingSegmentGroupInSegmentGroupOrSegment(messageDefinition.SegmentGroupOrSegmentReferences[i]);
                    if (segmentsFound != null && segmentsFound.Count > 0)
                    {
                        segmentLinkList.AddRange(segmentsFound);
                    }
                }
            }
            return segmentLinkList;
        }

        /// <summary>
        /// Only top-level groups with usage O are searched, and each adds the lists of segments
        /// that the helper groups together.
        /// </summary>
        public static List<List<SegmentLink>> GetAllSegmentLinkFromOptinalSegmentGroupInMessage(MessageDefinition messageDefinition)
        {
            List<List<SegmentLink>> segmentLinkList = new List<List<SegmentLink>>();

            // Look for optional segmentGroups in the messageDefinition
            if (messageDefinition != null && messageDefinition.ContainsSegmentGroupOrSegmentReferences)
            {
                for (int i = 0; i < messageDefinition.SegmentGroupOrSegmentReferences.Count; i++)
                {
                    SegmentGroupOrSegmentLink pair = messageDefinition.SegmentGroupOrSegmentReferences[i];
                    if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.Usage == UsageType.O)
                    {
                        List<List<SegmentLink>> segmentsFound = GetAllSegmentLinkFromOptinalSegmentGroupInSegmentGroupOrSegment(messageDefinition.SegmentGroupOrSegmentReferences[i].SegmentGroupReference);
                        if (segmentsFound != null && segmentsFound.Count > 0)
                        {
                            segmentLinkList.AddRange(segmentsFound);
                        }
                    }
                }
            }
            return segmentLinkList;
        }

        /// <summary>
        /// Same as the full overload, discarding the definition position.
        /// </summary>
        public static SegmentLink GetSegmentLink(string segmentName, MessageDefinition messageDefinition, int startIndex, out bool isOptional)
        {
            int definitionPosition;
            return GetSegmentLink(segmentName, messageDefinition, out definitionPosition, startIndex, out isOptional);
        }

        /// <summary>
        /// Same as the full overload, discarding the optional flag.
        /// </summary>
        public static SegmentLink GetSegmentLink(string segmentName, MessageDefinition messageDefinition, out int definitionPosition, int startIndex)
        {
            bool isOptional;
            return GetSegmentLink(segmentName, messageDefinition, out definitionPosition, startIndex, out isOptional);
        }

        /// <summary>
        /// Finds the first link named segmentName at or after definition position startIndex.
        /// Position 0 is the message's own reference, and the contents are numbered depth-first
        /// after it. isOptional is true when the link or any enclosing group is not R; for the
        /// top-level reference, when it is not R or RE. A miss gives null with definitionPosition
        /// -1.
        /// </summary>
        public static SegmentLink GetSegmentLink(string segmentName, MessageDefinition messageDefinition, out int definitionPosition, int startIndex, out bool isOptional)
        {
            isOptional = false;
            if (!string.IsNullOrEmpty(segmentName) && messageDefinition != null)
            {
                // Look for the segment in the segmentReference
                if (messageDefinition.ContainsSegmentReference && messageDefinition.SegmentReference.Name.Equals(segmentName) && startIndex == 0)
                {
                    definitionPosition = 0;
                    isOptional = !messageDefinition.SegmentReference.IsUsageROrRE();
                    return messageDefinition.SegmentReference;
                }
                else
                {
                    definitionPosition = 0;
                    // Look for the segment in the segmentGroupOrSegmentReferences list
                    if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
                    {
                        for (int i = 0; i < messageDefinition.SegmentGroupOrSegmentReferences.Count; i++)
                        {
                            // Each top-level link adds one to the position, and the helper adds
                            // one per later child inside a group; a group takes no number of its
                            // own. E.g. after a reference MSH, EVN is 1, and a group holding PID
                            // and PV1 gives PID 2 and PV1 3.
                            definitionPosition++;
                            SegmentGroupOrSegmentLink pair = messageDefinition.SegmentGroupOrSegmentReferences[i];
                            SegmentLink segmentLinkFound = FindSegmentLinkInSegmentGroup(segmentName,
                                pair,
                                ref definitionPosition,
                                startIndex, ref isOptional);
                            // A link found before startIndex is ignored and the search continues
                            // with the next top-level link.
                            if (segmentLinkFound != null && definitionPosition >= startIndex)
                            {
                                return segmentLinkFound;
                            }
                        }
                    }
                }
            }
            definitionPosition = -1;
            return null;
        }

        public static List<KeyValuePair<string, int>> GetPossibleField(SpecificationDefinition specificationDefinition, string segmentName)
        {
            // Same list, without the leading "-" entry.
            return GetPossibleField(specificationDefinition, segmentName, false);
        }

        /// <summary>
        /// Pick list of 1-based field numbers: "i - name" for each field in the segment definition,
        /// then bare numbers up to 100. E.g. 3 defined fields give "1 - name" to "3 - name", then
        /// "4" to "100". addEmptyFieldItem puts "-" with value -1 first, and a definition with more
        /// than 100 fields gets no bare numbers.
        /// </summary>
        public static List<KeyValuePair<string, int>> GetPossibleField(SpecificationDefinition specificationDefinition, string segmentName, bool addEmptyFieldItem)
        {
            List<KeyValuePair<string, int>> possibleFieldList = new List<KeyValuePair<string, int>>();
            if (specificationDefinition != null)
            {
                SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentName);
                if (segmentDefinition != null && segmentDefinition.FieldReferences != null)
                {
                    for (int i = 0; i < segmentDefinition.FieldReferences.Count; i++)
                    {
                        possibleFieldList.Add(new KeyValuePair<string, int>(((i + 1).ToString() + " - " + segmentDefinition.FieldReferences[i].Name), (i + 1)));
                    }
                }
            }
            for (int j = possibleFieldList.Count; j < 100; j++)
            {
                possibleFieldList.Add(new KeyValuePair<string, int>(((j + 1).ToString()), (j + 1)));
            }
            if (addEmptyFieldItem)
            {
                possibleFieldList.Insert(0, new KeyValuePair<string, int>("-", -1));
            }
            return possibleFieldList;
        }

        /// <summary>
        /// fieldValue is 1-based. A value out of range, or an unknown segment or field type, gives
        /// only bare numbers 1 to 100, and "-" with value -1 always comes first.
        /// </summary>
        public static List<KeyValuePair<string, int>> GetPossibleComponent(SpecificationDefinition specificationDefinition, string segmentName, int fieldValue)
        {
            List<KeyValuePair<string, int>> possibleComponentList = new List<KeyValuePair<string, int>>();
            if (specificationDefinition != null)
            {
                SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentName);
                if (segmentDefinition != null && segmentDefinition.FieldReferences != null && fieldValue > 0 && segmentDefinition.FieldReferences.Count > (fieldValue - 1))
                {
                    FieldDefinition fieldDefinition = specificationDefinition.GetField(segmentDefinition.FieldReferences[fieldValue - 1].DataType);
                    if (fieldDefinition != null && fieldDefinition.FieldReferences != null)
                    {
                        for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                        {
                            possibleComponentList.Add(new KeyValuePair<string, int>(((i + 1).ToString() + " - " + fieldDefinition.FieldReferences[i].Name), (i + 1)));
                        }
                    }
                }
            }
            for (int j = possibleComponentList.Count; j < 100; j++)
            {
                possibleComponentList.Add(new KeyValuePair<string, int>(((j + 1).ToString()), (j + 1)));
            }
            possibleComponentList.Insert(0, new KeyValuePair<string, int>("-", -1));
            return possibleComponentList;
        }

        /// <summary>
        /// Resolves the field, then the component, by 1-based position; either one out of range
        /// leaves only bare numbers, and "-" with value -1 always comes first.
        /// </summary>
        public static List<KeyValuePair<string, int>> GetPossibleSubComponent(SpecificationDefinition specificationDefinition, string segmentName, int fieldValue, int componentValue)
        {
            List<KeyValuePair<string, int>> possibleSubComponentList = new List<KeyValuePair<string, int>>();
            if (specificationDefinition != null)
            {
                SegmentDefinition segmentDefinition = specificationDefinition.GetSegment(segmentName);
                if (segmentDefinition != null && segmentDefinition.FieldReferences != null && fieldValue > 0 && segmentDefinition.FieldReferences.Count > (fieldValue - 1))
                {
                    FieldDefinition fieldDefinition = specificationDefinition.GetField(segmentDefinition.FieldReferences[fieldValue - 1].DataType);
                    if (fieldDefinition != null && fieldDefinition.FieldReferences != null && componentValue > 0 && fieldDefinition.FieldReferences.Count > (componentValue - 1))
                    {
                        FieldDefinition componentDefinition = specificationDefinition.GetField(fieldDefinition.FieldReferences[componentValue - 1].DataType);
                        if (componentDefinition != null && componentDefinition.FieldReferences != null)
                        {
                            for (int i = 0; i < componentDefinition.FieldReferences.Count; i++)
                            {
                                possibleSubComponentList.Add(new KeyValuePair<string, int>(((i + 1).ToString() + " - " + componentDefinition.FieldReferences[i].Name), (i + 1)));
                            }
                        }
                    }
                }
            }
            for (int j = possibleSubComponentList.Count; j < 100; j++)
            {
                possibleSubComponentList.Add(new KeyValuePair<string, int>(((j + 1).ToString()), (j + 1)));
            }
            possibleSubComponentList.Insert(0, new KeyValuePair<string, int>("-", -1));
            return possibleSubComponentList;
        }

        /// <summary>
        /// Lists the components of the data type itself, without going through a segment; the
        /// padding and the leading "-" work as in the other lists.
        /// </summary>
        public static List<KeyValuePair<string, int>> GetPossibleDataTypeComponent(SpecificationDefinition specificationDefinition, string dataType)
        {
            List<KeyValuePair<string, int>> possibleDataTypeComponentList = new List<KeyValuePair<string, int>>();
            if (specificationDefinition != null)
            {
                FieldDefinition fieldDefinition = specificationDefinition.GetField(dataType);
                if (fieldDefinition != null && fieldDefinition.FieldReferences != null)
                {
                    for (int i = 0; i < fieldDefinition.FieldReferences.Count; i++)
                    {
                        possibleDataTypeComponentList.Add(new KeyValuePair<string, int>(((i + 1).ToString() + " - " + fieldDefinition.FieldReferences[i].Name), (i + 1)));
                    }
                }
            }
            for (int j = possibleDataTypeComponentList.Count; j < 100; j++)
            {
                possibleDataTypeComponentList.Add(new KeyValuePair<string, int>(((j + 1).ToString()), (j + 1)));
            }
            possibleDataTypeComponentList.Insert(0, new KeyValuePair<string, int>("-", -1));
            return possibleDataTypeComponentList;
        }

        /// <summary>
        /// Label for a field number: "-" below 1, "3 - name" when the specification names the
        /// field, otherwise the bare number.
        /// </summary>
        public static string GetFieldName(SpecificationDefinition specificationDefinition, string segment, int field)
        {
            if (field < 1)
            {
                return "-";
            }
            if (specificationDefinition != null)
            {
                string name = specificationDefinition.GetFieldName(segment, field);
                if (!String.IsNullOrEmpty(name))
                {
                    return String.Format("{0} - {1}", field, name);
                }
            }
            return field.ToString();
        }

        /// <summary>
        /// Component label: "-" below 1, "n - name" when the specification names it, otherwise the
        /// bare number.
        /// </summary>
        public static string GetComponentName(SpecificationDefinition specificationDefinition, string segment, int field, int component)
        {
            if (component < 1)
            {
                return "-";
            }
            if (specificationDefinition != null)
            {
                string name = specificationDefinition.GetComponentName(segment, field, component);
                if (!String.IsNullOrEmpty(name))
                {
                    return String.Format("{0} - {1}", component, name);
                }
            }
            return component.ToString();
        }

        /// <summary>
        /// Sub-component label: "-" below 1, "n - name" when the specification names it, otherwise
        /// the bare number.
        /// </summary>
        public static string GetSubComponentName(SpecificationDefinition specificationDefinition, string segment, int field, int component, int subComponent)
        {
            if (subComponent < 1)
            {
                return "-";
            }
            if (specificationDefinition != null)
            {
                string name = specificationDefinition.GetSubComponentName(segment, field, component, subComponent);
                if (!String.IsNullOrEmpty(name))
                {
                    return String.Format("{0} - {1}", subComponent, name);
                }
            }
            return subComponent.ToString();
        }

        /// <summary>
        /// Builds a path down to the deepest level given, labelling only that last level, e.g.
        /// "PID.3." followed by a label such as "1 - name" for component 1. A null or non-positive
        /// level ends the path there, so a sub-component without a component is ignored. An empty
        /// segment gives an empty string.
        /// </summary>
        public static string GetHL7FieldName(SpecificationDefinition specificationDefinition, string segment, int field, int? component, int? subComponent)
        {
            if (!String.IsNullOrEmpty(segment))
            {
                if (field > 0)
                {
                    if (component != null && component.Value > 0)
                    {
                        if (subComponent != null && subComponent.Value > 0)
                        {
                            return String.Format("{0}.{1}.{2}.{3}", segment, field, component, GetSubComponentName(specificationDefinition, segment, field, component.Value, subComponent.Value));
                        }
                        else
                        {
                            return String.Format("{0}.{1}.{2}", segment, field, GetComponentName(specificationDefinition, segment, field, component.Value));
                        }
                    }
                    else
                    {
                        return segment + "." + GetFieldName(specificationDefinition, segment, field);
                    }
                }
                else
                {
                    return segment;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// With a specification and a known segment, builds text such as "PID.3.1 - segment &gt;
        /// field &gt; component" from the specification's names. An unknown segment name or a field
        /// below 1 gives just the segment, and a null specification falls back to GetHL7FieldName.
        /// </summary>
        public static string GetHL7FieldLongName(SpecificationDefinition specificationDefinition, string segment, int field, int? component, int? subComponent)
        {
            if (specificationDefinition == null)
            {
                return GetHL7FieldName(null, segment, field, component, subComponent);
            }
            if (!String.IsNullOrEmpty(segment))
            {
                string segmentName = specificationDefinition.GetSegmentName(segment);
                if (!String.IsNullOrEmpty(segmentName))
                {
                    if (field > 0)
                    {
                        string fieldName = specificationDefinition.GetFieldName(segment, field);
                        if (component != null && component.Value > 0)
                        {
                            string componentName = specificationDefinition.GetComponentName(segment, field, component.Value);
                            if (subComponent != null && subComponent.Value > 0)
                            {
                                string subComponentName = specificationDefinition.GetSubComponentName(segment, field, component.Value, subComponent.Value);
                                return String.Format("{0}.{1}.{2}.{3} - {4} > {5} > {6} > {7}", segment, field, component, subComponent, segmentName, fieldName, componentName, subComponentName);
                            }
                            else
                            {
                                return String.Format("{0}.{1}.{2} - {3} > {4} > {5}", segment, field, component, segmentName, fieldName, componentName);
                            }
                        }
                        else
                        {
                            return String.Format("{0}.{1} - {2} > {3}", segment, field, segmentName, fieldName);
                        }
                    }
                    else
                    {
                        return segment;
                    }
                }
                else
                {
                    return segment;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Gives "CX - name", or "CX.1 - name &gt; component" for a positive component; an unnamed
        /// component drops the "&gt; component" part. An unknown type or a null specification gives
        /// the bare code, and an empty code gives an empty string.
        /// </summary>
        public static string GetDataTypeLongName(SpecificationDefinition specificationDefinition, string dataType, int? component)
        {
            if (!String.IsNullOrEmpty(dataType))
            {
                if (specificationDefinition != null)
                {
                    string dataTypeName = specificationDefinition.GetDataTypeName(dataType);
                    if (!String.IsNullOrEmpty(dataTypeName))
                    {
                        if (component != null && component.Value > 0)
                        {
                            string componentName = specificationDefinition.GetDataTypeElementComponentName(dataType, component.Value);
                            if (!String.IsNullOrEmpty(componentName))
                            {
                                return String.Format("{0}.{1} - {2} > {3}", dataType, component.Value, dataTypeName, componentName);
                            }
                            else
                            {
                                return String.Format("{0}.{1} - {2}", dataType, component.Value, dataTypeName);
                            }
                        }
                        else
                        {
                            return (dataType + " - " + dataTypeName);
                        }
                    }
                }
                return dataType;
            }
            return String.Empty;
        }

        /// <summary>
        /// Component label within a data type: "-" below 1, "n - name" when named, otherwise the
        /// bare number.
        /// </summary>
        public static string GetDataTypeComponentName(SpecificationDefinition specificationDefinition, string dataType, int component)
        {
            if (component < 1)
            {
                return "-";
            }
            if (specificationDefinition != null)
            {
                string name = specificationDefinition.GetDataTypeElementComponentName(dataType, component);
                if (!String.IsNullOrEmpty(name))
                {
                    return String.Format("{0} - {1}", component, name);
                }
            }
            return component.ToString();
        }

        /// <summary>
        /// Return the messageDefinition from a messageType.
        /// </summary>
        /// <param name="messageType">The messageType to look for.</param>
        /// <param name="specificationDefinition">the specificationDefinition to look in.</param>
        /// <returns>The messageDefinition from the message type given, else null.</returns>
        public static MessageDefinition GetMessageDefinitionFromMessageType(string messageType, SpecificationDefinition specificationDefinition)
        {
            MessageDefinition foundMessageDefinition = null;
            if (!string.IsNullOrEmpty(messageType) && specificationDefinition != null)
            {
                // Matches TriggerEvent exactly and takes the first match in the dictionary's
                // enumeration order; Messages must not be null.
                foundMessageDefinition = specificationDefinition.Messages.Values.FirstOrDefault(v => v.TriggerEvent == messageType);
            }
            return foundMessageDefinition;
        }
        #endregion Reverse Engineering (Specific)

        #region Private/Internal Methods

        /// <summary>
        /// Loads the specificationDefinition from a <see cref="Package"/>.
        /// </summary>
        /// <param name="package">the package.</param>
        /// <returns>the <see cref="SpecificationDefinition"/> loaded.</returns>
        private static SpecificationDefinition LoadSpecificationDefinitionPackage(Package package)
        {
            // The package must declare the SpecificationDefinition type, or PackageException
            // InvalidPackage is thrown. The custom template is read first and registered or
            // refreshed in the common settings, then the definition part, which must exist.
            // Control values, reverse-engineering parts and tables follow; a failure in the first
            // three is logged and that part is skipped.
            SpecificationDefinition specificationDefinition = null;

            // Check if SpecificationDefinition package file exists.
            PackagePart packageInfoPart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("/packageInfo.xml"));
            PackageInfo packageInfo = (packageInfoPart != null) ? StreamUtil.GetObjectFromStream<PackageInfo>(packageInfoPart.GetStream()) : null;
            string customTemplateId = null;
            if (packageInfo != null && packageInfo.PackageType == PackageType.SpecificationDefinition)
            {
                // Is compatible?
                packageInfo.GetVersion("1.0");

                // customTemplate.xml is tried first and customColumnTemplate.xml second, so
                // packages holding either part name load their template.
                PackagePart customTemplatePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("custom/customTemplate.xml"), false);
                if (customTemplatePart == null)
                {
                    customTemplatePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("custom/customColumnTemplate.xml"), false);
                }
                if (customTemplatePart != null)
                {
                    // Read the custom template
                    XmlTextReader textReader = new XmlTextReader(customTemplatePart.GetStream());
                    textReader.XmlResolver = null;
                    CustomTemplate customTemplate = new CustomTemplate();
                    customTemplate.ReadXml(textReader);        
                    // A template unknown to the common settings is added. A known one is replaced
                    // only when IsCustomTemplateExists is false for it and the package copy has a
                    // later LastUpdatedDate, so a newer stored copy is kept.
                    CustomTemplate existingTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(customTemplate.Id, CustomTemplateType.SpecificationDefinition);
                    if (existingTemplate == null)
                    {
                        ApplicationContext.Instance.CommonSettings.AddCustomTemplate(customTemplate);                        
                    }
                    else if (!ApplicationContext.Instance.CommonSettings.IsCustomTemplateExists(customTemplate) && customTemplate.LastUpdatedDate > existingTemplate.LastUpdatedDate)
                    {                        
                        ApplicationContext.Instance.CommonSettings.UpdateCustomTemplate(customTemplate);
                    }
                    customTemplateId = customTemplate.Id;
                }
                // Loads the specificationDefinition.
                specificationDefinition = StreamUtil.GetObjectFromStream<SpecificationDefinition>(PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("/specificationDefinition.xml")).GetStream());

                // The template id read from the package replaces the id held in the definition
                // XML.
                if (customTemplateId != null)
                {
                    specificationDefinition.CustomTemplateId = customTemplateId;
                }
                try
                {
                    // A missing part leaves the property as deserialized from the definition; a
                    // part that fails to load is logged and skipped.
                    PackagePart customControlValuesPart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("custom/customControlValues.xml"), false);
                    if (customControlValuesPart != null)
                    {
                        specificationDefinition.CustomControlValues = StreamUtil.GetObjectFromStream<CustomControlValues>(customControlValuesPart.GetStream());
                        if (specificationDefinition.CustomControlValues != null)
                        {
                            // Control images are read from the custom/images/ folder of the same
                            // package, so this must run while the package is open.
                            specificationDefinition.CustomControlValues.LoadCustomControlImage(package, "custom/images/");
                        }
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                }
                try
                {
                    // Optional as well: a missing or failing part leaves the properties as
                    // deserialized, and failures are only logged.
                    PackagePart reverseEngineeringComponentPropertiesPart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("ReverseEngineering/reverseEngineeringComponentProperties.xml"), false);
                    if (reverseEngineeringComponentPropertiesPart != null)
                    {
                        specificationDefinition.ReverseEngineeringComponentProperties = StreamUtil.GetObjectFromStream<ReverseEngineeringComponentProperties>(reverseEngineeringComponentPropertiesPart.GetStream());
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                }

                try
                {
                    PackagePart sampleMessageManagerPackagePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("ReverseEngineering/sampleMessageManager.xml"), false);
                    if (sampleMessageManagerPackagePart != null)
                    {
                        specificationDefinition.SampleMessageManager = StreamUtil.GetObjectFromStream<SampleMessageManager>(sampleMessageManagerPackagePart.GetStream());
                    }
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                }

                #region Tables

                PackagePart tableLibraryPart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri("/Tables/library.xml"), false);
                if (tableLibraryPart != null)
                {
                    var tableLibrary = StreamUtil.GetObjectFromStream<TableLibrary>(tableLibraryPart.GetStream());
                    // The library is linked back to its definition before its tables are filled
                    // in.
                    tableLibrary.Package = specificationDefinition;
                    specificationDefinition.TableLibrary = tableLibrary;

                    // Load the tables
                    if (tableLibrary.TableEntries != null)
                    {
                        foreach (KeyValuePair<string, TableMetadata> tableMetadata in tableLibrary.TableEntries)
                        {
                            try
                            {
                                // Each table is read from /Tables/<key>.xml. A missing part leaves
                                // that table null, and a part that throws is skipped without
                                // logging.
                                PackagePart tablePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri($"/Tables/{tableMetadata.Key}.xml"), false);
                                if (tablePart != null)
                                {
                                    tableMetadata.Value.Table = StreamUtil.GetObjectFromStream<Table.Table>(tablePart.GetStream());
                                }
                            }
                            catch{}
                        }
                    }
                }
                #endregion Tables
            }
            else
            {
                // Raised when packageInfo.xml is missing or declares another package type.
                throw new PackageException("Package not a SpecificationDefinition", PackageExceptionType.InvalidPackage);
            }

            return specificationDefinition;
        }

        /// <summary>
        /// Saves the specificationDefinition in a <see cref="Package"/>.
        /// </summary>
        /// <param name="package">the package.</param>
        /// <param name="specificationDefinition">the specificationDefinition to save.</param>
        private static void SaveSpecificationDefinitionPackage(Package package, SpecificationDefinition specificationDefinition)
        {
            // Create the packageInfo file.
            PackageInfo packageInfo = new PackageInfo(PackageType.SpecificationDefinition);

            // The package info part goes first; it declares the type that the loader checks.
            PackageUtil.CreatePackagePart(package, "/packageInfo.xml", packageInfo);

            // Save the CustomTemplate if there is one for this specificationDefinition
            if (!String.IsNullOrEmpty(specificationDefinition.CustomTemplateId))
            {
                // The template and its control values are embedded only when the id is found in
                // the common settings; otherwise neither is written.
                CustomTemplate customTemplate = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                if (customTemplate != null)
                {
                    specificationDefinition.RemoveNotUsedCustomControlValues(customTemplate);

                    // Creates the customTemplate.
                    PackageUtil.CreatePackagePart(package, "custom/customTemplate.xml", customTemplate);
                    try
                    {
                        if (specificationDefinition.CustomControlValues != null)
                        {
                            // Creates the customControlValue table.
                            PackageUtil.CreatePackagePart(package, "custom/customControlValues.xml", specificationDefinition.CustomControlValues);
                            // Images go to the custom/images/ folder that the loader reads them
                            // back from.
                            specificationDefinition.CustomControlValues.SaveCustomControlImage(package, "custom/images/");
                        }
                    }
                    catch (Exception e)
                    {
                        ErrorUtil.LogError(e);
                    }
                }
            }

            // Creates the sampleMessageManager if necessary.
            if (specificationDefinition.ContainsSampleMessageManager)
            {
                PackageUtil.CreatePackagePart(package, "ReverseEngineering/sampleMessageManager.xml", specificationDefinition.SampleMessageManager);
            }

            // Creates the ReverseEngineeringComponentProperties if necessary.
            if (specificationDefinition.ContainsReverseEngineeringComponentProperties)
            {
                PackageUtil.CreatePackagePart(package, "ReverseEngineering/reverseEngineeringComponentProperties.xml", specificationDefinition.ReverseEngineeringComponentProperties);
            }            

            // Creates the specificationDefinition.
            PackageUtil.CreatePackagePart(package, "/specificationDefinition.xml", specificationDefinition);

            // Table parts are named by each entry's Id, while loading looks them up by dictionary
            // key, so the two must match for a table to survive a save and load.
            if (specificationDefinition.TableLibrary != null)
            {
                var tableLibrary = specificationDefinition.TableLibrary;
                PackageUtil.CreatePackagePart(package, "/Tables/library.xml", tableLibrary);
                if (tableLibrary.TableEntries != null)
                {
                    foreach (KeyValuePair<string, TableMetadata> tableMetadata in tableLibrary.TableEntries)
                    {
                        if (tableMetadata.Value.Table != null)
                        {
                            try
                            {
                                PackageUtil.CreatePackagePart(package, $"/Tables/{tableMetadata.Value.Id}.xml", tableMetadata.Value.Table);
                            }
                            catch (Exception ex)
                            {
                                // A table that fails to save is logged, and the remaining tables
                                // are still written.
                                ErrorUtil.LogError(ex);
                            }
                        }
                    }
                }
            }
        }

        #region Message Template Generator

        /// <summary>
        /// Processes a SegmentOrSegmentGroup element repeating the process for included elements when inside a SegmentGroup.
        /// </summary>
        private static List<Message.Segment> ProcessSegmentGroupOrSegment(SegmentGroupOrSegmentLink pair, MessageDefinition messageDefinition, SpecificationDefinition specificationDefinition, GenerateMessageTemplateConfiguration configuration)
        {
            // With SegmentsToGenerate set to All, every segment and group is expanded; otherwise
            // only R or RE ones are, so an optional group drops everything inside it. A group
            // without contents yields nothing, and segments come out in definition order.
            List<Message.Segment> segments = new List<Message.Segment>();
            var segmentsToGenerateIsAll = configuration.SegmentsToGenerate == ElementsToGenerate.All;
            if (pair.IsSegmentReference)
            {
                if (segmentsToGenerateIsAll || pair.SegmentReference.IsUsageROrRE())
                {
                    Message.Segment segment = CreateMessageTemplateSegment(pair.SegmentReference, messageDefinition, specificationDefinition, configuration);
                    if (segmentsToGenerateIsAll || pair.SegmentReference.IsUsageROrRE())
                    {
                        if (!segment.ContainsField)
                        {
                            // A kept segment that got no fields receives one empty field, e.g.
                            // "ZXX.1", so that it still appears in the template.
                            segment.Fields = new List<Message.Field> { new Message.Field(segment.Name + ".1") };
                        }
                    }

                    if (segment.Fields != null && segment.Fields.Count > 0)
                    {
                        segments.Add(segment);
                    }
                }
            }
            // it is a SegmentGroup with included Links, so we need to process them as well.
            else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
            {
                if (segmentsToGenerateIsAll || pair.SegmentGroupReference.IsUsageROrRE())
                {
                    foreach (SegmentGroupOrSegmentLink includedPair in pair.SegmentGroupReference.SegmentGroupOrSegmentReferences)
                    {
                        segments.AddRange(ProcessSegmentGroupOrSegment(includedPair, messageDefinition, specificationDefinition, configuration));
                    }
                }
            }
            return segments;
        }


        /// <summary>
        /// Returns a new list, so callers can index it freely; a null or empty input gives an empty
        /// list.
        /// </summary>
        private static List<FieldLink> GetElementsToGenerate(List<FieldLink> fieldLinks, ElementsToGenerate elementsToGenerate)
        {
            if (fieldLinks.IsNullOrEmpty())
            {
                return new List<FieldLink>();
            }
            return elementsToGenerate == ElementsToGenerate.AllMandatory ? GetMandatoryFieldLinks(fieldLinks) : new List<FieldLink>(fieldLinks);
        }

        /// <summary>
        /// Keeps every link up to and including the last R or RE one, with the optional ones
        /// between, so positions stay aligned; with nothing mandatory, only the first link is kept.
        /// E.g. usages O, R, O, RE, O keep the first four.
        /// </summary>
        private static List<FieldLink> GetMandatoryFieldLinks(List<FieldLink> fieldLinkList)
        {
            if (fieldLinkList.IsNullOrEmpty())
            {
                return new List<FieldLink>();
            }
            var lastMandatoryFieldLink = fieldLinkList.LastOrDefault(f => f.IsUsageROrRE());
            return lastMandatoryFieldLink == null ? new List<FieldLink> { fieldLinkList.First() } : fieldLinkList.Take(fieldLinkList.IndexOf(lastMandatoryFieldLink) + 1).ToList();
        }

        /// <summary>
        /// Splits the value with StringUtil at the first character of delimiter, then rejoins the
        /// pieces with escape character plus delimiter; e.g. with '^' and '\' the value "a^b"
        /// becomes "a\^b". Null or empty values are returned unchanged.
        /// </summary>
        private static string AddNeededEscapeCharacters(string value, string delimiter, string escapeCharacter)
        {
            string string_Value = value;
            if (!String.IsNullOrEmpty(string_Value))
            {
                string[] Array_UnescapeValue = StringUtil.GetSplitStringWithEscapeCharacter(string_Value, delimiter[0], escapeCharacter[0]);
                string_Value = String.Join(escapeCharacter + delimiter, Array_UnescapeValue);
            }
            return string_Value;
        }

        /// <summary>
        /// Reads the five default encoding characters from resources; this runs only once, through
        /// the static EncodingCharacters property.
        /// </summary>
        private static (string FieldDelimiter, string ComponentDelimiter, string RepeatDelimiter, string EscapeDelimiter, string SubComponentDelimiter) InitializeDefaultEncodingCharacters()
        {
            var namFieldDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultFieldDelimiter");
            var namComponentDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter");
            var namRepeatDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultRepeatDelimiter");
            var namEscapeDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultEscapeDelimiter");
            var namSubComponentDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultSubComponentDelimiter");
            return (namFieldDelimiter, namComponentDelimiter, namRepeatDelimiter, namEscapeDelimiter, namSubComponentDelimiter);
        }

        /// <summary>
        /// Returns the existing definition for the code, or adds a placeholder named by the code to
        /// the specification's Fields, so the specification grows as a side effect. A null
        /// specification or Fields gives null.
        /// </summary>
        private static FieldDefinition GetUnknownDataType(SpecificationDefinition specificationDefinition, BasicDataType basicType, string dataType)
        {
            if (specificationDefinition != null && specificationDefinition.Fields != null)
            {
                if (specificationDefinition.ContainsField(dataType))
                {
                    return specificationDefinition.GetField(dataType);
                }
                else
                {
                    // Creates the data type description.
                    FieldDefinition UnknownDataType = new FieldDefinition();
                    UnknownDataType.DataType = dataType;
                    UnknownDataType.Name = dataType;
                    UnknownDataType.BasicType = basicType;
                    specificationDefinition.Fields.Add(dataType, UnknownDataType);
                    return UnknownDataType;
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gets all segmentLink from rrepeating segmentGroup in a segmentGroupOrSegment.
        /// </summary>
        /// <param name="pair">the segment to check.</param>
        /// <returns>the segmentLink</returns>
        private static List<List<SegmentLink>> GetAllSegmentLinkFromRepeatingSegmentGroupInSegmentGroupOrSegment(SegmentGroupOrSegmentLink pair)
        {
            // For a group, the results of its children come first. A child that yields nothing
            // adds its own segment links to this group's list, but only when this group's Max is
            // "*". So a repeating group gives one list of its direct segments plus the links of
            // sub-groups without repeats, and each nested repeating group adds its own list. A
            // plain segment gives an empty result.
            List<List<SegmentLink>> segmentLinkList = new List<List<SegmentLink>>();
            if (pair != null)
            {
                if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                {
                    List<SegmentGroupOrSegmentLink> pairList = pair.SegmentGroupReference.SegmentGroupOrSegmentReferences;
                    List<SegmentLink> segmentList = new List<SegmentLink>();
                    for (int i = 0; i < pairList.Count; i++)
                    {
                        List<List<SegmentLink>> segmentsFound = GetAllSegmentLinkFromRepeatingSegmentGroupInSegmentGroupOrSegment(pairList[i]);
                        if (segmentsFound != null && segmentsFound.Count > 0)
                        {
                            segmentLinkList.AddRange(segmentsFound);
                        }
                        else if (pairList[i].IsSegmentGroupReference && pair.SegmentGroupReference.Max == "*")
                        {
                            segmentList.AddRange(pairList[i].SegmentGroupReference.GetAllSegmentLink());
                        }
                        else if (pairList[i].IsSegmentReference && pair.SegmentGroupReference.Max == "*")
                        {
                            segmentList.Add(pairList[i].SegmentReference);
                        }
                    }
                    if (segmentList.Count > 0)
                    {
                        segmentLinkList.Add(segmentList);
                    }
                }
            }
            return segmentLinkList;
        }

        private static List<List<SegmentLink>> GetAllSegmentLinkFromOptinalSegmentGroupInSegmentGroupOrSegment(SegmentGroupLink segmentGroupLink)
        {
            // Builds one list of this group's segments. For an R or RE sub-group, the last list it
            // returns is merged into this list and its earlier lists are kept apart; all lists of
            // an optional sub-group are kept apart. This group's own list is appended last, which
            // the merge above relies on.
            List<List<SegmentLink>> segmentLinkList = new List<List<SegmentLink>>();
            if (segmentGroupLink != null && segmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
            {
                List<SegmentGroupOrSegmentLink> pairList = segmentGroupLink.SegmentGroupOrSegmentReferences;
                List<SegmentLink> segmentList = new List<SegmentLink>();
                for (int i = 0; i < pairList.Count; i++)
                {

                    if (pairList[i].IsSegmentReference)
                    {
                        segmentList.Add(pairList[i].SegmentReference);
                    }
                    else if (pairList[i].IsSegmentGroupReference)
                    {
                        if (pairList[i].SegmentGroupReference.Usage == UsageType.R || pairList[i].SegmentGroupReference.Usage == UsageType.RE)
                        {
                            List<List<SegmentLink>> segmentsFound = GetAllSegmentLinkFromOptinalSegmentGroupInSegmentGroupOrSegment(pairList[i].SegmentGroupReference);
                            if (segmentsFound != null && segmentsFound.Count > 0)
                            {
                                segmentList.AddRange(segmentsFound[segmentsFound.Count - 1]);
                                if (segmentsFound.Count > 1)
                                {
                                    segmentLinkList.AddRange(segmentsFound.GetRange(0, segmentsFound.Count - 1));
                                }
                            }
                        }
                        else
                        {
                            List<List<SegmentLink>> segmentsFound = GetAllSegmentLinkFromOptinalSegmentGroupInSegmentGroupOrSegment(pairList[i].SegmentGroupReference);
                            if (segmentsFound != null && segmentsFound.Count > 0)
                            {
                                segmentLinkList.AddRange(segmentsFound);
                            }
                        }
                    }
                }
                if (segmentList.Count > 0)
                {
                    segmentLinkList.Add(segmentList);
                }
            }
            return segmentLinkList;
        }

        /// <summary>
        /// Depth-first search that adds one to definitionPosition for each child after the first in
        /// a group. isOptional builds up the non-R usages along the path and is restored when a
        /// group is left without a match, so an optional sibling group does not mark a later match
        /// as optional.
        /// </summary>
        private static SegmentLink FindSegmentLinkInSegmentGroup(string segmentName, SegmentGroupOrSegmentLink pair, ref int definitionPosition, int startIndex, ref bool isOptional)
        {
            if (!string.IsNullOrEmpty(segmentName) && pair != null)
            {
                if (pair.IsSegmentReference && pair.SegmentReference.Name.Equals(segmentName) && definitionPosition >= startIndex)
                {
                    // Here RE counts as optional, unlike the top-level reference check in
                    // GetSegmentLink, which treats R and RE as required.
                    isOptional = (isOptional || pair.SegmentReference.Usage != UsageType.R);
                    return pair.SegmentReference;
                }
                else if (pair.IsSegmentGroupReference)
                {
                    bool parentIsOptional = isOptional;
                    isOptional = (isOptional || pair.SegmentGroupReference.Usage != UsageType.R);
                    for (int i = 0; i < pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count; i++)
                    {
                        // The first child shares the group's position, and each later child adds
                        // one.
                        definitionPosition = definitionPosition + ((i > 0) ? 1 : 0);
                        SegmentGroupOrSegmentLink segmentGroupOrSegmentLink = pair.SegmentGroupReference.SegmentGroupOrSegmentReferences[i];
                        SegmentLink segmentLinkFound = FindSegmentLinkInSegmentGroup(segmentName,
                            segmentGroupOrSegmentLink,
                            ref definitionPosition,
                            startIndex, ref isOptional);
                        if (segmentLinkFound != null && definitionPosition >= startIndex)
                        {
                            return segmentLinkFound;
                        }
                    }
                    isOptional = parentIsOptional;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches the segment names of one received message, in order, against the definition's
        /// flattened links and adjusts the definition to fit. A name repeated right after its match
        /// sets the previous link's Max to "*". Skipped or unreached links become O unless they are
        /// ignored or lie in an optional group not yet matched. The first unmatched name is
        /// inserted as a new O link. The same definition instance is returned.
        /// </summary>
        public static MessageDefinition ValidateSegment(MessageDefinition messageDefinition, SpecificationDefinition specificationDefinition, List<string> segmentNameList, out bool segmentAdded, List<SegmentLink> usedSegments)
        {
            MessageDefinition newMessageDefinition = messageDefinition;
            segmentAdded = false;
            if (newMessageDefinition != null && segmentNameList != null)
            {
                List<SegmentLink> segmentList = newMessageDefinition.GetAllSegmentLink();
                List<List<SegmentLink>> segmentGroupList = GetAllSegmentLinkFromRepeatingSegmentGroupInMessage(newMessageDefinition);
                List<List<SegmentLink>> optionalSegmentGroupList = GetAllSegmentLinkFromOptinalSegmentGroupInMessage(newMessageDefinition);

                int indexSegmentLink = 0;
                int indexSegmentName = 0;
                string lastSegmentName = String.Empty;
                SegmentLink lastRequiredSegmentLink = null;
                int lastSegmentRepeated = -1;
                SegmentLink lastSegmentRepeatedSegmentLink = null;

                while (indexSegmentName < segmentNameList.Count && indexSegmentLink < segmentList.Count)
                {
                    // Each received name is compared with the link's segment id, not with its
                    // name.
                    string segmentId = specificationDefinition.GetSegmentId(segmentList[indexSegmentLink]);

                    // Verify if the segmentId are matching or if name are equals (name && usefull in case of repetition)
                    if (segmentNameList.Count > indexSegmentName && segmentNameList[indexSegmentName].Equals(segmentId))
                    {
                        // For now do not allow segment to repeat.
                        if (!lastSegmentName.Equals(segmentNameList[indexSegmentName]))
                        {
                            #region Delete Optional SegmentGroup used.

                            // clean segmentgroup that containe the segment already exist but are not the same. (this case need to be corrected by reengeneering)
                            if (optionalSegmentGroupList != null && optionalSegmentGroupList.Count > 0)
                            {
                                // Remove all segmentgroup withthe current segment visited
                                var optionalSegmentGroupToRemove = optionalSegmentGroupList.Where(g => g.Contains(segmentList[indexSegmentLink])).ToList();
                                // Matching a segment settles every optional group that contains
                                // it, so those groups no longer keep their missing links from
                                // becoming optional.
                                if (optionalSegmentGroupToRemove.Count > 0)
                                {
                                    foreach (var group in optionalSegmentGroupToRemove)
                                    {
                                        optionalSegmentGroupList.Remove(group);
                                    }
                                }
                            }

                            #endregion Delete Optional SegmentGroup used.

                            // Remembered as the insertion point for a name that matches no link.
                            lastRequiredSegmentLink = segmentList[indexSegmentLink];

                            // Verify now get the index when there are any other segment not found after to the segmentHeader
                            List<string> lastSegmentList = GetSegmentAfterIndex(segmentNameList, indexSegmentName);
                            // When a later name belongs to a repeating group whose last link was
                            // just matched, matching restarts at that group's first link so
                            // another repetition can be read; if several groups qualify, the last
                            // one wins.
                            bool isIndexFound = false;
                            foreach (List<SegmentLink> group in segmentGroupList)
                            {
                                // Validate if there are another segment and if the segmentGroup is the last one of the group
                                // And ignore the if there is no segment in the group.
                                if (IsSegmentListContainsAnySegmentLink(lastSegmentList, group) && IsLastSegmentOfGroup(segmentList[indexSegmentLink], group))
                                {
                                    int groupIndex = GetFirstSegmentLinkOfGroupIndex(segmentList, group);
                                    if (groupIndex >= 0)
                                    {
                                        indexSegmentLink = groupIndex;
                                        isIndexFound = true;
                                    }
                                }
                            }
                            if (!isIndexFound)
                            {
                                indexSegmentLink++;
                            }
                        }
                        // Keeping the last name lets the next pass recognise a name repeated right
                        // after itself.
                        lastSegmentName = segmentNameList[indexSegmentName];
                        indexSegmentName++;
                    }
                    // The segment is not present but the segmentgroup is present in repeat, so the segmentlink is required.
                    else if (segmentNameList.Count > indexSegmentName && lastSegmentName.Equals(segmentNameList[indexSegmentName]))
                    {
                        // A repeat of the previous name marks the link just passed as repeating,
                        // unless it already is or is ignored; the link index does not move.
                        if (indexSegmentLink - 1 >= 0 && !segmentList[indexSegmentLink - 1].Max.Equals("*") && !segmentList[indexSegmentLink - 1].Ignored)
                        {
                            segmentList[indexSegmentLink - 1].Max = "*";
                        }
                        indexSegmentName++;
                    }
                    else // segmentName is not present, so the segmentLink usage is O.
                    {
                        // No match: the current link is treated as absent from this message.
                        bool keepRequired = false;
                        if (optionalSegmentGroupList != null && optionalSegmentGroupList.Count > 0)
                        {
                            // clean segmentgroup optional that containe the segment optional already exist but are not the same. (this case need to be corrected by reengeneering)
                            if (optionalSegmentGroupList.Where(g => g.Contains(segmentList[indexSegmentLink])).Count() > 0) //Bug 25867 - Removed the Count > 1 from this
                            {
                                // A link inside an optional group not yet matched keeps its usage,
                                // since the whole group may simply be absent from this message.
                                keepRequired = true;
                            }
                        }

                        // set the segmentLink as optional, if it is not optional and it is not ignored, this mean that the segment link is missing that is why it is set to optional.
                        if (!keepRequired && !segmentList[indexSegmentLink].Ignored)
                        {
                            if ((segmentList[indexSegmentLink].Usage == UsageType.R || segmentList[indexSegmentLink].Usage == UsageType.RE))
                            {
                                // A required or RE link that is absent becomes O and no longer
                                // counts as used.
                                segmentList[indexSegmentLink].Usage = UsageType.O;
                                usedSegments.Remove(segmentList[indexSegmentLink]);
                            }
                        }

                        // Validate if all segment in de current segmentGroupNested was optional
                        if (optionalSegmentGroupList != null && optionalSegmentGroupList.Count > 0)
                        {
                            // Remove all segmentgroup withthe current segment visited
                            var optionalSegmentGroupToRemove = optionalSegmentGroupList.Where(g => g.Contains(segmentList[indexSegmentLink])).ToList();
                            if (optionalSegmentGroupToRemove.Count > 0)
                            {
                                foreach (var group in optionalSegmentGroupToRemove)
                                {
                                    optionalSegmentGroupList.Remove(group);
                                }
                            }
                        }

                        // Verify now get the index when there are any other segment not found after to the segmentHeader
                        List<string> lastSegmentList = GetSegmentAfterIndex(segmentNameList, indexSegmentName);
                        bool isIndexFound = false;

                        foreach (List<SegmentLink> group in segmentGroupList)
                        {
                            // Validate if there are another segment and if the segmentGroup is the last one of the group
                            if (IsSegmentListContainsAnySegmentLink(lastSegmentList, group) && IsLastSegmentOfGroup(segmentList[indexSegmentLink], group))
                            {
                                // The jump back is refused when the same group start was already
                                // used for this same name index, which would revisit the same
                                // links without consuming a name.
                                if (lastSegmentRepeatedSegmentLink != null && lastSegmentRepeatedSegmentLink.Equals(group[0]) && lastSegmentRepeated == indexSegmentName)
                                {
                                    // do not used the same segment two time in a row (this cause a segment not found error)
                                }
                                else
                                {
                                    int groupIndex = GetFirstSegmentLinkOfGroupIndex(segmentList, group);
                                    if (groupIndex >= 0)
                                    {
                                        indexSegmentLink = groupIndex;
                                        isIndexFound = true;
                                        lastSegmentRepeated = indexSegmentName;
                                        lastSegmentRepeatedSegmentLink = group[0];
                                    }
                                }
                            }
                        }
                        if (!isIndexFound)
                        {
                            indexSegmentLink++;
                        }
                    }
                }

                // Set all rest of segmentlink in the segmentlist in O
                if (indexSegmentLink < segmentList.Count)
                {
                    // Links the walk never reached, if R, RE or still listed as used, are made O
                    // and removed from usedSegments, unless they are ignored or lie in an optional
                    // group that was not matched.
                    foreach (SegmentLink requiredSegment in segmentList.GetRange(indexSegmentLink, segmentList.Count - indexSegmentLink).Where(s => s.Usage == UsageType.R || s.Usage == UsageType.RE || usedSegments.Contains(s)).ToList())
                    {
                        bool keepRequired = false;
                        if (optionalSegmentGroupList != null && optionalSegmentGroupList.Count > 0)
                        {
                            // clean segmentgroup optional that containe the segment optional already exist but are not the same. (this case need to be corrected by reengeneering)
                            if (optionalSegmentGroupList.Where(g => g.Contains(requiredSegment)).Count() > 0) //Bug 25867 - Removed the Count > 1 from this
                            {
                                keepRequired = true;
                            }
                        }

                        // set the segmentLink as optional, if it is not optional, and it is not ignored, this mean that the segment link is missing that is why it is set to optional.
                        if (!keepRequired && !requiredSegment.Ignored)
                        {
                            requiredSegment.Usage = UsageType.O;
                            usedSegments.Remove(requiredSegment);
                        }
                    }
                }

                // Add missing segment links.
                if (indexSegmentName < segmentNameList.Count)
                {
                    // restore Segment Id in Name inside customSegmentDefinition
                    SegmentDefinition segmentDefinition = specificationDefinition.GetSegmentBySegmentId(segmentNameList[indexSegmentName]);

                    // Only the first unmatched name is added per call. The new link takes the
                    // definition's name for that segment id when one is known, otherwise the raw
                    // id, and goes after the last matched link, which is null when nothing
                    // matched.
                    SegmentLink newSegmentLink = new SegmentLink
                    {
                        Name = (segmentDefinition != null) ? segmentDefinition.Name : segmentNameList[indexSegmentName],
                        Min = "0",
                        Max = "*",
                        Usage = UsageType.O
                    };
                    newMessageDefinition.InsertSegmentAfterSegment(newSegmentLink, lastRequiredSegmentLink);
                    segmentAdded = true;
                }
            }
            return newMessageDefinition;
        }

        #endregion Message Template Generator

        #endregion Private/Internal Methods

        #endregion Static Methods

        #endregion Methods

        #region Properties

        /// <summary>
        /// Set once, when the class is first used, from resources; escaping and header values use
        /// these defaults, never the delimiters of a particular message.
        /// </summary>
        private static (string FieldDelimiter, string ComponentDelimiter, string RepeatDelimiter, string EscapeDelimiter, string SubComponentDelimiter) EncodingCharacters { get; } = InitializeDefaultEncodingCharacters();

        /// <summary>
        /// Gets all <see cref="BasicDataType"/>.
        /// </summary>
        private static IEnumerable<BasicDataType> BasicDataTypes
        {
            get
            {
                // Built on first use. The Select is deferred, so the enum values are cast again
                // each time the sequence is enumerated.
                if (_basicDataTypes == null)
                {
                    _basicDataTypes = CollectionUtil.GetListFromEnumerator<object>(Enum.GetValues(typeof(BasicDataType)).GetEnumerator()).Select(p => (BasicDataType) p);
                }
                return _basicDataTypes;
            }
        }

        #endregion Properties
    }
}
