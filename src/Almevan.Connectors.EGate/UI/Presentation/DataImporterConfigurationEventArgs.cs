/*
 * Carries the data importer configuration model with Configuration_Changed; the presenter fills it
 * with the model the view currently holds.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class DataImporterConfigurationEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Leaves DataImporterConfiguration null until it is set.
        /// </summary>
        public DataImporterConfigurationEventArgs()
        {
        }

        public DataImporterConfigurationEventArgs(DataImporterConfigurationModel dataImporterConfiguration)
        {
            DataImporterConfiguration = dataImporterConfiguration;
        }

        #endregion

        #region Properties

        public DataImporterConfigurationModel DataImporterConfiguration { get; set; }

        #endregion
    }
}
