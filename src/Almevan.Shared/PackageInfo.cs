/*
 * Identifies what kind of Open Packaging Conventions package a file or stream holds by reading its
 * /packageInfo.xml part into a PackageInfo through IXmlSerializable. The static GetPackageType
 * overloads chain path to stream to package to part, and return NA when any step finds nothing.
 * WriteXml and ReadXml use the same two attribute names, so a written part reads back, and
 * GetVersion is then used to reject packages whose Version sorts after the one the caller handles.
 */
using Almevan.Shared.Resources;
using Almevan.Shared.Util;
using DocumentFormat.OpenXml.ExtendedProperties;
using System;
using System.IO;
using System.IO.Packaging;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Almevan.Shared
{
    public class PackageInfo : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_PACKAGE_TYPE = "PackageType";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string CURRENT_VERSION = "1.0";
        public const string PATH_PACKAGE_INFO_FILE = "/packageInfo.xml";

        // gets package version
        private string _version = CURRENT_VERSION;
        public string Version { get { return _version; } }

        public PackageInfo() { }

        public PackageInfo(PackageType packageType)
        {
            PackageType = packageType;
        }

        public PackageType PackageType { get; set; }

        /// <summary>
        /// The check uses string.Compare, not a number comparison: Version "1.0" against handled
        /// "1.0" gives 0 and passes, while "2.0" against "1.0" is positive and throws
        /// UnhandledVersion. A null Version, which ReadXml leaves when the attribute is absent,
        /// sorts first and passes.
        /// </summary>
        public void GetVersion(string handledVersion)
        {
            if (string.Compare(Version, handledVersion) > 0)
                throw new PackageException(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblPackageInfoUnhandledVersion"), 
                    ApplicationContext.Instance.ApplicationDisplayName), PackageExceptionType.UnhandledVersion);
        }

        /// <summary>
        /// Call this method to get the package type from the file given in parameter
        /// </summary>
        /// <param name="pathSource">Source path</param>
        /// <returns>Package type if found. NA otherwise</returns>
        public static PackageType GetPackageType(string pathSource)
        {
            //Check if the file specified in parameter exists
            PackageType retVal = PackageType.NA;
            if (!String.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                // The file is read-only but opened with FileShare.ReadWrite, so it can still be
                // read while another process has it open for writing.
                using (FileStream pkgStream = File.Open(pathSource, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    retVal = GetPackageType(pkgStream);
            }
            return retVal;
        }

        /// <summary>
        /// Call this method to get the package information from the file given in parameter
        /// </summary>
        public static PackageType GetPackageType(Stream stream)
        {
            PackageType packageType = PackageType.NA;
            if (stream != null)
            {
                using (Package package = Package.Open(stream, FileMode.Open, FileAccess.Read))
                {
                    // see if a package information file is present
                    PackagePart pkgPartPackageInfo = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri(PATH_PACKAGE_INFO_FILE));
                    // With no part there is no PackageInfo, and the type falls back to NA.
                    PackageInfo pkgInfo = (pkgPartPackageInfo != null ? pkgPartPackageInfo.GetStream().GetObjectFromStream<PackageInfo>() : null);
                    packageType = (pkgInfo != null ? pkgInfo.PackageType : PackageType.NA);
                }
            }
            return packageType;
        }

        public XmlSchema GetSchema() { return null; }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // This flag is saved before ReadStartElement moves past the element: a
                // self-closing element has no end tag, so ReadEndElement must run only when the
                // flag is false.
                bool isEmptyElement = reader.IsEmptyElement;

                // Get Package type
                // USH10-13329 backward compatibility with old package named: SpecificationDefinitionV3
                PackageType = reader[XML_ATTRIBUTE_PACKAGE_TYPE] == "SpecificationDefinitionV3" ? PackageType.SpecificationDefinitionXml : EnumUtil.TryParse(reader[XML_ATTRIBUTE_PACKAGE_TYPE], PackageType.NA);
                _version = reader[XML_ATTRIBUTE_VERSION];

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // Child elements are skipped so that the reader ends just past this element.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                        reader.Skip();
                    reader.ReadEndElement();
                }

            }
        }

        /// <summary>
        /// Only attributes are written here, because the serializer calling this method writes the
        /// enclosing element.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            // Write attributes
            writer.WriteAttributeString(XML_ATTRIBUTE_PACKAGE_TYPE, PackageType.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, Version);
        }
    }
}
