/*
 * Turns a flat list of HL7 validation errors into conformance summary rows at three levels of
 * detail: by trigger event, by message code, or by segment alone. Each method groups the errors on
 * a key of row fields and builds one entry per group holding that group's errors. It then fills in
 * each entry's frequency against the total message count and returns the entries in a
 * CxBindingList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageConformanceSummaryModel
    {
        private readonly List<HL7MessageValidationError> _errors;
        private readonly int _totalMessageQuantity;

        public MessageConformanceSummaryModel(List<HL7MessageValidationError> errors, int totalMessageQuantity)
        {
            // A null list becomes empty, so every grouping returns an empty list; a non-null list
            // is kept by reference, so later changes to it show in the next call.
            _errors = errors ?? new List<HL7MessageValidationError>();
            _totalMessageQuantity = totalMessageQuantity;
        }

        public CxBindingList<MessageConformanceSummaryEntryModel> GetSummariesGroupedByTriggerEvent()
        {
            // The anonymous-type key compares all six values, so errors differing only in position
            // fall into separate rows. Groups appear in order of each key's first occurrence.
            var conformanceSummaryEntries = _errors.GroupBy(e => new { e.TriggerEvent, e.MessageCode, e.Segment, e.Position, e.ErrorType, e.Summary })
                .Select(grp => new MessageConformanceSummaryEntryModel
                {
                    TriggerEvent = grp.Key.TriggerEvent,
                    MessageCode = grp.Key.MessageCode,
                    Segment = grp.Key.Segment,
                    Position = grp.Key.Position,
                    ErrorType = grp.Key.ErrorType,
                    ErrorSummary = grp.Key.Summary,
                    Errors = grp.ToList()
                }).ToList();

            this.CalculateStatistics(conformanceSummaryEntries);
            return new CxBindingList<MessageConformanceSummaryEntryModel>(conformanceSummaryEntries);
        }

        public CxBindingList<MessageConformanceSummaryEntryModel> GetSummariesGroupedByMessageCode()
        {
            // Trigger event is left out of the key, so rows merge across events and TriggerEvent
            // is null.
            var conformanceSummaryEntries = _errors.GroupBy(e => new { e.MessageCode, e.Segment, e.Position, e.ErrorType, e.Summary })
                .Select(grp => new MessageConformanceSummaryEntryModel
                {
                    TriggerEvent = null,
                    MessageCode = grp.Key.MessageCode,
                    Segment = grp.Key.Segment,
                    Position = grp.Key.Position,
                    ErrorType = grp.Key.ErrorType,
                    ErrorSummary = grp.Key.Summary,
                    Errors = grp.ToList()
                }).ToList();

            this.CalculateStatistics(conformanceSummaryEntries);
            return new CxBindingList<MessageConformanceSummaryEntryModel>(conformanceSummaryEntries);
        }

        public CxBindingList<MessageConformanceSummaryEntryModel> GetSummariesGroupedBySegment()
        {
            var conformanceSummaryEntries = _errors.GroupBy(e => new {e.Segment, e.Position, e.ErrorType, e.Summary})
                .Select(grp => new MessageConformanceSummaryEntryModel
                {
                    TriggerEvent = null,
                    MessageCode = null,
                    Segment = grp.Key.Segment,
                    Position = grp.Key.Position,
                    ErrorType = grp.Key.ErrorType,
                    ErrorSummary = grp.Key.Summary,
                    Errors = grp.ToList()
                }).ToList();

            this.CalculateStatistics(conformanceSummaryEntries);
            return new CxBindingList<MessageConformanceSummaryEntryModel>(conformanceSummaryEntries);
        }

        private void CalculateStatistics(List<MessageConformanceSummaryEntryModel> conformanceSummaryEntries)
        {
            foreach (var conformanceSummaryEntry in conformanceSummaryEntries)
            {
                // Distinct MessageObject values among the entry's errors, as a percent of the
                // total message count. Example: 3 errors from 2 messages out of 8 give 2 / 8 * 100
                // = 25, shown as 25%; 1 of 3 gives 33.333, shown as 33.3%.
                var errorFrequency = ((float)conformanceSummaryEntry.Errors.Select(x => x.ValidationError.MessageObject).Distinct().Count()) / _totalMessageQuantity * 100;
                conformanceSummaryEntry.ErrorFrequency = String.Format("{0:0.#}%", errorFrequency);
            }
        }
    }
}
