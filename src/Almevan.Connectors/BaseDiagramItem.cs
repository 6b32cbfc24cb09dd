/*
 * Represents a node in the diagram tree, with identity, display data, two positions and an
 * optional import context, holding its child nodes keyed by Id. Each construction assigns a fresh
 * GUID string as the Id, while Uid is a separate identifier looked up by GetDiagramItemByUid.
 * SetIpAddressIfEmpty fills the address from a dataflow segment item's Host property.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Almevan.Connectors
{
    public class BaseDiagramItem
    {
        private Dictionary<string, BaseDiagramItem> _items;
        private BaseDiagramImportContext _importContext;

        public BaseDiagramItem()
        {
            this.Id = Guid.NewGuid().ToString();
        }

        public BaseDiagramItem(string name, string displayName) : this()
        {
            this.Name = name;
            this.DisplayName = displayName;
        }

        public string Id { get; set; }

        public string Uid { get; set; }

        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public string IconId { get; set; }

        public string IpAddress { get; set; }

        public string Vendor { get; set; }

        public Point Location { get; set; }

        public Point InnerLocation { get; set; }

        public DateTime LastModifiedDate { get; set; }

        public Dictionary<string, BaseDiagramItem> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new Dictionary<string, BaseDiagramItem>();
                }
                return _items;
            }
            set
            {
                _items = value;
            }
        }

        public bool ContainsItem
        {
            get
            {
                return ((_items != null) && (this.Items.Count > 0));
            }
        }

        public BaseDiagramImportContext ImportContext
        {
            get
            {
                if (_importContext == null)
                {
                    _importContext = new BaseDiagramImportContext();
                }
                return _importContext;
            }
            set
            {
                _importContext = value;
            }
        }

        /// <summary>
        /// Becomes true once ImportContext has been read, because the getter creates an empty
        /// context.
        /// </summary>
        public bool ContainsImportContext
        {
            get
            {
                return (_importContext != null);
            }
        }

        /// <summary>
        /// Ignores null items and empty Ids; a child with an existing Id replaces the earlier one.
        /// </summary>
        public void AddItem(BaseDiagramItem diagramItem)
        {
            if (diagramItem != null && !string.IsNullOrEmpty(diagramItem.Id))
            {
                this.Items[diagramItem.Id] = diagramItem;
            }
        }

        /// <summary>
        /// Searches only direct children, not deeper levels, and returns the first match in
        /// dictionary order. Returns null for a null or empty uid and when there are no children.
        /// </summary>
        public BaseDiagramItem GetDiagramItemByUid(string uid)
        {
            if (this.ContainsItem && !string.IsNullOrEmpty(uid))
            {
                return this.Items.Values.FirstOrDefault(p => p.Uid == uid);
            }

            return null;
        }

        /// <summary>
        /// Treats "localhost" like an empty address. A null segment item sets the address to empty,
        /// while an item without a Host property sets it to null, because GetProperty&lt;string&gt;
        /// returns default.
        /// </summary>
        public void SetIpAddressIfEmpty(BaseDataflowSegmentItem dataflowSegmentItem)
        {
            if (string.IsNullOrEmpty(this.IpAddress) || (this.IpAddress == "localhost"))
            {
                this.IpAddress = dataflowSegmentItem != null ? dataflowSegmentItem.GetProperty<string>(BaseDataflowSegmentItemPropertyType.Host) : string.Empty;
            }
        }
    }
}
