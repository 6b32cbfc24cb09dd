// Stand-in for the host of the maker's Cloak and HL7 validation web services (no registry serves them): serves the Cloak
// service (ICloakService, with IHL7Service for its licence, on one binding) and the HL7 validation service (IHL7Service)
// over basic HTTP until stopped.
namespace Almevan.WebServices
{
    using System;
    using System.ServiceModel;
    using System.Threading;
    using System.Xml;
    using Almevan.Shared.HL7.WebService.Interface;

    /// <summary>
    /// Starts the services: <c>Almevan.WebServices.exe [&lt;cloakServiceUrl&gt; [&lt;hl7ServiceUrl&gt;]]</c>.
    /// </summary>
    public static class Program
    {
        #region Constants

        private const string CLOAK_SERVICE_URL = "http://localhost:8084/CloakService.svc";
        private const string HL7_SERVICE_URL = "http://localhost:8085/HL7Service.svc";

        #endregion

        #region Methods

        public static void Main(string[] args)
        {
            string cloakServiceUrl = args.Length > 0 ? args[0] : CLOAK_SERVICE_URL;
            string hl7ServiceUrl = args.Length > 1 ? args[1] : HL7_SERVICE_URL;

            // The licence dialog calls IHL7Service at the address of the dialog it is opened from: the Cloak address too.
            var cloakHost = new ServiceHost(new CloakService(new Uri(cloakServiceUrl).Port), new Uri(cloakServiceUrl));
            BasicHttpBinding cloakBinding = CreateBinding();
            cloakHost.AddServiceEndpoint(typeof(ICloakService), cloakBinding, string.Empty);
            cloakHost.AddServiceEndpoint(typeof(IHL7Service), cloakBinding, string.Empty);
            cloakHost.Open();

            var hl7Host = new ServiceHost(new HL7Service("HL7", new Uri(hl7ServiceUrl).Port), new Uri(hl7ServiceUrl));
            hl7Host.AddServiceEndpoint(typeof(IHL7Service), CreateBinding(), string.Empty);
            hl7Host.Open();

            Console.WriteLine("Cloak service: " + cloakServiceUrl);
            Console.WriteLine("HL7 validation service: " + hl7ServiceUrl);
            Console.WriteLine("Ready (Ctrl+C stops).");
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// The binding the clients build (NetworkUtil.GetClientChannel): basic HTTP, messages of any size (a profile
        /// package is megabytes).
        /// </summary>
        private static BasicHttpBinding CreateBinding()
        {
            return new BasicHttpBinding(BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                MaxBufferSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };
        }

        #endregion
    }
}
