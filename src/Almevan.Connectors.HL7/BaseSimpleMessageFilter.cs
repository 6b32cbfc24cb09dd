/*
 * A selectable filter entry for one message, identified by structure ID and type, reporting the
 * Message filter kind.
 */
namespace Almevan.Connectors.HL7
{
    public class BaseSimpleMessageFilter : BaseSimpleFilter
    {
        public override BaseSpecificationFilterType FilterType
        {
            get { return BaseSpecificationFilterType.Message; }
        }

        public string MsgStructID { get; set; }

        public string MsgType { get; set; }

        public string EventDesc { get; set; }
    }
}
