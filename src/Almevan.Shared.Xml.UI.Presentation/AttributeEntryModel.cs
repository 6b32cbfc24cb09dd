/*
 * Gathers the values an attribute's vocabulary restriction allows, then those of its base
 * restrictions, breadth-first through the schema's vocabulary; a queue holds restrictions still to
 * visit and a set of visited ones stops repeats.
 */
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Helpers for one attribute row of the XML editors.
    /// </summary>
    public static class AttributeEntryModel
    {
        #region Public methods

        /// <summary>
        /// Returns the values allowed by the vocabulary restriction of an attribute, with the values of the restrictions it is based on.
        /// </summary>
        public static List<VocabularyRestrictionValue> GetVocabularyRestrictionValues(Attribute attribute, SpecificationSchema specificationSchema)
        {
            List<VocabularyRestrictionValue> values = new List<VocabularyRestrictionValue>();
            HashSet<VocabularyRestriction> processed = new HashSet<VocabularyRestriction>();
            Queue<VocabularyRestriction> pending = new Queue<VocabularyRestriction>();

            if (attribute != null && attribute.VocabularyRestriction != null)
            {
                pending.Enqueue(attribute.VocabularyRestriction);
            }

            while (pending.Count > 0)
            {
                VocabularyRestriction restriction = pending.Dequeue();

                // A restriction reached twice is skipped, so bases that name each other (A on B, B
                // on A) end after two visits.
                if (!processed.Add(restriction))
                {
                    continue;
                }

                values.AddRange(restriction.Values);

                if (specificationSchema != null && specificationSchema.Vocabulary != null)
                {
                    List<string> bases = new List<string>(restriction.Bases);

                    if (!string.IsNullOrEmpty(restriction.Base))
                    {
                        bases.Add(restriction.Base);
                    }

                    // Bases match by Id, and an Id with no match adds nothing; without a schema
                    // vocabulary only the attribute's own values count.
                    foreach (VocabularyRestriction baseRestriction in specificationSchema.Vocabulary.Restrictions.Where(entry => bases.Contains(entry.Id)))
                    {
                        pending.Enqueue(baseRestriction);
                    }
                }
            }

            // Empty when the attribute or its restriction is null; equal values from different
            // restrictions are both kept.
            return values;
        }

        #endregion
    }
}
