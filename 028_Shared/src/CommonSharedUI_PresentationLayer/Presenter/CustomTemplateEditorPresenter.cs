using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Presenter of the custom template editor: lists the custom templates of a type, creates, renames, copies and
    /// deletes them, and saves them in the common settings on OK.
    /// </summary>
    public class CustomTemplateEditorPresenter : PresenterBase
    {
        #region Variables

        private readonly CustomTemplateModel _data;
        private ICustomTemplateEditorView _view;
        private ResourceManager _resourceManager;
        private List<CustomTemplate> _customTemplates;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTemplateEditorPresenter"/> class.
        /// </summary>
        /// <param name="data">The type of templates edited and the template selected.</param>
        public CustomTemplateEditorPresenter(CustomTemplateModel data)
        {
            _data = data ?? new CustomTemplateModel();
        }

        #endregion

        #region Properties

        private CustomTemplate SelectedCustomTemplate
        {
            get
            {
                int index = _view.SelectedCustomTemplateIndex;
                return index >= 0 && index < _customTemplates.Count ? _customTemplates[index] : null;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the templates were saved; gives the template selected.
        /// </summary>
        public event EventHandler<CustomTemplateEditorEventArgs> CustomTemplate_DataChanged;

        #endregion

        #region Methods

        public void RegisterView(ICustomTemplateEditorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;
                _view.New_Clicked += View_New_Clicked;
                _view.Rename_Clicked += View_Rename_Clicked;
                _view.Copy_Clicked += View_Copy_Clicked;
                _view.Delete_Clicked += View_Delete_Clicked;
                _view.Templates_SelectedIndexChanged += View_Templates_SelectedIndexChanged;

                _view.CustomTemplate = _data;
                _view.Title = !string.IsNullOrEmpty(_data.Title) ? _data.Title : ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditorEditTemplate");
                _view.TemplatesVisible = true;

                // The templates are edited on copies: nothing changes in the settings before OK
                _customTemplates = ApplicationContext.Instance.CommonSettings.GetCustomTemplateByType(_data.CustomTemplateType)
                                                                              .Select(entry => new CustomTemplate(entry))
                                                                              .ToList();
                _view.InitializeDisplay();

                if (_data.AllCustomControlTypes != null)
                {
                    _view.ShowCustomControlTypes(_data.AllCustomControlTypes);
                }

                DisplayCustomTemplates(_data.CurrentTemplateId);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.Ok_Clicked -= View_Ok_Clicked;
                _view.Cancel_Clicked -= View_Cancel_Clicked;
                _view.New_Clicked -= View_New_Clicked;
                _view.Rename_Clicked -= View_Rename_Clicked;
                _view.Copy_Clicked -= View_Copy_Clicked;
                _view.Delete_Clicked -= View_Delete_Clicked;
                _view.Templates_SelectedIndexChanged -= View_Templates_SelectedIndexChanged;
            }
        }

        private void DisplayCustomTemplates(string selectedId)
        {
            _view.CustomTemplates = new List<CustomTemplate>(_customTemplates);

            CustomTemplate selected = _customTemplates.FirstOrDefault(entry => entry.Id == selectedId) ?? _customTemplates.FirstOrDefault();
            _view.SelectedCustomTemplateIndex = selected != null ? _customTemplates.IndexOf(selected) : -1;

            UpdateButtons();
        }

        private void UpdateButtons()
        {
            bool selected = SelectedCustomTemplate != null;
            _view.RenameEnabled = selected;
            _view.CopyEnabled = selected;
            _view.DeleteEnabled = selected;
            _view.CustomControlsEnabled = selected;
        }

        /// <summary>
        /// Asks for a name, then does the action with it.
        /// </summary>
        private void AskName(string titleResource, string name, Action<string> action)
        {
            NameCustomTemplatePresenter presenter = _view.ShowNameCustomTemplate();
            presenter.NameCustomTemplate_Selected += (sender, e) =>
            {
                try
                {
                    if (e != null && !string.IsNullOrEmpty(e.Name))
                    {
                        action(e.Name);
                    }
                }
                catch (Exception ex)
                {
                    ManageException(ErrorType.Dialog, ex);
                }
            };
            presenter.DisplayData(ResourceUtil.GetResource(_resourceManager, titleResource), name);
        }

        #endregion

        #region Handlers

        private void View_Templates_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateButtons();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_New_Clicked(object sender, EventArgs e)
        {
            AskName("ttlCustomTemplateEditorNewCustomTemplateName", ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorNewCustomTemplateName"), name =>
            {
                CustomTemplate customTemplate = new CustomTemplate
                {
                    Id = Guid.NewGuid().ToString(),
                    Name = name,
                    Type = _data.CustomTemplateType,
                    LastUpdatedDate = DateTime.Now
                };
                _customTemplates.Add(customTemplate);
                DisplayCustomTemplates(customTemplate.Id);
            });
        }

        private void View_Rename_Clicked(object sender, EventArgs e)
        {
            CustomTemplate selected = SelectedCustomTemplate;
            if (selected != null)
            {
                AskName("ttlCustomTemplateEditorRenameCustomTemplateName", selected.Name, name =>
                {
                    selected.Name = name;
                    selected.LastUpdatedDate = DateTime.Now;
                    DisplayCustomTemplates(selected.Id);
                });
            }
        }

        private void View_Copy_Clicked(object sender, EventArgs e)
        {
            CustomTemplate selected = SelectedCustomTemplate;
            if (selected != null)
            {
                string copyName = string.Format(ResourceUtil.GetResource(_resourceManager, "namCustomTemplateEditorCopyCustomTemplateName"), selected.Name);
                AskName("ttlCustomTemplateEditorCopyCustomTemplateName", copyName, name =>
                {
                    CustomTemplate copy = new CustomTemplate(selected, name)
                    {
                        Id = Guid.NewGuid().ToString(),
                        LastUpdatedDate = DateTime.Now
                    };
                    _customTemplates.Add(copy);
                    DisplayCustomTemplates(copy.Id);
                });
            }
        }

        private void View_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                CustomTemplate selected = SelectedCustomTemplate;
                if (selected != null)
                {
                    QuestionMessage question = new QuestionMessage(ResourceUtil.GetResource(_resourceManager, "ttlCustomTemplateEditorDeleteConfirmation"),
                                                                   ResourceUtil.GetResource(_resourceManager, "lblCustomTemplateEditorDeleteConfirmation"),
                                                                   MessageBoxButton.YesNo);
                    if (_view.ShowQuestion(question) == DialogResult.Yes)
                    {
                        _customTemplates.Remove(selected);
                        DisplayCustomTemplates(null);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        /// <summary>
        /// Saves the templates of the type in the common settings and tells which one is selected.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                CommonSettings commonSettings = ApplicationContext.Instance.CommonSettings;
                commonSettings.CustomTemplates.RemoveAll(entry => entry.Type == _data.CustomTemplateType);
                commonSettings.CustomTemplates.AddRange(_customTemplates);
                ApplicationContext.Instance.SaveCommonSettings();

                if (CustomTemplate_DataChanged != null)
                {
                    CustomTemplate_DataChanged(this, new CustomTemplateEditorEventArgs { SelectedCustomTemplate = SelectedCustomTemplate });
                }

                _view.CloseCustomTemplateEditor();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Dialog, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            _view.CloseCustomTemplateEditor();
        }

        #endregion
    }
}
