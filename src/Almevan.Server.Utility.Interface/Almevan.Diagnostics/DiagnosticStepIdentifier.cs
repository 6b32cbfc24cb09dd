/*
 * Pairs a diagnostic step with an application code and defines equality and hashing over both, so
 * instances with equal values can act as the same dictionary or set key.
 */
using System;

namespace Almevan.Diagnostics
{
    public class DiagnosticStepIdentifier
    {
        public DiagnosticStepIdentifier()
        { }

        public DiagnosticStepIdentifier(DiagnosticStep step, String applicationCode)
        {
            Step = step;
            ApplicationCode = applicationCode;
        }

        public DiagnosticStep Step { get; set; }
        public String ApplicationCode { get; set; }

        /// <summary>
        /// A null application code contributes 0, so the hash then comes from Step alone.
        /// </summary>
        public override int GetHashCode() => Step.GetHashCode() ^ (ApplicationCode != null ? ApplicationCode.GetHashCode() : 0);
        public override bool Equals(object obj) => Equals(obj as DiagnosticStepIdentifier);

        public bool Equals(DiagnosticStepIdentifier other)
        {
            if (other == null) return false;
            // String == compares by value, and two null codes count as equal.
            return Step == other.Step && ApplicationCode == other.ApplicationCode;
        }
    }
}
