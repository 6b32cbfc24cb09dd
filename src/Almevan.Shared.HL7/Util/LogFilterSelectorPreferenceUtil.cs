using Almevan.Shared.Util;
using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.Util
{
    public class LogFilterSelectorPreferenceUtil
    {
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        //This next variable is only use to know - once XmlUtil.Deserialize completed - if the user had cancelled the dialog box.
        private static bool _loadCancelled;

        public static LogFilterSelectorPreference LoadLogFilterSelectorPreference(string pathSource)
        {
            try
            {
                LogFilterSelectorPreferenceReaderUtil.UnknownVersionReading += LogFilterSelectorPreferenceReaderUtil_UnknownVersionReading;

                LogFilterSelectorPreference logFilterSelectorPreference = XmlUtil.Deserialize<LogFilterSelectorPreference>(pathSource);
                return _loadCancelled ? null : logFilterSelectorPreference;
            }
            finally
            {
                //Part of workaround - read comment above.
                _loadCancelled = false;
                LogFilterSelectorPreferenceReaderUtil.UnknownVersionReading -= LogFilterSelectorPreferenceReaderUtil_UnknownVersionReading;
            }
        }

        public static void SaveLogFilterSelectorPreference(string pathDestination, LogFilterSelectorPreference logFilterSelectorPreference)
        {
            XmlUtil.Serialize<LogFilterSelectorPreference>(pathDestination, logFilterSelectorPreference);
        }

        //Part of workaround - read comment above.
        private static void LogFilterSelectorPreferenceReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            OnUnknownVersionReading(sender, e);
            _loadCancelled = e.Cancel;
        }

        //Raises the UnknownVersionReading event.
        //Called when LogFilterSelectorPreferenceReaderUtil reports that the version of the file being read is unknown.
        private static void OnUnknownVersionReading(object sender, CancelEventArgs e)
        {
            if (UnknownVersionReading != null)
                UnknownVersionReading(sender, e);
        }
    }
}
