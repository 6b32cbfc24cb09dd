using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Editable model of an interface diagram: its tree of items and groups, its dataflows and the group being browsed.
    /// The changes of its items and dataflows are announced and notified through its own
    /// <see cref="PropertyChanging"/> and <see cref="PropertyChanged"/> events, with the changed item or dataflow as sender.
    /// </summary>
    public class DiagramModel : INotifyPropertyChanging, INotifyPropertyChanged
    {
        #region Fields

        private readonly ObservableCollection<DataflowModel> _dataflows = new ObservableCollection<DataflowModel>();
        private readonly DiagramImportSourceManager _importSourceManager = new DiagramImportSourceManager();

        #endregion

        #region Constructors

        /// <summary>
        /// The model of a diagram.
        /// </summary>
        public DiagramModel(Diagram diagram)
            : this(new DiagramItemModel(diagram != null ? diagram.RootItem : null))
        {
            if (diagram != null)
            {
                foreach (var dataflow in diagram.GetDataflows())
                {
                    _dataflows.Add(new DataflowModel(dataflow));
                }
                AddImportSources(diagram.ImportSourceManager);
            }
        }

        /// <summary>
        /// A diagram with the given root group.
        /// </summary>
        public DiagramModel(DiagramItemModel rootItem)
        {
            RootItem = rootItem;
            CurrentDiagramGroup = rootItem;
            _dataflows.CollectionChanged += Dataflows_CollectionChanged;
            Attach(rootItem);
        }

        #endregion

        #region Events

        /// <summary>
        /// Triggered before a property of an item or a dataflow of the diagram changes.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        /// Triggered after a property of an item or a dataflow of the diagram changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        public DiagramItemModel RootItem { get; private set; }

        /// <summary>
        /// The group being browsed.
        /// </summary>
        public DiagramItemModel CurrentDiagramGroup { get; set; }

        public bool IsReadOnly { get; set; }

        public ObservableCollection<DataflowModel> Dataflows
        {
            get { return _dataflows; }
        }

        /// <summary>
        /// The part of a dataflow split off while another part is being edited; saved with it.
        /// </summary>
        public DataflowModel TempDataflow { get; set; }

        #endregion

        #region Items

        /// <summary>
        /// The groups that hold an item, from the root down.
        /// </summary>
        public static List<DiagramItemModel> GetDiagramItemFullPath(DiagramItemModel diagramItem)
        {
            var path = new List<DiagramItemModel>();
            for (var parent = diagramItem != null ? diagramItem.Parent : null; parent != null; parent = parent.Parent)
            {
                path.Insert(0, parent);
            }
            return path;
        }

        /// <summary>
        /// The item (the root or one at any depth) with the given id.
        /// </summary>
        public DiagramItemModel GetDiagramItem(string id)
        {
            if (RootItem == null || string.IsNullOrEmpty(id))
            {
                return null;
            }
            return RootItem.Id == id ? RootItem : RootItem.GetItemById(id);
        }

        /// <summary>
        /// All the items of the diagram, at any depth (the root aside).
        /// </summary>
        public List<DiagramItemModel> GetAllDiagramItems()
        {
            var items = new List<DiagramItemModel>();
            if (RootItem != null)
            {
                AddDescendants(RootItem, items);
            }
            return items;
        }

        /// <summary>
        /// Adds the import sources the diagram does not know yet.
        /// </summary>
        public void AddImportSources(DiagramImportSourceManager importSourceManager)
        {
            if (importSourceManager != null && importSourceManager.ContainsImportSource)
            {
                foreach (var importSource in importSourceManager.ImportSources)
                {
                    if (!_importSourceManager.ImportSources.ContainsKey(importSource.Key))
                    {
                        _importSourceManager.ImportSources.Add(importSource.Key, new DiagramImportSource(importSource.Value));
                    }
                }
            }
        }

        #endregion

        #region Dataflows

        public DataflowModel GetDataflowById(string id)
        {
            return string.IsNullOrEmpty(id) ? null : _dataflows.FirstOrDefault(p => p.Id == id);
        }

        public DataflowModel GetDataflowByUid(string uid)
        {
            return string.IsNullOrEmpty(uid) ? null : _dataflows.FirstOrDefault(p => p.Uid == uid);
        }

        /// <summary>
        /// The dataflows that go from or to the item.
        /// </summary>
        public List<DataflowModel> GetDataflowsForItem(string itemId)
        {
            return _dataflows.Where(p => p.ContainsDiagramItem(itemId)).ToList();
        }

        /// <summary>
        /// The dataflows to draw when the given items are shown: those that go from or to one of them
        /// or to an item inside one of them.
        /// </summary>
        public List<DataflowModel> GetVisibleDataflowsForItems(IEnumerable<DataflowModel> dataflows, List<DiagramItemModel> diagramItems)
        {
            var shownItems = new List<DiagramItemModel>();
            foreach (var item in diagramItems)
            {
                shownItems.Add(item);
                AddDescendants(item, shownItems);
            }
            return dataflows.Where(p => p.ContainsAnyDiagramItem(shownItems)).ToList();
        }

        /// <summary>
        /// The given name, numbered when a dataflow already has it.
        /// </summary>
        public string GetUnusedDataflowName(string name)
        {
            return StringUtil.GetUniqueName(name, _dataflows.Select(p => p.Name).ToList());
        }

        public void RemoveDataflow(string id)
        {
            foreach (var dataflow in _dataflows.Where(p => p.Id == id).ToList())
            {
                _dataflows.Remove(dataflow);
            }
        }

        /// <summary>
        /// Removes a dataflow, then those of the given items that no other dataflow goes through.
        /// </summary>
        public void RemoveDataflowAndItemNotInDataflow(string dataflowId, string[] itemIds)
        {
            RemoveDataflow(dataflowId);
            foreach (var itemId in itemIds)
            {
                if (!_dataflows.Any(p => p.ContainsDiagramItem(itemId)))
                {
                    var item = GetDiagramItem(itemId);
                    if (item != null && item.Parent != null)
                    {
                        item.Parent.RemoveItem(item);
                    }
                }
            }
        }

        public void ChangeDiagramItemIdInDataflow(string oldId, string newId)
        {
            foreach (var dataflow in _dataflows)
            {
                dataflow.ChangeDiagramItemId(oldId, newId);
            }
        }

        #endregion

        #region Conversion

        /// <summary>
        /// The diagram this model stands for.
        /// </summary>
        public Diagram GetObjectFromModel()
        {
            var diagram = new Diagram { RootItem = RootItem != null ? RootItem.GetObjectFromModel() : null };
            foreach (var dataflow in _dataflows)
            {
                diagram.AddDataflow(dataflow.GetObjectFromModel());
            }
            foreach (var importSource in _importSourceManager.ImportSources.Values)
            {
                diagram.ImportSourceManager.AddImportSource(new DiagramImportSource(importSource));
            }
            return diagram;
        }

        #endregion

        #region Change notification

        private static void AddDescendants(DiagramItemModel item, List<DiagramItemModel> items)
        {
            foreach (var child in item.Items)
            {
                items.Add(child);
                AddDescendants(child, items);
            }
        }

        private void Attach(DiagramItemModel item)
        {
            if (item != null)
            {
                item.PropertyChanging += Child_PropertyChanging;
                item.PropertyChanged += Child_PropertyChanged;
                item.Items.CollectionChanged += Items_CollectionChanged;
                foreach (var child in item.Items)
                {
                    Attach(child);
                }
            }
        }

        private void Detach(DiagramItemModel item)
        {
            if (item != null)
            {
                item.PropertyChanging -= Child_PropertyChanging;
                item.PropertyChanged -= Child_PropertyChanged;
                item.Items.CollectionChanged -= Items_CollectionChanged;
                foreach (var child in item.Items)
                {
                    Detach(child);
                }
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (DiagramItemModel item in e.OldItems)
                {
                    Detach(item);
                }
            }
            if (e.NewItems != null)
            {
                foreach (DiagramItemModel item in e.NewItems)
                {
                    Attach(item);
                }
            }
        }

        private void Dataflows_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (DataflowModel dataflow in e.OldItems)
                {
                    dataflow.PropertyChanging -= Child_PropertyChanging;
                    dataflow.PropertyChanged -= Child_PropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (DataflowModel dataflow in e.NewItems)
                {
                    dataflow.PropertyChanging += Child_PropertyChanging;
                    dataflow.PropertyChanged += Child_PropertyChanged;
                }
            }
        }

        private void Child_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(sender, e);
            }
        }

        private void Child_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, e);
            }
        }

        #endregion
    }
}
