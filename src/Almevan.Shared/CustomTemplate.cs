/*
 * Describes a named template of custom controls for one kind of document, keyed by string in a
 * dictionary, and moves it to and from XML. ReadXml lets CustomTemplateReaderUtil build a separate
 * template and copies it in through CopyProperties, the same path the copy constructors use, and
 * every control is copied with its own copy constructor. Compare looks at name, type and controls
 * but ignores Id and LastUpdatedDate, so two templates with different ids can still compare equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// A named set of custom controls (extra content) that a kind of document (specification, table library …) shows.
    /// </summary>
    public class CustomTemplate : IXmlSerializable
    {
        #region Constants

        public const string DEFAULT_NAME = "Default";

        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_LAST_UPDATED_DATE = "LastUpdatedDate";
        public const string XML_ELEMENT_CUSTOM_CONTROL = "CustomControl";

        #endregion

        #region Fields

        /// <summary>
        /// Null until first read or assignment; ContainsCustomControl checks it without creating
        /// it.
        /// </summary>
        private Dictionary<string, CustomControl> _customControls;

        #endregion

        #region Constructors

        public CustomTemplate() { }

        public CustomTemplate(CustomTemplate copy)
        {
            CopyProperties(copy);
        }

        /// <summary>
        /// Creates a copy of a template under a new id and the given name.
        /// </summary>
        public CustomTemplate(CustomTemplate copy, string name)
        {
            // Copies first, then overwrites the id with a new GUID and stamps the current local
            // time, so the result is a distinct template whose controls are copies, not shared
            // instances.
            CopyProperties(copy);
            Id = RandomUtil.GetGUID();
            Name = name;
            LastUpdatedDate = DateTime.Now;
        }

        #endregion

        #region Properties

        [JsonProperty]
        public string Id { get; set; }

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public CustomTemplateType Type { get; set; }

        [JsonProperty]
        public DateTime LastUpdatedDate { get; set; }

        [JsonProperty]
        public Dictionary<string, CustomControl> CustomControls
        {
            get
            {
                if (_customControls == null)
                {
                    _customControls = new Dictionary<string, CustomControl>();
                }
                return _customControls;
            }
            set { _customControls = value; }
        }

        public bool ContainsCustomControl
        {
            get { return _customControls != null && _customControls.Count > 0; }
        }

        /// <summary>
        /// Gets whether one of the custom controls holds controls.
        /// </summary>
        public bool ContainsSubCustomControl
        {
            // Null controls are skipped; a template whose controls are all null or hold no
            // controls gives false.
            get { return ContainsCustomControl && CustomControls.Values.Any(p => p != null && p.ContainsControl); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the default (empty) template of a kind of document.
        /// </summary>
        public static CustomTemplate GetDefaultCustomTemplate(CustomTemplateType type)
        {
            // Each call makes a new id, so two default templates of the same type have different
            // ids yet compare equal.
            return new CustomTemplate
            {
                Id = RandomUtil.GetGUID(),
                Name = DEFAULT_NAME,
                Type = type,
                LastUpdatedDate = DateTime.Now
            };
        }

        /// <summary>
        /// Gets whether the other template has the same name, type and custom controls.
        /// </summary>
        public bool Compare(CustomTemplate obj)
        {
            if (obj == null) return false;
            if (Name != obj.Name || Type != obj.Type) return false;
            if (ContainsCustomControl != obj.ContainsCustomControl) return false;
            if (ContainsCustomControl)
            {
                // Equal counts plus every key of this side found in the other mean both hold the
                // same key set. A null control on this side makes the templates unequal even when
                // the other side holds null at that key too.
                if (CustomControls.Count != obj.CustomControls.Count) return false;
                foreach (var pair in CustomControls)
                {
                    CustomControl other;
                    if (!obj.CustomControls.TryGetValue(pair.Key, out other) || pair.Value == null || !pair.Value.Compare(other))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void CopyProperties(CustomTemplate copy)
        {
            if (copy != null)
            {
                Id = copy.Id;
                Name = copy.Name;
                Type = copy.Type;
                LastUpdatedDate = copy.LastUpdatedDate;
                // Controls are copied only when the source has any; otherwise this template keeps
                // the dictionary it already has.
                if (copy.ContainsCustomControl)
                {
                    CustomControls = copy.CustomControls.ToDictionary(p => p.Key, p => new CustomControl(p.Value));
                }
            }
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var customTemplate = CustomTemplateReaderUtil.ReadCustomTemplate(reader);
                CopyProperties(customTemplate);
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, Type.ToString());
            // The date uses DateUtil.StandardFormat; the controls follow as CustomControl elements
            // built from the dictionary's values only, so the keys are not written separately.
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_UPDATED_DATE, LastUpdatedDate.ToString(DateUtil.StandardFormat));
            if (ContainsCustomControl)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_CUSTOM_CONTROL, CustomControls.Values);
            }
        }

        #endregion
    }
}
