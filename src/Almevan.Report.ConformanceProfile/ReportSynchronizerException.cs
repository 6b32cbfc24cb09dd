using System;

namespace Almevan.Report.ConformanceProfile
{
    /// <summary>
    /// An error while reading a conformance profile Word report back into its specification (<see cref="ReportSynchronizer"/>).
    /// </summary>
    public class ReportSynchronizerException : Exception
    {
        #region Constructor
        public ReportSynchronizerException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        #endregion
    }
}
