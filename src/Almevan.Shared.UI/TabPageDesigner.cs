using System.Windows.Forms.Design;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// Designer of a <see cref="TabPage"/>: a page is a container the designer lets controls be dropped on.
    /// </summary>
    public class TabPageDesigner : ScrollableControlDesigner
    {
    }
}
