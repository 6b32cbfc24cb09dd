using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IFieldTableDifferencesView : IBaseView
    {
        #region Methods

        void CloseFieldTableDifferences();
        #endregion

        #region Properties

        /// <summary>
        /// Sets or gets field table differences
        /// </summary>
        FieldTableDifferencesModel FieldTableDifferencesData { get; set; }
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        string Title { get; set; }
        /// <summary>
        /// Gets whether the Show data differences only checkbox is checked
        /// </summary>
        /// <value><c>true</c> if [show data differences only]; otherwise, <c>false</c>.</value>
        bool ShowDataDifferencesOnly { get; }
        #endregion

        #region Events
        /// <summary>
        /// When show data differences only item is checked or unchecked
        /// </summary>
        event EventHandler<EventArgs> ShowDataDifferencesOnly_CheckChanged;
        /// <summary>
        /// When the close button is clicked
        /// </summary>
        event EventHandler<EventArgs> Close_Clicked;
        /// <summary>
        /// Raised when a side needs its example to be shown
        /// </summary>
        event EventHandler<ObjectEventArgs> ViewExample_Clicked;

        #endregion
    }
}
