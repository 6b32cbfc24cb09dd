/*
 * Defines the service contract for reading and saving HL7 specification packages, together with
 * the parameter and result objects that carry each call. Every object writes and reads its own
 * XML. Each parameter class derives from CallParam, names its operation and builds a parameter
 * string for logging. Its reader takes attributes from the start tag, consumes that tag, lets
 * base.ReadXml read the inherited content, then loops over child elements and skips any it does
 * not know. A caller can give the location either as separate LibraryPath and RootName values or
 * as one combined path that LibraryItemPath splits apart. Each result class writes its package
 * either inside a SpecificationPackage element or, when CheckForOldSerialization says so, as the
 * package's own XML with no wrapper.
 */
using System;
using System.ServiceModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Server.Interface;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface.HL7
{
    #region GetSpecificationPackageParam

    /// <summary>
    /// Defines a <see cref="GetSpecificationPackage(GetSpecificationPackageParam)"/> method call parameter.
    /// </summary>
    public class GetSpecificationPackageParam : CallParam, IXmlSerializable
    {
        #region Constants
        //--------------------------------------------------------------------

        public const string XML_ATTRIBUTE_LIBRARY_PATH      = "LibraryPath";
        public const string XML_ATTRIBUTE_ROOT_NAME         = "RootName";
        /// <summary>
        /// The "Path" name appears twice, once for an attribute on the start tag and once for a
        /// child element. The element is read later, so it overrides whatever the attribute set.
        /// </summary>
        public const string XML_ATTRIBUTE_PATH              = "Path";
        public const string XML_ELEMENT_LIBRARY_DOCUMENT    = "LibraryDocument";
        public const string XML_ELEMENT_PATH                = "Path";

        #endregion

        #region Properties
        //--------------------------------------------------------------------

        public string LibraryPath { get; set; }

        /// <summary>
        /// RootName is paired with LibraryPath. ReadXml may fill both from a single combined path
        /// instead of from their own attributes.
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// ReadXml can build this object from a path alone, giving it an empty id, the path's Name
        /// and the HL7SpecificationPackage type.
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }

        #endregion

        #region Constructors/Finalizers
        //--------------------------------------------------------------------

        public GetSpecificationPackageParam() { }

        /// <summary>
        /// Stores the values as given, with no checks. The context goes to CallParam.
        /// </summary>
        public GetSpecificationPackageParam(
            CallContext context,
            string libraryPath,
            string rootName,
            LibraryDocument libraryDocument)
            : base(context)
        {
            LibraryPath     = libraryPath;
            RootName        = rootName;
            LibraryDocument = libraryDocument;
        }

        #endregion

        #region Methods
        //--------------------------------------------------------------------

        public override string GetName()
        {
            // Must match the IServerService operation that this parameter belongs to.
            return "GetSpecificationPackage";
        }

        public override string GetParameters()
        {
            // The document is shown only as "object" or "null", so logging never serializes it.
            // For example, "Lib", "Root" and no document give
            // "LibraryPath=Lib;RootName=Root;LibraryDocument=null".
            return string.Format(
                "LibraryPath={0};RootName={1};LibraryDocument={2}",
                LibraryPath,
                RootName,
                ((LibraryDocument != null) ? "object" : "null"));
        }

        /// <summary>
        /// Override that gives base-class code the library this call targets.
        /// </summary>
        public override string GetLibraryPath()
        {
            return LibraryPath;
        }

        #region IXmlSerializable Members

        public override System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is given.
            return (null);
        }

        public override void ReadXml(XmlReader reader)
        {
            // MoveToContent skips whitespace and declarations. If the reader is not then on an
            // element, nothing is read and every property keeps its current value.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Must be captured before ReadStartElement. A self-closing tag has no end tag, so
                // calling ReadEndElement on it later would fail.
                bool isEmptyElement = reader.IsEmptyElement;

                // Attributes can only be read while the reader is still on the start tag.
                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                RootName    = reader[XML_ATTRIBUTE_ROOT_NAME];
                // When LibraryPath is missing or empty, the location comes from the combined Path
                // attribute. A document is then made from the item's Name, since no document
                // element has been read yet.
                if (string.IsNullOrEmpty(LibraryPath))
                {
                    LibraryItemPath itemPath = new LibraryItemPath(reader[XML_ATTRIBUTE_PATH], true);
                    LibraryPath     = itemPath.LibraryPath;
                    RootName        = itemPath.RootName;
                    LibraryDocument = new LibraryDocument(string.Empty, itemPath.Name, DocumentPackageType.HL7SpecificationPackage);
                }

                // Moves past the start tag, so the reader is positioned on the first child, the
                // end tag or the next sibling.
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Inherited CallParam content is read before the loop, so it is expected ahead
                    // of this class's own child elements.
                    base.ReadXml(reader);

                    // The loop stops at the first node that is not an element, which is normally
                    // this element's end tag.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // A full LibraryDocument element replaces any document built from the Path
                        // attribute. When several document-setting elements appear, the last one
                        // wins.
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
                        {
                            LibraryDocument = new LibraryDocument();
                            LibraryDocument.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_PATH)
                        {
                            // A Path child element overrides the location and document that came
                            // from the attributes.
                            LibraryItemPath itemPath    = new LibraryItemPath(reader.ReadElementString(), true);
                            LibraryPath                 = itemPath.LibraryPath;
                            RootName                    = itemPath.RootName;
                            LibraryDocument = new LibraryDocument(string.Empty, itemPath.Name, DocumentPackageType.HL7SpecificationPackage);
                        }
                        else
                        {
                            // Unknown children are skipped whole, so extra elements do not stop
                            // parsing.
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag. This runs only for non-empty elements, because of
                    // the flag captured earlier.
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Attributes have to be written before the base class or XmlUtil writes any child
            // content. Only the separate LibraryPath and RootName form is written, never the
            // combined Path.
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, RootName);

            base.WriteXml(writer);

            // The document element is left out when there is no document. The reader then keeps
            // whatever its attribute fallback produced.
            if (LibraryDocument != null)
            {
                XmlUtil.WriteXmlSerializable<LibraryDocument>(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region GetSpecificSpecificationPackageVersionParam

    /// <summary>
    /// Defines a <see cref="GetSpecificSpecificationPackageVersion(GetSpecificSpecificationPackageVersionParam)"/> method call parameter.
    /// </summary>
    public class GetSpecificSpecificationPackageVersionParam : CallParam, IXmlSerializable
    {
        #region Constants
        //--------------------------------------------------------------------

        public const string XML_ELEMENT_VERSION = "Version";

        #endregion

        #region Properties
        //--------------------------------------------------------------------

        public DocumentVersion Version { get; set; }

        #endregion

        #region Constructors/Finalizers
        //--------------------------------------------------------------------

        public GetSpecificSpecificationPackageVersionParam() { }

        /// <summary>
        /// Stores the version as given. The context goes to CallParam.
        /// </summary>
        public GetSpecificSpecificationPackageVersionParam(
            CallContext context,
            DocumentVersion version)
            : base(context)
        {
            Version = version;
        }

        #endregion

        #region Methods
        //--------------------------------------------------------------------

        public override string GetName()
        {
            // Must match the IServerService operation that this parameter belongs to.
            return "GetSpecificSpecificationPackageVersion";
        }

        public override string GetParameters()
        {
            // Version is formatted with its ToString. A null version gives an empty value after
            // "Version=".
            return string.Format("Version={0}", Version);
        }

        #region IXmlSerializable Members

        public override System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// This parameter has no attributes, so the start tag is consumed right away.
        /// </summary>
        public override void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Inherited CallParam content comes first, before the Version child.
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_VERSION)
                        {
                            // Each Version element creates a new instance, so the last one in the
                            // document wins.
                            Version = new DocumentVersion();
                            Version.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Base content is written first to match the order ReadXml expects. The Version
            // element is written without a null check.
            base.WriteXml(writer);
            XmlUtil.WriteXmlSerializable<DocumentVersion>(writer, XML_ELEMENT_VERSION, Version);
        }

        #endregion

        #endregion
    }

    #endregion

    #region SaveSpecificationPackageParam

    /// <summary>
    /// Defines a <see cref="SaveSpecificationPackage(SaveSpecificationPackageParam)"/> method call parameter.
    /// </summary>
    public class SaveSpecificationPackageParam : CallParam, IXmlSerializable
    {
        #region Constants
        //--------------------------------------------------------------------

        public const string XML_ATTRIBUTE_LIBRARY_PATH          = "LibraryPath";
        /// <summary>
        /// Each location, commit type and comment value has both an attribute name and an element
        /// name. ReadXml accepts either form, and a child element read later overrides the
        /// attribute.
        /// </summary>
        public const string XML_ATTRIBUTE_ROOT_NAME             = "RootName";
        public const string XML_ATTRIBUTE_PARENT_PATH           = "ParentPath";
        public const string XML_ATTRIBUTE_COMMIT_VERSION_TYPE   = "CommitVersionType";
        public const string XML_ATTRIBUTE_COMMIT_COMMENT        = "CommitComment";
        public const string XML_ATTRIBUTE_ID                    = "Id";
        public const string XML_ATTRIBUTE_NAME                  = "Name";
        public const string XML_ATTRIBUTE_EXTENSION             = "Extension";
        public const string XML_ATTRIBUTE_TYPE                  = "Type";
        public const string XML_ELEMENT_LIBRARY_DOCUMENT        = "LibraryDocument";
        public const string XML_ELEMENT_SPECIFICATION_PACKAGE   = "SpecificationPackage";
        public const string XML_ELEMENT_PARENT_PATH             = "ParentPath";
        public const string XML_ELEMENT_COMMIT_VERSION_TYPE     = "CommitVersionType";
        public const string XML_ELEMENT_COMMIT_COMMENT          = "CommitComment";

        #endregion

        #region Properties
        //--------------------------------------------------------------------

        public string LibraryPath { get; set; }

        /// <summary>
        /// RootName is paired with LibraryPath. Both may be filled from a ParentPath value instead.
        /// </summary>
        public string RootName { get; set; }

        /// <summary>
        /// When this is not supplied, ReadXml can derive it from the package content.
        /// </summary>
        public LibraryDocument LibraryDocument { get; set; }

        /// <summary>
        /// The package content being saved.
        /// </summary>
        public SpecificationPackage SpecificationPackage { get; set; }

        /// <summary>
        /// ReadXml sets this to New when no value is found or the value does not parse.
        /// </summary>
        public ServerCommitVersionType CommitVersionType { get; set; }

        /// <summary>
        /// May be null when neither the attribute nor the element is present.
        /// </summary>
        public string CommitComment { get; set; }

        #endregion

        #region Constructors/Finalizers
        //--------------------------------------------------------------------

        public SaveSpecificationPackageParam() { }

        /// <summary>
        /// Stores every value as given, with no checks. The context goes to CallParam.
        /// </summary>
        public SaveSpecificationPackageParam(
            CallContext context,
            string libraryPath,
            string rootName,
            LibraryDocument libraryDocument,
            SpecificationPackage specificationPackage,
            ServerCommitVersionType commitVersionType,
            string commitComment)
            : base(context)
        {
            LibraryPath         = libraryPath;
            RootName            = rootName;
            LibraryDocument     = libraryDocument;
            SpecificationPackage = specificationPackage;
            CommitVersionType   = commitVersionType;
            CommitComment       = commitComment;
        }

        #endregion

        #region Methods
        //--------------------------------------------------------------------

        public override string GetName()
        {
            // Must match the IServerService operation that this parameter belongs to.
            return "SaveSpecificationPackage";
        }

        public override string GetParameters()
        {
            // Objects appear only as "object" or "null", while the enum and comment appear in
            // full. For example, a document, no package, New and "fix" give
            // "...;LibraryDocument=object;SpecificationPackage=null;CommitVersionType=New;CommitComment=fix".
            return string.Format(
                "LibraryPath={0};RootName={1};LibraryDocument={2};SpecificationPackage={3};CommitVersionType={4};CommitComment={5}",
                LibraryPath,
                RootName,
                ((LibraryDocument != null) ? "object" : "null"),
                ((SpecificationPackage != null) ? "object" : "null"),
                CommitVersionType.ToString(),
                CommitComment);
        }

        public override string GetLibraryPath()
        {
            return LibraryPath;
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Returning null is the usual IXmlSerializable answer when no schema is given.
        /// </summary>
        public override System.Xml.Schema.XmlSchema GetSchema()
        {
            return (null);
        }

        public override void ReadXml(XmlReader reader)
        {
            // If the reader is not on an element, nothing is read and every property keeps its
            // current value.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement, so that ReadEndElement is skipped for a
                // self-closing tag.
                bool isEmptyElement = reader.IsEmptyElement;

                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                RootName    = reader[XML_ATTRIBUTE_ROOT_NAME];
                // When LibraryPath is empty, the ParentPath attribute is split instead. The flag
                // passed here is false, while GetSpecificationPackageParam passes true. Unlike
                // that class, no document is built here.
                if (string.IsNullOrEmpty(LibraryPath))
                {
                    LibraryItemPath itemPath = new LibraryItemPath(reader[XML_ATTRIBUTE_PARENT_PATH], false);
                    LibraryPath     = itemPath.LibraryPath;
                    RootName        = itemPath.RootName;
                }
                // ServerCommitVersionType.New is passed as the fallback when the attribute is
                // missing or unparseable.
                CommitVersionType   = EnumUtil.TryParse<ServerCommitVersionType>(reader[XML_ATTRIBUTE_COMMIT_VERSION_TYPE], ServerCommitVersionType.New);
                CommitComment       = reader[XML_ATTRIBUTE_COMMIT_COMMENT];

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Inherited CallParam content is read before this class's own child elements.
                    base.ReadXml(reader);

                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_DOCUMENT)
                        {
                            LibraryDocument = new LibraryDocument();
                            // An explicit document element replaces any document derived from a
                            // package read earlier.
                            LibraryDocument.ReadXml(reader);
                        }
                        else if (reader.LocalName == XML_ELEMENT_SPECIFICATION_PACKAGE)
                        {
                            SpecificationPackage = new SpecificationPackage();
                            // The package is read first so that its stream can be examined just
                            // below.
                            SpecificationPackage.ReadXml(reader);

                            // The id and name are taken from the package stream only if no
                            // document has been read yet. A LibraryDocument element placed after
                            // the package still replaces the derived one.
                            if (LibraryDocument == null)
                            {
                                string id;
                                string name;
                                Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.GetSpecificationDefinitionIdAndName(
                                    SpecificationPackage.Stream,
                                    out id,
                                    out name);
                                LibraryDocument = new LibraryDocument(id, name, DocumentPackageType.HL7SpecificationPackage);
                            }
                        }
                        else if (reader.LocalName == XML_ELEMENT_PARENT_PATH)
                        {
                            // A ParentPath child overrides LibraryPath and RootName, including
                            // values taken from the attributes.
                            LibraryItemPath itemPath    = new LibraryItemPath(reader.ReadElementString(), false);
                            LibraryPath                 = itemPath.LibraryPath;
                            RootName                    = itemPath.RootName;
                        }
                        else if (reader.LocalName == XML_ELEMENT_COMMIT_VERSION_TYPE)
                        {
                            // Uses the same New fallback as the attribute form.
                            CommitVersionType = EnumUtil.TryParse<ServerCommitVersionType>(reader.ReadElementString(), ServerCommitVersionType.New);
                        }
                        else if (reader.LocalName == XML_ELEMENT_COMMIT_COMMENT)
                        {
                            // The element text overrides any comment taken from the attribute.
                            CommitComment = reader.ReadElementString();
                        }
                        else
                        {
                            // Unknown children are skipped whole, so extra elements do not stop
                            // parsing.
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag, only for non-empty elements.
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
            // Only the attribute forms of the location, commit type and comment are written. The
            // element forms and ParentPath are never produced here.
            writer.WriteAttributeString(XML_ATTRIBUTE_LIBRARY_PATH, LibraryPath);
            writer.WriteAttributeString(XML_ATTRIBUTE_ROOT_NAME, RootName);
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMIT_VERSION_TYPE, CommitVersionType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_COMMIT_COMMENT, CommitComment);

            base.WriteXml(writer);

            // Each object element is written only when it is set. On reading, a missing document
            // can be derived again from the package.
            if (LibraryDocument != null)
            {
                XmlUtil.WriteXmlSerializable<LibraryDocument>(writer, XML_ELEMENT_LIBRARY_DOCUMENT, LibraryDocument);
            }
            if (SpecificationPackage != null)
            {
                // The generic argument is DocumentPackage, so the package is written through that
                // type rather than as SpecificationPackage.
                XmlUtil.WriteXmlSerializable<DocumentPackage>(writer, XML_ELEMENT_SPECIFICATION_PACKAGE, SpecificationPackage);
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region GetSpecificationPackageResult

    /// <summary>
    /// Defines the <see cref="GetSpecificationPackage(GetSpecificationPackageParam)"/> method call result.
    /// </summary>
    public class GetSpecificationPackageResult : CallResult, IXmlSerializable
    {
        #region Constants
        //--------------------------------------------------------------------

        public const string XML_ELEMENT_SPECIFICATION_PACKAGE  = "SpecificationPackage";

        #endregion

        #region Properties
        //--------------------------------------------------------------------

        public SpecificationPackage SpecificationPackage { get; set; }

        #endregion

        #region Constructors/Finalizers
        //--------------------------------------------------------------------

        public GetSpecificationPackageResult() { }

        /// <summary>
        /// Builds a result holding the given package, which may be null.
        /// </summary>
        public GetSpecificationPackageResult(
            SpecificationPackage specificationPackage)
        {
            SpecificationPackage = specificationPackage;
        }

        #endregion

        #region Methods
        //--------------------------------------------------------------------

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is given.
            return (null);
        }

        /// <summary>
        /// Unlike the parameter readers, this reader makes no call to a base ReadXml. Only the
        /// wrapped SpecificationPackage child is recognised, and everything else is skipped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SPECIFICATION_PACKAGE)
                        {
                            // The last SpecificationPackage element in the document wins.
                            SpecificationPackage = new SpecificationPackage();
                            SpecificationPackage.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag, only for non-empty elements.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // When CheckForOldSerialization returns true for this version string, the older
            // unwrapped layout is written and the method stops there.
            if (CheckForOldSerialization("3.0.11000.0"))
            {
                WriteXmlOld(writer);
                return;
            }
            // Writes the package inside a SpecificationPackage element, which is the form ReadXml
            // looks for.
            XmlUtil.WriteXmlSerializable<SpecificationPackage>(writer, XML_ELEMENT_SPECIFICATION_PACKAGE, SpecificationPackage);
        }

        /// <summary>
        /// Writes the package's own XML straight into the result element, with no wrapper. Nothing
        /// is written when there is no package.
        /// </summary>
        private void WriteXmlOld(XmlWriter writer)
        {
            if (SpecificationPackage != null)
            {
                SpecificationPackage.WriteXml(writer);
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region GetSpecificSpecificationPackageVersionResult

    /// <summary>
    /// Defines the <see cref="GetSpecificSpecificationPackageVersion(GetSpecificSpecificationPackageVersionParam)"/> method call result.
    /// </summary>
    public class GetSpecificSpecificationPackageVersionResult : CallResult, IXmlSerializable
    {
        #region Constants
        //--------------------------------------------------------------------

        public const string XML_ELEMENT_SPECIFICATION_PACKAGE = "SpecificationPackage";

        #endregion

        #region Properties
        //--------------------------------------------------------------------

        public SpecificationPackage SpecificationPackage { get; set; }

        #endregion

        #region Constructors/Finalizers
        //--------------------------------------------------------------------

        public GetSpecificSpecificationPackageVersionResult() { }

        /// <summary>
        /// Builds a result holding the given package, which may be null.
        /// </summary>
        public GetSpecificSpecificationPackageVersionResult(SpecificationPackage specificationPackage)
        {
            SpecificationPackage = specificationPackage;
        }

        #endregion

        #region Methods
        //--------------------------------------------------------------------

        #region IXmlSerializable Members

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            // Returning null is the usual IXmlSerializable answer when no schema is given.
            return (null);
        }

        /// <summary>
        /// Same layout as GetSpecificationPackageResult: no base content, one wrapped package, and
        /// other children skipped.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                bool isEmptyElement = reader.IsEmptyElement;

                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_SPECIFICATION_PACKAGE)
                        {
                            SpecificationPackage = new SpecificationPackage();
                            // The last SpecificationPackage element in the document wins.
                            SpecificationPackage.ReadXml(reader);
                        }
                        else
                        {
                            reader.Skip();
                        }
                    }

                    // Consumes the closing tag, only for non-empty elements.
                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Uses the same version check as GetSpecificationPackageResult to choose between the
            // wrapped and the unwrapped form.
            if (CheckForOldSerialization("3.0.11000.0"))
            {
                WriteXmlOld(writer);
                return;
            }
            // Writes the package inside a SpecificationPackage element, which is the form ReadXml
            // looks for.
            XmlUtil.WriteXmlSerializable<SpecificationPackage>(writer, XML_ELEMENT_SPECIFICATION_PACKAGE, SpecificationPackage);
        }

        /// <summary>
        /// Writes the package's own XML with no wrapper element, and nothing when there is no
        /// package.
        /// </summary>
        private void WriteXmlOld(XmlWriter writer)
        {
            if (SpecificationPackage != null)
            {
                SpecificationPackage.WriteXml(writer);
            }
        }

        #endregion

        #endregion
    }

    #endregion

    #region IServerService

    /// <summary>
    /// Provides a contract for the services offered by the server.
    /// </summary>
    [ServiceContract(Namespace = "Almevan.Server.Interface.HL7")]
    public interface IServerService
    {
        /// <summary>
        /// Returns the package found at the location and document named in the parameter. Failures
        /// are declared as ServerFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetSpecificationPackageResult GetSpecificationPackage(GetSpecificationPackageParam param);

        /// <summary>
        /// Returns the package for the version given in the parameter. Failures are declared as
        /// ServerFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetSpecificSpecificationPackageVersionResult GetSpecificSpecificationPackageVersion(GetSpecificSpecificationPackageVersionParam param);

        /// <summary>
        /// Saves the package with the given commit type and comment. It returns the shared
        /// SaveDocumentPackageResult rather than a type specific to HL7.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        SaveDocumentPackageResult SaveSpecificationPackage(SaveSpecificationPackageParam param);
    }

    #endregion
}
