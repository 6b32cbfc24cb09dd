using System;
using System.Collections.Generic;
using System.ComponentModel;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Xml;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Model of the inbound HL7 message task detail.
    /// </summary>
    public class InboundHL7TaskDetailModel : BaseLoggingTaskDetailModel<InboundMessageTaskDefinition>, INotifyPropertyChanging, IMessageConfigurationModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InboundHL7TaskDetailModel"/> class.
        /// </summary>
        public InboundHL7TaskDetailModel(InboundMessageTaskDefinition task, ActionDefinition action, ScenarioSuiteDefinition scenarioSuite, bool isReadOnly)
            : base(task, isReadOnly, scenarioSuite)
        {
            Action = action;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The action the task belongs to.
        /// </summary>
        public ActionDefinition Action { get; private set; }

        /// <summary>
        /// Whether the task can send a custom response: only the MLLP2 receiver answers the messages it receives.
        /// </summary>
        public bool CustomResponseAllowed
        {
            get { return Task.ReceiverType == Almevan.Shared.HL7.ReceiverType.MLLPr2; }
        }

        /// <summary>
        /// Whether a custom response is sent instead of the default acknowledgment.
        /// </summary>
        public bool UseCustomResponse
        {
            get { return Task.UseCustomResponse; }
            set
            {
                if (IsReadOnly || Equals(value, UseCustomResponse))
                {
                    return;
                }

                Task.UseCustomResponse = value;
                OnPropertyChanged(nameof(UseCustomResponse));
            }
        }

        /// <summary>
        /// Whether the custom response is an XML message.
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
            }
        }

        /// <summary>
        /// The library profile of the custom response.
        /// </summary>
        public string SpecificationId
        {
            get { return Task.CustomResponseSpecificationId; }
            set
            {
                if (IsReadOnly || Equals(value, SpecificationId))
                {
                    return;
                }

                Task.CustomResponseSpecificationId = value;
                OnPropertyChanged(nameof(SpecificationId));
                OnPropertyChanged(nameof(SpecificationName));
            }
        }

        /// <summary>
        /// The name of the profile of the custom response in the library.
        /// </summary>
        public string SpecificationName => SpecificationDocument?.Name;

        /// <summary>
        /// The custom response sent to each message received.
        /// </summary>
        public string Message
        {
            get { return Task.CustomResponseTemplate; }
            set
            {
                if (IsReadOnly || Equals(value, Message))
                {
                    return;
                }

                Task.CustomResponseTemplate = value;
                OnPropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// The HL7 v2 profile of the custom response, read from the library.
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
        /// The library document of the HL7 v2 profile of the custom response.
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
        /// The XML profile of the custom response, read from the library.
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
        /// Whether the task listens on the default connection of the options.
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
        /// Whether a connection other than the default one is used.
        /// </summary>
        public bool CustomConnectionEnabled => !Task.UseDefaultConnection;

        /// <summary>
        /// The network connection listened to when not the default one.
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
        /// The receiver (MLLP release) that listens.
        /// </summary>
        public Almevan.Shared.HL7.ReceiverType ReceiverType
        {
            get { return Task.ReceiverType; }
            set
            {
                if (IsReadOnly || Equals(value, ReceiverType))
                {
                    return;
                }

                Task.ReceiverType = value;
                OnPropertyChanged(nameof(ReceiverType));
                OnPropertyChanged(nameof(CustomResponseAllowed));
            }
        }

        /// <summary>
        /// The number of messages the task listens to.
        /// </summary>
        public int ListenToMessageCount
        {
            get { return Task.ListenToMessageCount; }
            set
            {
                if (IsReadOnly || Equals(value, ListenToMessageCount))
                {
                    return;
                }

                Task.ListenToMessageCount = value;
                OnPropertyChanged(nameof(ListenToMessageCount));
            }
        }

        /// <summary>
        /// Whether the task listens until the timeout of the connection instead of a message count.
        /// </summary>
        public bool ListenUntilTimeout
        {
            get { return Task.ListenUntilTimeout; }
            set
            {
                if (IsReadOnly || Equals(value, ListenUntilTimeout))
                {
                    return;
                }

                Task.ListenUntilTimeout = value;
                OnPropertyChanged(nameof(ListenUntilTimeout));
            }
        }

        /// <summary>
        /// Whether the messages received before the task starts are purged.
        /// </summary>
        public bool PurgePendingMessages
        {
            get { return Task.PurgePendingMessages; }
            set
            {
                if (IsReadOnly || Equals(value, PurgePendingMessages))
                {
                    return;
                }

                Task.PurgePendingMessages = value;
                OnPropertyChanged(nameof(PurgePendingMessages));
            }
        }

        /// <summary>
        /// The delimiter written between the segments of the custom response.
        /// </summary>
        public Almevan.Shared.EndOfLineDelimiterType CustomResponseSegmentDelimiter
        {
            get { return Task.CustomResponseSegmentDelimiter; }
            set
            {
                if (IsReadOnly || Equals(value, CustomResponseSegmentDelimiter))
                {
                    return;
                }

                Task.CustomResponseSegmentDelimiter = value;
                OnPropertyChanged(nameof(CustomResponseSegmentDelimiter));
            }
        }

        #endregion

        #region Events

        public event PropertyChangingEventHandler PropertyChanging;

        #endregion
    }
}
