/*
 * Event data that carries one path string in SelectedPath. Build it with the path, or use the
 * empty constructor and assign SelectedPath afterward; until then it is null.
 */
using Almevan.Test.BusinessObject;
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class BrowseFolderDialogEventArgs : EventArgs
    {
        public string SelectedPath { get; set; }

        public BrowseFolderDialogEventArgs()
        {
        }

        public BrowseFolderDialogEventArgs(string selectedPath)
        {
            SelectedPath = selectedPath;
        }
    }
}
