// Stand-in for the maker's HL7 validation web service (IHL7Service, Almevan.Shared.HL7; no registry serves it): it keeps the reference
// profile it is sent, counts the calls it answers, computes its statistics from them, answers as an unlicensed server
// (its machine, port and id, no key) and refuses every licence key.
namespace Almevan.WebServices
{
    using System;
    using System.ServiceModel;
    using Almevan.Shared;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.HL7.WebService.Interface;

    /// <summary>
    /// The HL7 validation service: its reference profile, its statistics and its licence (always refused).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class HL7Service : IHL7Service
    {
        #region Fields

        private readonly string _name;
        private readonly ServerLicense _serverLicense;
        private readonly DateTime _startTime = DateTime.Now;
        private long _calls;
        private SpecificationPackage _specificationPackage;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the service, named in the lines it writes for each call, listening on the port given; its server id is
        /// this machine's name, the port and an identifier made at its start.
        /// </summary>
        public HL7Service(string name, int port)
        {
            _name = name;
            _serverLicense = new ServerLicense { MachineName = Environment.MachineName, Port = port, Guid = Guid.NewGuid().ToString() };
        }

        #endregion

        #region IHL7Service Members

        /// <summary>
        /// Keeps the profile messages are read and validated with.
        /// </summary>
        public void SetReferenceSpecificationDefinition(SpecificationPackage specificationPackage)
        {
            _specificationPackage = specificationPackage;
            Answered("SetReferenceSpecificationDefinition");
        }

        /// <summary>
        /// Drops what the service was sent, back to its built-in settings.
        /// </summary>
        public void ResetToDefault()
        {
            Reset();
            Answered("ResetToDefault");
        }

        /// <summary>
        /// Gets the calls answered (this one included), the identifiers replaced and the start of the service. No
        /// operation the suite calls sends messages to process, so none were received or rejected.
        /// </summary>
        public GetStatisticsResult GetStatistics()
        {
            Answered("GetStatistics");
            return new GetStatisticsResult { NbCalls = _calls, NbDistinctIds = DistinctIdCount, StartTime = _startTime };
        }

        /// <summary>
        /// Refuses the key: the service takes no licence.
        /// </summary>
        public SetServerLicenseResult SetServerLicense(SetServerLicenseParam param)
        {
            Answered("SetServerLicense (refused)");
            return new SetServerLicenseResult { Succeeded = false, ErrorMessage = "This service accepts no licence key." };
        }

        /// <summary>
        /// Gets the server's licence record: its machine, port and id, and no key (the service has no licence).
        /// </summary>
        public GetServerLicenseResult GetServerLicense(GetServerLicenseParam param)
        {
            Answered("GetServerLicense (no licence)");
            return new GetServerLicenseResult { ServerLicense = _serverLicense };
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Gets the number of distinct identifiers the service replaced.
        /// </summary>
        protected virtual long DistinctIdCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Gets what the service holds, as written after each call.
        /// </summary>
        protected virtual string State
        {
            get
            {
                return "profile " + (_specificationPackage == null ? "none"
                    : "HL7 " + _specificationPackage.SpecificationDefinition.HL7Version + " (" + _specificationPackage.GetStream().Length + " bytes)");
            }
        }

        /// <summary>
        /// Drops what the service was sent.
        /// </summary>
        protected virtual void Reset()
        {
            _specificationPackage = null;
        }

        /// <summary>
        /// Counts a call answered and writes it with what the service now holds.
        /// </summary>
        protected void Answered(string operation)
        {
            _calls++;
            Console.WriteLine("{0} {1}: call {2}, {3}", _name, operation, _calls, State);
        }

        #endregion
    }
}
