/*
 * Declares the contract between the de-identification dialog and its presenter. The view raises
 * click, closing and property-change events, holds the process model, and can be told to close.
 */
#region "Namespaces"

using System;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;

using Resource = Almevan.Shared.HL7.UI.Presentation.Resources.Resource;
#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
    #region "Events"
    public delegate void DeIdentificationEditorNeededEventHandler(DeIdentificationEditorNeededEventArgs e);
    #endregion

    #region "Interfaces"
    public interface IDeIdentificationProcessControlView : IBaseView
    {
        event System.EventHandler<System.ComponentModel.PropertyChangedEventArgs> DeIdentificationProcess_PropertyChanged;
        event System.EventHandler<CancelEventArgs> ParentForm_Closing;
        event System.EventHandler<System.EventArgs> BrowseDeIdSettings_Clicked;
        event System.EventHandler<System.EventArgs> EditDeIdSettings_Clicked;
        event System.EventHandler<System.EventArgs> Ok_Clicked;
        event System.EventHandler<System.EventArgs> Cancel_Clicked;

        /// <summary>
        /// The presenter assigns a new model here when it registers. It then reads the settings
        /// file, the processing flag and the Ok state from it.
        /// </summary>
        DeIdentificationProcessModel DeIdentificationProcess { get; set; }

        void CloseDeIdentificationProcess();
    }
    #endregion
}
