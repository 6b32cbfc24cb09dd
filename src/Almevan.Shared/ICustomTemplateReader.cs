/*
 * Reads a custom template and its parts from XML: the template itself, controls of each kind,
 * columns, and stored control values.
 */
using System.Xml;

namespace Almevan.Shared
{
    public interface ICustomTemplateReader
    {
        CustomTemplate ReadCustomTemplate(XmlReader reader);

        /// <summary>
        /// A general control reader sits beside dedicated readers for grid, text and image
        /// controls.
        /// </summary>
        CustomControl ReadCustomControl(XmlReader reader);
        CustomControlGrid ReadCustomControlGrid(XmlReader reader);
        CustomControlText ReadCustomControlText(XmlReader reader);
        CustomControlImage ReadCustomControlImage(XmlReader reader);

        CustomColumn ReadCustomColumn(XmlReader reader);

        /// <summary>
        /// Control values are read apart from the control definitions, with matching dedicated
        /// readers for grid, text and image values.
        /// </summary>
        CustomControlValues ReadCustomControlValues(XmlReader reader);
        CustomControlValueGrid ReadCustomControlValueGrid(XmlReader reader);
        CustomControlValueText ReadCustomControlValueText(XmlReader reader);
        CustomControlValueImage ReadCustomControlValueImage(XmlReader reader);
    }
}
