/*
 * Event data pairing an error message with its exception; the parameterless constructor leaves
 * both null until assigned.
 */
using System;

namespace Almevan.Shared {

    public class LoadPersistentDictionaryErrorEventArgs : EventArgs {

        public LoadPersistentDictionaryErrorEventArgs() {
        }

        public LoadPersistentDictionaryErrorEventArgs(string message, Exception ex) {
            Message = message;
            Exception = ex;
        }

        public string Message { get; set; }
        public Exception Exception { get; set; }
    }
}
