namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;

    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 message player control view.
    /// </summary>
    public interface IHL7MessagePlayerControlView : IBaseView, IGenericDialogControlView
    {
        #region Event

        /// <summary>
        /// Occurs when user clicks the record button.
        /// </summary>
        event EventHandler<EventArgs> Record_Clicked;

        /// <summary>
        /// Occurs when user clicks the play button.
        /// </summary>
        event EventHandler<EventArgs> Play_Clicked;

        /// <summary>
        /// Occurs when user clicks the stop button.
        /// </summary>
        event EventHandler<EventArgs> Stop_Clicked;

        /// <summary>
        /// Occurs when the user clicks to open the options window.
        /// </summary>
        event EventHandler<EventArgs> Option_Clicked;

        /// <summary>
        /// Occurs when user click the add button.
        /// </summary>
        event EventHandler<EventArgs> Add_Clicked;

        /// <summary>
        /// Occurs when a file is removed from the list.
        /// </summary>
        event EventHandler<EventArgs> Row_Removed;

        /// <summary>
        /// Occurs when user clicks the clear all files button.
        /// </summary>
        event EventHandler<EventArgs> DeleteAllFiles_Clicked;

        /// <summary>
        /// Occurs when user clicks the search and filter settings button.
        /// </summary>
        event EventHandler<EventArgs> OpenSearchAndFilter_Clicked;

        #endregion Event

        #region Property

        /// <summary>
        /// Gets or sets the playing progress bar maximum value.
        /// </summary>
        int PlayingProgressMaximum { get; set; }

        /// <summary>
        /// Gets or sets the playing progress bar value.
        /// </summary>
        int PlayingProgressValue { get; set; }

        /// <summary>
        /// Gets or sets the quantity of messages played.
        /// </summary>
        string PlayingFileMessageQtePlayed { get; set; }

        /// <summary>
        /// Gets or sets the player filename.
        /// </summary>
        string PlayerFilename { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the playing progress bar is visible.
        /// </summary>
        bool IsPlayingProgressBarVisible { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the recording progress bar is visible.
        /// </summary>
        bool IsRecordingProgressBarVisible { set; }

        /// <summary>
        /// Gets or sets the play button mode.
        /// </summary>
        HL7MessagePlayerButtonMode PlayButtonMode { get; set; }

        /// <summary>
        /// Gets or sets the record button mode.
        /// </summary>
        HL7MessagePlayerButtonMode RecordButtonMode { get; set; }

        /// <summary>
        /// Gets or sets the option button mode.
        /// </summary>
        HL7MessagePlayerButtonMode OptionButtonMode { get; set; }

        /// <summary>
        /// Gets or sets the stop button mode.
        /// </summary>
        HL7MessagePlayerButtonMode StopButtonMode { get; set; }

        /// <summary>
        /// Gets or sets the message player model.
        /// </summary>
        HL7MessagePlayerModel MessagePlayer { get; set; }

        /// <summary>
        /// Gets or sets the selected file in the playlist.
        /// </summary>
        FileModel SelectedFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating if the current connection button is enabled.
        /// </summary>
        bool CurrentConnectionEnabled { set; }

        /// <summary>
        /// Gets or sets the number showing the current connection.
        /// </summary>
        int CurrentConnectionNumber { set; }

        /// <summary>
        /// Gets or sets the tool tip of the currentConnectionButton.
        /// </summary>
        string CurrentConnectionToolTip { set; }

        #endregion Property

        #region Method

        /// <summary>
        /// Brings up the HL7 message player options.
        /// </summary>
        /// <param name="data">Data shared with HL7 message player options.</param>
        /// <returns>Presenter of the HL7 message player option.</returns>
        HL7MessagePlayerOptionPresenter ShowHL7MessagePlayerOption(HL7MessagePlayerOptionModel data);

        /// <summary>
        /// Sets the playlist to read-only.
        /// </summary>
        /// <param name="_readonly">True to set as read-only, false otherwise.</param>
        void SetPlaylistReadOnly(bool _readonly);

        /// <summary>
        /// Advances the playing progress bar by the specified amount.
        /// </summary>
        /// <param name="value">Threshold value.</param>
        void IncrementProgression(int value);

        /// <summary>
        /// Resets the playing progress bar.
        /// </summary>
        void ResetProgression();

        /// <summary>
        /// Closes the player.
        /// </summary>
        void CloseMessagePlayer();

        /// <summary>
        /// Resets all data bindings of the player.
        /// </summary>
        void ResetAllBindings();

        /// <summary>
        /// Initializes the view.
        /// </summary>
        void InitView();

        /// <summary>
        /// Updates the bindings.
        /// </summary>
        void UpdateView();

        /// <summary>
        /// Initializes the player button.
        /// </summary>
        void InitButton();

        /// <summary>
        /// Set the player buttons.
        /// </summary>
        void SetButton();

        /// <summary>
        /// Starts the timer.
        /// </summary>
        void StartTimer();

        /// <summary>
        /// Stops the timer.
        /// </summary>
        void StopTimer();

        #endregion Method
    }
}
