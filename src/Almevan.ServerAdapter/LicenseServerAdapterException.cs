/*
 * Exception for license server failures that carries the server's error kind. The widest
 * constructor also carries a redirect address, a replacement license key, the newest available
 * version and the connectors that are not licensed. Two helpers turn that connector list into
 * text: one as a single comma-separated line and one as a dashed list with one connector per line.
 * Both take each connector's DisplayName, then Name, then AssemblyName, whichever is first
 * non-empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Almevan.Server.License.Interface;
using Almevan.Shared;

namespace Almevan.ServerAdapter
{
    public class LicenseServerAdapterException : Exception
    {
        public LicenseServerAdapterException()
        {
        }

        public LicenseServerAdapterException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public LicenseServerAdapterException(string message, Exception innerException, ServerExceptionType errorType)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }

        /// <summary>
        /// The StackTrace property below hides Exception.StackTrace, so the text given here is kept
        /// only in this class's property.
        /// </summary>
        public LicenseServerAdapterException(string message, string stackTrace, ServerExceptionType errorType)
            : base(message)
        {
            StackTrace = stackTrace;
            ErrorType = errorType;
        }

        public LicenseServerAdapterException(string message, string stackTrace, ServerExceptionType errorType, string redirectUrl, string newLicenseKey, string latestVersionAvailable, List<ConnectorVersion> unauthorizedConnectors)
            : this(message, stackTrace, errorType)
        {
            RedirectUrl = redirectUrl;
            NewLicenseKey = newLicenseKey;
            LatestVersionAvailable = latestVersionAvailable;
            // A null or empty list is not stored, so the field stays null and
            // ContainsUnauthorizedConnector stays false.
            if (unauthorizedConnectors != null && unauthorizedConnectors.Count > 0) UnauthorizedConnectors = unauthorizedConnectors;
        }
        #region Properties

        public string StackTrace { get; set; }

        public ServerExceptionType ErrorType { get; set; }

        public string RedirectUrl { get; set; }

        public string NewLicenseKey { get; set; }

        public string LatestVersionAvailable { get; set; }

        private List<ConnectorVersion> _unauthorizedConnectors;
        public List<ConnectorVersion> UnauthorizedConnectors
        {
            get
            {
                // The list is created on first read, so the getter never returns null, but merely
                // reading it allocates an empty list.
                if (_unauthorizedConnectors == null) _unauthorizedConnectors = new List<ConnectorVersion>();
                return _unauthorizedConnectors;
            }
            set { _unauthorizedConnectors = value; }
        }

        public bool ContainsUnauthorizedConnector
        {
            // The field is tested first so that this check does not trigger the getter's lazy
            // allocation.
            get { return _unauthorizedConnectors != null && UnauthorizedConnectors.Count > 0; }
        }

        public string GetUnauthorizedConnectorNames()
        {
            StringBuilder sb = new StringBuilder();

            if (ContainsUnauthorizedConnector)
            {
                for (int i = 0; i < UnauthorizedConnectors.Count; i++)
                {
                    ConnectorVersion connector = UnauthorizedConnectors[i];
                    // For example, an empty DisplayName and a Name of "Sql" give "Sql"; if all
                    // three are empty, the result is AssemblyName's value.
                    string name = !string.IsNullOrEmpty(connector.DisplayName) ? connector.DisplayName : !string.IsNullOrEmpty(connector.Name) ? connector.Name : connector.AssemblyName;

                    // The separator goes before every entry but the first, so connectors A, B, C
                    // give "A, B, C" with no trailing comma.
                    if (i > 0) sb.Append(", ");
                    sb.Append(name);
                }
            }

            return sb.ToString();
        }

        public string GetUnauthorizedConnectorList()
        {
            StringBuilder sb = new StringBuilder();

            if (ContainsUnauthorizedConnector)
            {
                foreach (ConnectorVersion connector in UnauthorizedConnectors)
                {
                    string name = !string.IsNullOrEmpty(connector.DisplayName) ? connector.DisplayName : !string.IsNullOrEmpty(connector.Name) ? connector.Name : connector.AssemblyName;
                    // Each entry is " - name" plus a newline, so two connectors give two lines and
                    // the text ends with a newline; no connectors give an empty string.
                    sb.AppendFormat(" - {0}{1}", name, Environment.NewLine);
                }
            }

            return sb.ToString();
        }
        #endregion
    }
}
