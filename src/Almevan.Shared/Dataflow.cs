/*
 * A dataflow is a named, timestamped list of DataflowSegment objects. Each segment links a pair of
 * diagram items, Item1 and Item2, and the class can test a dataflow for an item or an ordered item
 * pair, or rename an item Id in every segment. Copying goes through CopyProperties, which is used
 * by both the copy constructor and ReadXml. ReadXml gets a fully read instance from
 * DiagramReaderUtil and then copies it in. WriteXml writes the scalar properties as attributes,
 * then one Segment element per segment.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// Represent a dataflow in a diagram
    /// </summary>
    public class Dataflow : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_ID = "Id";
        public const string XML_ATTRIBUTE_UID = "Uid";
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_DISPLAY_NAME = "DisplayName";
        public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
        public const string XML_ATTRIBUTE_LAST_MODIFIED_DATE = "LastModifiedDate";

        /// <summary>
        /// Element name used by WriteXml for each entry of Segments; it is written only when at
        /// least one segment exists.
        /// </summary>
        public const string XML_ELEMENT_SEGMENT = "Segment";


        /// <summary>
        /// Stays null until the Segments getter is first read, so ContainsSegment can report
        /// emptiness without allocating a list.
        /// </summary>
        private List<DataflowSegment> _segments;

        public Dataflow() { }
        public Dataflow(string name, string displayName)
        {
            this.Name = name;
            this.DisplayName = displayName;
        }
        public Dataflow(Dataflow copy)
        {
            this.CopyProperties(copy);
        }

        public string Id { get; set; }
        public string Uid { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public List<DataflowSegment> Segments
        {
            // Lazily creates an empty list, so callers can always Add to Segments without a null
            // check.
            get
            {
                if (this._segments == null)
                    this._segments = new List<DataflowSegment>();
                return this._segments;
            }
            set { this._segments = value; }
        }
        public bool ContainsSegment
        {
            // Tests the field before the property, so a dataflow that never touched Segments
            // reports false and stays unallocated.
            get { return _segments != null && this.Segments.Count > 0; }
        }

        public void Update(Dataflow otherDataflow, System.DateTime lastModifiedDate)
        {
            // A null argument leaves this dataflow unchanged. Otherwise every field is
            // overwritten, but the timestamp comes from the caller, not from the other dataflow.
            if (otherDataflow != null)
            {
                this.Id = otherDataflow.Id;
                this.Uid = otherDataflow.Uid;
                this.Name = otherDataflow.Name;
                this.DisplayName = otherDataflow.DisplayName;
                this.Description = otherDataflow.Description;
                this.LastModifiedDate = lastModifiedDate;
                // Assigns the other dataflow's list object itself, so both dataflows then share
                // one list and a segment added to either shows in both.
                this._segments = otherDataflow.Segments;
            }
        }

        public bool ContainsDiagramItem(string itemId)
        {
            // Reading Segments below allocates an empty list if none existed, so this check can
            // leave an empty list behind and still return false.
            if(!string.IsNullOrEmpty(itemId))
            {
                foreach(var segment in this.Segments)
                {
                    if ((segment.Item1 != null && segment.Item1.Id == itemId) || 
                        (segment.Item2 != null && segment.Item2.Id == itemId))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool ContainsSegmentWithItem(string itemId1, string itemId2)
        {
            if(this.ContainsSegment && !string.IsNullOrEmpty(itemId1) && !string.IsNullOrEmpty(itemId2))
            {
                foreach(var segment in this.Segments)
                {
                    // Direction matters: a segment with Item1 "A" and Item2 "B" matches ("A","B")
                    // but not ("B","A"). Segments with a null endpoint never match.
                    if(segment.Item1 != null && segment.Item2 != null && segment.Item1.Id == itemId1 && segment.Item2.Id == itemId2)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ChangeDiagramItemId(string oldId, string newId)
        {
            // Does nothing when there are no segments or either Id is null or empty. Otherwise
            // each segment applies the rename itself.
            if(this.ContainsSegment && !string.IsNullOrEmpty(oldId) && !string.IsNullOrEmpty(newId))
            {
                foreach(var segment in this.Segments)
                {
                    segment.ChangeDiagramItemId(oldId, newId);
                }
            }
        }

        #region Information storage

        private void CopyProperties(Dataflow copy)
        {
            if (copy != null)
            {
                this.Id = copy.Id;
                this.Uid = copy.Uid;
                this.Name = copy.Name;
                this.DisplayName = copy.DisplayName;
                this.Description = copy.Description;
                this.LastModifiedDate = copy.LastModifiedDate;


                // Each segment is copied through the DataflowSegment copy constructor, so the new
                // dataflow gets its own segment objects. They are appended to this instance's
                // list.
                if(copy.ContainsSegment)
                {
                    foreach(var segment in copy.Segments)
                    {
                        this.Segments.Add(new DataflowSegment(segment));
                    }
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
            // DiagramReaderUtil builds a complete Dataflow from the reader, and its values are
            // then copied into this instance.
            Dataflow copy = DiagramReaderUtil.ReadDataflow(reader);
            this.CopyProperties(copy);
        }

        public void WriteXml(XmlWriter writer)
        {
            // Write attributes
            writer.WriteAttributeString(XML_ATTRIBUTE_ID, this.Id);
            // XmlWriter requires all attributes of an element before any child content, so the
            // Segment elements must stay after these calls.
            writer.WriteAttributeString(XML_ATTRIBUTE_UID, this.Uid);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, this.Name);
            writer.WriteAttributeString(XML_ATTRIBUTE_DISPLAY_NAME, this.DisplayName);
            writer.WriteAttributeString(XML_ATTRIBUTE_DESCRIPTION, this.Description);

            // The timestamp is formatted with DateUtil.StandardFormat, so the reading side must
            // parse the same format.
            writer.WriteAttributeString(XML_ATTRIBUTE_LAST_MODIFIED_DATE, this.LastModifiedDate.ToString(DateUtil.StandardFormat));

            // Write elements
            if (ContainsSegment)
                writer.WriteXmlSerializableEnumerable(XML_ELEMENT_SEGMENT, this.Segments);
        }

        #endregion
    }
}
