using System;
using System.Collections.Generic;
using System.IO;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;
using Adapter = Almevan.ServerAdapter.Adapter;

namespace Almevan.Tests
{
    /// <summary>
    /// A local document library (library.cxl in a temporary folder) holding one small HL7 v2.5 profile:
    /// ADT^A01 with MSH (fields 1 to 12) and PID (PID-3 required, PID-5 optional), all of data type ST.
    /// The library becomes the one the programs use until it is disposed.
    /// </summary>
    public sealed class ProfileLibrary : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "library_" + Guid.NewGuid().ToString("N"));

        public ProfileLibrary()
        {
            Directory.CreateDirectory(_folder);
            string libraryPath = Path.Combine(_folder, "library.cxl");
            using (Stream stream = File.Create(libraryPath))
            {
                LibraryUtil.SaveLibraryXml(stream, new Library());
            }
            Adapter.Instance.SetLocalLibraryPath(libraryPath);

            Library library = DocumentLibraryUtil.ReuseOrGetLibrary();
            LibraryFolder folder = DocumentLibraryUtil.CreateFolder(library, null, "Profiles");
            Document = DocumentLibraryUtil.AddDocumentPackageToFolder(library, folder, library.GetNextId(), "adt.cxp", new SpecificationPackage(new SpecificationPackage(CreateProfile()).GetStream()), true);
        }

        /// <summary>
        /// Gets the library document of the profile.
        /// </summary>
        public LibraryDocument Document { get; }

        public void Dispose()
        {
            Adapter.Instance.ResetLocalLibraryPath();
            Directory.Delete(_folder, true);
        }

        private static SpecificationDefinition CreateProfile()
        {
            var profile = new SpecificationDefinition { HL7Version = "2.5" };
            profile.Fields.Add("ST", new FieldDefinition { DataType = "ST", Name = "String Data", BasicType = BasicDataType.String });

            var msh = new SegmentDefinition { Name = "MSH", SegmentId = "MSH", LongName = "Message Header", FieldReferences = new List<FieldLink>() };
            string[] mshFields = { "Field Separator", "Encoding Characters", "Sending Application", "Sending Facility", "Receiving Application", "Receiving Facility", "Date/Time Of Message", "Security", "Message Type", "Message Control ID", "Processing ID", "Version ID" };
            foreach (string name in mshFields)
            {
                msh.FieldReferences.Add(new FieldLink { Name = name, DataType = "ST", Usage = UsageType.R });
            }
            profile.Segments.Add("MSH", msh);

            var pid = new SegmentDefinition { Name = "PID", SegmentId = "PID", LongName = "Patient Identification", FieldReferences = new List<FieldLink>() };
            pid.FieldReferences.Add(new FieldLink { Name = "Set ID - PID", DataType = "ST", Usage = UsageType.O });
            pid.FieldReferences.Add(new FieldLink { Name = "Patient ID", DataType = "ST", Usage = UsageType.O });
            pid.FieldReferences.Add(new FieldLink { Name = "Patient Identifier List", DataType = "ST", Usage = UsageType.R });
            pid.FieldReferences.Add(new FieldLink { Name = "Alternate Patient ID - PID", DataType = "ST", Usage = UsageType.O });
            pid.FieldReferences.Add(new FieldLink { Name = "Patient Name", DataType = "ST", Usage = UsageType.O });
            profile.Segments.Add("PID", pid);

            var adt = new MessageDefinition { MsgType = "ADT", EventType = "A01", MsgStructID = "ADT_A01", TriggerEvent = "ADT_A01", EventDesc = "Admit/visit notification" };
            adt.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>
            {
                new SegmentGroupOrSegmentLink(new SegmentLink { Name = "MSH", Usage = UsageType.R, Min = "1", Max = "1" }),
                new SegmentGroupOrSegmentLink(new SegmentLink { Name = "PID", Usage = UsageType.R, Min = "1", Max = "1" })
            };
            profile.Messages.Add("ADT_A01", adt);
            return profile;
        }
    }
}
