using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// A text control of a custom control (one text value per element).
    /// </summary>
    public class CustomControlText : BaseCustomControl
    {
        #region Constructors

        public CustomControlText()
            : base(CustomControlType.Text, null)
        {
        }

        public CustomControlText(CustomControlText copy)
            : base(CustomControlType.Text, copy)
        {
        }

        #endregion

        #region Methods

        protected override BaseCustomControl ReadControl(XmlReader reader)
        {
            return CustomTemplateReaderUtil.ReadCustomControlText(reader);
        }

        #endregion
    }
}
