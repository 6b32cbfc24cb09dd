// Stand-in for the maker's Cloak de-identification web service (ICloakService of Almevan.Cloak.Shared.Presentation and Almevan.CloakXml.Shared.Presentation, and the licence of
// IHL7Service, Almevan.Shared.HL7; no registry serves it): it keeps the profile, the HL7 and XML rules and the message delimiters it
// is sent, resets them to the built-in defaults, clears its cache of replaced identifiers and counts its calls.
namespace Almevan.WebServices
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Text.RegularExpressions;
    using Almevan.Shared;

    /// <summary>
    /// The Cloak service: the HL7 validation service's profile, statistics and licence, plus the de-identification rules,
    /// the message delimiters and the cache of replaced identifiers.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class CloakService : HL7Service, ICloakService
    {
        #region Fields

        private readonly Dictionary<string, string> _replacedIds = new Dictionary<string, string>();
        private Almevan.Shared.HL7.DeIdentificationSettings _hl7DeIdentificationSettings;
        private Almevan.Shared.Xml.DeIdentificationSettings _xmlDeIdentificationSettings;
        private string _messageBeginningDelimiterRegex;
        private string _messageEndingDelimiterRegex;
        private string _segmentEndingDelimiterRegex;

        #endregion

        #region Constructors

        public CloakService(int port)
            : base("Cloak", port)
        {
            Reset();
        }

        #endregion

        #region ICloakService Members

        /// <summary>
        /// Keeps the rules HL7 messages are de-identified with.
        /// </summary>
        public void SetHL7DeIdentificationSettings(Almevan.Shared.HL7.DeIdentificationSettings deIdentificationSettings)
        {
            _hl7DeIdentificationSettings = deIdentificationSettings;
            Answered("SetHL7DeIdentificationSettings");
        }

        /// <summary>
        /// Keeps the regular expressions HL7 messages and segments are split with; one that does not parse is refused.
        /// </summary>
        public void SetHL7MessageReaderDelimiters(string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex)
        {
            foreach (string regex in new[] { messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex })
            {
                try
                {
                    new Regex(regex ?? string.Empty);
                }
                catch (ArgumentException ex)
                {
                    Answered("SetHL7MessageReaderDelimiters (refused)");
                    throw new FaultException<ServiceFault>(new ServiceFault(ex.Message), ex.Message);
                }
            }

            _messageBeginningDelimiterRegex = messageBeginningDelimiterRegex;
            _messageEndingDelimiterRegex = messageEndingDelimiterRegex;
            _segmentEndingDelimiterRegex = segmentEndingDelimiterRegex;
            Answered("SetHL7MessageReaderDelimiters");
        }

        /// <summary>
        /// Keeps the rules XML messages are de-identified with.
        /// </summary>
        public void SetXmlDeIdentificationSettings(Almevan.Shared.Xml.DeIdentificationSettings deIdentificationSettings)
        {
            _xmlDeIdentificationSettings = deIdentificationSettings;
            Answered("SetXmlDeIdentificationSettings");
        }

        /// <summary>
        /// Forgets the identifiers replaced so far.
        /// </summary>
        public void ClearCache()
        {
            _replacedIds.Clear();
            Answered("ClearCache");
        }

        #endregion

        #region Protected Methods

        protected override long DistinctIdCount
        {
            get { return _replacedIds.Count; }
        }

        protected override string State
        {
            get
            {
                return string.Format("{0}, HL7 rules {1}, XML rules {2}, delimiters {3}, cache {4}", base.State,
                    _hl7DeIdentificationSettings == null ? 0 : _hl7DeIdentificationSettings.Fields.Count,
                    _xmlDeIdentificationSettings == null ? 0 : _xmlDeIdentificationSettings.Fields.Count,
                    _messageBeginningDelimiterRegex == null ? "default" : Regex.Escape(string.Join(" ", _messageBeginningDelimiterRegex, _messageEndingDelimiterRegex, _segmentEndingDelimiterRegex)),
                    _replacedIds.Count);
            }
        }

        /// <summary>
        /// Drops the profile, the rules and the delimiters back to the built-in defaults.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            _hl7DeIdentificationSettings = Almevan.Shared.HL7.DeIdentificationSettings.CreateDefaultDeIdentificationSettings(null);
            _xmlDeIdentificationSettings = Almevan.Shared.Xml.DeIdentificationSettings.CreateDefaultDeIdentificationSettingsCDA();
            _messageBeginningDelimiterRegex = null;
            _messageEndingDelimiterRegex = null;
            _segmentEndingDelimiterRegex = null;
        }

        #endregion
    }
}
