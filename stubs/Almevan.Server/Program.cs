// Stand-in for the maker's WCF services (library server, utility service, licence service): starts them on localhost.
using System;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml;
using Almevan.Server.Interface;
using Almevan.Server.License.Interface;

namespace Almevan.Server
{
    /// <summary>
    /// Hosts the stand-in of the library server, utility service and licence service:
    /// <c>Almevan.Server.exe &lt;dataFolder&gt; [&lt;baseAddress&gt; ...]</c>. The three contracts answer on
    /// <c>http://localhost/2.0/ServerService.svc</c> (where the programs call the utility and licence services) and on
    /// <c>2.0/ServerService.svc</c> under each base address given (a library server chosen by the ServerUrl setting).
    /// </summary>
    public static class Program
    {
        #region Constants

        private const string DEFAULT_BASE_ADDRESS = "http://localhost/";
        private const string SERVICE_PAGE = "2.0/ServerService.svc";

        #endregion

        #region Methods

        /// <summary>
        /// Starts the services and serves until the process is stopped.
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Almevan.Server.exe <dataFolder> [<baseAddress> ...]   e.g. Almevan.Server.exe /var/lib/almevan http://localhost:8080/");
                return 2;
            }

            var service = new Service(new Store(args[0]));
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.None)
            {
                MaxReceivedMessageSize = int.MaxValue,
                ReaderQuotas = XmlDictionaryReaderQuotas.Max
            };

            // One host per address, all on the same service and binding: Mono's ServiceHost listens on the port of its first
            // address only.
            foreach (string baseAddress in new[] { DEFAULT_BASE_ADDRESS }.Concat(args.Skip(1)).Distinct())
            {
                var address = new Uri(new Uri(baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/"), SERVICE_PAGE);
                var host = new ServiceHost(service);
                host.AddServiceEndpoint(typeof(IServerService), binding, address);
                host.AddServiceEndpoint(typeof(IUtilityService), binding, address);
                host.AddServiceEndpoint(typeof(ILicenseService), binding, address);
                host.Open();
                Console.WriteLine("Listening on " + address);
            }
            Console.WriteLine("Ready");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        #endregion
    }
}
