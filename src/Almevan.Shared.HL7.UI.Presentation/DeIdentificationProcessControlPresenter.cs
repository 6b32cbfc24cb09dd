/*
 * Drives the message editor's de-identification dialog. DisplayData stores the messages as one HL7
 * text and a count. Browse puts the chosen settings file into the shared
 * DeIdentificationProcessModel, whose OkEnabled gates the Ok button. Ok writes the text to a
 * temporary file and starts a DeIdentificationProcessor with a single, unsplit result file beside
 * it; the processor's Finished or Error event ends the run. Finished stores the result and closes
 * the view; the form-closing handler stops any run still going, deletes the temporary file and
 * raises Closed with the stored result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the de-identification dialog of the message editor: de-identifies the displayed messages with
    /// the settings file chosen by the user and gives back the result files when it closes.
    /// </summary>
    public class DeIdentificationProcessControlPresenter : PresenterBase
    {
        #region Members

        /// <summary>
        /// Set only once RegisterView has accepted the view; every handler below dereferences it.
        /// </summary>
        private IDeIdentificationProcessControlView _view;
        private ResourceManager _resourceManager;
        private SpecificationDefinition _specificationDefinition;
        /// <summary>
        /// All messages as one text, each followed by a line break; it becomes the content of the
        /// temporary source file.
        /// </summary>
        private string _messagesText;
        /// <summary>
        /// Taken from the list count rather than from the text, so a null list gives 0 and an empty
        /// text.
        /// </summary>
        private int _messageCount;
        /// <summary>
        /// The processor of the latest Ok click. Close unsubscribes from it, and cancel or close
        /// stops it while IsProcessing is set.
        /// </summary>
        private DeIdentificationProcessor _processor;
        /// <summary>
        /// Stays null unless Processor_Finished ran, so Closed passes null when no
        /// de-identification completed.
        /// </summary>
        private DeIdentificationFinishedEventArgs _result;
        /// <summary>
        /// Path of the temporary source file. DeleteSourceFile resets it to null, so a second
        /// delete does nothing.
        /// </summary>
        private string _sourcePath;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the user asks to edit the de-identification settings.
        /// </summary>
        public event EventHandler<DeIdentificationEditorNeededEventArgs> DeIdentificationEditor_Needed;

        /// <summary>
        /// Occurs when the dialog closes; gives the result of the de-identification, or null when none was made.
        /// </summary>
        public event EventHandler<DeIdentificationFinishedEventArgs> Closed;

        #endregion

        #region Methods

        /// <summary>
        /// Handlers are wired and a fresh model is assigned only if the base class accepted the
        /// view. Any exception is reported as a functional error instead of propagating.
        /// </summary>
        public void RegisterView(IDeIdentificationProcessControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.DeIdentificationProcess = new DeIdentificationProcessModel();
                    _view.ParentForm_Closing += View_ParentForm_Closing;
                    _view.BrowseDeIdSettings_Clicked += View_BrowseDeIdSettings_Clicked;
                    _view.EditDeIdSettings_Clicked += View_EditDeIdSettings_Clicked;
                    _view.Ok_Clicked += View_Ok_Clicked;
                    _view.Cancel_Clicked += View_Cancel_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        /// <summary>
        /// Sets the messages to de-identify.
        /// </summary>
        /// <param name="messages">Messages.</param>
        /// <param name="specificationDefinition">Specification of the messages.</param>
        public void DisplayData(List<Message.Message> messages, SpecificationDefinition specificationDefinition)
        {
            // Each message is serialized with HL7MessageWriter and ended by AppendLine. For
            // example, three messages give three HL7 texts, each followed by a newline. A null
            // list gives an empty text and a count of 0.
            _specificationDefinition = specificationDefinition;
            var builder = new StringBuilder();
            foreach (var message in messages ?? new List<Message.Message>())
            {
                builder.AppendLine(HL7MessageWriter.WriteHL7Message(message));
            }
            _messagesText = builder.ToString();
            _messageCount = messages != null ? messages.Count : 0;
        }

        /// <summary>
        /// Sets the messages to de-identify, read from their files.
        /// </summary>
        /// <param name="messagePointers">Messages.</param>
        /// <param name="specificationDefinition">Specification of the messages.</param>
        public void DisplayData(List<MessagePointer> messagePointers, SpecificationDefinition specificationDefinition)
        {
            // Same result as the Message overload, but each message's text comes straight from its
            // pointer through GetContent instead of being re-serialized.
            _specificationDefinition = specificationDefinition;
            var builder = new StringBuilder();
            foreach (var messagePointer in messagePointers ?? new List<MessagePointer>())
            {
                builder.AppendLine(messagePointer.GetContent());
            }
            _messagesText = builder.ToString();
            _messageCount = messagePointers != null ? messagePointers.Count : 0;
        }

        /// <summary>
        /// De-identifies the messages with the chosen settings into a result file beside the messages' temporary file.
        /// </summary>
        private void DeIdentify()
        {
            // Throws if the settings file cannot be read or deserialized. View_Ok_Clicked catches
            // that and reports it as a user error.
            var settings = XmlUtil.Deserialize<DeIdentificationSettings>(_view.DeIdentificationProcess.DeIdentificationSettingsFile.UsableFullName);
            var settingsModel = new DeIdentificationSettingsModel(settings.Fields, settings.DataTypes)
            {
                SpecificationDefinition = _specificationDefinition
            };

            // A random temporary name is used. For example, a random name "k3f9a2b1.q0x" gives the
            // source "k3f9a2b1.q0x.hl7" and, below, the result "k3f9a2b1.q0x_DeIdentified.hl7" in
            // the same folder.
            string sourcePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".hl7");
            // Stored before the file is written, so a failure from here on still lets
            // DeleteSourceFile find it.
            _sourcePath = sourcePath;
            File.WriteAllText(sourcePath, _messagesText ?? string.Empty);
            // The source is presented to the processor as a file-based log. The specification
            // given to DisplayData serves as its reference, and the de-identification options come
            // from the application settings, with None when no entry exists.
            var logSelection = new LogReferenceSelectionModel(LogReferenceSelectionType.File)
            {
                ReferenceSpecificationDefinition = _specificationDefinition,
                DeIdentificationOptions = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<DeIdentificationOptions>(AppSettingType.DeIdentificationOptions, DeIdentificationOptions.None)
            };
            // The count below is keyed by this entry's DisplayFullName, so the processor must look
            // it up under the same name.
            var sourceEntry = new OpenSaveEntry(sourcePath);
            logSelection.SetFileMessages(new List<OpenSaveEntry> { sourceEntry });
            // The number of messages of the log, which the processor and the editor's "finished" message read.
            logSelection.MessageQuantityPerFile[sourceEntry.DisplayFullName] = _messageCount;

            // NoSplit makes the processor write one result file at the derived name.
            var splitResult = new SplittedResultsFileModel
            {
                FileName = new OpenSaveEntry(Path.Combine(Path.GetDirectoryName(sourcePath), Path.GetFileNameWithoutExtension(sourcePath) + "_DeIdentified.hl7")),
                SplitResultsOption = SplitResultsOptions.NoSplit
            };

            // Setting this also makes OkEnabled false, so a second Ok click during the run fails
            // the check in View_Ok_Clicked.
            _view.DeIdentificationProcess.IsProcessing = true;
            _processor = new DeIdentificationProcessor();
            _processor.Finished += Processor_Finished;
            _processor.Error += Processor_Error;
            // Results come back through Finished or Error; the dialog stays open until one of them
            // or the user ends it.
            _processor.StartDeIdentification(logSelection, settingsModel, splitResult);
        }

        /// <summary>
        /// Detaches from the current processor before asking the view to close, so an event the
        /// processor raises afterwards reaches no handler here.
        /// </summary>
        private void Close()
        {
            if (_processor != null)
            {
                _processor.Finished -= Processor_Finished;
                _processor.Error -= Processor_Error;
            }
            _view.CloseDeIdentificationProcess();
        }

        /// <summary>
        /// Delete failures that surface as IOException are swallowed. The path is cleared either
        /// way, so the file is attempted only once.
        /// </summary>
        private void DeleteSourceFile()
        {
            if (_sourcePath != null)
            {
                try
                {
                    File.Delete(_sourcePath);
                }
                catch (IOException)
                {
                }
                _sourcePath = null;
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Keeps the processor's event arguments for the Closed event and clears the processing
        /// flag before closing the view.
        /// </summary>
        private void Processor_Finished(object sender, DeIdentificationFinishedEventArgs e)
        {
            _result = e;
            _view.DeIdentificationProcess.IsProcessing = false;
            Close();
        }

        /// <summary>
        /// Unlike Finished, this leaves the dialog open. Clearing IsProcessing re-enables Ok when a
        /// settings file is still set, so the user can try again, and the next run writes a new
        /// temporary file.
        /// </summary>
        private void Processor_Error(object sender, ShowErrorEventArgs e)
        {
            _view.DeIdentificationProcess.IsProcessing = false;
            DeleteSourceFile();
            _view.ShowError(e.ErrorMessage);
        }

        /// <summary>
        /// Single exit point for the result: a running processor is stopped, the temporary file is
        /// removed, and Closed is raised with the stored result, or null.
        /// </summary>
        private void View_ParentForm_Closing(object sender, CancelEventArgs e)
        {
            try
            {
                if (_processor != null && _view.DeIdentificationProcess.IsProcessing)
                {
                    _processor.StopDeIdentifying();
                }
                DeleteSourceFile();
                Closed?.Invoke(this, _result);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_BrowseDeIdSettings_Clicked(object sender, EventArgs e)
        {
            try
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlDeIdentificationProcessControl_BrowseDeIdSettings");
                OpenDialogResult result = _view.ShowOpenDialog(title, DocumentPackageType.DeIdentificationSettings, OpenDialogType.Simple);
                // Nothing changes when the dialog is cancelled or returns no entries; only the
                // first chosen entry is used.
                if (result != null && result.OpenEntries != null && result.OpenEntries.Count > 0)
                {
                    _view.DeIdentificationProcess.DeIdentificationSettingsFile = result.OpenEntries[0];
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_EditDeIdSettings_Clicked(object sender, EventArgs e)
        {
            var file = _view.DeIdentificationProcess.DeIdentificationSettingsFile;
            // Hands the current settings file's display name to whoever opens the editor, or an
            // empty string when no file is chosen.
            DeIdentificationEditor_Needed?.Invoke(this, new DeIdentificationEditorNeededEventArgs(file != null ? file.DisplayFullName : string.Empty));
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Guards against clicks while running or without a usable settings file path.
                if (_view.DeIdentificationProcess.OkEnabled)
                {
                    DeIdentify();
                }
            }
            catch (Exception ex)
            {
                // Undoes the partial start: clears the flag and deletes any temporary file already
                // written before reporting the error.
                _view.DeIdentificationProcess.IsProcessing = false;
                DeleteSourceFile();
                ManageException(ErrorType.User, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only a run that is still going is stopped. Close then detaches from the
                // processor and closes the view.
                if (_processor != null && _view.DeIdentificationProcess.IsProcessing)
                {
                    _processor.StopDeIdentifying();
                }
                Close();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        #endregion
    }
}
