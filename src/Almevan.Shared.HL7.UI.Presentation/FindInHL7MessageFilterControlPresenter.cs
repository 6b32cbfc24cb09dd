/*
 * Connects a view that edits HL7 message search filters to a filter model. The constructor keeps
 * the model, RegisterView hands it to the view and has the view initialize its display, and the
 * public properties then read the current filter values straight back from the view. RegisterView
 * must run before any property is read, because until then the stored view is null.
 */
using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// This class is used for implement the Model-View-Presenter pattern in the FindInHL7MessageFilterControl user-control.
    /// </summary>
    public class FindInHL7MessageFilterControlPresenter : PresenterBase
    {
        #region Attributes

        private IFindInHL7MessageFilterControlView _view;

        /// <summary>
        /// Manages additional resource information.
        /// </summary>
        private ResourceManager _resourceManager;

        #endregion

        #region data

        /// <summary>
        /// Model supplied at construction; it reaches the view only during RegisterView.
        /// </summary>
        FindInHL7MessageFilterModel _data;

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the FindInHL7MessageFilterControlPresenter class.
        /// </summary>
        public FindInHL7MessageFilterControlPresenter(FindInHL7MessageFilterModel data)
        {
            _data = data;
        }

        #endregion


        #region PubliProperties

        public bool UseFilters
        {
            get
            {
                return _view.UseFilters;
            }
        }

        public string Segment
        {
            get
            {
                return _view.Segment;
            }
        }

        /// <summary>
        /// Field, Component and SubComponent pass the view's integer values through with no range
        /// check here.
        /// </summary>
        public int Field
        {
            get
            {
                return _view.Field;
            }
        }

        public int Component
        {
            get
            {
                return _view.Component;
            }
        }

        public int SubComponent
        {
            get
            {
                return _view.SubComponent;
            }
        }

        #endregion


        #region Implementation of PresenterBase

        public void RegisterView(IFindInHL7MessageFilterControlView view, ResourceManager resourceManager)
        {
            try { 
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                // The model is assigned before InitializeDisplay runs, so the view already holds
                // it while initializing.
                _view.FindInHL7MessageFilter = _data;

                _view.InitializeDisplay();
            } catch (Exception ex) {
                // Any exception from the base call, the assignments or InitializeDisplay is caught
                // here and handed to ManageException with ErrorType.ERROR.
                ManageException(ErrorType.ERROR, ex);
            }
        }

        public void UnregisterView()
        {
            try {
                IFindInHL7MessageFilterControlView view = _view;
            } catch {}
        }


        #endregion

    }

}
