/*
 * Arranges a parsed message's segments into a tree by matching them, in order, against the message
 * structure held in a SpecificationDefinition. CreateMessageTree copies the segments into a
 * working list and consumes that list from the front. Segments matching a segment reference become
 * SegmentNodes linked to their definition. Group references are filled by TryFindSegmentsForGroup,
 * which recurses for nested groups and removes what it uses from the same list. Segments that
 * match nothing become SegmentNodes without a definition. TryFindSegmentsForGroup reads the
 * SpecificationDefinition stored by CreateMessageTree, so it relies on that call having set it.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;

namespace Almevan.Shared.HL7.Service
{
    public class MessageTreeService : IMessageTreeService
    {
        /// <summary>
        /// Set by CreateMessageTree and read by TryFindSegmentsForGroup while the tree is being
        /// built.
        /// </summary>
        private SpecificationDefinition SpecificationDefinition { get; set; }

        /// <summary>
        ///     Creates a model for the message viewer with 2 levels:
        ///     level 0 (root) = "messages". This corresponds to the line where the segment started. Like MSH.1
        ///     level 1 = "SegmentNode" if is a segment (or BatchSegmentNode, FileSegmentNode), or "SegmentGroupNode" if is a
        ///     group.
        ///     For example the root can contain 10 elements. 2 are of type segments, the rest are of type groups.
        /// </summary>
        /// <returns></returns>
        public MessageTree CreateMessageTree(Message.Message message, SpecificationDefinition specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
            var rootNode = new MessageTree();
            // A new list, so removing consumed segments leaves message.Segments unchanged.
            var segmentsToProcess = new List<Segment>(message.Segments);

            var messageDefinition = specificationDefinition.GetMessage(message.MsgStructID);
            // An unknown structure ID leaves the child list empty, so every segment falls through
            // to a plain SegmentNode.
            var messageDefinitionChildrens = messageDefinition != null
                ? messageDefinition.GetChildrenList()
                : new List<SegmentGroupOrSegmentLink>();

            while (segmentsToProcess.IsNotEmpty())
            {
                var segmentFoundInSubgroup = false;
                var currentSegment = segmentsToProcess.First();
                var doesMessageDefinitionsContainsSegment =
                    specificationDefinition.ContainsSegment(currentSegment.Name);

                // Segments unknown to the specification skip the matching pass and are added as
                // plain nodes below.
                if (doesMessageDefinitionsContainsSegment)
                {
                    // Each pass walks the definition children from the start and stops once the
                    // list is drained. Because segmentFoundInSubgroup is reset for every child,
                    // after the loop it reflects only the last child visited.
                    foreach (var definitionSegmentGroupOrSegmentLink in messageDefinitionChildrens.TakeWhile(x =>
                        segmentsToProcess.IsNotEmpty()))
                    {
                        segmentFoundInSubgroup = false;
                        currentSegment = segmentsToProcess.First();

                        // Every consecutive segment with the reference's name is taken here,
                        // without consulting IsRepeatableUtil.
                        if (definitionSegmentGroupOrSegmentLink.IsSegmentReference)
                            while (definitionSegmentGroupOrSegmentLink.SegmentReference.Name == currentSegment.Name)
                            {
                                segmentFoundInSubgroup = true;

                                rootNode.Children.Add(new SegmentNode(currentSegment,
                                    definitionSegmentGroupOrSegmentLink.SegmentReference));

                                segmentsToProcess.Remove(currentSegment);
                                if (segmentsToProcess.IsEmpty())
                                    break;

                                currentSegment = segmentsToProcess.First();
                            }
                        else if (definitionSegmentGroupOrSegmentLink.IsSegmentGroupReference)
                        {
                            // The group is filled again and again until a fill comes back empty.
                            // Each non-empty fill is appended to the root as a sibling, so two
                            // successive runs of a group's segments give two group nodes.
                            var definitionSegmentGroup = TryFindSegmentsForGroup(
                                definitionSegmentGroupOrSegmentLink.SegmentGroupReference, segmentsToProcess
                            );

                            while (definitionSegmentGroup.Children.IsNotEmpty())
                            {
                                segmentFoundInSubgroup = true;
                                rootNode.Children.Add(definitionSegmentGroup);

                                if (segmentsToProcess.IsEmpty())
                                    break;

                                definitionSegmentGroup = TryFindSegmentsForGroup(
                                    definitionSegmentGroupOrSegmentLink.SegmentGroupReference, segmentsToProcess
                                );
                            }
                        }
                    }
                }

                // If the last child visited consumed segments, the next pass restarts from the
                // first remaining segment. Otherwise that segment is added without a definition
                // and removed, so each pass removes at least one segment.
                if (segmentFoundInSubgroup) continue;

                rootNode.Children.Add(new SegmentNode(currentSegment));
                segmentsToProcess.Remove(currentSegment);
            }

            return rootNode;
        }

        /// <summary>
        /// Fills one group by walking its definition children once and taking matching segments
        /// from the front of segmentStack. It returns an empty group when nothing was taken, which
        /// callers use as the signal to stop repeating. For a group of OBR then repeatable OBX, the
        /// stack OBR, OBX, OBX yields one group holding all three.
        /// </summary>
        public SegmentGroupNode TryFindSegmentsForGroup(SegmentGroupLink segmentGroupLink,
            IList<Segment> segmentStack)
        {
            var segmentGroupNode = new SegmentGroupNode(segmentGroupLink);
            var definitionSegmentAndGroup = segmentGroupLink.SegmentGroupOrSegmentReferences;

            foreach (var definitionSegmentOrGroupLink in definitionSegmentAndGroup)
            {
                if (segmentStack.IsEmpty())
                    break;

                var currentSegment = segmentStack.First();
                var isCurrentSegmentPartOfTheMessageDefinition =
                    SpecificationDefinition.ContainsSegment(currentSegment.Name);

                // A segment unknown to the specification is absorbed into this group as a plain
                // node before the child is matched. This can make a group non-empty even when no
                // definition member matched.
                if (!isCurrentSegmentPartOfTheMessageDefinition)
                {
                    segmentGroupNode.Children.Add(new SegmentNode(currentSegment));
                    segmentStack.Remove(currentSegment);

                    if (segmentStack.IsEmpty())
                        break;

                    currentSegment = segmentStack.First();
                }

                // When the name differs, the do-while runs once without consuming anything, so an
                // absent member is simply skipped. On a match it keeps taking same-named segments
                // only while IsRepeatableUtil reports the reference as repeatable.
                if (definitionSegmentOrGroupLink.IsSegmentReference)
                    do
                    {
                        if (definitionSegmentOrGroupLink.SegmentReference.Name == currentSegment.Name)
                        {
                            segmentGroupNode.Children.Add(new SegmentNode(currentSegment,
                                definitionSegmentOrGroupLink.SegmentReference));

                            segmentStack.Remove(currentSegment);
                            if (segmentStack.IsEmpty()) break;
                            currentSegment = segmentStack.First();
                        }
                    } while (IsRepeatableUtil.IsRepeatable(definitionSegmentOrGroupLink.SegmentReference) &&
                             definitionSegmentOrGroupLink.SegmentReference.Name == currentSegment.Name);
                else if (definitionSegmentOrGroupLink.IsSegmentGroupReference)
                {
                    SegmentGroupNode subGroupNode;
                    // Nested groups repeat until a fill comes back empty, and each non-empty fill
                    // becomes its own child node.
                    do
                    {
                        subGroupNode = TryFindSegmentsForGroup(definitionSegmentOrGroupLink.SegmentGroupReference,
                            segmentStack);
                        if (subGroupNode.Children.IsNotEmpty())
                        {
                            segmentGroupNode.Children.Add(subGroupNode);
                            if (segmentStack.IsEmpty()) break;
                        }
                    } while (subGroupNode.Children.IsNotEmpty());
                }
            }

            return segmentGroupNode;
        }
    }
}
