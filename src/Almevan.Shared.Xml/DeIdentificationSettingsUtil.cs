/*
 * Loads and saves de-identification settings files through XmlUtil. During a load it relays the
 * reader utility's static unknown-version event to its own subscribers. It subscribes only for the
 * duration of the load and records whether a subscriber cancelled. A cancelled load returns null.
 * The finally block clears the flag and unsubscribes whether deserialisation succeeds or throws.
 */
using System;
using System.ComponentModel;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationSettingsUtil
    {
        /// <summary>
        /// Static state for the load in progress, set by the relay handler and cleared in finally.
        /// </summary>
        private static bool _loadCancelled;

        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        public static DeIdentificationSettings LoadDeIdentificationSettings(string pathSource)
        {
            try
            {
                DeIdentificationSettingsReaderUtil.UnknownVersionReading += 
                    DeIdentificationSettingsReaderUtil_UnknownVersionReading;

                // The unknown-version event can fire during this call, setting _loadCancelled
                // through the handler below.
                var settings = XmlUtil.Deserialize<DeIdentificationSettings>(pathSource, null, true);

                // The flag alone decides whether the deserialised result is returned or discarded.
                return _loadCancelled ? null : settings;
            }
            finally
            {
                _loadCancelled = false;
                DeIdentificationSettingsReaderUtil.UnknownVersionReading -=
                    DeIdentificationSettingsReaderUtil_UnknownVersionReading;
            }
        }

        public static void SaveDeIdentificationSettings(string pathDestination, DeIdentificationSettings deIdentificationSettings)
        {
            XmlUtil.Serialize<DeIdentificationSettings>(pathDestination, deIdentificationSettings);
        }

        private static void DeIdentificationSettingsReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            OnUnknownVersionReading(sender, e);
            // Read after forwarding, so this class's subscribers decide; with none, Cancel stays
            // false and the load goes ahead.
            _loadCancelled = e.Cancel;
        }

        private static void OnUnknownVersionReading(object sender, CancelEventArgs e)
        {
            if (UnknownVersionReading != null)
            {
                UnknownVersionReading(sender, e);
            }
        }
    }
}
