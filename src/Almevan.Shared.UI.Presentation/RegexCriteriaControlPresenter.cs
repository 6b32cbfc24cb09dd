/*
 * Lets the user keep a list of regular-expression criteria for one criteria type, and lets a
 * criteria editor read or set the selected expression as a string. RegisterView loads that type's
 * criteria from the application-wide manager and wraps each one in an entry model for the view.
 * Adding or deleting entries pushes the full list back to the manager. Property changes and bulk
 * deletes set a dirty flag. UnregisterView then writes the manager back to the application
 * context, but only when the flag is set. A presenter serves exactly one criteria type, fixed at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation {
    public class RegexCriteriaControlPresenter : BaseCriteriaTypeControlPresenter {
        private IRegexCriteriaControlView _view;
        private System.Resources.ResourceManager _resourceManager;

        /// <summary>
        /// Taken from ApplicationContext during RegisterView; null until then, which
        /// SaveRegexCriteriaManager checks.
        /// </summary>
        private RegexCriteriaManager _regexCriteriaManager;

        private CriteriaType _criteriaType;

        public RegexCriteriaControlPresenter(CriteriaType criteriaType) {
            _criteriaType = criteriaType;
        }

        /// <summary>
        /// Dirty flag set by view property changes and by bulk delete, and cleared once the manager
        /// has been saved back.
        /// </summary>
        private bool _regexCriteriaManagerChanged;

        public void RegisterView(IRegexCriteriaControlView view, System.Resources.ResourceManager resourceManager) {
            try {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered) {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.RegexCriteria_PropertyChanged += View_RegexCriteria_PropertyChanged;
                    _view.AddRegexCriteron_Clicked += View_AddRegexCriteron_Clicked;
                    _view.DeleteRegexCriteria_Clicked += View_DeleteRegexCriteria_Clicked;
                    _view.DeleteRegexCriterion_Clicked += View_DeleteRegexCriterion_Clicked;

                    _regexCriteriaManager = ApplicationContext.Instance.RegexCriteriaManager;
                    // Only criteria of this presenter's type are loaded, so one presenter never
                    // shows another type's entries.
                    List<RegexCriterion> regexCriteria = _regexCriteriaManager.GetRegexCriteria(_criteriaType);
                    RegexCriteriaModel regexCriteriaModel = new RegexCriteriaModel();
                    regexCriteriaModel.Entries.AddRange(regexCriteria.Select(entry => {
                        return new RegexCriterionEntryModel(entry);
                    }));

                    _view.RegexCriteria = regexCriteriaModel;
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void UnregisterView() {
            try {
                if (_view != null) {
                    _view.RegexCriteria_PropertyChanged -= View_RegexCriteria_PropertyChanged;
                    _view.AddRegexCriteron_Clicked -= View_AddRegexCriteron_Clicked;
                    _view.DeleteRegexCriteria_Clicked -= View_DeleteRegexCriteria_Clicked;
                    _view.DeleteRegexCriterion_Clicked -= View_DeleteRegexCriterion_Clicked;
                }

                // Runs even when no view was registered; with the flag unset or no manager,
                // nothing is written.
                SaveRegexCriteriaManager();
            }
            catch { }
        }

        /// <summary>
        /// Gives the selected entry's pattern, or null when nothing is selected. The empty string
        /// is returned only when reading the view throws.
        /// </summary>
        public override string GetValue() {
            try {
                var model = _view.SelectedRegexCriterionEntry;
                return model?.Regex;
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }

            return string.Empty;
        }

        /// <summary>
        /// Selects the first entry whose pattern equals the value exactly. If nothing matches,
        /// including a null value that matches no entry, the current selection stays as it was.
        /// </summary>
        public override void SetValue(string value) {
            try {
                var entry = _view.RegexCriteria.Entries.FirstOrDefault(e => e.Regex == value);
                if (entry != null) {
                    _view.SelectedRegexCriterionEntry = entry;
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_RegexCriteria_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            try {
                _regexCriteriaManagerChanged = true;
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_AddRegexCriteron_Clicked(object sender, EventArgs e) {
            try {
                // New entries take this presenter's criteria type; the whole list is then pushed
                // to the manager.
                _view.RegexCriteria.Entries.Add(new RegexCriterionEntryModel(_criteriaType));

                UpdateRegexCriteriaManager();
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_DeleteRegexCriteria_Clicked(object sender, EventArgs e) {
            try {
                // Read-only entries are never deleted. For example, with three entries of which
                // one is read-only, two are removable, so confirmation is asked and the read-only
                // one remains.
                var proceedableEntries = _view.RegexCriteria.Entries.Where(entry => !entry.IsReadOnly).ToList();
                if (proceedableEntries.Count > 0) {
                    // A single removable entry is deleted without asking.
                    if (proceedableEntries.Count > 1) {
                        var confirmation = _view.ShowQuestion(new QuestionMessage(
                            ResourceUtil.GetResource(_resourceManager, "ttlRegexCriteriaControl_DeleteAllRegexCriteria"),
                            ResourceUtil.GetResource(_resourceManager, "lblRegexCriteriaControl_DeleteAllRegexCriteria"),
                            MessageBoxButton.YesNo));

                        if (confirmation != DialogResult.Yes) {
                            return;
                        }
                    }

                    // Unsubscribing stops each removal from raising its own change notification.
                    // Resuming afterwards pushes the list to the manager once.
                    SuspendRegexCriteriaChangedNotification();

                    foreach (var entry in proceedableEntries) {
                        _view.RegexCriteria.Entries.Remove(entry);
                    }

                    ResumeRegexCriteriaChangedNotification(true);
                    _regexCriteriaManagerChanged = true;
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_DeleteRegexCriterion_Clicked(object sender, ObjectEventArgs e) {
            try {
                // Arguments that do not carry an entry model are ignored.
                RegexCriterionEntryModel entry = e.Object as RegexCriterionEntryModel;
                if (entry != null) {
                    _view.RegexCriteria.Entries.Remove(entry);

                    UpdateRegexCriteriaManager();
                }
            }
            catch (Exception exception) {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void SuspendRegexCriteriaChangedNotification() {
            _view.RegexCriteria_PropertyChanged -= View_RegexCriteria_PropertyChanged;
        }

        private void ResumeRegexCriteriaChangedNotification(bool updateRegexCriteriaManager) {
            _view.RegexCriteria_PropertyChanged += View_RegexCriteria_PropertyChanged;

            if (updateRegexCriteriaManager) {
                UpdateRegexCriteriaManager();
            }
        }

        /// <summary>
        /// Converts every entry still in the view, read-only ones included, and hands the full list
        /// to the manager for this criteria type.
        /// </summary>
        private void UpdateRegexCriteriaManager() {
            var regexCriteria = _view.RegexCriteria.Entries.Select(entry => {
                return entry.GetObjectFromModel();
            }).ToList();
            _regexCriteriaManager.SetRegexCriteria(regexCriteria, _criteriaType);
        }

        /// <summary>
        /// Writing the manager back to the context is what makes the edits visible
        /// application-wide.
        /// </summary>
        private void SaveRegexCriteriaManager() {
            if (_regexCriteriaManagerChanged && _regexCriteriaManager != null) {
                ApplicationContext.Instance.RegexCriteriaManager = _regexCriteriaManager;

                _regexCriteriaManagerChanged = false;
            }
        }
    }
}
