/*
 * Base de-identification field holding a name, flags and an optional generator whose ids are
 * derived from the name.
 */
using System;

namespace Almevan.Shared.Entity.DeIdentification
{
    public class DeIdentificationFieldBase
    {
        public const string NAME_FORMAT = "DeId-{0}";
        public const string GENERATED_NAME_FORMAT = "GENERATED_{0}";
        public const string NEW_NAME_FORMAT = "Rule{0} (rename to a meaningful name)";

        private const string GENERATOR_ID_FORMAT = "{0}_Generator";
        private const string VARIABLE_ID_FORMAT = "{0}_Variable-{1}";

        public bool Enabled { get; set; }
        public string Name { get; set; }
        public bool IsId { get; set; }
        public bool IsGenerated { get; protected set; }
        public Generator Generator { get; set; }

        /// <summary>
        /// Unlike EqualName, this throws when Name is null.
        /// </summary>
        public string NameForComparison => Name.Trim().ToLowerInvariant();

        public bool EqualName(string otherName)
        {
            // Trims both sides and ignores case; two null names count as equal.
            return string.Equals(Name?.Trim(), otherName?.Trim(), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ids depend on Name, so call this after a rename: Name "Ssn" with two variables gives
        /// "Ssn_Generator", "Ssn_Variable-1" and "Ssn_Variable-2" (1-based).
        /// </summary>
        public void ResetGeneratorAndVariableIds()
        {
            if (Generator != null)
            {
                Generator.Id = string.Format(GENERATOR_ID_FORMAT, Name);

                if (Generator.ContainsVariable)
                {
                    for (var i = 0; i < Generator.Variables.Count; i++)
                    {
                        Generator.Variables[i].Id = string.Format(VARIABLE_ID_FORMAT, Name, i + 1);
                    }
                }
            }
        }
    }
}
