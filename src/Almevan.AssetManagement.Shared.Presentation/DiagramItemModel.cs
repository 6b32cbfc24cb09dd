using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.AssetManagement.Shared.Presentation
{
    /// <summary>
    /// Editable model of a diagram item (a system, device or interface engine) or of a group of items.
    /// A change is first announced with a <see cref="DataChangingEventArgs"/> (a handler may refuse it), then made and notified.
    /// </summary>
    public class DiagramItemModel : DiagramElementModel
    {
        #region Constants

        public const string PROPERTY_ICON_ID = "IconId";
        public const string PROPERTY_IP_ADDRESS = "IpAddress";
        public const string PROPERTY_VENDOR = "Vendor";
        public const string PROPERTY_LOCATION = "Location";
        public const string PROPERTY_CHILD_ITEMS = "Items";

        #endregion

        #region Fields

        private string _iconId;
        private string _ipAddress;
        private string _vendor;
        private Point _location;
        private ObservableCollection<DiagramItemModel> _items;

        #endregion

        #region Constructors

        /// <summary>
        /// A new item, with a new id.
        /// </summary>
        public DiagramItemModel()
        {
            Id = RandomUtil.GetGUID();
            _items = new ObservableCollection<DiagramItemModel>();
        }

        /// <summary>
        /// The model of a diagram item and of its sub items.
        /// </summary>
        /// <param name="diagramItem">The diagram item.</param>
        public DiagramItemModel(DiagramItem diagramItem)
        {
            _items = new ObservableCollection<DiagramItemModel>();
            if (diagramItem != null)
            {
                Id = diagramItem.Id;
                Uid = diagramItem.Uid;
                _name = diagramItem.Name;
                _displayName = diagramItem.DisplayName;
                _description = diagramItem.Description;
                _iconId = diagramItem.IconId;
                _ipAddress = diagramItem.IpAddress;
                _vendor = diagramItem.Vendor;
                _location = diagramItem.Location;
                InnerLocation = diagramItem.InnerLocation;
                LastModifiedDate = diagramItem.LastModifiedDate;
                if (diagramItem.ContainsImportContext)
                {
                    ImportContext = new DiagramImportContext(diagramItem.ImportContext);
                }
                foreach (var item in diagramItem.GetItems())
                {
                    AddItem(new DiagramItemModel(item));
                }
            }
        }

        #endregion

        #region Properties

        public string IconId
        {
            get { return _iconId; }
            set { SetValue(PROPERTY_ICON_ID, _iconId, value, v => _iconId = v); }
        }

        public string IpAddress
        {
            get { return _ipAddress; }
            set { SetValue(PROPERTY_IP_ADDRESS, _ipAddress, value, v => _ipAddress = v); }
        }

        public string Vendor
        {
            get { return _vendor; }
            set { SetValue(PROPERTY_VENDOR, _vendor, value, v => _vendor = v); }
        }

        /// <summary>
        /// Location of the item in its group.
        /// </summary>
        public Point Location
        {
            get { return _location; }
            set { SetValue(PROPERTY_LOCATION, _location, value, v => _location = v); }
        }

        public Point InnerLocation { get; set; }


        public DiagramImportContext ImportContext { get; set; }

        /// <summary>
        /// The group that holds the item (null for the root of the diagram).
        /// </summary>
        public DiagramItemModel Parent { get; set; }

        /// <summary>
        /// Whether the item is shown as the parent group of the group being browsed.
        /// </summary>
        public bool IsParent { get; set; }

        /// <summary>
        /// The sub items of a group.
        /// </summary>
        public ObservableCollection<DiagramItemModel> Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Whether the item is a group.
        /// </summary>
        public bool ContainsItem
        {
            get { return _items.Count > 0; }
        }

        /// <summary>
        /// The connection properties a dataflow segment item takes from this item when the item joins a dataflow.
        /// </summary>
        public Dictionary<DataflowSegmentItemPropertyType, object> Properties
        {
            get
            {
                var properties = new Dictionary<DataflowSegmentItemPropertyType, object>();
                if (!string.IsNullOrEmpty(IpAddress))
                {
                    properties[DataflowSegmentItemPropertyType.Host] = IpAddress;
                }
                return properties;
            }
        }

        #endregion

        #region Sub items

        /// <summary>
        /// Adds a sub item to this group.
        /// </summary>
        public void AddItem(DiagramItemModel item)
        {
            if (item != null && !_items.Contains(item))
            {
                item.Parent = this;
                _items.Add(item);
            }
        }

        /// <summary>
        /// Removes a sub item from this group.
        /// </summary>
        public void RemoveItem(DiagramItemModel item)
        {
            if (item != null)
            {
                _items.Remove(item);
            }
        }

        /// <summary>
        /// The sub item (at any depth) with the given id.
        /// </summary>
        public DiagramItemModel GetItemById(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            foreach (var item in _items)
            {
                if (item.Id == id)
                {
                    return item;
                }
            }
            foreach (var item in _items)
            {
                var found = item.GetItemById(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The direct sub item with the given unique id.
        /// </summary>
        public DiagramItemModel GetItemByUid(string uid)
        {
            return string.IsNullOrEmpty(uid) ? null : _items.FirstOrDefault(p => p.Uid == uid);
        }

        /// <summary>
        /// The given name, numbered when a sub item already has it.
        /// </summary>
        public string GetUnusedItemName(string name)
        {
            return StringUtil.GetUniqueName(name, _items.Select(p => p.Name).ToList());
        }

        /// <summary>
        /// The ids of the groups that hold this item, from the root down.
        /// </summary>
        public List<string> GetParentIds()
        {
            var ids = new List<string>();
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                ids.Insert(0, parent.Id);
            }
            return ids;
        }

        /// <summary>
        /// Takes from another item what this item does not have yet; what it has is kept.
        /// </summary>
        public void Merge(DiagramItemModel other)
        {
            if (other != null)
            {
                if (string.IsNullOrEmpty(Uid))
                {
                    Uid = other.Uid;
                }
                if (string.IsNullOrEmpty(DisplayName))
                {
                    DisplayName = other.DisplayName;
                }
                if (string.IsNullOrEmpty(Description))
                {
                    Description = other.Description;
                }
                if (string.IsNullOrEmpty(IconId))
                {
                    IconId = other.IconId;
                }
                if (string.IsNullOrEmpty(IpAddress))
                {
                    IpAddress = other.IpAddress;
                }
                if (string.IsNullOrEmpty(Vendor))
                {
                    Vendor = other.Vendor;
                }
                if (ImportContext == null)
                {
                    ImportContext = other.ImportContext;
                }
                foreach (var item in other.Items.ToList())
                {
                    var existing = GetItemByUid(item.Uid);
                    if (existing != null)
                    {
                        existing.Merge(item);
                    }
                    else
                    {
                        AddItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// The diagram item (with its sub items) this model stands for.
        /// </summary>
        public DiagramItem GetObjectFromModel()
        {
            var diagramItem = new DiagramItem(Name, DisplayName)
            {
                Id = Id,
                Uid = Uid,
                Description = Description,
                IconId = IconId,
                IpAddress = IpAddress,
                Vendor = Vendor,
                Location = Location,
                InnerLocation = InnerLocation,
                LastModifiedDate = LastModifiedDate
            };
            if (ImportContext != null)
            {
                diagramItem.ImportContext = new DiagramImportContext(ImportContext);
            }
            foreach (var item in _items)
            {
                diagramItem.AddItem(item.GetObjectFromModel());
            }
            return diagramItem;
        }

        #endregion
    }
}
