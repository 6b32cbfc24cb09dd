/*
 * Holds diagram item icons keyed by Id, and creates the dictionary on first read.
 */
using System.Collections.Generic;

namespace Almevan.Connectors
{
    public class BaseDiagramItemIconManager
    {
        private Dictionary<string, BaseDiagramItemIcon> _icons;

        public Dictionary<string, BaseDiagramItemIcon> Icons
        {
            get
            {
                if (_icons == null)
                {
                    _icons = new Dictionary<string, BaseDiagramItemIcon>();
                }
                return _icons;
            }
            set
            {
                _icons = value;
            }
        }

        /// <summary>
        /// Reads the field, so the check never creates the dictionary.
        /// </summary>
        public bool ContainsIcon
        {
            get
            {
                return null != _icons && _icons.Count > 0;
            }
        }

        /// <summary>
        /// Skips null icons, empty Ids and icons without a Bitmap; an icon with an existing Id
        /// overwrites the earlier one.
        /// </summary>
        public void AddIcon(BaseDiagramItemIcon icon)
        {
            if (icon != null && !string.IsNullOrEmpty(icon.Id) && icon.Image != null)
            {
                this.Icons[icon.Id] = icon;
            }
        }
    }
}
