/*
 * Builds the application's views together with their presenters and hands them to the caller,
 * through one shared instance that is created lazily under a lock. ShowMain returns the main
 * window without showing it, and Program passes it to the message loop. ShowOptions opens the
 * options dialog modally against a given form. ShowDocumentLibraryControl builds the library
 * control, switches on four of its features, places it into the given main view and returns the
 * presenter.
 */
using Almevan.Shared.UI;
using Almevan.Conformance.Presentation;
using log4net;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;

namespace Almevan.Conformance
{
    public class NavigationManager
    {
        /// <summary>
        /// Being protected, outside code cannot construct this class directly and reaches it
        /// through Instance instead, though subclasses still can.
        /// </summary>
        protected NavigationManager()
        {
        }

        /// <summary>
        /// Instance Singleton
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        // The check is repeated inside the lock because two threads can both pass
                        // the outer check, and without it the second thread would replace the
                        // first instance.
                        if (_instance == null)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// Show the Main view.
        /// </summary>
        /// <returns>Return the Main instance.</returns>
        public Main ShowMain()
        {
            return new Main(new MainPresenter());
        }

        public void ShowOptions(System.Windows.Forms.Form formToDisable)
        {
            Option newOption = new Option(new OptionPresenter());
            newOption.ShowModal(formToDisable);
        }

        /// <summary>
        /// The presenter is returned rather than the control, because the caller works with the
        /// control through the presenter once it sits in the view.
        /// </summary>
        public DocumentLibraryControlPresenter ShowDocumentLibraryControl(Main view)
        {
            DocumentLibraryControlPresenter documentLibraryControlPresenter = new DocumentLibraryControlPresenter();
            DocumentLibraryControl documentLibraryControl = new DocumentLibraryControl(documentLibraryControlPresenter);

            documentLibraryControlPresenter.ReverseEngineeringEnabled = true;
            documentLibraryControlPresenter.ExportSpecificationXmlSchemaEnabled = true;
            documentLibraryControlPresenter.ImportElementEnabled = true;
            documentLibraryControlPresenter.CustomTemplateEnabled = true;

            view.AddControl(documentLibraryControl);

            return documentLibraryControlPresenter;
        }

        private static NavigationManager _instance;
        private static readonly object padlock = new object();
    }
}
