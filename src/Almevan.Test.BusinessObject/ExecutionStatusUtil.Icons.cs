using System.Collections.Generic;
using System.Drawing;

namespace Almevan.Test.BusinessObject
{
    public static partial class ExecutionStatusUtil
    {
        #region Icons

        private static readonly Dictionary<int, Image> _icons = new Dictionary<int, Image>();

        /// <summary>
        /// The 8 pixel icon of an execution status (blank placeholder: the original icons are not in the tree).
        /// </summary>
        public static Image GetIcon8(this ExecutionStatus executionStatus)
        {
            return GetIcon(8);
        }

        /// <summary>
        /// The 12 pixel icon of an execution status, shown while it runs (blank placeholder).
        /// </summary>
        public static Image GetIcon12(this ExecutionStatus executionStatus)
        {
            return GetIcon(12);
        }

        /// <summary>
        /// The 16 pixel icon of an execution status (blank placeholder).
        /// </summary>
        public static Image GetIcon16(this ExecutionStatus executionStatus)
        {
            return GetIcon(16);
        }

        private static Image GetIcon(int size)
        {
            lock (_icons)
            {
                Image icon;
                if (!_icons.TryGetValue(size, out icon))
                {
                    icon = new Bitmap(size, size);
                    _icons[size] = icon;
                }
                return icon;
            }
        }

        #endregion
    }
}
