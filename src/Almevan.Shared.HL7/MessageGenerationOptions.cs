using System;

namespace Almevan.Shared.HL7
{
    [Flags]
    public enum MessageGenerationOptions
    {
        None = 0x0,
        /// <summary>
        /// Tells the HL7 Message Generator tool to generate fake data over a existing field
        /// </summary>
        GenerateValueOnEmptyField = 0x1
    }
}
