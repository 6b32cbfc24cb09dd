/*
 * Kinds of message comparison result, each with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum MessageComparedType
    {
        [Description("Changed Messages")]
        Changed,
        [Description("Unmatched Messages")]
        Unmatched,
        [Description("Identical Messages")]
        Identical
    }    
}
