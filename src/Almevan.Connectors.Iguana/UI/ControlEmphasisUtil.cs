/*
 * Marks channel properties that need attention: each mapped control turns red if its property is
 * in the set and white otherwise, then one emphasized control gets focus. A null argument or empty
 * mapping changes nothing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors.Iguana.UI.Presentation;

namespace Almevan.Connectors.Iguana.UI
{
    public class ControlEmphasisUtil
    {
        public static void SetControlEmphasis(HashSet<ChannelPropertyType> channelEmphasizeProperties, Dictionary<ChannelPropertyType, Control> propertyMapping)
        {
            if (channelEmphasizeProperties != null && propertyMapping != null
                && propertyMapping.Count > 0)
            {
                //set emphasis of each field
                foreach (var field in propertyMapping)
                {
                    field.Value.BackColor = channelEmphasizeProperties.Contains(field.Key) ? Color.Red : Color.White;
                }

                //set focus of the 1st field
                if (channelEmphasizeProperties.Count > 0 && propertyMapping.ContainsKey(channelEmphasizeProperties.First()))
                {
                    propertyMapping[channelEmphasizeProperties.First()].Focus();
                }
            }
        }
    }
}
