using System;

namespace Almevan.Shared {

    /// <summary>
    /// Progress of a loading: the index of the current element, the total count, and whether it finished.
    /// </summary>
    public class LoadingProgressEventArgs : EventArgs {

        /// <summary>
        /// A progress with no element yet (derived event args set their own step).
        /// </summary>
        public LoadingProgressEventArgs() {
        }

        public LoadingProgressEventArgs(int indexCurrentElement, int totalElement)
            : this(indexCurrentElement, totalElement, false) {
        }

        public LoadingProgressEventArgs(int indexCurrentElement, int totalElement, bool finished) {
            IndexCurrentElement = indexCurrentElement;
            TotalElement = totalElement;
            Finished = finished;
        }

        public LoadingProgressEventArgs(object currentElement, int indexCurrentElement, int totalElement)
            : this(indexCurrentElement, totalElement, false) {
            CurrentElement = currentElement;
        }

        /// <summary>
        /// The element loaded (a message …), when the loading gives it.
        /// </summary>
        public object CurrentElement { get; private set; }
        public object CurrentElementObject { get { return CurrentElement; } }
        public int IndexCurrentElement { get; private set; }
        public int TotalElement { get; private set; }
        public bool Finished { get; private set; }
    }
}
