namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message maker view.
    /// </summary>
    public interface IHL7MessageMakerView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user clicks on quit menu.
        /// </summary>
        event EventHandler<EventArgs> MessageMaker_Quit_Clicked;

        /// <summary>
        /// Occurs when user clicks on save results menu.
        /// </summary>
        event EventHandler<EventArgs> SaveResults_Clicked;

        /// <summary>
        /// Occurs when user clicks on browse profiles menu.
        /// </summary>
        event EventHandler<EventArgs> BrowseProfiles_Clicked;

        /// <summary>
        /// Occurs when user clicks on OK.
        /// </summary>
        event EventHandler<EventArgs> OK_Clicked;

        #endregion Event

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the message list has changed.
        /// True if the message list has changed.
        /// </summary>
        bool IsMessageListChanged { get; set; }

        /// <summary>
        /// Gets or sets the specification document model.
        /// </summary>
        LibraryDocument SpecificationDocument { get; set; }

        /// <summary>
        /// Gets or sets the specification definition model.
        /// </summary>
        SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        /// Gets or sets the message maker model.
        /// </summary>
        HL7MessageMakerModel MessageModel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the OK button is enabled or disabled.
        /// </summary>
        bool EnableOKButton { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Closes the HL7 message maker view.
        /// </summary>
        void CloseMessageMaker();

        /// <summary>
        /// Shows the menu.
        /// </summary>
        /// <param name="show">True if show.</param>
        void ShowMenu(bool show);

        /// <summary>
        /// Shows the Ok button.
        /// </summary>
        /// <param name="show">True if show.</param>
        /// <param name="text">Text.</param>
        void ShowOKButton(bool show, string text);

        /// <summary>
        /// Sets the window text.
        /// </summary>
        /// <param name="windowTitle">The title of the view is copied in the taskbar and the windows list.</param>
        /// <param name="headerText">The text displayed within the view.</param>
        void SetWindowText(string windowTitle, string headerText);

        /// <summary>
        /// Brings up the trigger event list control.
        /// </summary>
        /// <returns>Trigger event list control presenter.</returns>
        TriggerEventListControlPresenter ShowTriggerEventListControl();

        /// <summary>
        /// Brings up the log message list control.
        /// </summary>
        /// <returns>Log message list control presenter.</returns>
        LogMessageListControlPresenter ShowLogMessageListControl();

        /// <summary>
        /// Brings up the message flows control.
        /// </summary>
        /// <returns>Message flows control presenter.</returns>
        MessageFlowsPresenter ShowMessageFlowsControl();

        /// <summary>
        /// Brings up the HL7 message editor.
        /// </summary>
        /// <param name="data">Data shared by the message editor.</param>
        /// <returns>HL7 message editor presenter.</returns>
        HL7MessageEditorPresenter ShowHL7MessageEditor(HL7MessageEditorModel data);

        #endregion Methods
    }
}
