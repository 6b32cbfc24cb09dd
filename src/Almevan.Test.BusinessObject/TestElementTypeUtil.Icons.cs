using System;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.Test.BusinessObject
{
    public static partial class TestElementTypeUtil
    {
        #region Icons

        /// <summary>
        /// The icons of the scenario suite elements, one per <see cref="TestElementType"/> at the index of its value.
        /// The images are blank placeholders (the original icons are not in the tree).
        /// </summary>
        public static ImageList GetIcons()
        {
            var imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
            foreach (TestElementType type in Enum.GetValues(typeof(TestElementType)))
            {
                imageList.Images.Add(type.ToString(), new Bitmap(16, 16));
            }
            return imageList;
        }

        #endregion
    }
}
