/*
 * Drives an HL7 message player view that either replays a playlist of message log files to a
 * network destination or records messages received on a listening socket into log files, which are
 * then listed in the playlist. View button events start a wizard that reads shared state flags and
 * then shows the options dialog, asks for files, or starts the run: an HL7MessageSender for
 * playing, or a SocketReceiver on a separate thread for recording. Sender and socket handlers
 * re-post themselves to the UI thread through the view's InvokeMethod when needed, before touching
 * the model. The stop, cancel, error and close handlers call StopPlayer, whose result tells the
 * closing form whether it may close. InitPlayer resets the flags and the toolbar bindings for the
 * next run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter used to manage a message player (playing and recording)
    /// </summary>
    public class HL7MessagePlayerControlPresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Occurs when open query dialog is required.
        /// </summary>
        public event EventHandler<HL7MessagePlayerEventArgs> OpenSearchAndFilter_Required;

        #endregion

        #region Delegates

        /// <summary>
        /// Show error to user
        /// </summary>
        /// <param name="e">Thread exception event args</param>
        protected delegate void ShowUpdateErrorDelegate(ThreadExceptionEventArgs e);

        /// <summary>
        /// Stop player delegate
        /// </summary>
        protected delegate void StopPlayingDelegate();

        /// <summary>
        /// Stop record delegate
        /// </summary>
        protected delegate void StopRecordingDelegate();

        /// <summary>
        /// Update recording status delegate
        /// </summary>
        /// <param name="e">socket receiver event args</param>
        protected delegate void UpdateRecordingStatusDelegate(SocketReceiverEventArgs e);

        /// <summary>
        /// Update current connections in view
        /// </summary>
        protected delegate void UpdateCurrentConnectionsDelegate();

        /// <summary>
        /// Message sent delegate.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected delegate void MessageSentDelegate(HL7MessageSenderMessageEventArgs e);

        /// <summary>
        /// File selection changed delegate
        /// </summary>
        /// <param name="file">Selected file</param>
        protected delegate void FileSelectionChangedDelegate(FileModel file);

        #endregion

        #region Constants

        private const string CONSTANT_ZERO = "0 / 0";
        private const string LOCALHOST = "127.0.0.1";
        
        #endregion

        #region Attributes

        private string _filename;
        private string _fileCurrentlyRecording;
        /// <summary>
        /// Holds the name of the recording file seen on the previous received message.
        /// UpdatePlaylist compares it with _fileCurrentlyRecording to notice when the writer has
        /// moved on to a new split file.
        /// </summary>
        private string _fileCompletedRecording;
        /// <summary>
        /// Holds the recorded file names. They are refreshed from the writer's per-file message
        /// counts on each received message, appended to by UpdatePlaylist, and added to the
        /// playlist and then cleared when recording stops. The list is created once by InitFlags
        /// and survives later resets.
        /// </summary>
        private List<string> _files;
        
        /// <summary>
        /// Run-state flags read by CheckPlayState, CheckRecordState and StopPlayer. InitFlags puts
        /// all of them back to their start values after each run.
        /// </summary>
        private bool _readyToPlay;
        private bool _readyToRecord;
        private bool _loopingPlaylistCompleted;
        private bool _fileCompleted;
        private bool _playlistCompleted;
        private bool _configValidated;

        /// <summary>
        /// These flags record why a stop happened: stop button, automatic completion, form closing,
        /// cancelled dialog, error or file state. StopPlayer combines them to decide whether to
        /// reset the player and whether closing may proceed.
        /// </summary>
        private bool _stopClicked;
        private bool _playAutoCompleted;
        private bool _closeClicked;
        private bool _optionCanceled;
        private bool _recordSelectFileCanceled;
        private bool _playerErrorEncountered;
        private bool _fileEmpty;
        private bool _fileExist;
        private bool _playingFileAlreadyOpen;
        private bool _recordingFileAlreadyOpen;
        private bool _currentlyPlaying;

        private IHL7MessagePlayerControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// _fileWriter is assigned on the recording thread, written to from socket callbacks and
        /// disposed from StopPlayer on the UI thread. That is why it is marked volatile.
        /// </summary>
        private volatile IFileWriter _fileWriter;
        private volatile HL7MessageReaderHandler _readerHandler;
        private HL7MessagePlayerModel _hL7MessagePlayer;
        private HL7MessagePlayerPlayingState _playState;
        private HL7MessagePlayerRecordingState _recordState;
        private HL7MessageSender _messageSender;
        private SocketReceiver _socket;
        /// <summary>
        /// Endpoints of clients currently connected to the recording socket. AddConnection and
        /// RemoveConnection update them under the instance lock.
        /// </summary>
        private HashSet<System.Net.EndPoint> _currentConnections;

        #endregion

        #region Properties

        /// <summary>
        /// The set is created lazily. Setting _currentConnections to null, as StopPlayer does,
        /// therefore empties it: the next read returns a fresh empty set.
        /// </summary>
        private HashSet<System.Net.EndPoint> CurrentConnections
        {
            get
            {
                if (_currentConnections == null)
                {
                    _currentConnections = new HashSet<System.Net.EndPoint>();
                }
                return _currentConnections;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model">A HL7MesagePlayer Model</param>
        public HL7MessagePlayerControlPresenter( HL7MessagePlayerModel model )
        {
            // The flags are set before the model is stored. _configValidated starts true, so the
            // first play opens the options dialog only when the options ask for it.
            InitFlags();
            _socket = new SocketReceiver();
            _hL7MessagePlayer = model;
            _fileCompletedRecording = string.Empty;
            // The delimiter regular expressions are cleared on the shared model each time a
            // presenter is created for it.
            _hL7MessagePlayer.MessageBeginningDelimiterRegex = string.Empty;
            _hL7MessagePlayer.MessageEndingDelimiterRegex = string.Empty;
            _hL7MessagePlayer.SegmentEndingDelimiterRegex = string.Empty;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Register view
        /// </summary>
        /// <param name="view">View</param>
        /// <param name="resourceManager">Resource manager</param>
        public void RegisterView( IHL7MessagePlayerControlView view, ResourceManager resourceManager )
        {
            try
            {
                base.RegisterView( view, resourceManager );

                _view = view;
                _resourceManager = resourceManager;

                // With a null view only the base registration runs: no handlers are attached and
                // the model is not handed to the view. Stop_Clicked is not wired here; it is
                // attached only while playing or recording.
                if ( view != null )
                {
                    _view.Record_Clicked += View_Record_Clicked;
                    _view.Play_Clicked += View_Play_Clicked;
                    _view.Option_Clicked += View_Option_Clicked;
                    _view.Add_Clicked += View_Add_Clicked;
                    _view.Row_Removed += View_Row_Removed;
                    _view.DeleteAllFiles_Clicked += View_DeleteAllFiles_Clicked;
                    _view.OpenSearchAndFilter_Clicked += View_OpenSearchAndFilter_Clicked;

                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.ParentForm_Closed += View_ParentForm_Closed;

                    _hL7MessagePlayer.ResourceManager = _resourceManager;
                    // The view and the presenter share this one model instance.
                    // View_Record_Clicked and View_OpenSearchAndFilter_Clicked reach it through
                    // _view.MessagePlayer.
                    _view.MessagePlayer = _hL7MessagePlayer;
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Unregister view
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if ( _view != null )
                {
                    _view.Record_Clicked -= View_Record_Clicked;
                    _view.Play_Clicked -= View_Play_Clicked;
                    _view.Option_Clicked -= View_Option_Clicked;
                    _view.Add_Clicked -= View_Add_Clicked;
                    _view.Row_Removed -= View_Row_Removed;
                    _view.DeleteAllFiles_Clicked -= View_DeleteAllFiles_Clicked;
                    _view.OpenSearchAndFilter_Clicked -= View_OpenSearchAndFilter_Clicked;

                    _view.ParentForm_Closing -= View_ParentForm_Closing;
                    _view.ParentForm_Closed -= View_ParentForm_Closed;
                }

                // RecordMessage attaches the socket handlers. Detaching a handler that was never
                // attached does nothing, so this runs whether or not recording ever started.
                if ( _socket != null )
                {
                    _socket.Message_Received -= Socket_Message_Received;
                    _socket.Error_Occured -= Socket_Error_Occured;
                    _socket.ConnectionStatus_Changed -= Socket_ConnectionStatus_Changed;
                }
            }
            catch
            {
                // Do not log since that will bring a loop...
            }
        }

        /// <summary>
        /// Add files to be listed
        /// </summary>
        /// <param name="files">File entries</param>
        public void AddFilesToList( List<OpenSaveEntry> files )
        {
            _view.ShowLoadingIcon();

            // Additions are built in a copy of the current files plus a HashSet over it.
            // Duplicates, by FileModel equality, are skipped, and the bound list is replaced only
            // once, after the loop.
            List<FileModel> listModel = new List<FileModel>( _hL7MessagePlayer.Files );
            var hashSet = new HashSet<FileModel>( listModel );
            foreach ( OpenSaveEntry file in files )
            {
                try
                {
                    FileModel fileModel = new FileModel{ File = file };

                    // Example: with a.hl7 (10 messages) already listed, adding a.hl7 and b.hl7 (5
                    // messages) skips a.hl7 and raises TotalMessagesCount from 10 to 15.
                    if ( !hashSet.Contains( fileModel ) )
                    {
                        // Counting reads the file, so a reader failure throws here before the file
                        // is added. The catch shows an error naming the file, and the loop carries
                        // on with the next entry.
                        _hL7MessagePlayer.SetFileTotalMessagesCount( fileModel );
                        _hL7MessagePlayer.TotalMessagesCount += fileModel.TotalMessageQuantityInFiles;
                        listModel.Add( fileModel );
                        hashSet.Add( fileModel );
                    }
                }
                catch ( HL7MessageReaderException ex )
                {
                    // The loading icon is hidden before each error is shown. It is hidden again
                    // after the loop whether or not errors occurred.
                    _view.HideLoadingIcon();
                    var title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerAddFileToListError" );
                    var message = string.Format( ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerAddFileToListError" ), file.LocalFullName );
                    _view.ShowError( new ErrorMessage( ErrorType.System, title, message, ex ));
                }
                catch ( Exception ex )
                {
                    _view.HideLoadingIcon();
                    var title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerAddFileToListError" );
                    _view.ShowError( new ErrorMessage( ErrorType.System, title, ex.Message, ex ) );
                }
            }

            // Assigning a new BindingList and then resetting all bindings makes the grid show the
            // merged list in one refresh.
            _hL7MessagePlayer.Files = new BindingList<FileModel>( listModel );
            _view.ResetAllBindings();
            _view.HideLoadingIcon();
        }

        /// <summary>
        /// Event handler for Option Ok event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">HL7MessagePlayerOptionEventArgs</param>
        public void OptionPresenter_Option_Ok( object sender, HL7MessagePlayerOptionEventArgs e )
        {
            try
            {
                // The handler detaches itself from the option presenter that raised it. Each
                // options dialog therefore reports back once, and a later dialog does not trigger
                // this twice.
                var optionsPreseter = sender as HL7MessagePlayerOptionPresenter;
                if ( optionsPreseter != null )
                {
                    optionsPreseter.Option_Ok -= OptionPresenter_Option_Ok;
                    optionsPreseter.Option_Cancel -= OptionPresenter_Option_Cancel;
                }

                if ( _hL7MessagePlayer != null )
                {
                    if ( e != null )
                    {
                        // A null event argument keeps the existing options.
                        _hL7MessagePlayer.Options = e.HL7messagePlayerOptionModel;
                    }

                    // For the idle MessagePlayer type the options are only saved. For Playing or
                    // Recording, _readyToPlay or _readyToRecord is set, so the next CheckPlayState
                    // or CheckRecordState returns Play or Record directly and the wizard starts
                    // the run instead of reopening the dialog.
                    if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.MessagePlayer )
                    {
                        _hL7MessagePlayer.Options.SaveAppSettings();
                    }

                    if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.Playing )
                    {
                        _hL7MessagePlayer.Options.SaveAppSettings();
                        _configValidated = true;
                        _readyToPlay = true;
                        StartPlayWizard();
                    }
                    else if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.Recording )
                    {
                        _hL7MessagePlayer.Options.SaveAppSettings();
                        _configValidated = true;
                        _readyToRecord = true;
                        StartRecordWizard();
                    }
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler for option cancel event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">HL7MessagePlayerOptionEventArgs</param>
        public void OptionPresenter_Option_Cancel( object sender, HL7MessagePlayerOptionEventArgs e )
        {
            try
            {
                var optionsPreseter = sender as HL7MessagePlayerOptionPresenter;
                if ( optionsPreseter != null )
                {
                    optionsPreseter.Option_Ok -= OptionPresenter_Option_Ok;
                    optionsPreseter.Option_Cancel -= OptionPresenter_Option_Cancel;
                }

                // With _optionCanceled set, StopPlayer resets the player in both the Playing and
                // Recording branches and returns false.
                _optionCanceled = true;

                StopPlayer();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        #endregion

        #region Events handlers

        #region View events
        /// <summary>
        /// Open a dialog to open a file
        /// </summary>
        private void ShowAddDialog()
        {
            try
            {
                string title = ResourceUtil.GetResource( _resourceManager, "ttlOpenHL7MessageLogDialog");

                // Several files may be picked. A cancelled dialog returns no entries and leaves
                // the playlist unchanged.
                var saveDlg = _view.ShowOpenDialog( title, DocumentPackageType.Message, OpenDialogType.MultipleFiles );

                // Make sure it's not the Cancel button
                if ( saveDlg != null && saveDlg.OpenEntries != null )
                {
                    AddFilesToList( saveDlg.OpenEntries );
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// HL7MessagePlayer Option Click event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void View_Option_Clicked( object sender, EventArgs e )
        {
            try
            {
                // Options open from the toolbar only when the button is in pointer-activated mode.
                // Here both the play and record sections are shown, whereas each wizard shows only
                // its own section.
                if ( _view.OptionButtonMode == HL7MessagePlayerButtonMode.PointerActivated )
                {
                    _hL7MessagePlayer.Options.PlayOptionDisplayed = true;
                    _hL7MessagePlayer.Options.RecordOptionDisplayed = true;
                    ShowHL7MessagePlayerOption();
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler when add button is clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void View_Add_Clicked( object sender, EventArgs e )
        {
            try
            {
                ShowAddDialog();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler when a row is removed from the list.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void View_Row_Removed( object sender, EventArgs e )
        {
            try
            {
                ManageRowRemoved();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler when Delete All Files link was clicked.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void View_DeleteAllFiles_Clicked( object sender, EventArgs e )
        {
            try
            {
                // An empty list does nothing. A single file is removed without asking; two or more
                // need a Yes to the confirmation.
                if ( _hL7MessagePlayer.Files.Count > 0 )
                {
                    var confirm = true;
                    if ( _hL7MessagePlayer.Files.Count > 1 )
                    {
                        string title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerControlDeleteAllFiles" );
                        string message = ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerControlDeleteAllFiles" );
                        confirm = _view.ShowQuestion( new QuestionMessage( title, message, MessageBoxButton.YesNo ) ) == DialogResult.Yes;
                    }

                    if ( confirm )
                    {
                        // Row_Removed is detached around Clear, so any row-removal events the view
                        // raises while clearing are not handled one by one. ManageRowRemoved then
                        // recomputes the total once, giving 0.
                        _view.Row_Removed -= View_Row_Removed;
                        _hL7MessagePlayer.Files.Clear();
                        _view.Row_Removed += View_Row_Removed;
                        ManageRowRemoved();
                    }
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler when "Open Search and Filter" is clicked.
        /// </summary>
        private void View_OpenSearchAndFilter_Clicked( object sender, EventArgs e )
        {
            try
            {
                // The event is raised only when the view has a model with at least one file to
                // search.
                if ( _view.MessagePlayer != null && _view.MessagePlayer.Files.Count > 0 )
                {
                    OnOpenSearchAndFilter_Required( this, new HL7MessagePlayerEventArgs( _view.MessagePlayer ) );
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler for the HL7MessagePlayer view ParentForm Closing event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">CancelEventArgs</param>
        private void View_ParentForm_Closing( object sender, CancelEventArgs e )
        {
            try
            {
                // Closing while a play is running: StopRequest stops the sender, and InitPlayer
                // sets the type back to MessagePlayer and resets the flags, including
                // _closeClicked. StopPlayer then takes the MessagePlayer branch and returns true,
                // so the form closes. In every other case e.Cancel is the inverse of StopPlayer's
                // answer.
                _closeClicked = true;
                if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.Playing && _currentlyPlaying )
                {
                    StopRequest();
                    e.Cancel = !StopPlayer();
                }
                else
                {
                    e.Cancel = !StopPlayer();
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler for the HL7MessagePlayer view ParentForm Closed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">EventArgs</param>
        private void View_ParentForm_Closed( object sender, EventArgs e )
        {
            try
            {
                _view.CloseMessagePlayer();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler for the play button clicked in the toolbar of the view
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event arguments</param>
        private void View_Play_Clicked( object sender, EventArgs e )
        {
            try
            {
                // The type is set first because OptionPresenter_Option_Ok and StopPlayer both
                // branch on it.
                _hL7MessagePlayer.Type = HL7MessagePlayerType.Playing;
                StartPlayWizard();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler for the stop button clicked in the toolbar of the view
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event arguments</param>
        private void View_Stop_Clicked( object sender, EventArgs e )
        {
            try
            {
                // The flag must be set before StopPlayer reads it. For playing, StopRequest
                // already calls InitPlayer, which resets the type to MessagePlayer, so the
                // following StopPlayer only resets again. For recording, StopPlayer stops the
                // socket, keeps the recorded files and, seeing _stopClicked, resets the player.
                _stopClicked = true;
                if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.Playing )
                {
                    StopRequest();
                }

                StopPlayer();    
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Event handler for the record button clicked in the toolbar of the view
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event arguments</param>
        private void View_Record_Clicked( object sender, EventArgs e )
        {
            try
            {
                // The type is set through the view's reference, which is the same model instance
                // the presenter holds.
                _view.MessagePlayer.Type = HL7MessagePlayerType.Recording;
                StartRecordWizard();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }
        #endregion

        #region Socket events

        /// <summary>
        /// Event handler for the received message event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Socket received message event arguments</param>
        private void Socket_Message_Received( object sender, SocketReceiverEventArgs e )
        {
            try
            {
                // Runs on the socket's thread. Each message is written followed by a newline. The
                // writer's current file name and file list are read right afterwards, so a split
                // into a new file shows up on the first message written to it.
                _fileWriter.WriteEntry( e.ReceivedMessage + Environment.NewLine );
                _fileCurrentlyRecording = _fileWriter.CurrentLogFileName;
                _files = _fileWriter.MessageQuantityPerFile.Keys.ToList();
                OnMessageRecorded( e );
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.System, ex);
            }
        }

        /// <summary>
        /// Event handler for the error occured event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Socket received error event arguments</param>
        private void Socket_Error_Occured( object sender, SocketReceiverErrorEventArgs e )
        {
            // Any error other than a cancelled receive is logged, and a null argument is ignored.
            // Nothing here stops the recording.
            if ( e != null && e.Exception.ErrorType != SocketReceiverErrorType.ReceiveOperationCanceled )
            {
                ErrorUtil.LogError( e.Exception.Message );
            }
        }

        /// <summary>
        /// Event handler for the connection status changed event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Socket receiver connection event arguments</param>
        private void Socket_ConnectionStatus_Changed( object sender, SocketReceiverConnectionEventArgs e )
        {
            if ( e != null && e.EndPoint != null )
            {
                // Any status other than Open is treated as a closed connection. Both branches
                // update the set under the instance lock; UpdateCurrentConnections then refreshes
                // the counter and the tooltip on the UI thread.
                if ( e.Status == SocketReceiverConnectionStatus.Open )
                {
                    AddConnection( e.EndPoint );
                }
                else
                {
                    RemoveConnection( e.EndPoint );
                }

                UpdateCurrentConnections();
            }
        }

        #endregion

        #region Message sender events
        /// <summary>
        /// Event handler for message sender message sent event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void MessageSender_Message_Sent( object sender, HL7MessageSenderMessageEventArgs e )
        {
            MessageSent( e );
        }

        /// <summary>
        /// Event handler for message sender finished event.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private void MessageSender_Finished( object sender, EventArgs e )
        {
            // All three completion flags are set so that StopPlayer, reached through StopPlaying
            // on the UI thread, takes the finished-playlist path. Inside it, an error, close or
            // stop flag still takes priority over normal completion.
            _playlistCompleted = true;
            _fileCompleted = true;
            _loopingPlaylistCompleted = true;
            StopPlaying();
        }
        
        /// <summary>
        /// Event handler for message sender entry changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageSender_Entry_Changed( object sender, HL7MessageSenderEntryEventArgs e )
        {
            // Entries without a file are ignored. Otherwise the view's selected row and file
            // message counter follow the file now being sent.
            if ( e != null && e.Entry != null && e.Entry.File != null )
            {
                FileSelectionChanged( e.Entry.File );
            }
        }

        /// <summary>
        /// Event headler for message sender error event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MessageSender_Error( object sender, ShowErrorEventArgs e )
        {
            // Sender errors are only shown to the user; playing is not stopped here.
            if ( e != null && e.ErrorMessage != null )
            {
                _view.ShowError( e.ErrorMessage );
            }
        }
        #endregion

        #endregion

        #region Events

        /// <summary>
        /// On OpenSearchAndFilter_Required
        /// </summary>
        /// <param name="sender">The component raising the event</param>
        /// <param name="e">Event arguments</param>
        protected void OnOpenSearchAndFilter_Required( object sender, HL7MessagePlayerEventArgs e )
        {
            // Raise the event
            if ( OpenSearchAndFilter_Required != null )
            {
                OpenSearchAndFilter_Required( sender, e );
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Add a connection reference to the current connection 
        /// </summary>
        /// <param name="endPoint">Connection to add</param>
        [MethodImpl( MethodImplOptions.Synchronized )]
        private void AddConnection( System.Net.EndPoint endPoint )
        {
            try
            {
                // Synchronized locks on this instance, so adds and removes from different socket
                // threads never touch the HashSet at the same time. Duplicate endpoints are
                // ignored by the set, and failures are only logged.
                CurrentConnections.Add( endPoint );
            }
            catch ( Exception ex )
            {
                ErrorUtil.LogError( ex );
            }
        }

        /// <summary>
        /// Remove a connection reference to the current connection 
        /// </summary>
        /// <param name="endPoint">Connection to remove</param>
        [MethodImpl( MethodImplOptions.Synchronized )]
        private void RemoveConnection( System.Net.EndPoint endPoint )
        {
            try
            {
                // Removing an endpoint that is not in the set does nothing.
                CurrentConnections.Remove( endPoint );
            }
            catch ( Exception ex )
            {
                ErrorUtil.LogError( ex );
            }
        }

        /// <summary>
        /// Start playing a HL7 messages queue
        /// </summary>
        private void StartPlayWizard()
        {
            // CheckPlayState picks the step. The Option and Playlist cases may call back into this
            // method, directly or through OptionPresenter_Option_Ok, until the Play case starts
            // the sender.
            CheckPlayState();

            switch ( _playState )
            {
                case HL7MessagePlayerPlayingState.Option:
                case HL7MessagePlayerPlayingState.OptionPlay:

                    // Only the play section of the options dialog is shown, preselected.
                    // OptionPresenter_Option_Ok then sets _readyToPlay and calls this method
                    // again.
                    _hL7MessagePlayer.Options.PlayOptionDisplayed = true;
                    _hL7MessagePlayer.Options.RecordOptionDisplayed = false;
                    _hL7MessagePlayer.Options.DefaultOptionSelected = HL7MessagePlayerOptionType.Play;

                    ShowHL7MessagePlayerOption();
                    break;

                case HL7MessagePlayerPlayingState.Play:

                    // While playing, Play, Record and Options clicks are detached and Stop is
                    // attached. ResetViewEventBindings, run by InitPlayer, restores the first
                    // three and detaches Stop.
                    _view.Play_Clicked -= View_Play_Clicked;
                    _view.Record_Clicked -= View_Record_Clicked;
                    _view.Option_Clicked    -= View_Option_Clicked;
                    _view.Stop_Clicked += View_Stop_Clicked;

                    _view.PlayButtonMode = HL7MessagePlayerButtonMode.Activated;
                    _view.SetButton();

                    _readyToPlay = true;
                    _currentlyPlaying = true;
                    // A new play counts from 0: "Done playing!" keeps the last play's count on the model.
                    _hL7MessagePlayer.ResetModel();
                    SetViewPlayMode();
                    _view.SetPlaylistReadOnly(true);
                    _view.StartTimer();

                    // The destination port is parsed from the option text with
                    // FormatUtil.TryParseInt.
                    var networkConnect = new NetworkConnection( _hL7MessagePlayer.Options.DestinationAddress, FormatUtil.TryParseInt( _hL7MessagePlayer.Options.DestinationPort ), NetworkConnection.TIMEOUT_DEFAULT_VALUE );

                    // A new sender is created for each run, and its handlers marshal to the UI
                    // thread when needed. Each playlist file becomes one sender entry, in playlist
                    // order, sent with the model's custom default encoding.
                    _messageSender = new HL7MessageSender();
                    _messageSender.Message_Sent += MessageSender_Message_Sent;
                    _messageSender.Finished += MessageSender_Finished;
                    _messageSender.Entry_Changed += MessageSender_Entry_Changed;
                    _messageSender.Error += MessageSender_Error;

                    _messageSender.StartSending( _hL7MessagePlayer.Files.Select( 
                        p => new HL7MessageSenderEntry( p, null ) ).ToList(), 
                        networkConnect, 
                        5, 
                        true,
                        _hL7MessagePlayer.GetCustomDefaultEncoding()
                    );
                    
                    break;

                case HL7MessagePlayerPlayingState.Playlist:
                case HL7MessagePlayerPlayingState.PlaylistOption:

                    // With an empty playlist the open dialog comes first. If files were added, the
                    // wizard runs again; since the list is no longer empty, CheckPlayState moves
                    // on to Option or Play. If the dialog was cancelled, nothing more happens.
                    ShowAddDialog();

                    if ( _hL7MessagePlayer != null && _hL7MessagePlayer.Files.Count > 0 )
                    {
                        _hL7MessagePlayer.Type = HL7MessagePlayerType.Playing;
                        StartPlayWizard();
                    }

                    break;
            }
        }

        /// <summary>
        /// Check play state demand to present user according to its choice
        /// </summary>
        private void CheckPlayState()
        {
            // Settings are reloaded first so that AlwaysShowPlayOption reflects the saved value.
            _hL7MessagePlayer.Options.GetAppSettings();
            // The result is Stop combined with one step. The checks run in priority order: already
            // confirmed gives Play, no files gives Playlist, options required gives Option, and
            // files present gives Play. Example: an empty playlist with AlwaysShowPlayOption on
            // gives Playlist, because the file check runs before the option check.
            _playState = HL7MessagePlayerPlayingState.Stop;
            if ( _readyToPlay )
            {
                // Assigned rather than combined, so a confirmed run is plain Play.
                _playState = HL7MessagePlayerPlayingState.Play;
                return;
            }
            
            if ( _hL7MessagePlayer != null && _hL7MessagePlayer.Files.Count == 0 )
            {
                _playState |= HL7MessagePlayerPlayingState.Playlist;
                return;
            }
            
            if ( _hL7MessagePlayer.Options == null || _hL7MessagePlayer.Options.AlwaysShowPlayOption || !_configValidated )
            {
                _playState |= HL7MessagePlayerPlayingState.Option;
                return;
            }

            if ( _hL7MessagePlayer != null && _hL7MessagePlayer.Files.Count > 0 )
            {
                _playState |= HL7MessagePlayerPlayingState.Play;
            }
        }


        /// <summary>
        /// Update current connection
        /// </summary>
        private void UpdateCurrentConnections()
        {
            try
            {
                // Called from socket threads. The call is re-posted to the UI thread through the
                // view, and the rest runs only there.
                if ( _view.InvokeMethodRequired )
                {
                    _view.InvokeMethod( new UpdateCurrentConnectionsDelegate( UpdateCurrentConnections ) );
                    return;
                }

                // Each endpoint goes on its own tooltip line. With no connections, a resource text
                // is shown instead and the counter is 0.
                _view.CurrentConnectionNumber = this.CurrentConnections.Count;

                var builder = new StringBuilder();
                if ( this.CurrentConnections.Count > 0 )
                {
                    foreach ( var connection in this.CurrentConnections )
                    {
                        builder.AppendLine( connection.ToString() );
                    }
                }
                else
                {
                    builder.AppendLine( ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerControl_NoCurrentConnection") );
                }
                                
                _view.CurrentConnectionToolTip = builder.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Change file display in UI
        /// </summary>
        /// <param name="file">Selected file</param>
        private void FileSelectionChanged( FileModel file )
        {
            try
            {
                if ( _view.InvokeMethodRequired )
                {
                    // The file argument is passed along so the re-posted call on the UI thread
                    // updates the same file.
                    _view.InvokeMethod( new FileSelectionChangedDelegate( FileSelectionChanged ), file );
                    return;
                }

                // The status text gets a "Playing: " prefix, and the file counter takes the file's
                // total message count.
                _hL7MessagePlayer.PlayerFilename = "Playing: " + file.DisplayFullName;
                _view.SelectedFile = file;
                _hL7MessagePlayer.FileMessageCount = file.TotalMessageQuantityInFiles;
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Update last message sent info in UI
        /// </summary>
        /// <param name="e">message sent event arguments</param>
        private void MessageSent( HL7MessageSenderMessageEventArgs e )
        {
            try
            {
                if ( _view.InvokeMethodRequired )
                {
                    _view.InvokeMethod( new MessageSentDelegate( MessageSent ), e );
                    return;
                }

                if ( _hL7MessagePlayer != null )
                {
                    // Any sent message means the file was not empty. MessageIndex is zero-based,
                    // so the bar shows index + 1: the first of 12 messages gives 1 of 12.
                    _fileEmpty = false;
                    _hL7MessagePlayer.CurrentMessageIndex = e.MessageIndex;
                    _hL7MessagePlayer.PlayerProgressionValue = e.MessageIndex + 1;
                    _hL7MessagePlayer.PlayerProgressionMaximum = e.TotalMessageCount;
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Show update error to user in UI
        /// </summary>
        /// <param name="e">Thread exception arguments</param>
        private void ShowUpdateError( ThreadExceptionEventArgs e )
        {
            try
            {

                if ( _view.InvokeMethodRequired )
                {
                    _view.InvokeMethod( new ShowUpdateErrorDelegate( ShowUpdateError ), e );
                    return;
                }

                // Any sending is stopped and the player reset before the error is shown.
                // StopPlayer then runs for whatever type is set at that point.
                StopRequest();
                _playerErrorEncountered = true;

                if ( _playingFileAlreadyOpen )
                {
                    string title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerPlayMessageError" );
                    string message = string.Format( ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerPlayMessageError" ), _filename );
                    _view.ShowError( new ErrorMessage( ErrorType.System, title, message, e.Exception ) );
                }
                else if ( _recordingFileAlreadyOpen )
                {
                    string title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerRecordMessageError" );
                    string message = string.Format( ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerRecordMessageError" ), _filename );
                    _view.ShowError( new ErrorMessage( ErrorType.System, title, message, e.Exception ) );
                }
                else
                {
                    // The fallback message uses the exception text under a resource title, with no
                    // exception attached.
                    _view.ShowError( new ErrorMessage( ErrorType.System, _resourceManager.GetString("ttlHL7MessagePlayerShowUpdateErrorDelegateError"), e.Exception.Message, null ) );
                }
                StopPlayer();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Stop recording in UI
        /// </summary>
        private void StopRecording()
        {
            try
            {
                if ( _view.InvokeMethodRequired )
                {
                    _view.InvokeMethod( new StopRecordingDelegate( StopRecording ) );
                    return;
                }

                // Marks the stop as caused by an error, so StopPlayer's recording branch resets
                // the player.
                _playerErrorEncountered = true;
                StopPlayer();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Stop playing in UI
        /// </summary>
        private void StopPlaying()
        {
            try
            {
                if ( _view.InvokeMethodRequired )
                {
                    _view.InvokeMethod( new StopPlayingDelegate( StopPlaying ) );
                    return;
                }

                // If the file was flagged empty, the shown message index goes back to 0 before
                // stopping.
                if ( _fileEmpty )
                {
                    _hL7MessagePlayer.CurrentMessageIndex = 0;
                }

                StopPlayer();
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Start recording wizard according to present user
        /// </summary>
        private void StartRecordWizard()
        {
            // Mirrors StartPlayWizard for recording: either the options dialog with only the
            // record section, or the actual start.
            CheckRecordState();

            switch ( _recordState )
            {
                case HL7MessagePlayerRecordingState.Config:
                case HL7MessagePlayerRecordingState.ConfigRecord:

                    _hL7MessagePlayer.Options.PlayOptionDisplayed = false;
                    _hL7MessagePlayer.Options.RecordOptionDisplayed = true;
                    _hL7MessagePlayer.Options.DefaultOptionSelected = HL7MessagePlayerOptionType.Record;
                    ShowHL7MessagePlayerOption();
                    break;

                case HL7MessagePlayerRecordingState.Record:

                    // The listening port is checked before asking for a file name. If it is taken,
                    // a warning is shown, the options open on the record section and the player is
                    // reset, so no recording starts.
                    if ( !IsListeningAddressValid() )
                    {
                        _hL7MessagePlayer.Options.PlayOptionDisplayed = false;
                        _hL7MessagePlayer.Options.RecordOptionDisplayed = true;
                        _hL7MessagePlayer.Options.DefaultOptionSelected = HL7MessagePlayerOptionType.Record;
                        ShowHL7MessagePlayerOption();
                        InitPlayer();
                        break;
                    }

                    // Clearing the name forces the save dialog to show at least once. It repeats,
                    // with a warning each time, while the chosen file is in use. A cancel ends the
                    // wizard through StopPlayer with _recordSelectFileCanceled set.
                    _filename = string.Empty;

                    while ( string.IsNullOrEmpty( _filename ) || FileUtil.FileInUse( _filename ) )
                    {
                        string title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerControl_SaveAs");
                        // The dialog proposes a new file name generated for message packages.
                        var saveDlg = _view.ShowLocalSaveDialog( title, DocumentPackageType.Message, DocumentPackageTypeUtil.GetNewFileName( DocumentPackageType.Message ) );
                        if ( saveDlg == null || saveDlg.SaveEntry == null )
                        {
                            _recordSelectFileCanceled = true;
                            StopPlayer();
                            return;
                        }

                        _filename = saveDlg.LocalFullName;

                        if ( FileUtil.FileInUse( _filename ) )
                        {
                            title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerControl_FileInUse");
                            string message = string.Format( ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerControl_FileInUse" ), _filename );
                            _view.ShowWarning( new WarningMessage( title, message ) );
                        }
                    }

                    // The playlist is cleared for the new recording, and the toolbar bindings
                    // switch as they do for playing.
                    _hL7MessagePlayer.ClearPlaylist();
                    _view.Play_Clicked -= View_Play_Clicked;
                    _view.Record_Clicked -= View_Record_Clicked;
                    _view.Option_Clicked -= View_Option_Clicked;
                    _view.Stop_Clicked += View_Stop_Clicked;
                    
                    _view.RecordButtonMode = HL7MessagePlayerButtonMode.Activated;
                    _view.SetButton();

                    _readyToRecord = true;
                    _view.SetPlaylistReadOnly(true);
                    _view.StartTimer();
                    SetViewRecordMode();

                    // With splitting by count or size enabled, the status shows the name with a _1
                    // postfix before the extension. Example: C:\logs\feed.hl7 is shown as
                    // C:\logs\feed_1.hl7.
                    if ( _hL7MessagePlayer.Options.FileCountEnabled || _hL7MessagePlayer.Options.FileSizeEnabled )
                    {
                        var filenamePostfix = "_1";
                        var fileExtension = Path.GetExtension( _filename );
                        var filePath = _filename.TrimEnd( fileExtension.ToCharArray() ).TrimEnd( '.' );
                        _hL7MessagePlayer.PlayerFilename = "Recording: " + string.Format( "{0}{1}{2}", filePath, filenamePostfix, fileExtension );
                    }
                    else
                    {
                        _hL7MessagePlayer.PlayerFilename = "Recording: " + _filename;
                    }

                    _view.CurrentConnectionEnabled = true;
                    // Listener setup runs on a separate thread, so the UI thread returns from the
                    // click. From then on, socket events arrive on non-UI threads.
                    var recordThread = new Thread( RecordMessage );
                    recordThread.Start();

                    break;
            }
        }

        /// <summary>
        /// Check if listening port is not already used
        /// </summary>
        private bool IsListeningAddressValid()
        {
            string address = _hL7MessagePlayer.Options.ListeningAddress;
            // TryParseInt converts the port text. The availability check returns its reason
            // through error, which is then replaced by the formatted warning holding the address,
            // port and reason.
            int port = FormatUtil.TryParseInt( _hL7MessagePlayer.Options.ListeningPort );
            string error = string.Empty;

            if ( !NetworkUtil.IsInboundPortAvailable( address, port, ref error ) )
            {
                string title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerOption_InboundPortUnavailable" );
                error = string.Format(ResourceUtil.GetResource( _resourceManager, "lblHL7MessagePlayerOption_InboundPortUnavailable"), address, port, error );
                _view.ShowWarning( new WarningMessage( title, error ) );
                return false;
            }

            return true;
        }

        /// <summary>
        /// Check record state by asking user
        /// </summary>
        private void CheckRecordState()
        {
            _hL7MessagePlayer.Options.GetAppSettings();
            // Same pattern as CheckPlayState but with no playlist check. Confirmed through
            // Option_Ok gives Record, options required give Config, and otherwise the result is
            // Record.
            _recordState = HL7MessagePlayerRecordingState.Stop;
            if ( _readyToRecord )
            {
                _recordState = HL7MessagePlayerRecordingState.Record;
                return;
            }

            if ( _hL7MessagePlayer.Options == null || _hL7MessagePlayer.Options.AlwaysShowRecordOption || !_configValidated)
            {
                _recordState |= HL7MessagePlayerRecordingState.Config;
                return;
            }
            _recordState = HL7MessagePlayerRecordingState.Record;
        }

        /// <summary>
        /// Start recording
        /// </summary>
        private void RecordMessage()
        {
            try
            {
                //Handle Listening configuration
                string address = !string.IsNullOrEmpty( _hL7MessagePlayer.Options.ListeningAddress ) ? _hL7MessagePlayer.Options.ListeningAddress : "192.168.0.1";
                // Empty options fall back to defaults, and a size or count of 0 is passed when the
                // split values are empty. Non-numeric text makes int.Parse throw, which lands in
                // the general catch below.
                int port = !string.IsNullOrEmpty( _hL7MessagePlayer.Options.ListeningPort ) ? int.Parse( _hL7MessagePlayer.Options.ListeningPort ) : 6668;
                int maximumSize = !string.IsNullOrEmpty( _hL7MessagePlayer.Options.SplitFileSize ) ? int.Parse( _hL7MessagePlayer.Options.SplitFileSize ) : 0;
                int maximumquantity = !string.IsNullOrEmpty( _hL7MessagePlayer.Options.SplitFileCount ) ? int.Parse( _hL7MessagePlayer.Options.SplitFileCount ) : 0;

                Encoding encoding = _hL7MessagePlayer.GetCustomDefaultEncoding();

                // Each handler is removed before it is added, so several recordings on the same
                // socket leave one subscription per event.
                _socket.Message_Received -= Socket_Message_Received;
                _socket.Message_Received += Socket_Message_Received;
                _socket.Error_Occured -= Socket_Error_Occured;
                _socket.Error_Occured += Socket_Error_Occured;
                _socket.ConnectionStatus_Changed -= Socket_ConnectionStatus_Changed;
                _socket.ConnectionStatus_Changed += Socket_ConnectionStatus_Changed;
                // The factory picks the writer from SplitResultsOptions, with the size and count
                // limits and the chosen file. An IOException raised from here on is handled below.
                _fileWriter = FileWriterFactory.GetFileWriter( _hL7MessagePlayer.Options.SplitResultsOptions, new OpenSaveEntry( _filename ), maximumSize, maximumquantity, encoding );

                // The replier gets the model's specification definition and the same encoding the
                // writer uses.
                var replier = new MLLP2ReceiverReplier
                {
                    SpecificationDefinition = _hL7MessagePlayer.SpecificationDefinition,
                    Encoding = encoding
                };
                // Listening starts last, after the handlers and the writer exist, so the first
                // received message has somewhere to go.
                _socket.StartListening( address, port, replier );
            }
            catch(IOException ex)
            {
                // Flags the failure and reports it through ShowUpdateError, which moves to the UI
                // thread before stopping.
                _recordingFileAlreadyOpen = true;
                ShowUpdateError(new ThreadExceptionEventArgs(ex));
            }
            catch (Exception ex)
            {
                string title = ResourceUtil.GetResource( _resourceManager, "ttlHL7MessagePlayerRecordMessageError" );
                _view.ShowError( new ErrorMessage( ErrorType.System, title, ex.Message, ex ) );
            }
        }

        /// <summary>
        /// Event handler for updated recording status
        /// </summary>
        /// <param name="e">socket receiver event arguments</param>
        private void OnMessageRecorded( SocketReceiverEventArgs e )
        {
            try
            {
                // Check if the current thread is different from proxy's listener thread.
                // More details below.
                if ( _view.InvokeMethodRequired )
                {
                    // Even though you are already getting off the current thread, you have a call to update the UI following into MessageRecorded. 
                    // You will need to Invoke that method again to get off the other thread, because your updates will results in an other error.
                    _view.InvokeMethod( new UpdateRecordingStatusDelegate( OnMessageRecorded ), e );
                    return;
                }

                if ( e != null )
                {
                    // When writer files are known, the status shows the last one listed and the
                    // message counter goes up by one. UpdatePlaylist then checks whether a split
                    // file has just finished.
                    if ( _files != null && _files.Count > 0 )
                    {
                        int index = _files.Count;
                        _hL7MessagePlayer.PlayerFilename = "Recording: " + _files[index - 1];
                        _hL7MessagePlayer.FileMessageCount++;
                        UpdatePlaylist();
                    }
                    else
                    {
                        // Without known writer files, the status shows the chosen file name with
                        // no Recording prefix.
                        _hL7MessagePlayer.PlayerFilename = _filename;
                    }
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }
        }

        /// <summary>
        /// Add file being recorded to the play list.
        /// </summary>
        private void UpdatePlaylist()
        {
            // _fileCompletedRecording holds the file seen on the previous message; when it differs
            // from the current one, that previous file is finished and is added to the playlist.
            // Example: messages go to feed_1, then feed_2, and on the first feed_2 message feed_1
            // is added. It is empty on the first message, so nothing is added then.
            if ( !string.IsNullOrEmpty( _fileCompletedRecording ) )
            {
                if ( _fileCurrentlyRecording != _fileCompletedRecording )
                {
                    _files.Add( _fileCompletedRecording );
                    AddFilesToList( new List<OpenSaveEntry> { new OpenSaveEntry( _fileCompletedRecording ) } );
                }
            }

            _fileCompletedRecording = _fileCurrentlyRecording;
        }

        /// <summary>
        /// Request stop recording to user
        /// </summary>
        private void StopRequest()
        {
            // Stops the sender, if there is one, and then resets the player, which also resets
            // every flag.
            _view.StopButtonMode = HL7MessagePlayerButtonMode.Activated;
            if ( _messageSender != null )
            {
                _messageSender.StopSending();
            }

            InitPlayer();
        }

        /// <summary>
        /// Stop playing according to player type and manage user choice to do so
        /// </summary>
        private bool StopPlayer()
        {
            // Returns true only when the caller may close: on close with nothing playing or after
            // a playing error, on close after a finished playlist, on close while recording, and
            // for the MessagePlayer type. Flag combinations that match no branch leave the player
            // as it is and return false.
            var result = false;

            try
            {
                if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.Playing )
                {
                    // A cancelled options dialog, a missing file or a file already open resets the
                    // player without allowing close.
                    if ( _optionCanceled || !_fileExist || _playingFileAlreadyOpen )
                    {
                        InitPlayer();
                        result = false;
                    }
                    else if ( _closeClicked && !_currentlyPlaying || _closeClicked && _playerErrorEncountered )
                    {
                        InitPlayer();
                        // Do not need to ask if you m=want to close the player as there is not process running.
                        result = true;
                    }
                    else if ( _stopClicked && _playerErrorEncountered )
                    {
                        InitPlayer();
                        result = false;
                    }
                    else if ( _loopingPlaylistCompleted && _fileCompleted )
                    {
                        // Inside a finished loop the first matching flag wins: error, then close,
                        // then stop, then normal completion. Normal completion sets
                        // _playAutoCompleted, so InitPlayer keeps the model, its Playing type and
                        // the "Done playing!" text instead of resetting them.
                        if ( _playerErrorEncountered && _loopingPlaylistCompleted && _fileCompleted )
                        {
                            InitPlayer();
                            result = false;
                        }
                        else if ( _closeClicked && _loopingPlaylistCompleted && _fileCompleted )
                        {
                            InitPlayer();
                            result = true;
                        }
                        else if ( _stopClicked && _loopingPlaylistCompleted && _fileCompleted )
                        {
                            InitPlayer();
                            result = false;
                        }

                        else if ( _fileCompleted && _playlistCompleted )
                        {
                            _playAutoCompleted = true;
                            _hL7MessagePlayer.PlayerFilename = "Done playing!";
                            InitPlayer();
                            result = false;
                        }
                    }
                }
                else if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.Recording )
                {
                    // Whatever the reason for stopping, a recording stops the socket, disposes the
                    // writer, clears the connection list and adds the recorded files to the
                    // playlist. Only after that do the flags decide the reset and the result.
                    _view.CurrentConnectionEnabled = false;
                    _readyToRecord = false;
                    if ( _socket != null )
                    {
                        _socket.StopListening();
                    }

                    if (_fileWriter != null)
                    {
                        _fileWriter.Dispose();
                    }

                    // Dropping the set makes the lazy property return an empty one, so the view
                    // shows 0 connections.
                    _currentConnections = null;
                    UpdateCurrentConnections();

                    if ( _hL7MessagePlayer != null )
                    {
                        // Add the recording file to the playlist
                        if ( _files != null || _files.Count > 0 )
                        {
                            // Each recorded file is counted and appended unless an equal FileModel
                            // is already listed. _files is then cleared for the next recording.
                            foreach ( string file in _files )
                            {
                                FileModel fileModel = new FileModel();
                                fileModel.File = new OpenSaveEntry( file );

                                if ( !_hL7MessagePlayer.Files.Contains( fileModel ) )
                                {
                                    _hL7MessagePlayer.SetFileTotalMessagesCount( fileModel );
                                    _hL7MessagePlayer.Files.Add( fileModel );
                                }
                            }

                            _files.Clear();
                        }
                    }

                    // Close takes priority over the other reasons. If no reason flag is set, the
                    // player is not reset and false is returned.
                    if ( _closeClicked )
                    {
                        InitPlayer();
                        result = true;
                    }
                    else if ( _stopClicked || _optionCanceled || _recordSelectFileCanceled || _playerErrorEncountered || _fileEmpty )
                    {
                        InitPlayer();
                        result = false;
                    }

                }
                else if ( _hL7MessagePlayer.Type == HL7MessagePlayerType.MessagePlayer )
                {
                    // Nothing is running, so the player is reset and closing is allowed.
                    InitPlayer();
                    result = true;
                }
            }
            catch ( Exception ex )
            {
                ManageException( ErrorType.System, ex );
            }

            return result;
        }

        /// <summary>
        /// Show option form
        /// </summary>
        private void ShowHL7MessagePlayerOption()
        {
            // The dialog gets a new option model built from the current options. The Ok and Cancel
            // handlers detach themselves when they fire.
            var option = _view.ShowHL7MessagePlayerOption( new HL7MessagePlayerOptionModel( _hL7MessagePlayer.Options ) );
            option.Option_Ok += OptionPresenter_Option_Ok;
            option.Option_Cancel += OptionPresenter_Option_Cancel;
        }


        /// <summary>
        /// Set view in play mode
        /// </summary>
        private void SetViewPlayMode()
        {
            _view.IsPlayingProgressBarVisible = true;
            _view.IsRecordingProgressBarVisible = false;
        }

        /// <summary>
        /// Set view in record mode
        /// </summary>
        private void SetViewRecordMode()
        {
            _view.IsPlayingProgressBarVisible = false;
            _view.IsRecordingProgressBarVisible = true;
        }

        /// <summary>
        /// Reset view's event bindings
        /// </summary>
        private void ResetViewEventBindings()
        {
            // Each handler is removed before it is added, so repeated resets never attach it
            // twice. Stop is only removed, since it is attached when a run starts.
            _view.Record_Clicked -= View_Record_Clicked;
            _view.Record_Clicked += View_Record_Clicked;
            _view.Play_Clicked -= View_Play_Clicked;
            _view.Play_Clicked += View_Play_Clicked;
            _view.Stop_Clicked -= View_Stop_Clicked;
            _view.Option_Clicked -= View_Option_Clicked;
            _view.Option_Clicked += View_Option_Clicked;
        }

        /// <summary>
        /// Initialize flags to control player state
        /// </summary>
        private void InitFlags()
        {
            _readyToPlay = false;
            _readyToRecord = false;
            _currentlyPlaying = false;
            _loopingPlaylistCompleted = false;

            // Starts true, so the state checks send the user to the options only when the options
            // are null or are set to always show.
            _configValidated = true;
            _closeClicked = false;
            _stopClicked = false;
            _playAutoCompleted = false;
            _optionCanceled = false;
            _recordSelectFileCanceled = false;
            _playerErrorEncountered = false;
            _fileEmpty = false;
            _fileCompleted = false;
            _playlistCompleted = false;
            _fileExist = true;
            _playingFileAlreadyOpen = false;
            _recordingFileAlreadyOpen = false;

            _fileCurrentlyRecording = string.Empty;
            _fileCompletedRecording = string.Empty;

            // _files is created once and not cleared here. Recorded names left in it survive a
            // reset until StopPlayer empties the list.
            if ( _files == null )
            {
                _files = new List<string>();
            }
        }

        /// <summary>
        /// Desfine player type to message player
        /// </summary>
        private void InitPlayer()
        {
            if ( _hL7MessagePlayer != null )
            {
                // After an automatic playlist completion, the model, its type and its display are
                // kept. Everything below runs in every case.
                if ( !_playAutoCompleted )
                {
                    _hL7MessagePlayer.Type = HL7MessagePlayerType.MessagePlayer;
                    _hL7MessagePlayer.ResetModel();
                    _view.InitView();
                }
                _view.SelectedFile = null;
                _view.InitButton();
                _view.SetPlaylistReadOnly( false );
                // InitFlags also clears _playAutoCompleted, so the keep-model exception applies to
                // one reset only.
                InitFlags();
                ResetViewEventBindings();
                _view.StopTimer();
                _view.UpdateView();
            }
        }

        /// <summary>
        /// Whan a row is removed, calculte new total message
        /// </summary>
        private void ManageRowRemoved()
        {
            // The total is rebuilt from zero over the remaining files, so it is correct whichever
            // rows were removed. An empty list gives 0.
            _hL7MessagePlayer.TotalMessagesCount = 0;
            foreach ( FileModel fileModel in _hL7MessagePlayer.Files )
            {
                _hL7MessagePlayer.TotalMessagesCount += fileModel.TotalMessageQuantityInFiles;
            }
        }
        
        #endregion

    }
}
