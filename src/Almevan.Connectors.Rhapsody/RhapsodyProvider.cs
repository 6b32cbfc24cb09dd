/*
 * Exports a specification definition to a single SSD XML file or to a set of per-message
 * conformance profile XML files plus a table file, and imports one back from either form. Export
 * asks the user in a three-button question dialog which format to write. It then hands off to a
 * conversion service (SSD) or to the conformance profile and table library serializers (XML).
 * Import shows an open-file dialog on the caller's form and takes the SSD path only when every
 * selected file has the .ssd extension. It reports the imported definition through the
 * Import_Finished event. Constructing the provider registers it as the shared Context connector.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Almevan.Connectors.HL7;
using Almevan.Connectors.Rhapsody.ConformanceProfile;
using Almevan.Connectors.Rhapsody.Entity.SSD;
using Almevan.Connectors.Rhapsody.Services;
using Almevan.Connectors.Rhapsody.Table;
using Almevan.Connectors.Rhapsody.UI.Presentation;
using Almevan.Connectors.Rhapsody.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Connectors.Rhapsody
{
    /// <summary>
    /// Implements both the exporter and importer connector interfaces, which are the two types
    /// GetSupportedConnectors reports to the host.
    /// </summary>
    public class RhapsodyProvider : Almevan.Connectors.HL7.BaseConnectorProvider, ISpecificationDefinitionExporterConnector, ISpecificationDefinitionImporterConnector
    {
        public RhapsodyProvider()
        {
            // Context.Instance is a process-wide singleton, so each new provider replaces the
            // previously registered one.
            Context.Instance.Connector = this;
        }

        public override string Version
        {
            // The version comes from the shared connector context, while the three names below are
            // looked up by key in the resource manager.
            get { return ConnectorContext.Instance.ConnectorVersion; }
        }

        public override string Name
        {
            get { return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblConnectorName"); }
        }

        public override string DisplayName
        {
            get { return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblConnectorDisplayName"); }
        }

        public override string Vendor
        {
            get { return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblConnectorVendor"); }
        }

        /// <summary>
        /// Lets a host discover both capabilities without type-checking the instance itself.
        /// </summary>
        public override List<Type> GetSupportedConnectors()
        {
            return new List<Type>
            {
                typeof(ISpecificationDefinitionExporterConnector),
                typeof(ISpecificationDefinitionImporterConnector)
            };
        }

        /// <summary>
        /// Only messages and validation tables can be filtered; these match the
        /// ContainsSelectedMessageFilter and ContainsSelectedTableFilter checks applied during XML
        /// export.
        /// </summary>
        public override List<Almevan.Connectors.HL7.BaseSpecificationFilterType> GetExportFilterTypes()
        {
            return new List<Almevan.Connectors.HL7.BaseSpecificationFilterType>
            {
                Almevan.Connectors.HL7.BaseSpecificationFilterType.Message,
                Almevan.Connectors.HL7.BaseSpecificationFilterType.Validation_Table
            };
        }

        /// <summary>
        /// A null param skips the dialog entirely. The result is always a new, empty
        /// SpecificationDefinitionExporterResult whatever the choice, and exceptions thrown while
        /// writing propagate to the caller.
        /// </summary>
        public override SpecificationDefinitionExporterResult ExportSpecificationDefinition(SpecificationDefinitionExporterParam param)
        {
            if (param != null)
            {
                // Button1 ("SSD file") returns Yes and Button2 ("XML files") returns No; Cancel or
                // any other result writes nothing.
                DialogResult res = FormUtil.ShowQuestion(null, new QuestionMessage("Export type", "In which format do you want to export your profile?", MessageBoxButton.YesNoCancel){
                   Button1Text = "SSD file",
                   Button2Text = "XML files"
                });
                if (res == DialogResult.Yes) {
                   ExportSpecificationDefinitionToSSDFile(param.FolderPathDestination, param.Name,
                       param.SpecificationDefinition, param.SimpleSpecificationFilter );
                } else if (res == DialogResult.No) {
                    ExportSpecificationDefinitionToXmlFiles(param.FolderPathDestination, param.Name,
                        param.SpecificationDefinition, param.SimpleSpecificationFilter);
                }
            }

            return new SpecificationDefinitionExporterResult();
        }

        /// <summary>
        /// Does nothing unless the folder exists and a definition is given. It mutates the passed
        /// definition by filling in missing ImpNotes, so those notes stay on it after export. Field
        /// links are annotated first, then messages, so each message's conformance profile is built
        /// from the annotated segments and fields before serialization.
        /// </summary>
        private void ExportSpecificationDefinitionToXmlFiles(string folderPathDestination, string name, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            if (!string.IsNullOrEmpty(folderPathDestination) && Directory.Exists(folderPathDestination) && specificationDefinition != null)
            {
                if (specificationDefinition.Segments != null)
                {
                    // Every segment field link that names a table gets an ImpNote naming that
                    // validation table, but only if the table passes the filter (a null filter
                    // passes all) and the link has no note yet. For example, table "0001" yields a
                    // note with Name="0001"; an existing note is never overwritten.
                    foreach (KeyValuePair<string, BaseSegmentDefinition> segment in specificationDefinition.Segments)
                    {
                        if (segment.Value.FieldReferences != null)
                        {
                            foreach (BaseFieldLink fieldLink in segment.Value.FieldReferences)
                            {
                                if (!string.IsNullOrEmpty(fieldLink.Table))
                                {
                                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table))
                                    {
                                        if (fieldLink.ImpNote == null)
                                        {
                                            fieldLink.ImpNote = new BaseImpNote(string.Format("<SymphoniaInformation><ValidationTable Name=\"{0}\"/></SymphoniaInformation>", fieldLink.Table));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (specificationDefinition.Fields != null)
                {
                    // Same annotation as for segments, applied to the field links held by field
                    // definitions.
                    foreach (KeyValuePair<string, BaseFieldDefinition> field in specificationDefinition.Fields)
                    {
                        if (field.Value.FieldReferences != null)
                        {
                            foreach (BaseFieldLink fieldLink in field.Value.FieldReferences)
                            {
                                if (!string.IsNullOrEmpty(fieldLink.Table))
                                {
                                    if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table))
                                    {
                                        if (fieldLink.ImpNote == null)
                                        {
                                            fieldLink.ImpNote = new BaseImpNote(string.Format("<SymphoniaInformation><ValidationTable Name=\"{0}\"/></SymphoniaInformation>", fieldLink.Table));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (specificationDefinition.Messages != null)
                {
                    foreach (KeyValuePair<string, BaseMessageDefinition> message in specificationDefinition.Messages)
                    {
                        // Messages are selected by dictionary key; a null filter exports every
                        // message.
                        if (simpleSpecificationFilter == null || simpleSpecificationFilter.ContainsSelectedMessageFilter(message.Key))
                        {
                            // The default note is a fixed separator, primitive and array block,
                            // not derived from the message itself. It is applied only when the
                            // message has no ImpNote, so a message that already carries one keeps
                            // it. Quotes and ampersands inside the attribute values are written as
                            // XML entities.
                            if (message.Value.ImpNote == null)
                            {
                                string impNoteString = string.Format(
                                    "<SymphoniaInformation><SeparatorList>" +
                                    "<Separator Name=\"Segment\" Value=\"\\x0D\" Replacement=\"\\X0D\\\" Type=\"Fixed\" Usage=\"Terminator\" FieldPath=\"\" Position=\"0\"/>" +
                                    "<Separator Name=\"Repeat\" Value=\"~\" Replacement=\"\\R\\\" Type=\"Variable\" Usage=\"Separator\" FieldPath=\"MSH.EncodingCharacters\" Position=\"1\"/>" +
                                    "<Separator Name=\"Null\" Value=\"&quot;&quot;\" Replacement=\"\" Type=\"Fixed\" Usage=\"Separator\" FieldPath=\"\" Position=\"0\"/>" +
                                    "<Separator Name=\"Field1\" Value=\"|\" Replacement=\"\\F\\\" Type=\"Variable\" Usage=\"Initiator\" FieldPath=\"MSH.FieldSeparator\" Position=\"0\"/>" +
                                    "<Separator Name=\"Field2\" Value=\"^\" Replacement=\"\\S\\\" Type=\"Variable\" Usage=\"Separator\" FieldPath=\"MSH.EncodingCharacters\" Position=\"0\"/>" +
                                    "<Separator Name=\"Field3\" Value=\"&amp;\" Replacement=\"\\T\\\" Type=\"Variable\" Usage=\"Separator\" FieldPath=\"MSH.EncodingCharacters\" Position=\"3\"/>" +
                                    "<Separator Name=\"User1\" Value=\"\\\" Replacement=\"\\E\\\" Type=\"Variable\" Usage=\"Separator\" FieldPath=\"MSH.EncodingCharacters\" Position=\"2\"/>" +
                                    "</SeparatorList>" +
                                    "<CustomPrimitives>" +
                                    "<CustomPrimitive Name=\"ST\" Description=\"String\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"TX\" Description=\"Text Data\" BaseType=\"String\" Validation=\"Normal\" Separators=\"Repeat\" StartEscapeCharacters=\"User1\" EndEscapeCharacters=\"User1\"/>" +
                                    "<CustomPrimitive Name=\"FT\" Description=\"Formatted Text\" BaseType=\"String\" Validation=\"Normal\" StartEscapeCharacters=\"User1\" EndEscapeCharacters=\"User1\"/>" +
                                    "<CustomPrimitive Name=\"NM\" Description=\"Numeric\" BaseType=\"Double\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"ID\" Description=\"Using VTabs String\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"IS\" Description=\"Using userdefined Tabls\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"SI\" Description=\"Non Negative Integer Sequence ID\" BaseType=\"Long\" Validation=\"UseRegularExpression\" RegularExpression=\"[0-9]+\"/>" +
                                    "<CustomPrimitive Name=\"TN\" Description=\"Telephone\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"DTM\" Description=\"Date Time\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"DT\" Description=\"Date\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"TM\" Description=\"Time\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "<CustomPrimitive Name=\"GTS\" Description=\"General Timing Specification\" BaseType=\"String\" Validation=\"Normal\"/>" +
                                    "</CustomPrimitives>" +
                                    "<CustomArrays>" +
                                    "<ArrayType Name=\"NA\" Description=\"Numeric Array\" Datatype=\"NM\" Separator=\"Field2\"/>" +
                                    "<ArrayType Name=\"MA\" Description=\"Multiplex Array\" Datatype=\"NM\" Separator=\"Field2\"/>" +
                                    "<ArrayType Name=\"FIELDS\" Description=\"List of Fields\" Datatype=\"String\" Separator=\"Field1\"/>" +
                                    "<ArrayType Name=\"FIELDS1\" Description=\"List of Fields\" Datatype=\"String\" Separator=\"Field2\"/>" +
                                    "<ArrayType Name=\"FIELDS2\" Description=\"List of Fields\" Datatype=\"String\" Separator=\"Field2\"/>" +
                                    "</CustomArrays>" +
                                    "</SymphoniaInformation>"
                                );

                                message.Value.ImpNote = new BaseImpNote(impNoteString);
                            }

                            // The whole definition is passed along with the message so the profile
                            // can resolve its segments and fields; a null profile means no file is
                            // written for that message.
                            var specification = HL7v2xConformanceProfile.GetFromMessageDefinition(message.Value, specificationDefinition, simpleSpecificationFilter);
                            if (specification != null)
                            {
                                // The file name joins export name and message key, e.g. folder
                                // C:\out, name "ADT", key "ADT_A01" gives C:\out/ADT_ADT_A01.xml.
                                XmlUtil.Serialize(
                                    string.Format(
                                        "{0}/{1}_{2}.xml",
                                        folderPathDestination, name, message.Key),
                                    specification);
                            }
                        }
                    }
                }

                if (specificationDefinition.TableLibrary != null)
                {
                    // The table library is filtered by the same filter, and the tables file
                    // "{name}_Tables.xml" is written only when at least one table definition
                    // remains.
                    TableLibrary tableLibrary = TableLibrary.GetFromTableLibrary(specificationDefinition.TableLibrary, simpleSpecificationFilter);
                    if (tableLibrary != null && tableLibrary.TableDefinitions.Count > 0)
                        XmlUtil.Serialize(string.Format("{0}/{1}_Tables.xml", folderPathDestination, name), tableLibrary);
                }
            }
        }

        /// <summary>
        /// Converts the definition through the SSD service and writes it as indented XML.
        /// Path.Combine joins the folder with fileName plus ".ssd", so name "ADT" writes ADT.ssd.
        /// Disposing the writer at the end of the using block flushes it to disk.
        /// </summary>
        private void ExportSpecificationDefinitionToSSDFile(string folderPathDestination, string fileName, BaseSpecificationDefinition specificationDefinition, BaseSimpleSpecificationFilter simpleSpecificationFilter)
        {
            ConvertSpecificationDefinitionToSSDService convertSpecificationDefinitionToSSDService = new ConvertSpecificationDefinitionToSSDService();
            SSD ssd = convertSpecificationDefinitionToSSDService.ConvertSpecificationDefinitionToSSD(specificationDefinition, simpleSpecificationFilter);

            string fileNameWithExtension = fileName + ".ssd";
            var settings = new XmlWriterSettings
            {
                Indent = true
            };

            using (var writer = XmlWriter.Create(Path.Combine(folderPathDestination, fileNameWithExtension), settings))
            {
                ssd.WriteXml(writer);
            }
        }

        /// <summary>
        /// Raised once per completed import, on the thread that called
        /// ImportSpecificationDefinitionAsync.
        /// </summary>
        public override event EventHandler<SpecificationDefinitionImporterEventArgs> Import_Finished;

        /// <summary>
        /// Despite its name, this runs entirely on the calling thread: the dialog, the import and
        /// the event all complete before it returns. A null param or CallerForm, or a dialog closed
        /// without entries, returns without raising the event.
        /// </summary>
        public override void ImportSpecificationDefinitionAsync(SpecificationDefinitionImporterParam param)
        {
            if (param != null && param.CallerForm != null)
            {
                string filter = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "fltImportSpecification");
                string title = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlImportSpecification");
                string fileName = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ffrImportSpecification");

                // Requires to be STA ApartmentState to use the dialog coming from the WinForms
                OpenDialogResult openDialogResult = FormUtil.ShowLocalOpenDialog(param.CallerForm, title, filter, fileName, OpenDialogType.SelectFiles);
                List<OpenSaveEntry> fileOpenEntries = openDialogResult?.OpenEntries;

                if (fileOpenEntries != null)
                {
                    // The finally block hides the loading icon even when the import throws. In
                    // that case the exception propagates and Import_Finished is not raised.
                    FormUtil.ShowLoadingIcon(param.CallerForm);
                    SpecificationDefinitionImporterResult descriptionImported;
                    try
                    {
                        descriptionImported = new SpecificationDefinitionImporterResult(ImportSpecificationDefinition(fileOpenEntries));
                    }
                    finally
                    {
                        FormUtil.HideLoadingIcon(param.CallerForm);
                    }
                    OnImport_Finished(this, new SpecificationDefinitionImporterEventArgs(descriptionImported));
                }
            }
        }

        /// <summary>
        /// No-op when nothing is subscribed; otherwise subscribers receive the given sender and
        /// arguments.
        /// </summary>
        protected void OnImport_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            if (Import_Finished != null)
            {
                Import_Finished(sender, e);
            }
        }

        /// <summary>
        /// The SSD path is chosen only when every file ends in .ssd, compared case-insensitively. A
        /// mixed selection such as a.ssd plus b.xml goes to the XML path. TrueForAll returns true
        /// for an empty list, so an empty selection takes the SSD path.
        /// </summary>
        private BaseSpecificationDefinition ImportSpecificationDefinition(List<OpenSaveEntry> openEntries)
        {
            bool allFilesSSDExtension = openEntries.TrueForAll((x => x.LocalFile.Extension.Equals(".ssd", StringComparison.OrdinalIgnoreCase)));
            List<string> pathImports = openEntries.Select(entry => entry.LocalFullName).ToList();
            if (!allFilesSSDExtension)
            {
                return this.ImportSpecificationDefinitionFromXmlFiles(pathImports);
            }
            return ImportSpecificationDefinitionFromSSDFile(pathImports);
        }

        /// <summary>
        /// Starts from a fresh definition with empty dictionaries. Each file is tried first as a
        /// conformance profile, then as a table library, and both attempts swallow their
        /// exceptions. A file that is neither throws ConnectorException, which stops the remaining
        /// files and discards everything gathered so far. HL7Version is taken from the first file
        /// that supplies one.
        /// </summary>
        private BaseSpecificationDefinition ImportSpecificationDefinitionFromXmlFiles(List<string> pathSources)
        {
            BaseSpecificationDefinition specificationDefinition = new BaseSpecificationDefinition();
            specificationDefinition.Fields = new Dictionary<string, BaseFieldDefinition>();
            specificationDefinition.Segments = new Dictionary<string, BaseSegmentDefinition>();
            specificationDefinition.Messages = new Dictionary<string, BaseMessageDefinition>();

            if (pathSources != null)
            {
                foreach (string pathSource in pathSources)
                {
                    // Reset for every file so the check after both attempts reflects only this
                    // file. The profile is assigned before message extraction runs, so a file that
                    // deserializes but then fails extraction still counts as recognized.
                    HL7v2xConformanceProfile hl7V2XConformanceProfile = null;
                    TableLibrary tableLibrary = null;

                    try
                    {
                        hl7V2XConformanceProfile = XmlUtil.Deserialize<HL7v2xConformanceProfile>(pathSource);
                        if (string.IsNullOrEmpty(specificationDefinition.HL7Version))
                        {
                            specificationDefinition.HL7Version = hl7V2XConformanceProfile.HL7Version;
                        }
                            
                        BaseMessageDefinition msg = hl7V2XConformanceProfile.HL7v2xStaticDef.GetMessageDefinition(specificationDefinition);
                        if (msg != null)
                        {
                            // The struct ID is MsgType and EventType joined by "_" when an event
                            // exists, e.g. "ADT" and "A01" give "ADT_A01", and "ACK" with no event
                            // gives "ACK". A later file whose ID is already present is skipped, so
                            // the first file wins.
                            string msgTypeStruct = $"{msg.MsgType}{(!string.IsNullOrEmpty(msg.EventType) ? "_" : string.Empty)}{msg.EventType}";
                            msg.MsgStructID = msgTypeStruct;
                            if (!specificationDefinition.ContainsMessage(msg.MsgStructID))
                            {
                                specificationDefinition.AddMessage(msg);
                            }
                        }
                    }
                    catch
                    {
                        // ignored. Continue
                    }

                    try
                    {
                        // The document is loaded only to read the root element's namespace URI,
                        // which is then passed to the table deserializer.
                        var xmlDocument = new XmlDocument();
                        xmlDocument.Load(pathSource);

                        tableLibrary = XmlUtil.Deserialize<TableLibrary>(pathSource, xmlDocument.DocumentElement.NamespaceURI);

                        // Only fills the version when no earlier profile or table file set it,
                        // using the first table definition's version.
                        if (string.IsNullOrEmpty(specificationDefinition.HL7Version) && tableLibrary.TableDefinitions != null && tableLibrary.TableDefinitions.Count > 0) {
                            specificationDefinition.HL7Version = tableLibrary.TableDefinitions[0].Version;
                        }

                        // The library gathered so far is passed in, and a non-null result replaces
                        // it, so each table file builds on the previous ones.
                        BaseTableLibrary importedTableLibrary = tableLibrary.GetTableLibrary(specificationDefinition.TableLibrary);
                        if (importedTableLibrary != null)
                        {
                            specificationDefinition.TableLibrary = importedTableLibrary;
                        }
                    }
                    catch
                    {
                        // ignored. Continue
                    }

                    if (hl7V2XConformanceProfile == null && tableLibrary == null)
                    {
                        throw new ConnectorException(ResourceUtil.GetResource(Resources.Resource.ResourceManager,
                            "lblImportSpecificationDefinitionInvalidFileFormatError"));
                    }
                }
            }

            return specificationDefinition;
        }

        /// <summary>
        /// Accepts exactly one SSD file; selecting more throws before anything is read. The file is
        /// parsed with SSD.ReadXml and converted to a definition, and the reader is disposed only
        /// after the conversion returns.
        /// </summary>
        private BaseSpecificationDefinition ImportSpecificationDefinitionFromSSDFile(List<string> pathSources)
        {
            if (pathSources.Count > 1)
                throw new ConnectorException("Please, select a single Symphonia Standard Definition file (.ssd) per import.");

            ConvertSSDToSpecificationDefinitionService convertSSDToSpecificationDefinitionService = new ConvertSSDToSpecificationDefinitionService();
            using (XmlReader reader = XmlReader.Create(pathSources.FirstOrDefault()))
            {
                var ssd = new SSD();
                ssd.ReadXml(reader);
                return convertSSDToSpecificationDefinitionService.ConvertSSDToSpecificationDefinition(ssd);
            }
        }
    }
}
