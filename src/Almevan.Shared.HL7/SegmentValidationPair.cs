/*
 * A node in a validation tree. Each pair holds either a single segment validation (a leaf) or a
 * segment group validation whose list contains more pairs. The static helpers walk lists of these
 * pairs depth-first. They find a pair by comparing the identity of a pointer or link, and they
 * work out which segment links appear in every occurrence of each group of a message or group
 * definition. GetAlwaysUsedSegmentLinks has two overloads that recurse into each other's group
 * form.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
    public class SegmentValidationPair
    {
        public SegmentValidationPair()
        {}

        public SegmentValidationPair(SegmentValidation segmentValidation)
        {
            SegmentValidation = segmentValidation;
        }

        public SegmentValidationPair(SegmentGroupValidation segmentGroupValidation)
        {
            SegmentGroupValidation = segmentGroupValidation;
        }

        public SegmentValidation SegmentValidation { get; set; }
        public SegmentGroupValidation SegmentGroupValidation { get; set; }

        /// <summary>
        /// If both parts are set, the leaf wins. The leaf's own SegmentPointers list is returned as
        /// is, so it may be null and changes to it reach the stored list.
        /// </summary>
        public List<SegmentPointer> GetSegmentPointers()
        {
            if (SegmentValidation != null)
                return SegmentValidation.SegmentPointers;
            else if (SegmentGroupValidation != null)
                return SegmentGroupValidation.GetSegmentPointers();
            return new List<SegmentPointer>();
        }

        public List<SegmentLink> GetSegmentLinks()
        {
            // A leaf gives a one-element list even when its SegmentLink is null.
            if (SegmentValidation != null)
                return new List<SegmentLink>(){SegmentValidation.SegmentLink};
            else if (SegmentGroupValidation != null)
                return SegmentGroupValidation.GetSegmentLinks();
            return new List<SegmentLink>();
        }

        /// <summary>
        /// Searches depth-first and returns the innermost leaf pair whose pointers include this
        /// exact object. The loop stops at the first match, and null is returned when there is no
        /// match or either argument is null.
        /// </summary>
        public static SegmentValidationPair GetSegmentValidationBySegment(List<SegmentValidationPair> segmentValidations, SegmentPointer segmentPointer)
        {
            SegmentValidationPair res = null;
            if (segmentValidations != null && segmentPointer != null)
            {
                for (int i = 0; res == null && i < segmentValidations.Count; i++)
                {
                    var svp = segmentValidations[i];

                    // A leaf whose SegmentPointers is null falls through to the group branch, so a
                    // pair that also holds a group is still searched.
                    if (svp.SegmentValidation != null && svp.SegmentValidation.SegmentPointers != null)
                    {
                        // The object casts force a reference comparison and bypass any overloaded
                        // == on SegmentPointer.
                        if (svp.SegmentValidation.SegmentPointers.Where(
                                                (s) => (object)s == (object)segmentPointer).FirstOrDefault() != null)
                        {
                            res = svp;
                        }
                    }
                    else if (svp.SegmentGroupValidation != null)
                    {
                        var res2 = GetSegmentValidationBySegment(svp.SegmentGroupValidation.SegmentValidationList, segmentPointer);
                        if (res2 != null)
                            res = res2;
                    }
                }
            }
            return res;

        }

        /// <summary>
        /// Matches like GetSegmentValidationBySegment but returns the pair at the top level. If
        /// group pair G contains leaf L, which holds pointer p, this returns G, while the other
        /// method returns L.
        /// </summary>
        public static SegmentValidationPair GetRootSegmentValidationBySegment(List<SegmentValidationPair> segmentValidations, SegmentPointer segmentPointer)
        {
            SegmentValidationPair res = null;
            if (segmentValidations != null && segmentPointer != null)
            {
                for (int i = 0; res == null && i < segmentValidations.Count; i++)
                {
                    var svp = segmentValidations[i];

                    if (svp.SegmentValidation != null && svp.SegmentValidation.SegmentPointers != null)
                    {
                        if (svp.SegmentValidation.SegmentPointers.Where(
                                                (s) => (object)s == (object)segmentPointer).FirstOrDefault() != null)
                        {
                            res = svp;
                        }
                    }
                    else if (svp.SegmentGroupValidation != null)
                    {
                        if (GetSegmentValidationBySegment(svp.SegmentGroupValidation.SegmentValidationList, segmentPointer) != null)
                            res = svp;
                        
                    }
                }
            }
            return res;

        }

        /// <summary>
        /// Returns null when no leaf holds the pointer, so callers must handle a null link.
        /// </summary>
        public static SegmentLink GetSegmentLinkBySegment(List<SegmentValidationPair> segmentValidations, SegmentPointer segmentPointer)
        {
            var svp = GetSegmentValidationBySegment(segmentValidations, segmentPointer);
            if (svp != null && svp.SegmentValidation != null)
                return svp.SegmentValidation.SegmentLink;
            return null;
        }

        /// <summary>
        /// Compares links by reference. It returns the top-level pair: the leaf itself, or the
        /// group pair that contains a matching leaf somewhere below it.
        /// </summary>
        public static SegmentValidationPair GetSegmentValidationBySegmentLink(List<SegmentValidationPair> segmentValidations, SegmentLink segmentLink)
        {
            if (segmentValidations != null && segmentLink != null)
            {
                foreach (var svp in segmentValidations)
                {
                    if (svp.SegmentValidation != null)
                    {
                        // A leaf whose link does not match is skipped with continue, and its group
                        // part is never searched.
                        if ((object)svp.SegmentValidation.SegmentLink != (object)segmentLink)
                            continue;
                        return svp;
                    }
                    else if (svp.SegmentGroupValidation != null)
                    {
                        if (GetSegmentValidationBySegmentLink(svp.SegmentGroupValidation.SegmentValidationList, segmentLink) != null)
                            return svp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Gathers the segment links that a message definition always uses: its single
        /// SegmentReference, and each listed segment reference that has a leaf validation in this
        /// list. For a group reference, only links found in every validation of that group count.
        /// Results follow the order of the definition, not of the message.
        /// </summary>
        public static List<SegmentLink> GetAlwaysUsedSegmentLinks(List<SegmentValidationPair> segmentValidations, MessageDefinition messageDefinition)
        {
            var res = new List<SegmentLink>();
            if (segmentValidations != null && messageDefinition != null)
            {
                if (messageDefinition.ContainsSegmentReference
                    && segmentValidations.Any(p => p.SegmentValidation != null && (object)p.SegmentValidation.SegmentLink == (object)messageDefinition.SegmentReference))
                {
                    res.Add(messageDefinition.SegmentReference);
                }

                if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
                {
                    foreach (var pair in messageDefinition.SegmentGroupOrSegmentReferences)
                    {
                        if (pair.IsSegmentReference)
                        {
                            if (segmentValidations.Any(p => p.SegmentValidation != null && (object)p.SegmentValidation.SegmentLink == (object)pair.SegmentReference))
                            {
                                res.Add(pair.SegmentReference);
                            }
                        }
                        else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                        {
                            // Every occurrence of the group in the message has its own group
                            // validation, and all of them are collected here to be intersected.
                            var corresspondingPairs = segmentValidations.Where(p => p.SegmentGroupValidation != null && (object)p.SegmentGroupValidation.SegmentGroupLink == (object)pair.SegmentGroupReference);
                            List<SegmentLink> partialRes = null;
                            foreach (var corresspondingPair in corresspondingPairs)
                            {
                                var corresspondingPairSegmentLinks = GetAlwaysUsedSegmentLinks(corresspondingPair.SegmentGroupValidation.SegmentValidationList, corresspondingPair.SegmentGroupValidation.SegmentGroupLink);
                                // The first occurrence seeds the result and each later one narrows
                                // it. If G occurs twice with links {A,B} and then {A}, only A is
                                // kept.
                                if (partialRes == null)
                                {
                                    partialRes = corresspondingPairSegmentLinks;
                                }
                                else
                                {
                                    // Contains relies on SegmentLink's default equality, not on
                                    // the reference casts used elsewhere.
                                    var newPartialRes = new List<SegmentLink>();
                                    foreach (var segmentLink in partialRes)
                                    {
                                        if (corresspondingPairSegmentLinks.Contains(segmentLink))
                                        {
                                            newPartialRes.Add(segmentLink);
                                        }

                                    }
                                    partialRes = newPartialRes;
                                }
                            }
                            // A group that never occurs leaves partialRes null, so none of its
                            // links are added.
                            if (partialRes != null)
                                res.AddRange(partialRes);
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Same rule as the message overload, applied to the references of one group definition. It
        /// recurses for nested groups, each of which is narrowed to the links common to all its
        /// occurrences.
        /// </summary>
        public static List<SegmentLink> GetAlwaysUsedSegmentLinks(List<SegmentValidationPair> segmentValidations, SegmentGroupLink segmentGroupLink)
        {
            var res = new List<SegmentLink>();
            if (segmentValidations != null && segmentGroupLink != null)
            {

                // Unlike the message overload, this loop checks neither
                // ContainsSegmentGroupOrSegmentReferences nor a single SegmentReference on the
                // group itself.
                foreach (var pair in segmentGroupLink.SegmentGroupOrSegmentReferences)
                {
                    if (pair.IsSegmentReference)
                    {
                        if (segmentValidations.Any(p => p.SegmentValidation != null && (object)p.SegmentValidation.SegmentLink == (object)pair.SegmentReference))
                        {
                            res.Add(pair.SegmentReference);
                        }
                    }
                    else if (pair.IsSegmentGroupReference && pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                    {
                        var corresspondingPairs = segmentValidations.Where(p => p.SegmentGroupValidation != null && (object)p.SegmentGroupValidation.SegmentGroupLink == (object)pair.SegmentGroupReference);
                        List<SegmentLink> partialRes = null;
                        foreach (var corresspondingPair in corresspondingPairs)
                        {
                            var corresspondingPairSegmentLinks = GetAlwaysUsedSegmentLinks(corresspondingPair.SegmentGroupValidation.SegmentValidationList, corresspondingPair.SegmentGroupValidation.SegmentGroupLink);
                            if (partialRes == null)
                            {
                                // The first occurrence's list is kept as is, and later occurrences
                                // replace it with a filtered copy, so the recursive result is
                                // never changed.
                                partialRes = corresspondingPairSegmentLinks;
                            }
                            else
                            {
                                var newPartialRes = new List<SegmentLink>();
                                foreach (var segmentLink in partialRes)
                                {
                                    if (corresspondingPairSegmentLinks.Contains(segmentLink))
                                    {
                                        newPartialRes.Add(segmentLink);
                                    }

                                }
                                partialRes = newPartialRes;
                            }
                        }
                        // Groups with no matching validation add nothing, so an optional group
                        // that is missing cannot make its segments always used.
                        if (partialRes != null)
                            res.AddRange(partialRes);
                    }
                }
            }
            return res;
        }
    }
}
