using System;
using System.Resources;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the XML search and filter control: filters the messages of files with XPath criteria and reports the values of fields.
    /// </summary>
    public class MessageFilterControlPresenter : PresenterBase
    {
        #region Members

        private IMessageFilterControlView _view;
        private ResourceManager _resourceManager;
        private SpecificationDefinitionXml _specificationDefinition;
        private DataFilterControlPresenter _dataFilterPresenter;
        private ReportFieldControlPresenter _reportFieldPresenter;
        private MessageListControlPresenter _messageListPresenter;
        private ReportControlPresenter _reportPresenter;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(IMessageFilterControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Refresh_Clicked += View_Refresh_Clicked;
                    _view.DataFilterModeBasic_Clicked += View_DataFilterModeBasic_Clicked;
                    _view.DataFilterModeAdvanced_Clicked += View_DataFilterModeAdvanced_Clicked;
                    _view.DeleteFile_Clicked += View_DeleteFile_Clicked;
                    _view.DeleteAllFiles_Clicked += View_DeleteAllFiles_Clicked;
                    _dataFilterPresenter = _view.ShowDataFilter();
                    _reportFieldPresenter = _view.ShowReportField();
                    _messageListPresenter = _view.ShowMessageList();
                    _reportPresenter = _view.ShowReport();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Refresh_Clicked -= View_Refresh_Clicked;
                _view.DataFilterModeBasic_Clicked -= View_DataFilterModeBasic_Clicked;
                _view.DataFilterModeAdvanced_Clicked -= View_DataFilterModeAdvanced_Clicked;
                _view.DeleteFile_Clicked -= View_DeleteFile_Clicked;
                _view.DeleteAllFiles_Clicked -= View_DeleteAllFiles_Clicked;
            }

            _view = null;
        }

        /// <summary>
        /// Shows the files to filter, with the profile the XPaths come from.
        /// </summary>
        public void DisplayData(List<OpenSaveEntry> files, SpecificationDefinitionXml specificationDefinition)
        {
            _specificationDefinition = specificationDefinition;
            _view.MessageFilter = new MessageFilterModel(files);
            _dataFilterPresenter.DisplayData(specificationDefinition, new List<DataFilter>());
            _reportFieldPresenter.DisplayData(specificationDefinition, new List<ReportField>());
            _messageListPresenter.UpdateSpecificationDefinition(specificationDefinition);
        }

        /// <summary>
        /// Shows the data filters and report fields of search-and-filter settings in place of the current ones.
        /// </summary>
        public void DisplayFilters(List<DataFilter> dataFilters, List<ReportField> reportFields)
        {
            _dataFilterPresenter.DisplayData(_specificationDefinition, dataFilters);
            _reportFieldPresenter.DisplayData(_specificationDefinition, reportFields);
        }

        /// <summary>
        /// Opens the find/replace of the message list on the messages shown.
        /// </summary>
        public void ShowFindReplace()
        {
            _messageListPresenter.ShowFindReplace();
        }

        /// <summary>
        /// Filters the messages of the files and shows the matching ones and the report of their fields; returns the results.
        /// </summary>
        public List<MessageFilterResult> ApplyFilters()
        {
            List<IMessage> messages = _view.MessageFilter.Files.Select(entry => (IMessage)new MessagePointer { OpenSourceEntry = entry }).ToList();
            List<DataFilter> dataFilters = _dataFilterPresenter.GetDataFilters();
            List<MessageFilterResult> results = dataFilters.Count > 0
                ? XmlMessageFilter.FilterMessages(dataFilters, messages, false)
                : messages.Select(message => new MessageFilterResult(message)).ToList();

            _messageListPresenter.DisplayData(results.Select(result => result.Message).ToList(), results.Select(result => new IMessageWithSpecialParts(result.Message, result.Elements, StringPartType.SpecialType1)).ToList());
            List<ReportField> reportFields = _reportFieldPresenter.GetReportFields();
            _reportPresenter.DisplayData(reportFields, XmlMessageReport.ExtractReportValues(reportFields, results.Select(result => result.Message.GetMessagePointer()).ToList()));
            _view.DisplayedMessageCount = string.Format("{0} / {1}", results.Count, messages.Count);

            return results;
        }

        /// <summary>
        /// Saves the messages the filters keep in a folder the user selects, each under the name of its file.
        /// </summary>
        public void SaveMessages()
        {
            OpenDialogResult result = _view.ShowSelectFolderDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageFilterControl_SaveMessages"));

            if (result != null && result.OpenEntry != null)
            {
                foreach (MessageFilterResult filterResult in ApplyFilters())
                {
                    string fileName = Path.GetFileName(filterResult.Message.GetMessagePointer().OpenSourceEntry.LocalFullName);
                    filterResult.Message.GetXmlDocumentWithNamespaces().Document.Save(Path.Combine(result.OpenEntry.LocalFullName, fileName));
                }
            }
        }

        /// <summary>
        /// Saves the data filters and report fields as search-and-filter rules in a file the user picks.
        /// </summary>
        public void SaveSearchAndFilterRules()
        {
            SaveDialogResult result = _view.ShowSaveDialog(ResourceUtil.GetResource(_resourceManager, "ttlMessageFilterControl_SaveSearchAndFilterRules"), DocumentPackageType.XmlSearchAndFilterSettings);

            if (result != null && result.SaveEntry != null)
            {
                MessageFilterPreference preference = new MessageFilterPreference { DataFilters = _dataFilterPresenter.GetDataFilters(), ReportFields = _reportFieldPresenter.GetReportFields() };
                MessageFilterPreferenceUtil.SaveMessageFilterPreference(result.SaveEntry.LocalFullName, preference);
            }
        }

        /// <summary>
        /// Creates a data filter for each message element that none of the existing filters targets yet:
        /// the element must contain its value, or must not be empty when it has none.
        /// </summary>
        /// <param name="messageElements">The selected message elements.</param>
        /// <param name="existingDataFilters">The data filters already defined.</param>
        /// <param name="newDataFilter">The filter (created or existing) of the last element, to be selected.</param>
        /// <returns>The created data filters.</returns>
        public static List<DataFilter> CreateDataFiltersFromMessageElements(List<MessageElement> messageElements, List<DataFilter> existingDataFilters, out DataFilter newDataFilter)
        {
            List<DataFilter> newDataFilters = new List<DataFilter>();
            newDataFilter = null;

            foreach (MessageElement messageElement in messageElements)
            {
                DataFilter dataFilter = existingDataFilters.Concat(newDataFilters).FirstOrDefault(entry => entry.XPath == messageElement.XPath);

                if (dataFilter == null)
                {
                    dataFilter = new DataFilter
                    {
                        Enabled = true,
                        XPath = messageElement.XPath,
                        IsType = string.IsNullOrEmpty(messageElement.Value) ? FilterIsType.IsNot : FilterIsType.Is,
                        OperationType = string.IsNullOrEmpty(messageElement.Value) ? FilterOperationType.Empty : FilterOperationType.Like,
                        Criteria = messageElement.Value
                    };
                    newDataFilters.Add(dataFilter);
                }

                newDataFilter = dataFilter;
            }

            return newDataFilters;
        }

        private void View_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                ApplyFilters();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        private void View_DataFilterModeBasic_Clicked(object sender, EventArgs e)
        {
            _dataFilterPresenter.ChangeDataFilterMode(false);
            _view.AdvancedDataFilteringMode = false;
        }

        private void View_DataFilterModeAdvanced_Clicked(object sender, EventArgs e)
        {
            _dataFilterPresenter.ChangeDataFilterMode(true);
            _view.AdvancedDataFilteringMode = true;
        }

        private void View_DeleteFile_Clicked(object sender, ObjectEventArgs e)
        {
            _view.MessageFilter.Files.Remove(e.Object as OpenSaveEntry);
        }

        private void View_DeleteAllFiles_Clicked(object sender, EventArgs e)
        {
            _view.MessageFilter.Files.Clear();
        }
        #endregion
    }
}
