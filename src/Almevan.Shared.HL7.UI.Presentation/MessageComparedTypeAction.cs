/*
 * Actions on a compared message type, each with a Description attribute giving its display text.
 */
using System.ComponentModel;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public enum MessageComparedTypeAction
    {
        [Description("Show Next")]
        Next,
        [Description("Show Previous")]
        Previous,
        [Description("Hide")]
        Hide,
        [Description("Show")]
        Show
    }    
}
