using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Test.BusinessObject;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared;
using Almevan.Shared.Xml;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the outbound HL7 message task detail.
    /// </summary>
    public class OutboundHL7TaskDetailModel : BaseLoggingTaskDetailModel<OutboundMessageTaskDefinition>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="OutboundHL7TaskDetailModel"/> class.
        /// </summary>
        public OutboundHL7TaskDetailModel(OutboundMessageTaskDefinition task, bool isReadOnly, ScenarioSuiteDefinition scenarioSuite)
            : base(task, isReadOnly, scenarioSuite)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The outbound message task (the task itself).
        /// </summary>
        public OutboundMessageTaskDefinition OutboundHL7 => Task;

        /// <summary>
        /// The message sent by the task.
        /// </summary>
        public string Message
        {
            get { return Task.Packet; }
            set
            {
                if (IsReadOnly || Equals(value, Message))
                {
                    return;
                }

                Task.Packet = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// The network connection used when not the default one.
        /// </summary>
        public string SelectedConnection
        {
            get { return Task.NetworkConnectionId; }
            set
            {
                if (IsReadOnly || Equals(value, SelectedConnection))
                {
                    return;
                }

                Task.NetworkConnectionId = value;
                OnPropertyChanged(nameof(SelectedConnection));
            }
        }

        /// <summary>
        /// Gets or sets the UseDefaultConnection.
        /// </summary>
        public bool UseDefaultConnection
        {
            get { return Task.UseDefaultConnection; }
            set
            {
                if (IsReadOnly || Equals(value, UseDefaultConnection))
                {
                    return;
                }

                Task.UseDefaultConnection = value;
                OnPropertyChanged(nameof(UseDefaultConnection));
                OnPropertyChanged(nameof(CustomConnectionEnabled));
            }
        }

        /// <summary>
        /// Gets or sets the UseXmlFormat.
        /// </summary>
        public bool UseXmlFormat
        {
            get { return Task.UseXmlFormat; }
            set
            {
                if (IsReadOnly || Equals(value, UseXmlFormat))
                {
                    return;
                }

                Task.UseXmlFormat = value;
                OnPropertyChanged(nameof(UseXmlFormat));
                OnPropertyChanged(nameof(UseER7Format));
            }
        }

        /// <summary>
        /// Whether the message is ER7 (the opposite of XML).
        /// </summary>
        public bool UseER7Format
        {
            get { return !Task.UseXmlFormat; }
            set
            {
                if (IsReadOnly || Equals(value, UseER7Format))
                {
                    return;
                }

                Task.UseXmlFormat = !value;
                OnPropertyChanged(nameof(UseER7Format));
                OnPropertyChanged(nameof(UseXmlFormat));
            }
        }

        /// <summary>
        /// Gets or sets the SpecificationId.
        /// </summary>
        public string SpecificationId
        {
            get { return Task.SpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, SpecificationId))
                {
                    return;
                }

                Task.SpecificationId = value;
                OnPropertyChanged(nameof(SpecificationId));
                OnPropertyChanged(nameof(SpecificationName));
            }
        }

        /// <summary>
        /// The name of the specification of the task in the library.
        /// </summary>
        public string SpecificationName => SpecificationDocument?.Name;

        /// <summary>
        /// The HL7 v2 specification of the task, read from the library.
        /// </summary>
        public SpecificationDefinition SpecificationDefinition
        {
            get
            {
                LibraryDocument document;
                return SpecificationLibraryUtil.GetSpecificationDefinition(SpecificationId, out document);
            }
        }

        /// <summary>
        /// The library document of the HL7 v2 specification of the task.
        /// </summary>
        public LibraryDocument SpecificationDocument
        {
            get
            {
                LibraryDocument document;
                SpecificationLibraryUtil.GetSpecificationDefinition(SpecificationId, out document);
                return document;
            }
        }

        /// <summary>
        /// The XML specification of the task, read from the library.
        /// </summary>
        public SpecificationDefinitionXml SpecificationDefinitionXml
        {
            get
            {
                LibraryDocument document;
                return SpecificationLibraryUtil.GetSpecificationDefinitionXml(SpecificationId, out document);
            }
        }

        /// <summary>
        /// The number of connection attempts.
        /// </summary>
        public int ConnectionAttempts
        {
            get { return Task.ConnectionAttempts; }
            set
            {
                if (IsReadOnly || Equals(value, ConnectionAttempts))
                {
                    return;
                }

                Task.ConnectionAttempts = value;
                OnPropertyChanged(nameof(ConnectionAttempts));
            }
        }

        /// <summary>
        /// Whether the task waits for the response (acknowledgment).
        /// </summary>
        public bool WaitForResponse
        {
            get { return Task.WaitForResponse; }
            set
            {
                if (IsReadOnly || Equals(value, WaitForResponse))
                {
                    return;
                }

                Task.WaitForResponse = value;
                OnPropertyChanged(nameof(WaitForResponse));
            }
        }

        /// <summary>
        /// The delimiter written between segments.
        /// </summary>
        public EndOfLineDelimiterType SegmentDelimiter
        {
            get { return Task.SegmentDelimiter; }
            set
            {
                if (IsReadOnly || Equals(value, SegmentDelimiter))
                {
                    return;
                }

                Task.SegmentDelimiter = value;
                OnPropertyChanged(nameof(SegmentDelimiter));
            }
        }

        /// <summary>
        /// Whether a connection other than the default one is used.
        /// </summary>
        public bool CustomConnectionEnabled => !Task.UseDefaultConnection;

        #endregion
    }
}
