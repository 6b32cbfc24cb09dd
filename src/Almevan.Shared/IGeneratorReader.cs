/*
 * Contract for reading a generator and its parts from XML: its preprocessor, variables, filter
 * patterns and their entries, and custom date-time formats and their entries. Each part has its
 * own method taking the XmlReader.
 */
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public interface IGeneratorReader
    {
        Generator ReadGenerator(XmlReader reader);

        GeneratorPreprocessor ReadGeneratorPreprocessor(XmlReader reader);

        Variable ReadVariable(XmlReader reader);

        VariableFilterPattern ReadVariableFilterPattern(XmlReader reader);

        VariableFilterPatternEntry ReadVariableFilterPatternEntry(XmlReader reader);

        CustomDateTimeFormat ReadCustomDateTimeFormat(XmlReader reader);

        CustomDateTimeFormatEntry ReadCustomDateTimeFormatEntry(XmlReader reader);
    }
}
