using System.Windows.Forms;

namespace Almevan.Shared.Util
{
    public class RTFUtil
    {
        #region Member Variables
        private static volatile RichTextBox _richTextBox = new RichTextBox();
        #endregion

        #region Public Methods
        /// <summary>
        /// Converter a string from RTF format to simple text format.
        /// </summary>
        /// <param name="value">The string to convert (could already be in simple text format).</param>
        /// <returns>Return a string in a simple text format.</returns>
        public static string RTFToText(string value)
        {
            string rtfValue;
            string textValue;
            bool isCurrentValueRTF;

            ConvertCurrentValue(value, out rtfValue, out textValue, out isCurrentValueRTF);

            return textValue;
        }

        /// <summary>
        /// Converter a string from simple text format to RTF format.
        /// </summary>
        /// <param name="value">The string to convert (could already be in the RTF format).</param>
        /// <returns>Return a string in the RTF format.</returns>
        public static string TextToRTF(string value)
        {
            string rtfValue;
            string textValue;
            bool isCurrentValueRTF;

            ConvertCurrentValue(value, out rtfValue, out textValue, out isCurrentValueRTF);

            return rtfValue;
        }

        /// <summary>
        /// Check if a string is a RTF format.
        /// </summary>
        public static bool IsValueRTF(string value)
        {
            string rtfValue;
            string textValue;
            bool isCurrentValueRTF;

            ConvertCurrentValue(value, out rtfValue, out textValue, out isCurrentValueRTF);

            return isCurrentValueRTF;
        }

        public static void ConvertCurrentValue(string currentValue, out string rtfValue, out string textValue)
        {
            bool isCurrentValueRTF = false;
            ConvertCurrentValue(currentValue, out rtfValue, out textValue, out isCurrentValueRTF);
        }

        /// <summary>
        /// Ajoute un caractère d'échapement si le text est au format RTF (pour préserver l'information pour le format).
        /// </summary>
        public static string ReplaceStringFormatParameterRTF(string valueRTF)
        {
            return valueRTF.Replace("{", "{{").Replace("}", "}}").Replace("\\{{", "{").Replace("\\}}", "}");
        }

        public static void ConvertCurrentValue(string currentValue, out string rtfValue, out string textValue, out bool isCurrentValueRTF)
        {
            isCurrentValueRTF = false;

            try
            {
                _richTextBox.Rtf = currentValue;
                isCurrentValueRTF = true;
            }
            catch (System.ArgumentException)
            {
                _richTextBox.Text = currentValue;
            }

            rtfValue = _richTextBox.Rtf.Trim();
            textValue = _richTextBox.Text.Trim();
        }
        #endregion
    }
}
