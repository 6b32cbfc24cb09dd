using System;
using System.ComponentModel;
using System.Collections.Generic;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Model of the message structure tree: the messages, their specification and what the tree hides.
    /// </summary>
    public class MessageStructureModel : INotifyPropertyChanged
    {
        private List<Message.Message> _messages;
        private LibraryDocument _specificationDocument;
        private SpecificationDefinition _specificationDefinition;
        private bool _hideMissingElements;
        private bool _hideContent;
        private HashSet<UsageType> _usageTypeToHide = new HashSet<UsageType>();

        public event PropertyChangedEventHandler PropertyChanged;

        public List<Message.Message> Messages
        {
            get { return _messages; }
            set
            {
                _messages = value;
                OnPropertyChanged(nameof(Messages));
            }
        }

        public LibraryDocument SpecificationDocument
        {
            get { return _specificationDocument; }
            set
            {
                _specificationDocument = value;
                OnPropertyChanged(nameof(SpecificationDocument));
            }
        }

        public SpecificationDefinition SpecificationDefinition
        {
            get { return _specificationDefinition; }
            set
            {
                _specificationDefinition = value;
                OnPropertyChanged(nameof(SpecificationDefinition));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the elements missing from the messages are hidden.
        /// </summary>
        public bool HideMissingElements
        {
            get { return _hideMissingElements; }
            set
            {
                _hideMissingElements = value;
                OnPropertyChanged(nameof(HideMissingElements));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the values of the elements are hidden.
        /// </summary>
        public bool HideContent
        {
            get { return _hideContent; }
            set
            {
                _hideContent = value;
                OnPropertyChanged(nameof(HideContent));
            }
        }

        /// <summary>
        /// Gets or sets the usages whose elements are hidden.
        /// </summary>
        public HashSet<UsageType> UsageTypeToHide
        {
            get { return _usageTypeToHide; }
            set
            {
                _usageTypeToHide = value;
                OnPropertyChanged(nameof(UsageTypeToHide));
            }
        }

        /// <summary>
        /// Gets the tree of the messages with their specification (empty elements shown unless hidden).
        /// </summary>
        public List<EditorMessageTreeNode> GetMessagesRepresentation()
        {
            return HL7MessageTreeModel.GetMessagesRepresentation(Messages ?? new List<Message.Message>(), SpecificationDefinition, !HideMissingElements, UsageTypeToHide);
        }

        /// <summary>
        /// Gets the tree of one message with the specification.
        /// </summary>
        public EditorMessageTreeNode GetMessageRepresentation(Message.Message message)
        {
            return HL7MessageTreeModel.GetMessageRepresentation(message, SpecificationDefinition, !HideMissingElements, UsageTypeToHide);
        }

        /// <summary>
        /// Creates the sub-nodes of a node when it is expanded.
        /// </summary>
        public void ProcessSubNodes(BaseNode node)
        {
            HL7MessageTreeModel.ProcessSubNodes(node, SpecificationDefinition, !HideMissingElements, UsageTypeToHide);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
