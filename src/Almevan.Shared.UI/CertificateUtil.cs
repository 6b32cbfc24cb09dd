using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Lets the user pick a certificate of a store (client certificate of a network connection).
    /// </summary>
    public static class CertificateUtil
    {
        #region Methods

        /// <summary>
        /// Show the certificates of a store and return the one chosen (null when none or cancelled).
        /// </summary>
        public static X509Certificate2 SelectCertificateFromCollection(StoreName storeName, StoreLocation storeLocation)
        {
            X509Store store = new X509Store(storeName, storeLocation);
            try
            {
                store.Open(OpenFlags.ReadOnly | OpenFlags.OpenExistingOnly);
                X509Certificate2Collection selection = X509Certificate2UI.SelectFromCollection(store.Certificates, "Certificates", "Select a certificate", X509SelectionFlag.SingleSelection);
                return selection.Cast<X509Certificate2>().FirstOrDefault();
            }
            finally
            {
                store.Close();
            }
        }

        #endregion
    }
}
