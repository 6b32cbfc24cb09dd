/*
 * Event data for locating a document by path; only Path comes through a constructor, while
 * LocalPath and both flags stay null or false until assigned.
 */
using System;

namespace Almevan.Shared {

    public class FindDocumentEventArgs : EventArgs {

        public FindDocumentEventArgs() {
        }

        public FindDocumentEventArgs(string path) {
            Path = path;
        }

        public string Path { get; set; }
        public string LocalPath { get; set; }
        public bool UseLibrary { get; set; }
        public bool UseServer { get; set; }
    }
}
