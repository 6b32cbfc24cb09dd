/*
 * A find and replace dialog with find-next, replace, replace-all and closed events. Its search
 * options are read-only, and the occurrence count is write-only.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IFindReplaceView : IBaseView
    {
        event EventHandler<EventArgs> FindNext_Clicked;
        event EventHandler<EventArgs> Replace_Clicked;
        event EventHandler<EventArgs> ReplaceAll_Clicked;
        event EventHandler<EventArgs> FindReplace_Closed;

        bool ReplaceEnabled { get; set; }
        bool ReplaceSelected { get; set; }

        string FindWhat { get; set; }
        string ReplaceBy { get; }
        bool CaseSensitive { get; }
        bool SearchUp { get; }
        bool UseRegex { get; }

        int Occurrences { set; }
    }
}
