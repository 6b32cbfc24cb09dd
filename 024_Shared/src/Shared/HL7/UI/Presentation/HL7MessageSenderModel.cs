using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model: HL7MessageSenderModel.
    /// </summary>
    public class HL7MessageSenderModel
    {
    }
}
