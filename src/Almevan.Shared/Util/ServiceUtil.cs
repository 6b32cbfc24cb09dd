using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System;
using System.ServiceModel;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using System.Windows.Forms;
using Almevan.Shared.Resources;
using log4net;

namespace Almevan.Shared.Util
{
	public class ServiceUtil
	{
		/// <summary>
		/// Process-wide switch: when true, ValidateServerCertificate accepts every certificate
		/// whatever its policy errors.
		/// </summary>
		public static bool BypassSslPolicyErrors { get; set; }
		public static int GetServerPort()
		{
			try
			{
				System.Uri uri = OperationContext.Current?.Channel?.LocalAddress?.Uri;
				if (uri != null)
				{
					return uri.Port;
				}
			}
			catch { }
			// Reached when there is no operation context or any lookup throws, so 0 means the port
			// is unknown.
			return 0;
        }

		public static bool GetBasicAuthentication(HttpRequest request, out string username, out string password)
		{
			username = null;
			password = null;

			if (request != null)
			{
				string auth = request.Headers.Get("Authorization");
				if (!String.IsNullOrEmpty(auth) && auth.Contains("Basic "))
				{
					auth = auth.Replace("Basic ", string.Empty);

					var data = Convert.FromBase64String(auth);

					// Splits on every colon, so "user:pa:ss" yields password "pa"; success needs
					// both parts non-empty.
					string[] decodedString = Encoding.UTF8.GetString(data).Split(':');
					username = decodedString[0];
					password = decodedString.Length > 1 ? decodedString[1] : string.Empty;

					if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password))
					{
						return true;
					}
				}
			}

			return false;
		}

		public static string GetServiceUrl(string baseUrl, string serviceVersion, string servicePage)
		{
			if (!string.IsNullOrEmpty(baseUrl))
			{
				int prefix = baseUrl.IndexOf("://");
				string host = baseUrl.Substring((prefix > 0 && prefix < baseUrl.Length) ? (prefix + 3) : 0);
				string[] parts = host.Split('/');

				if (parts.Length <= 3)
				{
					string protocol = baseUrl.Substring(0, prefix);
					string hostname = parts[0];
					string version = serviceVersion;
					string page = servicePage;

					if (parts.Length > 1 && !string.IsNullOrEmpty(parts[1]) && parts[1] != servicePage)
					{
						version = parts[1];
					}

					if (parts.Length > 2 && !string.IsNullOrEmpty(parts[2]))
					{
						page = parts[2];
					}

					return $"{protocol}://{hostname}/{version}/{page}";
				}
			}

			return baseUrl;
		}

		public static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
		{
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None || BypassSslPolicyErrors)
                return true;

            // With policy errors, the certificate is still accepted if its subject matches the one
            // stored in resources.
            CertificateSubject certSubject = new CertificateSubject(certificate.Subject);
            CertificateSubject expectedServerCertSubject =
                new CertificateSubject(ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "lblServerSSLCertificateSubject"));

            if (certSubject.Equals(expectedServerCertSubject, true))
            {
                return true;
            }

            // Rejections are logged locally and reported to the server before returning false.
            string msg = string.Format("Invalid Server certificate: [Subject]={0}", certificate?.Subject ?? string.Empty);
            ErrorUtil.LogError(msg);
            ErrorUtil.SendErrorToServer(new System.Exception(msg));

            return false;
        }
    }
}
