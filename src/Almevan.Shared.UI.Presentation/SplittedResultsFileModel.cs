/*
 * Holds the state of the dialog that saves results across several files: one split option kept in
 * a single enum field, the two split amounts, the target file and the files to avoid. The four
 * Is...Selected properties are views over that one field, so at most one of them reads true, and
 * setting any of them to true goes through SplitResultsOption. Every real change of the option or
 * of either amount raises DataChanged. A change of the option also raises the four
 * Is...Selected...Changed events, so that each choice's binding reads its value again.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the dialog that saves results split in several files: how they are split, the file name
    /// and the files that must not be overwritten.
    /// </summary>
    public class SplittedResultsFileModel
    {
        #region Constants

        /// <summary>
        /// Each constant is the exact name of the matching property below, so renaming a property
        /// means changing its constant too.
        /// </summary>
        public const string PROPERTY_IS_CUSTOMIZED_SIZE_SELECTED = "IsCustomizedSizeSelected";
        public const string PROPERTY_IS_MESSAGE_COUNT_SELECTED = "IsMessageCountSelected";
        public const string PROPERTY_IS_INITIAL_FILE_STRUCTURE_SELECTED = "IsInitialFileStructureSelected";
        public const string PROPERTY_IS_NO_SPLIT_SELECTED = "IsNoSplitSelected";
        public const string PROPERTY_CUSTOMIZED_SIZE = "CustomizedSize";
        public const string PROPERTY_MESSAGE_COUNT = "MessageCount";

        #endregion

        #region Variables

        /// <summary>
        /// Starts at NoSplit, so a new model reads IsNoSplitSelected as true and the other three as
        /// false.
        /// </summary>
        private SplitResultsOptions _splitResultsOption = SplitResultsOptions.NoSplit;
        private long _customizedSize;
        private long _messageCount;
        private List<OpenSaveEntry> _avoidList;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the options offered (all when null).
        /// </summary>
        public HashSet<SplitResultsOptions> DisplayedOptions { get; set; }

        public string MessageCountLabel { get; set; }

        public OpenSaveEntry FileName { get; set; }

        /// <summary>
        /// Gets or sets the files the results must not be saved to.
        /// </summary>
        public List<OpenSaveEntry> AvoidList
        {
            // Creates an empty list on first read, and again after AvoidList was set to null, so
            // callers always get a list they can add to.
            get { return _avoidList ?? (_avoidList = new List<OpenSaveEntry>()); }
            set { _avoidList = value; }
        }

        public SplitResultsOptions SplitResultsOption
        {
            get { return _splitResultsOption; }
            set
            {
                // An equal value returns with no event, so selecting the option already chosen
                // (for example IsMessageCountSelected = true twice) raises nothing.
                if (value != _splitResultsOption)
                {
                    _splitResultsOption = value;
                    // DataChanged fires before the four selection events, so its handlers already
                    // see the new option through every Is...Selected getter.
                    OnDataChanged(EventArgs.Empty);
                    // The dialog's bindings of the choices read them again (Mono refreshes a binding on its property's Changed event only).
                    IsCustomizedSizeSelectedChanged?.Invoke(this, EventArgs.Empty);
                    IsMessageCountSelectedChanged?.Invoke(this, EventArgs.Empty);
                    IsInitialFileStructureSelectedChanged?.Invoke(this, EventArgs.Empty);
                    IsNoSplitSelectedChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public bool IsCustomizedSizeSelected
        {
            get { return _splitResultsOption == SplitResultsOptions.CustomizedSize; }
            // Only true has effect; false is ignored, so unchecking one choice leaves the option
            // as it was until another choice is set to true.
            set { if (value) { SplitResultsOption = SplitResultsOptions.CustomizedSize; } }
        }

        public bool IsMessageCountSelected
        {
            get { return _splitResultsOption == SplitResultsOptions.MessageCount; }
            set { if (value) { SplitResultsOption = SplitResultsOptions.MessageCount; } }
        }

        public bool IsInitialFileStructureSelected
        {
            get { return _splitResultsOption == SplitResultsOptions.InitialFileStructure; }
            set { if (value) { SplitResultsOption = SplitResultsOptions.InitialFileStructure; } }
        }

        public bool IsNoSplitSelected
        {
            get { return _splitResultsOption == SplitResultsOptions.NoSplit; }
            set { if (value) { SplitResultsOption = SplitResultsOptions.NoSplit; } }
        }

        public long CustomizedSize
        {
            get { return _customizedSize; }
            set
            {
                // The amount is stored whatever option is selected and is not range-checked, so
                // zero or negative values are kept as given; only DataChanged is raised, with no
                // per-property Changed event.
                if (value != _customizedSize)
                {
                    _customizedSize = value;
                    OnDataChanged(EventArgs.Empty);
                }
            }
        }

        public long MessageCount
        {
            get { return _messageCount; }
            set
            {
                if (value != _messageCount)
                {
                    _messageCount = value;
                    OnDataChanged(EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        public event EventHandler IsCustomizedSizeSelectedChanged;
        public event EventHandler IsMessageCountSelectedChanged;
        public event EventHandler IsInitialFileStructureSelectedChanged;
        public event EventHandler IsNoSplitSelectedChanged;

        #endregion

        #region Methods

        private void OnDataChanged(EventArgs e)
        {
            if (DataChanged != null)
            {
                DataChanged(this, e);
            }
        }

        #endregion
    }
}
