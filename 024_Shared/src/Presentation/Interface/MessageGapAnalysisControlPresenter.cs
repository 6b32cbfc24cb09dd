using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the message gap analysis: the messages of two logs (one per side) are loaded and compared
    /// by position or by identifying fields, with the options of the configuration; the compared pairs are shown
    /// a page at a time, with the counts of changed, unmatched and identical messages.
    /// </summary>
    public class MessageGapAnalysisControlPresenter : PresenterBase
    {
        #region Constants

        private const int PAGE_SIZE = 50;

        #endregion

        #region Members

        private IMessageGapAnalysisControlView _view;
        private ResourceManager _resourceManager;
        private FileSelectorControlPresenter _fileSelectorControlPresenter1;
        private FileSelectorControlPresenter _fileSelectorControlPresenter2;
        private MessageGapAnalysisConfigModel _config = new MessageGapAnalysisConfigModel();
        private List<HL7MessageComparisonEntry> _comparisonEntries = new List<HL7MessageComparisonEntry>();
        private bool _loaded1;
        private bool _loaded2;

        #endregion

        #region Public methods

        public void RegisterView(IMessageGapAnalysisControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Compare_Clicked += View_Compare_Clicked;
                    _view.Refresh_Clicked += View_Compare_Clicked;
                    _view.Options_Clicked += View_Options_Clicked;
                    _view.Page_SelectionChanged += View_Page_SelectionChanged;

                    _fileSelectorControlPresenter1 = _view.ShowFileSelectorControl1(ResourceUtil.GetResource(_resourceManager, "lblAddComparedMessagesHint"));
                    _fileSelectorControlPresenter1.LogReferenceSelection_Changed += FileSelectorControlPresenter1_LogReferenceSelection_Changed;
                    _fileSelectorControlPresenter2 = _view.ShowFileSelectorControl2(ResourceUtil.GetResource(_resourceManager, "lblAddComparedMessagesHint"));
                    _fileSelectorControlPresenter2.LogReferenceSelection_Changed += FileSelectorControlPresenter2_LogReferenceSelection_Changed;

                    _view.CreateReportEnabled = false;
                    UpdateCompareEnabled();
                    DisplayComparisons();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        #endregion

        #region Event handlers

        private void FileSelectorControlPresenter1_LogReferenceSelection_Changed(object sender, LogReferenceSelectionEventArgs e)
        {
            _view.LogReferenceSelection1 = e.LogReferenceSelection;
            UpdateCompareEnabled();
        }

        private void FileSelectorControlPresenter2_LogReferenceSelection_Changed(object sender, LogReferenceSelectionEventArgs e)
        {
            _view.LogReferenceSelection2 = e.LogReferenceSelection;
            UpdateCompareEnabled();
        }

        private void View_Compare_Clicked(object sender, EventArgs e)
        {
            try
            {
                LogReferenceSelectionModel selection1 = _view.LogReferenceSelection1;
                LogReferenceSelectionModel selection2 = _view.LogReferenceSelection2;
                if (selection1 != null && selection2 != null)
                {
                    _view.CompareEnabled = false;
                    _view.ShowLoadingIcon();
                    _loaded1 = false;
                    _loaded2 = false;
                    selection1.Loading_Progress -= LogReferenceSelection1_Loading_Progress;
                    selection1.Loading_Progress += LogReferenceSelection1_Loading_Progress;
                    selection2.Loading_Progress -= LogReferenceSelection2_Loading_Progress;
                    selection2.Loading_Progress += LogReferenceSelection2_Loading_Progress;
                    selection1.Loading_Error -= LogReferenceSelection_Loading_Error;
                    selection1.Loading_Error += LogReferenceSelection_Loading_Error;
                    selection2.Loading_Error -= LogReferenceSelection_Loading_Error;
                    selection2.Loading_Error += LogReferenceSelection_Loading_Error;
                    selection1.StartLoading();
                    selection2.StartLoading();
                }
            }
            catch (Exception ex)
            {
                _view.HideLoadingIcon();
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void LogReferenceSelection1_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            if (e.Finished)
            {
                _loaded1 = true;
                CompareWhenLoaded();
            }
        }

        private void LogReferenceSelection2_Loading_Progress(object sender, LoadingProgressEventArgs e)
        {
            if (e.Finished)
            {
                _loaded2 = true;
                CompareWhenLoaded();
            }
        }

        private void LogReferenceSelection_Loading_Error(object sender, LoadingErrorEventArgs e)
        {
            _view.HideLoadingIcon();
            UpdateCompareEnabled();
        }

        private void View_Options_Clicked(object sender, EventArgs e)
        {
            try
            {
                MessageGapAnalysisOptionPresenter presenter = _view.ShowMessageGapAnalysisOption(new MessageGapAnalysisConfigModel(_config), MessageComparisonOptionsSection.None);
                if (presenter != null)
                {
                    presenter.Option_Changed += (s, args) =>
                    {
                        _config = args.Config;
                        _view.RefreshNeeded = _comparisonEntries.Count > 0;
                    };
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_Page_SelectionChanged(object sender, EventArgs e)
        {
            DisplayPage();
        }

        #endregion

        #region Private methods

        private void UpdateCompareEnabled()
        {
            _view.CompareEnabled = _view.LogReferenceSelection1 != null && _view.LogReferenceSelection2 != null;
        }

        private void CompareWhenLoaded()
        {
            if (_loaded1 && _loaded2)
            {
                try
                {
                    Compare(_view.LogReferenceSelection1.Messages ?? new List<Message.Message>(), _view.LogReferenceSelection2.Messages ?? new List<Message.Message>());
                }
                catch (Exception ex)
                {
                    ManageException(ErrorType.ErrorTechnical, ex);
                }
                finally
                {
                    _view.HideLoadingIcon();
                    UpdateCompareEnabled();
                }
            }
        }

        private void Compare(List<Message.Message> messages1, List<Message.Message> messages2)
        {
            MessageComparisonConfiguration configuration = new MessageComparisonConfiguration
            {
                IgnoreEmptyFields = _config.IgnoreEmptyFields,
                IgnoreWhiteSpace = _config.IgnoreWhiteSpace,
                CaseSensitiveComparison = _config.CaseSensitiveComparison,
                CompareSegmentPosition = _config.CompareSegmentPosition,
                CompareMessageBy = _config.CompareMessageByType,
                MaximumDifferencesCount = _config.MaximumDifferencesEnabled ? _config.MaximumDifferencesCount : 0,
                MessageComparisonIdentification = _config.MessageComparisonIdentification.GetObjectFromModel(),
                MessageComparisonFilter = _config.MessageComparisonFilter.GetObjectFromModel()
            };

            var entries = new List<HL7MessageComparisonEntry>();
            Action<MessageComparisonResult> progressAction = result => entries.Add(new HL7MessageComparisonEntry(
                result.Message1 != null ? result.Message1.GetMessageObject() : null,
                result.Message2 != null ? result.Message2.GetMessageObject() : null,
                result.Differences ?? new List<HL7MessageDifference>(), null, null));

            List<IMessage> list1 = messages1.Cast<IMessage>().ToList();
            List<IMessage> list2 = messages2.Cast<IMessage>().ToList();
            if (_config.IsCompareByPosition)
            {
                HL7MessageComparator.CompareMessagesListsByPosition(list1, list2, configuration, progressAction, null);
            }
            else
            {
                HL7MessageComparator.CompareMessagesListsByFields(list1, list2, configuration, progressAction, null);
            }

            _comparisonEntries = entries;
            _view.LeftMessageQuantity = messages1.Count;
            _view.RightMessageQuantity = messages2.Count;
            _view.RefreshNeeded = false;
            DisplayComparisons();
        }

        private void DisplayComparisons()
        {
            int unmatched = _comparisonEntries.Count(entry => entry.Message1 == null || entry.Message2 == null);
            int identical = _comparisonEntries.Count(entry => entry.Message1 != null && entry.Message2 != null && (entry.Differences == null || entry.Differences.Count == 0));
            _view.UnmatchedMessagesCount = unmatched;
            _view.IdenticalMessagesCount = identical;
            _view.ChangedMessagesCount = _comparisonEntries.Count - unmatched - identical;
            _view.DisplayedMessagesCount = _comparisonEntries.Count;
            _view.CreateReportEnabled = _comparisonEntries.Count > 0;

            _view.TotalPage = Math.Max(1, (_comparisonEntries.Count + PAGE_SIZE - 1) / PAGE_SIZE);
            _view.PageVisible = _view.TotalPage > 1;
            _view.CurrentPage = 1;
            DisplayPage();
        }

        private void DisplayPage()
        {
            int page = Math.Max(1, _view.CurrentPage);
            _view.AddMessageComparisons(_comparisonEntries.Skip((page - 1) * PAGE_SIZE).Take(PAGE_SIZE).ToList());
        }

        #endregion
    }
}
