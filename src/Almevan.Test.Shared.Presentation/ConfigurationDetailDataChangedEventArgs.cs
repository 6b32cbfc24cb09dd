/*
 * Event data that wraps a ConfigurationDetailModel given to its only constructor. The property
 * keeps a public setter, so any holder of the arguments can replace the model afterward.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public class ConfigurationDetailDataChangedEventArgs : EventArgs
    {
        public ConfigurationDetailDataChangedEventArgs(ConfigurationDetailModel configurationDetail)
        {
            ConfigurationDetail = configurationDetail;
        }

        public ConfigurationDetailModel ConfigurationDetail { get; set; }
    }
}
