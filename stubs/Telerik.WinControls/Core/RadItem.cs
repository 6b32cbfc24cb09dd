// Stands in for Telerik WinControls (no registry serves it): items (elements the user interacts with) and their lists.
using System.Collections.ObjectModel;

namespace Telerik.WinControls
{
    /// <summary>
    /// An element the user clicks or picks (a menu item, a list item, a button).
    /// </summary>
    public class RadItem : RadElement
    {
    }

    /// <summary>
    /// The items of a menu or strip.
    /// </summary>
    public class RadItemOwnerCollection : Collection<RadItem>
    {
    }
}
