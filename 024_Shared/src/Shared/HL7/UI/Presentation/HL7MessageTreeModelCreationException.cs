using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Exception: HL7MessageTreeModelCreationException.
    /// </summary>
    public class HL7MessageTreeModelCreationException : Exception
    {
    }
}
