/*
 * Builds small lists of HL7 ADT messages in memory and runs them through
 * HL7MessageFilter.FilterMessages with one or two DataFilter rules on a PID field, asserting which
 * messages are kept. The messages differ only in PID-3 or PID-5, so the expected survivors can be
 * named by their index in the input list. Every call passes null as the third argument and false
 * as the fourth, and the out list of elements is taken but never checked. Assert.Equal on the
 * arrays compares element by element, so the kept messages must also come back in input order.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Xunit;
using Message = Almevan.Shared.HL7.Message.Message;

namespace Almevan.Tests
{
    /// <summary>
    /// The data filter rules of the search and filter (Pinpoint, Workgroup).
    /// </summary>
    public class HL7MessageFilterTests
    {
        [Fact]
        public void FilterMessages_RegexNotCaseSensitive_KeepsTheMeaningOfUpperCaseClasses()
        {
            // The index becomes MSH-10 and the tail of PID-3, so index 1 gives control id 1 and
            // PID-3 1001, while the string becomes PID-5. Segments are joined by \r, and the first
            // components of PID-5 are all letters, all digits and all letters.
            var messages = new[] { "SMITH^JOHN", "12345^X", "DOE^JANE" }
                .Select((name, index) => Message.CreateMessageFromString("MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|" + index + "|P|2.5\rPID|1||100" + index + "||" + name + "\r"))
                .ToList();
            // The pattern ^\D+$ matches only a component made entirely of non-digits. The first
            // and third names pass and 12345 does not. If the pattern's upper-case class were
            // folded to \d, the digit-only message would be kept instead.
            var nonDigits = new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Regex, Criteria = "^\\D+$" };
            List<List<object>> elements;

            List<Message> kept = HL7MessageFilter.FilterMessages(new List<DataFilter> { nonDigits }, messages, null, false, out elements);

            Assert.Equal(new[] { messages[0], messages[2] }, kept);
        }

        [Fact]
        public void FilterMessages_NotCaseSensitiveOnAnEmptySubComponent_KeepsTheMessagesWhereItIsEmpty()
        {
            // Component 4 of PID-3 is the assigning authority, HOSP&&ISO or HOSP&1.2.3&ISO. Its
            // second subcomponent is empty in the first message and 1.2.3 in the second.
            var messages = new[] { "123^^^HOSP&&ISO", "456^^^HOSP&1.2.3&ISO" }
                .Select((id, index) => Message.CreateMessageFromString("MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|" + index + "|P|2.5\rPID|1||" + id + "||DOE^JOHN\r"))
                .ToList();
            // PID-3's assigning authority without its universal id.
            var noUniversalId = new DataFilter { Enabled = true, Segment = "PID", Field = 3, Component = 4, SubComponent = 2, IsType = FilterIsType.Is, OperationType = FilterOperationType.Empty };
            List<List<object>> elements;

            List<Message> kept = HL7MessageFilter.FilterMessages(new List<DataFilter> { noUniversalId }, messages, null, false, out elements);

            // Only messages[0] has an empty subcomponent 2, so it is the one message that passes
            // the Is Empty filter.
            Assert.Equal(new[] { messages[0] }, kept);
        }

        [Fact]
        public void FilterMessages_SingleFilterAsTheEditorAddsIt_KeepsTheMessagesHoldingTheSelection()
        {
            // The third string is empty, so that message's PID-5 is blank in every component. This
            // lets the Is Not Empty filter tell it apart from the two named messages.
            var messages = new[] { "SMITH^JOHN", "ROE^JANE", "" }
                .Select((name, index) => Message.CreateMessageFromString("MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|" + index + "|P|2.5\rPID|1||100" + index + "||" + name + "\r"))
                .ToList();
            // "Add Data Filter To Selection": Is (the default), Contains the value selected, or Is Not Empty on an empty selection.
            var roe = new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, OperationType = FilterOperationType.Like, Criteria = "ROE" };
            var named = new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.IsNot, OperationType = FilterOperationType.Empty };
            List<List<object>> elements;

            // The roe filter sets no IsType. Like with ROE keeps only messages[1], the one message
            // whose PID-5.1 holds ROE.
            Assert.Equal(new[] { messages[1] }, HL7MessageFilter.FilterMessages(new List<DataFilter> { roe }, messages, null, false, out elements));
            // Is Not Empty drops messages[2], whose PID-5 is empty, and keeps both named messages
            // in their input order.
            Assert.Equal(new[] { messages[0], messages[1] }, HL7MessageFilter.FilterMessages(new List<DataFilter> { named }, messages, null, false, out elements));
        }

        [Fact]
        public void FilterMessages_SecondFilterJoinedByOr_KeepsTheMessagesMatchingEither()
        {
            var messages = new[] { "SMITH^JOHN", "ROE^JANE", "DOE^JANE" }
                .Select((name, index) => Message.CreateMessageFromString("MSH|^~\\&|ADT|HOSP|LAB|HOSP|20240101120000||ADT^A01|" + index + "|P|2.5\rPID|1||100" + index + "||" + name + "\r"))
                .ToList();
            // As the filter list writes them: each filter carries the operator that joins it to the previous one.
            var smith = new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "SMITH", OperatorType = OperatorType.And };
            // The And on smith has no filter before it to join. The Or on roe joins roe to smith,
            // so the test reads SMITH or ROE; under And no message could hold both names at once.
            var roe = new DataFilter { Enabled = true, Segment = "PID", Field = 5, Component = 1, IsType = FilterIsType.Is, OperationType = FilterOperationType.Equals, Criteria = "ROE", OperatorType = OperatorType.Or };
            List<List<object>> elements;

            List<Message> kept = HL7MessageFilter.FilterMessages(new List<DataFilter> { smith, roe }, messages, null, false, out elements);

            // messages[2] matches neither filter and is dropped.
            Assert.Equal(new[] { messages[0], messages[1] }, kept);
        }
    }
}
