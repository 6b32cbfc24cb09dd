/*
 * Represents a server license record that can travel either as one semicolon-separated string or
 * as XML attributes. The string constructor parses the fields by position, GetContent rebuilds
 * that string, and ReadXml and WriteXml map the same fields to attributes. In both forms the
 * ServerValidation flag is written only when false, and reading falls back to true when it is
 * absent. GetServerId builds an identifier from the machine name, port, guid and count.
 */
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared
{
    public class ServerLicense : IXmlSerializable
    {
        #region Constants

        public const string XML_ATTRIBUTE_MACHINE_NAME = "MachineName";
        public const string XML_ATTRIBUTE_PORT = "Port";
        public const string XML_ATTRIBUTE_GUID = "Guid";
        public const string XML_ATTRIBUTE_COUNT = "Count";
        public const string XML_ATTRIBUTE_KEY = "Key";
        public const string XML_ATTRIBUTE_LIMIT_DATE_TICKS = "LimitDateTicks";
        public const string XML_ATTRIBUTE_SERVER_VALIDATION = "ServerValidation";

        #endregion Constants

        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public ServerLicense()
        {
            this.ServerValidation = true;
        }
        public ServerLicense(string content)
        {
            // With null or empty content nothing is assigned, so ServerValidation stays false
            // here, unlike the parameterless constructor which sets it true.
            if (!string.IsNullOrEmpty(content))
            {
                // Fields are taken by position and missing trailing fields get empty strings or
                // zero; e.g. "srv;80;g;2" sets MachineName srv, Port 80, Guid g, Count 2, an empty
                // Key, zero ticks and ServerValidation true.
                string[] pieces = content.Split(';');
                this.MachineName = pieces.Length > 0 ? pieces[0] : string.Empty;
                this.Port = pieces.Length > 1 ? FormatUtil.TryParseInt(pieces[1]) : 0;
                this.Guid = pieces.Length > 2 ? pieces[2] : string.Empty;
                this.Count = pieces.Length > 3 ? FormatUtil.TryParseInt(pieces[3]) : 0;
                this.Key = pieces.Length > 4 ? pieces[4] : string.Empty;
                this.LimitDateTicks = pieces.Length > 5 ? FormatUtil.TryParseLong(pieces[5]) : 0;
                this.ServerValidation = pieces.Length > 6 ? FormatUtil.TryParseBool(pieces[6], true) : true;
            }
        }

        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties
        public string MachineName { get; set; }
        public int Port { get; set; }
        public string Guid { get; set; }
        public int Count { get; set; }
        public string Key { get; set; }
        public long LimitDateTicks { get; set; }
        public bool ServerValidation { get; set; }
        /// <summary>
        /// Interprets the stored count as DateTime ticks, so zero gives DateTime.MinValue.
        /// </summary>
        public DateTime LimitDate { get { return new DateTime(LimitDateTicks); } }
        #endregion Properties

        //********************************
        //***  Private Functions       ***
        //********************************
        #region Private Functions

        public string GetServerId()
        {
            // The machine name is Base64-encoded from its code page 1252 bytes, so the only dashes
            // in the result are the separators added below; an empty name gives an empty first
            // part, e.g. "-0--0" for a blank license.
            string machineNameConverted = !string.IsNullOrEmpty(MachineName) ? Convert.ToBase64String(Encoding.GetEncoding(1252).GetBytes(this.MachineName)) : string.Empty;
            return string.Format("{0}-{1}-{2}-{3}", machineNameConverted, Port, Guid, Count);
        }

        public string GetContent()
        {
            // Follows the string constructor's field order; the seventh field is appended only
            // when ServerValidation is false, e.g. "srv;80;g;2;k;5;False", so a license with
            // validation on produces six fields and parses back to true.
            return string.Format("{0};{1};{2};{3};{4};{5}{6}", MachineName, Port, Guid, Count, Key, LimitDateTicks, !ServerValidation ? ";" + ServerValidation.ToString() : "");
        }
        #endregion
        //********************************
        //***  Public Functions ***
        //********************************
        #region Public Functions

        //-- Convert the attributes and elements into values used by the class --//
        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                // Captured before ReadStartElement moves past the start tag, since a self-closing
                // element has no end tag to read.
                bool isEmptyElement = reader.IsEmptyElement;
                this.MachineName = reader[XML_ATTRIBUTE_MACHINE_NAME];
                this.Port = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_PORT]);
                this.Guid = reader[XML_ATTRIBUTE_GUID];
                this.Count = FormatUtil.TryParseInt(reader[XML_ATTRIBUTE_COUNT]);
                this.Key = reader[XML_ATTRIBUTE_KEY];
                this.LimitDateTicks = FormatUtil.TryParseLong(reader[XML_ATTRIBUTE_LIMIT_DATE_TICKS]);
                // An absent attribute falls back to true, mirroring WriteXml, which omits it when
                // validation is on.
                this.ServerValidation = FormatUtil.TryParseBool(reader[XML_ATTRIBUTE_SERVER_VALIDATION], true);

                reader.ReadStartElement();
                if (!isEmptyElement)
                {
                    // The element has no known children; any found are skipped whole.
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        //-- Convert the class to attributes and elements --//
        public void WriteXml(XmlWriter writer)
        {
            // attributes 
            writer.WriteAttributeString(XML_ATTRIBUTE_MACHINE_NAME, MachineName);
            writer.WriteAttributeString(XML_ATTRIBUTE_PORT, Port.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_GUID, Guid);
            writer.WriteAttributeString(XML_ATTRIBUTE_COUNT, Count.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_KEY, Key);
            writer.WriteAttributeString(XML_ATTRIBUTE_LIMIT_DATE_TICKS, LimitDateTicks.ToString());

            if (!ServerValidation)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_SERVER_VALIDATION, ServerValidation.ToString());
            }

            // elements
        }
        #endregion
    }
}
