/*
 * Event data that carries a TriggerEventConfigurationModel to the subscribers of the configuration
 * presenter; the parameterless constructor leaves that model null until the property is set.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class TriggerEventConfigurationEventArgs : EventArgs
    {
        #region Constructors

        public TriggerEventConfigurationEventArgs()
        {
        }

        public TriggerEventConfigurationEventArgs(TriggerEventConfigurationModel triggerEventConfiguration)
        {
            TriggerEventConfiguration = triggerEventConfiguration;
        }

        #endregion

        #region Properties

        public TriggerEventConfigurationModel TriggerEventConfiguration { get; set; }

        #endregion
    }
}
