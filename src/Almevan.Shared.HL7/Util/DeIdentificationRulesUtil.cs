using Almevan.Shared.Util;
using System;

namespace Almevan.Shared.HL7.Util
{
    /// <summary>
    /// Defines an helper class for loading De-Identification rules file (*.rules)
    /// </summary>
    public class DeIdentificationRulesUtil
    {
        private static bool _loadCancelled;

        /// <summary>
        /// Occurs when a De-Identification rules file load fail with a unknown version.
        /// </summary>
        public static event EventHandler<System.ComponentModel.CancelEventArgs> UnknownVersionReading;

        /// <summary>
        /// load the De-Identification rules file from the specified full qualified file name.
        /// </summary>
        /// <param name="pathSource">The path of the File to load.</param>
        public static DeIdentificationRules LoadDeIdentificatinRules(String pathSource)
        {
            try
            {
                DeIdentificationRulesReaderUtil.UnknownVersionReading += DeIdentificationRulesReaderUtil_UnknownVersionReading;

                DeIdentificationRules rt = XmlUtil.Deserialize<DeIdentificationRules>(pathSource, null, true);

                return _loadCancelled ? null : rt;
            }
            finally
            {
                _loadCancelled = false;

                DeIdentificationRulesReaderUtil.UnknownVersionReading -= DeIdentificationRulesReaderUtil_UnknownVersionReading;
            }
        }

        /// <summary>
        /// Saves a De-Identification Rules file to specified path.
        /// </summary>
        /// <param name="pathDestination">The path of the file to save.</param>
        /// <param name="deIdentificationRules">the De-Identification rules</param>
        public static void SaveDeIdentificationRules(String pathDestination, DeIdentificationRules deIdentificationRules)
        {
            XmlUtil.Serialize<DeIdentificationRules>(pathDestination, deIdentificationRules);
        }

        #region Events

        /// <summary>
        /// Occurs when the De-Identifications file load failed because of unknown version.
        /// Users are able to handle this with their own reading (we are able to
        /// read the file without knowing the version).
        /// </summary>
        private static void DeIdentificationRulesReaderUtil_UnknownVersionReading(object sender, System.ComponentModel.CancelEventArgs e)
        {
            OnUnknownVersionReading(sender, e);
            _loadCancelled = e.Cancel;
        }

        /// <summary>
        /// Occurs when a De-Identification rules file load fail with a unknown version.
        /// </summary>
        private static void OnUnknownVersionReading(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (UnknownVersionReading != null)
            {
                UnknownVersionReading(sender, e);
            }
        }

        #endregion
    }
}
