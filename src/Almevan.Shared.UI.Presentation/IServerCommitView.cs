/*
 * Commit dialog for sending items to the server, possibly one entry at a time. The view reports
 * apply, apply-all, next, cancel, the versioning check boxes, and comment focus and enable
 * changes. The presenter pushes the current entry, title, visibility and enable flags, tooltips
 * and text colours through set-only properties.
 */
using System;
using System.Drawing;

namespace Almevan.Shared.UI.Presentation
{
    public interface IServerCommitView : IBaseView
    {
        event EventHandler<EventArgs> ApplyAll_Clicked;
        event EventHandler<EventArgs> Apply_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;
        event EventHandler<EventArgs> DisableVersioning_CheckedChanged;
        event EventHandler<EventArgs> WithoutVersionning_CheckedChanged;
        event EventHandler<EventArgs> Next_Clicked;
        event EventHandler<EventArgs> AddComment_EnabledChanged;
        event EventHandler<EventArgs> AddComment_Enter;
        event EventHandler<EventArgs> AddComment_Leave;

        /// <summary>
        /// Set-only: the presenter replaces the shown entry and cannot read it back.
        /// </summary>
        ServerCommitEntryModel CurrentServerCommitModel { set; }
        string WindowTitle { set; }
        bool ShowApply { set; }
        bool ShowApplyAll { set; }
        bool ShowNext { set; }
        bool ShowAddComment { set; }
        bool EnabledComment { set; }
        bool EnabledNext { set; }
        bool EnabledMinor { set; }
        bool EnabledMajor { set; }
        /// <summary>
        /// The only flag here that can also be read, so the presenter can check the choice before
        /// applying.
        /// </summary>
        bool SelectWithoutVersionning { get; set; }
        string FileNameToolTip { set; }
        string CheckBoxToolTip { set; }
        /// <summary>
        /// Colours are pushed separately for the comment, minor and major texts.
        /// </summary>
        Color CommentTextColor { set; }
        Color MinorTextColor { set; }
        Color MajorTextColor { set; }

        void CloseServerCommit();
    }
}
