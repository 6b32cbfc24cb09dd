/*
 * Tracks values of multi-valued identifiers already handled during de-identification so that the
 * same values can be recognised later. AddComplexIdValueToContext records each processed value's
 * hash code in the context's ProcessedComplexIdValue map, against the hash code of its
 * identifier's XPath. IsComplexIdValueContainedInContext looks values up in that map and matches
 * only under the same XPath hash. Values and XPaths are compared only by hash code, never by their
 * text.
 */
using System.Xml.Serialization;
using System.Xml;
using Almevan.Shared.Util;
using System.Xml.XPath;
using Almevan.Shared.Entity;
using Almevan.Shared.Xml;
using Almevan.Shared.Xml.Entity.DeIdentification;
using Almevan.Shared.Entity.DeIdentification;

namespace Almevan.Shared.Xml
{
    public class DeIdentificationFieldGroupIdentifier : DeIdentificationFieldGroupIdentifierBase
    {
        #region Methods
        public bool IsComplexIdValueContainedInContext(GenericDeIdentificationContext context)
        {
            // Returns false at once when the group has no identifiers or nothing has been recorded
            // in the context yet.
            if (Identifiers != null && context.ProcessedComplexIdValue.Count > 0)
            {
                foreach (var identifier in Identifiers)
                {
                    DeIdentificationFieldIdentifier deIdentificationFieldIdentifier = (identifier as DeIdentificationFieldIdentifier);
                    if(deIdentificationFieldIdentifier.XPath != null)
                    {
                        int xpathHash = deIdentificationFieldIdentifier.XPath.GetHashCode();

                        foreach (string value in identifier.ProcessedValues)
                        {
                            int valueHash;
                            if(value != null && context.ProcessedComplexIdValue.TryGetValue(value.GetHashCode(), out valueHash))
                            {
                                // A value recorded under a different XPath does not count. For
                                // example, a value stored for one XPath but met now under another
                                // falls through, and the search goes on.
                                if (valueHash == xpathHash)
                                {
                                    return true;
                                }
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
                foreach (var identifier in Identifiers)
                {
                    DeIdentificationFieldIdentifier deIdentificationFieldIdentifier = (identifier as DeIdentificationFieldIdentifier);
                    // Only identifiers holding more than one processed value are recorded; single
                    // values are never added here.
                    if(deIdentificationFieldIdentifier.XPath != null && identifier.ProcessedValues.Count > 1)
                    {
                        int xpathHash = deIdentificationFieldIdentifier.XPath.GetHashCode();

                        foreach (string value in identifier.ProcessedValues)
                        {
                            if (value != null)
                            {
                                int hashValue = value.GetHashCode();
                                // The first XPath hash stored for a value is kept, and later
                                // identifiers with the same value do not overwrite it.
                                if (!context.ProcessedComplexIdValue.ContainsKey(hashValue))
                                {
                                    context.ProcessedComplexIdValue.Add(hashValue, xpathHash);
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion Methods
    }
}
