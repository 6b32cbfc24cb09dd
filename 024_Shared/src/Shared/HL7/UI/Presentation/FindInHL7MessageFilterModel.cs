using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model: FindInHL7MessageFilterModel.
    /// </summary>
    public class FindInHL7MessageFilterModel
    {
    }
}
