// Stand-in for the maker's licence service (ILicenseService, 054): it issues no licence; every activation and contact is refused.
using System.ServiceModel;
using Almevan.Server.License.Interface;
using LicenseFault = Almevan.Server.License.Interface.ServerFault;
using LicenseExceptionType = Almevan.Server.License.Interface.ServerExceptionType;

namespace Almevan.Server
{
    public partial class Service : ILicenseService
    {
        #region ILicenseService

        string ILicenseService.GetVersion()
        {
            return typeof(Service).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Refuses: no licence key is issued (the client shows the error and stays unregistered).
        /// </summary>
        public ActivateResult Activate(ActivateParam param)
        {
            throw new FaultException<LicenseFault>(new LicenseFault("No licence is issued by this server.", LicenseExceptionType.InvalidRequest), "No licence is issued by this server.");
        }

        /// <summary>
        /// Refuses: the licence is not known here (a fault type the client does not accept, without a new key).
        /// </summary>
        public ContactResult Contact(ContactParam param)
        {
            throw new FaultException<LicenseFault>(new LicenseFault("The licence is not known by this server.", LicenseExceptionType.Expired), "The licence is not known by this server.");
        }

        #endregion
    }
}
