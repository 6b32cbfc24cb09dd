/*
 * Single shared entry point for opening the database connection editor.
 * ShowDatabaseConnectionEditor builds a presenter from the given model, wraps an editor form
 * around it, shows that form modally over the owner and returns the presenter.
 */
using Almevan.Connectors.Ensemble.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;

namespace Almevan.Connectors.Ensemble.UI
{
    public class NavigationManager
    {
        #region Singleton (ThreadSafe)

        private static readonly object padlock = new object();
        private static NavigationManager _instance;

        protected NavigationManager()
        {
        }

        public static NavigationManager Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists,
                // and the inner test stops two threads that both saw null from each creating an
                // instance.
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
        #endregion

        #region Public API

        public DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(Form owner, DatabaseConnectionEditorModel data)
        {
            var presenter = new DatabaseConnectionEditorPresenter(data);
            DatabaseConnectionEditor view = new DatabaseConnectionEditor(presenter);
            view.ShowModal(owner);
            return presenter;
        }

        #endregion
    }
}
