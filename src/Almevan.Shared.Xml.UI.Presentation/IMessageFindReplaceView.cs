/*
 * Declares the find and replace view for messages. It raises find next, replace and replace all
 * events and a cancellable closing event, and holds the find/replace model and whether replacing
 * is enabled.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IMessageFindReplaceView : IBaseView {
        event EventHandler<CancelEventArgs> Closing;
        event EventHandler<EventArgs> FindNext_Clicked;
        event EventHandler<EventArgs> Replace_Clicked;
        event EventHandler<EventArgs> ReplaceAll_Clicked;

        #region Getter/Setter Methods
        MessageFindReplaceModel MessageFindReplaceModel { get; set; }

        Boolean ReplaceEnabled { get; set; }
        #endregion
    }
}
