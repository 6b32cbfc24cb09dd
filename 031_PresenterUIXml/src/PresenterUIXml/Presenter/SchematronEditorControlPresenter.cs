using System;
using System.Resources;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the Schematron editor: the Schematron library of an XML profile.
    /// </summary>
    public class SchematronEditorControlPresenter : PresenterBase
    {
        #region Members

        private ISchematronEditorControlView _view;
        private ResourceManager _resourceManager;
        private SchematronDetailControlPresenter _schematronDetailPresenter;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(ISchematronEditorControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.Element_SelectionChanged += View_Element_SelectionChanged;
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
                _view.Element_SelectionChanged -= View_Element_SelectionChanged;
            }

            _view = null;
        }

        /// <summary>
        /// Shows a Schematron library, one root node per Schematron.
        /// </summary>
        public void DisplayData(SchematronLibraryModel data)
        {
            _view.SchematronLibrary = data;

            foreach (Schematron schematron in data.SchematronLibrary.Schematrons)
            {
                _view.AddRootNode(new BaseNode { Text = string.IsNullOrEmpty(schematron.Title) ? schematron.Id : schematron.Title, Tag = schematron });
            }
        }

        private void View_Element_SelectionChanged(object sender, EventArgs e)
        {
            Schematron schematron = _view.SelectedNodes.Select(node => node.Tag).OfType<Schematron>().FirstOrDefault();

            if (schematron != null)
            {
                if (_schematronDetailPresenter == null)
                {
                    _schematronDetailPresenter = _view.ShowSchematronDetail();
                }

                _schematronDetailPresenter.DisplayData(new SchematronDetailModel(schematron), false);
            }
        }
        #endregion
    }
}
