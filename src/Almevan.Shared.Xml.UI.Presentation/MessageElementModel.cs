
namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// The selected element of the XML message editor.
    /// </summary>
    public class MessageElementModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageElementModel"/> class.
        /// </summary>
        public MessageElementModel(MessageElement element)
        {
            Element = element;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited element.
        /// </summary>
        public MessageElement Element { get; private set; }

        #endregion
    }
}
