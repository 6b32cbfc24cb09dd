using Almevan.Shared.Util;
using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.Util
{
    public class DeIdentificationSettingsUtil
    {
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        //This next variable is only use to know - once XmlUtil.Deserialize completed - if the user had cancelled the dialog box.
        private static bool _loadCancelled;

        public static DeIdentificationSettings LoadDeIdentificationSettings(string pathSource)
        {
            try
            {
                DeIdentificationSettingsReaderUtil.UnknownVersionReading += DeIdentificationSettingsReaderUtil_UnknownVersionReading;

                DeIdentificationSettings deIdentificationSettings = XmlUtil.Deserialize<DeIdentificationSettings>(pathSource);
                return _loadCancelled ? null : deIdentificationSettings;
            }
            finally
            {
                //Part of workaround - read comment above.
                _loadCancelled = false;
                DeIdentificationSettingsReaderUtil.UnknownVersionReading -= DeIdentificationSettingsReaderUtil_UnknownVersionReading;
            }
        }

        public static void SaveDeIdentificationRules(string pathDestination, DeIdentificationSettings deIdentificationSettings)
        {
            XmlUtil.Serialize<DeIdentificationSettings>(pathDestination, deIdentificationSettings);
        }

        //Part of workaround - read comment above.
        private static void DeIdentificationSettingsReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            OnUnknownVersionReading(sender, e);
            _loadCancelled = e.Cancel;
        }

        //Raises the UnknownVersionReading event.
        //Called when DeIdentificationSettingsReaderUtil reports that the version of the file being read is unknown.
        private static void OnUnknownVersionReading(object sender, CancelEventArgs e)
        {
            if (UnknownVersionReading != null)
                UnknownVersionReading(sender, e);
        }
    }
}
