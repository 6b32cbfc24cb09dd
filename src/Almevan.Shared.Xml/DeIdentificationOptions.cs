/*
 * Bit flags for de-identification behaviour. Each value is a power of two, so flags combine, e.g.
 * 1|4 = 5.
 */
using System;

namespace Almevan.Shared.Xml
{
    [Flags]
    public enum DeIdentificationOptions
    {
        None = 0,
        ConsiderIdAsNumeric = 1,
        GenerateValueOnEmptyField = 2,
        WriteXmlContentInCData = 4,
    }
}
