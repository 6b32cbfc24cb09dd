/*
 * A diagram item is a node in a tree: each item holds its children in a dictionary keyed by child
 * Id, an optional import context, a position and display attributes. Children are reached in three
 * ways: by a direct Id, by a path of Ids from level to level, or by a depth-first search of the
 * whole subtree. The subtree can also be flattened into one list. Copies, including the one made
 * on ReadXml, are deep: children are copied recursively through the copy constructor and the
 * import context through its own copy constructor. WriteXml writes attributes first, then child
 * Item elements and the ImportContext element.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Represents a diagram item
    /// </summary>
    public class DiagramItem : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_UID = "Uid";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_ICON_ID = "IconId";
        public const string XML_ATTRIBUTE_IP_ADDRESS = "IpAddress";
        public const string XML_ATTRIBUTE_VENDOR = "Vendor";
        public const string XML_ATTRIBUTE_LOCATION_X = "LocationX";
        public const string XML_ATTRIBUTE_LOCATION_Y = "LocationY";
        public const string XML_ATTRIBUTE_INNER_LOCATION_X = "InnerLocationX";
        public const string XML_ATTRIBUTE_INNER_LOCATION_Y = "InnerLocationY";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";

        public const string XML_ELEMENT_ITEM = "Item";
        public const string XML_ELEMENT_IMPORT_CONTEXT = "ImportContext";

        /// <summary>
        /// Children keyed by their own Id. AddItem keeps each key equal to the child's Id, and
        /// Update never changes Id, so the two stay in step.
        /// </summary>
        private Dictionary<string, DiagramItem> _items;
        private DiagramImportContext _importContext;

        public DiagramItem() { }

        public DiagramItem(string name, string displayName)
        {
            this.Name = name;
            this.DisplayName = displayName;
        }


        public DiagramItem(DiagramItem copy)
        {
            this.CopyProperties(copy);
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

        /// <summary>
        /// Lazily creates an empty dictionary, so lookups through Items never meet a null.
        /// </summary>
        public Dictionary<string, DiagramItem> Items
        {
            get
            {
                if (this._items == null)
                    this._items = new Dictionary<string, DiagramItem>();
                return this._items;
            }
            set { this._items = value; }
        }
        public bool ContainsItem
        {
            // Reads the field first, so asking whether an item has children does not allocate a
            // dictionary.
            get { return _items != null && this.Items.Count > 0; }
        }

        public DiagramImportContext ImportContext
        {
            get
            {
                // Reading ImportContext creates an empty context, after which
                // ContainsImportContext is true and WriteXml will emit it.
                if (_importContext == null)
                {
                    _importContext = new DiagramImportContext();
                }
                return _importContext;
            }
            set { _importContext = value; }
        }
        public bool ContainsImportContext
        {
            // Tests only the field, so checking does not create a context.
            get { return _importContext != null; }
        }


        /// <summary>
        /// Updates the current diagram item with the values from the other diagram
        /// This method will not update Items or ImportContext
        /// </summary>
        public void Update(DiagramItem other, System.DateTime lastModifiedDate)
        {
            // Id is left as it is, so an item stored under its Id in a parent's Items keeps
            // matching its key.
            if (other != null)
            {
                this.Uid = other.Uid;
                this.Name = other.Name;
                this.DisplayName = other.DisplayName;
                this.Description = other.Description;
                this.IconId = other.IconId;
                this.Vendor = other.Vendor;
                this.IpAddress = other.IpAddress;
                this.Location = other.Location;
                this.InnerLocation = other.InnerLocation;
                // Note, we skip the sub items in the update, because when a sub item is created or updated it calls this method as well, 
                // and there they call their AddItem or UpdateItem method on the parent item themselves
                this.LastModifiedDate = lastModifiedDate;
            }
        }

        #region Sub-node operations

        public void AddItem(DiagramItem item)
        {
            // Null items, items with an empty Id, and Ids already present are ignored silently.
            // For a duplicate Id, the first item added stays.
            if (item != null && !string.IsNullOrEmpty(item.Id) && !this.Items.ContainsKey(item.Id))
            {
                this.Items.Add(item.Id, item);
            }
        }

        public void RemoveItem(string id)
        {
            if (this.Items.ContainsKey(id))
            {
                this.Items.Remove(id);
            }
        }
        public void UpdateItem(DiagramItem item, System.DateTime lastModifiedDate)
        {
            // The stored child is updated in place through Update, so references held elsewhere
            // see the change. Its own children and import context are untouched.
            if (item != null && this.Items.ContainsKey(item.Id))
            {
                this.Items[item.Id].Update(item, lastModifiedDate);
            }
        }

        public List<DiagramItem> GetItems()
        {
            // Returns a new list in both cases, so callers may change it without affecting Items.
            if (!this.ContainsItem) return new List<DiagramItem>();
            return this.Items.Values.ToList();
        }

        /// <summary>
        /// Retrieve item for the given ids, such that id[n] have id[(n+1)] as child id
        /// Return null if unable to find the corresponding item
        /// </summary>
        public DiagramItem GetItem(List<string> ids)
        {
            // Example: for ["a","b"], child "a" of this item is found, then child "b" of "a". If
            // any level is missing, the result is null. A null or empty list also gives null.
            if (ids != null && ids.Count > 0)
            {
                // Find the one at the id[0] level, such that id[n] have id[(n+1)] as child id
                DiagramItem item = GetItem(ids[0]);
                if (item != null)
                {
                    // Check if we can still go down the hierarchy
                    if (ids.Count > 1)
                    {
                        // Passes the remaining Ids, without the first, to the child found, which
                        // resolves them one level further down.
                        item = item.GetItem(ids.GetRange(1, ids.Count - 1));
                    }
                    // Else, we stop here
                }
                return item;
            }
            return null;
        }

        public DiagramItem GetItem(string id)
        {
            if (!string.IsNullOrEmpty(id) && this.Items.ContainsKey(id))
            {
                return this.Items[id];
            }
            return null;
        }

        public DiagramItem GetDiagramItem(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                // Direct children are checked before any descent, so a match one level down wins
                // over a deeper item with the same Id.
                if (this.Items.ContainsKey(id))
                {
                    return this.Items[id];
                }

                // Get diagram item in child (those with child)
                foreach (var entry in this.Items.Where(p => p.Value.ContainsItem))
                {
                    // Only children that have children of their own are searched, depth-first. The
                    // first match found in dictionary enumeration order is returned.
                    DiagramItem item = entry.Value.GetDiagramItem(id); // Recursively call the method
                    if (item != null)
                        return item;
                }
            }
            return null;
        }


        /// <summary>
        /// Get the flatten diagram items for all it's sub child items
        /// </summary>
        public List<DiagramItem> FlattenDiagramItems()
        {
            // Pre-order: each child comes before its descendants. Example: child A with grandchild
            // B, and child C, gives [A, B, C] when the dictionary enumerates A before C. This item
            // itself is not included.
            List<DiagramItem> diagramItems = new List<DiagramItem>();
            if (this.ContainsItem)
            {
                foreach (var key in this.Items)
                {
                    diagramItems.Add(key.Value);
                    diagramItems.AddRange(key.Value.FlattenDiagramItems()); // Recursively into child item to flatten them
                }
            }
            return diagramItems;
        }

        public DiagramItem GetDiagramItemByName(string name)
        {
            // Searches direct children only, not deeper levels, and returns the first match in
            // dictionary enumeration order.
            if(this.ContainsItem && !string.IsNullOrEmpty(name))
            {
                return this.Items.Values.FirstOrDefault(p => p.Name == name);
            }
            return null;
        }

        public DiagramItem GetDiagramItemByUid(string uid)
        {
            // Like the name lookup, this covers only direct children.
            if (this.ContainsItem && !string.IsNullOrEmpty(uid))
            {
                return this.Items.Values.FirstOrDefault(p => p.Uid == uid);
            }
            return null;
        }

        #endregion

        #region Information storage

        private void CopyProperties(DiagramItem copy)
        {
            if (copy != null)
            {
                // Copies the scalar values first. Children and the import context are copied as
                // new objects below, so the copy shares no child object with the source.
                this.Id = copy.Id;
                this.Uid = copy.Uid;
                this.Name = copy.Name;
                this.DisplayName = copy.DisplayName;
                this.Description = copy.Description;
                this.IconId = copy.IconId;
                this.IpAddress = copy.IpAddress;
                this.Vendor = copy.Vendor;
                this.LastModifiedDate = copy.LastModifiedDate;

                this.Location = new Point(copy.Location.X, copy.Location.Y);

                if (copy.ContainsItem)
                {
                    // InnerLocation is copied only for items with children, the same condition
                    // WriteXml uses for writing it. Otherwise it keeps its default.
                    this.InnerLocation = new Point(copy.InnerLocation.X, copy.InnerLocation.Y);
                }

                // Copy sub items
                if (copy.ContainsItem)
                {
                    foreach (var item in copy.Items)
                    {
                        // The copy constructor calls CopyProperties on each child, so the whole
                        // subtree is copied recursively under the same keys.
                        Items.Add(item.Key, new DiagramItem(item.Value));
                    }
                }

                // Copy import context
                if (copy.ContainsImportContext)
                {
                    // Assigning through the setter gives the copy its own DiagramImportContext,
                    // built by that type's copy constructor.
                    this.ImportContext = new DiagramImportContext(copy.ImportContext);
                }
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // DiagramReaderUtil builds a complete item, including its subtree, from the reader.
            // CopyProperties then deep-copies it into this instance.
            DiagramItem copy = DiagramReaderUtil.ReadDiagramItem(reader);
            this.CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Write attributes
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id);
            writer.WriteAttributeString(XML_ATTRIBUTE_UID, this.Uid);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, this.DisplayName);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, this.Description);

            // Optional attributes are left out when null or empty, so a reader must treat a
            // missing IconId, IpAddress or Vendor as empty.
            if (!string.IsNullOrEmpty(this.IconId))
                writer.WriteAttributeString(XML_ATTRIBUTE_ICON_ID, this.IconId);
            if (!string.IsNullOrEmpty(this.IpAddress))
                writer.WriteAttributeString(XML_ATTRIBUTE_IP_ADDRESS, this.IpAddress);

            if (!string.IsNullOrEmpty(this.Vendor))
                writer.WriteAttributeString(XML_ATTRIBUTE_VENDOR, this.Vendor);

            writer.WriteAttributeString(XML_ATTRIBUTE_LOCATION_X, this.Location.X.ToString());
            writer.WriteAttributeString(XML_ATTRIBUTE_LOCATION_Y, this.Location.Y.ToString());

            // Inner coordinates are written only for items with children, matching the condition
            // CopyProperties uses.
            if (ContainsItem)
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_INNER_LOCATION_X, this.InnerLocation.X.ToString());
                writer.WriteAttributeString(XML_ATTRIBUTE_INNER_LOCATION_Y, this.InnerLocation.Y.ToString());
            }

            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, this.LastModifiedDate.ToString(DateUtil.StandardFormat));

            // Write elements
            if (ContainsItem)
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_ITEM, this.Items.Values);
            // Uses the field test, so writing does not create an empty context that was never set.
            if (ContainsImportContext)
                writer.WriteXmlSerializable(XML_ELEMENT_IMPORT_CONTEXT, this.ImportContext);
        }

        #endregion
    }
}
