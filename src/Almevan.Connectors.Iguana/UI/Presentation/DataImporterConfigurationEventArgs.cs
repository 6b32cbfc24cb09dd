/*
 * Carries a DataImporterConfigurationModel with an event. Built without an argument, the property
 * stays null until it is set, since it is writable after construction.
 */
using System;

using Almevan.Connectors.Iguana;

namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public class DataImporterConfigurationEventArgs : EventArgs
    {
        #region Constructors

        public DataImporterConfigurationEventArgs()
        {
        }

        public DataImporterConfigurationEventArgs(DataImporterConfigurationModel dataImporterConfiguration)
        {
            DataImporterConfiguration = dataImporterConfiguration;
        }

        #endregion

        #region Public Properties

        public DataImporterConfigurationModel DataImporterConfiguration
        {
            get;
            set;
        }

        #endregion
    }
}
