/*
 * Connects a manual-task detail view to the rest of the application. Registering subscribes to the
 * view's data-change and actions-needed events, DisplayData pushes a model into the view, and each
 * view change is raised again as ManualTaskDetail_DataChanged carrying the view's current model.
 * When the view asks for text-selection actions, two menu entries are added that share one
 * selection object. Choosing either entry stores that selection and opens a generators dialog or a
 * criteria editor through the view. When the dialog reports a choice, the instruction text is
 * rewritten at the stored selection, and the dialog's handlers are detached when it closes.
 * RegisterView has to succeed first, because every other path reads _view.
 */
using System;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Test.Shared.Presentation
{
    public class ManualTaskDetailControlPresenter : PresenterBase
    {
        /// <summary>
        /// Raised each time the view reports a change; the sender passed on is the view event's
        /// sender, not this presenter.
        /// </summary>
        public event EventHandler<ManualTaskDetailDataChangedEventArgs> ManualTaskDetail_DataChanged;

        /// <summary>
        /// Assigned only when base registration succeeds; until then DisplayData fails on the null
        /// view and the exception goes to ManageException.
        /// </summary>
        private IManualTaskDetailControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// Holds the selection from the most recently chosen menu entry; the dialog callbacks read
        /// it later to know where in the instruction to write.
        /// </summary>
        private NumeredTextBoxSelectionEventArgs _textSelectionArgs;

        /// <summary>
        /// Kept so the Closed handler can detach both subscriptions from the editor; it is null
        /// while no editor is tracked.
        /// </summary>
        private TestCriteriaEditorPresenter _criteriaEditorPresenter;


        public void RegisterView(IManualTaskDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call decides IsViewRegistered, and the fields and subscriptions below
                // are set only when it reports success.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.ManualTaskDetail_DataChanged += View_ManualTaskDetail_DataChanged;
                    _view.Actions_Needed += View_Actions_Needed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // If registration never succeeded nothing was subscribed, so there is nothing to
                // detach; unlike the other methods, errors here are swallowed silently.
                if (_view != null)
                {
                    _view.ManualTaskDetail_DataChanged -= View_ManualTaskDetail_DataChanged;
                    _view.Actions_Needed -= View_Actions_Needed;
                }
            }
            catch { }
        }

        public void DisplayData(ManualTaskDetailModel data)
        {
            try
            {
                // The model lives in the view, and later reads of _view.ManualTaskDetail return
                // whatever the view holds rather than this argument.
                _view.ManualTaskDetail = data;
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void View_ManualTaskDetail_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // The payload is read from the view at event time, so listeners receive the view's
                // current model instead of anything carried by e.
                ManualTaskDetailDataChangedEventArgs eventArgs = new ManualTaskDetailDataChangedEventArgs(_view.ManualTaskDetail);
                OnManualTaskDetail_DataChanged(sender, eventArgs);
            }
            catch (Exception exception)
            {
                ManageException(exception);
            }
        }

        #region Actions
        private void View_Actions_Needed(object sender, TextSelectionActionsNeededEventArgs e)
        {
            try
            {
                // One object is shared by both entries, and it captures the start, end and text as
                // they are when the menu is built.
                NumeredTextBoxSelectionEventArgs textSelectionArgs = new NumeredTextBoxSelectionEventArgs(e.StartPosition, e.EndPosition, e.SelectedText);

                //--------------- Insert Variable
                string menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertVariable");

                // Value carries the selection through to the handler, which gets it back from
                // MenuEntry.Value.
                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = menuEntryDisplayName,
                    Value = textSelectionArgs,
                    EventHandler = InsertVariable
                });

                //--------------- Insert Criteria
                menuEntryDisplayName = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_MenuEntry_InsertCriteria");

                e.Actions.Add(new MenuEntry()
                {
                    DisplayName = menuEntryDisplayName,
                    Value = textSelectionArgs,
                    EventHandler = InsertCriteria
                });
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }
        #endregion

        #region Insert Variable
        private void InsertVariable(MenuEntryEventArgs e)
        {
            try
            {
                // The as-cast gives null when Value is not a selection object, and in that case no
                // dialog opens.
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;

                if (_textSelectionArgs != null)
                {
                    string title = ResourceUtil.GetResource(_resourceManager, "lblTaskDetailControl_GeneratorsDetailTitle");

                    GeneratorsDetailModel generatorsDetailModel = new GeneratorsDetailModel(_view.ManualTaskDetail.ScenarioSuite, _view.ManualTaskDetail.IsReadOnly);
                    // The selected text is looked up as a generator name so the dialog can start
                    // with that generator preselected.
                    GeneratorModel selectedGenerator = generatorsDetailModel.GetGeneratorFromName(_textSelectionArgs.SelectedText);

                    GeneratorsDetailPresenter generatorsDetailPresenter = _view.ShowGeneratorsDetail(generatorsDetailModel, selectedGenerator, string.Empty);
                    // A subscription is made for each dialog opened;
                    // GeneratorsDetailPresenter_Closed removes it again.
                    generatorsDetailPresenter.Closed += GeneratorsDetailPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }
        #endregion

        #region Insert Criteria
        private void InsertCriteria(MenuEntryEventArgs e)
        {
            try
            {
                _textSelectionArgs = e.MenuEntry.Value as NumeredTextBoxSelectionEventArgs;

                if (_textSelectionArgs != null)
                {
                    // The editor inherits the read-only flag, the scenario suite and the
                    // specification id from the view's current model.
                    TestCriteriaEditorModel model = new TestCriteriaEditorModel(_view.ManualTaskDetail.IsReadOnly)
                    {
                        ScenarioSuiteDefinition = _view.ManualTaskDetail.ScenarioSuite,
                        ReferenceSpecificationId = _view.ManualTaskDetail.SpecificationId
                    };

                    // Only the latest editor is kept in the field, and the Closed handler detaches
                    // through this stored reference.
                    _criteriaEditorPresenter = _view.ShowCriteriaEditor(model);
                    _criteriaEditorPresenter.Apply_Clicked += CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed += CriteriaEditorPresenter_Closed;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }
        #endregion

        #region Common
        private void GeneratorsDetailPresenter_Closed(object sender, GeneratorsDetailClosedEventArgs e)
        {
            try
            {
                GeneratorsDetailPresenter generatorsDetailPresenter = sender as GeneratorsDetailPresenter;

                if (generatorsDetailPresenter != null)
                {
                    // Detaching goes through sender, so each dialog's subscription is removed
                    // without relying on any stored field.
                    generatorsDetailPresenter.Closed -= GeneratorsDetailPresenter_Closed;
                }

                // Nothing is written when there is no stored selection or when the dialog closed
                // without a generator chosen.
                if (_textSelectionArgs != null && e.SelectedGenerator != null)
                {
                    // The current instruction, the generator name and the stored range go to
                    // AddOrReplaceSelection, and its result replaces the instruction in the view's
                    // model.
                    _view.ManualTaskDetail.Instruction = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.ManualTaskDetail.Instruction, e.SelectedGenerator.Name, _textSelectionArgs);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void CriteriaEditorPresenter_Apply_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The handler stays subscribed until the editor closes, so every Apply click
                // writes criteria against the same stored selection.
                if (_textSelectionArgs != null && (!ObjectEventArgsUtil.IsNullOrEmpty(e)) && (e.Object is CriteriaEditorModel))
                {
                    _view.ManualTaskDetail.Instruction = NumeredTextBoxSelectionEventArgs.AddOrReplaceSelection(_view.ManualTaskDetail.Instruction, ((CriteriaEditorModel)e.Object).Criteria, _textSelectionArgs);
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }

        private void CriteriaEditorPresenter_Closed(object sender, EventArgs e)
        {
            try
            {
                // Detaching and clearing the field lets a later InsertCriteria start fresh; sender
                // is ignored because the stored reference is used instead.
                if (_criteriaEditorPresenter != null)
                {
                    _criteriaEditorPresenter.Apply_Clicked -= CriteriaEditorPresenter_Apply_Clicked;
                    _criteriaEditorPresenter.Closed -= CriteriaEditorPresenter_Closed;

                    _criteriaEditorPresenter = null;
                }
            }
            catch (Exception exception)
            {
                ManageException(ErrorType.Error, exception);
            }
        }
        #endregion

        protected void OnManualTaskDetail_DataChanged(object sender, ManualTaskDetailDataChangedEventArgs e)
        {
            // The null-conditional call means that raising the event with no subscribers does
            // nothing.
            ManualTaskDetail_DataChanged?.Invoke(sender, e);
        }
    }
}
