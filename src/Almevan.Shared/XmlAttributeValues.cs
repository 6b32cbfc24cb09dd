/*
 * Collects attribute name-value pairs so that known attributes can be taken out one by one and
 * whatever remains is returned as extras. The dictionary is created on first use.
 */
using System.Collections.Generic;
namespace Almevan.Shared
{
    public class XmlAttributeValues
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public XmlAttributeValues()
        {

        }
        #endregion

        //**************************
        //***   Properties   ***
        //**************************
        #region Properties
        private Dictionary<string, string> AttributeValues
        {
            get
            {
                if (_attributeValues == null)
                {
                    _attributeValues = new Dictionary<string, string>();
                }
                return this._attributeValues;
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Removes the value as it is read, so a second call for the same name returns null, as
        /// does a name never set.
        /// </summary>
        public string GetAndRemoveAttributeValue(string attributeName)
        {
            string result = null;
            if (AttributeValues.ContainsKey(attributeName))
            {
                result = AttributeValues[attributeName];
                AttributeValues.Remove(attributeName);
            }
            return result;
        }

        public Dictionary<string, string> GetExtraAttributeValues()
        {
            // Checks the backing field first to avoid creating a dictionary; returns the live
            // dictionary rather than a copy, so changes made through it affect later calls, and
            // returns null when nothing remains.
            if (this._attributeValues != null && AttributeValues.Count > 0)
            {
                return AttributeValues;
            }
            return null;
        }

        public void SetAttributeValue(string attributeName, string value)
        {
            AttributeValues[attributeName] = value;
        }
        #endregion Methods
        #region class_members
        private Dictionary<string, string> _attributeValues;
        #endregion
    }
}
