using Almevan.Shared.Util;
using System;
using System.ComponentModel;

namespace Almevan.Shared.HL7.Util
{
    public class MessageGeneratorRulesUtil
    {
        public static event EventHandler<CancelEventArgs> UnknownVersionReading;

        //This next variable is only use to know - once XmlUtil.Deserialize completed - if the user had cancelled the dialog box.
        private static bool _loadCancelled;

        public static MessageGeneratorRules LoadMessageGeneratorRules(string pathSource)
        {
            try
            {
                MessageGeneratorRulesReaderUtil.UnknownVersionReading += MessageGeneratorRulesReaderUtil_UnknownVersionReading;

                MessageGeneratorRules messageGeneratorRules = XmlUtil.Deserialize<MessageGeneratorRules>(pathSource);
                return _loadCancelled ? null : messageGeneratorRules;
            }
            finally
            {
                //Part of workaround - read comment above.
                _loadCancelled = false;
                MessageGeneratorRulesReaderUtil.UnknownVersionReading -= MessageGeneratorRulesReaderUtil_UnknownVersionReading;
            }
        }

        public static void SaveMessageGeneratorRules(string pathDestination, MessageGeneratorRules messageGeneratorRules)
        {
            XmlUtil.Serialize<MessageGeneratorRules>(pathDestination, messageGeneratorRules);
        }

        //Part of workaround - read comment above.
        private static void MessageGeneratorRulesReaderUtil_UnknownVersionReading(object sender, CancelEventArgs e)
        {
            OnUnknownVersionReading(sender, e);
            _loadCancelled = e.Cancel;
        }

        //Raises the UnknownVersionReading event.
        //Called when MessageGeneratorRulesReaderUtil reports that the version of the file being read is unknown.
        private static void OnUnknownVersionReading(object sender, CancelEventArgs e)
        {
            if (UnknownVersionReading != null)
                UnknownVersionReading(sender, e);
        }
    }
}
