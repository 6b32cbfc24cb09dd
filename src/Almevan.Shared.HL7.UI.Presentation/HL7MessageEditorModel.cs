/*
 * Holds the editable state of an HL7 message editor: a name, message text, specification id,
 * generators whose names serve as variable names, validation errors and usage types to hide. The
 * three text properties turn null into empty, refuse changes while IsReadOnly is true, and raise
 * DataChanged with the matching PROPERTY_ constant only when the value really changes. Each
 * constructor therefore assigns its values before setting IsReadOnly, so a read-only model still
 * receives its initial contents. Changes to the validation error list are forwarded through
 * ValidationErrors_DataChanged, and HideContent reads and persists an application-wide setting
 * rather than per-instance state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class HL7MessageEditorModel
    {
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_MESSAGE = "Message";
        public const string PROPERTY_SPECIFICATION_ID = "SpecificationId";

        private String _name;
        private String _message;
        private String _specificationId;
        private List<Generator> _generators;
        private CxBindingList<HL7MessageValidationError> _validationErrors;
        private HashSet<UsageType> _usageTypeToDisplay;

        /// <summary>
        /// Default constructor
        /// </summary>
        public HL7MessageEditorModel()
        {

        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HL7MessageEditorModel(String name, String message, String specificationId, bool isReadOnly)
        {
            Name = name;
            Message = message;
            SpecificationId = specificationId;
            // Set last, because assigning IsReadOnly first would make the setters above discard
            // the initial values whenever isReadOnly is true.
            IsReadOnly = isReadOnly;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HL7MessageEditorModel(String name, String message, String specificationId, List<Generator> generators, bool isReadOnly)
            : this(name, message, specificationId, isReadOnly)
        {
            // The caller's list reference is stored as is; unlike the shorter constructor, this
            // one also enables variable use.
            _generators = generators;
            UseVariableEnabled = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public HL7MessageEditorModel(String name, OpenSaveEntry messageFile, String specificationId, List<Generator> generators, bool isReadOnly)
        {
            // Does not chain to the other constructors; Message comes from the file instead, and
            // stays null when messageFile is null because its setter is then never called.
            Name = name;
            MessageFile = messageFile;
            SpecificationId = specificationId;
            _generators = generators;
            UseVariableEnabled = true;

            // load file data if present
            if (messageFile != null)
            {
                // Reads the file's messages and writes them back out with the adapter's
                // specifications to produce the editor text.
                var messages = HL7MessageReader.LoadMessagesFromFile(messageFile.UsableFullName, string.Empty,
                     string.Empty, string.Empty, true, null);
                Message = (HL7MessageWriter.WriteHL7Message(messages, ServerAdapter.HL7.Adapter.Instance.Specifications));
            }

            IsReadOnly = isReadOnly;
        }

        public Boolean IsReadOnly { get; set; }

        public Boolean UseVariableEnabled { get; set; }
        public Boolean CreateVariableEnabled { get; set; }
        public String CreateVariableText { get; set; }
        /// <summary>
        /// Raised with a PropertyChangedEventArgs whose name is one of the PROPERTY_ constants.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> DataChanged;
        /// <summary>
        /// Raised with the error list as sender whenever that list reports ListChanged.
        /// </summary>
        public event EventHandler<EventArgs> ValidationErrors_DataChanged;

        public OpenSaveEntry MessageFile { get; set; }

        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                value = value ?? String.Empty;
                // Example: on a fresh model _name is null, so assigning null becomes empty,
                // "".Equals(null) is false, the empty string is stored and DataChanged fires;
                // repeating the same assignment is then ignored.
                if (!this.IsReadOnly && !value.Equals(this.Name))
                {
                    _name = value;
                    OnDataChanged(PROPERTY_NAME);
                }
            }
        }

        public String Message
        {
            get
            {
                return _message;
            }
            set
            {
                value = value ?? String.Empty;
                if (!this.IsReadOnly && !value.Equals(this.Message))
                {
                    _message = value;
                    OnDataChanged(PROPERTY_MESSAGE);
                }
            }
        }

        public String SpecificationId
        {
            get
            {
                return _specificationId;
            }
            set
            {
                value = value ?? String.Empty;
                if (!this.IsReadOnly && !value.Equals(this.SpecificationId))
                {
                    _specificationId = value;
                    OnDataChanged(PROPERTY_SPECIFICATION_ID);
                }
            }
        }

        /// <summary>
        /// Created on first access so callers never see null, even when no constructor supplied a
        /// generator list.
        /// </summary>
        public List<Generator> Generators
        {
            get
            {
                if (_generators == null)
                {
                    _generators = new List<Generator>();
                }

                return _generators;
            }
        }

        /// <summary>
        /// Builds a new list of generator names on every read, so editing the returned list does
        /// not change Generators.
        /// </summary>
        public List<String> VariableNames
        {
            get
            {
                List<String> variableNames = new List<string>();

                foreach (Generator generator in Generators)
                {
                    variableNames.Add(generator.Name);
                }

                return variableNames;
            }
        }

        /// <summary>
        /// Created and subscribed only on first access, so the ListChanged handler is attached once
        /// per model.
        /// </summary>
        public CxBindingList<HL7MessageValidationError> ValidationErrors
        {
            get
            {
                if (_validationErrors == null)
                {
                    _validationErrors = new CxBindingList<HL7MessageValidationError>();
                    _validationErrors.ListChanged += new ListChangedEventHandler(ValidationErrors_ListChanged);
                }

                return _validationErrors;
            }
        }

        /// <summary>
        /// Backed by application settings, so the value is shared by every model and each
        /// assignment saves the settings at once.
        /// </summary>
        public Boolean HideContent
        {
            get { return ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<Boolean>(AppSettingType.HideMessageContent); }
            set { ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.HideMessageContent, value); ApplicationContext.Instance.SaveAppSettings(); }
        }

        /// <summary>
        /// Created on first access and returned by reference; callers add or remove usage types
        /// directly in this set.
        /// </summary>
        public HashSet<UsageType> UsageTypeToHide
        {
            get
            {
                if (_usageTypeToDisplay == null)
                {
                    _usageTypeToDisplay = new HashSet<UsageType>();
                }

                return _usageTypeToDisplay;
            }
        }

        private void OnDataChanged(String propertyName)
        {
            // Raising is skipped when no handler is subscribed.
            if (DataChanged != null)
            {
                DataChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void ValidationErrors_ListChanged(object sender, ListChangedEventArgs e)
        {
            OnValidationErrors_DataChanged(sender, e);
        }

        private void OnValidationErrors_DataChanged(object sender, EventArgs e)
        {
            if (ValidationErrors_DataChanged != null)
            {
                ValidationErrors_DataChanged(sender, e);
            }
        }
    }
}
