/*
 * Static helpers build a System.Xml.Schema object model piece by piece. CreateSchema makes the
 * schema with its namespace prefixes, an optional import and an appinfo annotation carrying
 * BizTalk reference and schemaInfo markup. CreateRootElement adds a top-level element whose
 * anonymous complex type wraps a sequence. The other methods create simple and complex types and
 * attach restrictions, facets and sequences to them. Most builders return the new child so the
 * caller can keep filling it, and the type factories never add their types to a schema's Items, so
 * the caller must do that.
 */
namespace Almevan.Connectors.BizTalk.Util
{
    using Almevan.Connectors;
    using System.Collections.Generic;
    using System.Diagnostics;    
    using System.Text;
    using System.Xml;
    using System.Xml.Schema;

    public class XmlSchemaUtil
    {
        /// <summary>
        /// The XML Schema namespace, bound to the xs prefix and used as the fallback namespace for
        /// base type names when the caller gives none.
        /// </summary>
        private const string SCHEMA_BASE_NAMESPACE = "http://www.w3.org/2001/XMLSchema";
        private const string SCHEMA_BIZTALK_NAMESPACE = "http://schemas.microsoft.com/BizTalk/2003";
        /// <summary>
        /// Both this and the next constant are written as the standards_version and document_type
        /// attributes of b:schemaInfo on every schema CreateSchema builds.
        /// </summary>
        private const string SCHEMA_STANDARD_VERSION = "HL7.DBVersion.1_5";
        private const string SCHEMA_DOCUMENT_TYPE = "HL7 2X Schema";

        public static XmlSchema CreateSchema(string targetNamespace, string rootReference)
        {
            // Passing nulls means no import, no ns0 prefix and no b:references element are
            // produced.
            return XmlSchemaUtil.CreateSchema(targetNamespace, rootReference, null, null, null);
        }
        public static XmlSchema CreateSchema(string targetNamespace, string rootReference, string importNamespace, string importSchemaLocation, List<string> referenceNamespaces)
        {
            XmlSchema xmlSchema = new XmlSchema();
            // The empty prefix makes the target namespace the default namespace in the serialized
            // schema.
            xmlSchema.Namespaces.Add(string.Empty, targetNamespace);
            xmlSchema.Namespaces.Add("b", SCHEMA_BIZTALK_NAMESPACE);
            xmlSchema.TargetNamespace = targetNamespace;
            xmlSchema.Namespaces.Add("xs", SCHEMA_BASE_NAMESPACE);
            XmlSchemaAnnotation xmlSchemaAnnotation = new XmlSchemaAnnotation();
            // The annotation goes into Items before anything else, so it serializes ahead of
            // elements that CreateRootElement adds later.
            xmlSchema.Items.Add(xmlSchemaAnnotation);
            XmlSchemaAppInfo xmlSchemaAppInfo = new XmlSchemaAppInfo();
            xmlSchemaAnnotation.Items.Add(xmlSchemaAppInfo);

            // An import is written only when both namespace and location are non-empty; if either
            // is missing, neither the import nor the ns0 prefix appears.
            if (!string.IsNullOrEmpty(importNamespace) && !string.IsNullOrEmpty(importSchemaLocation))
            {
                xmlSchema.Namespaces.Add("ns0", importNamespace);

                XmlSchemaImport import = new XmlSchemaImport();
                import.Namespace = importNamespace;
                import.SchemaLocation = importSchemaLocation;

                xmlSchema.Includes.Add(import);                    
            }

            // The XmlDocument only acts as a factory for the appinfo nodes, which are never
            // appended to it.
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlSchemaInfoNode = null;
            XmlNode referencesInfoNode = null;
            // need to create the reference block preceeding the schemaInfo                                    
            //<xs:annotation>
            //    <xs:appinfo>
            //        <b:references>
            //            <b:reference targetNameSpace="urn:HL7.MDMD2.v1_2.hl7v2x_mdmt102" />
            //        </b:references>
            //        <b:schemaInfo standards_version="HL7.MDBVersion.1_0" document_type="HL7 2X Schema" root_reference="hl7v2x_mdmt102" />
            //    </xs:appinfo>
            //</xs:annotation>
            if (referenceNamespaces != null && referenceNamespaces.Count > 0)
            {
                // For a null or empty list this is skipped, referencesInfoNode stays null, and the
                // first Markup entry below is null.
                referencesInfoNode = xmlDocument.CreateElement("b:references", SCHEMA_BIZTALK_NAMESPACE);
                foreach (string referenceNamespace in referenceNamespaces)
                {
                    XmlNode referenceInfoNode = xmlDocument.CreateElement("b:reference", SCHEMA_BIZTALK_NAMESPACE);
                
                    // The attribute is created without a namespace, so it serializes unprefixed.
                    XmlAttribute referenceAttribute = xmlDocument.CreateAttribute("targetNameSpace");
                    referenceAttribute.Value = referenceNamespace;
                
                    referenceInfoNode.Attributes.Append(referenceAttribute);
                    referencesInfoNode.AppendChild(referenceInfoNode);
                }
            }

            xmlSchemaInfoNode = xmlDocument.CreateElement("b:schemaInfo", SCHEMA_BIZTALK_NAMESPACE);

            XmlAttribute standardsVersionAttribute = xmlDocument.CreateAttribute("standards_version");
            standardsVersionAttribute.Value = SCHEMA_STANDARD_VERSION;

            xmlSchemaInfoNode.Attributes.Append(standardsVersionAttribute);

            XmlAttribute documentTypeAttribute = xmlDocument.CreateAttribute("document_type");
            documentTypeAttribute.Value = SCHEMA_DOCUMENT_TYPE;
            xmlSchemaInfoNode.Attributes.Append(documentTypeAttribute);

            XmlAttribute versionAttribute = xmlDocument.CreateAttribute("version");
            versionAttribute.Value = string.Format("{0}.2.0", ConnectorContext.Instance.ConnectorVersion);
            xmlSchemaInfoNode.Attributes.Append(versionAttribute);

            // With a null or empty rootReference the root_reference attribute is left out
            // entirely.
            if (!string.IsNullOrEmpty(rootReference))
            {
                // mdmt102 represents the root element
                // root_reference="mdmt102"
                XmlAttribute schemaRootReferenceAttribute = xmlDocument.CreateAttribute("root_reference");
                schemaRootReferenceAttribute.Value = rootReference;

                xmlSchemaInfoNode.Attributes.Append(schemaRootReferenceAttribute);                
            }

            // The references block comes first and schemaInfo second, which matches the layout
            // shown in the comment above.
            xmlSchemaAppInfo.Markup = new XmlNode[] { referencesInfoNode, xmlSchemaInfoNode };

            return xmlSchema;
        }
        /// <summary>
        /// Adds a global element with an anonymous complex type and returns its sequence for the
        /// caller to fill. rootElementName is used as given and not sanitized here.
        /// </summary>
        public static XmlSchemaSequence CreateRootElement(XmlSchema xmlSchema, string rootElementName)
        {
            XmlSchemaElement xmlSchemaElement = new XmlSchemaElement();
            XmlSchemaComplexType xmlSchemaComplexType = new XmlSchemaComplexType();

            xmlSchemaElement.Name = rootElementName;
            xmlSchemaElement.SchemaType = xmlSchemaComplexType;

            XmlSchemaSequence xmlSchemaSequence = new XmlSchemaSequence ();

            xmlSchemaComplexType.Particle = xmlSchemaSequence;
            
            xmlSchema.Items.Add (xmlSchemaElement);

            return xmlSchemaSequence;
        }
        /// <summary>
        /// Keeps only ASCII digits, letters and underscores, dropping everything else, including
        /// non-ASCII letters. For example, "PID-3.1 Name" becomes "PID31Name". Null or empty input
        /// returns an empty string.
        /// </summary>
        public static string GetSanitizedName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                StringBuilder sanitizedName = new StringBuilder();
                // 0-9
                // A-Z
                // a-z
                foreach (char character in name)
                {
                    if ((character >= '0' && character <= '9') || (character >= 'A' && character <= 'Z') || (character >= 'a' && character <= 'z') || character == '_')
                    {
                        sanitizedName.Append(character);
                    }                    
                }
                // Input made only of dropped characters yields an empty name; the assertion
                // reports that only in debug builds, and release builds return the empty string.
                Debug.Assert(!string.IsNullOrEmpty(sanitizedName.ToString()), string.Format("Invalid XML element name. [{0}]", name));
                return sanitizedName.ToString();
            }
            return string.Empty;
        }

        public static XmlSchemaSimpleType CreateSimpleType(string name)
        {
            // The name is assigned as given, including null, which leaves the type anonymous.
            return new XmlSchemaSimpleType () { Name = name };
        }
        public static XmlSchemaComplexType CreateComplexType(string name)
        {
            XmlSchemaComplexType complexType = new XmlSchemaComplexType ();
            // A null or empty name leaves the complex type anonymous, so it can be used inline as
            // an element's SchemaType.
            if (!string.IsNullOrEmpty(name))
            {
                complexType.Name = name;
            }
            return complexType;
        }
        public static XmlQualifiedName GetQualifiedName(string baseType, string baseTypeNamespace = null)
        {
            // An empty namespace is treated like null; for example, GetQualifiedName("string")
            // resolves to string in the XML Schema namespace.
            return new XmlQualifiedName(baseType, !string.IsNullOrEmpty(baseTypeNamespace)? baseTypeNamespace : SCHEMA_BASE_NAMESPACE);
        }
        public static XmlSchemaSimpleTypeRestriction AddSimpleTypeRestriction(XmlSchemaSimpleType simpleType, string baseType, string baseTypeNamespace = null)
        {
            XmlSchemaSimpleTypeRestriction restriction = new XmlSchemaSimpleTypeRestriction ();
            // An empty baseType leaves BaseTypeName unset. In every case the restriction replaces
            // any Content already on simpleType.
            if (!string.IsNullOrEmpty(baseType))
            {
                restriction.BaseTypeName = new XmlQualifiedName(baseType, !string.IsNullOrEmpty(baseTypeNamespace) ? baseTypeNamespace : SCHEMA_BASE_NAMESPACE);
            }
            simpleType.Content = restriction;

            return restriction;
        }
        /// <summary>
        /// Each call appends one enumeration facet, and duplicate values are not checked.
        /// </summary>
        public static void AddSimpleTypeRestrictionEnumerationValue(XmlSchemaSimpleTypeRestriction restriction, string value)
        {
            XmlSchemaEnumerationFacet enumerationFacet = new XmlSchemaEnumerationFacet ();
            enumerationFacet.Value = value;
            restriction.Facets.Add (enumerationFacet);
        }
        public static void AddSimpleTypeRestrictionPreserveWhiteSpace(XmlSchemaSimpleTypeRestriction restriction)
        {
            XmlSchemaWhiteSpaceFacet whiteSpaceFacet = new XmlSchemaWhiteSpaceFacet ();
            whiteSpaceFacet.Value = "preserve";
            restriction.Facets.Add(whiteSpaceFacet);
        }
        /// <summary>
        /// The pattern facet is added before the optional whitespace facet, so the facets appear in
        /// that order.
        /// </summary>
        public static void AddSimpleTypeRestrictionPatternFacet(XmlSchemaSimpleTypeRestriction restriction, string pattern, bool preserveWhiteSpace)
        {
            XmlSchemaPatternFacet xmlSchemeCharacterSetPatternFacet = new XmlSchemaPatternFacet();
            xmlSchemeCharacterSetPatternFacet.Value = pattern;

            restriction.Facets.Add(xmlSchemeCharacterSetPatternFacet);

            if (preserveWhiteSpace)
            {
                AddSimpleTypeRestrictionPreserveWhiteSpace(restriction);
            }
        }
        public static XmlSchemaSequence AddComplexTypeSequence(XmlSchemaComplexType complexType)
        {
            XmlSchemaSequence complexTypeSequence = new XmlSchemaSequence();
            // Assigning the particle replaces any sequence or other particle the complex type
            // already had.
            complexType.Particle = complexTypeSequence;
            return complexTypeSequence;
        }

    }
}
