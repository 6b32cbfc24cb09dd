/*
 * Names two de-identification tabs; Fields aliases Field, which is 0.
 */
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum TabDeIdentificationSettings
    {
        Field,

        [Description("Data Type")]
        DataType,
        Fields = Field,
    }
}
