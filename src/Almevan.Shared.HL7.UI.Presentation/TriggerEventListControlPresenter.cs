/*
 * Presents a trigger event tree view. RegisterView stores the view and listens for double-clicks,
 * and DisplayData rebuilds the tree from a specification. A double-click or a direct call to
 * SelectCurrentTriggerEvent raises TriggerEvent_Selected for the selected message definition. Most
 * methods pass their errors to ManageException instead of letting them propagate.
 */
using System;
using System.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class TriggerEventListControlPresenter : PresenterBase
    {
        private ITriggerEventListControlView _view;
        private ResourceManager _resourceManager;

        public event EventHandler<TriggerEventSelectionEventArgs> TriggerEvent_Selected;

        #region Main
        /// <summary>
        /// Each call adds another double-click subscription, so a view registered twice raises
        /// selection twice per double-click unless UnregisterView is called in between.
        /// </summary>
        public void RegisterView(ITriggerEventListControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.TriggerEvent_DoubleClicked += View_TriggerEvent_DoubleClicked;
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// Detaches the double-click handler but keeps the view reference, and ignores any
        /// exception.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.TriggerEvent_DoubleClicked -= View_TriggerEvent_DoubleClicked;
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Needs RegisterView first; with no view, the null access is caught and reported through
        /// ManageException.
        /// </summary>
        public void DisplayData(SpecificationDefinition data)
        {
            try
            {
                _view.TriggerEventTree.Clear();
                _view.TriggerEventTree.CreateTree(data);
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Unknown, ex);
            }
        }

        public void SelectCurrentTriggerEvent()
        {
            try
            {
                // No selection, or a node whose Tag is not a MessageDefinition, raises nothing.
                if (_view.SelectedTriggerEventNode != null && _view.SelectedTriggerEventNode.Tag is MessageDefinition)
                {
                    var eventArgs = new TriggerEventSelectionEventArgs(_view.SelectedTriggerEventNode.Tag as MessageDefinition, _view.TriggerEventTree.SpecificationDefinition);
                    OnTriggerEvent_Selected(this, eventArgs);
                }
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// Does nothing before a view is registered.
        /// </summary>
        public void IsReadOnly(bool readOnly)
        {
            if (this._view != null)
            {
                this._view.IsReadOnly = readOnly;
            }
        }
        #endregion

        #region - Handled events -

        private void View_TriggerEvent_DoubleClicked(object sender, EventArgs e)
        {
            try
            {
                SelectCurrentTriggerEvent();
            }
            catch (Exception ex)
            {
                ManageException(Shared.ErrorType.Unknown, ex);
            }
        }

        /// <summary>
        /// With no subscribers, the selection is dropped silently.
        /// </summary>
        private void OnTriggerEvent_Selected(object sender, TriggerEventSelectionEventArgs e)
        {
            if (TriggerEvent_Selected != null)
            {
                TriggerEvent_Selected(sender, e);
            }
        }
        #endregion
    }
}
