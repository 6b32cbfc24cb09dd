/*
 * Configuration detail view that exposes its model and a read/write changed flag, raises a
 * data-change event with plain EventArgs, and refreshes through UpdateDisplay.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IConfigurationDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Methods

        void UpdateDisplay();

        #endregion

        #region Events

        event EventHandler<EventArgs> ConfigurationDetail_DataChanged;

        #endregion

        #region Properties

        ConfigurationDetailModel ConfigurationDetail { get; set; }

        bool ConfigurationDetailDataChanged { get; set; }

        #endregion
    }
}
