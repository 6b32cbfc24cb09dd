/*
 * Holds one named regular expression with its criteria type and a flag marking built-in entries.
 * WriteXml stores type, name and pattern as attributes, and ReadXml restores them through a shared
 * reader helper and copies the result into this instance.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
namespace Almevan.Shared
{
    public class RegexCriterion : IXmlSerializable
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public RegexCriterion()
        {
        }
        public RegexCriterion(RegexCriterion copy)
        {
            CopyProperties(copy);
        }

        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties
        public bool Static { get; set; }
        public CriteriaType Type { get; set; }
        public string Name { get; set; }
        public string Regex { get; set; }
        #endregion Properties
        //********************************
        //***  Private Functions       ***
        //********************************
        #region Private Functions

        private void CopyProperties(RegexCriterion copy)
        {
            // Only Type, Name and Regex are copied; a copy made by the copy constructor keeps
            // Static false, and ReadXml leaves this instance's Static as it was.
            if (copy != null)
            {
                Type = copy.Type;
                Name = copy.Name;
                Regex = copy.Regex;
            }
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
            // A separate instance is parsed and its values copied over, so references already held
            // to this object keep seeing it.
            RegexCriterion restoredRegexCriterion = RegexCriteriaReaderUtil.ReadRegexCriterion(reader);
            CopyProperties(restoredRegexCriterion);
        }

        //-- Convert the class to attributes and elements --//
        public void WriteXml(XmlWriter writer)
        {
            // attributes 
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_REGEX, Regex);

            // elements
        }

        #endregion
        #region constants
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_REGEX = "Regex";
        #endregion
    }
}
