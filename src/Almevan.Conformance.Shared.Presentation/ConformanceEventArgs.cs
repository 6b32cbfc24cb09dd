/*
 * Two event argument types carry conformance UI state to listeners. The first holds one enabled
 * flag per action (save, close, gap analysis and so on) plus a list of menu entries. The second
 * reports either that the library changed or which specification definition is selected and
 * whether it is read-only. Neither has logic beyond storing values.
 */
using System;
using System.Collections.Generic;


namespace Almevan.Conformance.Shared.Presentation
{
    public class ConformanceAvailableActionEventArgs : EventArgs
    {
        public bool SaveEnabled { get; set; }

        public bool SaveAsEnabled { get; set; }

        public bool CloseEnabled { get; set; }

        public bool ReverseEngineeringEnabled { get; set; }

        public bool GapAnalysisEnabled { get; set; }

        public bool SynchronizeProfileEnabled { get; set; }

        public bool MessageValidationEnabled { get; set; }

        public bool ManageExtraContentEnabled { get; set; }

        public bool StartMenuEnabled { get; set; }

        /// <summary>
        /// Stays null unless a sender assigns it, because nothing in this class creates the list.
        /// </summary>
        public List<global::Almevan.Shared.MenuEntry> MenuEntries { get; set; }
    }

    public class ConformanceLibraryEventArgs : EventArgs
    {
        public ConformanceLibraryEventArgs()
        {
        }

        public ConformanceLibraryEventArgs(bool isLibraryChanged)
        {
            IsLibraryChanged = isLibraryChanged;
        }

        /// <summary>
        /// Leaves IsLibraryChanged false, so a selection notice and a library-changed notice come
        /// through separate constructors.
        /// </summary>
        public ConformanceLibraryEventArgs(string selectedSpecificationDefinitionName, bool isSelectedSpecificationDefinitionReadOnly)
        {
            SelectedSpecificationDefinitionName = selectedSpecificationDefinitionName;
            IsSelectedSpecificationDefinitionReadOnly = isSelectedSpecificationDefinitionReadOnly;
        }

        public bool IsLibraryChanged { get; set; }

        public string SelectedSpecificationDefinitionName { get; set; }

        public bool IsSelectedSpecificationDefinitionReadOnly { get; set; }
    }
}
