/*
 * Holds the options and working state for reverse engineering a specification from log messages
 * selected through the inherited log filter model. Both constructors apply the same option
 * defaults. The application pairs are derived from the messages on each read. Callers store the
 * chosen pairs plus an index, and GetCurrentSendingAndReceivingApplication resolves that index to
 * the pair being processed.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ReverseEngineeringModel : LogFilterSelectionModel
    {
        public ReverseEngineeringModel()
        {
            Initialize();
        }

        public ReverseEngineeringModel(LogReferenceSelectionType selectionType) : base(selectionType)
        {
            Initialize();
        }

        /// <summary>
        /// Shared by both constructors so every instance starts with the same defaults, whichever
        /// selection type the base receives.
        /// </summary>
        private void Initialize()
        {
            GenerateNewTableWithContent = false;
            OverrideFieldLength = true;
            OverrideFieldUsage = true;
            OverrideFieldMax = true;
            CollectMessageFlows = true;
        }

        public Library Library { get; set; }
        public LibraryFolder LibraryFolder { get; set; }

        public DirectoryInfo LocalFolder { get; set; }

        public string FolderPath { get; set; }

        public string SpecificationName { get; set; }

        public string SpecificationDescription { get; set; }

        public ReverseEngineeringStep FieldAnalysisType { get; set; }

        public Dictionary<string, List<MessageSegmentPair>> SegmentGrouping { get; set; }

        public Dictionary<string, List<MessageSegmentPointerPair>> SegmentPointerGrouping { get; set; }

        public SpecificationDefinition GeneratedSpecificationDefinition { get; set; }

        public HashSet<SendingAndReceivingApplication> SelectedSendingAndReceivingApplications { get; set; }

        /// <summary>
        /// Position within SelectedSendingAndReceivingApplications, read only by
        /// GetCurrentSendingAndReceivingApplication; the setter does not check bounds.
        /// </summary>
        public int CurrentSendingAndReceivingApplication { get; set; }

        /// <summary>
        /// The pairs of sending (MSH-3) and receiving (MSH-5) applications of the selected messages: with more than one,
        /// the user picks the pairs to reverse engineer (one specification each).
        /// </summary>
        public HashSet<SendingAndReceivingApplication> SendingAndReceivingApplications
        {
            get
            {
                // A new set is built on every read, so results follow the current Messages. Null
                // messages and messages without an MSH segment are skipped, and no messages gives
                // an empty set.
                HashSet<SendingAndReceivingApplication> result = new HashSet<SendingAndReceivingApplication>();
                if (Messages != null)
                {
                    foreach (Almevan.Shared.HL7.Message.Message message in Messages)
                    {
                        if (message != null && message.MSHSegment != null)
                        {
                            result.Add(new SendingAndReceivingApplication(message.SendingApplication, message.ReceivingApplication));
                        }
                    }
                }
                return result;
            }
        }

        public bool GenerateNewTableWithContent { get; set; }

        public bool OverrideFieldLength { get; set; }

        public bool OverrideFieldUsage { get; set; }

        public bool OverrideFieldMax { get; set; }

        public bool CollectMessageFlows { get; set; }

        public SendingAndReceivingApplication GetCurrentSendingAndReceivingApplication()
        {
            // Guards against a missing set and an out-of-range index. For example, index 3 with
            // three selected pairs returns null instead of throwing.
            if (SelectedSendingAndReceivingApplications != null && CurrentSendingAndReceivingApplication >= 0 && CurrentSendingAndReceivingApplication < SelectedSendingAndReceivingApplications.Count)
            {
                // ElementAt walks the set's enumeration order, so index 1 gives the second pair
                // enumerated.
                return SelectedSendingAndReceivingApplications.ElementAt(CurrentSendingAndReceivingApplication);
            }
            return null;
        }
    }
}
