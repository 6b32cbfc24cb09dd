/*
 * Exposes the connection, framing, batch and acknowledgement settings of an LLP listener connector
 * as bindable properties for a UI control. Every getter reads straight from the LLPListener
 * section of the wrapped connector held in _connector, and every setter cleans up the incoming
 * value, writes it back only when the model is not read-only, and then calls OnPropertyChanged
 * with the matching name constant. Options shown as Yes/No radio pairs are backed by a single
 * boolean, and the three acknowledgement choices are backed by two booleans, so one setter also
 * refreshes its sibling properties. The PROPERTIES set lists the connector property types this
 * control edits and is handed out through the Properties override.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.Mirth.UI.Presentation
{
    /// <summary>
    /// Presentation model that is bound with data context in Connector LLPListener control
    /// </summary>
    public class ConnectorLLPListenerModel : ConnectorBaseModel
    {
        /// <summary>
        /// Each constant is the exact name of the property it refreshes and is passed to
        /// OnPropertyChanged. Renaming a property without changing its constant would leave
        /// bindings to the new name without change notices.
        /// </summary>
        public static string PROPERTY_LLP_MODE_SERVER_SELECTED = "LLPModeServerSelected";
        public static string PROPERTY_LLP_MODE_CLIENT_SELECTED = "LLPModeClientSelected";
        public static string PROPERTY_LISTENER_ADDRESS = "ListenerAddress";
        public static string PROPERTY_LISTENER_PORT = "ListenerPort";
        public static string PROPERTY_RECONNECT_INTERVAL = "ReconnectInterval";
        public static string PROPERTY_RECEIVE_TIMEOUT = "ReceiveTimeout";
        public static string PROPERTY_BUFFER_SIZE = "BufferSize";
        public static string PROPERTY_PROCESS_BATCH_YES_SELECTED = "ProcessBatchYesSelected";
        public static string PROPERTY_PROCESS_BATCH_NO_SELECTED = "ProcessBatchNoSelected";
        /// <summary>
        /// The ASCII and Hex names refer to two views of the single CharEncoding field, so a setter
        /// for either one raises both names.
        /// </summary>
        public static string PROPERTY_LLP_FRAME_ENCODING_ASCII_SELECTED = "LLPFrameEncodingASCIISelected";
        public static string PROPERTY_LLP_FRAME_ENCODING_HEX_SELECTED = "LLPFrameEncodingHexSelected";
        public static string PROPERTY_START_MESSAGE_CHARACTER = "StartMessageCharacter";
        public static string PROPERTY_END_MESSAGE_CHARACTER = "EndMessageCharacter";
        public static string PROPERTY_RECORD_SEPARATOR_CHARACTER = "RecordSeparatorCharacter";
        public static string PROPERTY_END_SEGMENT_CHARACTER = "EndSegmentCharacter";
        public static string PROPERTY_USE_STRICT_LLP_VALIDATION_YES_SELECTED = "UseStrictLLPValidationYesSelected";
        public static string PROPERTY_USE_STRICT_LLP_VALIDATION_NO_SELECTED = "UseStrictLLPValidationNoSelected";
        public static string PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_YES_SELECTED = "WaitForEndMessageCharacterYesSelected";
        public static string PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_NO_SELECTED = "WaitForEndMessageCharacterNoSelected";
        /// <summary>
        /// Refers to the CharsetEncoding field, which is separate from the LLP frame encoding that
        /// CharEncoding holds.
        /// </summary>
        public static string PROPERTY_FILE_ENCODING_TYPE = "FileEncodingType";
        public static string PROPERTY_SEND_ACK_YES_SELECTED = "SendACKYesSelected";
        public static string PROPERTY_SEND_ACK_NO_SELECTED = "SendACKNoSelected";
        /// <summary>
        /// Names the radio choice that takes the response from the transformer. The
        /// PROPERTY_SEND_ACK_RESPOND_FROM name below is the free-text response value that goes with
        /// it.
        /// </summary>
        public static string PROPERTY_SEND_ACK_RESPOND_FROM_SELECTED = "SendACKRespondFromSelected";
        public static string PROPERTY_SEND_ACK_RESPOND_FROM = "SendACKRespondFrom";
        public static string PROPERTY_SUCCESS_ACK_CODE = "SuccessACKCode";
        public static string PROPERTY_SUCCESS_ACK_MESSAGE = "SuccessACKMessage";
        public static string PROPERTY_ERROR_ACK_CODE = "ErrorACKCode";
        public static string PROPERTY_ERROR_ACK_MESSAGE = "ErrorACKMessage";
        public static string PROPERTY_REJECTED_ACK_CODE = "RejectedACKCode";
        public static string PROPERTY_REJECTED_ACK_MESSAGE = "RejectedACKMessage";
        public static string PROPERTY_MSH15_ACK_ACCEPT_YES_SELECTED = "MSH15ACKAcceptYesSelected";
        public static string PROPERTY_MSH15_ACK_ACCEPT_NO_SELECTED = "MSH15ACKAcceptNoSelected";
        public static string PROPERTY_ACK_ON_NEW_CONNECTION_YES_SELECTED = "ACKOnNewConnectionYesSelected";
        public static string PROPERTY_ACK_ON_NEW_CONNECTION_NO_SELECTED = "ACKOnNewConnectionNoSelected";
        /// <summary>
        /// Both the acknowledgement address and the acknowledgement port are strings in the model,
        /// unlike the integer ListenerPort.
        /// </summary>
        public static string PROPERTY_ACK_ADDRESS = "ACKAddress";
        public static string PROPERTY_ACK_PORT = "ACKPort";

        /// <summary>
        /// Set of Connector properties used by ConnectorLLPListenerControl.
        /// </summary>
        public static HashSet<ConnectorPropertyType> PROPERTIES = new HashSet<ConnectorPropertyType>
        {
            ConnectorPropertyType.ServerMode,
            ConnectorPropertyType.Host,
            ConnectorPropertyType.Port,
            ConnectorPropertyType.ReconnectInterval,
            ConnectorPropertyType.ReceiveTimeout,
            ConnectorPropertyType.BufferSize,
            ConnectorPropertyType.ProcessBatchFiles,
            ConnectorPropertyType.CharEncoding,
            ConnectorPropertyType.MessageStart,
            ConnectorPropertyType.MessageEnd,
            ConnectorPropertyType.RecordSeparator,
            ConnectorPropertyType.SegmentEnd,
            ConnectorPropertyType.UseStrictLLP,
            ConnectorPropertyType.WaitForEndOfMessageCharacter,
            ConnectorPropertyType.CharsetEncoding,
            ConnectorPropertyType.SendAck,
            ConnectorPropertyType.ResponseFromTransformer,
            ConnectorPropertyType.ResponseValue,
            ConnectorPropertyType.AckCodeSuccessful,
            ConnectorPropertyType.AckMsgSuccessful,
            ConnectorPropertyType.AckCodeError,
            ConnectorPropertyType.AckMsgError,
            ConnectorPropertyType.AckCodeRejected,
            ConnectorPropertyType.AckMsgRejected,
            ConnectorPropertyType.CheckMSH15,
            ConnectorPropertyType.AckOnNewConnection,
            ConnectorPropertyType.AckIP,
            ConnectorPropertyType.AckPort
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorLLPListenerModel" /> class.
        /// </summary>
        public ConnectorLLPListenerModel()
        {
            // Builds an empty connector tagged as LLPListener so every getter has a backing object
            // to read from.
            _connector = new Connector
            {
                ConnectorType = ConnectorType.LLPListener
            };
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectorLLPListenerModel" /> class.
        /// </summary>
        /// <param name="connector">Connector model object that holds the Connector LLPListener data.</param>
        public ConnectorLLPListenerModel(Connector connector)
        {
            // A supplied connector is used as it is, and its ConnectorType is not checked or
            // changed. Only a null argument falls back to a fresh connector tagged as LLPListener.
            _connector = connector != null ? connector : new Connector
            {
                ConnectorType = ConnectorType.LLPListener
            };
        }

        #region Properties

        /// <summary>
        /// Gets or sets the value of LLPModeServerSelected.
        /// </summary>
        public bool LLPModeServerSelected
        {
            // Nothing is cached. The value is read from the connector on each call, so changes
            // made to the connector elsewhere show up the next time the property is read.
            get 
            {
                return _connector.LLPListener.ServerMode;
            }
            set
            {
                // Radio-button pattern. Only a true that changes the current state has any effect,
                // and false is ignored because the other button's setter does the switching. For
                // example, when server mode is already on, setting true does nothing, and setting
                // false also does nothing.
                if (value && value != LLPModeServerSelected)
                {
                    // In read-only mode the stored value is left alone, but the notifications
                    // below still fire, so anything that re-reads the property sees the unchanged
                    // stored state.
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ServerMode = true;
                    }
                    // The partner name is raised first, then this property's own name, so both
                    // radio buttons of the pair are told to re-read the shared ServerMode flag.
                    OnPropertyChanged(PROPERTY_LLP_MODE_CLIENT_SELECTED);
                    OnPropertyChanged(PROPERTY_LLP_MODE_SERVER_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of LLPModeClientSelected.
        /// </summary>
        public bool LLPModeClientSelected
        {
            get 
            {
                // Derived as the inverse of ServerMode. This property and LLPModeServerSelected
                // therefore always read as opposites.
                return !_connector.LLPListener.ServerMode;
            }
            set
            {
                // Same rule as the server setter, written the other way round: a true is acted on
                // only when client mode is currently off.
                if (value && value != LLPModeClientSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ServerMode = false;
                    }
                    OnPropertyChanged(PROPERTY_LLP_MODE_SERVER_SELECTED);
                    OnPropertyChanged(PROPERTY_LLP_MODE_CLIENT_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ListenerAddress.
        /// </summary>
        public string ListenerAddress
        {
            get 
            {
                return _connector.LLPListener.Host;
            }
            set
            {
                // A null input becomes an empty string before the comparison. If the host is
                // already "", setting null changes nothing and raises no notice. If the stored
                // host is null, setting null writes "" and raises a notice.
                value = value != null ? value : string.Empty;
                // Uses string equality, so assigning the same text again is a no-op with no
                // notification.
                if (value != _connector.LLPListener.Host)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.Host = value;
                    }
                    OnPropertyChanged(PROPERTY_LISTENER_ADDRESS);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ListenerPort.
        /// </summary>
        public int ListenerPort
        {
            get 
            {
                return _connector.LLPListener.Port;
            }
            set
            {
                // Negative values are clamped to zero before the comparison. Setting -5 stores 0.
                // If 0 is already stored, nothing is written and no notification is raised.
                value = value >= 0 ? value : 0;
                if (value != _connector.LLPListener.Port)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.Port = value;
                    }
                    OnPropertyChanged(PROPERTY_LISTENER_PORT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ReconnectInterval.
        /// </summary>
        public int ReconnectInterval
        {
            get 
            {
                return _connector.LLPListener.ReconnectInterval;
            }
            set
            {
                // Same clamp as the port: negatives become 0, and a clamped value equal to the
                // stored one raises no notice.
                value = value >= 0 ? value : 0;
                if (value != _connector.LLPListener.ReconnectInterval)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ReconnectInterval = value;
                    }
                    OnPropertyChanged(PROPERTY_RECONNECT_INTERVAL);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ReceiveTimeout.
        /// </summary>
        public int ReceiveTimeout
        {
            get 
            {
                return _connector.LLPListener.ReceiveTimeout;
            }
            set
            {
                // Negative timeouts are stored as 0. No upper bound is applied here.
                value = value >= 0 ? value : 0;
                if (value != _connector.LLPListener.ReceiveTimeout)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ReceiveTimeout = value;
                    }
                    OnPropertyChanged(PROPERTY_RECEIVE_TIMEOUT);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of BufferSize.
        /// </summary>
        public int BufferSize
        {
            get 
            {
                return _connector.LLPListener.BufferSize;
            }
            set
            {
                // Negative buffer sizes are stored as 0. Zero itself is accepted as it is.
                value = value >= 0 ? value : 0;
                if (value != _connector.LLPListener.BufferSize)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.BufferSize = value;
                    }
                    OnPropertyChanged(PROPERTY_BUFFER_SIZE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ProcessBatchYesSelected.
        /// </summary>
        public bool ProcessBatchYesSelected
        {
            get 
            {
                // ProcessBatchFiles backs both the Yes and the No property of this pair.
                return _connector.LLPListener.ProcessBatchFiles;
            }
            set
            {
                // Acts only when switching from No to Yes. Then both names are raised so the No
                // button also refreshes.
                if (value && value != ProcessBatchYesSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ProcessBatchFiles = true;
                    }
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_YES_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ProcessBatchNoSelected.
        /// </summary>
        public bool ProcessBatchNoSelected
        {
            get 
            {
                return !_connector.LLPListener.ProcessBatchFiles;
            }
            set
            {
                // Switching to No clears ProcessBatchFiles. Setting false on either property of
                // the pair is ignored.
                if (value && value != ProcessBatchNoSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ProcessBatchFiles = false;
                    }
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_PROCESS_BATCH_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of LLPFrameEncodingASCIISelected.
        /// </summary>
        public bool LLPFrameEncodingASCIISelected
        {
            get 
            {
                // Compares with ASCII only. If CharEncoding holds some other FrameEncodingType
                // value, both the ASCII and the Hex properties read false.
                return _connector.LLPListener.CharEncoding == FrameEncodingType.ASCII;
            }
            set
            {
                // The value != current test means that setting ASCII when it is already selected
                // raises no notifications.
                if (value && value != LLPFrameEncodingASCIISelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.CharEncoding = FrameEncodingType.ASCII;
                    }
                    OnPropertyChanged(PROPERTY_LLP_FRAME_ENCODING_HEX_SELECTED);
                    OnPropertyChanged(PROPERTY_LLP_FRAME_ENCODING_ASCII_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of LLPFrameEncodingHexSelected.
        /// </summary>
        public bool LLPFrameEncodingHexSelected
        {
            get 
            {
                return _connector.LLPListener.CharEncoding == FrameEncodingType.Hex;
            }
            set
            {
                // Writes Hex into CharEncoding, which implicitly turns ASCII off. Both names are
                // then raised so the ASCII button clears.
                if (value && value != LLPFrameEncodingHexSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.CharEncoding = FrameEncodingType.Hex;
                    }
                    OnPropertyChanged(PROPERTY_LLP_FRAME_ENCODING_ASCII_SELECTED);
                    OnPropertyChanged(PROPERTY_LLP_FRAME_ENCODING_HEX_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of StartMessageCharacter.
        /// </summary>
        public string StartMessageCharacter
        {
            get 
            {
                return _connector.LLPListener.MessageStart;
            }
            set
            {
                // Null becomes an empty string. The text is stored as typed, with no check on its
                // length or content.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.MessageStart)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.MessageStart = value;
                    }
                    OnPropertyChanged(PROPERTY_START_MESSAGE_CHARACTER);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of EndMessageCharacter.
        /// </summary>
        public string EndMessageCharacter
        {
            get 
            {
                return _connector.LLPListener.MessageEnd;
            }
            set
            {
                // Same null-to-empty rule as the start character. The value is stored as given,
                // with no validation.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.MessageEnd)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.MessageEnd = value;
                    }
                    OnPropertyChanged(PROPERTY_END_MESSAGE_CHARACTER);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RecordSeparatorCharacter.
        /// </summary>
        public string RecordSeparatorCharacter
        {
            get 
            {
                return _connector.LLPListener.RecordSeparator;
            }
            set
            {
                // Null input is stored as an empty string, and the same text again raises no
                // notice.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.RecordSeparator)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.RecordSeparator = value;
                    }
                    OnPropertyChanged(PROPERTY_RECORD_SEPARATOR_CHARACTER);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of EndSegmentCharacter.
        /// </summary>
        public string EndSegmentCharacter
        {
            get 
            {
                return _connector.LLPListener.SegmentEnd;
            }
            set
            {
                // Null input is stored as an empty string. The notice fires only when the text
                // actually differs.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.SegmentEnd)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.SegmentEnd = value;
                    }
                    OnPropertyChanged(PROPERTY_END_SEGMENT_CHARACTER);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of UseStrictLLPValidationYesSelected.
        /// </summary>
        public bool UseStrictLLPValidationYesSelected
        {
            get 
            {
                return _connector.LLPListener.UseStrictLLP;
            }
            set
            {
                // A true is handled only when strict validation is currently off. It sets
                // UseStrictLLP and raises both names of the pair.
                if (value && value != UseStrictLLPValidationYesSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.UseStrictLLP = true;
                    }
                    OnPropertyChanged(PROPERTY_USE_STRICT_LLP_VALIDATION_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_USE_STRICT_LLP_VALIDATION_YES_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of UseStrictLLPValidationNoSelected.
        /// </summary>
        public bool UseStrictLLPValidationNoSelected
        {
            get 
            {
                return !_connector.LLPListener.UseStrictLLP;
            }
            set
            {
                // A true here clears UseStrictLLP. This property reads as the inverse of the Yes
                // property.
                if (value && value != UseStrictLLPValidationNoSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.UseStrictLLP = false;
                    }
                    OnPropertyChanged(PROPERTY_USE_STRICT_LLP_VALIDATION_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_USE_STRICT_LLP_VALIDATION_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of WaitForEndMessageCharacterYesSelected.
        /// </summary>
        public bool WaitForEndMessageCharacterYesSelected
        {
            get 
            {
                return _connector.LLPListener.WaitForEndOfMessageCharacter;
            }
            set
            {
                // Acts only when switching WaitForEndOfMessageCharacter from false to true.
                if (value && value != WaitForEndMessageCharacterYesSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.WaitForEndOfMessageCharacter = true;
                    }
                    OnPropertyChanged(PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_YES_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of WaitForEndMessageCharacterNoSelected.
        /// </summary>
        public bool WaitForEndMessageCharacterNoSelected
        {
            get 
            {
                return !_connector.LLPListener.WaitForEndOfMessageCharacter;
            }
            set
            {
                // A true here clears WaitForEndOfMessageCharacter. Setting false on either
                // property of the pair has no effect.
                if (value && value != WaitForEndMessageCharacterNoSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.WaitForEndOfMessageCharacter = false;
                    }
                    OnPropertyChanged(PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_WAIT_FOR_END_MESSAGE_CHARACTER_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of FileEncodingType.
        /// </summary>
        public FileEncodingType FileEncodingType
        {
            get 
            {
                return _connector.LLPListener.CharsetEncoding;
            }
            set
            {
                // No normalization is applied, so any enum value, including one outside the
                // defined members, is stored as passed.
                if (value != _connector.LLPListener.CharsetEncoding)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.CharsetEncoding = value;
                    }
                    OnPropertyChanged(PROPERTY_FILE_ENCODING_TYPE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SendACKYesSelected.
        /// </summary>
        public bool SendACKYesSelected
        {
            get 
            {
                // The three acknowledgement choices come from two flags. Yes reads SendAck,
                // RespondFrom reads ResponseFromTransformer, and No is true only when both are
                // false.
                return _connector.LLPListener.SendAck;
            }
            set
            {
                if (value && value != SendACKYesSelected)
                {
                    if (!ReadOnly)
                    {
                        // Both flags are written so that exactly one of the three choices reads
                        // true afterwards. Clearing ResponseFromTransformer is what makes
                        // RespondFrom read false.
                        _connector.LLPListener.SendAck = true;
                        _connector.LLPListener.ResponseFromTransformer = false;
                    }
                    // All three names are raised because this change can flip any of the three
                    // radio buttons, not just one partner.
                    OnPropertyChanged(PROPERTY_SEND_ACK_RESPOND_FROM_SELECTED);
                    OnPropertyChanged(PROPERTY_SEND_ACK_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_SEND_ACK_YES_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SendACKNoSelected.
        /// </summary>
        public bool SendACKNoSelected
        {
            get 
            {
                // True only when neither flag is set. For example, SendAck=false and
                // ResponseFromTransformer=true reads No=false and RespondFrom=true.
                return !_connector.LLPListener.SendAck && !_connector.LLPListener.ResponseFromTransformer;
            }
            set
            {
                if (value && value != SendACKNoSelected)
                {
                    if (!ReadOnly)
                    {
                        // Clears both flags, which is the single state that makes No read true.
                        _connector.LLPListener.SendAck = false;
                        _connector.LLPListener.ResponseFromTransformer = false;
                    }
                    OnPropertyChanged(PROPERTY_SEND_ACK_RESPOND_FROM_SELECTED);
                    OnPropertyChanged(PROPERTY_SEND_ACK_YES_SELECTED);
                    // This property's own name is raised last, after both siblings have been told
                    // to refresh.
                    OnPropertyChanged(PROPERTY_SEND_ACK_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SendACKRespondFromSelected.
        /// </summary>
        public bool SendACKRespondFromSelected
        {
            get 
            {
                // Reads ResponseFromTransformer alone and does not look at SendAck.
                return _connector.LLPListener.ResponseFromTransformer;
            }
            set
            {
                if (value && value != SendACKRespondFromSelected)
                {
                    if (!ReadOnly)
                    {
                        // SendAck is cleared together with setting ResponseFromTransformer, so Yes
                        // reads false once this choice is made.
                        _connector.LLPListener.SendAck = false;
                        _connector.LLPListener.ResponseFromTransformer = true;
                    }
                    OnPropertyChanged(PROPERTY_SEND_ACK_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_SEND_ACK_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_SEND_ACK_RESPOND_FROM_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SendACKRespondFrom.
        /// </summary>
        public string SendACKRespondFrom
        {
            get 
            {
                return _connector.LLPListener.ResponseValue;
            }
            set
            {
                // The response value is kept even when the RespondFrom choice is not selected.
                // Null is stored as an empty string.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.ResponseValue)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.ResponseValue = value;
                    }
                    OnPropertyChanged(PROPERTY_SEND_ACK_RESPOND_FROM);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SuccessACKCode.
        /// </summary>
        public string SuccessACKCode
        {
            get 
            {
                return _connector.LLPListener.AckCodeSuccessful;
            }
            set
            {
                // Null becomes an empty string. The code text is stored without checking its
                // format.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckCodeSuccessful)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckCodeSuccessful = value;
                    }
                    OnPropertyChanged(PROPERTY_SUCCESS_ACK_CODE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of SuccessACKMessage.
        /// </summary>
        public string SuccessACKMessage
        {
            get 
            {
                return _connector.LLPListener.AckMsgSuccessful;
            }
            set
            {
                // Null becomes an empty string. The text is compared and stored as it is.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckMsgSuccessful)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckMsgSuccessful = value;
                    }
                    OnPropertyChanged(PROPERTY_SUCCESS_ACK_MESSAGE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ErrorACKCode.
        /// </summary>
        public string ErrorACKCode
        {
            get 
            {
                return _connector.LLPListener.AckCodeError;
            }
            set
            {
                // Null becomes an empty string. Setting identical text again raises no notice.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckCodeError)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckCodeError = value;
                    }
                    OnPropertyChanged(PROPERTY_ERROR_ACK_CODE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ErrorACKMessage.
        /// </summary>
        public string ErrorACKMessage
        {
            get 
            {
                return _connector.LLPListener.AckMsgError;
            }
            set
            {
                // Null becomes an empty string before the comparison with the stored message.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckMsgError)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckMsgError = value;
                    }
                    OnPropertyChanged(PROPERTY_ERROR_ACK_MESSAGE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RejectedACKCode.
        /// </summary>
        public string RejectedACKCode
        {
            get 
            {
                return _connector.LLPListener.AckCodeRejected;
            }
            set
            {
                // Null becomes an empty string. The code is stored exactly as given.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckCodeRejected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckCodeRejected = value;
                    }
                    OnPropertyChanged(PROPERTY_REJECTED_ACK_CODE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of RejectedACKMessage.
        /// </summary>
        public string RejectedACKMessage
        {
            get 
            {
                return _connector.LLPListener.AckMsgRejected;
            }
            set
            {
                // Null becomes an empty string. The notice fires only on a real change.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckMsgRejected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckMsgRejected = value;
                    }
                    OnPropertyChanged(PROPERTY_REJECTED_ACK_MESSAGE);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of MSH15ACKAcceptYesSelected.
        /// </summary>
        public bool MSH15ACKAcceptYesSelected
        {
            get 
            {
                return _connector.LLPListener.CheckMSH15;
            }
            set
            {
                // A true is handled only when CheckMSH15 is currently off. It sets the flag and
                // raises both names of the pair.
                if (value && value != MSH15ACKAcceptYesSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.CheckMSH15 = true;
                    }
                    OnPropertyChanged(PROPERTY_MSH15_ACK_ACCEPT_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_MSH15_ACK_ACCEPT_YES_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of MSH15ACKAcceptNoSelected.
        /// </summary>
        public bool MSH15ACKAcceptNoSelected
        {
            get 
            {
                return !_connector.LLPListener.CheckMSH15;
            }
            set
            {
                // A true here clears CheckMSH15. This property always reads as the inverse of the
                // Yes property.
                if (value && value != MSH15ACKAcceptNoSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.CheckMSH15 = false;
                    }
                    OnPropertyChanged(PROPERTY_MSH15_ACK_ACCEPT_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_MSH15_ACK_ACCEPT_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ACKOnNewConnectionYesSelected.
        /// </summary>
        public bool ACKOnNewConnectionYesSelected
        {
            get 
            {
                return _connector.LLPListener.AckOnNewConnection;
            }
            set
            {
                // Acts only when switching AckOnNewConnection from false to true.
                if (value && value != ACKOnNewConnectionYesSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckOnNewConnection = true;
                    }
                    OnPropertyChanged(PROPERTY_ACK_ON_NEW_CONNECTION_NO_SELECTED);
                    OnPropertyChanged(PROPERTY_ACK_ON_NEW_CONNECTION_YES_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ACKOnNewConnectionNoSelected.
        /// </summary>
        public bool ACKOnNewConnectionNoSelected
        {
            get 
            {
                return !_connector.LLPListener.AckOnNewConnection;
            }
            set
            {
                // A true here clears AckOnNewConnection. Setting false on either property of the
                // pair is ignored.
                if (value && value != ACKOnNewConnectionNoSelected)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckOnNewConnection = false;
                    }
                    OnPropertyChanged(PROPERTY_ACK_ON_NEW_CONNECTION_YES_SELECTED);
                    OnPropertyChanged(PROPERTY_ACK_ON_NEW_CONNECTION_NO_SELECTED);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ACKAddress.
        /// </summary>
        public string ACKAddress
        {
            get 
            {
                return _connector.LLPListener.AckIP;
            }
            set
            {
                // Null becomes an empty string. The address is stored without any format check.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckIP)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckIP = value;
                    }
                    OnPropertyChanged(PROPERTY_ACK_ADDRESS);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of ACKPort.
        /// </summary>
        public string ACKPort
        {
            get
            {
                return _connector.LLPListener.AckPort;
            }
            set
            {
                // Held as text, so unlike ListenerPort there is no clamp to zero or any numeric
                // check. Null becomes an empty string.
                value = value != null ? value : string.Empty;
                if (value != _connector.LLPListener.AckPort)
                {
                    if (!ReadOnly)
                    {
                        _connector.LLPListener.AckPort = value;
                    }
                    OnPropertyChanged(PROPERTY_ACK_PORT);
                }
            }
        }

        /// <summary>
        /// Gets the ConnectorPropertyType for ConnectorLLPListenerControl.
        /// </summary>
        public override HashSet<ConnectorPropertyType> Properties
        {
            // Returns the shared static PROPERTIES set itself, the same instance for every model,
            // rather than a per-instance copy.
            get { return PROPERTIES; }
        }

        #endregion
    }
}
