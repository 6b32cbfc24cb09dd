/*
 * Carries the inputs for an HL7 message comparison: two message paths, a configuration path and
 * the report output settings.
 */
using Almevan.Shared;

namespace Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7 {
    public class MessageComparisonHL7Arguments {
        public string MessagePath1 { get; set; }

        public string MessagePath2 { get; set; }

        public string MessageComparisonConfigurationPath { get; set; }

        /// <summary>
        /// The default is a relative PDF path, matching the Pdf default of ReportType.
        /// </summary>
        public string ReportPath { get; set; } = @".\message-comparison report.pdf";

        public DocumentPackageType ReportType { get; set; } = DocumentPackageType.Pdf;

        public string ReportComments { get; set; }

        public bool OpenReport { get; set; }
    }
}
