using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Almevan.Shared;
using System.Xml.Schema;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Server.Interface
{
    public class UpdateInterfaceLibraryItemParam : CallParam, IXmlSerializable
    {
        #region XML Attributes
        public const string XML_ATTRIBUTE_LIBRARY_PATH = "LibraryPath";
        #endregion

        #region XML Elements
        public const string XML_ELEMENT_LIBRARY_PATH = "LibraryPath";
        public const string XML_ELEMENT_ITEMS = "Items";
        public const string XML_ELEMENT_UPDATE_INTERFACE_LIBRARY_ITEM = "UpdateInterfaceLibraryItem";
        public const string XML_ELEMENT_ITEM = "Item";
        #endregion

        /// <summary>
        /// The path of the library to be updated.
        /// </summary>
        public string LibraryPath { get; set; }
        /// <summary>
        /// The items that need to be updated.
        /// </summary>
        public List<UpdateDiagramItem> Items { get; set; }

        /// <summary>
        /// Gets the DiagramEntityType of Items (The type of all items in Items should be the same).
        /// </summary>
        public DiagramEntityType EntityType
        {
            get
            {
                if (Items != null && Items.Count > 0)
                {
                    if (Items[0].Entity is Almevan.Shared.DiagramItem) return DiagramEntityType.Item;
                    else if (Items[0].Entity is Almevan.Shared.Dataflow) return DiagramEntityType.Dataflow;
                }
                return DiagramEntityType.Unknown;
            }
        }

        /// <summary>
        /// Creates and initializes a new <see cref="UpdateInterfaceLibraryItemParam"/>.
        /// </summary>
        public UpdateInterfaceLibraryItemParam()
        {
        }

        /// <summary>
        /// Creates and initializes a new <see cref="UpdateInterfaceLibraryItemParam"/> with the given value.
        /// </summary>
        public UpdateInterfaceLibraryItemParam(CallContext context, string libraryPath, List<UpdateDiagramItem> items)
            : base(context)
        {
            LibraryPath = libraryPath;
            Items = items;
        }

        /// <summary>
        /// Gets the name of the call.
        /// </summary>
        /// <returns>The name of the call.</returns>
        public override string GetName()
        {
            return XML_ELEMENT_UPDATE_INTERFACE_LIBRARY_ITEM;
        }

        /// <summary>
        /// The string representation of this call's parameter.
        /// </summary>
        /// <returns>The string representation of this call's parameter</returns>
        public override String GetParameters()
        {
            return String.Format("LibraryPath={0},Items={1}", LibraryPath, Items != null ? Items.Count.ToString() : "null");
        }

        /// <summary>
        /// Gets the library path that the current call is working on.
        /// </summary>
        /// <returns>The path of the library that the call is working on.</returns>
        public override string GetLibraryPath()
        {
            return LibraryPath;
        }

        /// <summary>
        /// Returns the <see cref="DiagramItem"/>s and their new parent <see cref="DiagramItem"/>s.
        /// </summary>
        /// <returns>The <see cref="DiagramItem"/>s and their new parent <see cref="DiagramItem"/>s.</returns>
        public List<DiagramItemParent> GetDiagramItemParents()
        {
            List<DiagramItemParent> result = new List<DiagramItemParent>();
            if (Items != null && EntityType == DiagramEntityType.Item)
            {
                foreach (UpdateDiagramItem updateDiagramItem in Items)
                {
                    if (updateDiagramItem.Entity is DiagramItem) result.Add(new DiagramItemParent(updateDiagramItem.Entity as DiagramItem, updateDiagramItem.ParentIds));
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the <see cref="Dataflow"/>s that will be updated.
        /// </summary>
        /// <returns>The <see cref="Dataflow"/>s that will be updated.</returns>
        public List<Dataflow> GetDataflows()
        {
            List<Dataflow> result = new List<Dataflow>();
            if (Items != null && EntityType == DiagramEntityType.Dataflow)
            {
                foreach (UpdateDiagramItem updateDiagramItem in Items)
                {
                    if (updateDiagramItem.Entity is Dataflow) result.Add(updateDiagramItem.Entity as Dataflow);
                }
            }
            return result;
        }

        #region IXmlSerializable Members
        public override XmlSchema GetSchema()
        {
            return null;
        }

        public override void ReadXml(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType == XmlNodeType.Element)
            {
                bool isEmpty = reader.IsEmptyElement;
                LibraryPath = reader[XML_ATTRIBUTE_LIBRARY_PATH];
                reader.ReadStartElement();
                if (!isEmpty)
                {
                    base.ReadXml(reader);
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        // update diagram properties
                        if (reader.LocalName == XML_ELEMENT_LIBRARY_PATH) LibraryPath = reader.ReadElementString();
                        else if (reader.LocalName == XML_ELEMENT_ITEMS) ReadItems(reader);
                        else if (reader.LocalName == XML_ELEMENT_ITEM)
                        {
                            if (Items == null) Items = new List<UpdateDiagramItem>();
                            UpdateDiagramItem updateDiagramItem = new UpdateDiagramItem();
                            updateDiagramItem.ReadXml(reader);
                            Items.Add(updateDiagramItem);
                        }
                        // unknown element
                        else reader.Skip();
                    }
                    reader.ReadEndElement();
                }
            }
        }

        public override void WriteXml(XmlWriter writer)
        {
        }

        private void ReadItems(XmlReader reader)
        {
            bool isEmpty = reader.IsEmptyElement;
            reader.ReadStartElement();
            if (!isEmpty)
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    // updateDiagramItem
                    if (reader.LocalName == XML_ELEMENT_UPDATE_INTERFACE_LIBRARY_ITEM)
                    {
                        if (Items == null) Items = new List<UpdateDiagramItem>();
                        UpdateDiagramItem updateDiagramItem = new UpdateDiagramItem();
                        updateDiagramItem.ReadXml(reader);
                        Items.Add(updateDiagramItem);
                    }
                    // unknown element
                    else reader.Skip();
                }
                reader.ReadEndElement();
            }
        }
        #endregion
    }
}
