using System.Collections.Generic;
using System.Linq;
using System.Web;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Web service query parameter utility.
    /// </summary>
    public static class WebServiceQueryParamUtil
    {
        #region Public Methods
        /// <summary>
        /// Formats a list of web service query params to a query string.
        /// </summary>
        /// <param name="queryParams">Enumerable of web service query params.</param>
        /// <returns>Corresponding query string</returns>
        public static string ToQueryString(this IEnumerable<WebServiceQueryParam> queryParams)
        {
            if (queryParams.IsEmpty())
            {
                return string.Empty;
            }

            var formattedString = string.Join("&", queryParams.Select(x => $"{HttpUtility.UrlEncode(x.Key)}={HttpUtility.UrlEncode(x.Value)}").ToArray());
            return $"?{formattedString}";
        }
        #endregion
    }
}
