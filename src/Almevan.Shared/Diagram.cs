/*
 * Holds a diagram made of a tree of items under one root item, dataflows keyed by id and import
 * sources, and reads and writes it as XML. Tree lookups start at the root and pass the rest of the
 * search down to the root item. Dataflow queries scan every stored dataflow. ReadXml has
 * DiagramReaderUtil build a separate Diagram and then copies its contents into this instance, so
 * the read result is added on top of the current collections. WriteXml emits a version attribute,
 * the root item, then dataflows and import sources when present, then the icons used by items in
 * the tree, taken from the application-wide icon manager.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Represent the diagram structure
    /// </summary>
    public class Diagram : IXmlSerializable
    {
        /// <summary>
        /// Written as the Version attribute on every WriteXml call.
        /// </summary>
        public const string CURRENT_VERSION = "3.5.2";

        public const string XML_ATTRIBUTE_VERSION = "Version";
        public const string XML_ELEMENT_ROOT_ITEM = "RootItem";
        public const string XML_ELEMENT_DATAFLOW = "Dataflow";
        public const string XML_ELEMENT_ICON = "Icon";
        public const string XML_ELEMENT_IMPORT_SOURCE = "ImportSource";

        public DiagramItem RootItem { get; set; }

        private Dictionary<string, Dataflow> _dataflows;
        /// <summary>
        /// Created empty on first get, so callers never receive null unless null is assigned
        /// through the setter.
        /// </summary>
        public Dictionary<string, Dataflow> Dataflows
        {
            get
            {
                if (this._dataflows == null)
                    this._dataflows = new Dictionary<string, Dataflow>();
                return this._dataflows;
            }
            set { this._dataflows = value; }
        }
        public bool ContainsDataflow
        {
            // Checks the field before the property, so asking this on a diagram whose dataflows
            // were never touched does not allocate the dictionary.
            get { return _dataflows != null && this.Dataflows.Count > 0; }
        }

        private DiagramImportSourceManager _importSourceManager;
        /// <summary>
        /// Created on first get, like Dataflows; WriteXml and CopyProperties read it, so both
        /// create it if it is missing.
        /// </summary>
        public DiagramImportSourceManager ImportSourceManager
        {
            get
            {
                if (_importSourceManager == null)
                {
                    _importSourceManager = new DiagramImportSourceManager();
                }
                return _importSourceManager;
            }
            set { _importSourceManager = value; }
        }

        #region Dataflows

        public List<Dataflow> GetDataflows()
        {
            // Each call returns a new list, so adding to or removing from it does not change the
            // stored dictionary.
            if (!this.ContainsDataflow) return new List<Dataflow>();
            return this.Dataflows.Values.ToList();
        }

        public void AddDataflow(Dataflow dataflow)
        {
            // A null dataflow, an empty id or an id already present is ignored without error, so
            // the first dataflow stored under an id is kept.
            if(dataflow != null && !string.IsNullOrEmpty(dataflow.Id) && !this.Dataflows.ContainsKey(dataflow.Id))
            {
                this.Dataflows.Add(dataflow.Id, dataflow);
            }
        }

        public void RemoveDataflow(string id)
        {
            if (!string.IsNullOrEmpty(id) && this.Dataflows.ContainsKey(id))
            {
                this.Dataflows.Remove(id);
            }
        }

        public void UpdateDataflow(Dataflow dataflow, System.DateTime lastModifiedDate)
        {
            // Only an id already stored is handled: the stored instance is updated from the
            // argument, and the argument itself is not stored.
            if(dataflow != null && this.Dataflows.ContainsKey(dataflow.Id))
            {
                this.Dataflows[dataflow.Id].Update(dataflow, lastModifiedDate);
            }
        }

        #endregion
       
        #region Information retrieval

        /// <summary>
        /// The root comes first, followed by whatever the root item's own flattening returns; with
        /// no root the list is empty.
        /// </summary>
        public List<DiagramItem> FlattenDiagramItems()
        {
            List<DiagramItem> diagramItems = new List<DiagramItem>();
            if (this.RootItem != null)
            {
                diagramItems.Add(this.RootItem);
                diagramItems.AddRange(this.RootItem.FlattenDiagramItems());
            }
            return diagramItems;
        }

        public void UpdateRootItem(DiagramItem diagramItem, System.DateTime lastModifiedDate)
        {
            // Only a matching root id triggers an update; any other item is ignored here.
            if (this.RootItem != null && diagramItem.Id == this.RootItem.Id)
            {
                this.RootItem.Update(diagramItem, lastModifiedDate);
            }
        }

        /// <summary>
        /// Get the diagram node from the ids, such that id[n] have id[(n+1)] as child id
        /// </summary>
        public DiagramItem GetDiagramItem(List<string> ids)
        {
            // The path must start at the root. For example, with root id "r", the path
            // ["r","a","b"] looks up ["a","b"] under the root, ["r"] returns the root, and
            // ["x","a"] returns null.
            if (ids != null && ids.Count > 0 && this.RootItem != null)
            {
                // Check if it's root node id
                if (this.RootItem.Id == ids[0])
                {
                    // Something else then root was asked for, ask in items (recursively call)
                    if (ids.Count > 1)
                    {
                        // GetRange(1, Count - 1) drops the root id, so the root item receives a
                        // path relative to itself.
                        return this.RootItem.GetItem(ids.GetRange(1, ids.Count - 1));
                    }
                    // Asking for root, returning
                    return this.RootItem;
                }
            }
            return null;
        }

        public DiagramItem GetDiagramItem(string id)
        {
            // The root is compared first because the root item's own search is only asked about
            // the rest of the tree.
            if(this.RootItem != null && !string.IsNullOrEmpty(id))
            {
                if (this.RootItem.Id == id)
                    return this.RootItem;
                
                return this.RootItem.GetDiagramItem(id);
            }
            return null;
        }

        /// <summary>
        /// Each key is paired with the item found at its id path. A null or empty path maps the key
        /// to null, which marks it as having no parent. A non-empty path that resolves to nothing
        /// leaves the key out of the result entirely.
        /// </summary>
        public Dictionary<DiagramItem, DiagramItem> GetParentDiagramItems(List<KeyValuePair<DiagramItem, List<string>>> items)
        {
            Dictionary<DiagramItem, DiagramItem> diagramResults = new Dictionary<DiagramItem, DiagramItem>();
            if(items != null)
            {
                foreach (KeyValuePair<DiagramItem, List<string>> item in items)
                {
                    DiagramItem result = this.GetDiagramItem(item.Value);
                    if (result != null)
                    {
                        diagramResults.Add(item.Key, result);
                    }
                    else if (result == null)
                    {
                        // There is no parent, the result is null, happens when there is a root node, thus the flat tree only contains the key
                        // So we actually check this if the original result, is null only as result, otherwise the list would contain more then that, and it's an invalid state
                        if ((item.Value == null || item.Value.Count == 0))
                        {
                            diagramResults.Add(item.Key, null);
                        }
                        else
                        {
                            continue; // Not found, skip adding in this context
                        }
                    }
                }
            }
            return diagramResults;
        }

        public List<Dataflow> GetDataflowsForItems(List<DiagramItem> diagramItems)
        {
            List<Dataflow> dataflows = new List<Dataflow>();
            if (this.ContainsDataflow)
            {
                foreach (var dataflow in this.Dataflows.Values)
                {
                    // A dataflow is added once if it contains at least one of the given items,
                    // even when it contains several of them.
                    if (diagramItems.Any(p => dataflow.ContainsDiagramItem(p.Id)))
                    {
                        dataflows.Add(dataflow);
                    }
                }
            }
            return dataflows;
        }

        public List<Dataflow> GetDataflowWithSegmentItem(string itemId1, string itemId2)
        {
            List<Dataflow> dataflows = new List<Dataflow>();
            // Both ids must be non-empty; otherwise the result is an empty list rather than null.
            if(this.ContainsDataflow && !string.IsNullOrEmpty(itemId1) && !string.IsNullOrEmpty(itemId2))
            {
                foreach(var dataflow in this.Dataflows.Values)
                {
                    if(dataflow.ContainsSegmentWithItem(itemId1, itemId2))
                    {
                        dataflows.Add(dataflow);
                    }
                }
            }
            return dataflows;
        }

        public void ChangeDiagramItemIdInDataflow(string oldId, string newId)
        {
            // The rename is passed to every dataflow, so each reference to oldId is handled by the
            // dataflow that holds it.
            if(this.ContainsDataflow && !string.IsNullOrEmpty(oldId) && !string.IsNullOrEmpty(newId))
            {
                foreach(var item in Dataflows)
                {
                    item.Value.ChangeDiagramItemId(oldId, newId);
                }
            }
        }

        #endregion

        #region Information storage

        /// <summary>
        /// Used only by ReadXml. Each root item, dataflow and import source is passed to its type's
        /// constructor that takes an existing instance. The dictionary keys are reused as they are.
        /// </summary>
        private void CopyProperties(Diagram copy)
        {
            if (copy != null)
            {
                if (copy.RootItem != null)
                    this.RootItem = new DiagramItem(copy.RootItem);
                if (copy.ContainsDataflow)
                {
                    foreach (var item in copy.Dataflows)
                    {
                        this.Dataflows.Add(item.Key, new Dataflow(item.Value));
                    }
                }
                // Reading ImportSourceManager on either diagram creates that diagram's manager if
                // it does not exist yet.
                if (copy.ImportSourceManager.ContainsImportSource)
                {
                    foreach(var item in copy.ImportSourceManager.ImportSources)
                    {
                        this.ImportSourceManager.ImportSources.Add(item.Key, new DiagramImportSource(item.Value));
                    }
                }
            }
        }

        #endregion

        #region IXmlSerializable

        public XmlSchema GetSchema()
        {
            // Returns null, so no schema is supplied.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // The reader builds a whole Diagram, and CopyProperties then moves its contents into
            // this instance, since XmlSerializer calls ReadXml on an instance it already created.
            Diagram copy = DiagramReaderUtil.ReadDiagram(reader);
            this.CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            // The attribute is written first because an XmlWriter cannot add attributes to the
            // element after its child content has started.
            writer.WriteAttributeString(XML_ATTRIBUTE_VERSION, CURRENT_VERSION);
            
            // Called even when RootItem is null, unlike the dataflow and import source sections,
            // which are skipped when empty.
            writer.WriteXmlSerializable(XML_ELEMENT_ROOT_ITEM, this.RootItem);
            if (this.ContainsDataflow)
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_DATAFLOW, Dataflows.Values);
            if (this.ImportSourceManager.ContainsImportSource)
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_IMPORT_SOURCE, ImportSourceManager.ImportSources.Values);

            // Add icons in the xml
            List<DiagramItem> diagramItems = this.FlattenDiagramItems();
            if (diagramItems.Count > 0)
            {
                // Collects the distinct non-empty IconIds across the whole tree. For example,
                // three items using "a", "a" and "" give the set {"a"}.
                HashSet<string> usedCustomIcons = new HashSet<string>(diagramItems.Where(entry => !string.IsNullOrEmpty(entry.IconId)).Select(p => p.IconId));

                // Only icons registered in the manager under a used id are written; an id with no
                // registered icon produces nothing. The query is deferred and runs while it is
                // being written.
                var iconsToSave = ApplicationContext.Instance.DiagramItemIconManager
                                    .Icons
                                    .Where(p => usedCustomIcons.Contains(p.Key))
                                    .Select(p => p.Value);
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_ICON, iconsToSave);
            }
        }

        #endregion
    }
}
