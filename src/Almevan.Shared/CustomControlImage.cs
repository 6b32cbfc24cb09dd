using System.Xml;

namespace Almevan.Shared
{
    /// <summary>
    /// A image control of a custom control (one image value per element).
    /// </summary>
    public class CustomControlImage : BaseCustomControl
    {
        #region Constructors

        public CustomControlImage()
            : base(CustomControlType.Image, null)
        {
        }

        public CustomControlImage(CustomControlImage copy)
            : base(CustomControlType.Image, copy)
        {
        }

        #endregion

        #region Methods

        protected override BaseCustomControl ReadControl(XmlReader reader)
        {
            return CustomTemplateReaderUtil.ReadCustomControlImage(reader);
        }

        #endregion
    }
}
