/*
 * Shows a diagram's systems, dataflows and dataflow segments in three checkable tables, and builds
 * a new diagram from the rows that are still checked. RegisterView attaches the view, subscribes
 * to the three PropertyChanged events and fills the tables from the TableViewModel. The handlers
 * keep the tables in step: checking a dataflow or segment row checks its two systems and the
 * matching row in the other table, while unchecking a system unchecks every dataflow that touches
 * it. Each handler detaches the other two while it edits rows, then attaches them again.
 * GetSelectedDiagram reads the systems and dataflows tables back into a new Diagram and copies
 * only the import sources that the chosen rows refer to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    public class TableViewControlPresenter : PresenterBase
    {
        /// <summary>
        /// Stays null until RegisterView runs, and GetSelectedDiagram and the handlers use it
        /// without a null check, so RegisterView must be called first.
        /// </summary>
        private ITableViewControlView _view;
        private ResourceManager _resourceManager;
        /// <summary>
        /// The input model, which gives the source diagram, the current item, the inserted items
        /// and the selection-visibility flag.
        /// </summary>
        private TableViewModel _tableView;

        public TableViewControlPresenter(TableViewModel tableView)
        {
            _tableView = tableView;
        }

        /// <summary>
        /// Registers with the base presenter first, then subscribes and displays. Any exception is
        /// handed to ManageException instead of being thrown to the caller.
        /// </summary>
        public void RegisterView(ITableViewControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                _view = view;
                _resourceManager = resourceManager;

                _view.Dataflow_PropertyChanged += View_Dataflow_PropertyChanged;
                _view.DataflowSegment_PropertyChanged += View_DataflowSegment_PropertyChanged;
                _view.System_PropertyChanged += View_System_PropertyChanged;

                // Runs after the handlers are subscribed, so later edits to the rows are
                // synchronised.
                DisplayData();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Detaches the three handlers if a view was registered. Any exception is swallowed, so
        /// this call never throws.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Dataflow_PropertyChanged -= View_Dataflow_PropertyChanged;
                    _view.DataflowSegment_PropertyChanged -= View_DataflowSegment_PropertyChanged;
                    _view.System_PropertyChanged -= View_System_PropertyChanged;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds a new Diagram from the checked rows. Systems become children of a fresh root
        /// item, and checked dataflow rows are grouped into dataflows with one segment per row. The
        /// segments table is not read here and affects the result only through the handlers that
        /// keep it in step. If either table is null, that part of the diagram is left empty.
        /// </summary>
        public Diagram GetSelectedDiagram()
        {
            var diagram = new Diagram { RootItem = new DiagramItem() };
            var importSourceIds = new HashSet<string>();

            if (_view.Systems != null)
            {
                var diagramIndex = 0;
                var interfaceEngineIndex = 0;
                var deviceIndex = 0;
                // Unchecked systems are skipped, and every checked one is added under the root
                // through its model's GetObjectFromModel.
                foreach (var system in _view.Systems.Entries)
                {
                    if (system.Enabled)
                    {
                        var diagramItem = system.GetObjectFromModel();
                        diagram.RootItem.AddItem(diagramItem);

                        // An item counts as inserted only when the model has inserted items and
                        // one of them has the same Id. Any other item keeps the location its model
                        // gave it.
                        var diagramInfoInsert = _tableView.ContainsInsertedItem ? _tableView.InsertedItems.FirstOrDefault(p => p.DiagramItem.Id == diagramItem.Id) : null;
                        if (diagramInfoInsert != null)
                        {
                            // Each item type has its own counter, so types are laid out in
                            // separate sequences. For example, inserting two diagrams and one
                            // device gives the diagrams indices 0 and 1 and the device index 0.
                            // Unknown types leave the location unchanged.
                            switch (diagramInfoInsert.Type)
                            {
                                case InsertDiagramItemType.Diagram:
                                    diagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(diagramIndex++, diagramInfoInsert.Type);
                                    break;

                                case InsertDiagramItemType.InterfaceEngine:
                                    diagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(interfaceEngineIndex++, diagramInfoInsert.Type);
                                    break;

                                case InsertDiagramItemType.Device:
                                    diagramItem.Location = DiagramItemUtil.GetDiagramItemInsertLocation(deviceIndex++, diagramInfoInsert.Type);
                                    break;
                            }
                        }

                        // Records the import source of each chosen item, so that only the sources
                        // actually used are copied at the end.
                        if (diagramItem.ContainsImportContext && !String.IsNullOrEmpty(diagramItem.ImportContext.ImportSourceId))
                        {
                            importSourceIds.Add(diagramItem.ImportContext.ImportSourceId);
                        }
                    }
                }
            }

            if (_view.Dataflows != null)
            {
                // ToLookup groups only the checked rows by DataflowId. A dataflow with no checked
                // rows is left out completely. For example, rows D1/s1 checked, D1/s2 unchecked
                // and D2/s3 checked give D1 with segment s1 and D2 with segment s3.
                foreach (var grouping in _view.Dataflows.Entries.Where(p => p.Enabled).ToLookup(p => p.DataflowId))
                {
                    var first = grouping.FirstOrDefault();
                    if (first != null)
                    {
                        // The dataflow's Id, Uid, names and description come from the first row of
                        // the group, so all rows of one dataflow are expected to carry the same
                        // values.
                        var dataflow = new Dataflow { Id = first.DataflowId, Uid = first.DataflowUid, Name = first.DataflowName, DisplayName = first.DataflowDisplayName, Description = first.DataflowDescription };
                        foreach (TableViewDataflowEntryModel item in grouping)
                        {
                            var segment = item.GetDataflowSegmentObjectFromModel();
                            dataflow.Segments.Add(segment);

                            if (segment.ContainsImportContext && !String.IsNullOrEmpty(segment.ImportContext.ImportSourceId))
                            {
                                importSourceIds.Add(segment.ImportContext.ImportSourceId);
                            }
                        }

                        diagram.AddDataflow(dataflow);
                    }
                }
            }

            // When no chosen row refers to an import source, the new diagram keeps its default
            // ImportSourceManager. Otherwise it gets a dictionary with only the referenced keys
            // from the source diagram.
            if (importSourceIds.Count > 0)
            {
                diagram.ImportSourceManager.ImportSources = (from p in _tableView.Diagram.ImportSourceManager.ImportSources
                                                             where importSourceIds.Contains(p.Key)
                                                             select p).ToDictionary(p => p.Key, p => p.Value);
            }

            return diagram;
        }
        #region Events

        /// <summary>
        /// Runs when a dataflow row changes. It copies the row's Enabled state to the segment row
        /// with the same DataflowSegment, then checks or unchecks the two systems at the row's
        /// ends. It does nothing unless the sender is a dataflow row and both other tables are
        /// loaded.
        /// </summary>
        private void View_Dataflow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var model = sender as TableViewDataflowEntryModel;
                if (model != null && _view.DataflowSegments != null && _view.Systems != null)
                {
                    // Detaching stops the Enabled changes below from re-entering the segment and
                    // system handlers and spreading further. This handler does not change dataflow
                    // rows, so it does not need to detach itself.
                    _view.DataflowSegment_PropertyChanged -= View_DataflowSegment_PropertyChanged;
                    _view.System_PropertyChanged -= View_System_PropertyChanged;

                    // The segment row is matched by its DataflowSegment value, and if none is
                    // found only the systems are updated.
                    var dataflowSegmentModel = _view.DataflowSegments.Entries.FirstOrDefault(p => p.DataflowSegment == model.DataflowSegment);
                    if (dataflowSegmentModel != null)
                    {
                        dataflowSegmentModel.Enabled = model.Enabled;
                    }

                    //Enable all systems if current dataflow is selected
                    string sourceId = model.SourceId;
                    string destinationId = model.DestinationId;
                    var sourceSystem = _view.Systems.Entries.FirstOrDefault(p => p.Id == sourceId);
                    var destinationSystem = _view.Systems.Entries.FirstOrDefault(p => p.Id == destinationId);

                    // Checking a row always checks both end systems. Unchecking a row unchecks a
                    // system only when no other checked dataflow row still uses it as a source or
                    // destination.
                    if (model.Enabled)
                    {
                        sourceSystem.Enabled = true;
                        destinationSystem.Enabled = true;
                    }
                    else
                    {
                        // The row being unchecked already has Enabled false, so the Any check
                        // leaves it out. For example, with rows A→B and A→C both checked,
                        // unchecking A→B keeps A checked because of A→C, while B is unchecked if
                        // nothing else uses it.
                        if (!_view.Dataflows.Entries.Any(p => p.Enabled == true && (p.SourceId == sourceId || p.DestinationId == sourceId)))
                        {
                            sourceSystem.Enabled = false;
                        }

                        if (!_view.Dataflows.Entries.Any(p => p.Enabled == true && (p.SourceId == destinationId || p.DestinationId == destinationId)))
                        {
                            destinationSystem.Enabled = false;
                        }
                    }

                    // Re-attached only on the path where they were detached, which is when all the
                    // tables were present.
                    _view.DataflowSegment_PropertyChanged += View_DataflowSegment_PropertyChanged;
                    _view.System_PropertyChanged += View_System_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Mirrors the dataflow handler for a segment row. It copies Enabled to the dataflow row
        /// with the same DataflowSegment and updates the end systems, but it looks in the segments
        /// table to decide whether a system is still in use.
        /// </summary>
        private void View_DataflowSegment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var model = sender as TableViewDataflowSegmentEntryModel;
                if (model != null && _view.Dataflows != null && _view.Systems != null)
                {
                    // Detaches the dataflow and system handlers so that setting the matching
                    // dataflow row's Enabled does not bounce back here.
                    _view.Dataflow_PropertyChanged -= View_Dataflow_PropertyChanged;
                    _view.System_PropertyChanged -= View_System_PropertyChanged;

                    var dataflowModel = _view.Dataflows.Entries.FirstOrDefault(p => p.DataflowSegment == model.DataflowSegment);
                    if (dataflowModel != null)
                    {
                        dataflowModel.Enabled = model.Enabled;
                    }

                    //Enable all systems if current dataflow segment is selected
                    string sourceId = model.SourceId;
                    string destinationId = model.DestinationId;
                    var sourceSystem = _view.Systems.Entries.FirstOrDefault(p => p.Id == sourceId);
                    var destinationSystem = _view.Systems.Entries.FirstOrDefault(p => p.Id == destinationId);

                    if (model.Enabled)
                    {
                        sourceSystem.Enabled = true;
                        destinationSystem.Enabled = true;
                    }
                    else
                    {
                        // A system is unchecked only if no checked segment row still has it as
                        // source or destination.
                        if (!_view.DataflowSegments.Entries.Any(p => p.Enabled == true && (p.SourceId == sourceId || p.DestinationId == sourceId)))
                        {
                            sourceSystem.Enabled = false;
                        }

                        if (!_view.DataflowSegments.Entries.Any(p => p.Enabled == true && (p.SourceId == destinationId || p.DestinationId == destinationId)))
                        {
                            destinationSystem.Enabled = false;
                        }
                    }

                    _view.Dataflow_PropertyChanged += View_Dataflow_PropertyChanged;
                    _view.System_PropertyChanged += View_System_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Runs when a system row changes. Every dataflow that touches the system and whose row
        /// state differs from the system is switched as a whole, in both the dataflow and the
        /// segment tables.
        /// </summary>
        private void View_System_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var model = sender as TableViewSystemEntryModel;
                if (model != null && _view.Dataflows != null && _view.DataflowSegments != null)
                {
                    // With these handlers detached, switching a dataflow here does not check or
                    // uncheck the systems at its other ends. For example, unchecking system S
                    // unchecks dataflow D's segments S→X and X→Y, but X and Y keep their own
                    // state.
                    _view.Dataflow_PropertyChanged -= View_Dataflow_PropertyChanged;
                    _view.DataflowSegment_PropertyChanged -= View_DataflowSegment_PropertyChanged;

                    //Update all dataflows and dataflow segments if current system is selected/deselected
                    var relatedDataflows = new HashSet<string>(_view.Dataflows.Entries.Where(p => (p.SourceId == model.Id || p.DestinationId == model.Id) && model.Enabled != p.Enabled).Select(p => p.DataflowId));

                    // relatedDataflows is built eagerly before any row changes, because its filter
                    // reads Enabled. The two lazy queries here filter only on DataflowId, so
                    // changing Enabled while looping over them does not change which rows they
                    // return.
                    var dataflowEntries = _view.Dataflows.Entries.Where(p => relatedDataflows.Contains(p.DataflowId));
                    var segmentEntries = _view.DataflowSegments.Entries.Where(p => relatedDataflows.Contains(p.DataflowId));

                    // Every row of a related dataflow takes the system's state, including segments
                    // that do not touch this system.
                    foreach (var entry in dataflowEntries)
                    {
                        entry.Enabled = model.Enabled;
                    }

                    foreach (var entry in segmentEntries)
                    {
                        entry.Enabled = model.Enabled;
                    }

                    _view.Dataflow_PropertyChanged += View_Dataflow_PropertyChanged;
                    _view.DataflowSegment_PropertyChanged += View_DataflowSegment_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Fills the three tables from the TableViewModel. It does nothing when the model or its
        /// diagram is null.
        /// </summary>
        private void DisplayData()
        {
            try
            {
                if (_tableView != null)
                {
                    _view.IsSelectionVisible = _tableView.IsSelectionVisible;

                    if (_tableView.Diagram != null)
                    {
                        // Uses the current item when one is set and falls back to the diagram's
                        // root, so the tables show the items directly in that item's Items
                        // collection.
                        var currentDiagram = _tableView.CurrentDiagramItem ?? _tableView.Diagram.RootItem;
                        if (currentDiagram != null)
                        {
                            // Both lists are sorted by Name, so the rows appear in alphabetical
                            // order.
                            var diagramItems = currentDiagram.Items.Values.OrderBy(p => p.Name).ToList();
                            // Only dataflows that the diagram links to these items are listed, and
                            // the same sorted list feeds both the dataflow and the segment tables.
                            var dataflows = _tableView.Diagram.GetDataflowsForItems(currentDiagram.Items.Values.ToList()).OrderBy(p => p.Name).ToList();

                            _view.Dataflows = new TableViewDataflowModel(_tableView.Diagram, dataflows);
                            _view.DataflowSegments = new TableViewDataflowSegmentModel(_tableView.Diagram, dataflows);
                            _view.Systems = new TableViewSystemModel(diagramItems);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion
    }
}
