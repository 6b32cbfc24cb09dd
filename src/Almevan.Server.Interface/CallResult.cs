using System;

namespace Almevan.Server.Interface
{
    /// <summary>
    /// Base of the results of all calls.
    /// </summary>
    public class CallResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the version of the client that made the call.
        /// </summary>
        public string ClientVersion { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Keeps the version of the client that made the call.
        /// </summary>
        /// <param name="param">The call parameters</param>
        public void SetClientVersion(CallParam param)
        {
            ClientVersion = param.GetVersion();
        }

        /// <summary>
        /// Gets a value indicating if the result must be written in the serialization of clients older than the given version.
        /// </summary>
        /// <param name="version">The first version that reads the current serialization</param>
        public bool CheckForOldSerialization(string version)
        {
            Version clientVersion;
            Version newVersion;
            if (Version.TryParse(ClientVersion, out clientVersion) && Version.TryParse(version, out newVersion))
            {
                return clientVersion < newVersion;
            }
            return false;
        }

        #endregion
    }
}
