namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Windows.Forms;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message validation view.
    /// </summary>
    public interface IHL7MessageValidationOptionView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when the user clicks the Ok button.
        /// </summary>
        event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// Occurs when user clicks the cancel button.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when user selects the reference library.
        /// </summary>
        event EventHandler<EventArgs> Selection_Changed;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets the reference document selection tree.
        /// </summary>
        DocumentSelectionTreeModel ReferenceDocumentSelectionTree { get; }

        /// <summary>
        /// Gets or sets the selected reference library tree node.
        /// </summary>
        TreeNode SelectedReferenceLibraryNode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to enable the Ok button.
        /// </summary>
        bool OkEnabled { set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Initializes the library resources.
        /// </summary>
        void InitializeLibraryResources();

        /// <summary>
        /// Closes the view.
        /// </summary>
        void Close();

        #endregion Method
    }
}
