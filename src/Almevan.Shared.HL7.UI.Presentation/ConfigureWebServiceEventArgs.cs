/*
 * Carries a ConfigureWebServiceModel as event data. The parameterless constructor leaves
 * ConfigureWebService null, and the property can still be set after construction.
 */
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class ConfigureWebServiceEventArgs : EventArgs
    {
        #region - Constructor -
        public ConfigureWebServiceEventArgs()
            : base()
        {
        }

        public ConfigureWebServiceEventArgs(ConfigureWebServiceModel configureWebService)
        {
            this.ConfigureWebService = configureWebService;
        }
        #endregion

        #region - Properties -
        public ConfigureWebServiceModel ConfigureWebService { get; set; }
        #endregion
    }
}
