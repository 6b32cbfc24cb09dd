/*
 * Lazily created singleton whose ShowMain builds a new presenter and main form on each call
 * without showing it. The caller decides how the form is shown, as the program does by passing it
 * to Application.Run.
 */
using Almevan.Test.Presentation;

namespace Almevan.Test
{
    /// <summary>
    /// Opens the main form of the Test tool; the views inside it are opened by the
    /// <see cref="Almevan.Test.Shared.NavigationManager"/>.
    /// </summary>
    public class NavigationManager
    {
        #region Statics variables & members

        private static readonly object padlock = new object();
        private static NavigationManager _instance;

        public static NavigationManager Instance
        {
            get
            {
                // The outer check avoids locking once the instance exists; the inner check stops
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

        public Main ShowMain()
        {
            MainPresenter mainPresenter = new MainPresenter();
            return new Main(mainPresenter);
        }

        #endregion Show Methods
    }
}
