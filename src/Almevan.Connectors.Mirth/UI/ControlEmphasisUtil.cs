using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors.Mirth.UI.Presentation;

namespace Almevan.Connectors.Mirth.UI
{
    /// <summary>
    /// Emphasizes the controls of the connector properties to point out (red background, focus on the first).
    /// </summary>
    public class ControlEmphasisUtil
    {
        /// <summary>
        /// Colours each mapped control by whether its property is emphasized and focuses the first emphasized one.
        /// </summary>
        /// <param name="emphasizeProperties">The properties to emphasize.</param>
        /// <param name="propertyMapping">The control of each property.</param>
        public static void SetControlEmphasis(HashSet<ConnectorPropertyType> emphasizeProperties, Dictionary<ConnectorPropertyType, Control> propertyMapping)
        {
            if (emphasizeProperties != null && propertyMapping != null
                && propertyMapping.Count > 0)
            {
                //set emphasis of each field
                foreach (var field in propertyMapping)
                {
                    field.Value.BackColor = emphasizeProperties.Contains(field.Key) ? Color.Red : Color.White;
                }

                //set focus of the 1st field
                if (emphasizeProperties.Count > 0 && propertyMapping.ContainsKey(emphasizeProperties.First()))
                {
                    propertyMapping[emphasizeProperties.First()].Focus();
                }
            }
        }
    }
}
