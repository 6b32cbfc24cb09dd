/*
 * Groups segment nodes under a segment-group link from the specification, so the editor tree
 * mirrors the nested group structure. The group holds no message data of its own. It counts as
 * empty unless at least one child editor node is non-empty. It also offers depth-first searches
 * for the first and last non-empty segment beneath it, descending into nested groups. Those
 * searches return a segment's SegmentIndex, or -1 when the group has none.
 */
namespace Almevan.Shared.HL7.UI.Presentation
{
    using System;
    using System.Linq;
    using System.Windows.Forms;

    using Almevan.Shared.HL7.Message;
    using Almevan.Shared.HL7.Specification;

    public class EditorSegmentGroupTreeNode : BaseEditorNode
    {
        #region Constructor

        public EditorSegmentGroupTreeNode(SegmentGroupLink segmentGroupLink)
        {
            this.SegmentGroupLink = segmentGroupLink;

            // The link's name is read directly in the constructor and in Name, so a null link
            // throws here.
            this.Text = this.SegmentGroupLink.Name;
        }

        #endregion

        #region Properties

        public SegmentGroupLink SegmentGroupLink { get; set; }

        #endregion

        #region Methods

        public override string Name
        {
            get
            {
                return this.SegmentGroupLink.Name;
            }
        }

        public override string LongName
        {
            get
            {
                return string.Empty;
            }
        }

        public override bool IsEmpty
        {
            get
            {
                // A group with no child nodes is empty by definition.
                if (this.ContainsNode == false)
                {
                    return true;
                }
                else
                {
                    // OfType skips children that are not editor nodes, so only editor nodes decide
                    // emptiness; with none present, All over an empty sequence returns true.
                    return this.Nodes.OfType<BaseEditorNode>().All(entry => entry.IsEmpty);
                }
            }
        }

        public override object Definition
        {
            get
            {
                return null;
            }
        }

        public override object Link
        {
            get
            {
                return this.SegmentGroupLink;
            }
        }

        public override object Object
        {
            get
            {
                return this.SegmentGroupLink;
            }
        }

        public override string Value
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Scans children front to back and returns the first non-empty segment's index, recursing
        /// into subgroups. For children [empty segment, group holding segment 4, segment 7], the
        /// result is 4.
        /// </summary>
        public int GetFirstSegmentIndex()
        {
            for (int treeTagIndex = 0; treeTagIndex < this.NodesCount; treeTagIndex++)
            {
                object item = this.Nodes[treeTagIndex];

                // Empty segment placeholders are skipped, so they never supply an index.
                if ((item is EditorSegmentTreeNode) && (((EditorSegmentTreeNode)item).IsEmpty == false))
                {
                    return ((EditorSegmentTreeNode)item).SegmentIndex;
                }
                else if (item is EditorSegmentGroupTreeNode)
                {
                    int index = ((EditorSegmentGroupTreeNode)item).GetFirstSegmentIndex();

                    // A subgroup returning -1 holds no real segment, so the scan moves on to the
                    // next sibling instead of stopping.
                    if (index != -1)
                    {
                        return index;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Mirror of GetFirstSegmentIndex that scans from the last child backward; the same
        /// children [empty segment, group holding segment 4, segment 7] give 7.
        /// </summary>
        public int GetLastSegmentIndex()
        {
            for (int treeTagIndex = (this.NodesCount - 1); treeTagIndex >= 0; treeTagIndex--)
            {
                object item = this.Nodes[treeTagIndex];

                if ((item is EditorSegmentTreeNode) && (((EditorSegmentTreeNode)item).IsEmpty == false))
                {
                    return ((EditorSegmentTreeNode)item).SegmentIndex;
                }
                else if (item is EditorSegmentGroupTreeNode)
                {
                    int index = ((EditorSegmentGroupTreeNode)item).GetLastSegmentIndex();

                    if (index != -1)
                    {
                        return index;
                    }
                }
            }

            // -1 is returned when no child or nested group holds a non-empty segment, including
            // when the group has no children.
            return -1;
        }

        #endregion
    }
}
