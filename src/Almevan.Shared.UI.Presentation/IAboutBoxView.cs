using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// The interface for simple About box
    /// </summary>
    public interface IAboutBoxView : IBaseView
    {
        #region Events
        /// <summary>
        /// The event to be raised when the button to close the about box is clicked
        /// </summary>
        event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// The event to be raised when the button to enter a license key is clicked
        /// </summary>
        event EventHandler<EventArgs> EnterLicenseKey_Clicked;
        #endregion Events

        #region Accessors
        /// <summary>
        /// The about box model
        /// </summary>
        AboutBoxModel AboutInfo { get; set; }
        #endregion Accessors

        #region Methods

        /// <summary>
        /// Called to set whether the button to enter a license key is enabled
        /// </summary>
        bool EnterLicenseKeyEnabled { set; }

        /// <summary>
        /// Called to close the About box
        /// </summary>
        void CloseAboutBox();

        /// <summary>
        /// Called to view product registration
        /// </summary>
        void ShowRegistration();

        /// <summary>
        /// Called to set whether the connectors are enabled
        /// </summary>
        bool ConnectorEnabled { set; }

        /// <summary>
        /// Sets the list of enabled connectors
        /// </summary>
        List<String> Connectors { set; }
        #endregion Methods
    }
}
