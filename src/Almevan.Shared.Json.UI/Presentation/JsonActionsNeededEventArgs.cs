using Newtonsoft.Json.Linq;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// Asks for the context menu actions of a JSON editor, for the token under the mouse.
    /// </summary>
    public class JsonActionsNeededEventArgs : ActionsNeededEventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonActionsNeededEventArgs"/> class.
        /// </summary>
        public JsonActionsNeededEventArgs(JToken selectedItem)
        {
            SelectedItem = selectedItem;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The token the actions apply to.
        /// </summary>
        public JToken SelectedItem { get; private set; }

        #endregion
    }
}
