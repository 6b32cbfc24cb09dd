using System;
using System.ComponentModel;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the Schematron detail control.
    /// </summary>
    public class SchematronDetailControlPresenter : PresenterBase
    {
        #region Members

        private ISchematronDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised when a text of the part shown is edited.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> SchematronDetail_Changed;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(ISchematronDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.SchematronDetail_PropertyChanged += View_SchematronDetail_PropertyChanged;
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
                _view.SchematronDetail_PropertyChanged -= View_SchematronDetail_PropertyChanged;
            }

            _view = null;
        }

        /// <summary>
        /// Shows a part of a Schematron.
        /// </summary>
        public void DisplayData(SchematronDetailModel data, bool isReadOnly)
        {
            _view.SchematronDetail = data;
            _view.IsReadOnly = isReadOnly;
        }

        private void View_SchematronDetail_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SchematronDetail_Changed?.Invoke(this, e);
        }
        #endregion
    }
}
