using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// HTTP status codes: parsing and display.
    /// </summary>
    public static class HttpStatusCodeUtil
    {
        #region Public methods

        /// <summary>
        /// Parses a status code written by name or by number; OK when it is neither.
        /// </summary>
        public static HttpStatusCode TryParse(string value)
        {
            int code;
            if (int.TryParse(value, out code))
            {
                return TryParseFromCode(code);
            }
            HttpStatusCode result;
            return Enum.TryParse(value, true, out result) ? result : HttpStatusCode.OK;
        }

        /// <summary>
        /// Returns the status of a numeric code; OK when the code is unknown.
        /// </summary>
        public static HttpStatusCode TryParseFromCode(int code)
        {
            return Enum.IsDefined(typeof(HttpStatusCode), code) ? (HttpStatusCode)code : HttpStatusCode.OK;
        }

        /// <summary>
        /// Returns the display name of a status ("200 - OK"), as the keys of <see cref="GetDisplayValues"/>.
        /// </summary>
        public static string GetDisplayValue(this HttpStatusCode statusCode)
        {
            return string.Format("{0} - {1}", (int)statusCode, statusCode);
        }

        /// <summary>
        /// Returns the statuses by display name ("200 - OK"), in code order.
        /// </summary>
        public static Dictionary<string, HttpStatusCode> GetDisplayValues()
        {
            Dictionary<string, HttpStatusCode> result = new Dictionary<string, HttpStatusCode>();
            foreach (HttpStatusCode statusCode in Enum.GetValues(typeof(HttpStatusCode)).Cast<HttpStatusCode>().Distinct().OrderBy(p => (int)p))
            {
                result[statusCode.GetDisplayValue()] = statusCode;
            }
            return result;
        }

        #endregion
    }
}
