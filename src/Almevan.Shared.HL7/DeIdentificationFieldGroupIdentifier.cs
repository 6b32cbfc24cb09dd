/*
 * Records and checks, in a shared GenericDeIdentificationContext, which processed values have
 * already been seen at which HL7 location. Both methods walk the group's Identifiers and keep only
 * DeIdentificationFieldIdentifier entries with a non-null Segment. They reduce that location to
 * one int by XOR-ing the segment hash with field, component and sub-component.
 * AddComplexIdValueToContext stores a value hash mapped to this location hash in
 * context.ProcessedComplexIdValue. IsComplexIdValueContainedInContext reports whether any
 * processed value of the group is stored there with the same location hash.
 */
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.HL7
{
    public class DeIdentificationFieldGroupIdentifier : DeIdentificationFieldGroupIdentifierBase
    {
        public bool IsComplexIdValueContainedInContext(GenericDeIdentificationContext context)
        {
            // An empty context dictionary returns false at once, without walking the identifiers.
            if (Identifiers != null && context.ProcessedComplexIdValue.Count > 0)
            {
                foreach (DeIdentificationFieldIdentifierBase deIdentificationFieldIdentifierBase in Identifiers)
                {
                    DeIdentificationFieldIdentifier deIdentificationFieldIdentifier = deIdentificationFieldIdentifierBase as DeIdentificationFieldIdentifier;
                    if (deIdentificationFieldIdentifier != null && deIdentificationFieldIdentifier.Segment != null)
                    {
                        // Example: a segment hash h with Field 3, Component 1 and SubComponent 0
                        // gives h ^ 3 ^ 1 ^ 0, which is h ^ 2; AddComplexIdValueToContext builds
                        // the key the same way, so both places must change together.
                        var idTargetSegmentFullHashCode = deIdentificationFieldIdentifier.Segment.GetHashCode() ^ deIdentificationFieldIdentifier.Field ^ deIdentificationFieldIdentifier.Component ^ deIdentificationFieldIdentifier.SubComponent;
                        foreach (string originalValue in deIdentificationFieldIdentifierBase.ProcessedValues)
                        {
                            int targetSegmentFullHashCode;
                            // A match needs the value hash to be in the dictionary and stored with
                            // the identical location hash; an entry stored for another location is
                            // skipped and the search goes on.
                            if (originalValue != null && context.ProcessedComplexIdValue.TryGetValue(originalValue.GetHashCode(), out targetSegmentFullHashCode) && targetSegmentFullHashCode == idTargetSegmentFullHashCode)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        public void AddComplexIdValueToContext(GenericDeIdentificationContext context)
        {
            if (Identifiers != null)
            {
                foreach (DeIdentificationFieldIdentifierBase deIdentificationFieldIdentifierBase in Identifiers)
                {
                    DeIdentificationFieldIdentifier deIdentificationFieldIdentifier = deIdentificationFieldIdentifierBase as DeIdentificationFieldIdentifier;
                    if (deIdentificationFieldIdentifier != null && deIdentificationFieldIdentifier.Segment != null)
                    {
                        var idTargetSegmentFullHashCode = deIdentificationFieldIdentifier.Segment.GetHashCode() ^ deIdentificationFieldIdentifier.Field ^ deIdentificationFieldIdentifier.Component ^ deIdentificationFieldIdentifier.SubComponent;
                        foreach (string originalValue in deIdentificationFieldIdentifierBase.ProcessedValues)
                        {
                            if (originalValue != null)
                            {
                                var idValueHashCode = originalValue.GetHashCode();
                                // The first location stored for a value hash is kept; later
                                // identifiers with the same value do not overwrite it, so a later
                                // check from a different location returns false.
                                if (!context.ProcessedComplexIdValue.ContainsKey(idValueHashCode))
                                {
                                    context.ProcessedComplexIdValue.Add(idValueHashCode, idTargetSegmentFullHashCode);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
