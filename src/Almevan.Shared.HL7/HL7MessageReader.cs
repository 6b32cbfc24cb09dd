using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Almevan.Shared.HL7.Message;
using System.IO;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.HL7.Specification;
using System.Text.RegularExpressions;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Resources;
namespace Almevan.Shared.HL7
{
    /// <summary>
    /// All members are static and the only fields are read-only values loaded once from resources,
    /// so calls share no mutable state; each reading method keeps its delimiters, segment pattern
    /// and current message in locals for the length of one pass.
    /// </summary>
    public class HL7MessageReader
    {
        #region Public Static Properties

        /// <summary>
        /// Used by IsNewMessage: when no message-beginning regex is supplied, any raw line that
        /// contains this text starts a new message.
        /// </summary>
        public static readonly string HL7MessagePrefix = MLLPDelimiter.StartOfBlock;
        /// <summary>
        /// Removed from each segment line before it is stored, so a block-end marker on the same
        /// line as the last segment does not end up in segment text or in the rebuilt message
        /// strings.
        /// </summary>
        public static readonly string HL7MessageSuffix = MLLPDelimiter.EndOfBlock;

        /// <summary>
        /// The five default delimiters are read from resources once, when the type is first used;
        /// readers fall back to them until a first segment declares its own, and SetDelimiters
        /// restores a default when a declared delimiter clashes with another one.
        /// </summary>
        public static readonly string DefaultFieldDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultFieldDelimiter");
        public static readonly string DefaultComponentDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultComponentDelimiter");
        public static readonly string DefaultRepeatDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultRepeatDelimiter");
        public static readonly string DefaultEscapeDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultEscapeDelimiter");
        public static readonly string DefaultSubComponentDelimiter = ResourceUtil.GetResource(Resource.ResourceManager, "defDefaultSubComponentDelimiter");
        /// <summary>
        /// Built in component, repeat, escape, subcomponent order, the same order the readers use
        /// when they build the second field of a first segment from the individual delimiters.
        /// </summary>
        public static readonly string DefaultEncodingCharacter = DefaultComponentDelimiter + DefaultRepeatDelimiter + DefaultEscapeDelimiter + DefaultSubComponentDelimiter;

        #endregion

        #region Private Static Variable

        /// <summary>
        /// Pattern a whole line must match to count as a segment. Readers work on a copy and
        /// replace its escaped pipe token with the field delimiter in use, so editing this pattern
        /// changes which lines open, extend or close messages.
        /// </summary>
        private static readonly string _regexSegmentNameFormatBase = ResourceUtil.GetResource(Resource.ResourceManager, "regSegmentNameFormat");
        /// <summary>
        /// Matched against a three-letter segment name: it decides which names may take a fourth
        /// character as a special name, and which non-first segments may set the field delimiter in
        /// CheckFieldDelimiter while no message is open.
        /// </summary>
        private static readonly string _regexSegmentThreeFirstCharacter = ResourceUtil.GetResource(Resource.ResourceManager, "regSegmentThreeFirstCharacter");
        /// <summary>
        /// Names that match this pattern are refused as segments even when the line matches the
        /// segment format, so in the readers such a line closes the open message.
        /// </summary>
        private static readonly string _regexHeaderFooterSegmentName = ResourceUtil.GetResource(Resource.ResourceManager, "regHeaderFooterSegmentName");
        /// <summary>
        /// The first-segment name. Without a beginning regex, a line with this name starts a
        /// message, and this is the line whose fourth character and following part supply the
        /// message's delimiters.
        /// </summary>
        private static readonly string _namFirstSegmentName = ResourceUtil.GetResource(Resource.ResourceManager, "namMessageHeaderSegmentName");


        #endregion

        #region Find HL7 Version

        /// <summary>
        /// Returns the trimmed text after the eleventh field delimiter on the first line that
        /// starts with the first-segment name and has at least twelve parts, cut at the first
        /// occurrence of the character right after the delimiter. Example: if element 11 is '2.5#y'
        /// and the line's fifth character is '#', the result is '2.5'. Returns an empty string for
        /// an empty or missing path or when no line qualifies.
        /// </summary>
        public static string FindHL7Version(string pathSource, string messageBeginningDelimiterRegex)
        {
            string line = string.Empty;

            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                // The encoding comes from FileUtil inspecting the file, with the application's
                // configured reader encoding as fallback, which is the same approach the loaders
                // use.
                Encoding fileEncoding = FileUtil.GetDotNetFileEncoding(pathSource, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding()); //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme

                using (StreamReader readerPath = new StreamReader(pathSource, fileEncoding))
                {
                    while ((line = readerPath.ReadLine()) != null)
                    {
                        string newLine = line;

                        // Removes every match of the beginning regex, so a segment name that
                        // follows a start marker on the same line moves to column zero; TrimStart
                        // then removes leading whitespace for the same reason.
                        if (!string.IsNullOrEmpty(messageBeginningDelimiterRegex) && Regex.Match(line, messageBeginningDelimiterRegex).Success)
                        {
                            newLine = Regex.Replace(line, messageBeginningDelimiterRegex, string.Empty);
                        }

                        newLine = newLine.TrimStart();

                        // A length above 3 guarantees that index 3, the character taken as the
                        // field delimiter, exists; a matching line with too few parts is passed
                        // over and the scan goes on to later lines.
                        if (newLine.Length > 3 && Message.Segment.GetSegmentFirstThreeLetters(newLine) == _namFirstSegmentName)
                        {
                            // Plain split on the delimiter character, with none of the escape
                            // handling used elsewhere, so element 0 is the name and element 11 is
                            // the text after the eleventh delimiter.
                            string[] splittedSegment = newLine.Split(newLine[3]);

                            if (splittedSegment.Length > 11)
                            {
                                string field = splittedSegment[11];

                                // Keeps only the text before the first occurrence of the character
                                // that follows the field delimiter on this line, dropping any
                                // sub-parts of the value.
                                if (newLine.Length > 4)
                                {
                                    field = field.Split(newLine[4])[0];
                                }

                                return field.Trim();
                            }
                        }
                    }
                }
            }

            // Reached when the path is empty or missing, or when the whole file was read without a
            // qualifying line.
            return string.Empty;
        }

        #endregion

        #region Count Message

        /// <summary>
        /// Counts number of messages in a file
        /// </summary>
        /// <param name="pathSource">File to count messages in</param>
        /// <returns>Number of HL7 messages in the file, 0 if the file does not exist</returns>
        public static int CountMessageInFile(string pathSource, string messageBeginningDelimiterRegex)
        {
            // Uses the application's default reader encoding as the fallback when the file itself
            // does not settle the encoding.
            return CountMessageInFile(pathSource, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding(), messageBeginningDelimiterRegex);
        }

        /// <summary>
        /// Counts number of messages in a file
        /// </summary>
        /// <param name="pathSource">File to count messages in</param>
        /// <returns>Number of HL7 messages in the file, 0 if the file does not exist</returns>
        public static int CountMessageInFile(string pathSource, Encoding defaultEncodingIfNoBom, string messageBeginningDelimiterRegex)
        {
            // Stays 0 unless the file is read; an empty or missing path falls through to the final
            // return without opening anything.
            int numberOfMessages = 0;

            try
            {
                if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
                {
                    Encoding fileEncoding = FileUtil.GetDotNetFileEncoding(pathSource, defaultEncodingIfNoBom); //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme

                    // The count is returned from inside the using block; the StreamReader in
                    // CountMessageInStream disposes this stream as well.
                    using (FileStream fs = File.OpenRead(pathSource))
                    {
                        return CountMessageInStream(fs, fileEncoding, messageBeginningDelimiterRegex);
                    }
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                // Out-of-memory and IO failures are both logged first and then rethrown as
                // HL7MessageReaderException carrying the path, so callers see one exception type
                // for these cases.
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc, pathSource);
            }
            catch (IOException exc)
            {
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderIOExceptionError"), pathSource), exc, pathSource);
            }
            return numberOfMessages;
        }


        /// <summary>
        /// Counts number of messages in a string
        /// </summary>
        /// <param name="messageString">String to count messages in</param>
        /// <returns>Number of HL7 messages in the string</returns>
        public static int CountMessageInString(string messageString, string messageBeginningDelimiterRegex)
        {
            // A null string is treated as empty and gives 0; the text is encoded to UTF-8 and
            // decoded with the same encoding, so its characters come back unchanged.
            using (MemoryStream mstrm = new MemoryStream(Encoding.UTF8.GetBytes(messageString ?? "")))
            {
                return CountMessageInStream(mstrm, Encoding.UTF8, messageBeginningDelimiterRegex);
            }
        }

        /// <summary>
        /// Counts number of messages in a stream
        /// </summary>
        /// <param name="stream">Stream to count messages in</param>
        /// <param name="encoding">Encoding to read the stream with</param>
        /// <returns>Number of HL7 messages in a stream</returns>
        private static int CountMessageInStream(Stream stream, Encoding encoding, string messageBeginningDelimiterRegex)
        {
            // Counts messages line by line. A line starts a message when IsNewMessage says so, and
            // a valid segment line that directly follows a blank line also counts once at least
            // one message has been seen. Example: a first-segment line, another segment, a blank
            // line and one more valid segment give 2.
            int numberOfMessages = 0;

            using (StreamReader tr = new StreamReader(stream, encoding))
            {
                string line = string.Empty;
                // Set by a blank line only after the first message has been counted, and cleared
                // by every non-empty line, so it means 'the previous line was blank'.
                bool segmentFound = false;

                while ((line = tr.ReadLine()) != null)
                {
                    // Blank lines are never segments; their only effect is to set segmentFound.
                    if (!string.IsNullOrEmpty(line))
                    {
                        bool containsDelimiter = ContainsDelimiter(line, messageBeginningDelimiterRegex);

                        // The beginning regex is removed before classification, but IsNewMessage
                        // still receives containsDelimiter, so when a beginning regex is set only
                        // lines that matched it start messages through that test.
                        string newLine = containsDelimiter ? Regex.Replace(line, messageBeginningDelimiterRegex, string.Empty) : line;
                        newLine = newLine.TrimStart();

                        // Lines shorter than Segment's minimum are not counted, but they still
                        // clear segmentFound below.
                        if (Segment.IsMinimumSegmentLength(newLine))
                        {
                            string segmentName = Segment.GetSegmentFirstThreeLetters(newLine);
                            // May lengthen segmentName to four characters; a special segment never
                            // starts a message through IsNewMessage and only counts when it
                            // follows a blank line.
                            bool isSpecialSegment = IsSpecialSegmentName(newLine, ref segmentName);

                            if (!isSpecialSegment && IsNewMessage(containsDelimiter, messageBeginningDelimiterRegex, segmentName, line))
                            {
                                numberOfMessages++;
                            }
                            else if (segmentFound)
                            {
                                // Uses the base segment pattern, since this counter does not track
                                // delimiters declared in the data.
                                if (isSpecialSegment || IsSegmentNameValidAndNotHeaderOrFooter(newLine, _regexSegmentNameFormatBase, segmentName))
                                {
                                    numberOfMessages++;
                                }
                            }
                        }
                        // Cleared for every non-empty line, so only a blank line immediately
                        // before a segment can trigger the second counting rule.
                        segmentFound = false;
                    }
                    else if (numberOfMessages > 0)
                    {
                        // The guard keeps blank lines before the first message from arming the
                        // blank-line rule.
                        segmentFound = true;
                    }
                }
            }

            return numberOfMessages;
        }

        #endregion

        #region Split Content By Message

        /// <summary>
        /// Falls back to the application's default reader encoding when the file does not determine
        /// it.
        /// </summary>
        public static List<string> SplitContentByMessage(string pathSource, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, HL7MessageReaderHandler readerHandler)
        {
            //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme
            return SplitContentByMessage(pathSource, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding(), messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, readerHandler);
        }

        /// <summary>
        /// Returns an empty list for an empty or missing path. With a handler, messages go to its
        /// OnSplitContentByMessage_Read event and the stream overload returns null, because the
        /// list is only created when there is no handler.
        /// </summary>
        public static List<string> SplitContentByMessage(string pathSource, Encoding defaultEncodingIfNoBom, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, HL7MessageReaderHandler readerHandler)
        {
            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                Encoding fileEncoding = FileUtil.GetDotNetFileEncoding(pathSource, defaultEncodingIfNoBom); //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme

                using (FileStream fs = File.OpenRead(pathSource))
                {
                    return SplitContentByMessage(fs, fileEncoding, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, readerHandler);
                }
            }
            else
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Rebuilds each message as text: valid segment lines are appended with the ending regexes
        /// and suffix removed and joined by the captured line terminator, and a short or invalid
        /// line ends the open message. Example: a first-segment line, two segments, a blank line
        /// and another first-segment line give two strings.
        /// </summary>
        private static List<string> SplitContentByMessage(Stream stream, Encoding encoding, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, HL7MessageReaderHandler readerHandler)
        {
            List<string> result = null;

            try
            {
                string line = string.Empty;
                StringBuilder message = null;
                int currentIndex = -1;
                // Kept across lines, so a pattern change made by CheckFieldDelimiter shapes the
                // segment test for later lines until another qualifying line changes it again.
                string regexSegmentNameFormat = _regexSegmentNameFormatBase;
                string fieldDelimiter = DefaultFieldDelimiter;

                using (var sr = new CustomStreamReader(stream, encoding))
                {
                    bool messageBegin = false;

                    // While no message is open the out overload of ReadLine refreshes newLineChar;
                    // once one is open the plain overload is used, so segments are joined with the
                    // terminator captured on the last line read while no message was open.
                    string newLineChar = "\r"; // Default newline character is "\r"

                    while ((line = messageBegin ? sr.ReadLine() : sr.ReadLine(out newLineChar)) != null)
                    {
                        // A handler can stop the pass between lines; the message still open is
                        // flushed after the loop and the finished event is still raised.
                        if (readerHandler != null && readerHandler.StopLoading)
                            break;

                        bool containsDelimiter = ContainsDelimiter(line, messageBeginningDelimiterRegex);

                        string newLine = containsDelimiter ? Regex.Replace(line, messageBeginningDelimiterRegex, string.Empty) : line;
                        newLine = newLine.TrimStart();

                        if (Segment.IsMinimumSegmentLength(newLine))
                        {
                            string segmentName = Segment.GetSegmentFirstThreeLetters(newLine);
                            bool isSpecialSegment = IsSpecialSegmentName(newLine, ref segmentName);

                            if (!isSpecialSegment)
                            {
                                // Reset for each line so one line's fourth character does not
                                // carry into the next; only the segment pattern carries over.
                                fieldDelimiter = DefaultFieldDelimiter;
                                // Passing null as the message lets any line whose name matches the
                                // three-character pattern, not only a first segment, reset the
                                // segment pattern.
                                CheckFieldDelimiter(newLine, segmentName, null, ref regexSegmentNameFormat, ref fieldDelimiter);
                            }

                            if (isSpecialSegment || IsSegmentNameValidAndNotHeaderOrFooter(newLine, regexSegmentNameFormat, segmentName))
                            {
                                // A new message flushes the previous one first, so messages reach
                                // the result or the handler in the order they appear.
                                if (!isSpecialSegment && IsNewMessage(containsDelimiter, messageBeginningDelimiterRegex, segmentName, line))
                                {
                                    if (message != null)
                                    {
                                        AddMessageToResult_Split(ref result, message, ref currentIndex, readerHandler);
                                    }
                                    message = new StringBuilder();
                                    messageBegin = true;
                                }
                                else if (message == null && string.IsNullOrEmpty(messageBeginningDelimiterRegex))
                                {
                                    // Without a beginning regex the first valid segment opens a
                                    // message even if it is not a first segment; with a beginning
                                    // regex, valid lines before a matching line are dropped.
                                    message = new StringBuilder();
                                    messageBegin = true;
                                }

                                if (message != null)
                                {
                                    // Both the message-ending and segment-ending regex matches are
                                    // removed, then the suffix, so none of these markers reach the
                                    // stored text.
                                    if (!string.IsNullOrEmpty(messageEndingDelimiterRegex))
                                    {
                                        newLine = Regex.Replace(newLine, messageEndingDelimiterRegex, string.Empty);
                                    }

                                    if (!string.IsNullOrEmpty(segmentEndingDelimiterRegex))
                                    {
                                        newLine = Regex.Replace(newLine, segmentEndingDelimiterRegex, string.Empty);
                                    }

                                    // Every appended segment is followed by the captured
                                    // terminator, including the last one of the message.
                                    message.Append(newLine.Replace(HL7MessageSuffix, string.Empty)).Append(newLineChar);
                                }
                            }
                            else if (message != null)
                            {
                                // An invalid or header/footer line ends the open message; the next
                                // message needs a new start line or, without a beginning regex,
                                // the next valid segment.
                                AddMessageToResult_Split(ref result, message, ref currentIndex, readerHandler);
                                message = null;
                                messageBegin = false;
                            }
                        }
                        else if (message != null)
                        {
                            // Blank and too-short lines also end the open message under the same
                            // rule.
                            AddMessageToResult_Split(ref result, message, ref currentIndex, readerHandler);
                            message = null;
                            messageBegin = false;
                        }
                    }
                }

                // A message still open at the end of the stream, or when StopLoading broke the
                // loop, is flushed here.
                if (message != null)
                {
                    AddMessageToResult_Split(ref result, message, ref currentIndex, readerHandler);
                }

                // The finished event fires once after the last message has been passed on, whether
                // the pass ended normally or through StopLoading.
                if (readerHandler != null)
                {
                    readerHandler.OnSplitContentByMessage_Finished(null, new EventArgs());
                }

                return result;
            }
            catch (OutOfMemoryException exc)
            {
                // Only out-of-memory failures are logged and wrapped here; other exceptions reach
                // the caller unchanged.
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc, stream);
            }
        }

        #endregion

        #region Load Message Pointers from file

        /// <summary>
        /// Uses the default reader encoding and no delimiter regexes; an empty or missing path
        /// gives an empty list.
        /// </summary>
        public static List<MessagePointer> LoadMessagePointersFromFile(string pathSource)
        {
            return ReadMessagePointersFromPath(pathSource, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding());
        }

        /// <summary>
        /// Scans the stream once and, instead of full messages, produces MessagePointer objects
        /// that hold each message's start and end character positions and a SegmentPointer per
        /// accepted line. Each pointer is handed to OnLoadMessagePointer_Read when the next message
        /// begins, a line closes it, or the stream ends. Only lines with the first-segment name are
        /// parsed, to record the message's delimiters.
        /// </summary>
        public static void LoadMessagePointer(OpenSaveEntry openSourceEntry, Stream stream, Encoding encoding, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, HL7MessageReaderHandler readerHandler)
        {
            try
            {
                // The entry records the encoding used for this pass, and every pointer created
                // below references the same entry.
                openSourceEntry.Encoding = encoding;
                MessagePointer messagePointer = null;
                string line = string.Empty;
                string regexSegmentNameFormat = _regexSegmentNameFormatBase;
                // Character position of the first character of the current line; advanced after
                // every line from LastLineCharacterPosition.
                long beginningOfLineCharacterPosition = 0;
                // Zero-based sequence number given to pointers in the order they are delivered.
                int index = 0;

                using (CustomStreamReader sr = new CustomStreamReader(stream, encoding))
                {
                    // Replaced on every read because this loop always uses the out overload, so
                    // each new pointer records the terminator of its own first line.
                    string newLineChar = "\r"; // Default newline character is "\r"

                    string fieldDelimiter = DefaultFieldDelimiter;
                    // Unlike the field delimiter, the escape delimiter is not reset for each line,
                    // so the value set by the latest first segment is also used when counting
                    // fields of the segments that follow it.
                    string escapeDelimiter = DefaultEscapeDelimiter;

                    while ((line = sr.ReadLine(out newLineChar)) != null)
                    {
                        if (readerHandler != null && readerHandler.StopLoading)
                            break;

                        // Read right after ReadLine so it describes the line just returned; the
                        // start of the next line is derived from it at the bottom of the loop.
                        long endOfLineCharacterPosition = sr.LastLineCharacterPosition;

                        bool containsDelimiter = ContainsDelimiter(line, messageBeginningDelimiterRegex);
                        string newLine = containsDelimiter ? Regex.Replace(line, messageBeginningDelimiterRegex, string.Empty) : line;
                        // Leading whitespace is trimmed for classification only; positions still
                        // come from the reader, so a pointer's range includes any trimmed
                        // characters.
                        newLine = newLine.TrimStart();

                        if (Segment.IsMinimumSegmentLength(newLine))
                        {
                            string segmentName = Segment.GetSegmentFirstThreeLetters(newLine);
                            bool isSpecialSegment = IsSpecialSegmentName(newLine, ref segmentName);

                            if (!isSpecialSegment)
                            {
                                // For a first-segment line the delimiter stays at the default
                                // here, because CheckFieldDelimiter only assigns it for other
                                // names; SetDelimiters below supplies the real one.
                                fieldDelimiter = DefaultFieldDelimiter;
                                CheckFieldDelimiter(newLine, segmentName, null, ref regexSegmentNameFormat, ref fieldDelimiter);
                            }

                            if (isSpecialSegment || IsSegmentNameValidAndNotHeaderOrFooter(newLine, regexSegmentNameFormat, segmentName))
                            {
                                // Special segments never open a pointer; they can only join one
                                // that is already open.
                                if (!isSpecialSegment && IsNewMessage(containsDelimiter, messageBeginningDelimiterRegex, segmentName, line))
                                {
                                    // The previous pointer is complete once a new message begins,
                                    // so it is delivered before being replaced.
                                    if (messagePointer != null && readerHandler != null)
                                    {
                                        readerHandler.OnLoadMessagePointer_Read(new HL7MessagePointerEventArgs(index++, messagePointer));
                                    }

                                    // Built with the field delimiter known at this point; when
                                    // this line has the first-segment name, the block below
                                    // overwrites the pointer's delimiters with those the line
                                    // declares.
                                    messagePointer = new MessagePointer(beginningOfLineCharacterPosition, newLineChar, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, fieldDelimiter, openSourceEntry);
                                }
                                else if (messagePointer == null && string.IsNullOrEmpty(messageBeginningDelimiterRegex))
                                {
                                    // Without a beginning regex the first valid segment opens a
                                    // pointer even if it is not a first segment, the same rule the
                                    // text splitter uses.
                                    messagePointer = new MessagePointer(beginningOfLineCharacterPosition, newLineChar, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, fieldDelimiter, openSourceEntry);
                                }

                                if (messagePointer != null)
                                {
                                    // Every accepted line becomes a SegmentPointer spanning from
                                    // the line's first character to LastLineCharacterPosition.
                                    SegmentPointer segmentPointer = new SegmentPointer(messagePointer, beginningOfLineCharacterPosition, endOfLineCharacterPosition, segmentName);

                                    messagePointer.SegmentPointers.Add(segmentPointer);

                                    //since we know the message file is sorted, just override the endposition every time
                                    messagePointer.EndPosition = endOfLineCharacterPosition;

                                    // Only lines with the first-segment name are parsed into a
                                    // Segment: their fourth character and the following part
                                    // supply the delimiters the pointer keeps for later parsing.
                                    if (segmentName == _namFirstSegmentName)
                                    {
                                        Segment mSHSegment = new Segment(segmentName);

                                        // Starts from the defaults so a first segment with a short
                                        // encoding part does not inherit delimiters from the
                                        // previous message.
                                        string componentDelimiter = DefaultComponentDelimiter;
                                        string repeatDelimiter = DefaultRepeatDelimiter;
                                        escapeDelimiter = DefaultEscapeDelimiter;
                                        string subComponentDelimiter = DefaultSubComponentDelimiter;

                                        SetDelimiters(newLine, ref fieldDelimiter, ref componentDelimiter, ref repeatDelimiter, ref escapeDelimiter, ref subComponentDelimiter);
                                        // Fields .1 and .2 hold the field delimiter and the
                                        // encoding characters, which is why ProcessSegment numbers
                                        // the remaining parts from 3 for this name.
                                        mSHSegment.Fields.Add(new Field(string.Format("{0}.1", segmentName), fieldDelimiter));
                                        mSHSegment.Fields.Add(new Field(string.Format("{0}.2", segmentName), componentDelimiter + repeatDelimiter + escapeDelimiter + subComponentDelimiter));

                                        ProcessSegment(mSHSegment, newLine, fieldDelimiter, componentDelimiter, repeatDelimiter, subComponentDelimiter, escapeDelimiter);

                                        // The pointer keeps the parsed first segment and all five
                                        // delimiters, so its segments can be parsed later without
                                        // reading this line again.
                                        messagePointer.MSHSegment = mSHSegment;
                                        messagePointer.FieldDelimiter = fieldDelimiter;
                                        messagePointer.ComponentDelimiter = componentDelimiter;
                                        messagePointer.RepeatDelimiter = repeatDelimiter;
                                        messagePointer.EscapeDelimiter = escapeDelimiter;
                                        messagePointer.SubComponentDelimiter = subComponentDelimiter;
                                    }

                                    // Counts the parts split by the field delimiter. For a first
                                    // segment the count equals the highest field number, since the
                                    // delimiter itself is field 1; other segments subtract their
                                    // name. Example: 'ABC|a|b' gives 3 parts and 2 fields, while a
                                    // first segment 'NNN|enc|a' gives 3 parts numbered 1 to 3.
                                    segmentPointer.MaxFieldId = newLine.GetSplitStringWithEscapeCharacter(fieldDelimiter[0], escapeDelimiter[0]).Length - (segmentName == _namFirstSegmentName ? 0 : 1); // We do not want to count the first three characters of the MSH segment

                                }
                            }
                            else if (messagePointer != null && readerHandler != null)
                            {
                                // Delivery and reset both happen only when a handler exists; with
                                // no handler the pointer stays current and keeps collecting
                                // segments.
                                readerHandler.OnLoadMessagePointer_Read(new HL7MessagePointerEventArgs(index++, messagePointer));

                                messagePointer = null;
                            }
                        }
                        else if (messagePointer != null && readerHandler != null)
                        {
                            // Blank and too-short lines close the open pointer under the same
                            // condition as invalid lines.
                            readerHandler.OnLoadMessagePointer_Read(new HL7MessagePointerEventArgs(index++, messagePointer));

                            messagePointer = null;
                        }

                        // The next line starts one past the last character, plus the terminator
                        // length for non-empty lines only; e.g. a non-empty line ending at 9 with
                        // a two-character terminator puts the next line at 12.
                        beginningOfLineCharacterPosition = endOfLineCharacterPosition + 1 + (line.Length > 0 ? newLineChar.Length : 0);
                    }
                }

                // The last open pointer is delivered after the loop, including when StopLoading
                // broke it early.
                if (messagePointer != null && readerHandler != null)
                {
                    readerHandler.OnLoadMessagePointer_Read(new HL7MessagePointerEventArgs(index++, messagePointer));
                }

                if (readerHandler != null)
                {
                    // Raised once after all pointers have been delivered.
                    readerHandler.OnLoadMessagePointer_Finished(EventArgs.Empty);
                }
            }
            catch (Exception exc)
            {
                // Log the import error and save it to be show it in the user interface
                ErrorUtil.LogError(exc);

                string errorMessage = exc.Message; // Let the exception message if the exception is not one of the following
                if (exc is OutOfMemoryException)
                {
                    errorMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError");
                }

                // Every exception, not only out-of-memory, is logged and rethrown as
                // HL7MessageReaderException carrying the stream; other exceptions keep their own
                // message text.
                throw new HL7MessageReaderException(errorMessage, exc, stream);
            }
        }

        #endregion

        #region Load Messages from file

        /// <summary>
        /// Read the messages from a file path and call the delegate handler for each HL7Message Read
        /// </summary>
        /// <param name="pathSource">Full path of the source file</param>
        /// <param name="messageBeginningDelimiterRegex">Regular expression to know beginning of the message (Start Block)</param>
        /// <param name="messageEndingDelimiterRegex">Regular expression to know the end of the message (Start Block)</param>
        /// <param name="loadSegment">True to parse the content of the segment in HL7Field class object</param>
        /// <param name="messageReadDelegate">Handler to call on HL7Message read</param>
        public static void ReadMessagesFromFile(string pathSource, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment, EventHandler<HL7MessageEventArgs> messageReadDelegate)
        {
            // Creates a private handler so the caller only supplies a delegate. Because a handler
            // is passed, the loader sends each message to the event instead of the returned list,
            // and the delegate is detached in finally even when loading throws.
            var messageReaderHandler = new HL7MessageReaderHandler();
            try
            {
                messageReaderHandler.LoadMessage_Read += messageReadDelegate;
                LoadMessagesFromFile(pathSource, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, loadSegment, messageReaderHandler);
            }
            finally
            {
                messageReaderHandler.LoadMessage_Read -= messageReadDelegate;
            }
        }

        /// <summary>
        /// Load a list of HL7Message from a file
        /// </summary>
        /// <param name="pathSource">Full path of the source file</param>
        /// <param name="messageBeginningDelimiterRegex">Regular expression to know beginning of the message (Start Block)</param>
        /// <param name="messageEndingDelimiterRegex">Regular expression to know the end of the message (Start Block)</param>
        /// <param name="loadSegment">True to parse the content of the segment in HL7Field class object</param>
        /// <returns>List of the HL7Message contained in source file</returns>
        public static List<Message.Message> LoadMessagesFromFile(string pathSource, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment, HL7MessageReaderHandler readerHandler)
        {
            //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme
            return LoadMessagesFromFile(pathSource, ApplicationContext.Instance.GetHL7ReaderDefaultEncoding(), messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, loadSegment, readerHandler);
        }

        /// <summary>
        /// Load a list of HL7Message from a file
        /// </summary>
        /// <param name="pathSource">Full path of the source file</param>
        /// <param name="defaultEncodingIfNoBom">Encoding to use when there is no BOM in the file</param>
        /// <param name="messageBeginningDelimiterRegex">Regular expression to know beginning of the message (Start Block)</param>
        /// <param name="messageEndingDelimiterRegex">Regular expression to know the end of the message (Start Block)</param>
        /// <param name="loadSegment">True to parse the content of the segment in HL7Field class object</param>
        /// <returns>List of the HL7Message contained in source file</returns>
        public static List<Message.Message> LoadMessagesFromFile(string pathSource, Encoding defaultEncodingIfNoBom, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment, HL7MessageReaderHandler readerHandler)
        {

            // Returns an empty list for an empty or missing path; otherwise the file stream is
            // disposed once loading returns.
            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                Encoding fileEncoding = FileUtil.GetDotNetFileEncoding(pathSource, defaultEncodingIfNoBom); //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme

                using (FileStream fs = File.OpenRead(pathSource))
                {
                    return LoadMessage(fs, fileEncoding, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, loadSegment, readerHandler);
                }
            }
            else
            {
                return new List<Message.Message>();
            }
        }

        #endregion

        #region Load Messages from Stream

        /// <summary>
        /// Load a list of HL7Message from a string
        /// </summary>
        /// <param name="messageString">string</param>
        /// <param name="messageBeginningDelimiterRegex">Regular expression to know beginning of the message (Start Block)</param>
        /// <param name="messageEndingDelimiterRegex">Regular expression to know the end of the message (Start Block)</param>
        /// <param name="loadSegment">Not used, the segments are always parsed</param>
        /// <returns>List of the HL7Message contained in source string</returns>
        public static List<Message.Message> LoadMessagesInString(string messageString, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment)
        {
            // Always parses every segment whatever loadSegment says, and reads with no handler, so
            // all messages come back in the list; null or empty input gives an empty list.
            if (!string.IsNullOrEmpty(messageString))
            {
                using (MemoryStream mstrm = new MemoryStream(Encoding.UTF8.GetBytes(messageString)))
                {
                    return LoadMessage(mstrm, Encoding.UTF8, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, true, readerHandler: null);
                }
            }
            else
            {
                return new List<Message.Message>();
            }
        }

        /// <summary>
        /// Load a list of message from a stream
        /// </summary>
        /// <param name="stream">Stream reader</param>
        /// <param name="encoding">Encoding to use</param>
        /// <param name="messageBeginningDelimiterRegex">Message start delimiter</param>
        /// <param name="messageEndingDelimiterRegex">Message end delimiter</param>
        /// <param name="segmentEndingDelimiterRegex">Segment end delimiter</param>
        /// <param name="loadSegment">Indicate if must load the segment or not</param>
        /// <param name="readerHandler">Messagereader handler</param>
        /// <returns>List of message</returns>
        public static List<Message.Message> LoadMessage(Stream stream, Encoding encoding, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, bool loadSegment, HL7MessageReaderHandler readerHandler)
        {
            // Passing -1 for both positions turns off range filtering; the index and
            // start-position outputs are discarded.
            int startPosition = -1;
            int endPosition = -1;
            int index;
            int messageStartPosition;
            return LoadMessage(stream, encoding, messageBeginningDelimiterRegex, messageEndingDelimiterRegex, segmentEndingDelimiterRegex, ref startPosition, ref endPosition, out index, out messageStartPosition, loadSegment, readerHandler);
        }

        /// <summary>
        /// Load a list of message from a stream
        /// </summary>
        /// <param name="stream">Stream reader</param>
        /// <param name="encoding">Encoding to use</param>
        /// <param name="messageBeginningDelimiterRegex">Message start delimiter</param>
        /// <param name="messageEndingDelimiterRegex">Message end delimiter</param>
        /// <param name="segmentEndingDelimiterRegex">Segment end delimiter</param>
        /// <param name="startPosition">Starting position to keep only the message containing this position</param>
        /// <param name="endPosition">Ending position to keep only the message containing this position</param>
        /// <param name="index">The number of the last message loaded</param>
        /// <param name="messageStartPosition">The position of the beginning of the last message loaded</param>
        /// <param name="loadSegment">Indicate if must load the segment or not</param>
        /// <param name="readerHandler">Messagereader handler</param>
        /// <returns>List of message</returns>
        public static List<Message.Message> LoadMessage(Stream stream, Encoding encoding, string messageBeginningDelimiterRegex, string messageEndingDelimiterRegex, string segmentEndingDelimiterRegex, ref int startPosition, ref int endPosition, out int index, out int messageStartPosition, bool loadSegment, HL7MessageReaderHandler readerHandler)
        {
            // Builds Message objects segment by segment, using the same start and close rules as
            // the text splitter. When startPosition and endPosition are both other than -1, only
            // messages that end after startPosition are kept, loading stops once a message
            // boundary passes endPosition, and the two ref positions are rewritten relative to the
            // start of the message that contains startPosition. index returns the zero-based
            // number of the first message kept.
            string regexSegmentNameFormat = _regexSegmentNameFormatBase;
            string fieldDelimiter = DefaultFieldDelimiter;
            string componentDelimiter = DefaultComponentDelimiter;
            string repeatDelimiter = DefaultRepeatDelimiter;
            string escapeDelimiter = DefaultEscapeDelimiter;
            string subComponentDelimiter = DefaultSubComponentDelimiter;

            // The caller's positions are kept aside because the ref parameters may be rebased
            // below, while all the comparisons still need the absolute values.
            int oldStartPosition = startPosition;
            int oldEndPosition = endPosition;

            // Returned even when a handler is supplied, in which case messages go to the handler
            // and this list stays empty.
            List<Message.Message> messageList = new List<Message.Message>();
            string line = string.Empty;
            // Character offset of the current line's start, counting one character per line
            // terminator; only advanced when a range is given, so with no range it stays 0.
            int contentBeforeLength = 0;
            index = -1;
            messageStartPosition = 0;
            // One-based count of messages opened so far; the message being built has the
            // zero-based number messageIndex - 1.
            int messageIndex = 0;

            Message.Message message = null;

            try
            {
                using (CustomStreamReader sr = new CustomStreamReader(stream, encoding))
                {
                    bool messageBegin = false;

                    // Null until the first out read; each Message receives the terminator captured
                    // on the last line read while no message was open.
                    string newLineChar = null;

                    while ((line = messageBegin ? sr.ReadLine() : sr.ReadLine(out newLineChar)) != null)
                    {
                        if (readerHandler != null && readerHandler.StopLoading)
                            break;

                        bool containsDelimiter = ContainsDelimiter(line, messageBeginningDelimiterRegex);

                        string newLine = containsDelimiter ? Regex.Replace(line, messageBeginningDelimiterRegex, string.Empty) : line;
                        newLine = newLine.TrimStart();

                        if (Segment.IsMinimumSegmentLength(newLine))
                        {
                            string segmentName = Segment.GetSegmentFirstThreeLetters(newLine);
                            bool isSpecialSegment = IsSpecialSegmentName(newLine, ref segmentName);

                            // CheckFieldDelimiter gets the current message here, so once a message
                            // is open only first-segment lines can change the segment pattern;
                            // fieldDelimiter is not reset per line, so it carries across segments
                            // and messages.
                            if (!isSpecialSegment)
                            {
                                CheckFieldDelimiter(newLine, segmentName, message, ref regexSegmentNameFormat, ref fieldDelimiter);
                            }

                            // Special segments skip the pattern test and are always accepted as
                            // segments.
                            if (isSpecialSegment || IsSegmentNameValidAndNotHeaderOrFooter(newLine, regexSegmentNameFormat, segmentName))
                            {
                                // it must be a valid segment

                                Segment currentSegment = new Segment(segmentName);

                                // A special segment can never open a message; it can only be added
                                // to an open one.
                                if (!isSpecialSegment && IsNewMessage(containsDelimiter, messageBeginningDelimiterRegex, segmentName, line))
                                {
                                    if (message != null)
                                    {
                                        // The previous message is kept when the new message's
                                        // start offset is past startPosition, meaning the previous
                                        // one reaches into the range; with no range every message
                                        // is kept.
                                        if (IsContainingMessage(oldStartPosition, oldEndPosition, contentBeforeLength))
                                        {
                                            AddMessageToResult_Preliminary(ref messageList, ref index, message, messageIndex - 1, readerHandler);
                                        }

                                        // check also the ending position for the last message to load
                                        if (oldStartPosition != -1 && oldEndPosition != -1 && contentBeforeLength > oldEndPosition)
                                        {
                                            // In range mode, a message starting beyond endPosition
                                            // ends the pass: the finished event is raised and the
                                            // list returned without reading further.
                                            if (readerHandler != null)
                                            {
                                                readerHandler.OnLoadMessage_Finished(null, new EventArgs());
                                            }

                                            return messageList;
                                        }
                                    }

                                    // messageStartPosition records where this message begins so
                                    // that a range falling inside it can be rebased below.
                                    messageIndex++;
                                    messageStartPosition = contentBeforeLength;

                                    message = new Message.Message(newLineChar);
                                    messageBegin = true;

                                    // Delimiters are read from the line with the suffix removed,
                                    // and they stay in force for the following segments until
                                    // another message opens through this branch.
                                    line = newLine.Replace(HL7MessageSuffix, string.Empty);

                                    // Runs for any line that opens a message here, so with a
                                    // beginning regex the fourth character of whatever segment
                                    // follows the marker becomes the field delimiter.
                                    SetDelimiters(line, ref fieldDelimiter, ref componentDelimiter, ref repeatDelimiter, ref escapeDelimiter, ref subComponentDelimiter);

                                    // Fields .1 and .2 are added for the opening line before
                                    // ProcessSegment appends the remaining parts.
                                    currentSegment.Fields.Add(new Field(string.Format("{0}.1", segmentName), fieldDelimiter));
                                    currentSegment.Fields.Add(new Field(string.Format("{0}.2", segmentName), componentDelimiter + repeatDelimiter + escapeDelimiter + subComponentDelimiter));
                                }
                                else if (message == null && string.IsNullOrEmpty(messageBeginningDelimiterRegex))
                                {
                                    // Without a beginning regex the first valid segment opens a
                                    // message even if it is not a first segment; the delimiters
                                    // then stay as they were.
                                    messageIndex++;
                                    messageStartPosition = contentBeforeLength;
                                    message = new Message.Message(newLineChar);
                                    messageBegin = true;
                                }

                                // With a beginning regex set, valid lines before the first
                                // matching line are dropped because no message exists yet.
                                if (message != null)
                                {
                                    //trim tail
                                    if (oldStartPosition != -1 && oldEndPosition != -1 && contentBeforeLength <= oldStartPosition && contentBeforeLength + line.Length >= oldStartPosition)
                                    {
                                        // When the range start falls on this line, the ref
                                        // positions become relative to messageStartPosition; e.g.
                                        // start 120 and end 130 in a message beginning at 100
                                        // become 20 and 30.
                                        startPosition = startPosition - messageStartPosition;
                                        endPosition = endPosition - messageStartPosition;
                                    }
                                    // Segment text is rebuilt from newLine, so the beginning-regex
                                    // removal and leading-space trim apply to the stored content
                                    // as well.
                                    line = newLine.Replace(HL7MessageSuffix, string.Empty);
                                    line = string.IsNullOrEmpty(messageEndingDelimiterRegex) ? line : Regex.Replace(line, messageEndingDelimiterRegex, string.Empty);
                                    line = string.IsNullOrEmpty(segmentEndingDelimiterRegex) ? line : Regex.Replace(line, segmentEndingDelimiterRegex, string.Empty);

                                    // With loadSegment false only first segments are parsed; other
                                    // segments keep the cleaned line as their Value instead of
                                    // being split into fields.
                                    if (loadSegment == false && segmentName != _namFirstSegmentName)
                                    {
                                        currentSegment.Value = line;
                                    }
                                    else
                                    {
                                        ProcessSegment(currentSegment, line, fieldDelimiter, componentDelimiter, repeatDelimiter, subComponentDelimiter, escapeDelimiter);
                                    }
                                    // The segment is added after parsing, so segments stay in line
                                    // order.
                                    message.Segments.Add(currentSegment);
                                }
                            }
                            else
                            {
                                // An invalid or header/footer line closes the open message; it is
                                // kept only when it reaches past startPosition.
                                if (IsContainingMessage(oldStartPosition, oldEndPosition, contentBeforeLength))
                                {
                                    // Add Message without the last segment to result
                                    if (message != null)
                                    {
                                        AddMessageToResult_Preliminary(ref messageList, ref index, message, messageIndex - 1, readerHandler);
                                    }
                                }

                                // check also the ending position for the last message to load
                                if (oldStartPosition != -1 && oldEndPosition != -1 && contentBeforeLength + line.Length >= oldEndPosition)
                                {
                                    // Range mode ends here once this line reaches endPosition,
                                    // even when no message was open.
                                    if (readerHandler != null)
                                    {
                                        readerHandler.OnLoadMessage_Finished(null, new EventArgs());
                                    }

                                    return messageList;
                                }

                                // The message is closed, so a following segment needs a new start
                                // line or, without a beginning regex, opens a message of its own.
                                message = null;
                                messageBegin = false;
                            }
                        }
                        else
                        {
                            // A blank or too-short line closes the open message under the same
                            // rules as an invalid line.
                            if (IsContainingMessage(oldStartPosition, oldEndPosition, contentBeforeLength))
                            {
                                if (message != null)
                                {
                                    AddMessageToResult_Preliminary(ref messageList, ref index, message, messageIndex - 1, readerHandler);
                                }
                            }

                            // check also the ending position for the last message to load
                            if (oldStartPosition != -1 && oldEndPosition != -1 && contentBeforeLength + line.Length >= oldEndPosition)
                            {
                                if (readerHandler != null)
                                {
                                    readerHandler.OnLoadMessage_Finished(null, new EventArgs());
                                }

                                return messageList;
                            }

                            // Clearing messageBegin lets the next read capture a fresh terminator.
                            message = null;
                            messageBegin = false;
                        }

                        // Adds one per line for the terminator; 'line' may already have had the
                        // suffix and ending regexes removed, so offsets follow the processed text.
                        if (oldStartPosition != -1 && oldEndPosition != -1)
                        {
                            contentBeforeLength = contentBeforeLength + line.Length + 1;
                        }
                    }
                }

                // The File doesn't terminate with any segment's EOL. Mostly it's terminating with MLLP tail
                if (message != null && IsContainingMessage(oldStartPosition, oldEndPosition, contentBeforeLength))
                {
                    // This also picks up a message left open by StopLoading; in range mode it is
                    // kept only when it ends past startPosition.
                    AddMessageToResult_Preliminary(ref messageList, ref index, message, messageIndex - 1, readerHandler);
                }

                if (readerHandler != null)
                {
                    readerHandler.OnLoadMessage_Finished(null, new EventArgs());
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                // The partial list and the line being read travel with the exception, so callers
                // can see how far loading got.
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc, stream, line, messageList);
            }

            return messageList;
        }

        #endregion

        #region Process segment, fields, components

        /// <summary>
        /// Create a segment from its content
        /// </summary>
        /// <param name="content">Content of the segment</param>
        /// <returns>The segment created, null if the content is empty</returns>
        public static Segment ProcessSegmentHL7(string content, string fieldDelimiter, string componentDelimiter, string repeatDelimiter, string subComponentDelimiter, string escapeDelimiter)
        {
            // Names the segment from its first three letters; null or empty content returns null.
            Segment result = null;

            if (!string.IsNullOrEmpty(content))
            {
                string segmentName = Segment.GetSegmentFirstThreeLetters(content);
                result = new Segment(segmentName);

                // The first-segment name gets its delimiter and encoding fields first, matching
                // the numbering that ProcessSegment uses for it.
                if (result.Name.Equals(_namFirstSegmentName))
                {
                    result.Fields.Add(new Field(string.Format("{0}.1", segmentName), fieldDelimiter));
                    result.Fields.Add(new Field(string.Format("{0}.2", segmentName), componentDelimiter + repeatDelimiter + escapeDelimiter + subComponentDelimiter));
                }

                ProcessSegment(result, content, fieldDelimiter, componentDelimiter, repeatDelimiter, subComponentDelimiter, escapeDelimiter);
            }

            return result;
        }

        /// <summary>
        /// Process the segment content and fill the properties of Hl7Segment
        /// </summary>
        /// <param name="segment">Segment to be filled</param>
        /// <param name="content">Content of the segment</param>
        /// <param name="fieldDelimiter">fied character delimiter</param>
        /// <param name="componentDelimiter">comonent character delimiter</param>
        /// <returns>True is the process succeed</returns>
        public static bool ProcessSegment(Segment segment, string content, string fieldDelimiter, string componentDelimiter, string repeatDelimiter, string subComponentDelimiter, string escapeDelimiter)
        {
            // Splits content into fields and repetitions and passes each repetition to
            // ProcessField. For other names part 1 becomes field .1; for the first-segment name
            // parsing starts at part 2 as field .3, since .1 and .2 must already exist. Example:
            // 'ABC|a~b||c^d' gives two fields named ABC.1 (a and b), an empty ABC.2 and ABC.3 with
            // components c and d.
            try
            {
                // A null segment skips all the work but the method still returns true.
                if (segment is Segment)
                {
                    int startFieldIndex = 1;
                    int startfieldID = 1;

                    // Empty delimiters fall back to fixed characters here, not to the resource
                    // defaults, and only the first character of each string is used.
                    fieldDelimiter = string.IsNullOrEmpty(fieldDelimiter) ? "|" : fieldDelimiter;
                    componentDelimiter = string.IsNullOrEmpty(componentDelimiter) ? "^" : componentDelimiter;
                    repeatDelimiter = string.IsNullOrEmpty(repeatDelimiter) ? "~" : repeatDelimiter;
                    subComponentDelimiter = string.IsNullOrEmpty(subComponentDelimiter) ? "&" : subComponentDelimiter;
                    escapeDelimiter = string.IsNullOrEmpty(escapeDelimiter) ? "\\" : escapeDelimiter;

                    // Part 0 is the name; for the first-segment name part 1 holds the encoding
                    // characters, which are stored as field .2 elsewhere.
                    if (segment.Name == _namFirstSegmentName)
                    {
                        startFieldIndex = 2;
                        startfieldID = 3;
                    }

                    // The split helper also takes the escape character, so the same character
                    // handling applies at every level below.
                    string[] fieldList = content.GetSplitStringWithEscapeCharacter(fieldDelimiter[0], escapeDelimiter[0]);

                    // Value is cleared so the segment carries its content only through the fields
                    // added below.
                    segment.Value = null;

                    for (int i = startFieldIndex, fieldsLength = fieldList.Length; i < fieldsLength; i++)
                    {
                        string fieldContent = fieldList[i];

                        string fieldId = segment.Name + "." + startfieldID;

                        // An empty part still adds a field, so field numbers stay aligned with
                        // delimiter positions.
                        if (fieldContent == string.Empty)
                        {
                            segment.AddField(new Field(fieldId));
                        }
                        else
                        {
                            // Each field part is split on the repeat character before component
                            // parsing.
                            string[] repeatFieldList = fieldContent.GetSplitStringWithEscapeCharacter(repeatDelimiter[0], escapeDelimiter[0]);

                            for (int j = 0; j < repeatFieldList.Length; j++)
                            {
                                // Each repetition becomes its own Field with the same id; an empty
                                // repetition gets a null value.
                                Field field = new Field(fieldId, !string.IsNullOrEmpty(repeatFieldList[j]) ? repeatFieldList[j] : null);

                                segment.AddField(field);

                                // ProcessField's result is ignored; an empty repetition simply
                                // stays a field without components.
                                ProcessField(field, repeatFieldList[j], componentDelimiter, subComponentDelimiter, escapeDelimiter);
                            }
                        }

                        // The number advances once per part, not per repetition, so repetitions
                        // share a field number.
                        startfieldID++;
                    }
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
            }

            // Only out-of-memory failures escape, wrapped; otherwise the method always reports
            // success.
            return true;
        }

        /// <summary>
        /// Process the field content and fill the properties of Hl7Field
        /// </summary>
        /// <param name="field">Field to be filled</param>
        /// <param name="content">content of the field</param>
        /// <param name="componentDelimiter">comonent character delimiter</param>
        /// <returns>True is the process succeed</returns>
        public static bool ProcessField(Field field, string content, string componentDelimiter, string subComponentDelimiter, string escapeDelimiter)
        {
            // Returns true when the field received components or a non-empty value; null or empty
            // content leaves the field untouched and returns false. Components are created when
            // there is more than one or when the subcomponent character appears unescaped, so
            // 'a&b' gives one component .1 that ProcessComponent splits further.
            bool result = false;

            if (field is Field)
            {
                // Null content is treated as empty, which leads to the false result.
                content = content == null ? string.Empty : content;

                componentDelimiter = string.IsNullOrEmpty(componentDelimiter) ? "^" : componentDelimiter;
                subComponentDelimiter = string.IsNullOrEmpty(subComponentDelimiter) ? "&" : subComponentDelimiter;
                escapeDelimiter = string.IsNullOrEmpty(escapeDelimiter) ? "\\" : escapeDelimiter;

                string[] componentList = content.GetSplitStringWithEscapeCharacter(componentDelimiter[0], escapeDelimiter[0]);

                int subComponentIndex = content.IndexOf(subComponentDelimiter[0]);
                // Only the first occurrence of the subcomponent character is examined; it counts
                // when it is at position 0 or not directly preceded by the escape character.
                var hasSubcomponents = subComponentIndex >= 0 && subComponentIndex < content.Length && (subComponentIndex == 0 || content[subComponentIndex - 1] != escapeDelimiter[0]);
                // A single component without subcomponents is stored as a plain value rather than
                // as a one-item component list.
                if (componentList.Length > 1 || hasSubcomponents)
                {
                    for (int i = 0; i < componentList.Length; i++)
                    {
                        string componentContent = componentList[i];
                        Component component = new Component(field.Name + "." + (i + 1));

                        if (field.Components == null)
                            field.Components = new List<Component>();

                        field.Components.Add(component);

                        ProcessComponent(component, componentContent, subComponentDelimiter, escapeDelimiter);
                    }

                    // A field with components keeps no direct value.
                    field.Value = null;
                    result = true;
                }
                else if (!string.IsNullOrEmpty(content))
                {
                    // Reached only for single-part content, so Value holds the whole repetition
                    // text.
                    field.Value = content;
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Process the component content and fill the properties of Hl7Component
        /// </summary>
        /// <param name="component">Component to be filled</param>
        /// <param name="content">content of the component</param>
        /// <param name="subComponentDelimiter">comonent character delimiter</param>
        public static void ProcessComponent(Component component, string content, string subComponentDelimiter, string escapeDelimiter)
        {
            // With more than one subcomponent the parts become SubComponents named after the
            // component plus a one-based suffix, empty parts as null; otherwise the whole content,
            // even an empty string, becomes the component's Value.
            if (component is Component)
            {
                content = content == null ? string.Empty : content;
                subComponentDelimiter = string.IsNullOrEmpty(subComponentDelimiter) ? "&" : subComponentDelimiter;
                escapeDelimiter = string.IsNullOrEmpty(escapeDelimiter) ? "\\" : escapeDelimiter;

                // Unlike ProcessField, no separate check is made for an escaped delimiter; the
                // split helper alone decides the parts.
                string[] subComponentList = content.GetSplitStringWithEscapeCharacter(subComponentDelimiter[0], escapeDelimiter[0]);
                int subComponentListLength = subComponentList.Length;


                if (subComponentListLength > 1)
                {
                    for (int i = 0; i < subComponentListLength; i++)
                    {
                        SubComponent subComponent = new SubComponent(component.Name + "." + (i + 1), !string.IsNullOrEmpty(subComponentList[i]) ? subComponentList[i] : null);

                        if (component.SubComponents == null)
                            component.SubComponents = new List<SubComponent>();

                        component.SubComponents.Add(subComponent);
                    }
                }
                else
                {
                    component.Value = content;
                }

            }
        }

        #endregion

        #region Validate Field With DataType Structure
        /// <summary>
        /// Checks a parsed field against its data type definition. With components, component i
        /// needs reference i, whose data type is looked up and validated, and any unused reference
        /// with Min '1' fails. Without components, a non-empty value must match the basic type
        /// reached through at most two first references. Null arguments return false; an empty or
        /// null-valued field passes. Example: three components against two references fail at the
        /// third.
        /// </summary>
        public static bool ValidateFieldWithDataTypeStructure(Field field, FieldDefinition fieldDefinition, SpecificationDefinition specificationDefinition)
        {
            if (field != null && fieldDefinition != null && specificationDefinition != null)
            {
                try
                {
                    // Components decide the path: structure checks when present, a basic-type
                    // check of the plain value otherwise.
                    if (field.Components != null && field.Components.Count > 0)
                    {
                        // Components against a definition without references fail at once.
                        if (fieldDefinition.FieldReferences == null || fieldDefinition.FieldReferences.Count <= 0)
                        {
                            return false;
                        }

                        int i = 0;
                        bool isValid = true;

                        while (isValid && field.Components.Count > i)
                        {
                            // More components than references fail at once.
                            if (fieldDefinition.FieldReferences.Count <= i)
                            {
                                return false;
                            }

                            // A reference whose data type the specification does not return is
                            // skipped and leaves isValid unchanged.
                            FieldDefinition componentDefinition = specificationDefinition.GetField(fieldDefinition.FieldReferences[i].DataType);
                            if (componentDefinition != null)
                            {
                                isValid = ValidateComponentWithDataTypeStructure(field.Components[i], componentDefinition, specificationDefinition);
                            }
                            i++;
                        }

                        if (isValid)
                        {
                            // Make sure the optional Fields (except last one) are optional which will set it valid
                            while (isValid && fieldDefinition.FieldReferences.Count > i)
                            {
                                // Leftover references are allowed only when none of them has Min
                                // '1'.
                                if (fieldDefinition.FieldReferences[i].Min == "1")
                                {
                                    return false;
                                }
                                i++;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (!field.IsEmptyOrContainsNullValue)
                    {
                        // The value is checked against the first reference's type, or one level
                        // further against that type's first child when the type has references of
                        // its own.
                        if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
                        {
                            //Note that the message does not contain the XsdDataType and the xsdbasictype is set during datastructure instantiation

                            FieldDefinition componentDefinition = specificationDefinition.GetField(fieldDefinition.FieldReferences[0].DataType);
                            if (componentDefinition != null)
                            {
                                if (componentDefinition.FieldReferences == null || componentDefinition.FieldReferences.Count <= 0)
                                {
                                    // Passes when the basic types SpecificationDefinitionUtil
                                    // reports for the value include the definition's BasicType.
                                    if (!SpecificationDefinitionUtil.GetElementBasicTypeList(field.Value, false).Contains(componentDefinition.BasicType)) return false;
                                }
                                else
                                {
                                    FieldDefinition componentDefinitionChild = specificationDefinition.GetField(componentDefinition.FieldReferences[0].DataType);
                                    if (componentDefinitionChild != null)
                                    {
                                        if (!SpecificationDefinitionUtil.GetElementBasicTypeList(field.Value, false).Contains(componentDefinitionChild.BasicType)) return false;
                                    }
                                }
                            }
                        }

                        else
                        {
                            // A definition without references is compared with its own BasicType.
                            if (!SpecificationDefinitionUtil.GetElementBasicTypeList(field.Value, false).Contains(fieldDefinition.BasicType)) return false;
                        }
                    }
                    // Reached by every path that did not return false, including an empty field.
                    return true;
                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }
            else
            {
                return false;
            }


        }

        /// <summary>
        /// The same rules one level down: subcomponent i needs reference i and its value must fit
        /// that reference's basic type, and leftover references with Min '1' fail; a component
        /// without subcomponents compares its value with the first reference's type or, with no
        /// references, its own. Null arguments return false and an empty component passes.
        /// </summary>
        public static bool ValidateComponentWithDataTypeStructure(Component component, FieldDefinition componentDefinition, SpecificationDefinition specificationDefinition)
        {
            if (component != null && componentDefinition != null && specificationDefinition != null)
            {
                try
                {
                    if (component.SubComponents != null && component.SubComponents.Count > 0)
                    {
                        if (componentDefinition.FieldReferences == null || componentDefinition.FieldReferences.Count <= 0)
                        {
                            return false;
                        }

                        int i = 0;


                        //SubComponent is a terminal just compare Termial to component data
                        while (component.SubComponents.Count > i)
                        {
                            // More subcomponents than references fail at once.
                            if (componentDefinition.FieldReferences.Count <= i)
                            {
                                return false;
                            }
                            FieldDefinition subComponentDefinition = specificationDefinition.GetField(componentDefinition.FieldReferences[i].DataType);
                            // An unresolved data type skips the check for that subcomponent;
                            // subcomponents are compared only by basic type, with no further
                            // nesting.
                            if (subComponentDefinition != null && !SpecificationDefinitionUtil.GetElementBasicTypeList(component.SubComponents[i].Value, false).Contains(subComponentDefinition.BasicType)) return false;

                            i++;

                        }

                        while (i < componentDefinition.FieldReferences.Count)
                        {
                            // Make sure the optional Fields (except last one) are optional which will set it valid
                            if (componentDefinition.FieldReferences[i].Min == "1")
                            {
                                return false;
                            }
                            i++;
                        }

                    }
                    else if (!component.IsEmptyOrContainsNullValue)
                    {
                        // With references, only the first reference's type is compared; the value
                        // is not split further.
                        if (componentDefinition.FieldReferences != null && componentDefinition.FieldReferences.Count > 0)
                        {
                            //Note that the message does not contain the XsdDataType and the xsdbasictype is set during datastructure instantiation

                            FieldDefinition componentDefinitionChild = specificationDefinition.GetField(componentDefinition.FieldReferences[0].DataType);
                            if (componentDefinitionChild != null && !SpecificationDefinitionUtil.GetElementBasicTypeList(component.Value, false).Contains(componentDefinitionChild.BasicType)) return false;

                        }
                        else
                        {
                            if (!SpecificationDefinitionUtil.GetElementBasicTypeList(component.Value, false).Contains(componentDefinition.BasicType)) return false;
                        }
                    }
                    return true;
                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }
            else
            {
                return false;
            }
        }
        #endregion

        #region Find matching characters
        /// <summary>
        /// Finds the zero-based messagePositionInBatch-th message inside stringContent and returns
        /// its text, with indexStart and indexEnd bounding it; offsets count one character per line
        /// terminator. Messages are delimited by lines whose first field is the first-segment name
        /// or, when no such line exists, by every line matching the segment pattern. Without a
        /// match the result is empty.
        /// </summary>
        public static string FindMessageInString(Message.Message messageToFind, string stringContent, int messagePositionInBatch, out int indexStart, out int indexEnd)
        {
            indexStart = -1;
            indexEnd = -1;

            if (messageToFind != null && messageToFind.Segments != null && messageToFind.Segments.Count > 0)
            {
                try
                {

                    // Two readers over the same text: the first only decides whether any
                    // first-segment line exists, the second does the positional scan.
                    StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(stringContent.ToString())));
                    StreamReader sr2 = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(stringContent.ToString())));
                    string line;
                    // Ends true when any line's first part equals the first-segment name, which
                    // switches the boundary test of the second scan.
                    bool firstMSHsegmentFound = false;
                    bool isFoundMessage = false;
                    int messagePosition = 0;
                    int segmentFoundCounter = 0;

                    StringBuilder sb = new StringBuilder();
                    StringBuilder sb2 = new StringBuilder();

                    string regexSegmentNameFormat = _regexSegmentNameFormatBase;
                    // The message's own delimiters are used when set, the defaults otherwise.
                    string fieldDelimiter = (!string.IsNullOrEmpty(messageToFind.FieldDelimiter)) ? messageToFind.FieldDelimiter : DefaultFieldDelimiter;
                    string escapeDelimiter = (!string.IsNullOrEmpty(messageToFind.EscapeDelimiter)) ? messageToFind.EscapeDelimiter : DefaultEscapeDelimiter;


                    // The escaped pipe in the pattern is replaced with the message's field
                    // delimiter so the fallback boundary test matches its lines.
                    if (!fieldDelimiter.Equals(DefaultFieldDelimiter))
                    {
                        regexSegmentNameFormat = _regexSegmentNameFormatBase.Replace("\\|", fieldDelimiter);
                    }

                    // Skips lines until a first-segment line and stops at the first other line
                    // after it.
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (line.GetSplitStringWithEscapeCharacter(fieldDelimiter[0], escapeDelimiter[0])[0].Equals(_namFirstSegmentName))
                        {
                            firstMSHsegmentFound = true;
                        }
                        else if (!firstMSHsegmentFound)
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }



                    // Offsets are built by appending each line plus one newline, so a content with
                    // two-character terminators gives shifted positions.
                    while ((line = sr2.ReadLine()) != null)
                    {
                        // A boundary is a first-segment line or, when the content has none, any
                        // line matching the segment pattern.
                        if (line.GetSplitStringWithEscapeCharacter(fieldDelimiter[0], escapeDelimiter[0])[0].Equals(_namFirstSegmentName) || (!firstMSHsegmentFound && Regex.Match(line, regexSegmentNameFormat).Success))
                        {
                            // Lines before the target go into sb so its length is the target's
                            // start offset; target lines go into sb2.
                            if (messagePosition == messagePositionInBatch)
                            {
                                // Firstsegment found 
                                indexStart = sb.Length;
                                segmentFoundCounter++;
                                isFoundMessage = true;
                                sb2.Append(line).Append("\n");
                            }
                            else
                            {
                                // Each boundary before the target advances the zero-based counter;
                                // the boundary line itself belongs to the text before the target.
                                messagePosition++;
                                sb.Append(line).Append("\n");
                            }

                        }
                        else if (!isFoundMessage)
                        {
                            sb.Append(line).Append("\n");
                        }
                        else
                        {
                            // After the target starts, every following line counts toward its
                            // segments, blank ones included.
                            segmentFoundCounter++;
                            sb2.Append(line).Append("\n");
                        }


                        // The scan stops as soon as as many lines as the message has segments have
                        // been collected.
                        if (isFoundMessage && segmentFoundCounter == messageToFind.Segments.Count)
                        {
                            // we reach the last segment of the message to find, return all the message
                            indexEnd = sb.Length + sb2.Length;

                            // The length is sb2's length, reduced by one when it would run past
                            // the content, which happens when the last line had no terminator;
                            // e.g. lines 'A' and 'B' give 4 but only 3 characters remain in
                            // 'A\nB'.
                            return stringContent.Substring(indexStart, (((indexEnd - indexStart) <= (stringContent.Length - indexStart)) ? (indexEnd - indexStart) : (indexEnd - indexStart - 1)));
                        }

                    }
                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }

            // Also returned when messageToFind has no segments; indexStart may already be set
            // while indexEnd is still -1.
            return string.Empty;
        }

        /// <summary>
        /// Returns the content of the first segment that correspond to the given parameter in the given content.
        /// And returns the start and end position of that segment in the content
        /// </summary>
        /// <param name="segmentToFind">segment to find</param>
        /// <param name="stringContent">string to find the segment in</param>
        /// <param name="segmentPositionInMessage">segment to find position (starting from 0) in message</param>
        /// <param name="indexStart">[OUT] segment found first character position in content</param>
        /// <param name="indexEnd">[OUT] segment found last character position in content</param>
        /// <returns></returns>
        public static string FindSegmentInString(Message.Segment segmentToFind, string stringContent, int segmentPositionInMessage, string fieldDelimiter, string escapeDelimiter, out int indexStart, out int indexEnd)
        {
            // Returns line number segmentPositionInMessage (zero-based) of stringContent with its
            // offsets, counting one character per earlier terminator; e.g. 'AB\nCDE\nF' with
            // position 1 gives 'CDE', 3 and 5. Only line order matters; an out-of-range position
            // returns an empty string with both indexes -1.
            indexStart = -1;
            indexEnd = -1;

            try
            {
                StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(stringContent.ToString())));
                string line;
                int segmentPositionInMessageTemp = 0;

                StringBuilder sb = new StringBuilder();

                fieldDelimiter = (!string.IsNullOrEmpty(fieldDelimiter)) ? fieldDelimiter : DefaultFieldDelimiter;


                while ((line = sr.ReadLine()) != null)
                {
                    // Every earlier line adds its length plus one to sb, whatever its content.
                    if (segmentPositionInMessageTemp < segmentPositionInMessage)
                    {
                        sb.Append(line).Append("\n");
                        segmentPositionInMessageTemp++;
                    }
                    else
                    {

                        indexStart = sb.Length;
                        // For an empty line indexEnd ends up one less than indexStart.
                        indexEnd = indexStart + line.Length - 1;

                        return line;
                    }
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the content of the first field in the segment string that correspond to the given parameter in the given segment.
        /// And returns the start and end position of that field in the segment content
        /// </summary>
        /// <param name="fieldToFind">field to find</param>
        /// <param name="stringContent">segment string to find the field in</param>
        /// <param name="fieldPositionInSegment">field to find position (starting from 0) in segment</param>
        /// <param name="indexStart">[OUT] field found first character position in segment content</param>
        /// <param name="indexEnd">[OUT] field found last character position in segment content</param>
        /// <returns></returns>
        public static string FindFieldInString(Message.Field fieldToFind, string stringContent, int fieldPositionInSegment, string fieldDelimiter, string repeatDelimiter, string escapeDelimiter, out int indexStart, out int indexEnd)
        {
            // Walks field parts and their repetitions, counting each repetition as one position,
            // and rebuilds the preceding text in sb to get the offset. For the first-segment name,
            // position 0 is the field delimiter itself and position 1 the encoding part, kept
            // whole. Example: 'ABC|a~b|c' gives 'a' at 4, 'b' at 6 and 'c' at 8; 'NNN|enc|a' with
            // the first-segment name gives positions 0, 1, 2 at 3, 4, 8.
            fieldDelimiter = (!string.IsNullOrEmpty(fieldDelimiter)) ? fieldDelimiter : DefaultFieldDelimiter;
            repeatDelimiter = (!string.IsNullOrEmpty(repeatDelimiter)) ? repeatDelimiter : DefaultRepeatDelimiter;
            escapeDelimiter = (!string.IsNullOrEmpty(escapeDelimiter)) ? escapeDelimiter : DefaultEscapeDelimiter;

            indexStart = -1;
            indexEnd = -1;

            try
            {
                int fieldPositionInSegmentTemp = 0;
                int fieldIndex = 1;

                StringBuilder sb = new StringBuilder();

                // Element 0 is taken as the segment name and starts the offset text.
                var splitStringSplitFieldDelimiter = stringContent.GetSplitStringWithEscapeCharacter(fieldDelimiter[0], escapeDelimiter[0]);
                string segmentName = splitStringSplitFieldDelimiter[0];

                sb.Append(splitStringSplitFieldDelimiter[0]);

                // When the target lies past the last repetition the loop ends and an empty string
                // with -1 indexes is returned.
                while (fieldIndex < splitStringSplitFieldDelimiter.Length)
                {
                    // The encoding part of a first segment is not split on the repeat character.
                    var fieldSplit = (segmentName.Equals(_namFirstSegmentName) && fieldIndex == 1)
                        ? new string[] { splitStringSplitFieldDelimiter[fieldIndex] }
                        : splitStringSplitFieldDelimiter[fieldIndex].GetSplitStringWithEscapeCharacter(repeatDelimiter[0], escapeDelimiter[0]);

                    int i = 0;
                    while (i < fieldSplit.Length)
                    {
                        if (fieldPositionInSegmentTemp < fieldPositionInSegment)
                        {
                            // The first repetition is preceded by the field delimiter and later
                            // ones by the repeat delimiter, reproducing the original text.
                            sb.Append((i == 0) ? fieldDelimiter : repeatDelimiter);
                            // For a first segment the first step appends only the delimiter
                            // without consuming a part, so the same part is revisited as position
                            // 1, and sb carries one extra character that stands in for the
                            // delimiter before the target.
                            if (!segmentName.Equals(_namFirstSegmentName) || fieldPositionInSegmentTemp != 0)
                            {
                                sb.Append(fieldSplit[i]);
                                i++;
                                fieldIndex = fieldIndex + ((i < fieldSplit.Length) ? 0 : 1);
                            }
                            fieldPositionInSegmentTemp++;
                        }
                        else
                        {
                            indexStart = sb.Length;
                            if (segmentName.Equals(_namFirstSegmentName))
                            {
                                // Position 0 of a first segment is the delimiter character at
                                // index 3, returned as a one-character range.
                                if (fieldPositionInSegmentTemp == 0)
                                {
                                    indexEnd = indexStart;
                                    return fieldDelimiter;
                                }
                            }
                            else
                            {
                                // For other segments the target's own leading delimiter is not in
                                // sb yet, so one is added.
                                indexStart = indexStart + 1;
                            }

                            // An empty part is treated as one character long, so indexEnd equals
                            // indexStart.
                            indexEnd = indexStart + ((fieldSplit[i].Length > 0) ? fieldSplit[i].Length : 1) - 1;

                            return fieldSplit[i];
                        }
                    }
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the content of the first component in the field string that correspond to the given parameter in the given field.
        /// And returns the start and end position of that component in the field content
        /// </summary>
        /// <param name="componentToFind">component to find</param>
        /// <param name="stringContent">field string to find the component in</param>
        /// <param name="componentPositionInField">component to find position (starting from 0) in field</param>
        /// <param name="indexStart">[OUT] component found first character position in field content</param>
        /// <param name="indexEnd">[OUT] component found last character position in field content</param>
        /// <returns></returns>
        public static string FindComponentInString(Message.Component componentToFind, string stringContent, int componentPositionInField, string componentDelimiter, string escapeDelimiter, out int indexStart, out int indexEnd)
        {
            // Returns component componentPositionInField (zero-based) of the field text with
            // offsets inside that text; e.g. 'a^bc^d' with '^' and position 1 gives 'bc' from 2 to
            // 3. An empty component gives indexEnd equal to indexStart; a position past the last
            // component returns an empty string with -1 offsets.
            componentDelimiter = (!string.IsNullOrEmpty(componentDelimiter)) ? componentDelimiter : DefaultComponentDelimiter;
            escapeDelimiter = (!string.IsNullOrEmpty(escapeDelimiter)) ? escapeDelimiter : DefaultEscapeDelimiter;

            indexStart = -1;
            indexEnd = -1;

            try
            {
                int componentPositionInFieldTemp = 0;

                StringBuilder sb = new StringBuilder();

                var splitStringSplitComponentDelimiter = stringContent.GetSplitStringWithEscapeCharacter(componentDelimiter[0], escapeDelimiter[0]);

                while (componentPositionInFieldTemp < splitStringSplitComponentDelimiter.Length)
                {
                    if (componentPositionInFieldTemp < componentPositionInField)
                    {
                        // The delimiter goes before every component except the first, so sb
                        // mirrors the original text up to the target.
                        if (componentPositionInFieldTemp > 0)
                        {
                            sb.Append(componentDelimiter);
                        }
                        sb.Append(splitStringSplitComponentDelimiter[componentPositionInFieldTemp]);
                        componentPositionInFieldTemp++;
                    }
                    else
                    {
                        if (componentPositionInFieldTemp > 0)
                        {
                            sb.Append(componentDelimiter);
                        }
                        // The delimiter in front of the target has been appended, so sb's length
                        // is the target's first character.
                        indexStart = sb.Length;
                        indexEnd = indexStart + ((splitStringSplitComponentDelimiter[componentPositionInFieldTemp].Length > 0) ? splitStringSplitComponentDelimiter[componentPositionInFieldTemp].Length : 1) - 1;

                        return splitStringSplitComponentDelimiter[componentPositionInFieldTemp];
                    }
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
            }

            return string.Empty;
        }


        /// <summary>
        /// Returns the content of the first subcomponent in the component string that correspond to the given parameter in the given component.
        /// And returns the start and end position of that subcomponent in the component content
        /// </summary>
        /// <param name="subComponentToFind">subcomponent to find</param>
        /// <param name="stringContent">component string to find the subcomponent in</param>
        /// <param name="subComponentPositionInField">subcomponent to find position (starting from 0) in component</param>
        /// <param name="indexStart">[OUT] subcomponent found first character position in component content</param>
        /// <param name="indexEnd">[OUT] subcomponent found last character position in component content</param>
        /// <returns></returns>
        public static string FindSubComponentInString(Message.SubComponent subComponentToFind, string stringContent, int subComponentPositionInField, string subComponentDelimiter, string escapeDelimiter, out int indexStart, out int indexEnd)
        {
            // The same walk one level down; e.g. 'x&yz' with '&' and position 1 gives 'yz' from 2
            // to 3, and a position past the last subcomponent returns an empty string with -1
            // offsets.
            subComponentDelimiter = !string.IsNullOrEmpty(subComponentDelimiter) ? subComponentDelimiter : DefaultSubComponentDelimiter;
            escapeDelimiter = !string.IsNullOrEmpty(escapeDelimiter) ? escapeDelimiter : DefaultEscapeDelimiter;

            indexStart = -1;
            indexEnd = -1;

            try
            {
                int subComponentPositionInFieldTemp = 0;

                StringBuilder sb = new StringBuilder();

                var splitStringSplitSubComponentDelimiter = stringContent.GetSplitStringWithEscapeCharacter(subComponentDelimiter[0], escapeDelimiter[0]);

                while (subComponentPositionInFieldTemp < splitStringSplitSubComponentDelimiter.Length)
                {
                    if (subComponentPositionInFieldTemp < subComponentPositionInField)
                    {
                        if (subComponentPositionInFieldTemp > 0)
                        {
                            sb.Append(subComponentDelimiter);
                        }
                        sb.Append(splitStringSplitSubComponentDelimiter[subComponentPositionInFieldTemp]);
                        subComponentPositionInFieldTemp++;
                    }
                    else
                    {
                        if (subComponentPositionInFieldTemp > 0)
                        {
                            sb.Append(subComponentDelimiter);
                        }
                        // sb already includes the delimiter in front of the target, so its length
                        // is the target's first character.
                        indexStart = sb.Length;
                        indexEnd = indexStart + ((splitStringSplitSubComponentDelimiter[subComponentPositionInFieldTemp].Length > 0) ? splitStringSplitSubComponentDelimiter[subComponentPositionInFieldTemp].Length : 1) - 1;

                        return splitStringSplitSubComponentDelimiter[subComponentPositionInFieldTemp];
                    }
                }
            }
            catch (OutOfMemoryException exc)
            {
                ErrorUtil.LogError(exc);
                throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
            }
            return string.Empty;
        }

        /// <summary>
        /// return selected segment in messages
        /// </summary>
        /// <param name="messageList">list of message</param>
        /// <param name="content">string message content</param>
        /// <param name="startPosition">selected start position to find segment</param>
        /// <param name="endPosition">selected end position to find segment</param>
        /// <param name="index">segment found position in list of segment</param>
        /// <returns>selected segments</returns>
        public static List<Message.Segment> GetSelectedSegmentsInMessages(List<Message.Message> messageList, string content, ref int startPosition, ref int endPosition, out int index)
        {
            // Maps a character range in content back to segments, pairing the n-th segment line
            // with the n-th segment of the flattened list. Reaching a segment line that starts
            // beyond startPosition selects the segment before it, which spans the start; the scan
            // returns once a line starts beyond endPosition, and the last segment is added after
            // the loop. Example: valid lines 'AAA|x', 'BBB|y', 'CCC|z' at 0, 6, 12 with range 8 to
            // 9 select BBB, set index 1 and rebase the range to 2 to 3.
            List<Message.Segment> selectedSegments = null;
            // Never null, so the null check below only depends on messageList.
            List<Message.Segment> allSegmentList = GetAllSegmentFromMessageList(messageList);
            index = -1;

            int oldStartPosition = startPosition;
            int oldEndPosition = endPosition;

            if (messageList != null && allSegmentList != null)
            {
                try
                {
                    // A non-null list is returned whenever messageList is given, even when nothing
                    // is selected.
                    selectedSegments = new List<Segment>();

                    string line;
                    int segmentCounter = 0;
                    int segmentFoundPosition = -1;

                    int contentLengthUpToNow = 0;

                    string regexSegmentNameFormat = _regexSegmentNameFormatBase;

                    using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(content))))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Leading whitespace is ignored for classification, but offsets still
                            // use the untrimmed line length.
                            string newLine = line.TrimStart();

                            if (!string.IsNullOrEmpty(newLine))
                            {

                                if (newLine.Length >= 3)
                                {
                                    string segmentName = newLine.Substring(0, 3);

                                    if (newLine.Length > 3)
                                    {
                                        // We check if the first segment is MSH OR we found a new correct segment in message


                                        if (segmentName.Equals(_namFirstSegmentName) || (selectedSegments.Count == 0 && Regex.Match(newLine, _regexSegmentThreeFirstCharacter).Success))
                                        {


                                            // We select the fieldDelimiter for the MSH segment or for the first message segment if it's not MSH (eanonimous fieldDelimiter)
                                            if (!newLine[3].Equals('|'))
                                            {
                                                // The segment pattern follows the fourth character
                                                // of first-segment lines, and of the first
                                                // recognisable segment while nothing is selected
                                                // yet; this character is not escaped.
                                                regexSegmentNameFormat = _regexSegmentNameFormatBase.Replace("\\|", newLine[3].ToString());
                                            }
                                            else
                                            {
                                                // Select the default fieldDelimiter config
                                                regexSegmentNameFormat = _regexSegmentNameFormatBase;
                                            }

                                        }

                                    }




                                    // Only lines passing both tests are numbered, so the counter
                                    // keeps in step with the parsed segment list.
                                    if (!Regex.Match(segmentName, _regexHeaderFooterSegmentName).Success && Regex.Match(newLine, regexSegmentNameFormat).Success)
                                    {
                                        segmentCounter++;

                                        segmentFoundPosition = contentLengthUpToNow;
                                        if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow > oldStartPosition)
                                        {

                                            // Index segmentCounter - 2 is the segment before the
                                            // current line; the first line alone selects index 0
                                            // when the list has more than one segment.
                                            if ((segmentCounter - 2) >= 0 && allSegmentList.Count > (segmentCounter - 2) || (segmentCounter == 1 && allSegmentList.Count > 1))
                                            {
                                                // index keeps the position of the first selected
                                                // segment only.
                                                index = (index == -1) ? (((segmentCounter - 2) >= 0) ? (segmentCounter - 2) : 0) : index;
                                                selectedSegments.Add(allSegmentList[(((segmentCounter - 2) >= 0) ? (segmentCounter - 2) : 0)]);
                                            }
                                        }

                                        // we already have selected the good segment, return
                                        if (oldStartPosition != -1 && oldEndPosition != -1 && contentLengthUpToNow > oldEndPosition)
                                        {
                                            // The previous segment has already been added, so the
                                            // range is fully covered when the scan returns here.
                                            return selectedSegments;
                                        }

                                        // When the range start lies on this line, the ref
                                        // positions are rebased to this segment's start.
                                        if (oldStartPosition != -1 && oldEndPosition != -1 && contentLengthUpToNow <= oldStartPosition && contentLengthUpToNow + line.Length >= oldStartPosition)
                                        {
                                            //trim tail
                                            startPosition = startPosition - segmentFoundPosition;
                                            endPosition = endPosition - segmentFoundPosition;
                                        }
                                    }
                                }
                            }

                            // One character per terminator is assumed for every line, blank ones
                            // included.
                            contentLengthUpToNow += line.Length + 1;
                        }
                    }
                    //flag to say if continue scanning for segment or not
                    if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow > oldStartPosition)
                    {
                        //last segment has not been handled in the loop
                        if ((segmentCounter - 1) >= 0 && allSegmentList.Count > (segmentCounter - 1))
                        {
                            // The last segment has no later line to trigger its selection, so it
                            // is added here when the range starts before the end of the content.
                            index = (index == -1) ? segmentCounter - 1 : index;
                            selectedSegments.Add(allSegmentList[(segmentCounter - 1)]);
                        }
                    }


                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }

            return selectedSegments;
        }

        /// <summary>
        /// return selected fields in segments
        /// </summary>
        /// <param name="segmentList">list of segment</param>
        /// <param name="content">content of the messages composing the segments</param>
        /// <param name="startPosition">selected start position to find field</param>
        /// <param name="endPosition">selected end position to find field</param>
        /// <param name="index">field found position in list of fields</param>
        /// <returns>selected fields</returns>
        public static List<Message.Field> GetSelectedFieldsInSegments(List<Message.Segment> segmentList, string content, char fieldDelimiter, char repeatDelimiter, char escapeDelimiter, ref int startPosition, ref int endPosition, out int index)
        {
            // Field-level version of the segment selection: each repetition on a segment line
            // counts as one field, matched in order to the flattened field list, and reaching a
            // field past startPosition selects the one before it. On first-segment lines the name
            // slot stands for the delimiter field at offset 3 and the encoding part is kept whole,
            // matching how ProcessSegment numbers those fields. Example: for 'ABC|a|b' the fields
            // start at 4 and 6.
            List<Message.Field> selectedFields = null;
            List<Message.Field> allFieldList = GetAllFieldFromSegmentList(segmentList);
            index = -1;

            int oldStartPosition = startPosition;
            int oldEndPosition = endPosition;

            if (segmentList != null && allFieldList != null)
            {
                try
                {
                    selectedFields = new List<Field>();

                    string line;
                    int fieldCounter = 0;
                    int fieldFoundPosition = -1;
                    int contentLengthUpToNow = 0;

                    string regexSegmentNameFormat = _regexSegmentNameFormatBase;

                    // The segment pattern is built once from the given delimiter instead of being
                    // taken from the lines.
                    if (!fieldDelimiter.Equals('|'))
                    {
                        regexSegmentNameFormat = _regexSegmentNameFormatBase.Replace("\\|", fieldDelimiter.ToString());
                    }

                    using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(content))))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            if (!string.IsNullOrEmpty(line))
                            {
                                // Lines that are not selectable segments only advance the offset
                                // by their length.
                                if (line.Length >= 3 && !Regex.Match(line.Substring(0, 3), _regexHeaderFooterSegmentName).Success && Regex.Match(line, regexSegmentNameFormat).Success)
                                {

                                    string[] splitByFieldDelimiter = line.GetSplitStringWithEscapeCharacter(fieldDelimiter, escapeDelimiter);
                                    List<string> allFieldsOfSegment = new List<string>();
                                    for (int i = 0; i < splitByFieldDelimiter.Length; i++)
                                    {

                                        // The encoding part of a first-segment line is kept whole
                                        // instead of being split on the repeat character.
                                        if (i == 1 && _namFirstSegmentName.Equals(line.Substring(0, 3)))
                                        {
                                            allFieldsOfSegment.Add(splitByFieldDelimiter[i]);

                                        }
                                        else
                                        {
                                            foreach (string fieldSplit in splitByFieldDelimiter[i].GetSplitStringWithEscapeCharacter(repeatDelimiter, escapeDelimiter))
                                            {
                                                allFieldsOfSegment.Add(fieldSplit);
                                            }
                                        }
                                    }

                                    for (int i = 0; i < allFieldsOfSegment.Count; i++)
                                    {
                                        // The name of other segments is skipped, but on a
                                        // first-segment line that contains the delimiter, element
                                        // 0 stands for the delimiter field.
                                        if (i > 0 || (_namFirstSegmentName.Equals(line.Substring(0, 3)) && line.Contains(fieldDelimiter)))
                                        {
                                            fieldCounter++;
                                            // Adds one for the separator in front of every element
                                            // except the name and, on first-segment lines, the
                                            // encoding part, whose separator was counted with
                                            // element 0.
                                            fieldFoundPosition = (contentLengthUpToNow) + ((i > 1 || (!_namFirstSegmentName.Equals(line.Substring(0, 3)) && i > 0)) ? 1 : 0);
                                            if (_namFirstSegmentName.Equals(line.Substring(0, 3)) && i == 0)
                                            {
                                                fieldFoundPosition = 3;
                                            }

                                            if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow >= oldStartPosition)
                                            {
                                                // A start inside the name of a non-first segment
                                                // does not select the previous line's last field:
                                                // the first field only triggers a selection when the
                                                // offset three characters back is at or after
                                                // startPosition.
                                                if (i != 1 || _namFirstSegmentName.Equals(line.Substring(0, 3)) || (contentLengthUpToNow - 3) >= oldStartPosition)
                                                {
                                                    // As for segments, index fieldCounter - 2 is the
                                                    // field before the current one.
                                                    if ((fieldCounter - 2) >= 0 && allFieldList.Count > (fieldCounter - 2))
                                                    {
                                                        index = (index == -1) ? (((fieldCounter - 2) >= 0) ? (fieldCounter - 2) : 0) : index;
                                                        selectedFields.Add(allFieldList[(((fieldCounter - 2) >= 0) ? (fieldCounter - 2) : 0)]);
                                                    }
                                                }
                                            }

                                            // Returns once the offset reaches endPosition, after
                                            // the field before it has been added.
                                            if (oldStartPosition != -1 && oldEndPosition != -1 && contentLengthUpToNow >= oldEndPosition)
                                            {
                                                return selectedFields;
                                            }

                                            if (oldStartPosition != -1 && oldEndPosition != -1)
                                            {
                                                int newPositionForFind = (contentLengthUpToNow) + ((i > 1 || (!_namFirstSegmentName.Equals(line.Substring(0, 3)) && i > 0)) ? 1 : 0);
                                                // When the range start lies within this field, the
                                                // ref positions are rebased to the field's start.
                                                if (newPositionForFind <= oldStartPosition && (newPositionForFind + allFieldsOfSegment[i].Length) >= oldStartPosition)
                                                {
                                                    startPosition = startPosition - fieldFoundPosition;
                                                    endPosition = endPosition - fieldFoundPosition;
                                                }
                                            }

                                        }

                                        // Advances past the separator and the element; the extra
                                        // one after element 0 of a first-segment line accounts for
                                        // the delimiter that follows the name.
                                        contentLengthUpToNow += (((i > 1 || (!_namFirstSegmentName.Equals(line.Substring(0, 3)) && i > 0)) ? 1 : 0) + allFieldsOfSegment[i].Length);
                                        contentLengthUpToNow += (i == 0 && _namFirstSegmentName.Equals(line.Substring(0, 3)) && line.Contains(fieldDelimiter)) ? 1 : 0;
                                    }
                                }
                                else
                                {
                                    contentLengthUpToNow += line.Length;
                                }
                            }

                            // One more for the line terminator, for every line.
                            contentLengthUpToNow++;
                        }
                    }
                    //flag to say if continue scanning for field or not
                    if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow >= oldStartPosition)
                    {
                        //last field has not been handled in the loop
                        if (fieldCounter - 1 >= 0 && allFieldList.Count > (fieldCounter - 1))
                        {
                            // The last field has no later field to trigger its selection, so it is
                            // added here when the range starts before the end of the content.
                            index = (index == -1) ? (fieldCounter - 1) : index;
                            selectedFields.Add(allFieldList[(fieldCounter - 1)]);
                        }
                    }

                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }

            return selectedFields;
        }


        /// <summary>
        /// return selected components in fields
        /// </summary>
        /// <param name="fieldList">list of field</param>
        /// <param name="content">content of the messages composing the fields</param>
        /// <param name="startPosition">selected start position to find component</param>
        /// <param name="endPosition">selected end position to find component</param>
        /// <param name="index">component found position in list of components</param>
        /// <returns>selected components</returns>
        public static List<Message.Component> GetSelectedComponentsInFields(List<Message.Field> fieldList, string content, char fieldDelimiter, char repeatDelimiter, char componentDelimiter, char escapeDelimiter, ref int startPosition, ref int endPosition, out int index)
        {
            // Component-level selection over the same line walk: each repetition is split on the
            // component character and every part counts as one component, matched in order to the
            // flattened component list. Lines that are not segments are split too, element 0
            // included. Example: 'ABC|a^b|c', with ABC not the first-segment name, puts components
            // at 4, 6 and 8; reaching a component past startPosition selects the one before it.
            List<Message.Component> selectedComponents = null;
            List<Message.Component> allComponentList = GetAllComponentFromFieldList(fieldList);
            index = -1;

            int oldStartPosition = startPosition;
            int oldEndPosition = endPosition;

            if (fieldList != null && allComponentList != null)
            {
                try
                {
                    selectedComponents = new List<Component>();

                    string line;
                    int componentCounter = 0;
                    int componentFoundPosition = -1;
                    int contentLengthUpToNow = 0;

                    string regexSegmentNameFormat = _regexSegmentNameFormatBase;

                    using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(content))))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            // The line is split into fields even when it is not a selectable
                            // segment, since such lines also contribute components.
                            string[] splitByFieldDelimiter = line.GetSplitStringWithEscapeCharacter(fieldDelimiter, escapeDelimiter);

                            List<string> allFieldsOfSegment = new List<string>();
                            bool isFirstSegment = (line.Length >= 3 && _namFirstSegmentName.Equals(line.Substring(0, 3)));
                            // Uses the base pattern whatever the fieldDelimiter argument is.
                            bool isSegmentErgoSelectable = (!string.IsNullOrEmpty(line) && line.Length >= 3 && !Regex.Match(line.Substring(0, 3), _regexHeaderFooterSegmentName).Success && Regex.Match(line, regexSegmentNameFormat).Success);

                            for (int i = 0; i < splitByFieldDelimiter.Length; i++)
                            {


                                if (i == 1 && isFirstSegment)
                                {
                                    allFieldsOfSegment.Add(splitByFieldDelimiter[i]);
                                }
                                else
                                {
                                    foreach (string fieldSplit in splitByFieldDelimiter[i].GetSplitStringWithEscapeCharacter(repeatDelimiter, escapeDelimiter))
                                    {
                                        allFieldsOfSegment.Add(fieldSplit);
                                    }
                                }
                            }

                            for (int i = 0; i < allFieldsOfSegment.Count; i++)
                            {

                                // The name of a selectable non-first segment is skipped; every
                                // other element is split into components.
                                if (i > 0 || !isSegmentErgoSelectable || (isFirstSegment && line.Contains(fieldDelimiter)))
                                {
                                    //field selected but ther eneed to be go throught them, since some fields consists of many componetns

                                    string[] fieldSplitByComponentDelimiter = allFieldsOfSegment[i].GetSplitStringWithEscapeCharacter(componentDelimiter, escapeDelimiter);

                                    for (int j = 0; j < fieldSplitByComponentDelimiter.Length; j++)
                                    {
                                        componentCounter++;
                                        // Adds one for the separator in front of every part except
                                        // the first part of element 0.
                                        componentFoundPosition = (contentLengthUpToNow) + ((j > 0 || i > 0) ? 1 : 0);
                                        // Uses the found position, so a component whose text
                                        // starts after startPosition selects the one before it.
                                        if ((oldStartPosition == -1 && oldEndPosition == -1) || componentFoundPosition > oldStartPosition)
                                        {
                                            if ((componentCounter - 2) >= 0 && allComponentList.Count > (componentCounter - 2))
                                            {
                                                index = (index == -1) ? (((componentCounter - 2) >= 0) ? (componentCounter - 2) : 0) : index;
                                                selectedComponents.Add(allComponentList[(((componentCounter - 2) >= 0) ? (componentCounter - 2) : 0)]);
                                            }
                                        }

                                        // Returns once a component starts after endPosition.
                                        if (oldStartPosition != -1 && oldEndPosition != -1 && componentFoundPosition > oldEndPosition)
                                        {
                                            return selectedComponents;
                                        }

                                        if (oldStartPosition != -1 && oldEndPosition != -1)
                                        {
                                            // When the range start lies within this component, the
                                            // ref positions are rebased to its start.
                                            int newPositionForFind = (contentLengthUpToNow) + ((j > 0 || i > 0) ? 1 : 0);
                                            if (newPositionForFind <= oldStartPosition && (newPositionForFind + fieldSplitByComponentDelimiter[j].Length) >= oldStartPosition)
                                            {
                                                startPosition = startPosition - componentFoundPosition;
                                                endPosition = endPosition - componentFoundPosition;
                                            }
                                        }

                                        // Advances by the part length plus a separator: the field
                                        // separator for the first part of an element other than
                                        // the name (and the encoding part on first-segment lines),
                                        // the component separator for later parts.
                                        contentLengthUpToNow += (((j == 0 && (i > 1 || (!isFirstSegment && i > 0))) ? 1 : 0) + ((j > 0) ? 1 : 0) + fieldSplitByComponentDelimiter[j].Length);
                                    }

                                }
                                else
                                {
                                    // Skipped name elements only advance the offset by their
                                    // length.
                                    contentLengthUpToNow += (((i > 1 || (!isFirstSegment && i > 0)) ? 1 : 0) + allFieldsOfSegment[i].Length);
                                    contentLengthUpToNow += (i == 0 && isFirstSegment && line.Contains(fieldDelimiter)) ? 1 : 0;
                                }


                            }

                            // One more for the line terminator.
                            contentLengthUpToNow++;
                        }
                    }

                    //flag to say if continue scanning for component or not
                    if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow > oldStartPosition)
                    {
                        //last component has not been handled in the loop
                        if (componentCounter - 1 >= 0 && allComponentList.Count > (componentCounter - 1))
                        {
                            // The last component is added here when the range starts before the
                            // end of the content.
                            index = (index == -1) ? (componentCounter - 1) : index;
                            selectedComponents.Add(allComponentList[(componentCounter - 1)]);
                        }
                    }

                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }

            return selectedComponents;
        }


        /// <summary>
        /// return selected subcomponents in components
        /// </summary>
        /// <param name="componentList">list of component</param>
        /// <param name="content">string message content</param>
        /// <param name="startPosition">selected start position to find subcomponent</param>
        /// <param name="endPosition">selected end position to find subcomponent</param>
        /// <param name="index">subcomponent found position in list of subcomponents</param>
        /// <returns>selected subcomponents</returns>
        public static List<Message.SubComponent> GetSelectedSubComponentsInComponents(List<Message.Component> componentList, string content, char fieldDelimiter, char repeatDelimiter, char componentDelimiter, char subComponentDelimiter, char escapeDelimiter, ref int startPosition, ref int endPosition, out int index)
        {
            // Subcomponent-level selection: each component part is split again on the subcomponent
            // character and every piece counts once, matched in order to the flattened
            // subcomponent list. Reaching a piece while the running offset is past startPosition
            // selects the piece before it, and the scan returns once the offset passes
            // endPosition.
            List<Message.SubComponent> selectedSubComponents = null;
            List<Message.SubComponent> allSubComponentList = GetAllSubComponentFromComponentList(componentList);
            index = -1;

            int oldStartPosition = startPosition;
            int oldEndPosition = endPosition;

            if (componentList != null && allSubComponentList != null)
            {
                try
                {
                    selectedSubComponents = new List<SubComponent>();

                    string line;
                    int componentCounter = 0;
                    int componentFoundPosition = -1;
                    int contentLengthUpToNow = 0;

                    string regexSegmentNameFormat = _regexSegmentNameFormatBase;

                    using (StreamReader sr = new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(content))))
                    {
                        while ((line = sr.ReadLine()) != null)
                        {
                            // Lines that are not selectable segments are still split, so their
                            // pieces are counted as well.
                            string[] splitByFieldDelimiter = line.GetSplitStringWithEscapeCharacter(fieldDelimiter, escapeDelimiter);

                            List<string> allFieldsOfSegment = new List<string>();
                            bool isFirstSegment = (line.Length >= 3 && _namFirstSegmentName.Equals(line.Substring(0, 3)));
                            // Uses the base pattern regardless of the fieldDelimiter argument.
                            bool isSegmentErgoSelectable = (!string.IsNullOrEmpty(line) && line.Length >= 3 && !Regex.Match(line.Substring(0, 3), _regexHeaderFooterSegmentName).Success && Regex.Match(line, regexSegmentNameFormat).Success);

                            for (int i = 0; i < splitByFieldDelimiter.Length; i++)
                            {


                                if (i == 1 && isFirstSegment)
                                {
                                    allFieldsOfSegment.Add(splitByFieldDelimiter[i]);
                                }
                                else
                                {
                                    foreach (string fieldSplit in splitByFieldDelimiter[i].GetSplitStringWithEscapeCharacter(repeatDelimiter, escapeDelimiter))
                                    {
                                        allFieldsOfSegment.Add(fieldSplit);
                                    }
                                }
                            }

                            for (int i = 0; i < allFieldsOfSegment.Count; i++)
                            {

                                // The same element filter as the component walk: only the name of
                                // a selectable non-first segment is skipped.
                                if (i > 0 || !isSegmentErgoSelectable || (isFirstSegment && line.Contains(fieldDelimiter)))
                                {
                                    //field selected but ther eneed to be go throught them, since some fields consists of many componetns

                                    string[] fieldSplitByComponentDelimiter = allFieldsOfSegment[i].GetSplitStringWithEscapeCharacter(componentDelimiter, escapeDelimiter);

                                    for (int j = 0; j < fieldSplitByComponentDelimiter.Length; j++)
                                    {

                                        // Each component part is split again, so a part without
                                        // the subcomponent character still counts as one piece.
                                        string[] fieldSplitBySubComponentDelimiter = fieldSplitByComponentDelimiter[j].GetSplitStringWithEscapeCharacter(subComponentDelimiter, escapeDelimiter);

                                        for (int k = 0; k < fieldSplitBySubComponentDelimiter.Length; k++)
                                        {

                                            componentCounter++;
                                            // The found position adds one only for pieces after
                                            // the first within a component.
                                            componentFoundPosition = (contentLengthUpToNow) + ((k > 0) ? 1 : 0);
                                            // Selection here compares the running offset, not the
                                            // found position, with startPosition.
                                            if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow > oldStartPosition)
                                            {
                                                if ((componentCounter - 2) >= 0 && allSubComponentList.Count > (componentCounter - 2))
                                                {
                                                    index = (index == -1) ? (((componentCounter - 2) >= 0) ? (componentCounter - 2) : 0) : index;
                                                    selectedSubComponents.Add(allSubComponentList[(((componentCounter - 2) >= 0) ? (componentCounter - 2) : 0)]);
                                                }
                                            }

                                            if (oldStartPosition != -1 && oldEndPosition != -1 && contentLengthUpToNow > oldEndPosition)
                                            {
                                                return selectedSubComponents;
                                            }

                                            if (oldStartPosition != -1 && oldEndPosition != -1)
                                            {
                                                // The rebase test adds one whenever i, j or k is
                                                // above zero, unlike the found position above.
                                                int newPositionForFind = (contentLengthUpToNow) + ((k > 0 || j > 0 || i > 0) ? 1 : 0);
                                                if (newPositionForFind <= oldStartPosition && (newPositionForFind + fieldSplitBySubComponentDelimiter[k].Length) >= oldStartPosition)
                                                {
                                                    startPosition = startPosition - componentFoundPosition;
                                                    endPosition = endPosition - componentFoundPosition;
                                                }
                                            }

                                            // Adds the piece length plus one for each separator
                                            // counted in front of it: a field separator on the
                                            // first component once the offset is past zero, a
                                            // component separator on later components, and a
                                            // subcomponent separator on later pieces.
                                            contentLengthUpToNow += (((j == 0 && contentLengthUpToNow > 0) ? 1 : 0) + ((j > 0) ? 1 : 0) + ((k > 0) ? 1 : 0) + fieldSplitBySubComponentDelimiter[k].Length);
                                        }
                                    }
                                }
                                else
                                {
                                    // Skipped elements only advance the offset, plus one for a
                                    // separator once the offset is past zero.
                                    contentLengthUpToNow += ((((i > 1 || !isFirstSegment) && contentLengthUpToNow > 0) ? 1 : 0) + allFieldsOfSegment[i].Length);
                                    contentLengthUpToNow += (i == 0 && isFirstSegment && line.Contains(fieldDelimiter)) ? 1 : 0;
                                }


                            }

                            contentLengthUpToNow++;
                        }
                    }

                    //flag to say if continue scanning for component or not
                    if ((oldStartPosition == -1 && oldEndPosition == -1) || contentLengthUpToNow > oldStartPosition)
                    {
                        //last component has not been handled in the loop
                        if (componentCounter - 1 >= 0 && allSubComponentList.Count > (componentCounter - 1))
                        {
                            // The last piece is added here when the range starts before the end of
                            // the content.
                            index = (index == -1) ? (componentCounter - 1) : index;
                            selectedSubComponents.Add(allSubComponentList[(componentCounter - 1)]);
                        }
                    }

                }
                catch (OutOfMemoryException exc)
                {
                    ErrorUtil.LogError(exc);
                    throw new HL7MessageReaderException(ResourceUtil.GetResource(Resource.ResourceManager, "lblHL7MessageReaderOutOfMemoryError"), exc);
                }
            }

            return selectedSubComponents;
        }
        #endregion

        #region Qick and dirty read

        /// <summary>
        /// Collects pointers by subscribing a lambda to a fresh handler's LoadMessagePointer_Read
        /// and reading with no delimiter regexes, so messages open at first-segment lines, at lines
        /// containing the prefix, or at the first valid segment while none is open. An empty or
        /// missing path gives an empty list.
        /// </summary>
        public static List<MessagePointer> ReadMessagePointersFromPath(string pathSource, Encoding defaultEncodingIfNoBom)
        {
            List<MessagePointer> messagePointers = new List<MessagePointer>();
            if (!string.IsNullOrEmpty(pathSource) && File.Exists(pathSource))
            {
                Encoding fileEncoding = FileUtil.GetDotNetFileEncoding(pathSource, defaultEncodingIfNoBom); //workaround to read HL7 file from path as invariant culture to auto detect the encoding scheme

                using (FileStream fs = File.OpenRead(pathSource))
                {
                    HL7MessageReaderHandler messageReaderHandler = new HL7MessageReaderHandler();
                    // The lambda appends to the local list, so pointers arrive in delivery order.
                    EventHandler<HL7MessagePointerEventArgs> messagePointerReadDelegate = (sender, args) => messagePointers.Add(args.MessagePointer);
                    try
                    {
                        messageReaderHandler.LoadMessagePointer_Read += messagePointerReadDelegate;
                        // The lambda is detached in finally even when LoadMessagePointer throws.
                        LoadMessagePointer(new OpenSaveEntry(pathSource), fs, fileEncoding, string.Empty, string.Empty, string.Empty, messageReaderHandler);
                    }
                    finally
                    {
                        messageReaderHandler.LoadMessagePointer_Read -= messagePointerReadDelegate;
                    }
                }
            }
            return messagePointers;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Returns the distinct segment names reported by every message's GetSegmentNames; a null
        /// list gives an empty set.
        /// </summary>
        public static HashSet<string> GetSegmentsInMessageList<T>(List<T> messageList) where T : IMessage
        {
            HashSet<string> hl7SegmentList = new HashSet<string>();
            if (messageList != null)
            {
                foreach (var message in messageList)
                {

                    // Names repeated across messages are kept once.
                    foreach (var name in message.GetSegmentNames())
                    {
                        if (!hl7SegmentList.Contains(name))
                        {
                            hl7SegmentList.Add(name);

                        }
                    }
                }
            }
            return hl7SegmentList;
        }

        /// <summary>
        /// Adds up FileUtil.GetLength over the files and returns true as soon as the running total
        /// exceeds 25*1024*1024 = 26,214,400; e.g. lengths 20,000,000 and 7,000,000 return true at
        /// the second file. An empty array returns false.
        /// </summary>
        public static bool ShouldUseLargeFileModeForFiles(string[] files)
        {
            var totalSize = 0L;

            foreach (var filePath in files)
            {

                totalSize += FileUtil.GetLength(filePath);
                // The check runs after each file, so later files are not measured once the limit
                // is passed.
                if (totalSize > 25*1024*1024)
                {
                     return true;
                }
            }


            return false;
            
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// An empty regex means no beginning delimiter is set and gives false; the result is passed
        /// to IsNewMessage, so with a regex set only matching lines can start messages.
        /// </summary>
        private static bool ContainsDelimiter(string input, string delimiterRegex)
        {
            return !string.IsNullOrEmpty(delimiterRegex) && Regex.Match(input, delimiterRegex).Success;
        }

        /// <summary>
        /// Applies to first-segment lines, and to other lines whose name matches the
        /// three-character pattern while no message is open. A fourth character other than '|',
        /// space or A-Z replaces the escaped pipe in the segment pattern after Regex.Escape, so
        /// 'ABC;x' gives a pattern with ';'; otherwise the base pattern is restored.
        /// </summary>
        private static void CheckFieldDelimiter(string line, string segmentName, Message.Message message, ref string regexSegmentNameFormat, ref string fieldDelimiter)
        {
            bool isMSH = (segmentName == _namFirstSegmentName);

            // Lines of three characters or fewer have no delimiter position and change nothing.
            if (line.Length > 3)
            {
                if (isMSH || (message == null && Regex.Match(segmentName, _regexSegmentThreeFirstCharacter).Success))
                {
                    // Callers skip this method for special names, so for a non-first name matching
                    // the three-character pattern the fourth character arriving here is never a
                    // digit or uppercase letter.
                    if (!line[3].Equals('|') && !line[3].Equals(' ') && (line[3] < 'A' || line[3] > 'Z'))
                    {
                        regexSegmentNameFormat = _regexSegmentNameFormatBase.Replace("\\|", Regex.Escape(line[3].ToString()));
                    }
                    else
                    {
                        regexSegmentNameFormat = _regexSegmentNameFormatBase;
                    }

                    // For other lines fieldDelimiter becomes the fourth character, even '|' or a
                    // space; first-segment lines leave it to SetDelimiters.
                    if (!isMSH)
                    {
                        fieldDelimiter = line[3].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Detects four-character segment names: for names other than the first-segment name, a
        /// digit or uppercase letter right after three letters matching the three-character pattern
        /// extends segmentName and returns true. Example: 'ZZZ1|x' becomes 'ZZZ1' when 'ZZZ'
        /// matches. Callers accept such lines without the format regex and never start a message
        /// with them.
        /// </summary>
        private static bool IsSpecialSegmentName(string line, ref string segmentName)
        {
            if (segmentName != _namFirstSegmentName && line.Length > 3)
            {
                var thirdCharacter = line[3];

                // Only ASCII digits and uppercase letters count; lowercase letters or punctuation
                // leave the name at three characters.
                if ((thirdCharacter >= '0' && thirdCharacter <= '9') || (thirdCharacter >= 'A' && thirdCharacter <= 'Z'))
                {
                    if (Regex.Match(segmentName, _regexSegmentThreeFirstCharacter).Success)
                    {
                        segmentName = segmentName + thirdCharacter;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Both tests must pass: the whole line matches the current segment pattern and the name
        /// does not match _regexHeaderFooterSegmentName.
        /// </summary>
        private static bool IsSegmentNameValidAndNotHeaderOrFooter(string line, string regexSegmentNameFormat, string segmentName)
        {
            return Regex.Match(line, regexSegmentNameFormat).Success && !Regex.Match(segmentName, _regexHeaderFooterSegmentName).Success;
        }

        /// <summary>
        /// With no range every message qualifies; otherwise a message qualifies when the offset
        /// reached at its close is past the range start, e.g. with start 50 a message closing at 40
        /// is dropped and one closing at 60 is kept.
        /// </summary>
        private static bool IsContainingMessage(int absoluteStartPosition, int absoluteEndPosition, int contentBeforeLength)
        {
            return ((absoluteStartPosition == -1 && absoluteEndPosition == -1) || (contentBeforeLength > absoluteStartPosition));
        }

        /// <summary>
        /// Callers pass whether the raw line matched the beginning regex as messageBegin. With a
        /// beginning regex only such lines start messages; without one, a line starts a message
        /// when its name is the first-segment name or the raw line contains HL7MessagePrefix.
        /// </summary>
        private static bool IsNewMessage(bool messageBegin, string messageBeginningDelimiterRegex, string segmentName, string input)
        {
            return messageBegin || (string.IsNullOrEmpty(messageBeginningDelimiterRegex) && (segmentName == _namFirstSegmentName || input.Contains(HL7MessagePrefix)));
        }

        /// <summary>
        /// Reads the field delimiter from the fourth character and the next four from the second
        /// part, in component, repeat, escape, subcomponent order, keeping the incoming value for
        /// any that is missing. A delimiter equal to any other is then replaced by its default,
        /// checked in component, repeat, subcomponent, escape order; e.g. an encoding part 'xx'
        /// sends the component delimiter back to its default and leaves the repeat delimiter at
        /// 'x'.
        /// </summary>
        private static void SetDelimiters(string input, ref string fieldDelimiter, ref string componentDelimiter, ref string repeatDelimiter, ref string escapeDelimiter, ref string subComponentDelimiter)
        {
            // A line of three characters or fewer keeps the incoming field delimiter.
            fieldDelimiter = input.Length > 3 ? input[3].ToString() : fieldDelimiter;

            // Plain split with no escape handling, so part 1 is the text between the first and
            // second delimiter.
            var splitStringMSHFieldDelimiter = input.Split(fieldDelimiter[0]);

            // Without a second part the other four delimiters keep their incoming values and no
            // clash check runs.
            if (splitStringMSHFieldDelimiter.Length > 1)
            {
                var encodingChars = splitStringMSHFieldDelimiter[1];
                componentDelimiter = encodingChars.Length > 0 ? encodingChars[0].ToString() : componentDelimiter;
                repeatDelimiter = encodingChars.Length > 1 ? encodingChars[1].ToString() : repeatDelimiter;
                escapeDelimiter = encodingChars.Length > 2 ? encodingChars[2].ToString() : escapeDelimiter;
                subComponentDelimiter = encodingChars.Length > 3 ? encodingChars[3].ToString() : subComponentDelimiter;

                // Each check uses values already corrected earlier in the sequence, so the order
                // of these four lines changes the outcome.
                componentDelimiter = new HashSet<string> { fieldDelimiter, repeatDelimiter, escapeDelimiter, subComponentDelimiter }.Contains(componentDelimiter) ? DefaultComponentDelimiter : componentDelimiter;
                repeatDelimiter = new HashSet<string> { fieldDelimiter, componentDelimiter, escapeDelimiter, subComponentDelimiter }.Contains(repeatDelimiter) ? DefaultRepeatDelimiter : repeatDelimiter;
                subComponentDelimiter = new HashSet<string> { fieldDelimiter, componentDelimiter, repeatDelimiter, escapeDelimiter }.Contains(subComponentDelimiter) ? DefaultSubComponentDelimiter : subComponentDelimiter;
                escapeDelimiter = new HashSet<string> { fieldDelimiter, componentDelimiter, repeatDelimiter, subComponentDelimiter }.Contains(escapeDelimiter) ? DefaultEscapeDelimiter : escapeDelimiter;
            }
        }

        /// <summary>
        /// With a handler the message goes to OnSplitContentByMessage_Read with a pre-incremented
        /// index, so the first one is numbered 0; without one it is added to a list created on
        /// first use.
        /// </summary>
        private static void AddMessageToResult_Split(ref List<string> result, StringBuilder message, ref int currentIndex, HL7MessageReaderHandler readerHandler)
        {
            if (readerHandler != null)
            {
                readerHandler.OnSplitContentByMessage_Read(null, new HL7MessageEventArgs(++currentIndex, message.ToString()));
            }
            else
            {
                if (result == null)
                {
                    result = new List<string>();
                }
                result.Add(message.ToString());
            }
        }

        /// <summary>
        /// Records the zero-based number of the first message delivered in firstMessageIndex, then
        /// sends the message to the handler or, with none, adds it to the list.
        /// </summary>
        private static void AddMessageToResult_Preliminary(ref List<Message.Message> result, ref int firstMessageIndex, Message.Message message, int currentIndex, HL7MessageReaderHandler readerHandler)
        {
            if (firstMessageIndex == -1)
            {
                firstMessageIndex = currentIndex;
            }

            if (readerHandler != null)
            {
                readerHandler.OnLoadMessage_Read(null, new HL7MessageEventArgs(currentIndex, message));
            }
            else
            {
                result.Add(message);
            }
        }

        /// <summary>
        /// Flattens the segments of all messages in order, skipping null messages and null segment
        /// lists; the selection methods pair this order with the order of segment lines in the
        /// text.
        /// </summary>
        private static List<Message.Segment> GetAllSegmentFromMessageList(List<Message.Message> messageList)
        {
            List<Message.Segment> result = new List<Message.Segment>();
            if (messageList != null)
            {
                foreach (Message.Message message in messageList)
                {
                    if (message != null && message.Segments != null)
                        result.AddRange(message.Segments);
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens fields in segment order, skipping null segments and null field lists.
        /// </summary>
        private static List<Message.Field> GetAllFieldFromSegmentList(List<Message.Segment> segmentList)
        {
            List<Message.Field> result = new List<Message.Field>();
            if (segmentList != null)
            {
                foreach (Message.Segment segment in segmentList)
                {
                    if (segment != null && segment.Fields != null)
                        result.AddRange(segment.Fields);
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens components in field order; fields without components contribute nothing.
        /// </summary>
        private static List<Message.Component> GetAllComponentFromFieldList(List<Message.Field> fieldList)
        {
            List<Message.Component> result = new List<Message.Component>();
            if (fieldList != null)
            {
                foreach (Message.Field field in fieldList)
                {
                    if (field != null && field.Components != null)
                        result.AddRange(field.Components);
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens subcomponents in component order; components without subcomponents contribute
        /// nothing.
        /// </summary>
        private static List<Message.SubComponent> GetAllSubComponentFromComponentList(List<Message.Component> componentList)
        {
            List<Message.SubComponent> result = new List<Message.SubComponent>();
            if (componentList != null)
            {
                foreach (Message.Component component in componentList)
                {
                    if (component != null && component.SubComponents != null)
                        result.AddRange(component.SubComponents);
                }
            }
            return result;
        }

        #endregion
    }
}
