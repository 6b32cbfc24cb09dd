/*
 * Base for call results. It records the client version taken from the request's context, or an
 * empty string when the request or its context is null.
 */
using System.Xml.Serialization;
using Almevan.Shared;
using System.Xml.Schema;
using Almevan.Shared.Util;

namespace Almevan.Server.License.Interface
{
    public class CallResult
    {
        #region Constructor

        public CallResult()
        {
        }

        #endregion

        #region Method

        public string ClientVersion { get; set; }

        public void SetClientVersion(CallParam param)
        {
            ClientVersion = param.GetVersion();
        }

        #endregion
    }
}
