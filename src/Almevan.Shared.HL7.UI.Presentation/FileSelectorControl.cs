/*
 * Declares the view a file selector presenter drives: the view raises browse, drop and right-click
 * events, displays a path text, an empty-path flag and a hint, and opens the HL7 reference
 * selector.
 */
#region "Namespaces"

using System;
using System.Windows.Forms;

using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;

using Resource = Almevan.Shared.HL7.UI.Presentation.Resources.Resource;
using Almevan.Shared.UI.Presentation.Resources;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
    #region "Interfaces"
    public interface IFileSelectorControlView : IBaseView
    {
        #region "Events"
        event EventHandler<System.EventArgs> Browse_Clicked;
        event EventHandler<LibraryDragDropEventArgs> Drag_Drop;
        event EventHandler<ActionsNeededEventArgs> Actions_Needed;
        #endregion

        #region "Properties"
        LogReferenceSelectionModel LogReferenceSelection { get; set; }
        Boolean PathEmpty { set; }
        String PathText { set; }
        String Hint { set; }
        #endregion

        #region "Methods"
        /// <summary>
        /// Returns the selector's presenter so the caller can subscribe to the selection it
        /// reports.
        /// </summary>
        HL7ReferenceSelectorPresenter ShowHL7ReferenceSelector(LogReferenceSelectionModel data);
        #endregion
    }
    #endregion

}
