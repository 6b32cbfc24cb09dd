namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Almevan.Connectors;
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for log reference selector view.
    /// </summary>
    public interface ILogReferenceSelectorControlView : IBaseView, IDataImporterConfigurationEditor
    {
        #region Event

        /// <summary>
        /// Occurs when user click on either reference library or quick access.
        /// </summary>
        event EventHandler<TreeNodeMouseClickEventArgs> ReferenceLibrary_NodeMouseClick;

        /// <summary>
        /// Occurs when user click on either reference library or quick access.
        /// </summary>
        event EventHandler<TreeNodeMouseClickEventArgs> QueryLibrary_NodeMouseClick;

        /// <summary>
        /// Occurs when a reference library node is drawn.
        /// </summary>
        event EventHandler<DrawTreeNodeEventArgs> ReferenceLibrary_DrawNode;

        /// <summary>
        /// Occurs when a query library node is drawn.
        /// </summary>
        event EventHandler<DrawTreeNodeEventArgs> QueryLibrary_DrawNode;

        /// <summary>
        /// Occurs when the query type changed.
        /// </summary>
        event EventHandler<EventArgs> QueryType_SelectionChanged;

        /// <summary>
        /// Occurs when adding a file.
        /// </summary>
        event EventHandler<DataObjectEventArgs> Add_Drop;

        /// <summary>
        /// Occurs when user clicks on the add file button.
        /// </summary>
        event EventHandler<EventArgs> Add_Clicked;

        /// <summary>
        /// Occurs when user request to delete all the files.
        /// </summary>
        event EventHandler<EventArgs> DeleteAllQueryFiles_Clicked;

        /// <summary>
        /// Occurs when user clicks on Previous button.
        /// </summary>
        event EventHandler<EventArgs> Previous_Clicked;

        /// <summary>
        /// Occurs when user clicks on next button.
        /// </summary>
        event EventHandler<EventArgs> Next_Clicked;

        /// <summary>
        /// Occurs when user clicks on cancel button. Confirmation dialog may appear
        /// depending on the application usage.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when user changes the files list.
        /// </summary>
        event EventHandler<EventArgs> Files_DataChanged;

        /// <summary>
        /// Occurs when user changed the selected data access connection.
        /// </summary>
        event EventHandler<EventArgs> DataAccessConnection_SelectionChanged;

        /// <summary>
        /// Occurs when user clicked to open the <see cref="DataAccessConnectionEditorPresenter"/>.
        /// </summary>
        event EventHandler<EventArgs> OpenDataAccessConnectionEditor_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets a value indicating whether the previous button is enable.
        /// </summary>
        bool PreviousEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the next button is enabled.
        /// </summary>
        bool NextEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether action should be displayed.
        /// </summary>
        bool ShowActions { set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not to show the low memory usage mode.
        /// </summary>
        bool LowMemoryUsageModeVisible { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the low memory usage mode is enabled.
        /// </summary>
        bool LowMemoryUsageModeEnabled { get; set; }

        /// <summary>
        /// Gets or sets the log reference selector model.
        /// </summary>
        LogReferenceSelectionModel LogReferenceSelection { get; set; }

        /// <summary>
        /// Gets the reference library selection tree.
        /// </summary>
        DocumentSelectionTreeModel ReferenceDocumentSelectionTree { get; }

        /// <summary>
        /// Gets the query library selection tree.
        /// </summary>
        DocumentSelectionTreeModel QueryDocumentSelectionTree { get; }

        /// <summary>
        /// Gets or sets the selected reference library tree node.
        /// </summary>
        TreeNode SelectedReferenceLibraryNode { get; set; }

        /// <summary>
        /// Gets or sets the selected query library tree node.
        /// </summary>
        TreeNode SelectedQueryLibraryNode { get; set; }

        /// <summary>
        /// Gets the files presenter.
        /// </summary>
        FilesModel Files { get; set; }

        /// <summary>
        /// Gets the available <see cref="DataAccessConnection"/>(s).
        /// </summary>
        List<DataAccessConnection> DataAccessConnections { get; set; }

        /// <summary>
        /// Gets or sets the selected <see cref="DataAccessConnection"/>.
        /// </summary>
        DataAccessConnection SelectedDataAccessConnection { get; set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Initializes the library resources.
        /// </summary>
        void InitializeLibraryResources();

        /// <summary>
        /// Brings up the Data Access Connection Editor.
        /// </summary>
        /// <param name="data">Data shared with the Data Access Connection Editor.</param>
        /// <returns>Presenter for the Data Access Connection Editor.</returns>
        DataAccessConnectionEditorPresenter ShowDataAccessConnectionEditor(DataAccessConnectionEditorModel data);

        /// <summary>
        /// Removes the configuration editor from the view.
        /// </summary>
        void RemoveConfigurationControl();

        #endregion Method
    }
}
