using System.ComponentModel;

namespace Almevan.Connectors.Mirth3.UI.Converters
{
    /// <summary>
    /// Offers the character set encodings of a Mirth file connector (the charset names Mirth writes
    /// in the channel XML, "DEFAULT_ENCODING" for the system default) as a drop-down list.
    /// </summary>
    public class EncodingConverter : StringConverter
    {
        #region Fields
        /// <summary>
        /// The charset names, in the order of <see cref="FileEncodingType"/>.
        /// </summary>
        private static readonly string[] _encodings = new string[]
        {
            "DEFAULT_ENCODING", "windows-1252", "Big5-HKSCS", "Big5", "EUC-JP", "GB18030", "GB2312", "GBK",
            "ISO-2022-KR", "ISO-2022-JP", "ISO-8859-1", "ISO-8859-2", "ISO-8859-3", "ISO-8859-4", "ISO-8859-5",
            "ISO-8859-6", "ISO-8859-7", "ISO-8859-8", "ISO-8859-9", "Shift_JIS", "UTF-8"
        };
        #endregion

        #region Methods
        /// <summary>
        /// The property offers a list of values.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Another charset name may be typed.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return false;
        }

        /// <summary>
        /// Gets the charset names.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(_encodings);
        }
        #endregion
    }
}
