/*
 * Holds the import source choice as one enum value exposed through three bool properties, a shape
 * that suits three radio buttons bound to a single choice. Writing true to any bool changes
 * SelectionType; writing false does nothing, so the choice only moves when another option is set.
 * Each real change of SelectionType raises PropertyChanged for all three bool names, so every
 * bound control refreshes together. The messages, Excel file and connection properties hold each
 * source's details and keep their values whichever source is chosen.
 */
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// The source of a diagram import: HL7 messages (files or a log), an Excel file, or an interface engine connection.
    /// </summary>
    public class ImportInterfaceEngineSelectorModel : INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These strings must equal the bool property names, since they are raised in
        /// PropertyChanged for bindings to those properties.
        /// </summary>
        public const string PROPERTY_IS_MESSAGES_SELECTION = "IsMessagesSelection";
        public const string PROPERTY_IS_EXCEL_FILE_SELECTION = "IsExcelFileSelection";
        public const string PROPERTY_IS_INTERFACE_ENGINE_SELECTION = "IsInterfaceEngineSelection";

        #endregion

        #region Fields

        /// <summary>
        /// Starts on Messages, so IsMessagesSelection reads true before any choice is made.
        /// </summary>
        private InterfaceEngineSelectionType _selectionType = InterfaceEngineSelectionType.Messages;

        #endregion

        #region Constructors

        public ImportInterfaceEngineSelectorModel()
        {
            LogReferenceSelection = new LogReferenceSelectionModel();
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public InterfaceEngineSelectionType SelectionType
        {
            get { return _selectionType; }
            set
            {
                // Writing the current value raises no events.
                if (_selectionType != value)
                {
                    _selectionType = value;
                    OnPropertyChanged(PROPERTY_IS_MESSAGES_SELECTION);
                    OnPropertyChanged(PROPERTY_IS_EXCEL_FILE_SELECTION);
                    OnPropertyChanged(PROPERTY_IS_INTERFACE_ENGINE_SELECTION);
                }
            }
        }

        public bool IsMessagesSelection
        {
            get { return _selectionType == InterfaceEngineSelectionType.Messages; }
            set
            {
                // False is ignored: the choice moves only when another option is set to true, so
                // no state with nothing selected is produced here.
                if (value)
                {
                    SelectionType = InterfaceEngineSelectionType.Messages;
                }
            }
        }

        public bool IsExcelFileSelection
        {
            get { return _selectionType == InterfaceEngineSelectionType.ExcelFile; }
            set
            {
                if (value)
                {
                    SelectionType = InterfaceEngineSelectionType.ExcelFile;
                }
            }
        }

        public bool IsInterfaceEngineSelection
        {
            get { return _selectionType == InterfaceEngineSelectionType.InterfaceEngine; }
            set
            {
                if (value)
                {
                    SelectionType = InterfaceEngineSelectionType.InterfaceEngine;
                }
            }
        }

        /// <summary>
        /// The messages to build the diagram from.
        /// </summary>
        public LogReferenceSelectionModel LogReferenceSelection { get; set; }

        /// <summary>
        /// The Excel file to build the diagram from.
        /// </summary>
        public OpenSaveEntry ExcelFile { get; set; }

        /// <summary>
        /// The interface engine to read the diagram from.
        /// </summary>
        public DataAccessConnection SelectedDataAccessConnection { get; set; }

        #endregion

        #region Methods

        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the change is silent.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
