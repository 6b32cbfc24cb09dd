using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// The base class for custom control value.
    /// </summary>
    public class CustomControlValues : IXmlSerializable
    {
        public const string VERSION = "3.5";
        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_GRID = "Grid";
        public const string XML_ATTRIBUTE_TEXT = "Text";
        public const string XML_ATTRIBUTE_IMAGE = "Image";

        public const string XML_ELEMENT_CUSTOM_CONTROL_VALUE = "CustomControlValue";

        private Dictionary<string, ICustomControlValue> _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlValues"/> class.
        /// </summary>
        public CustomControlValues() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomControlValues"/> class.
        /// </summary>
        /// <param name="copy">The object to copy.</param>
        public CustomControlValues(CustomControlValues copy)
        {
            CopyProperties(copy);
        }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value> The data. </value>
        [JsonProperty]
        public Dictionary<string, ICustomControlValue> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, ICustomControlValue>();
                }
                return _values;
            }
            set { _values = value; }
        }

        public bool ContainsValue { get { return (_values != null && Values.Count > 0); } }

        public bool ContainsData
        {
            get
            {
                if (_values != null)
                {
                    foreach (var v in Values)
                    {
                        if (v.Value.ContainsData) return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the values of the inputted object to the current one.
        /// </summary>
        /// <param name="copy">The object to copy from.</param>
        private void CopyProperties(CustomControlValues copy)
        {
            if (copy != null && copy.ContainsValue)
            {
                foreach (var t in copy.Values)
                {
                    switch (t.Value.Type)
                    {
                        case CustomControlType.Grid:

                            Values.Add(t.Key, new CustomControlValueGrid(t.Value as CustomControlValueGrid));
                            break;
                        case CustomControlType.Text:
                            Values.Add(t.Key, new CustomControlValueText(t.Value as CustomControlValueText));
                            break;
                        case CustomControlType.Image:
                            Values.Add(t.Key, new CustomControlValueImage(t.Value as CustomControlValueImage));
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        ///     Reads from an Open XML Package all Custom Control Image contained in the _values field.
        /// </summary>
        /// <param name="package"> The package from which the images are read. </param>
        /// <param name="pathSource"> The path of the folder containing the Custom Control Image files. </param>
        /// <exception cref="T:System.IO.Packaging.FileFormatException">
        ///     An unrecognized Part exists in the Package.
        ///     <para>An Open XML Package must meet the Opc Specification requiremenets: Opc SpecificationUri.</para>
        /// </exception>
        /// <exception cref="T:System.InvalidOperationException"> An Open XML Package open an existing Package file in read-only mode. </exception>
        /// <exception cref="T:System.IO.DirectoryNotFoundException"> The specified path is invalid. </exception>
        /// <exception cref="T:System.IO.IOException"> The specified path is a network path. </exception>
        /// <exception cref="T:System.UnauthorizedAccessException"> The caller does not have the required permission to open the file. </exception>
        /// <exception cref="T:System.ArgumentNullException"> The provided path is null. </exception>
        public void LoadCustomControlImage(System.IO.Packaging.Package package, string pathSource)
        {
            if (package != null && !string.IsNullOrEmpty(pathSource))
            {
                foreach (var t in Values)
                {
                    if (t.Value != null && t.Value.Type == CustomControlType.Image)
                    {
                        var customControlImage = t.Value as CustomControlValueImage;
                        if (customControlImage != null && !string.IsNullOrEmpty(customControlImage.FileName))
                        {
                            var packagePart = PackageUtil.GetPartFromPackage(package, PackageUtil.GetValidUri(pathSource + customControlImage.FileName), false);
                            if (packagePart != null)
                            {
                                customControlImage.FileStream = new MemoryStream();
                                StreamUtil.CopyStream(packagePart.GetStream(), customControlImage.FileStream);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     Saves the Custom Control Images contained in the field into the Open XML Package.
        /// </summary>
        /// <param name="package"> The package in which the images are saved. </param>
        /// <param name="pathDestination"> The path of the folder in which the images are saved. </param>
        /// <exception cref="T:System.IO.Packaging.FileFormatException">
        ///     An unrecognized Part exists in the Package.
        ///     <para>An Open XML Package must meet the Opc Specification requiremenets: Opc SpecificationUri.</para>
        /// </exception>
        /// <exception cref="T:System.InvalidOperationException"> An Open XML Package open an existing Package file in read-only mode. </exception>
        /// <exception cref="T:System.IO.DirectoryNotFoundException"> The specified path is invalid. </exception>
        /// <exception cref="T:System.IO.IOException"> The specified path is a network path. </exception>
        /// <exception cref="T:System.UnauthorizedAccessException"> The caller does not have the required permission to open the file. </exception>
        /// <exception cref="T:System.ArgumentNullException"> The provided path is null. </exception>
        public void SaveCustomControlImage(System.IO.Packaging.Package package, string pathDestination)
        {
            foreach (var t in Values)
            {
                if (t.Value != null && t.Value.Type == CustomControlType.Image)
                {
                    var customControlImage = t.Value as CustomControlValueImage;
                    if (customControlImage != null && !string.IsNullOrEmpty(customControlImage.FileName) && customControlImage.FileStream != null)
                    {
                        PackageUtil.CreatePackagePart(package, pathDestination + customControlImage.FileName, customControlImage.FileStream);
                    }
                }
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read from an XML file.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var customControlValues = CustomTemplateReaderUtil.ReadCustomControlValues(reader);

                CopyProperties(customControlValues);
            }
        }

        /// <summary>
        /// Write to an XML file.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, VERSION);
            if (ContainsValue)
            {
                foreach (var customControlId in Values)
                {
                    if (customControlId.Value != null)
                    {
                        writer.WriteStartElement(XML_ELEMENT_CUSTOM_CONTROL_VALUE);
                        customControlId.Value.WriteXml(writer);
                        writer.WriteEndElement();
                    }
                }
            }
        }
    }
}
