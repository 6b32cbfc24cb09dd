/*
 * Converts an HL7 specification definition to and from a set of XML Schema files. Export writes
 * one file per selected message, plus shared segment, data type and table files named after the
 * HL7 version. ExportSpecificationDefinition writes messages, then segments, then data types, then
 * tables. The segment pass returns the table-bound data type names that the data type pass must
 * declare, so those two steps must keep that order. Import loads every schema in a chosen folder
 * and sorts each by its first top-level element. It then rebuilds tables, data types, segments and
 * messages in that order, because each stage looks up what earlier stages added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using Almevan.Connectors.BizTalk.Util;
using Almevan.Connectors.HL7;
using Almevan.Connectors.BizTalk.Resources;
using Almevan.Connectors.BizTalk.UI.Presentation;
using Almevan.Connectors.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using FileUtil = Almevan.Shared.Util.FileUtil;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Connectors.BizTalk
{
    /// <summary>
    /// Holds no instance state apart from the import event; every export and import works only from
    /// the definition, filter or paths passed in, plus the shared connector context set in the
    /// constructor.
    /// </summary>
    public class BizTalkProvider : Almevan.Connectors.HL7.BaseConnectorProvider, ISpecificationDefinitionExporterConnector, ISpecificationDefinitionImporterConnector
    {
        /// <summary>
        /// Root element name and file stem of a message schema: message key, then the HL7 version
        /// without dots. For example, key ADT_A01 with version 2.6 gives ADT_A01_26_GLO_DEF,
        /// provided sanitizing leaves the key unchanged.
        /// </summary>
        private const String TRIGGER_EVENT_ROOT_REFERENCE = "{0}_{1}_GLO_DEF";
        /// <summary>
        /// Root element names of the three shared files; import compares the first top-level
        /// element of each loaded schema against exactly these names, and anything else is treated
        /// as a message schema.
        /// </summary>
        private const String SEGMENT_ROOT_ELEMENT = "HL7DefinedSegments";
        private const String DATA_TYPE_ROOT_ELEMENT = "HL7DefinedDataTypes";
        private const String TABLE_ROOT_ELEMENT = "HL7DefinedTables";
        /// <summary>
        /// Message schemas go one folder down: {0} is the folder name FolderContainer gives for the
        /// version and event type, {1} the root reference. GenerateMessages creates that folder
        /// when it is missing.
        /// </summary>
        private const String RESULT_TRIGGER_EVENT_FILE_NAME = "{0}/{1}.xsd";
        /// <summary>
        /// Shared file names take the dotless version, e.g. segments_26.xsd for 2.6; message files
        /// reach this file through a parent-relative path because they sit one folder lower.
        /// </summary>
        private const String RESULT_SEGMENT_FILE_NAME = @"segments_{0}.xsd";
        private const String RESULT_DATA_TYPE_FILE_NAME = @"datatypes_{0}.xsd";
        private const String RESULT_TABLE_FILE_NAME = @"tablevalues_{0}.xsd";
        /// <summary>
        /// Base namespace for message schemas; the three formats below append the dotted version
        /// and a category, so version 2.6 gives the base followed by /2.6/Segments, /2.6/DataTypes
        /// or /2.6/Tables.
        /// </summary>
        private const String TARGET_NAMESPACE = "http://microsoft.com/HealthCare/HL7/2X";
        private const String SEGMENT_TARGET_NAMESPACE = "{0}/{1}/Segments";
        private const String DATA_TYPE_TARGET_NAMESPACE = "{0}/{1}/DataTypes";
        private const String TABLE_TARGET_NAMESPACE = "{0}/{1}/Tables";
        /// <summary>
        /// During import, a load failure is only a warning when the file path contains this text,
        /// which marks message schemas; a failure on any other file stops the whole import.
        /// </summary>
        private const String TRIGGER_EVENT_FILE_NAME_SUFFIX = "GLO_DEF";

        /// <summary>
        /// Publishes this instance through the shared context, so the most recently constructed
        /// provider is the one other code reaches through Context.Instance.
        /// </summary>
        public BizTalkProvider()
        {
            Context.Instance.Connector = this;
        }

        #region Properties.

        public override String Version
        {
            // The version is taken from the shared connector context rather than kept in this
            // class.
            get { return ConnectorContext.Instance.ConnectorVersion; }
        }

        public override String Name
        {
            // Name, display name and vendor are looked up from the connector's resource strings on
            // every access.
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorName"); }
        }

        public override String DisplayName
        {
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorDisplayName"); }
        }

        public override String Vendor
        {
            get { return ResourceUtil.GetResource(Resource.ResourceManager, "lblConnectorVendor"); }
        }

        #endregion

        #region Functions.

        public override List<Type> GetSupportedConnectors()
        {
            // Declares both roles this class implements, export and import of specification
            // definitions.
            return new List<Type> {typeof (ISpecificationDefinitionExporterConnector), typeof (ISpecificationDefinitionImporterConnector)};
        }

        public override List<BaseSpecificationFilterType> GetExportFilterTypes()
        {
            // One filter kind for each file category export writes: message structures, tables,
            // segments and data types.
            return new List<BaseSpecificationFilterType>
                       {
                           BaseSpecificationFilterType.MessageStructId,
                           BaseSpecificationFilterType.TableValue,
                           BaseSpecificationFilterType.Segment,
                           BaseSpecificationFilterType.DataType
                       };
        }

        /// <summary>
        /// With a null param nothing is written; a freshly constructed result is returned either
        /// way, carrying nothing from the export itself.
        /// </summary>
        public override SpecificationDefinitionExporterResult ExportSpecificationDefinition(SpecificationDefinitionExporterParam param)
        {
            if (param != null)
            {
                ExportSpecificationDefinition(param.FolderPathDestination, param.Name, param.SpecificationDefinition, param.SimpleSpecificationFilter);
            }
            return new SpecificationDefinitionExporterResult();
        }

        /// <summary>
        /// Does nothing when the folder path is empty, the folder does not exist or the definition
        /// is null. A null filter exports every category; with a filter, a category is written only
        /// when at least one of its items is selected.
        /// </summary>
        private void ExportSpecificationDefinition(String folderPathDestination, string name, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            if (!String.IsNullOrEmpty(folderPathDestination))
            {
                if (Directory.Exists(folderPathDestination))
                {
                    if (specificationDefinition != null)
                    {
                        // Stays empty unless the segment pass runs; then it maps each table-bound
                        // data type name, such as IS_0001, to its table so the data type pass can
                        // declare one simple type per entry.
                        var specialDataTypes = new Dictionary<string, string>();

                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.SelectedMessageCount > 0)
                        {
                            // Message files reference segment types by name only, so they are
                            // written without checking whether the segment file is also produced
                            // in this export.
                            GenerateMessages(folderPathDestination, specificationDefinition, simpleSpecificationFilter);
                        }
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.SelectedSegmentCount > 0)
                        {
                            // Segments must come before data types: GenerateDataTypes declares the
                            // table-specific types returned here, and without them segment
                            // elements would name types that no file declares.
                            specialDataTypes = GenerateSegments(folderPathDestination, specificationDefinition, simpleSpecificationFilter);
                        }
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.SelectedDataTypeCount > 0)
                        {
                            GenerateDataTypes(folderPathDestination, specificationDefinition, simpleSpecificationFilter, specialDataTypes);
                        }
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.SelectedTableCount > 0)
                        {
                            // Tables are written last and on their own; the data type and message
                            // files refer to them only by namespace and type name.
                            GenerateTables(folderPathDestination, specificationDefinition, simpleSpecificationFilter);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one schema per selected message, whose root sequence mirrors the message's
        /// segment and group tree. Standard segments are referenced by type from the segment
        /// namespace; Z segments are expanded inline because the segment file leaves them out.
        /// </summary>
        private void GenerateMessages(String folderPathDestination, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            if (specificationDefinition != null && specificationDefinition.Messages != null)
            {
                // An empty version falls back to 2.6; the dotted form builds namespaces and the
                // dotless form builds file and element names, e.g. 2.6 and 26. The other
                // generators apply the same fallback, so all files agree.
                String hl7Version = String.IsNullOrEmpty(specificationDefinition.HL7Version) ? "2.6" : specificationDefinition.HL7Version;
                String hl7VersionForFile = hl7Version.Replace(".", String.Empty);
                String namespaceTarget = TARGET_NAMESPACE;
                String importSegmentNamespace = String.Format(SEGMENT_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                String importDataTypeNamespace = String.Format(DATA_TYPE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                String importTableNamespace = String.Format(TABLE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                // Message files sit one folder below the shared files, hence the parent prefix,
                // e.g. ..\segments_26.xsd for version 2.6.
                var importSegmentSchemaLocation = @"..\" + String.Format(RESULT_SEGMENT_FILE_NAME, hl7VersionForFile);

                foreach (var messageDefinition in specificationDefinition.Messages)
                {
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedMessageFilter(messageDefinition.Key))
                    {
                        // The same reference serves as root element name and file stem, so import
                        // can read message type and event back out of the root element name.
                        var triggerEventRootReference = String.Format(TRIGGER_EVENT_ROOT_REFERENCE, XmlSchemaUtil.GetSanitizedName(messageDefinition.Key), hl7VersionForFile);
                        String resultTriggerEventFileName = String.Format(RESULT_TRIGGER_EVENT_FILE_NAME, FolderContainer.GetFolderName(hl7Version, messageDefinition.Value.EventType), triggerEventRootReference);

                        // Imports the segment namespace with its file location and hands the
                        // helper all three shared namespaces, so the schema can name segment, data
                        // type and table types.
                        XmlSchema schema = XmlSchemaUtil.CreateSchema(namespaceTarget, triggerEventRootReference, importSegmentNamespace, importSegmentSchemaLocation, new List<string> { importSegmentNamespace, importDataTypeNamespace, importTableNamespace });
                        XmlSchemaSequence rootSequence = XmlSchemaUtil.CreateRootElement(schema, triggerEventRootReference);

                        var segmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();

                        // A head segment other than MSH becomes the first item of the sequence;
                        // MSH itself is never written, because import adds a required MSH to every
                        // message.
                        if (messageDefinition.Value.SegmentReference != null && messageDefinition.Value.SegmentReference.Name != "MSH")
                        {
                            segmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink {SegmentReference = messageDefinition.Value.SegmentReference});
                        }
                        if (messageDefinition.Value.SegmentGroupOrSegmentReferences != null)
                        {
                            segmentGroupOrSegmentReferences.AddRange(messageDefinition.Value.SegmentGroupOrSegmentReferences);
                        }
                        // A fresh occurrence counter per message keeps name suffixes local to one
                        // file, e.g. a second PID in this message gets suffix 2 no matter what
                        // other messages contain.
                        GenerateSegmentGroupOrSegments(rootSequence, segmentGroupOrSegmentReferences, specificationDefinition, simpleSpecificationFilter, importSegmentNamespace, new Dictionary<String, int>());

                        // The event subfolder may not exist yet; it is created before the writer
                        // opens the file, which would otherwise fail with a missing directory.
                        FileInfo fileInfo = new FileInfo(Path.Combine(folderPathDestination, resultTriggerEventFileName));
                        if (fileInfo.Directory != null && !fileInfo.Directory.Exists)
                        {
                            fileInfo.Directory.Create();
                        }
                        // An existing file of the same name is replaced; the using block closes
                        // the writer even if writing throws.
                        using (XmlTextWriter writer = new XmlTextWriter(fileInfo.FullName, Encoding.UTF8))
                        {
                            writer.Formatting = Formatting.Indented;
                            schema.Write(writer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends one element per segment reference and one nested sequence per non-empty group to
        /// the given sequence, recursing into groups. The same occurrence counter is passed down,
        /// so repeated segments stay uniquely named across the whole message; references to
        /// segments with no definition are skipped.
        /// </summary>
        private void GenerateSegmentGroupOrSegments(XmlSchemaSequence sequence, List<BaseSegmentGroupOrSegmentLink> pairList, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, String importSegmentNamespace, Dictionary<String, int> processedSegments)
        {
            for (int i = 0; i < pairList.Count; i++)
            {
                BaseSegmentGroupOrSegmentLink pair = pairList[i];

                if (pair.SegmentReference != null)
                {
                    BaseSegmentDefinition segment = specificationDefinition.GetSegment(pair.SegmentReference.Name);
                    if (segment != null)
                    {
                        // Names starting with Z are custom segments: the element is named by
                        // SegmentId and its fields are written inline, since the shared segment
                        // file does not contain them.
                        bool generateCustomSegment = pair.SegmentReference.Name.StartsWith("Z");

                        XmlSchemaElement element = new XmlSchemaElement();
                        element.MinOccursString = pair.SegmentReference.Min;
                        // A max of * becomes unbounded; any other max and the min are copied as
                        // text unchanged.
                        element.MaxOccursString = pair.SegmentReference.Max == "*" ? "unbounded" : pair.SegmentReference.Max;

                        if (!processedSegments.ContainsKey(pair.SegmentReference.Name))
                        {
                            processedSegments[pair.SegmentReference.Name] = 0;
                        }
                        // Empty for the first occurrence and the running count after that: with a
                        // long name sanitizing to PatientIdentification, the first PID is
                        // PID_PatientIdentification and the second PID_PatientIdentification2.
                        var elementOccurenceNumber = ++processedSegments[pair.SegmentReference.Name] > 1 ? processedSegments[pair.SegmentReference.Name].ToString() : String.Empty;
                        element.Name = String.Format("{0}_{1}{2}", generateCustomSegment ? segment.SegmentId : pair.SegmentReference.Name, XmlSchemaUtil.GetSanitizedName(segment.LongName), elementOccurenceNumber);

                        if (!generateCustomSegment)
                        {
                            // Standard segments point at the complex type of the same name in the
                            // segment file.
                            element.SchemaTypeName = new XmlQualifiedName(pair.SegmentReference.Name, importSegmentNamespace);
                        }
                        else
                        {
                            // Expansion starts at level 1, which allows up to three further levels
                            // of nested component types before fields fall back to string or table
                            // values.
                            element.SchemaType = GenerateFieldLinks(segment.FieldReferences, specificationDefinition, simpleSpecificationFilter, 1);
                        }
                        sequence.Items.Add(element);
                    }
                }
                else if (pair.SegmentGroupReference != null && pair.SegmentGroupReference.SegmentGroupOrSegmentReferences != null && pair.SegmentGroupReference.SegmentGroupOrSegmentReferences.Count > 0)
                {
                    // Groups become anonymous nested sequences carrying the group's bounds; import
                    // turns any nested sequence back into a group named GROUP.
                    XmlSchemaSequence subSequence = new XmlSchemaSequence();
                    subSequence.MinOccursString = pair.SegmentGroupReference.Min;
                    subSequence.MaxOccursString = pair.SegmentGroupReference.Max == "*" ? "unbounded" : pair.SegmentGroupReference.Max;

                    // Added before the recursive call fills it, so the group keeps its position
                    // among its siblings.
                    sequence.Items.Add(subSequence);

                    GenerateSegmentGroupOrSegments(subSequence, pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, specificationDefinition, simpleSpecificationFilter, importSegmentNamespace, processedSegments);
                }
            }
        }

        /// <summary>
        /// Builds an anonymous complex type with one element per field link, used for inline Z
        /// segment fields. Composite fields recurse while level is 3 or less. Deeper or primitive
        /// fields get an inline enumeration of their table's values when that table exists and
        /// passes the filter, and the string type otherwise.
        /// </summary>
        private XmlSchemaComplexType GenerateFieldLinks(List<BaseFieldLink> fieldLinks, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, int level)
        {
            XmlSchemaComplexType complexType = XmlSchemaUtil.CreateComplexType(null);
            XmlSchemaSequence sequence = XmlSchemaUtil.AddComplexTypeSequence(complexType);
            if (fieldLinks != null)
            {
                foreach (BaseFieldLink fieldLink in fieldLinks)
                {
                    var fieldDataType = fieldLink.DataType;
                    // Definitions are looked up by the link's DataType; a link whose data type has
                    // no definition is handled like a primitive field.
                    BaseFieldDefinition fieldDefinition = specificationDefinition.GetField(fieldDataType);
                    XmlSchemaElement element = new XmlSchemaElement();
                    element.Name = XmlSchemaUtil.GetSanitizedName(fieldLink.Name);
                    element.MinOccursString = fieldLink.Min;
                    element.MaxOccursString = fieldLink.Max == "*" ? "unbounded" : fieldLink.Max;

                    // At level 4 even a composite field takes the else branch, so its content
                    // collapses to a string or table enumeration.
                    if (level <= 3 && fieldDefinition != null && fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                    {
                        element.SchemaType = GenerateFieldLinks(fieldDefinition.FieldReferences, specificationDefinition, simpleSpecificationFilter, level + 1);
                    }
                    else
                    {
                        var fieldTable = fieldLink.Table;
                        // The table must be named, known to the definition and, with a filter,
                        // selected; otherwise the field is plain string.
                        if (!String.IsNullOrEmpty(fieldTable) && specificationDefinition.ContainsTable(fieldTable) && (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldTable)))
                        {
                            XmlSchemaSimpleType simpleType = XmlSchemaUtil.CreateSimpleType(null);
                            XmlSchemaSimpleTypeRestriction restriction = XmlSchemaUtil.AddSimpleTypeRestriction(simpleType, "string");
                            var fieldTableMetadata = specificationDefinition.GetTable(fieldTable);
                            var table = fieldTableMetadata != null ? fieldTableMetadata.Table : null;
                            // A table with no metadata or no entries still yields a string
                            // restriction, just without enumeration values.
                            if (table != null && table.Entries != null)
                            {
                                foreach (var entry in table.Entries)
                                {
                                    XmlSchemaUtil.AddSimpleTypeRestrictionEnumerationValue(restriction, entry.Value);
                                }
                            }
                            element.SchemaType = simpleType;
                        }
                        else
                        {
                            // Fallback for fields with no usable table.
                            element.SchemaTypeName = XmlSchemaUtil.GetQualifiedName("string");
                        }
                    }
                    sequence.Items.Add(element);
                }
            }
            return complexType;
        }

        /// <summary>
        /// Writes the shared segment file: one named complex type per selected segment except MSH
        /// and Z segments, plus a root element listing them in sorted order. Returns the
        /// table-bound data type names used, so GenerateDataTypes can declare them.
        /// </summary>
        private Dictionary<String, String> GenerateSegments(String folderPathDestination, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            var specialDataTypes = new Dictionary<String, String>();
            if (specificationDefinition != null && specificationDefinition.Segments != null)
            {
                String hl7Version = String.IsNullOrEmpty(specificationDefinition.HL7Version) ? "2.6" : specificationDefinition.HL7Version;
                String hl7VersionForFile = hl7Version.Replace(".", String.Empty);
                // E.g. version 2.6 gives the base namespace followed by /2.6/Segments.
                String namespaceTarget = String.Format(SEGMENT_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                String resultSegmentFileName = String.Format(RESULT_SEGMENT_FILE_NAME, hl7VersionForFile);
                String importDataTypeNamespace = String.Format(DATA_TYPE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                String importTableNamespace = String.Format(TABLE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                // The data type file sits beside the segment file, so its location has no folder
                // part.
                String importDataTypeSchemaLocation = String.Format(RESULT_DATA_TYPE_FILE_NAME, hl7VersionForFile);

                // Imports the data type namespace with its file and lists the table namespace too,
                // since field types come from the data type file.
                var schema = XmlSchemaUtil.CreateSchema(namespaceTarget, SEGMENT_ROOT_ELEMENT, importDataTypeNamespace, importDataTypeSchemaLocation, new List<string> { importDataTypeNamespace, importTableNamespace });
                var rootSequence = XmlSchemaUtil.CreateRootElement(schema, SEGMENT_ROOT_ELEMENT);

                List<String> segments = new List<String>();

                foreach (KeyValuePair<String, BaseSegmentDefinition> segmentKeyValuePair in specificationDefinition.Segments)
                {
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedSegmentFilter(segmentKeyValuePair.Key))
                    {
                        var segment = segmentKeyValuePair.Value;
                        // MSH is rebuilt by import from a generated definition, and Z segments are
                        // written inline in message files, so neither belongs here.
                        if (segmentKeyValuePair.Key != "MSH" && !segmentKeyValuePair.Key.StartsWith("Z") && segment != null)
                        {
                            segments.Add(segmentKeyValuePair.Key);
                            // The complex type name equals the segment key, which is the name
                            // message files and the root element refer to.
                            XmlSchemaComplexType complexType = XmlSchemaUtil.CreateComplexType(segmentKeyValuePair.Key);
                            schema.Items.Add(complexType);
                            XmlSchemaSequence sequence = XmlSchemaUtil.AddComplexTypeSequence(complexType);

                            if (segment.FieldReferences != null)
                            {
                                for (int i = 0; i < segment.FieldReferences.Count; i++)
                                {
                                    var fieldLink = segment.FieldReferences[i];
                                    String fieldDataType = fieldLink.DataType;
                                    var fieldDefinition = specificationDefinition.GetField(fieldDataType);
                                    // Fields whose data type has no definition produce no element,
                                    // but the index i still advances, so each element keeps its
                                    // field's position.
                                    if (fieldDefinition != null)
                                    {
                                        XmlSchemaElement simpleElement = new XmlSchemaElement();
                                        simpleElement.MinOccursString = fieldLink.Min;
                                        simpleElement.MaxOccursString = fieldLink.Max == "*" ? "unbounded" : fieldLink.Max;
                                        // Element names are segment, zero-based position and field
                                        // name, e.g. PID_2_PatientIdentifierList for the third
                                        // field; import strips the first two parts to recover the
                                        // field name.
                                        simpleElement.Name = String.Format("{0}_{1}_{2}", segmentKeyValuePair.Key, i, XmlSchemaUtil.GetSanitizedName(fieldLink.Name));

                                        // Only primitive data types bound to a selected table are
                                        // replaced by a table-specific type; composite fields keep
                                        // their data type name.
                                        if (fieldDefinition.FieldReferences == null || fieldDefinition.FieldReferences.Count == 0)
                                        {
                                            if (!String.IsNullOrEmpty(fieldLink.Table))
                                            {
                                                if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table))
                                                {
                                                    // E.g. data type IS with table 0001 becomes IS_0001,
                                                    // provided sanitizing leaves 0001 unchanged; the
                                                    // first occurrence records the table for the data
                                                    // type pass, later ones reuse the entry.
                                                    fieldDataType = String.Format("{0}_{1}", fieldLink.DataType, XmlSchemaUtil.GetSanitizedName(fieldLink.Table));
                                                    if (!specialDataTypes.ContainsKey(fieldDataType))
                                                    {
                                                        specialDataTypes.Add(fieldDataType, fieldLink.Table);
                                                    }
                                                }
                                            }
                                        }
                                        // The type is resolved in the data type namespace, where
                                        // GenerateDataTypes declares both plain and table-specific
                                        // types.
                                        simpleElement.SchemaTypeName = new XmlQualifiedName(fieldDataType, importDataTypeNamespace);
                                        sequence.Items.Add(simpleElement);
                                    }
                                }
                            }
                        }
                    }
                }

                // Sorting makes the root element order independent of the order in which segments
                // were visited; the complex types keep visiting order.
                segments.Sort();

                foreach (string s in segments)
                {
                    XmlSchemaElement element = new XmlSchemaElement();
                    element.Name = s;
                    element.SchemaTypeName = new XmlQualifiedName(s, schema.TargetNamespace);
                    rootSequence.Items.Add(element);
                }

                // Written straight into the destination folder, replacing any existing file of
                // that name.
                using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(folderPathDestination, resultSegmentFileName), Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    schema.Write(writer);
                }
            }
            return specialDataTypes;
        }

        /// <summary>
        /// Writes the shared data type file: simple types for primitives and table-bound variants,
        /// complex types for composites, and a sorted root element listing every declared name.
        /// Names from neededSpecialDataTypes are declared first and tracked in dataTypes, so later
        /// components do not declare them twice.
        /// </summary>
        private void GenerateDataTypes(String folderPathDestination, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter, Dictionary<String, String> neededSpecialDataTypes)
        {
            if (specificationDefinition != null && specificationDefinition.Fields != null)
            {
                String hl7Version = String.IsNullOrEmpty(specificationDefinition.HL7Version) ? "2.6" : specificationDefinition.HL7Version;
                String hl7VersionForFile = hl7Version.Replace(".", String.Empty);
                String namespaceTarget = String.Format(DATA_TYPE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                String resultDataTypeFileName = String.Format(RESULT_DATA_TYPE_FILE_NAME, hl7VersionForFile);
                // With a filter that selects no tables, no table file is written, so the table
                // namespace stays null and is not added to the imports.
                String importTableNamespace = simpleSpecificationFilter == null || simpleSpecificationFilter.SelectedTableCount > 0 ? String.Format(TABLE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version) : null;
                String importTableSchemaLocation = String.Format(RESULT_TABLE_FILE_NAME, hl7VersionForFile);

                List<string> importNamespaceList = new List<String>();
                if (simpleSpecificationFilter == null || simpleSpecificationFilter.SelectedTableCount > 0)
                {
                    importNamespaceList.Add(importTableNamespace);
                }

                // When tables are exported, the schema imports the table namespace from the table
                // file beside it.
                var schema = XmlSchemaUtil.CreateSchema(namespaceTarget, DATA_TYPE_ROOT_ELEMENT, importTableNamespace, importTableSchemaLocation, importNamespaceList);
                XmlSchemaSequence rootSequence = XmlSchemaUtil.CreateRootElement(schema, DATA_TYPE_ROOT_ELEMENT);

                List<string> dataTypes = new List<string>();

                // Each entry maps a name such as IS_0001 to table 0001; its simple type restricts
                // Table_0001 from the table namespace, matching the names GenerateTables gives.
                foreach (var special in neededSpecialDataTypes)
                {
                    var simpleType = XmlSchemaUtil.CreateSimpleType(special.Key);
                    // Inserting at index 1 keeps the first schema item in place and puts each new
                    // simple type ahead of those inserted earlier, while complex types are
                    // appended at the end.
                    schema.Items.Insert(1, simpleType);
                    var tableName = String.Format("Table_{0}", XmlSchemaUtil.GetSanitizedName(special.Value));
                    XmlSchemaUtil.AddSimpleTypeRestriction(simpleType, tableName, importTableNamespace);
                    dataTypes.Add(special.Key);
                }

                foreach (KeyValuePair<String, BaseFieldDefinition> dataTypeKeyValuePair in specificationDefinition.Fields)
                {
                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedDataTypeFilter(dataTypeKeyValuePair.Key))
                    {
                        if (dataTypeKeyValuePair.Value != null)
                        {
                            // Listed before its shape is known, so both primitive and composite
                            // data types get a root element.
                            dataTypes.Add(dataTypeKeyValuePair.Key);

                            if (dataTypeKeyValuePair.Value.FieldReferences == null || dataTypeKeyValuePair.Value.FieldReferences.Count == 0)
                            {
                                XmlSchemaSimpleType simpleType = XmlSchemaUtil.CreateSimpleType(dataTypeKeyValuePair.Key);
                                schema.Items.Insert(1, simpleType);

                                // Every primitive is a string restriction; only the facets added
                                // below differ.
                                XmlSchemaSimpleTypeRestriction restriction = XmlSchemaUtil.AddSimpleTypeRestriction(simpleType, "string");

                                // NM and SI get pattern facets. The import of inline custom
                                // segment fields recognises these exact pattern strings, so both
                                // sides must change together.
                                switch (dataTypeKeyValuePair.Key)
                                {
                                    case "NM":
                                        XmlSchemaUtil.AddSimpleTypeRestrictionPatternFacet(restriction, @"[-+]?[\d]*|[-+]?[\d]+.[\d]*|[-+]?[\d]*.[\d]+", true);
                                        break;
                                    case "SI":
                                        XmlSchemaUtil.AddSimpleTypeRestrictionPatternFacet(restriction, @"[+]?[\d]+", true);
                                        break;
                                    default:
                                        // Every other primitive, e.g. ST or DTM, gets the helper's
                                        // preserve-whitespace restriction and no pattern.
                                        XmlSchemaUtil.AddSimpleTypeRestrictionPreserveWhiteSpace(restriction);
                                        break;
                                }
                            }
                            else
                            {
                                // Composite types get one element per component named type,
                                // position and name, e.g. CX_0_IDNumber; components without a
                                // definition are skipped but still advance i.
                                XmlSchemaComplexType complexType = XmlSchemaUtil.CreateComplexType(dataTypeKeyValuePair.Key);
                                schema.Items.Add(complexType);
                                var sequence = XmlSchemaUtil.AddComplexTypeSequence(complexType);

                                for (int i = 0; i < dataTypeKeyValuePair.Value.FieldReferences.Count; i++)
                                {
                                    var fieldLink = dataTypeKeyValuePair.Value.FieldReferences[i];
                                    String fieldDataType = fieldLink.DataType;
                                    var fieldDefinition = specificationDefinition.GetField(fieldDataType);
                                    if (fieldDefinition != null)
                                    {
                                        var simpleElement = new XmlSchemaElement();
                                        simpleElement.MinOccursString = fieldLink.Min;
                                        simpleElement.Name = String.Format("{0}_{1}_{2}", dataTypeKeyValuePair.Key, i, XmlSchemaUtil.GetSanitizedName(fieldLink.Name));

                                        // A primitive component is typed by its data type, or by a
                                        // table-specific variant when it has a selected table.
                                        if (fieldDefinition.FieldReferences == null || fieldDefinition.FieldReferences.Count == 0)
                                        {
                                            var fieldTable = fieldLink.Table;
                                            if (!String.IsNullOrEmpty(fieldTable))
                                            {
                                                if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table))
                                                {
                                                    fieldDataType = String.Format("{0}_{1}", fieldLink.DataType, XmlSchemaUtil.GetSanitizedName(fieldLink.Table));
                                                    // dataTypes doubles as the set of names already
                                                    // declared, so a variant shared by several
                                                    // components is declared only once.
                                                    if (!dataTypes.Contains(fieldDataType))
                                                    {
                                                        XmlSchemaSimpleType simpleType = XmlSchemaUtil.CreateSimpleType(fieldDataType);
                                                        schema.Items.Insert(1, simpleType);
                                                        var tableName = String.Format("Table_{0}", XmlSchemaUtil.GetSanitizedName(fieldLink.Table));
                                                        XmlSchemaUtil.AddSimpleTypeRestriction(simpleType, tableName, importTableNamespace);
                                                        dataTypes.Add(fieldDataType);
                                                    }
                                                }
                                            }

                                            // Resolved in this schema's own namespace, since both
                                            // plain and table-specific types are declared here.
                                            simpleElement.SchemaTypeName = new XmlQualifiedName(fieldDataType, schema.TargetNamespace);
                                        }
                                        else
                                        {
                                            // A composite component is expanded inline one level
                                            // deep, with subcomponents named type, component
                                            // position, subcomponent position and name;
                                            // subcomponents always reference a named type, so
                                            // nesting stops there.
                                            var restrictionComplexType = XmlSchemaUtil.CreateComplexType(null);
                                            simpleElement.SchemaType = restrictionComplexType;
                                            var restrictionSequence = XmlSchemaUtil.AddComplexTypeSequence(restrictionComplexType);

                                            for (var j = 0; j < fieldDefinition.FieldReferences.Count; j++)
                                            {
                                                var restrictionFieldLink = fieldDefinition.FieldReferences[j];
                                                String restrictionFieldDataType = restrictionFieldLink.DataType;
                                                var restrictionSimpleElement = new XmlSchemaElement();
                                                restrictionSimpleElement.MinOccursString = restrictionFieldLink.Min;
                                                restrictionSimpleElement.Name = String.Format("{0}_{1}_{2}_{3}", dataTypeKeyValuePair.Key, i, j, XmlSchemaUtil.GetSanitizedName(restrictionFieldLink.Name));
                                                if (!String.IsNullOrEmpty(restrictionFieldLink.Table))
                                                {
                                                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(restrictionFieldLink.Table))
                                                    {
                                                        // The same table-specific naming as for components,
                                                        // declared at most once through dataTypes.
                                                        restrictionFieldDataType = String.Format("{0}_{1}", restrictionFieldLink.DataType, XmlSchemaUtil.GetSanitizedName(restrictionFieldLink.Table));
                                                        if (!dataTypes.Contains(restrictionFieldDataType))
                                                        {
                                                            XmlSchemaSimpleType simpleType = XmlSchemaUtil.CreateSimpleType(restrictionFieldDataType);
                                                            schema.Items.Insert(1, simpleType);
                                                            var tableName = String.Format("Table_{0}", XmlSchemaUtil.GetSanitizedName(restrictionFieldLink.Table));
                                                            XmlSchemaUtil.AddSimpleTypeRestriction(simpleType, tableName, importTableNamespace);
                                                            dataTypes.Add(restrictionFieldDataType);
                                                        }
                                                    }
                                                }
                                                restrictionSimpleElement.SchemaTypeName = new XmlQualifiedName(restrictionFieldDataType, schema.TargetNamespace);
                                                restrictionSequence.Items.Add(restrictionSimpleElement);
                                            }
                                        }
                                        sequence.Items.Add(simpleElement);
                                    }
                                }
                            }
                        }
                    }
                }

                // Sorting orders the root elements by name, independent of declaration order.
                dataTypes.Sort();

                foreach (string datatype in dataTypes)
                {
                    var element = new XmlSchemaElement();
                    element.Name = datatype;
                    element.SchemaTypeName = new XmlQualifiedName(datatype, schema.TargetNamespace);
                    rootSequence.Items.Add(element);
                }

                // Written beside the segment file, replacing any existing file of that name.
                using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(folderPathDestination, resultDataTypeFileName), Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    schema.Write(writer);
                }
            }
        }

        /// <summary>
        /// Writes the shared table file: one simple type named Table_ plus the sanitized table name
        /// for each selected table, with entries as enumeration values, and a sorted root element.
        /// It imports nothing, since tables depend on no other file.
        /// </summary>
        private void GenerateTables(String folderPathDestination, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            if (specificationDefinition != null && specificationDefinition.TableLibrary != null)
            {
                BaseTableLibrary tableLibrary = specificationDefinition.TableLibrary;
                String hl7Version = String.IsNullOrEmpty(specificationDefinition.HL7Version) ? "2.6" : specificationDefinition.HL7Version;
                String hl7VersionForFile = hl7Version.Replace(".", String.Empty);
                String namespaceTarget = String.Format(TABLE_TARGET_NAMESPACE, TARGET_NAMESPACE, hl7Version);
                String resultTableFileName = String.Format(RESULT_TABLE_FILE_NAME, hl7VersionForFile);


                var schema = XmlSchemaUtil.CreateSchema(namespaceTarget, TABLE_ROOT_ELEMENT);
                XmlSchemaSequence rootSequence = XmlSchemaUtil.CreateRootElement(schema, TABLE_ROOT_ELEMENT);
                List<String> tables = new List<String>();

                foreach (KeyValuePair<String, BaseTableMetadata> tableKeyValuePair in tableLibrary.TableEntries)
                {
                    String tableName = tableKeyValuePair.Key;
                    // Entries with an empty key or a null table are skipped and get no type.
                    if (!String.IsNullOrEmpty(tableName))
                    {
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(tableName))
                        {
                            BaseTableMetadata tableEntry = tableKeyValuePair.Value;
                            if (tableEntry.Table != null)
                            {
                                // E.g. table 0001 becomes Table_0001, the name that table-bound
                                // data types restrict.
                                String tableId = String.Format("Table_{0}", XmlSchemaUtil.GetSanitizedName(tableName));
                                tables.Add(tableId);
                                XmlSchemaSimpleType simpleType = XmlSchemaUtil.CreateSimpleType(tableId);
                                schema.Items.Add(simpleType);

                                XmlSchemaSimpleTypeRestriction restriction = XmlSchemaUtil.AddSimpleTypeRestriction(simpleType, "string");
                                // A table with no entry list still gets a string type, only
                                // without enumeration values.
                                if (tableEntry.Table.Entries != null)
                                {
                                    foreach (BaseTableEntry entry in tableEntry.Table.Entries)
                                    {
                                        XmlSchemaUtil.AddSimpleTypeRestrictionEnumerationValue(restriction, entry.Value);
                                    }
                                }
                            }
                        }
                    }
                }

                tables.Sort();

                foreach (string tableReference in tables)
                {
                    XmlSchemaElement element = new XmlSchemaElement();
                    element.Name = tableReference;
                    element.SchemaTypeName = new XmlQualifiedName(tableReference, schema.TargetNamespace);
                    rootSequence.Items.Add(element);
                }

                using (XmlTextWriter writer = new XmlTextWriter(Path.Combine(folderPathDestination, resultTableFileName), Encoding.UTF8))
                {
                    writer.Formatting = Formatting.Indented;
                    schema.Write(writer);
                }
            }
        }

        /// <summary>
        /// Raised once per completed import with the rebuilt definition wrapped in the result.
        /// </summary>
        public override event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        /// <summary>
        /// Asks for a folder, imports every file found there and reports the result through
        /// Import_Finished. Nothing happens and no event is raised when param or its CallerForm is
        /// null, or when the folder dialog returns null. The import runs inside this call, and a
        /// ConnectorException from a failed shared file propagates to the caller.
        /// </summary>
        public override void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            if (param != null && param.CallerForm != null)
            {
                String title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlImportSpecification");
                OpenDialogResult dialogResult = FormUtil.ShowLocalSelectFolderDialog(param.CallerForm, title);
                if (dialogResult != null)
                {
                    // Each listed file is wrapped as an OpenSaveEntry, and its LocalFullName is
                    // then used as the path to load.
                    var openSaveEntries = FileUtil.ListFileInDirectory(dialogResult.LocalFullName, true).Select(m => new OpenSaveEntry(m)).ToList();
                    FormUtil.ShowLoadingIcon(param.CallerForm);
                    // The loading icon is shown only around the import itself, not while files are
                    // listed.
                    SpecificationDefinitionImporterResult result = new SpecificationDefinitionImporterResult(ImportSpecificationDefinition(openSaveEntries.Select(entry => entry.LocalFullName).ToList()));
                    FormUtil.HideLoadingIcon(param.CallerForm);
                    OnImport_Finished(this, new SpecificationDefinitionImporterEventArgs(result));
                }
            }
        }

        /// <summary>
        /// With no subscribers the result is dropped silently.
        /// </summary>
        protected void OnImport_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            if (Import_Finished != null)
                Import_Finished(sender, e);
        }

        /// <summary>
        /// Builds a new definition from schema paths in two passes. First every file is loaded and
        /// sorted into table, data type, segment or message schemas by its first top-level element;
        /// then the groups are processed in dependency order. A null list returns a definition with
        /// empty field, segment and message dictionaries.
        /// </summary>
        private BaseSpecificationDefinition ImportSpecificationDefinition(List<String> pathSources)
        {
            var specificationDefinition = new BaseSpecificationDefinition
                       {
                           Fields = new Dictionary<String, BaseFieldDefinition>(),
                           Segments = new Dictionary<String, BaseSegmentDefinition>(),
                           Messages = new Dictionary<String, BaseMessageDefinition>()
                       };

            if (pathSources != null)
            {
                var tableSchemas = new List<XmlSchema>();
                var dataTypeSchemas = new List<XmlSchema>();
                var segmentSchemas = new List<XmlSchema>();
                var messageSchemas = new List<XmlSchema>();
                foreach (String pathSource in pathSources)
                {
                    XmlSchema schema = null;
                    // Separates a failed load from a successful one that returned no schema, such
                    // as for a missing file.
                    bool loaded = false;
                    try
                    {
                        schema = LoadXmlSchema(pathSource);
                        loaded = true;
                    }
                    catch (Exception ex)
                    {
                        String message = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblImportSpecificationDefinition_ErrorImportTriggerEvent"), pathSource, ex.Message);
                        // Message schemas are recognised by GLO_DEF in the path, so one bad
                        // message file is reported as a warning and skipped, while a bad shared
                        // file stops the import with a ConnectorException.
                        if (!pathSource.Contains(TRIGGER_EVENT_FILE_NAME_SUFFIX))
                        {
                            throw new ConnectorException(message, ex);
                        }
                        ConnectorUtil.ReportConnectorError(ConnectorErrorType.Warning, message, ex);
                    }
                    if (loaded && schema != null)
                    {
                        // Only the first top-level element decides the category; a schema without
                        // any top-level element is ignored.
                        var rootElement = schema.Items.OfType<XmlSchemaElement>().FirstOrDefault();
                        if (rootElement != null)
                        {
                            switch (rootElement.Name)
                            {
                                case SEGMENT_ROOT_ELEMENT:
                                    {
                                        segmentSchemas.Add(schema);
                                        break;
                                    }
                                case DATA_TYPE_ROOT_ELEMENT:
                                    {
                                        dataTypeSchemas.Add(schema);
                                        break;
                                    }
                                case TABLE_ROOT_ELEMENT:
                                    {
                                        tableSchemas.Add(schema);
                                        break;
                                    }
                                default:
                                    {
                                        messageSchemas.Add(schema);
                                        break;
                                    }
                            }
                        }
                    }
                }

                // Collects simple types from every data type file, keyed by name; when two files
                // declare the same name, the first one seen is kept.
                var dataTypeSimpleTypes = new Dictionary<string, DataTypeSimpleType>();

                // Tables come first, because data types and segments attach a table only when
                // ContainsTable already finds it.
                foreach (var tableSchema in tableSchemas)
                {
                    ProcessTable(tableSchema, specificationDefinition);
                }

                foreach (var dataTypeSchema in dataTypeSchemas)
                {
                    var dataTypeSimpleTypesFromSchema = ProcessFieldDefinitions(dataTypeSchema, specificationDefinition);
                    foreach (var pair in dataTypeSimpleTypesFromSchema)
                    {
                        if (!dataTypeSimpleTypes.ContainsKey(pair.Key))
                        {
                            dataTypeSimpleTypes.Add(pair.Key, pair.Value);
                        }
                    }
                }

                // Segments need the fields and the simple type map from the data type pass;
                // messages come last because they look segments up by name.
                foreach (var segmentSchema in segmentSchemas)
                {
                    ProcessSegmentDefinitions(segmentSchema, dataTypeSimpleTypes, specificationDefinition);
                }

                foreach (var messageSchema in messageSchemas)
                {
                    ProcessMessageDefinitions(messageSchema, specificationDefinition);
                }
            }
            return specificationDefinition;
        }

        /// <summary>
        /// Returns null for an empty path or a file that does not exist; read errors other than
        /// schema validation events propagate to the caller.
        /// </summary>
        private XmlSchema LoadXmlSchema(String file)
        {
            if (!String.IsNullOrEmpty(file) && File.Exists(file))
            {
                XmlSchema schema = null;
                using (XmlTextReader reader = new XmlTextReader(file))
                {
                    // Passing a handler makes schema validation problems arrive as events instead
                    // of exceptions.
                    schema = XmlSchema.Read(reader, XmlSchemaLoadValidation);
                }
                return schema;
            }
            return null;
        }

        /// <summary>
        /// Validation events raised while reading are ignored, so a partly invalid schema still
        /// loads.
        /// </summary>
        private void XmlSchemaLoadValidation(object sender, ValidationEventArgs e)
        {
            //No need to throw exception
        }

        /// <summary>
        /// Turns one message schema into a message definition from its first top-level element. The
        /// element's type is taken inline or, failing that, from a named complex type in the same
        /// schema; a type without a sequence yields no message.
        /// </summary>
        private void ProcessMessageDefinitions(XmlSchema schema, BaseSpecificationDefinition specificationDefinition)
        {
            if (schema != null && specificationDefinition != null)
            {
                var element = schema.Items.OfType<XmlSchemaElement>().FirstOrDefault();

                if (element != null && !String.IsNullOrEmpty(element.Name))
                {
                    var complexType = element.SchemaType as XmlSchemaComplexType;
                    if (complexType == null)
                    {
                        string type = element.SchemaTypeName.Name;
                        complexType = schema.Items.OfType<XmlSchemaComplexType>().FirstOrDefault(p => p.Name == type);
                    }
                    if (complexType != null && complexType.Particle is XmlSchemaSequence)
                    {
                        var sequence = complexType.Particle as XmlSchemaSequence;

                        // E.g. ADT_A01_26_GLO_DEF splits into message type ADT and event A01,
                        // giving structure id ADT_A01; a name without an underscore gives an empty
                        // event and the whole name as structure id.
                        var partElement = element.Name.Split('_');
                        var messageType = partElement[0];
                        var eventType = partElement.Length > 1 ? partElement[1] : String.Empty;
                        var messageStructId = messageType + (!String.IsNullOrEmpty(eventType) ? String.Format("_{0}", eventType) : String.Empty);

                        // A structure already present is kept, so the first file loaded for it
                        // wins.
                        if (!specificationDefinition.ContainsMessage(messageStructId))
                        {

                            var messageDefinition = new BaseMessageDefinition();
                            messageDefinition.MsgStructID = messageStructId;
                            messageDefinition.MsgType = messageType;
                            messageDefinition.EventType = eventType;
                            // Every imported message starts with a required MSH, matching export,
                            // which leaves MSH out of message files.
                            messageDefinition.SegmentReference = new BaseSegmentLink { Name = "MSH", Min = "1", Max = "1", Usage = BaseUsageType.R };
                            messageDefinition.SegmentGroupOrSegmentReferences = ProcessPairList(sequence, messageStructId, specificationDefinition);

                            specificationDefinition.AddMessage(messageDefinition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts the items of a sequence into segment and group links, recursing into nested
        /// sequences. messageName is passed down only to name custom segments found inline.
        /// </summary>
        private List<BaseSegmentGroupOrSegmentLink> ProcessPairList(XmlSchemaSequence sequence, String messageName, BaseSpecificationDefinition specificationDefinition)
        {
            List<BaseSegmentGroupOrSegmentLink> pairList = new List<BaseSegmentGroupOrSegmentLink>();
            for (int i = 0; i < sequence.Items.Count; i++)
            {
                if (sequence.Items[i] is XmlSchemaElement)
                {
                    XmlSchemaElement element = sequence.Items[i] as XmlSchemaElement;
                    XmlSchemaComplexType complexType = element.SchemaType as XmlSchemaComplexType;

                    var name = element.Name;
                    // A typed element takes its segment from the type, e.g. PID; an untyped inline
                    // element takes the text before the first underscore, e.g. ZPD from
                    // ZPD_CustomData, and what remains becomes the long name.
                    String segmentName = !String.IsNullOrEmpty(element.SchemaTypeName.Name) ? element.SchemaTypeName.Name : name.Split('_')[0];
                    var longName = name.Replace(String.Format("{0}_", segmentName), String.Empty);
                    var min = element.MinOccursString;
                    var max = "1";
                    // Required only when min is exactly 1; a missing min counts as optional. A
                    // missing max stays 1 and unbounded becomes *.
                    var usage = min == "1" ? BaseUsageType.R : BaseUsageType.O;
                    if (element.MaxOccursString == "unbounded")
                    {
                        max = "*";
                    }
                    else if (!String.IsNullOrEmpty(element.MaxOccursString))
                    {
                        if (String.Compare(element.MaxOccursString, min) >= 0)
                        {
                            max = element.MaxOccursString;
                        }
                    }

                    BaseSegmentDefinition segmentDefinition = null;

                    if (complexType != null)
                    {
                        // An inline complex type marks a custom segment: ProcessCustomSegment
                        // registers its definition and renames segmentName to the message-specific
                        // name the link must use.
                        ProcessCustomSegment(complexType, messageName, longName, specificationDefinition, ref segmentDefinition, ref segmentName);
                    }

                    var segment = new BaseSegmentLink();
                    segment.Name = segmentName;
                    segment.Min = min;
                    segment.Max = max;
                    segment.Usage = usage;

                    if (segmentDefinition == null)
                    {
                        segmentDefinition = specificationDefinition.GetSegment(segment.Name);
                    }

                    // Segments without a definition are dropped from the message; a found
                    // definition receives the long name only if it has none yet.
                    if (segmentDefinition != null)
                    {
                        if (String.IsNullOrEmpty(segmentDefinition.LongName))
                        {
                            segmentDefinition.LongName = longName;
                        }
                        pairList.Add(new BaseSegmentGroupOrSegmentLink { SegmentReference = segment });
                    }
                }
                else if (sequence.Items[i] is XmlSchemaSequence)
                {
                    XmlSchemaSequence subSequence = sequence.Items[i] as XmlSchemaSequence;
                    var segmentGroup = new BaseSegmentGroupLink();
                    // Every group gets the placeholder name GROUP, since the schema carries no
                    // group name.
                    segmentGroup.Name = "GROUP";
                    segmentGroup.Min = subSequence.MinOccursString;
                    segmentGroup.Usage = segmentGroup.Min == "1" ? BaseUsageType.R : BaseUsageType.O;
                    if (subSequence.MaxOccursString == "unbounded")
                    {
                        segmentGroup.Max = "*";
                    }
                    else if (!String.IsNullOrEmpty(subSequence.MaxOccursString))
                    {
                        if (String.Compare(subSequence.MaxOccursString, segmentGroup.Min) >= 0)
                        {
                            segmentGroup.Max = subSequence.MaxOccursString;
                        }
                    }
                    segmentGroup.SegmentGroupOrSegmentReferences = ProcessPairList(subSequence, messageName, specificationDefinition);
                    // Groups whose items were all dropped are left out.
                    if (segmentGroup.SegmentGroupOrSegmentReferences != null && segmentGroup.SegmentGroupOrSegmentReferences.Count > 0)
                    {
                        pairList.Add(new BaseSegmentGroupOrSegmentLink { SegmentGroupReference = segmentGroup });
                    }
                }
            }
            return pairList;
        }

        /// <summary>
        /// Builds a segment definition from an inline complex type, named segment plus message,
        /// e.g. ZPD_ADT_A01, and adds it to the definition. That name goes back through typeName so
        /// the caller's link points to it. Fields default to ST with no table; an inline simple
        /// type may change both.
        /// </summary>
        private void ProcessCustomSegment(XmlSchemaComplexType complexType, String messageName, String longName, BaseSpecificationDefinition specificationDefinition, ref BaseSegmentDefinition segmentDefinition, ref string typeName)
        {
            segmentDefinition = new BaseSegmentDefinition();
            segmentDefinition.Name = String.Format("{0}_{1}", typeName, messageName);
            segmentDefinition.SegmentId = typeName;
            segmentDefinition.LongName = longName;
            segmentDefinition.FieldReferences = new List<BaseFieldLink>();

            // The inline type is read as a sequence of elements; items that are not elements are
            // passed over.
            var sequence = complexType.Particle as XmlSchemaSequence;
            for (int i = 0; i < sequence.Items.Count; i++)
            {
                if (sequence.Items[i] is XmlSchemaElement)
                {
                    XmlSchemaElement element = sequence.Items[i] as XmlSchemaElement;
                    XmlSchemaSimpleType schemaType = element.SchemaType as XmlSchemaSimpleType;
                    XmlSchemaComplexType complexFieldType = element.SchemaType as XmlSchemaComplexType;

                    var name = element.Name;
                    String dataType = "ST";
                    String index = null;
                    var min = element.MinOccursString;
                    var max = "1";
                    var usage = min == "1" ? BaseUsageType.R : BaseUsageType.O;

                    if (element.MaxOccursString == "unbounded")
                    {
                        max = "*";
                    }
                    else if (!String.IsNullOrEmpty(element.MaxOccursString))
                    {
                        if (String.Compare(element.MaxOccursString, min) >= 0)
                        {
                            max = element.MaxOccursString;
                        }
                    }

                    // Only inline simple types are inspected; fields with a named type or a nested
                    // complex type stay ST.
                    if (complexFieldType == null && schemaType != null)
                    {
                        ProcessCustomSegmentFieldRestriction(schemaType, segmentDefinition, specificationDefinition, ref index, ref dataType);
                    }

                    var field = new BaseFieldLink();
                    field.Name = name;
                    field.DataType = dataType;
                    field.Table = index;
                    field.Min = min;
                    field.Max = max;
                    field.Usage = usage;
                    // Added after the restriction is read, so a table id built there uses the
                    // position this field is about to take.
                    segmentDefinition.FieldReferences.Add(field);
                }
            }
            // typeName is updated only after the segment is added, so the caller's link always
            // names a registered definition.
            specificationDefinition.AddSegment(segmentDefinition);
            typeName = segmentDefinition.Name;
        }

        /// <summary>
        /// Reads an inline string restriction. Enumeration facets become a new Z table for the
        /// field; otherwise the first pattern facet is compared with the exact NM and SI patterns
        /// GenerateDataTypes writes. Any other restriction leaves the field ST with no table.
        /// </summary>
        private void ProcessCustomSegmentFieldRestriction(XmlSchemaSimpleType fieldSimpleType, BaseSegmentDefinition segmentDefinition, BaseSpecificationDefinition specificationDefinition, ref string fieldLinkTable, ref string fieldLinkDataType)
        {
            var restriction = fieldSimpleType.Content as XmlSchemaSimpleTypeRestriction;

            if (restriction != null)
            {
                var enumFacets = restriction.Facets.OfType<XmlSchemaEnumerationFacet>();
                if (enumFacets.Count() > 0)
                {
                    // The id is the segment name plus the field's one-based position, e.g.
                    // ZPD_ADT_A01_3 for the third field, because FieldReferences does not yet hold
                    // this field.
                    var table = new BaseTable
                    {
                        Id = String.Format("{0}_{1}", segmentDefinition.Name, segmentDefinition.FieldReferences.Count + 1),
                        Name = String.Format("{0}_{1}", segmentDefinition.Name, segmentDefinition.FieldReferences.Count + 1),
                        Type = BaseTableType.Z,
                        Entries = new List<BaseTableEntry>(),
                    };
                    fieldLinkTable = table.Id;
                    
                    foreach (var enumFacet in enumFacets)
                    {
                        table.Entries.Add(new BaseTableEntry { Value = enumFacet.Value });
                    }

                    // The table is registered right away, so its id is already known when the
                    // field link stores it.
                    specificationDefinition.AddTable(new BaseTableMetadata
                    {
                        Id = table.Id,
                        Name = table.Name,
                        Type = table.Type,
                        Table = table
                    });
                }
                else
                {
                    var pattern = restriction.Facets.OfType<XmlSchemaPatternFacet>().FirstOrDefault();
                    if (pattern != null)
                    {
                        if (pattern.Value == @"[+]?[\d]+")
                        {
                            fieldLinkDataType = "SI";
                        }
                        else if (pattern.Value == @"[-+]?[\d]*|[-+]?[\d]+.[\d]*|[-+]?[\d]*.[\d]+")
                        {
                            fieldLinkDataType = "NM";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a generated MSH definition, then a segment definition for each named complex type
        /// with a sequence that is not yet known. Field names lose their segment and position
        /// prefixes. Data types come from the text before the first underscore, or ST when unknown,
        /// and table-specific types restore the field's table through the simple type map.
        /// </summary>
        private void ProcessSegmentDefinitions(XmlSchema schema, Dictionary<String, DataTypeSimpleType> dataTypeSimpleTypes, BaseSpecificationDefinition specificationDefinition)
        {
            // Runs before the null checks, so MSH is added even for a null schema, and a complex
            // type named MSH in the file is then skipped as already known.
            specificationDefinition.AddSegment(MSHSegmentDefinition.GenerateMSHSegmentDefinition(specificationDefinition));
            if (schema != null && dataTypeSimpleTypes != null && specificationDefinition != null)
            {
                var complexTypes = schema.Items.OfType<XmlSchemaComplexType>();
                foreach (var complexType in complexTypes)
                {
                    var name = complexType.Name;
                    var sequence = complexType.Particle as XmlSchemaSequence;
                    if (!String.IsNullOrEmpty(name) && !specificationDefinition.ContainsSegment(name) && sequence != null)
                    {
                        var segmentDefinition = new BaseSegmentDefinition();
                        segmentDefinition.Name = name;
                        segmentDefinition.SegmentId = name;
                        segmentDefinition.FieldReferences = new List<BaseFieldLink>();

                        var elements = sequence.Items.OfType<XmlSchemaElement>();
                        int i = 0;
                        foreach (var element in elements)
                        {
                            var field = new BaseFieldLink();
                            // E.g. PID_2_PatientIdentifierList with i equal to 2 loses PID_ and
                            // 2_, leaving PatientIdentifierList; i counts the elements read so
                            // far.
                            field.Name = element.Name.Replace(String.Format("{0}_", name), String.Empty).Replace(String.Format("{0}_", i), String.Empty);
                            field.Min = element.MinOccursString;
                            field.Usage = field.Min == "1" ? BaseUsageType.R : BaseUsageType.O;
                            if (element.MaxOccursString == "unbounded")
                            {
                                field.Max = "*";
                            }
                            else if (!String.IsNullOrEmpty(element.MaxOccursString))
                            {
                                if (String.Compare(element.MaxOccursString, field.Min) >= 0)
                                {
                                    field.Max = element.MaxOccursString;
                                }
                            }

                            var dataTypeParts = element.SchemaTypeName.Name.Split('_');
                            // E.g. type IS_0001 gives data type IS when IS is a known field, and
                            // ST otherwise.
                            var dataType = specificationDefinition.ContainsField(dataTypeParts[0]) ? dataTypeParts[0] : "ST";
                            field.DataType = dataType;

                            // Only names with an underscore that the data type pass recorded can
                            // carry a table, and only when that table was imported.
                            if (dataTypeParts.Length > 1 && dataTypeSimpleTypes.ContainsKey(element.SchemaTypeName.Name))
                            {
                                var dataTypeSimpleType = dataTypeSimpleTypes[element.SchemaTypeName.Name];
                                if (dataTypeSimpleType.UseTable && specificationDefinition.ContainsTable(dataTypeSimpleType.TableId))
                                {
                                    field.Table = dataTypeSimpleType.TableId;
                                }
                            }
                            
                            segmentDefinition.FieldReferences.Add(field);
                            i++;
                        }

                        // Segments without any elements are not added.
                        if (segmentDefinition.FieldReferences.Count > 0)
                        {
                            specificationDefinition.AddSegment(segmentDefinition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers data types from one data type schema and returns its simple types keyed by
        /// name for later table lookups. Simple types become primitive field definitions. Complex
        /// types become composites, and their inline complex components are registered as separate
        /// definitions named by type and position.
        /// </summary>
        private Dictionary<String, DataTypeSimpleType> ProcessFieldDefinitions(XmlSchema schema, BaseSpecificationDefinition specificationDefinition)
        {
            Dictionary<String, DataTypeSimpleType> dataTypeSimpleTypes = new Dictionary<String, DataTypeSimpleType>();
            if (schema != null && specificationDefinition != null)
            {
                var simpleTypes = schema.Items.OfType<XmlSchemaSimpleType>();
                var complexTypes = schema.Items.OfType<XmlSchemaComplexType>();
                var complexTypeNames = complexTypes.Select(p => p.Name);

                foreach (var simpleType in simpleTypes)
                {
                    var name = simpleType.Name;
                    var partName = name.Split('_');
                    var dataType = partName[0];
                    // A simple type such as IS_0001 normally registers its prefix IS; if a complex
                    // type is named by that prefix, the whole name is registered instead.
                    if (complexTypeNames.Contains(dataType))
                    {
                        dataType = name;
                    }
                    if (!specificationDefinition.ContainsField(dataType))
                    {
                        var fieldDefinition = new BaseFieldDefinition();
                        fieldDefinition.DataType = dataType;
                        fieldDefinition.Name = dataType;
                        // Only these five names get their own basic type; every other primitive is
                        // treated as ST.
                        switch (dataType)
                        {
                            case "DTM":
                                fieldDefinition.BasicType = BaseBasicDataType.DTM;
                                break;
                            case "DT":
                                fieldDefinition.BasicType = BaseBasicDataType.DT;
                                break;
                            case "TM":
                                fieldDefinition.BasicType = BaseBasicDataType.TM;
                                break;
                            case "SI":
                                fieldDefinition.BasicType = BaseBasicDataType.SI;
                                break;
                            case "NM":
                                fieldDefinition.BasicType = BaseBasicDataType.NM;
                                break;
                            default:
                                fieldDefinition.BasicType = BaseBasicDataType.ST;
                                break;
                        }
                        specificationDefinition.AddField(fieldDefinition);
                    }
                    var content = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                    if (content != null)
                    {
                        // Every simple type with a restriction is recorded: a string base is
                        // stored by name alone, while any other base, such as a Table_ type, is
                        // passed as a second argument.
                        if (content.BaseTypeName.Name == "string")
                        {
                            dataTypeSimpleTypes.Add(name, new DataTypeSimpleType(name));
                        }
                        else
                        {
                            dataTypeSimpleTypes.Add(name, new DataTypeSimpleType(name, content.BaseTypeName.Name));
                        }
                    }
                }

                foreach (var complexType in complexTypes)
                {
                    var name = complexType.Name;
                    var dataType = name.Split('_')[0];
                    // The sequence is taken directly, or from a complexContent restriction;
                    // composites with neither, or already known, are skipped.
                    var sequence = complexType.Particle as XmlSchemaSequence;
                    if (sequence == null)
                    {
                        var contentModel = complexType.ContentModel as XmlSchemaComplexContent;
                        var restrictionContent = contentModel != null ? contentModel.Content as XmlSchemaComplexContentRestriction : null;
                        sequence = restrictionContent != null ? restrictionContent.Particle as XmlSchemaSequence : null;
                    }
                    if (!String.IsNullOrEmpty(name) && !specificationDefinition.ContainsField(name) && sequence != null)
                    {
                        var fieldDefinition = new BaseFieldDefinition();
                        fieldDefinition.DataType = name;
                        fieldDefinition.Name = name;
                        fieldDefinition.FieldReferences = new List<BaseFieldLink>();

                        var elements = sequence.Items.OfType<XmlSchemaElement>();
                        var i = 0;
                        foreach (var element in elements)
                        {
                            var fieldLink = new BaseFieldLink();
                            // E.g. CX_0_IDNumber with i equal to 0 loses CX_ and 0_, leaving
                            // IDNumber.
                            fieldLink.Name = element.Name.Replace(String.Format("{0}_", dataType), String.Empty).Replace(String.Format("{0}_", i), String.Empty);
                            fieldLink.Min = element.MinOccursString;
                            fieldLink.Usage = fieldLink.Min == "1" ? BaseUsageType.R : BaseUsageType.O;

                            if (element.SchemaType is XmlSchemaComplexType)
                            {
                                var contentSequence = (element.SchemaType as XmlSchemaComplexType).Particle as XmlSchemaSequence;
                                if (contentSequence != null)
                                {
                                    var contentFieldDefinition = new BaseFieldDefinition();
                                    // Inline components are registered as type plus one-based
                                    // position, e.g. CX_2 for the second component, unless already
                                    // known; the component then refers to that name.
                                    contentFieldDefinition.DataType = String.Format("{0}_{1}", name, i + 1);
                                    if (!specificationDefinition.ContainsField(contentFieldDefinition.DataType))
                                    {
                                        contentFieldDefinition.Name = fieldLink.Name;
                                        contentFieldDefinition.FieldReferences = new List<BaseFieldLink>();
                                        var contentElements = contentSequence.Items.OfType<XmlSchemaElement>();
                                        var j = 0;
                                        foreach (var contentElement in contentElements)
                                        {
                                            var contentFieldLink = new BaseFieldLink();
                                            // Removes the type, component and subcomponent
                                            // prefixes, e.g. CX_1_0_Foo becomes Foo.
                                            contentFieldLink.Name = contentElement.Name.Replace(String.Format("{0}_", dataType), String.Empty).Replace(String.Format("{0}_", i), String.Empty).Replace(String.Format("{0}_", j), String.Empty);
                                            contentFieldLink.Min = contentElement.MinOccursString;
                                            var dataTypeParts = contentElement.SchemaTypeName.Name.Split('_');
                                            contentFieldLink.DataType = specificationDefinition.ContainsField(dataTypeParts[0]) ? dataTypeParts[0] : "ST";
                                            if (dataTypeParts.Length > 1 && dataTypeSimpleTypes.ContainsKey(contentElement.SchemaTypeName.Name))
                                            {
                                                var dataTypeSimpleType = dataTypeSimpleTypes[contentElement.SchemaTypeName.Name];
                                                if (dataTypeSimpleType.UseTable && specificationDefinition.ContainsTable(dataTypeSimpleType.TableId))
                                                {
                                                    contentFieldLink.Table = dataTypeSimpleType.TableId;
                                                }
                                            }
                                            contentFieldDefinition.FieldReferences.Add(contentFieldLink);
                                            j++;
                                        }

                                        // An inline component with no elements is not registered,
                                        // though the component still refers to its name.
                                        if (contentFieldDefinition.FieldReferences.Count > 0)
                                        {
                                            specificationDefinition.AddField(contentFieldDefinition);
                                        }
                                    }
                                    fieldLink.DataType = contentFieldDefinition.DataType;
                                }
                            }
                            else
                            {
                                var dataTypeParts = element.SchemaTypeName.Name.Split('_');
                                // The full type name wins when it is a known field, such as a name
                                // registered whole; otherwise the prefix is used, and ST when
                                // neither is known.
                                var fieldDataType = specificationDefinition.ContainsField(element.SchemaTypeName.Name) ? element.SchemaTypeName.Name : dataTypeParts[0];
                                fieldLink.DataType = specificationDefinition.ContainsField(fieldDataType) ? fieldDataType : "ST";

                                if (dataTypeParts.Length > 1 && dataTypeSimpleTypes.ContainsKey(element.SchemaTypeName.Name))
                                {
                                    var dataTypeSimpleType = dataTypeSimpleTypes[element.SchemaTypeName.Name];
                                    if (dataTypeSimpleType.UseTable && specificationDefinition.ContainsTable(dataTypeSimpleType.TableId))
                                    {
                                        fieldLink.Table = dataTypeSimpleType.TableId;
                                    }
                                }
                            }

                            fieldDefinition.FieldReferences.Add(fieldLink);
                            i++;
                        }

                        // Composites without elements are not added.
                        if (fieldDefinition.FieldReferences.Count > 0)
                        {
                            specificationDefinition.AddField(fieldDefinition);
                        }
                    }
                }
            }
            return dataTypeSimpleTypes;
        }

        /// <summary>
        /// Adds one table per simple type in a table schema, skipping names already present. The
        /// simple type name is used as both id and name, and each facet of its restriction becomes
        /// an entry value.
        /// </summary>
        private void ProcessTable(XmlSchema schema, BaseSpecificationDefinition specificationDefinition)
        {
            if (schema != null && specificationDefinition != null)
            {
                var simpleTypes = schema.Items.OfType<XmlSchemaSimpleType>();
                foreach (var simpleType in simpleTypes)
                {
                    var name = simpleType.Name;
                    if (!specificationDefinition.ContainsTable(name))
                    {
                        var tableEntry = new BaseTableMetadata();
                        tableEntry.Id = name;
                        tableEntry.Name = name;

                        var table = new BaseTable();
                        table.Id = tableEntry.Id;
                        table.Name = tableEntry.Name;
                        tableEntry.Table = table;

                        // A simple type without a restriction yields a table whose entry list
                        // stays unset.
                        var restriction = simpleType.Content as XmlSchemaSimpleTypeRestriction;
                        if (restriction != null)
                        {
                            table.Entries = new List<BaseTableEntry>();
                            foreach (XmlSchemaObject _enum in restriction.Facets)
                            {
                                var enumFacet = (XmlSchemaEnumerationFacet) _enum;
                                table.Entries.Add(new BaseTableEntry { Value = enumFacet.Value });
                            }       
                        }

                        specificationDefinition.AddTable(tableEntry);
                    }
                }
            }
        }

        #endregion
    }
}
