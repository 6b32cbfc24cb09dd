using System.Collections.Generic;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// How reverse engineering groups the messages of a log into message flows: the fields whose values
    /// identify the messages of one flow.
    /// </summary>
    public class MessageFlowIdentification
    {
        #region Fields

        private List<MessageFlowIdentificationField> _identifiers;

        #endregion

        #region Properties

        /// <summary>
        /// The fields identifying a flow.
        /// </summary>
        public List<MessageFlowIdentificationField> Identifiers
        {
            get
            {
                if (_identifiers == null)
                {
                    _identifiers = new List<MessageFlowIdentificationField>();
                }
                return _identifiers;
            }
        }

        public bool ContainsIdentifier
        {
            get { return _identifiers != null && _identifiers.Count > 0; }
        }

        /// <summary>
        /// Whether identifier values are compared as numbers (so "0012" and "12" are the same flow).
        /// </summary>
        public bool ConsiderIdAsNumeric { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The default identification: the patient identifier (PID-3.1), present in every HL7 version.
        /// </summary>
        public static MessageFlowIdentification CreateDefaultMessageFlowIdentification(string hl7Version)
        {
            var messageFlowIdentification = new MessageFlowIdentification();
            messageFlowIdentification.Identifiers.Add(new MessageFlowIdentificationField { Segment = "PID", Field = 3, Component = 1 });
            return messageFlowIdentification;
        }

        #endregion
    }
}
