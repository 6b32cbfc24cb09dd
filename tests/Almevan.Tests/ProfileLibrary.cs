/*
 * Builds a throwaway document library for tests and fills it with one HL7 profile. The constructor
 * creates a temporary folder and writes an empty library.cxl there. It points the adapter's local
 * library path at that file, then adds a "Profiles" folder and the profile document, and saves.
 * AddProfile and AddXmlProfile add more documents to that same folder through Document.Parent, so
 * they are only meaningful while the instance is alive and the library path still points at it.
 * Dispose restores the two reference specification settings captured when the instance was
 * created, resets the library path and deletes the whole folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.Util;
using Adapter = Almevan.ServerAdapter.Adapter;

namespace Almevan.Tests
{
    /// <summary>
    /// A local document library (library.cxl in a temporary folder) holding one small HL7 v2.5 profile:
    /// ADT^A01 and ADT^A04 with MSH (fields 1 to 12, all required but MSH-8) and PID (PID-3 required, PID-5 optional), of data types ST, MSG (MSH-9) and XPN (PID-5);
    /// one message flow, ADT^A04 then ADT^A01.
    /// The library becomes the one the programs use until it is disposed.
    /// </summary>
    public sealed class ProfileLibrary : IDisposable
    {
        /// <summary>
        /// Each instance gets its own folder: the "N" format gives 32 hex digits with no dashes.
        /// Two libraries, or one left behind by an earlier run, never share a path.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "library_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so both settings are read before
        /// anything in the library can change them. Dispose writes these captured values back.
        /// </summary>
        private readonly bool _useReferenceSpecification = Context.Instance.UseReferenceSpecification;
        private readonly string _referenceSpecificationId = Context.Instance.ReferenceSpecificationId;

        public ProfileLibrary()
        {
            Directory.CreateDirectory(_folder);
            string libraryPath = Path.Combine(_folder, "library.cxl");
            // An empty Library is saved first so that the path handed to the adapter holds a
            // readable library file.
            using (Stream stream = File.Create(libraryPath))
            {
                LibraryUtil.SaveLibraryXml(stream, new Library());
            }
            // This is set before the library is fetched and changed below, so those calls work on
            // the file just written.
            Adapter.Instance.SetLocalLibraryPath(libraryPath);

            Library library = DocumentLibraryUtil.ReuseOrGetLibrary();
            LibraryFolder folder = DocumentLibraryUtil.CreateFolder(library, null, "Profiles");
            // The definition is wrapped in a package and turned into a stream, then wrapped again.
            // The library therefore receives a package built from serialized bytes rather than the
            // in-memory definition. GetNextId supplies the new document's id.
            Document = DocumentLibraryUtil.AddDocumentPackageToFolder(library, folder, library.GetNextId(), "adt.cxp", new SpecificationPackage(new SpecificationPackage(CreateProfile()).GetStream()), true);
            // Of the type the hub, the HL7 library util and LibraryUpdater give a profile.
            Document.Type = DocumentPackageType.HL7;
            // Saves the folder, the document and its type; without this the new entries would
            // exist only in memory.
            DocumentLibraryUtil.SaveLibrary(library);
        }

        /// <summary>
        /// Gets the library document of the profile.
        /// </summary>
        public LibraryDocument Document { get; }

        /// <summary>
        /// Adds to the library's folder a copy of the profile, changed as given.
        /// </summary>
        public LibraryDocument AddProfile(string name, Action<SpecificationDefinition> change)
        {
            // Fetched on each call rather than kept, so documents added by earlier calls are part
            // of the library this call adds to.
            Library library = DocumentLibraryUtil.ReuseOrGetLibrary();
            // A fresh definition on every call, so the change callback only alters this copy and
            // never the constructor's document.
            SpecificationDefinition profile = CreateProfile();
            change(profile);
            // Document.Parent is the "Profiles" folder made in the constructor, so every added
            // profile sits next to adt.cxp. No check for an existing name is made here.
            return DocumentLibraryUtil.AddDocumentPackageToFolder(library, Document.Parent, library.GetNextId(), name, new SpecificationPackage(new SpecificationPackage(profile).GetStream()), true);
        }

        /// <summary>
        /// Adds to the library's folder an XML profile of that name, read from a schema of one element, order.
        /// </summary>
        public LibraryDocument AddXmlProfile(string name)
        {
            // Written into the instance's folder, so each call overwrites the same order.xsd and
            // Dispose removes it.
            string xsd = Path.Combine(_folder, "order.xsd");
            File.WriteAllText(xsd, "<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\"><xs:element name=\"order\" type=\"xs:string\"/></xs:schema>");
            using (var package = new MemoryStream())
            {
                Almevan.Shared.Xml.Util.SpecificationDefinitionUtil.SaveSpecificationDefinitionPackage(Almevan.Shared.Xml.XmlSchemaReader.ReadSpecificationDefinition(xsd), package);
                package.Position = 0;
                Library library = DocumentLibraryUtil.ReuseOrGetLibrary();
                return DocumentLibraryUtil.AddDocumentPackageToFolder(library, Document.Parent, library.GetNextId(), name, new DocumentPackage(package), true);
            }
        }

        /// <summary>
        /// Puts back the reference profile and library the settings had (the program saves them at once).
        /// </summary>
        public void Dispose()
        {
            // Restores the values captured at construction, undoing any change the tests made to
            // them while the library was in use.
            Context.Instance.UseReferenceSpecification = _useReferenceSpecification;
            Context.Instance.ReferenceSpecificationId = _referenceSpecificationId;
            Adapter.Instance.ResetLocalLibraryPath();
            // Recursive delete: library.cxl, order.xsd and anything else written under the folder
            // go with it.
            Directory.Delete(_folder, true);
        }

        internal static SpecificationDefinition CreateProfile()
        {
            // Data types come first because the segment fields below refer to them by DataType
            // ("ST", "MSG", "XPN").
            var profile = new SpecificationDefinition { HL7Version = "2.5" };
            profile.Fields.Add("ST", new FieldDefinition { DataType = "ST", Name = "String Data", BasicType = BasicDataType.String });
            profile.Fields.Add("MSG", new FieldDefinition { DataType = "MSG", Name = "Message Type", FieldReferences = new List<FieldLink> { new FieldLink { Name = "Message Code", DataType = "ST", Usage = UsageType.R }, new FieldLink { Name = "Trigger Event", DataType = "ST", Usage = UsageType.R } } });
            profile.Fields.Add("XPN", new FieldDefinition { DataType = "XPN", Name = "Extended Person Name", FieldReferences = new List<FieldLink> { new FieldLink { Name = "Family Name", DataType = "ST", Usage = UsageType.O }, new FieldLink { Name = "Given Name", DataType = "ST", Usage = UsageType.O } } });

            var msh = new SegmentDefinition { Name = "MSH", SegmentId = "MSH", LongName = "Message Header", FieldReferences = new List<FieldLink>() };
            // Listed in MSH field order, so position in the array is the field number: "Security"
            // is MSH-8 and "Message Type" is MSH-9.
            string[] mshFields = { "Field Separator", "Encoding Characters", "Sending Application", "Sending Facility", "Receiving Application", "Receiving Facility", "Date/Time Of Message", "Security", "Message Type", "Message Control ID", "Processing ID", "Version ID" };
            foreach (string name in mshFields)
            {
                // Worked through: "Message Type" gets data type MSG, usage R and Min "1".
                // "Security" gets ST, usage O and Min "0". Every other name gets ST, R and Min
                // "1". No Max is set on any of them.
                msh.FieldReferences.Add(new FieldLink { Name = name, DataType = name == "Message Type" ? "MSG" : "ST", Usage = name == "Security" ? UsageType.O : UsageType.R, Min = name == "Security" ? "0" : "1" });
            }
            profile.Segments.Add("MSH", msh);

            var pid = new SegmentDefinition { Name = "PID", SegmentId = "PID", LongName = "Patient Identification", FieldReferences = new List<FieldLink>() };
            pid.FieldReferences.Add(new FieldLink { Name = "Set ID - PID", DataType = "ST", Usage = UsageType.O });
            pid.FieldReferences.Add(new FieldLink { Name = "Patient ID", DataType = "ST", Usage = UsageType.O });
            // PID-3 is the only required PID field and the only one given a Min.
            pid.FieldReferences.Add(new FieldLink { Name = "Patient Identifier List", DataType = "ST", Usage = UsageType.R, Min = "1" });
            pid.FieldReferences.Add(new FieldLink { Name = "Alternate Patient ID - PID", DataType = "ST", Usage = UsageType.O });
            pid.FieldReferences.Add(new FieldLink { Name = "Patient Name", DataType = "XPN", Usage = UsageType.O });
            profile.Segments.Add("PID", pid);

            var adt = new MessageDefinition { MsgType = "ADT", EventType = "A01", MsgStructID = "ADT_A01", TriggerEvent = "ADT_A01", EventDesc = "Admit/visit notification" };
            adt.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>
            {
                new SegmentGroupOrSegmentLink(new SegmentLink { Name = "MSH", Usage = UsageType.R, Min = "1", Max = "1" }),
                new SegmentGroupOrSegmentLink(new SegmentLink { Name = "PID", Usage = UsageType.R, Min = "1", Max = "1" })
            };
            profile.Messages.Add("ADT_A01", adt);
            // ADT_A04 reuses ADT_A01's list object, not a copy. A change to one message's segment
            // list, made for example in an AddProfile callback, also shows in the other.
            profile.Messages.Add("ADT_A04", new MessageDefinition { MsgType = "ADT", EventType = "A04", MsgStructID = "ADT_A04", TriggerEvent = "ADT_A04", EventDesc = "Register a patient", SegmentGroupOrSegmentReferences = adt.SegmentGroupOrSegmentReferences });
            // The flow lists A04 first, then A01.
            profile.MessageFlows.Add(new MessageFlow { MessageTypes = new List<string> { "ADT_A04", "ADT_A01" } });
            return profile;
        }
    }
}
