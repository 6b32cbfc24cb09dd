/*
 * Connects a library element selection view to its host: it holds a model, shows it in the view
 * once a view is registered, and turns the view's events into its own events. RegisterView must be
 * called first, because it stores the view, subscribes five handlers and displays the model;
 * UnregisterView removes those handlers. When OK is clicked with an element selected,
 * LibraryElement_Selected is raised with that element and the model's SelectElement, and then the
 * view is closed. The host learns that the view has closed through Closed. Exceptions in most
 * steps go to ManageException instead of propagating.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using System;
using System.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
    public class LibraryElementSelectorPresenter : PresenterBase
    {
        #region Private member variables
        private ILibraryElementSelectorView _view;
        private ResourceManager _resourceManager;
        private LibraryElementSelectorModel _data;
        #endregion Private member variables

        #region Public Events
        public event EventHandler<EventArgs> EditLibrary_Clicked;
        public event EventHandler<LibraryElementSelectedEventArgs> LibraryElement_Selected;
        public event EventHandler<EventArgs> Closed;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// The model is only stored here; nothing reaches the view until RegisterView.
        /// </summary>
        public LibraryElementSelectorPresenter(LibraryElementSelectorModel data)
        {
            _data = data;
        }
        #endregion Constructor/Destructor

        #region Public methods

        public void RegisterView(ILibraryElementSelectorView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // Proceeds only if the base registration succeeded; otherwise no handlers are
                // attached and _view is not assigned.
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Setup View delegates
                    _view.EditLibrary_Clicked += new EventHandler<EventArgs>(View_EditLibrary_Clicked);
                    _view.Element_SelectedIndexChanged += new EventHandler<EventArgs>(View_Element_SelectedIndexChanged);
                    _view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);
                    _view.Form_Closed += new EventHandler<EventArgs>(View_Form_Closed);

                    // Must follow the assignment of _view, since DisplayData writes through it.
                    DisplayData(_data);
                }

            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Skips the removal when no view was ever registered. Removing a new delegate
                // instance works because delegates compare equal by target and method.
                if (_view != null)
                {
                    _view.EditLibrary_Clicked -= new EventHandler<EventArgs>(View_EditLibrary_Clicked);
                    _view.Element_SelectedIndexChanged -= new EventHandler<EventArgs>(View_Element_SelectedIndexChanged);
                    // This handler may already have been removed by View_Ok_Clicked; removing a
                    // handler that is not subscribed does nothing.
                    _view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
                    _view.Form_Closed -= new EventHandler<EventArgs>(View_Form_Closed);
                }
            }
            catch { }
        }

        public void DisplayData(LibraryElementSelectorModel data)
        {
            try
            {
                // If no view is registered, _view is null, so the exception is passed to
                // ManageException.
                _view.LibraryElementData = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion Public methods

        #region Events handlers
        private void View_EditLibrary_Clicked(object sender, EventArgs e)
        {
            OnEditLibrary_Clicked(e);
        }

        private void View_Element_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Keeps OK enabled only while some element is selected.
                _view.OkEnabled = _view.SelectedElement != null;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedElement != null)
                {
                    // Detaches this handler before raising the event, so later OK clicks no longer
                    // reach it.
                    _view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.ShowLoadingIcon();

                    LibraryElementSelectedEventArgs eventArgs = new LibraryElementSelectedEventArgs(
                        _view.SelectedElement, _view.LibraryElementData.SelectElement);

                    // Listeners run synchronously between showing and hiding the loading icon. If
                    // one throws, the icon stays visible, the selector stays open, and the
                    // exception goes to ManageException.
                    OnLibraryElement_Selected(this, eventArgs);

                    _view.HideLoadingIcon();
                    _view.CloseLibraryElementSelector();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseLibraryElementSelector();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        private void View_Form_Closed(object sender, EventArgs e)
        {
            // Forwards the view's close to the host, with the presenter as sender.
            OnClosed(e);
        }
        #endregion Events handlers

        #region Event triggers
        protected void OnEditLibrary_Clicked(EventArgs e)
        {
            // With no subscribers the event is silently skipped; the same holds for the other
            // triggers.
            if (EditLibrary_Clicked != null)
            {
                EditLibrary_Clicked(this, e);
            }
        }

        /// <summary>
        /// Unlike the other triggers, this passes the caller's sender through; View_Ok_Clicked
        /// supplies the presenter itself.
        /// </summary>
        protected void OnLibraryElement_Selected(object sender, LibraryElementSelectedEventArgs e)
        {
            if (LibraryElement_Selected != null)
            {
                LibraryElement_Selected(sender, e);
            }
        }

        protected void OnClosed(EventArgs e)
        {
            if (Closed != null)
            {
                Closed(this, e);
            }
        }

        #endregion Event triggers
    }
}
