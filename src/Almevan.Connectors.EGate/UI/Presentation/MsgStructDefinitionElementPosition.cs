/*
 * Holds the raw text that follows the position marker on a definition line, stored unparsed in
 * Content.
 */
namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class MsgStructDefinitionElementPosition
    {
        public MsgStructDefinitionElementPosition()
        {

        }

        public MsgStructDefinitionElementPosition(string content)
        {
            Content = content;
        }

        public string Content { get; set; }
    }
}
