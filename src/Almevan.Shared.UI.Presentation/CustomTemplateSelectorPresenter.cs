/*
 * Drives a dialog where the user picks one of the stored custom templates of a given type, or a
 * leading "none" row. RegisterView stores the view, subscribes to its OK, Cancel and edit buttons,
 * and fills the view straight away from the model given to the constructor. The list is rebuilt
 * from the application's common settings each time it is shown, and the model's CurrentTemplateId
 * decides which row is preselected. OK raises CustomTemplate_SelectionChanged with the chosen row
 * and closes the dialog. The edit button opens an editor and rebuilds the list when that editor
 * reports a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomTemplateSelectorPresenter : PresenterBase
    {
        #region Fields

        private ICustomTemplateSelectorView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Model given to the constructor. It reaches the view only when RegisterView runs
        /// DisplayData. After that the handlers read and update it through the view's
        /// CustomTemplate property, not through this field.
        /// </summary>
        private CustomTemplateModel _data;

        #endregion

        #region Constructors

        public CustomTemplateSelectorPresenter(CustomTemplateModel data)
        {
            this._data = data;
        }

        #endregion

        #region Events

        public event EventHandler<CustomTemplateSelectorEventArgs> CustomTemplate_SelectionChanged;

        #endregion

        #region Methods

        public void RegisterView(ICustomTemplateSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.EditTemplate_Clicked += View_EditTemplate_Clicked;

                // Runs after the handlers are attached, so the view is populated as soon as it is
                // registered and no separate display call is needed.
                DisplayData();
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        /// <summary>
        /// Detaches the three button handlers attached in RegisterView. It does nothing if no view
        /// was registered, and any exception while detaching is ignored.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                    _view.EditTemplate_Clicked -= View_EditTemplate_Clicked;
                }
            }
            catch
            {
            }
        }

        #region Controls events

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // OK does nothing, and the dialog stays open, when no row is selected (negative
                // index) or the index is beyond the list. For example, with rows [None, A, B],
                // index 2 picks B and index 3 is ignored.
                if (_view.SelectedCustomTemplateIndex >= 0 &&
                    _view.CustomTemplates != null &&
                    _view.CustomTemplates.Count > _view.SelectedCustomTemplateIndex)
                {
                    var customTemplateSelected = _view.CustomTemplates[_view.SelectedCustomTemplateIndex];

                    // The "none" row at index 0 can be chosen too; it is a template built here
                    // with only a Name set.
                    OnCustomTemplate_SelectionChanged(this, new CustomTemplateSelectorEventArgs(customTemplateSelected));

                    // The dialog closes only after subscribers have been notified, and only when a
                    // valid row was selected.
                    _view.CloseCustomTemplateSelector();
                }
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseCustomTemplateSelector();
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        private void View_EditTemplate_Clicked(object sender, EventArgs e)
        {
            try
            {
                // When a valid row is selected, its Id becomes the model's current template id, so
                // the editor opens on it. Otherwise the editor receives the model with whatever id
                // it already held.
                if (_view.SelectedCustomTemplateIndex >= 0 &&
                    _view.CustomTemplates != null &&
                    _view.CustomTemplates.Count > _view.SelectedCustomTemplateIndex)
                {
                    var customTemplateSelected = _view.CustomTemplates[_view.SelectedCustomTemplateIndex];
                    _view.CustomTemplate.CurrentTemplateId = customTemplateSelected.Id;
                }

                // A handler is attached to the editor returned for this click, so edits made there
                // come back through CustomTemplateEditorPresenter_CustomTemplate_DataChanged.
                _view.ShowCustomTemplateEditor(_view.CustomTemplate).CustomTemplate_DataChanged += CustomTemplateEditorPresenter_CustomTemplate_DataChanged;
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        /// <summary>
        /// Records the edited template's Id as current, when both the event data and the model
        /// exist. It then rebuilds the list so the changed template appears and is reselected. This
        /// handler has no try/catch of its own.
        /// </summary>
        private void CustomTemplateEditorPresenter_CustomTemplate_DataChanged(object sender, CustomTemplateEditorEventArgs e)
        {
            if (e != null && e.SelectedCustomTemplate != null && _view.CustomTemplate != null)
            {
                _view.CustomTemplate.CurrentTemplateId = e.SelectedCustomTemplate.Id;
            }

            DisplayCustomTemplateList();
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Raises the event only when it has at least one subscriber.
        /// </summary>
        protected void OnCustomTemplate_SelectionChanged(object sender, CustomTemplateSelectorEventArgs e)
        {
            if (CustomTemplate_SelectionChanged != null)
            {
                CustomTemplate_SelectionChanged(sender, e);
            }
        }

        #endregion

        #region Private methods

        #region Display data

        private void DisplayData()
        {
            try
            {
                // Title and message are copied only for a non-null model. The list step is still
                // called, but it does nothing when the model is null.
                _view.CustomTemplate = _data;
                if (_view.CustomTemplate != null)
                {
                    _view.Title = _view.CustomTemplate.Title;
                    _view.Message = _view.CustomTemplate.Message;
                }

                DisplayCustomTemplateList();
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        /// <summary>
        /// Builds the list as a localized "none" row followed by every template of the model's type
        /// from the common settings. For example, if the settings hold A and B of that type and
        /// CurrentTemplateId equals B's Id, the rows are [None, A, B] and the index becomes 2. If
        /// the id matches no row, the index becomes 0. If the id is empty, the selection is left to
        /// the view.
        /// </summary>
        private void DisplayCustomTemplateList()
        {
            try
            {
                if (_view.CustomTemplate != null)
                {
                    List<CustomTemplate> customTemplatesList = new List<CustomTemplate>();

                    string noneString = ResourceUtil.GetResource(_resourceManager, "lblCustomTemplateSelectorNone");
                    customTemplatesList.Add(new CustomTemplate { Name = noneString });

                    customTemplatesList.AddRange(ApplicationContext.Instance.CommonSettings.GetCustomTemplateByType(_view.CustomTemplate.CustomTemplateType));

                    _view.CustomTemplates = customTemplatesList;

                    if (!string.IsNullOrEmpty(_view.CustomTemplate.CurrentTemplateId) &&
                        _view.CustomTemplates != null)
                    {
                        var selectedItem = _view.CustomTemplates.Where(t => t.Id == _view.CustomTemplate.CurrentTemplateId).FirstOrDefault();
                        if (selectedItem != null)
                        {
                            _view.SelectedCustomTemplateIndex = _view.CustomTemplates.IndexOf(selectedItem);
                        }
                        else if (_view.CustomTemplates.Count > 0)
                        {
                            _view.SelectedCustomTemplateIndex = 0;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
