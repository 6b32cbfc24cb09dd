using System;
using System.Xml.Serialization;
using System.Collections.Generic;

using Almevan.Shared.Util;
using System.Xml;
using Almevan.Connectors;
using Almevan.Connectors.Shared.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// This connector class enables HL7 over TCP communications by using a limited-lower-layer-protocol.
    /// The LLP Sender sends messages over LLP.
    /// </summary>
    public class ConnectorLLPSender
    {
        private Connector _connector;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorLLPSender"/> class.
        /// </summary>
        public ConnectorLLPSender()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorLLPSender"/> class.
        /// </summary>
        public ConnectorLLPSender(Connector connector)
        {
            _connector = connector;
        }

        /// <summary>
        /// The connector instance.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }

        /// <summary>
        /// This property is used to represent the acknowledgment timeout.
        /// </summary>
        public string AckTimeout
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.AckTimeout);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.AckTimeout, value);
            }
        }

        /// <summary>
        /// This property is used to represent the buffer size.
        /// </summary>
        public string BufferSize
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.BufferSize);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.BufferSize, value);
            }
        }

        /// <summary>
        /// This property is used to represent the character encoding.
        /// </summary>
        public string CharEncoding
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.CharEncoding);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.CharEncoding, value);
            }
        }

        /// <summary>
        /// This property is used to represent the character set encoding.
        /// </summary>
        public string CharsetEncoding
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.CharsetEncoding);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.CharsetEncoding, value);
            }
        }

        /// <summary>
        /// This property is used to represent the host name.
        /// </summary>
        public string Host
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Host);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Host, value);
            }
        }

        /// <summary>
        /// This property is used to represent whether to keep sender socket open.
        /// </summary>
        public string KeepSendSocketOpen
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.KeepSendSocketOpen);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.KeepSendSocketOpen, value);
            }
        }

        /// <summary>
        /// This property is used to represent the maximum number of retry attempts.
        /// </summary>
        public string MaxRetryCount
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.MaxRetryCount);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.MaxRetryCount, value);
            }
        }

        /// <summary>
        /// This property is used to represent the message end delimiter.
        /// </summary>
        public string MessageEnd
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.MessageEnd);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.MessageEnd, value);
            }
        }

        /// <summary>
        /// This property is used to represent the message start delimiter.
        /// </summary>
        public string MessageStart
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.MessageStart);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.MessageStart, value);
            }
        }

        /// <summary>
        /// This property is used to represent the TCP port.
        /// </summary>
        public string Port
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Port);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Port, value);
            }
        }

        /// <summary>
        /// This property is used to represent the process-of-HL7 acknowledgement response.
        /// </summary>
        public string ProcessHl7AckResponse
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ProcessHl7AckResponse);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ProcessHl7AckResponse, value);
            }
        }

        /// <summary>
        /// This property is used to represent the queue acknowledgement timeout.
        /// </summary>
        public string QueueAckTimeout
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.QueueAckTimeout);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.QueueAckTimeout, value);
            }
        }

        /// <summary>
        /// This property is used to represent the queue poll interval.
        /// </summary>
        public string QueuePollInterval
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.QueuePollInterval);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.QueuePollInterval, value);
            }
        }

        /// <summary>
        /// This property is used to represent the reconnect interval.
        /// </summary>
        public string ReconnectMillisecs
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReconnectMillisecs);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReconnectMillisecs, value);
            }
        }

        /// <summary>
        /// This property is used to represent the record separator.
        /// </summary>
        public string RecordSeparator
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.RecordSeparator);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.RecordSeparator, value);
            }
        }

        /// <summary>
        /// This property is used to represent the reply channel Id.
        /// </summary>
        public string ReplyChannelId
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.ReplyChannelId);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.ReplyChannelId, value);
            }
        }

        /// <summary>
        /// This property is used to represent the rotate queue settings.
        /// </summary>
        public string RotateQueue
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.RotateQueue);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.RotateQueue, value);
            }
        }

        /// <summary>
        /// This property is used to represent the segment end delimiter.
        /// </summary>
        public string SegmentEnd
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.SegmentEnd);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.SegmentEnd, value);
            }
        }

        /// <summary>
        /// This property is used to represent the send timeout.
        /// </summary>
        public string SendTimeout
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.SendTimeout);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.SendTimeout, value);
            }
        }

        /// <summary>
        /// This property is used to represent the TCP protocol class name.
        /// </summary>
        public string TcpProtocolClassName
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.TcpProtocolClassName);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.TcpProtocolClassName, value);
            }
        }

        /// <summary>
        /// This property is used to represent the template.
        /// </summary>
        public string Template
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.Template);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.Template, value);
            }
        }

        /// <summary>
        /// This property is used to represent whether use persistent queues.
        /// </summary>
        public string UsePersistentQueues
        {
            get
            {
                return Connector.GetProperty(ConnectorPropertyType.UsePersistentQueues);
            }
            set
            {
                Connector.SetProperty(ConnectorPropertyType.UsePersistentQueues, value);
            }
        }
    }

    /// <summary>
    /// This class represents a TCP listener connector.
    /// </summary>
    public class ConnectorTCPListener
    {
        #region Members

        private Connector _connector;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorTCPListener"/> class.
        /// </summary>
        public ConnectorTCPListener()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorTCPListener"/> class.
        /// </summary>
        /// <param name="connector">The connector whose values should be used to initialize a new instance of the <see cref="ConnectorTCPListener"/> class.</param>
        public ConnectorTCPListener(Connector connector)
        {
            _connector = connector;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The connector instance.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }

        /// <summary>
        /// The message acknowledgement or application acknowledgement IP address.
        /// </summary>
        public string AckIP
        {
            get { return Connector.GetProperty(ConnectorPropertyType.AckIP); }
            set { Connector.SetProperty(ConnectorPropertyType.AckIP, value); }
        }

        /// <summary>
        /// Send message acknowledgement on preexisting connection or new connection.
        /// </summary>
        public string AckOnNewConnection
        {
            get { return Connector.GetProperty(ConnectorPropertyType.AckOnNewConnection); }
            set { Connector.SetProperty(ConnectorPropertyType.AckOnNewConnection, value); }
        }

        /// <summary>
        /// The message acknowledgement or application acknowledgement port.
        /// </summary>
        public string AckPort
        {
            get { return Connector.GetProperty(ConnectorPropertyType.AckPort); }
            set { Connector.SetProperty(ConnectorPropertyType.AckPort, value); }
        }

        /// <summary>
        /// Specify whether or not to decode the data from Base64.
        /// </summary>
        public string Binary
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Binary); }
            set { Connector.SetProperty(ConnectorPropertyType.Binary, value); }
        }

        /// <summary>
        /// The maximum size of the messages to be transmitted over the network at once (in bytes).
        /// </summary>
        public string BufferSize
        {
            get { return Connector.GetProperty(ConnectorPropertyType.BufferSize); }
            set { Connector.SetProperty(ConnectorPropertyType.BufferSize, value); }
        }

        /// <summary>
        /// The character encoding.
        /// </summary>
        public string CharsetEncoding
        {
            get { return Connector.GetProperty(ConnectorPropertyType.CharsetEncoding); }
            set { Connector.SetProperty(ConnectorPropertyType.CharsetEncoding, value); }
        }

        /// <summary>
        /// The host name or IP address.
        /// </summary>
        public string Host
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Host); }
            set { Connector.SetProperty(ConnectorPropertyType.Host, value); }
        }

        /// <summary>
        /// Specifies whether to keep send message socket open or not.
        /// </summary>
        public string KeepSendSocketOpen
        {
            get { return Connector.GetProperty(ConnectorPropertyType.KeepSendSocketOpen); }
            set { Connector.SetProperty(ConnectorPropertyType.KeepSendSocketOpen, value); }
        }

        /// <summary>
        /// The port where the server application is listening for a TCP connection.
        /// </summary>
        public string Port
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Port); }
            set { Connector.SetProperty(ConnectorPropertyType.Port, value); }
        }

        /// <summary>
        /// The wait time (in milliseconds) for the message receiving thread.
        /// </summary>
        public string ReceiveTimeout
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReceiveTimeout); }
            set { Connector.SetProperty(ConnectorPropertyType.ReceiveTimeout, value); }
        }

        /// <summary>
        /// The response value. Can use $string$ variables.
        /// </summary>
        public string ResponseValue
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ResponseValue); }
            set { Connector.SetProperty(ConnectorPropertyType.ResponseValue, value); }
        }

        #endregion
    }

    /// <summary>
    /// This class represents a TCP sender connecter.
    /// </summary>
    public class ConnectorTCPSender
    {
        #region Members

        private Connector _connector;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorTCPSender"/> class.
        /// </summary>
        public ConnectorTCPSender()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorTCPSender"/> class.
        /// </summary>
        /// <param name="connector">The connector whose values should be used to initialize a new instance of the <see cref="ConnectorTCPSender"/> class.</param>
        public ConnectorTCPSender(Connector connector)
        {
            _connector = connector;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The connector instance.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }

        /// <summary>
        /// The length of time (in milliseconds) to wait for the application acknowledgement.
        /// </summary>
        public string AckTimeout
        {
            get { return Connector.GetProperty(ConnectorPropertyType.AckTimeout); }
            set { Connector.SetProperty(ConnectorPropertyType.AckTimeout, value); }
        }

        /// <summary>
        /// Specifies whether or not to indicate the data is in a Base64-encoded byte array format.
        /// </summary>
        public string Binary
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Binary); }
            set { Connector.SetProperty(ConnectorPropertyType.Binary, value); }
        }

        /// <summary>
        /// The maximum size of the messages to be transmitted over the network at once (in bytes).
        /// </summary>
        public string BufferSize
        {
            get { return Connector.GetProperty(ConnectorPropertyType.BufferSize); }
            set { Connector.SetProperty(ConnectorPropertyType.BufferSize, value); }
        }

        /// <summary>
        /// The character encoding of the data.
        /// </summary>
        public string CharEncoding
        {
            get { return Connector.GetProperty(ConnectorPropertyType.CharEncoding); }
            set { Connector.SetProperty(ConnectorPropertyType.CharEncoding, value); }
        }

        /// <summary>
        /// The host name or IP address.
        /// </summary>
        public string Host
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Host); }
            set { Connector.SetProperty(ConnectorPropertyType.Host, value); }
        }

        /// <summary>
        /// Specifies whether or not to keep the sender socket open.
        /// </summary>
        public string KeepSendSocketOpen
        {
            get { return Connector.GetProperty(ConnectorPropertyType.KeepSendSocketOpen); }
            set { Connector.SetProperty(ConnectorPropertyType.KeepSendSocketOpen, value); }
        }

        /// <summary>
        /// The number of attempts that will be made to reestablish a connection if it is lost while sending. 
        /// </summary>
        public string MaxRetryCount
        {
            get { return Connector.GetProperty(ConnectorPropertyType.MaxRetryCount); }
            set { Connector.SetProperty(ConnectorPropertyType.MaxRetryCount, value); }
        }

        /// <summary>
        /// The port where the sender will send TCP messages.
        /// </summary>
        public string Port
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Port); }
            set { Connector.SetProperty(ConnectorPropertyType.Port, value); }
        }

        /// <summary>
        /// The queue poll interval in milliseconds.
        /// </summary>
        public string QueuePollInterval
        {
            get { return Connector.GetProperty(ConnectorPropertyType.QueuePollInterval); }
            set { Connector.SetProperty(ConnectorPropertyType.QueuePollInterval, value); }
        }

        /// <summary>
        /// The time (in milliseconds) between each attempt to reestablish a lost connection.
        /// </summary>
        public string ReconnectMillisecs
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReconnectMillisecs); }
            set { Connector.SetProperty(ConnectorPropertyType.ReconnectMillisecs, value); }
        }

        /// <summary>
        /// Specifies where responses from reply channels will be sent.
        /// </summary>
        public string ReplyChannelId
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReplyChannelId); }
            set { Connector.SetProperty(ConnectorPropertyType.ReplyChannelId, value); }
        }

        /// <summary>
        /// Whether or not to rotate the configuration queue.
        /// </summary>
        public string RotateQueue
        {
            get { return Connector.GetProperty(ConnectorPropertyType.RotateQueue); }
            set { Connector.SetProperty(ConnectorPropertyType.RotateQueue, value); }
        }

        /// <summary>
        /// The length of time (in milliseconds) to wait for a response from the Endpoint.
        /// </summary>
        public string SendTimeout
        {
            get { return Connector.GetProperty(ConnectorPropertyType.SendTimeout); }
            set { Connector.SetProperty(ConnectorPropertyType.SendTimeout, value); }
        }

        /// <summary>
        /// The response value. Can use $string$ variables.
        /// </summary>
        public string Template
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Template); }
            set { Connector.SetProperty(ConnectorPropertyType.Template, value); }
        }

        /// <summary>
        /// Specifies whether or not to use persistent queues.
        /// </summary>
        public string UsePersistentQueues
        {
            get { return Connector.GetProperty(ConnectorPropertyType.UsePersistentQueues); }
            set { Connector.SetProperty(ConnectorPropertyType.UsePersistentQueues, value); }
        }

        #endregion
    }

    /// <summary>
    /// This connector class provides web service communications over a TCP/IP network.
    /// The endpoint is the Mirth Server that must be configured to receive the connection.
    /// </summary>
    public class ConnectorWebServiceListener
    {
        #region Members

        private Connector _connector;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorWebServiceListener"/> class.
        /// </summary>
        public ConnectorWebServiceListener()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorWebServiceListener"/> class.
        /// </summary>
        /// <param name="connector">The connector whose values should be used to initialize a new instance of the <see cref="ConnectorWebServiceListener"/> class.</param>
        public ConnectorWebServiceListener(Connector connector)
        {
            _connector = connector;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The connector instance.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }

        /// <summary>
        /// The host name or IP address.
        /// </summary>
        public string Host
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Host); }
            set { Connector.SetProperty(ConnectorPropertyType.Host, value); }
        }

        /// <summary>
        /// The port where the server application is listening for a TCP connection.
        /// </summary>
        public string Port
        {
            get { return Connector.GetProperty(ConnectorPropertyType.Port); }
            set { Connector.SetProperty(ConnectorPropertyType.Port, value); }
        }

        /// <summary>
        /// Specifies a custom receiver class.
        /// </summary>
        public string ReceiverClassName
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReceiverClassName); }
            set { Connector.SetProperty(ConnectorPropertyType.ReceiverClassName, value); }
        }

        public string ReceiverPasswords
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReceiverPasswords); }
            set { Connector.SetProperty(ConnectorPropertyType.ReceiverPasswords, value); }
        }

        public string ReceiverResponseValue
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReceiverResponseValue); }
            set { Connector.SetProperty(ConnectorPropertyType.ReceiverResponseValue, value); }
        }

        /// <summary>
        /// Specifies the name of the web service.
        /// </summary>
        public string ReceiverServiceName
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReceiverServiceName); }
            set { Connector.SetProperty(ConnectorPropertyType.ReceiverServiceName, value); }
        }

        /// <summary>
        /// If using authentication, this is the list of authorized usernames.
        /// </summary>
        public string ReceiverUsernames
        {
            get { return Connector.GetProperty(ConnectorPropertyType.ReceiverUsernames); }
            set { Connector.SetProperty(ConnectorPropertyType.ReceiverUsernames, value); }
        }

        #endregion
    }

    /// <summary>
    /// This connector class provides web service communications over a TCP/IP network.
    /// The endpoint is the Mirth Server that must be configured to receive the connection.
    /// </summary>
    public class ConnectorWebServiceSender
    {
        #region Members

        private Connector _connector;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorWebServiceSender"/> class.
        /// </summary>
        public ConnectorWebServiceSender()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorWebServiceSender"/> class.
        /// </summary>
        /// <param name="connector">The connector whose values should be used to initialize a new instance of the <see cref="ConnectorWebServiceSender"/> class.</param>
        public ConnectorWebServiceSender(Connector connector)
        {
            _connector = connector;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The connector instance.
        /// </summary>
        public Connector Connector
        {
            get
            {
                if (_connector == null)
                {
                    _connector = new Connector();
                }
                return _connector;
            }
        }

        /// <summary>
        /// Specifies the attachment contents to include, if using DataHandler for content.times.
        /// </summary>
        public string DispatcherAttachmentContents
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherAttachmentContents); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherAttachmentContents, value); }
        }

        /// <summary>
        /// Specifies the attachment names to include, if using DataHandler for content.times.
        /// </summary>
        public string DispatcherAttachmentNames
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherAttachmentNames); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherAttachmentNames, value); }
        }

        /// <summary>
        /// Specifies the attachment types to include, if using DataHandler for content.times.
        /// </summary>
        public string DispatcherAttachmentTypes
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherAttachmentTypes); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherAttachmentTypes, value); }
        }

        /// <summary>
        /// Specifies the SOAP envelope to use.
        /// </summary>
        public string DispatcherEnvelope
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherEnvelope); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherEnvelope, value); }
        }

        /// <summary>
        /// Specifies whether the request should ignore any response.
        /// </summary>
        public string DispatcherOneWay
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherOneWay); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherOneWay, value); }
        }

        /// <summary>
        /// Specifies the operation/method to invoke on the web service.
        /// </summary>
        public string DispatcherOperation
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherOperation); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherOperation, value); }
        }

        /// <summary>
        /// Specifies the password to pass to the endpoint if using basic authentication.
        /// </summary>
        public string DispatcherPassword
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherPassword); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherPassword, value); }
        }

        /// <summary>
        /// Specifies a custom port. If not specified, the port will be determined from the WSDL.
        /// </summary>
        public string DispatcherPort
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherPort); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherPort, value); }
        }

        /// <summary>
        /// Specifies the channel id to send the response data to.
        /// </summary>
        public string DispatcherReplyChannelId
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherReplyChannelId); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherReplyChannelId, value); }
        }

        /// <summary>
        /// Specifies a custom service. If not specified, the service will bedetermined from the WSDL.
        /// </summary>
        public string DispatcherService
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherService); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherService, value); }
        }

        /// <summary>
        /// Specifies the web service's SOAPAction.
        /// </summary>
        public string DispatcherSoapAction
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherSoapAction); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherSoapAction, value); }
        }

        /// <summary>
        /// Specifies whether or not to use basic authentication. 
        /// </summary>
        public string DispatcherUseAuthentication
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherUseAuthentication); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherUseAuthentication, value); }
        }

        /// <summary>
        /// Specifies whether or not to use MTOM.
        /// </summary>
        public string DispatcherUseMtom
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherUseMtom); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherUseMtom, value); }
        }

        /// <summary>
        /// Specifies the username to pass to the endpoint if using basic authentication.
        /// </summary>
        public string DispatcherUsername
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherUsername); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherUsername, value); }
        }

        /// <summary>
        /// Specifies the operation cache identifier to use when determining endpoint IP address.
        /// </summary>
        public string DispatcherWsdlCacheId
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherWsdlCacheId); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherWsdlCacheId, value); }
        }

        /// <summary>
        /// If the WSDL has been parsed this field will be populated with the list of available operations.
        /// </summary>
        public string DispatcherWsdlOperations
        {
            get { return Connector.GetProperty(ConnectorPropertyType.DispatcherWsdlOperations); }
            set { Connector.SetProperty(ConnectorPropertyType.DispatcherWsdlOperations, value); }
        }

        #endregion
    }

    [XmlRoot(ElementName = "list")]
    public class List
    {
        [XmlElement("connector")]
        public List<Connector> Connectors { get; set; }
    }

    public class InboundTemplate
    {
        /// <summary>
        /// Specifies character encoding attribute for the template data.
        /// </summary>
        [XmlAttribute(AttributeName = "encoding")]
        public string Encoding { get; set; }

        [XmlText]
        public string value { get; set; }
    }

    public class OutboundTemplate
    {
        /// <summary>
        /// Specifies character encoding attribute for the template data.
        /// </summary>
        [XmlAttribute(AttributeName = "encoding")]
        public string Encoding { get; set; }

        [XmlText]
        public string value { get; set; }
    }

    /// <summary>
    /// A named property with a text value.
    /// </summary>
    public class Property
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Property"/> class.
        /// </summary>
        public Property()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Property"/> class.
        /// </summary>
        public Property(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// The name of the property.
        /// </summary>
        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// The value of the property.
        /// </summary>
        [XmlText]
        public string Value { get; set; }
    }

    public class Filter
    {
        #region Members

        private List<Rule> _rules;

        #endregion

        #region Methods

        [XmlArray(ElementName = "rules")]
        [XmlArrayItem(ElementName = "rule")]
        public List<Rule> Rules
        {
            get
            {
                if (_rules == null)
                {
                    _rules = new List<Rule>();
                }
                return _rules;
            }
            set
            {
                _rules = value;
            }
        }

        /// <summary>
        /// Determines whether the filter contains a rule.
        /// </summary>
        /// <returns><c>true</c> if the filter contains a rule; otherwise, <c>false</c>.</returns>
        [XmlIgnore]
        public bool ContainsRule
        {
            get
            {
                return (_rules != null && _rules.Count > 0);
            }
        }

        #endregion
    }

    public class RegularExpressionEntry
    {
        public string RegEx { get; set; }

        public string ReplaceWith { get; set; }

    }

    public class RuleJavaScript
    {
        #region Members

        private Data _data;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleJavaScript"/> class.
        /// </summary>
        public RuleJavaScript()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleJavaScript"/> class.
        /// </summary>
        public RuleJavaScript(Data data)
        {
            _data = data;
        }

        #endregion

        #region Properties

        private Data Data
        {
            get
            {
                if (_data == null)
                {
                    _data = new Data();
                }
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// Gets or sets the script.
        /// </summary>
        /// <value>A <see cref="String"/> containing the script.</value>
        public string Script
        {
            get { return Data.GetProperty(EntryPropertyType.Script) as string; }
            set { Data.SetProperty(EntryPropertyType.Script, value); }
        }

        #endregion
    }

    public class RuleExternalScript
    {
        #region Members

        private Data _data;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleExternalScript"/> class.
        /// </summary>
        public RuleExternalScript()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RuleExternalScript"/> class.
        /// </summary>
        public RuleExternalScript(Data data)
        {
            _data = data;
        }

        #endregion

        #region Properties

        private Data Data
        {
            get
            {
                if (_data == null)
                {
                    _data = new Data();
                }
                return _data;
            }
            set
            {
                _data = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the map variable.
        /// </summary>
        /// <value>A <see cref="String"/> containing the name of the map variable.</value>
        public string Variable
        {
            get { return Data.GetProperty(EntryPropertyType.Variable) as string; }
            set { Data.SetProperty(EntryPropertyType.Variable, value); }
        }

        #endregion
    }

    /// <summary>
    /// A class holding a rule builder value.
    /// </summary>
    public class RuleBuilderValue
    {
        #region Properties

        /// <summary>
        /// An authored value with the expected result.
        /// </summary>
        public string Value { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes an instance of <see cref="RuleBuilderValue"/>.
        /// </summary>
        public RuleBuilderValue()
        {
        }

        #endregion
    }
}
