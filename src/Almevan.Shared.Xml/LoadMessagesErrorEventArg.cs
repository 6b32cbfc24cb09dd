/*
 * Event data that collects LoadMessageException instances in a list created on first access.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.Xml
{
    public class LoadMessagesErrorEventArgs : EventArgs {
        #region "Properties"

        private List<LoadMessageException> _messageErrors;
        public List<LoadMessageException> MessageErrors {
            get {
                if (_messageErrors == null)
                    _messageErrors = new List<LoadMessageException>();

                return _messageErrors;
            }
        }

        public bool ContainsMessageError {
            // Reads the backing field directly, so checking for errors does not allocate the list.
            get { return _messageErrors != null && _messageErrors.Count > 0; }
        }

        #endregion
    }
}
