using System.Collections.Generic;
using Almevan.Shared.Entity;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Interface for a view which contains menu entries.
    /// </summary>
    public interface IActionLinkControlView
    {
        /// <summary>
        /// Display the entries on the view.
        /// </summary>
        void DisplayLinks(IEnumerable<LinkMenuEntry> links);
    }
}
