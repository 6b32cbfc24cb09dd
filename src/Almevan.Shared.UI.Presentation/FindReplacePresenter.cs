/*
 * Connects a find-and-replace view to the code that searches the document. The caller first builds
 * the presenter with the starting replace flags and search text, then registers a view.
 * Registration pushes those values into the view and subscribes to the view's four click and close
 * events. Each click handler reads the current search options back from the view, packs them into
 * FindReplaceEventArgs and raises them again as this presenter's FindNext, Replace, ReplaceAll or
 * Closed event. Results come back through SetOccurrences or HideOccurrences, which, like the
 * handlers, need RegisterView to have stored a view, and UnregisterView detaches the handlers
 * again.
 */
using System;
using System.Resources;

using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class FindReplacePresenter : PresenterBase
    {
        #region Events

        /// <summary>
        /// Raised with the view's original sender, and its args carry no ReplaceBy text, unlike
        /// Replace and ReplaceAll.
        /// </summary>
        public event EventHandler<FindReplaceEventArgs> FindNext;
        public event EventHandler<FindReplaceEventArgs> Replace;
        public event EventHandler<FindReplaceEventArgs> ReplaceAll;

        /// <summary>
        /// Raised with the presenter itself as sender, not the view.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion // Events
        #region Private members

        private IFindReplaceView _view;
        private ResourceManager _resourceManager;

        /// <summary>
        /// Set only by the constructor and copied into the view during registration, so later
        /// changes to these fields do not reach an already registered view.
        /// </summary>
        protected bool _replaceEnabled;
        protected bool _replaceSelected;
        protected string _selectedText = string.Empty;

        #endregion // Private members

        #region Constructor

        /// <summary>
        /// Leaves both flags false and the search text empty, for subclasses that set the fields
        /// themselves.
        /// </summary>
        protected FindReplacePresenter()
        {
        }

        public FindReplacePresenter(bool replaceEnabled, bool replaceSelected, string selectedText)
        {
            this._replaceEnabled = replaceEnabled;
            this._replaceSelected = replaceSelected;
            this._selectedText = selectedText;
        }

        #endregion // Constructor
        #region Public methods

        /// <summary>
        /// Register the Find and Replace view
        /// </summary>
        /// <param name="view">The Find and Replace view</param>
        public void RegisterView(IFindReplaceView view, ResourceManager resourceManager)
        {
            try
            {
                // The base class decides whether the view counts as registered; nothing is stored
                // or subscribed unless IsViewRegistered is true afterwards.
                base.RegisterView((IBaseView)view, resourceManager);

                if (this.IsViewRegistered)
                {
                    this._view = view;
                    this._resourceManager = resourceManager;
                    this._view.FindNext_Clicked += new EventHandler<EventArgs>(View_FindNext_Clicked);
                    this._view.Replace_Clicked += new EventHandler<EventArgs>(View_Replace_Clicked);
                    this._view.ReplaceAll_Clicked += new EventHandler<EventArgs>(View_ReplaceAll_Clicked);
                    this._view.FindReplace_Closed += new EventHandler<EventArgs>(View_FindReplace_Closed);

                    // The starting values are pushed only after the handlers are attached; a null
                    // selectedText is passed to FindWhat as it is.
                    this._view.ReplaceEnabled = this._replaceEnabled;
                    this._view.ReplaceSelected = this._replaceSelected;
                    this._view.FindWhat = this._selectedText;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Unregister the Find and Replace view
        /// </summary>
        public virtual void UnregisterView()
        {
            try
            {
                // Skips presenters whose view was never stored. Removing handlers through new
                // delegate instances works because delegates compare equal by target and method;
                // _view itself is kept after this.
                if (this._view != null)
                {
                    this._view.FindNext_Clicked -= new EventHandler<EventArgs>(View_FindNext_Clicked);
                    this._view.Replace_Clicked -= new EventHandler<EventArgs>(View_Replace_Clicked);
                    this._view.ReplaceAll_Clicked -= new EventHandler<EventArgs>(View_ReplaceAll_Clicked);
                    this._view.FindReplace_Closed -= new EventHandler<EventArgs>(View_FindReplace_Closed);
                }
            }
            catch { }
        }

        public void SetOccurrences(Int32 occurrences)
        {
            try
            {
                // If no view has been stored yet, the null reference exception is handed to
                // ManageException instead of escaping to the caller.
                this._view.Occurrences = occurrences;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        public void HideOccurrences()
        {
            try
            { 
                // -1 is the value this class sends in place of a real count.
                this._view.Occurrences = -1;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        #endregion // Public methods
        #region View events

        /// <summary>
        /// Respond when the FindNext_Clicked event is fired
        /// </summary>
        protected virtual void View_FindNext_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The options are read from the view at click time, so the args hold whatever the
                // user has entered at that moment.
                OnFindNext(sender, new FindReplaceEventArgs(this._view.FindWhat, this._view.CaseSensitive, this._view.SearchUp, this._view.UseRegex));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when the Replace_Clicked event is fired
        /// </summary>
        protected virtual void View_Replace_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Builds the same args as FindNext plus the ReplaceBy text; ReplaceAll builds
                // identical args, so only the raised event differs.
                OnReplace(sender, new FindReplaceEventArgs(this._view.FindWhat, this._view.ReplaceBy, this._view.CaseSensitive, this._view.SearchUp, this._view.UseRegex));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when the ReplaceAll_Clicked event is fired
        /// </summary>
        protected virtual void View_ReplaceAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                OnReplaceAll(sender, new FindReplaceEventArgs(this._view.FindWhat, this._view.ReplaceBy, this._view.CaseSensitive, this._view.SearchUp, this._view.UseRegex));
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        /// <summary>
        /// Respond when the FindReplace_Closed event is fired
        /// </summary>
        protected virtual void View_FindReplace_Closed(object sender, EventArgs e)
        {
            try
            {
                // Only the args are forwarded; OnClosed uses the presenter as sender instead of
                // the view.
                OnClosed(e);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Show, ex);
            }
        }

        #endregion // View events
        #region Protected methods

        protected void OnFindNext(object sender, FindReplaceEventArgs e)
        {
            // With no subscribers the click is dropped silently.
            if (this.FindNext != null)
            {
                this.FindNext(sender, e);
            }
        }

        protected void OnReplace(object sender, FindReplaceEventArgs e)
        {
            if (this.Replace != null)
            {
                this.Replace(sender, e);
            }
        }

        protected void OnReplaceAll(object sender, FindReplaceEventArgs e)
        {
            if (this.ReplaceAll != null)
            {
                this.ReplaceAll(sender, e);
            }
        }

        protected void OnClosed(EventArgs e)
        {
            if (this.Closed != null)
            {
                this.Closed(this, e);
            }
        }

        #endregion
    }
}
