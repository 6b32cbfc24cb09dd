/*
 * Declares what a comparison screen exposes to its presenter: two JSON trees with separate
 * read-only switches, the options used to compare them, a place to show the computed differences,
 * and events for refresh, options and edits to either document.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.Json.Entities;
using Almevan.Shared.UI.Presentation;
using Newtonsoft.Json.Linq;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// View of the JSON comparison: a base and a compared document and the differences between them.
    /// </summary>
    public interface IJsonComparisonControlView : IBaseView
    {
        event EventHandler<EventArgs> Options_Clicked;
        event EventHandler<JsonActionsNeededEventArgs> BaseJson_Actions_Needed;
        event EventHandler<ObjectEventArgs<JToken>> BaseJson_Changed;
        event EventHandler<JsonActionsNeededEventArgs> CompareToJson_Actions_Needed;
        event EventHandler<ObjectEventArgs<JToken>> CompareToJson_Changed;
        event EventHandler<EventArgs> Refresh_Clicked;

        #region Getter/Setter Methods

        JToken BaseJson { get; set; }
        JToken CompareToJson { get; set; }
        bool BaseJsonReadOnly { set; }
        bool CompareToJsonReadOnly { set; }
        /// <summary>
        /// Write-only, so the presenter pushes each comparison result here and never reads the
        /// shown differences back.
        /// </summary>
        IEnumerable<IJsonDifference> Differences { set; }
        JsonComparisonOptions Options { get; set; }

        #endregion

        void RefreshOptionsButton();
        /// <summary>
        /// Opens the options dialog and returns its presenter, which the caller subscribes to
        /// before filling it with data.
        /// </summary>
        JsonComparisonOptionsControlPresenter ShowJsonComparisonOptionsControl();
    }
}
