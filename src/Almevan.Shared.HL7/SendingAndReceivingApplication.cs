using System;

namespace Almevan.Shared.HL7
{
    /// <summary>
    /// A pair of sending (MSH-3) and receiving (MSH-5) applications found in a log; reverse engineering
    /// makes one specification per pair selected.
    /// </summary>
    public class SendingAndReceivingApplication : IEquatable<SendingAndReceivingApplication>
    {
        #region Constructors

        public SendingAndReceivingApplication()
        {
        }

        public SendingAndReceivingApplication(string sendingApplication, string receivingApplication)
        {
            SendingApplication = sendingApplication;
            ReceivingApplication = receivingApplication;
        }

        #endregion

        #region Properties

        public string SendingApplication { get; set; }

        public string ReceivingApplication { get; set; }

        #endregion

        #region Methods

        public bool Equals(SendingAndReceivingApplication other)
        {
            return other != null && SendingApplication == other.SendingApplication && ReceivingApplication == other.ReceivingApplication;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as SendingAndReceivingApplication);
        }

        public override int GetHashCode()
        {
            return (SendingApplication ?? string.Empty).GetHashCode() ^ ((ReceivingApplication ?? string.Empty).GetHashCode() << 1);
        }

        /// <summary>
        /// The pair as shown in titles and specification names.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", SendingApplication, ReceivingApplication);
        }

        #endregion
    }
}
