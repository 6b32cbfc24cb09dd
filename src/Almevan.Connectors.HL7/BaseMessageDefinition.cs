/*
 * Holds one message definition, identified by MsgStructID, with descriptive fields, a note, and
 * its content given either as one segment link or as a list of group-or-segment links. The copy
 * constructor clones each link instead of sharing it, so edits to the copy's links do not reach
 * the source.
 */
using System.Collections.Generic;

namespace Almevan.Connectors.HL7 
{
    public class BaseMessageDefinition
    {
        public BaseMessageDefinition()
        {
        }

        /// <summary>
        /// A null source gives an empty definition.
        /// </summary>
        public BaseMessageDefinition(BaseMessageDefinition copy)
        {
            if (copy != null)
            {
                MsgType = copy.MsgType;
                EventType = copy.EventType;
                MsgStructID = copy.MsgStructID;
                TriggerEvent = copy.TriggerEvent;
                IsResponse = copy.IsResponse;
                Response = copy.Response;
                EventDesc = copy.EventDesc;
                Description = copy.Description;
                // A new note is always created, even when the source has none; in that case the
                // copy holds a note whose Value is null rather than a null note.
                ImpNote = new BaseImpNote(copy.ImpNote);

                if (copy.ContainsSegmentReference)
                {
                    SegmentReference = new BaseSegmentLink(copy.SegmentReference);
                }

                // An empty source list is not copied, so the copy's list stays null rather than
                // empty; ContainsSegmentGroupOrSegmentReferences reads false either way.
                if (copy.ContainsSegmentGroupOrSegmentReferences)
                {
                    SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();
                    foreach (BaseSegmentGroupOrSegmentLink reference in copy.SegmentGroupOrSegmentReferences)
                    {
                        SegmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink(reference));
                    }
                }
            }
        }


        public string MsgType { get; set; }

        public string EventType { get; set; }

        public string MsgStructID { get; set; }

        public string TriggerEvent { get; set; }

        public bool IsResponse { get; set; }

        public string Response { get; set; }

        public string EventDesc { get; set; }

        public string Description { get; set; }

        public BaseImpNote ImpNote { get; set; }

        public BaseSegmentLink SegmentReference { get; set; }

        public List<BaseSegmentGroupOrSegmentLink> SegmentGroupOrSegmentReferences { get; set; }

        public bool ContainsSegmentReference
        {
            get { return SegmentReference != null; }
        }

        public bool ContainsSegmentGroupOrSegmentReferences
        {
            get { return SegmentGroupOrSegmentReferences != null && SegmentGroupOrSegmentReferences.Count > 0; }
        }
    }
}
