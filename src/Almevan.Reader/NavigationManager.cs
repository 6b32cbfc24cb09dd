using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Reader.Presentation;
using Almevan.Shared;
using System.Windows.Forms;

namespace Almevan.Reader
{
    /// <summary>
    /// Module navigation singleton class that controls and switches between the different modules of the application (NavigationManager singleton class holds state and provides shared functionality across the project/solution. 
    /// The class instance is created only once and then stored, subsequent calls will result in a reference to the one created object instead of a recreation.)
    /// </summary>
    public class NavigationManager
    {
        #region Private Members
        /// <summary>
        /// NavigationManager class singleton instance
        /// </summary>
        private static NavigationManager _instance;
        #endregion Private Members

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="NavigationManager"/> class.
        /// </summary>
        protected NavigationManager() { }

        #endregion Construction

        #region Public Properties
        /// <summary>
        /// Gets the instance. All access to NavigationManager is done through this property as NavigationManager is a singleton and only one shared instance is created.
        /// </summary>
        /// <value>The instance of NavigationManager that will be used by all modules of this application.</value>
        public static NavigationManager Instance
        {
            get
            {
                lock (padlock)
                {
                    if (_instance == null)
                    {
                        _instance = new NavigationManager();
                    }

                    return _instance;
                }
            }
        }
        #endregion Public Properties

        #region Navigation Methods
        public Main ShowMain()
        {
            MainPresenter presenter = new MainPresenter();
            return new Main(presenter);
        }

        public void ShowOptions(Form formToDisable)
        {
            OptionPresenter presenter = new OptionPresenter();
            Option view = new Option(presenter);
            view.ShowModal(formToDisable);
        }

        public DocumentLibraryControlPresenter ShowDocumentLibraryControl(Main view)
        {
            DocumentLibraryControlPresenter presenter = new DocumentLibraryControlPresenter();
            DocumentLibraryControl control = new DocumentLibraryControl(presenter);
            view.AddControl(control);
            return presenter;
        }
        #endregion Navigation Methods

        #region Private Members

        private static readonly object padlock = new object();
        #endregion Private Members
    }
}
