/*
 * Event data wrapping a LoadXmlDocumentException, which stays null when the parameterless
 * constructor is used.
 */
using System;

namespace Almevan.Shared {

    public class LoadXmlDocumentEventArgs : EventArgs {

        public LoadXmlDocumentEventArgs() {
        }

        public LoadXmlDocumentEventArgs(LoadXmlDocumentException exception) {
            Exception = exception;
        }

        public LoadXmlDocumentException Exception { get; set; }
    }
}
