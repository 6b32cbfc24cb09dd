/*
 * Drives a message-conformance summary grid. DisplayData wraps validation errors and the total
 * message count in a model for the view, and the view's request for actions gets a Group By
 * submenu. The chosen grouping lives in application settings: it is read back at registration to
 * restore the grid, and each menu choice toggles it, saves it and reapplies it. RegisterView
 * subscribes to the view's Actions_Needed and UnregisterView removes that handler. Exceptions go
 * to ManageException rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using Almevan.Connectors;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageConformanceSummaryControlPresenter : PresenterBase
    {
        private IMessageConformanceSummaryControlView _view;
        private ResourceManager _resourceManager;

        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        public void RegisterView(IMessageConformanceSummaryControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The view is stored and wired up only when the base class reports it registered;
                // otherwise _view stays null.
                if (this.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Restores the grouping saved earlier, or None when the setting cannot be
                    // read.
                    _view.ResetViewWithGroupByType(GetDefaultMessageConformanceSummaryGroupByType());

                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Covers an UnregisterView call made without a successful RegisterView, when no
                // handler was ever attached.
                if (_view != null)
                {
                    _view.Actions_Needed -= View_Actions_Needed;
                }
            }
            catch
            {
            }
        }

        public void DisplayData(List<HL7MessageValidationError> errors, int totalMessageQuantity)
        {
            try
            {
                // Each call builds a new model from the error list and total message count and
                // replaces the view's data.
                _view.Data = new MessageConformanceSummaryModel(errors, totalMessageQuantity);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }

        public void ExportReport()
        {
            try
            {
                _view.ExportReport();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }

        /// <summary>
        /// Answers the view's request for context actions by appending a Group By entry with three
        /// choices. It then raises this presenter's Actions_Needed with the same args, so outer
        /// code can add its own entries.
        /// </summary>
        private void View_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                var groupBy = new MenuEntry() { Enabled = true, GroupID = 1, DisplayName = "Group By" };
                // An entry is checked when it matches the view's current grouping. Clicking it
                // goes through ResetViewWithGroupByType, so clicking the checked entry clears
                // grouping.
                groupBy.MenuEntries.Add(new MenuEntry()
                {
                    Enabled = true,
                    Checked = _view.SelectedGroupByType == MessageConformanceSummaryGroupByType.TriggerEvent,
                    EventHandler = (arg) =>
                    {
                        ResetViewWithGroupByType(MessageConformanceSummaryGroupByType.TriggerEvent);
                    },
                    DisplayName = "Trigger Events",
                });

                groupBy.MenuEntries.Add(new MenuEntry()
                {
                    Enabled = true,
                    Checked = _view.SelectedGroupByType == MessageConformanceSummaryGroupByType.MessageCode,
                    EventHandler = (arg) =>
                    {
                        ResetViewWithGroupByType(MessageConformanceSummaryGroupByType.MessageCode);
                    },
                    DisplayName = "Message Code",
                });

                groupBy.MenuEntries.Add(new MenuEntry()
                {
                    Enabled = true,
                    Checked = _view.SelectedGroupByType == MessageConformanceSummaryGroupByType.Segment,
                    EventHandler = (arg) =>
                    {
                        ResetViewWithGroupByType(MessageConformanceSummaryGroupByType.Segment);
                    },
                    DisplayName = "Segment",
                });

                e.Actions.Add(groupBy);
                // Raised after Group By is added, so listeners already find it in e.Actions.
                Actions_Needed?.Invoke(sender, e);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }

        /// <summary>
        /// The loading icon shown first is hidden in the finally block, so it disappears even when
        /// saving or resetting fails.
        /// </summary>
        private void ResetViewWithGroupByType(MessageConformanceSummaryGroupByType groupByType)
        {
            try
            {
                _view.ShowLoadingIcon();

                // Choosing the grouping already selected yields None. With Segment selected,
                // clicking Segment ungroups the grid, while clicking Message Code switches to that
                // grouping.
                groupByType = (_view.SelectedGroupByType == groupByType) ? MessageConformanceSummaryGroupByType.None : groupByType;
                // Saved before the view is reset, so the next registration restores this choice
                // even if the reset throws.
                SetDefaultMessageConformanceSummaryGroupByType(groupByType);
                _view.ResetViewWithGroupByType(groupByType);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
            finally
            {
                _view.HideLoadingIcon();
            }
        }

        private MessageConformanceSummaryGroupByType GetDefaultMessageConformanceSummaryGroupByType()
        {
            try
            {
                var appSettings = ApplicationContext.Instance.AppSettings;
                return appSettings.GetAppSettingsEntry<MessageConformanceSummaryGroupByType>(AppSettingType.MessageConformanceSummaryGroupByType, MessageConformanceSummaryGroupByType.None);
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }

            // Reached only when reading the settings throws, so a failed read falls back to no
            // grouping.
            return MessageConformanceSummaryGroupByType.None;
        }

        private void SetDefaultMessageConformanceSummaryGroupByType(MessageConformanceSummaryGroupByType groupByType)
        {
            try
            {
                var appSettings = ApplicationContext.Instance.AppSettings;
                appSettings.SetAppSettingsEntry(AppSettingType.MessageConformanceSummaryGroupByType, groupByType);
                // Saves the settings store right away, so every menu toggle is kept at once.
                ApplicationContext.Instance.SaveAppSettings();
            }
            catch (Exception exc)
            {
                ManageException(ErrorType.Authentication, exc);
            }
        }
    }
}
