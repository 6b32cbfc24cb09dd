namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Collections.Generic;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 content editor view.
    /// </summary>
    public interface IHL7ContentEditorView : IBaseView
    {
        #region Event

        /// <summary>
        /// Occurs when user toggles the use variable checkbox.
        /// </summary>
        event EventHandler<EventArgs> UseVariable_CheckedChanged;

        /// <summary>
        /// Occurs when user clicks the Ok button.
        /// </summary>
        event EventHandler<EventArgs> Ok_Clicked;

        /// <summary>
        /// Occurs when user clicks the cancel button.
        /// </summary>
        event EventHandler<EventArgs> Cancel_Clicked;

        /// <summary>
        /// Occurs when user clicks the create variable button.
        /// </summary>
        event EventHandler<EventArgs> CreateVariable_Clicked;

        /// <summary>
        /// Occurs when view is closed.
        /// </summary>
        event EventHandler<EventArgs> Form_Closed;

        #endregion Event

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether the "Use Variable" can be clicked.
        /// </summary>
        bool UseVariableEnabled { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the "Create Variable" can be clicked.
        /// </summary>
        bool CreateVariableEnabled { set; }

        /// <summary>
        /// Gets or sets the "Create Variable" button text.
        /// </summary>
        string CreateVariableText { set; }

        /// <summary>
        /// Gets or sets the window title.
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        HL7ContentEditorModel Content { get; set; }

        /// <summary>
        /// Gets or sets the data generators.
        /// </summary>
        List<Generator> Generators { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use a table value.
        /// </summary>
        bool UseVariable { get; set; }

        /// <summary>
        /// Gets or sets the selected data generator.
        /// </summary>
        Generator SelectedGenerator { get; set; }

        /// <summary>
        /// Gets or sets the selected table entries.
        /// </summary>
        List<Shared.Table.TableEntry> TableEntries { get; set; }

        /// <summary>
        /// Gets or sets the selected table value.
        /// </summary>
        string SelectedTableEntryValue { get; set; }

        #endregion Properties

        #region Method

        /// <summary>
        /// Closes the view.
        /// </summary>
        void CloseHL7ContentEditor();

        /// <summary>
        /// Selects the content.
        /// </summary>
        void SelectContent();

        #endregion Method
    }
}
