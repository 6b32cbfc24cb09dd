/*
 * Defines the contract for a table view with three linked grids: dataflows, dataflow segments and
 * systems. Each grid has a PropertyChanged event whose sender is the entry that changed, and
 * TableViewControlPresenter uses this to keep the grids' Enabled flags in step.
 */
using Almevan.Shared;
using System;
using System.ComponentModel;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface ITableViewControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<PropertyChangedEventArgs> Dataflow_PropertyChanged;

        event EventHandler<PropertyChangedEventArgs> DataflowSegment_PropertyChanged;

        event EventHandler<PropertyChangedEventArgs> System_PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Mirrors the model's IsSelectionVisible flag, which TableViewControlPresenter copies when
        /// it displays data.
        /// </summary>
        bool IsSelectionVisible { get; set; }

        TableViewDataflowModel Dataflows { get; set; }

        TableViewDataflowSegmentModel DataflowSegments { get; set; }

        TableViewSystemModel Systems { get; set; }

        #endregion
    }
}
