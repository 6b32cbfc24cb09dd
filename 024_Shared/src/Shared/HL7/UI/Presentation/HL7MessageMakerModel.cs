using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model: HL7MessageMakerModel.
    /// </summary>
    public class HL7MessageMakerModel
    {
    }
}
