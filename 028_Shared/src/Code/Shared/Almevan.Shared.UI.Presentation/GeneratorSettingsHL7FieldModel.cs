using System;

namespace Almevan.Shared.UI.Presentation
{
    public class GeneratorSettingsHL7FieldModel
    {
    }
}
