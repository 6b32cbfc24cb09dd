using System.Collections.ObjectModel;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// The web methods of a web service, keyed by their SOAP action.
    /// </summary>
    public class WebMethodInfoCollection : KeyedCollection<string, WebMethodInfo>
    {
        #region Methods

        /// <summary>
        /// Returns the SOAP action of a web method.
        /// </summary>
        protected override string GetKeyForItem(WebMethodInfo item)
        {
            return item.SOAPAction;
        }

        #endregion
    }
}
