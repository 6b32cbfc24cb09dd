/*
 * Shows the table entries of a profile element and how often that element's values occur in the
 * logs the profile was built from. RegisterView must run first: it stores the view and hooks the
 * two distribution-mode buttons. DisplayData then points the table entry presenter at the new
 * table, forwards its change events through Table_DataChanged, stores the model and redraws the
 * distribution. The mode buttons reuse the stored model, so they redraw for the last element
 * shown. Log messages are loaded on demand and cached per specification definition, so moving
 * between elements of one profile does not reread the logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Presenter of the table detail of the element selected in the profile editor or the comparison report:
    /// the entries of the element's table, edited in place, and the distribution of the element's values in the logs
    /// the profile was built from (all its messages, or those of the element's trigger event only).
    /// </summary>
    public class ElementTableDetailControlPresenter : PresenterBase
    {
        #region Fields

        private IElementTableDetailControlView _view;
        private ResourceManager _resourceManager;
        private TableEntryControlPresenter _tableEntryControlPresenter;
        private LogDataDistributionControlPresenter _logDataDistributionControlPresenter;
        /// <summary>
        /// Last model passed to DisplayData; the mode-button handlers read it through
        /// DisplayDataDistribution, so they need a prior DisplayData call.
        /// </summary>
        private ElementTableDetailModel _elementTableDetail;
        /// <summary>
        /// Cache key for _sourceMessages: the logs are reread only when GetSourceMessages receives
        /// a definition that differs from this one by !=.
        /// </summary>
        private SpecificationDefinition _sourceSpecificationDefinition;
        private List<Message> _sourceMessages;

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the entries of the displayed table were changed.
        /// </summary>
        public event EventHandler<TableDataChangedEventArgs> Table_DataChanged;

        #endregion

        #region Public methods

        public void RegisterView(IElementTableDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The base registration may refuse the view; fields and handlers are set only when
                // it was accepted, so a refused view leaves _view null.
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ShowForAllTriggerEvent_Clicked += View_ShowForAllTriggerEvent_Clicked;
                    _view.ShowForTriggerEventOnly_Clicked += View_ShowForTriggerEventOnly_Clicked;
                }
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.ShowForAllTriggerEvent_Clicked -= View_ShowForAllTriggerEvent_Clicked;
                    _view.ShowForTriggerEventOnly_Clicked -= View_ShowForTriggerEventOnly_Clicked;
                }
                // Only the Table_DataChanged subscription is removed; the table entry presenter
                // itself is kept.
                UnregisterTableEntryControl();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Displays the entries of the element's table (none when the element has no table).
        /// </summary>
        public void DisplayData(ElementTableDetailModel data)
        {
            try
            {
                // The view receives the model even when it is null; the table and distribution
                // below are recomputed from the same value.
                _view.ElementTableDetail = data;

                // Metadata is looked up only when the model, its definition and a non-empty table
                // ID are all present; otherwise it stays null and no new table is displayed.
                var tableMetadata = data != null && data.SpecificationDefinition != null && !string.IsNullOrEmpty(data.TableId)
                    ? data.SpecificationDefinition.GetTableMetadataById(data.TableId)
                    : null;

                UnregisterTableEntryControl();
                if (tableMetadata != null)
                {
                    // The entry control is created by the view on first need and reused for later
                    // elements.
                    if (_tableEntryControlPresenter == null)
                    {
                        _tableEntryControlPresenter = _view.ShowTableEntryControl();
                    }
                    _tableEntryControlPresenter.DisplayData(new TableModel(tableMetadata, data.SpecificationDefinition.TableLibrary, data.IsReadOnly));
                    _tableEntryControlPresenter.Table_DataChanged += TableEntryControlPresenter_Table_DataChanged;
                }

                // Stored after the table is shown, so that a later mode-button click redraws the
                // distribution for this element.
                _elementTableDetail = data;
                DisplayDataDistribution();
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        #endregion

        #region Event handlers

        private void TableEntryControlPresenter_Table_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            // Re-raises the table's change with this presenter as sender and the arguments
            // unchanged.
            Table_DataChanged?.Invoke(this, e);
        }

        private void View_ShowForAllTriggerEvent_Clicked(object sender, EventArgs e)
        {
            // The mode is kept on the view; DisplayDataDistribution reads it back to choose the
            // filter and the description.
            _view.FieldDataDistributionMode = FieldDataDistributionMode.AllTriggerEvent;
            DisplayDataDistribution();
        }

        private void View_ShowForTriggerEventOnly_Clicked(object sender, EventArgs e)
        {
            _view.FieldDataDistributionMode = FieldDataDistributionMode.SpecificTriggerEvent;
            DisplayDataDistribution();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Shows, when the profile was built from logs, how often each value of the element occurs in their messages (all
        /// of them, or those of the element's trigger event), as the data distribution of a log does; otherwise hides the tab.
        /// </summary>
        private void DisplayDataDistribution()
        {
            try
            {
                ElementTableDetailModel data = _elementTableDetail;
                // The tab is enabled only when the definition lists reverse-engineering source
                // files; when it is disabled, the method returns before any log is read or
                // downloaded.
                _view.DataDistributionEnabled = data != null && data.SpecificationDefinition != null && data.SpecificationDefinition.ContainsReverseEngineeringSourceFiles;
                if (!_view.DataDistributionEnabled)
                {
                    return;
                }

                if (_logDataDistributionControlPresenter == null)
                {
                    _logDataDistributionControlPresenter = _view.ShowLogDataDistributionControl();
                }
                // In specific mode both the description and the message filter use data.Message;
                // in all-trigger-event mode every cached message is counted.
                bool specificTriggerEvent = _view.FieldDataDistributionMode == FieldDataDistributionMode.SpecificTriggerEvent;
                _view.DataDistributionDescription = specificTriggerEvent
                    ? string.Format(ResourceUtil.GetResource(_resourceManager, "lblElementTableDetailControl_DataDistributionDescription_SpecificTriggerEvent"), data.Message)
                    : ResourceUtil.GetResource(_resourceManager, "lblElementTableDetailControl_DataDistributionDescription_AllTriggerEvent");

                // The element's positions in the tree start at 0, the message's at 1.
                var field = new DataDistributionFieldModel
                {
                    Segment = data.Segment,
                    Field = data.Field + 1,
                    Component = data.Component.HasValue ? data.Component.Value + 1 : -1,
                    SubComponent = data.SubComponent.HasValue ? data.SubComponent.Value + 1 : -1,
                    SpecificationDefinition = data.SpecificationDefinition
                };
                // A single field is given, so only this element is counted; for example, field 2
                // with component 0 and no subcomponent becomes Field 3, Component 1 and
                // SubComponent -1, the -1 marking an absent position.
                var distribution = new LogDataDistributionModel { Fields = new List<DataDistributionFieldModel> { field } };
                // The filter keeps a message when the mode is not specific, or when its
                // MsgStructID equals the element's message.
                distribution.Count(GetSourceMessages(data.SpecificationDefinition).Where(message => !specificTriggerEvent || message.MsgStructID == data.Message));
                _logDataDistributionControlPresenter.DisplayData(distribution);
            }
            catch (Exception exception)
            {
                base.ManageException(ErrorType.UnexpectedError, exception);
            }
        }

        /// <summary>
        /// Gets the messages of the logs the profile was built from, read once a profile; a log of the library is
        /// downloaded, and the logs no longer found are left out with a warning (as the gap analysis result reads them).
        /// </summary>
        private List<Message> GetSourceMessages(SpecificationDefinition specificationDefinition)
        {
            // Files are reread only when the definition changes; otherwise the cached list is
            // returned as is.
            if (_sourceSpecificationDefinition != specificationDefinition)
            {
                bool sourceNotFound = false;
                var files = new List<OpenSaveEntry>();
                foreach (OpenSaveEntry openEntry in specificationDefinition.ReverseEngineeringSourceFiles)
                {
                    // An entry without a local path is downloaded first; a failed download is
                    // logged and not thrown, and the entry then counts as not found unless a
                    // usable path exists.
                    if (string.IsNullOrEmpty(openEntry.LocalFullName))
                    {
                        try
                        {
                            LibraryUtil.DownloadLibraryDocument(openEntry);
                        }
                        catch (Exception exception)
                        {
                            ErrorUtil.LogError(exception);
                        }
                    }
                    // Only entries whose usable path exists on disk are loaded; every other entry
                    // sets the not-found flag.
                    if (!string.IsNullOrEmpty(openEntry.UsableFullName) && File.Exists(openEntry.UsableFullName))
                    {
                        files.Add(openEntry);
                    }
                    else
                    {
                        sourceNotFound = true;
                    }
                }
                // One warning is shown however many files are missing, using the texts of the gap
                // analysis result control.
                if (sourceNotFound)
                {
                    _view.ShowWarning(new WarningMessage(
                        ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControl_LoadSourceFile_NotFound"),
                        ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_LoadSourceFile_NotFound")));
                }

                var selection = new LogReferenceSelectionModel(LogReferenceSelectionType.File);
                selection.SetFileMessages(files);
                selection.LoadMessages();
                _sourceMessages = selection.Messages;
                // The key is set only after loading succeeds; if loading throws, the key is
                // unchanged and the next call tries again.
                _sourceSpecificationDefinition = specificationDefinition;
            }
            return _sourceMessages;
        }

        private void UnregisterTableEntryControl()
        {
            if (_tableEntryControlPresenter != null)
            {
                // Only the handler is removed; the instance stays for reuse by the next
                // DisplayData.
                _tableEntryControlPresenter.Table_DataChanged -= TableEntryControlPresenter_Table_DataChanged;
            }
        }

        #endregion
    }
}
