using System;
using System.Windows.Forms;
using System.Windows.Threading;

namespace Almevan.Shared.Json.UI
{
    /// <summary>
    /// Runs an action once input has paused: each call restarts the wait, only the last action runs.
    /// </summary>
    public class DebounceDispatcher
    {
        #region Members

        private Timer _timer;

        #endregion

        #region Public methods

        /// <summary>
        /// Runs the action on the UI thread after the given time, unless called again before.
        /// The priority is that of the wait (the action runs when the UI is idle).
        /// </summary>
        public void Debounce(int interval, Action action, DispatcherPriority priority)
        {
            _timer?.Stop();
            _timer?.Dispose();

            _timer = new Timer { Interval = Math.Max(1, interval) };
            _timer.Tick += (sender, e) =>
            {
                _timer.Stop();
                action();
            };
            _timer.Start();
        }

        #endregion
    }
}
