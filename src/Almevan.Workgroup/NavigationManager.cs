/*
 * Creates the workgroup views. Each Show method pairs a new presenter with a new view, places the
 * view in its host, and returns the presenter or form to the caller. A single lazily created
 * instance is reached through Instance. The main form calls
 * ShowDocumentLibraryAndInterfaceViewControl and ShowOptions on it, and Program gets the main form
 * from ShowMain.
 */
using Almevan.Shared;
using Almevan.Workgroup.Presentation;

namespace Almevan.Workgroup
{
    public class NavigationManager
    {
        #region Constructor/Destructor

        public NavigationManager() { }

        #endregion Constructor/Destructor

        #region Statics variables & members

        /// <summary>
        /// Lock object for the double-checked creation in Instance.
        /// </summary>
        private static readonly object padlock = new object();
        private static NavigationManager _instance;
        public static NavigationManager Instance
        {
            get
            {
                // The outer check skips the lock once the instance exists; the inner check stops
                // two threads that both saw null from creating two instances.
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }

        #endregion Statics variables & members

        #region Show Methods

        /// <summary>
        /// The form is only built here; Program passes it to Application.Run.
        /// </summary>
        public Main ShowMain()
        {
            MainPresenter mainPresenter = new MainPresenter();
            return new Main(mainPresenter);
        }
        public DocumentLibraryAndInterfaceViewControlPresenter ShowDocumentLibraryAndInterfaceViewControl(Main owner)
        {
            DocumentLibraryAndInterfaceViewControlPresenter presenter = new DocumentLibraryAndInterfaceViewControlPresenter();
            DocumentLibraryAndInterfaceViewControl control = new DocumentLibraryAndInterfaceViewControl(presenter);

            // The owner disposes whatever the main panel held before adding this control; the
            // caller keeps the returned presenter.
            owner.AddDocumentLibraryAndInterfaceViewControl(control);
            return presenter;
        }
        public Almevan.Conformance.Shared.Presentation.DocumentLibraryControlPresenter ShowDocumentLibrary(DocumentLibraryAndInterfaceViewControl documentLibraryAndInterfaceViewControl)
        {
            Almevan.Conformance.Shared.Presentation.DocumentLibraryControlPresenter presenter = new Almevan.Conformance.Shared.Presentation.DocumentLibraryControlPresenter();
            // These four features are switched on before the control is built from the presenter.
            presenter.CustomTemplateEnabled = true;
            presenter.ExportSpecificationXmlSchemaEnabled = true;
            presenter.ImportElementEnabled = true;
            presenter.ReverseEngineeringEnabled = true;
            Almevan.Conformance.Shared.DocumentLibraryControl control = new Almevan.Conformance.Shared.DocumentLibraryControl(presenter);

            documentLibraryAndInterfaceViewControl.ShowDocumentLibrary(control);

            // Menu visibility is applied only after the control is placed, combining an app
            // setting with the XML-module flag.
            bool isProfileTemplateMenuEnabled = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<bool>(AppSettingType.IsProfileTemplateMenuEnabled, false, false);
            bool isModuleEnabled_Xml = ApplicationContext.Instance.IsModuleEnabled_Xml;
            documentLibraryAndInterfaceViewControl.SetMenuVisibility(isProfileTemplateMenuEnabled, isModuleEnabled_Xml);

            return presenter;
        }
        public void ShowOptions(System.Windows.Forms.Form parentForm)
        {
            var view = new Option(new OptionPresenter());
            // A fresh presenter and dialog are made on every call, shown modally over parentForm.
            view.ShowModal(parentForm);
        }

        #endregion  Show Methods
    }
}
