/*
 * Keeps the HL7 reader options in the application settings and exposes them for two-way binding.
 * The default encoding and the three use-regex flags go straight to the settings on every get and
 * set. Each of the three delimiters is instead held as three cached fields (on/off, text, anchor)
 * that the constructor derives from one stored regular expression. Every setter of these rebuilds
 * that expression from the fields, writes it back and only then raises PropertyChanged. An empty
 * stored expression stands for a delimiter that is off.
 */
using System;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Options of the HL7 reader, kept in the application settings: the default encoding and the delimiters of the
    /// messages and segments. A delimiter is kept as the regular expression the reader uses; typed as plain text it
    /// is escaped, and anchored at the line beginning (or end) when asked.
    /// </summary>
    public class MessageDelimitersOptionModel : INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Read and written by every property and by the Read and Save methods; the constructor
        /// dereferences it at once, so a null store throws there.
        /// </summary>
        private readonly AppSettings _appSettings;
        /// <summary>
        /// Cached parts of the message-beginning delimiter; only the expression built from them by
        /// SaveMessageBeginning is stored, so they are rebuilt from it on each construction.
        /// </summary>
        private bool _useMessageBeginningDelimiter;
        private string _messageBeginningDelimiter;
        private bool _lineBeginningMessageBeginningDelimiter;
        /// <summary>
        /// Cached parts of the message-ending delimiter, rebuilt by ReadMessageEnding and stored
        /// together by SaveMessageEnding.
        /// </summary>
        private bool _useMessageEndingDelimiter;
        private string _messageEndingDelimiter;
        private bool _lineBeginningMessageEndingDelimiter;
        /// <summary>
        /// Cached parts of the segment-ending delimiter; here the anchor flag means a trailing "$"
        /// at the line end, not a leading caret.
        /// </summary>
        private bool _useSegmentEndingDelimiter;
        private string _segmentEndingDelimiter;
        private bool _lineEndingSegmentEndingDelimiter;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Constructors

        public MessageDelimitersOptionModel(AppSettings appSettings)
        {
            // Set before the Read calls, which all read the settings through it.
            _appSettings = appSettings;
            // The Read methods fill the fields directly rather than through the setters, so
            // construction writes nothing back to the settings and raises no events.
            ReadMessageBeginning();
            ReadMessageEnding();
            ReadSegmentEnding();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the encoding of the files without byte order mark.
        /// </summary>
        public string HL7ParserDefaultEncoding
        {
            // Returns "utf-8" when the settings hold no entry; the setter stores the name as
            // given.
            get { return _appSettings.GetAppSettingsEntry<string>(AppSettingType.HL7ReaderDefaultEncoding, "utf-8"); }
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.HL7ReaderDefaultEncoding, value);
                OnPropertyChanged(nameof(HL7ParserDefaultEncoding));
            }
        }

        public bool UseMessageBeginningDelimiter
        {
            get { return _useMessageBeginningDelimiter; }
            // Like every setter of a delimiter part, this rewrites the whole stored expression:
            // switching off stores an empty one, while the text field keeps its value, so
            // switching back on in the same instance restores it.
            set { _useMessageBeginningDelimiter = value; SaveMessageBeginning(nameof(UseMessageBeginningDelimiter)); }
        }

        public string MessageBeginningDelimiter
        {
            get { return _messageBeginningDelimiter; }
            set { _messageBeginningDelimiter = value; SaveMessageBeginning(nameof(MessageBeginningDelimiter)); }
        }

        public bool LineBeginningMessageBeginningDelimiter
        {
            get { return _lineBeginningMessageBeginningDelimiter; }
            set { _lineBeginningMessageBeginningDelimiter = value; SaveMessageBeginning(nameof(LineBeginningMessageBeginningDelimiter)); }
        }

        public bool UseRegexMessageBeginningDelimiter
        {
            // Not cached: read from the settings on each call, also by ReadMessageBeginning and
            // SaveMessageBeginning, so the setter writes it before saving.
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.UseRegexMessageBeginningDelimiter, false); }
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.UseRegexMessageBeginningDelimiter, value);
                // Saving again reinterprets the current text under the new mode: text "a.b" is
                // stored as "a\.b" in plain mode, but as "a.b", where the dot matches any
                // character, once regex mode is on.
                SaveMessageBeginning(nameof(UseRegexMessageBeginningDelimiter));
            }
        }

        /// <summary>
        /// Rebuilds the cached fields from the stored expression. Example in plain mode: stored
        /// "^MSH\|" gives on = true, anchor = true and text "MSH|" once the caret is cut off and
        /// Regex.Unescape undoes the escaping. In regex mode the expression is shown as it is and
        /// the anchor flag stays false.
        /// </summary>
        private void ReadMessageBeginning()
        {
            string regex = _appSettings.GetAppSettingsEntry<string>(AppSettingType.MessageBeginningDelimiterRegex, string.Empty) ?? string.Empty;
            bool useRegex = UseRegexMessageBeginningDelimiter;
            // Any non-empty stored expression means on; an empty or missing one means off.
            _useMessageBeginningDelimiter = regex.Length > 0;
            // Only an unescaped caret can start the string, because a caret typed as text is saved
            // escaped as "\^".
            _lineBeginningMessageBeginningDelimiter = !useRegex && regex.StartsWith("^");
            _messageBeginningDelimiter = useRegex ? regex : Regex.Unescape(_lineBeginningMessageBeginningDelimiter ? regex.Substring(1) : regex);
        }

        /// <summary>
        /// Writes the regular expression the reader uses for this delimiter.
        /// </summary>
        private void SaveMessageBeginning(string propertyName)
        {
            string regex = string.Empty;
            // Nothing is stored when the delimiter is off or has no text, which
            // ReadMessageBeginning maps back to off.
            if (_useMessageBeginningDelimiter && !string.IsNullOrEmpty(_messageBeginningDelimiter))
            {
                // Plain text is escaped so that it matches literally, and the caret is prefixed
                // when anchored: "MSH|" with the anchor gives "^MSH\|". In regex mode the text is
                // stored unchanged and the anchor flag is not used.
                regex = UseRegexMessageBeginningDelimiter ? _messageBeginningDelimiter : (_lineBeginningMessageBeginningDelimiter ? "^" : string.Empty) + Regex.Escape(_messageBeginningDelimiter ?? string.Empty);
            }
            // Written before the event, so handlers that read the settings already see the new
            // expression.
            _appSettings.SetAppSettingsEntry(AppSettingType.MessageBeginningDelimiterRegex, regex);
            OnPropertyChanged(propertyName);
        }

        public bool UseMessageEndingDelimiter
        {
            get { return _useMessageEndingDelimiter; }
            set { _useMessageEndingDelimiter = value; SaveMessageEnding(nameof(UseMessageEndingDelimiter)); }
        }

        public string MessageEndingDelimiter
        {
            get { return _messageEndingDelimiter; }
            set { _messageEndingDelimiter = value; SaveMessageEnding(nameof(MessageEndingDelimiter)); }
        }

        public bool LineBeginningMessageEndingDelimiter
        {
            get { return _lineBeginningMessageEndingDelimiter; }
            set { _lineBeginningMessageEndingDelimiter = value; SaveMessageEnding(nameof(LineBeginningMessageEndingDelimiter)); }
        }

        public bool UseRegexMessageEndingDelimiter
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.UseRegexMessageEndingDelimiter, false); }
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.UseRegexMessageEndingDelimiter, value);
                SaveMessageEnding(nameof(UseRegexMessageEndingDelimiter));
            }
        }

        /// <summary>
        /// Same decoding as ReadMessageBeginning; the ending delimiter too is anchored by a leading
        /// caret at the line beginning.
        /// </summary>
        private void ReadMessageEnding()
        {
            string regex = _appSettings.GetAppSettingsEntry<string>(AppSettingType.MessageEndingDelimiterRegex, string.Empty) ?? string.Empty;
            bool useRegex = UseRegexMessageEndingDelimiter;
            _useMessageEndingDelimiter = regex.Length > 0;
            _lineBeginningMessageEndingDelimiter = !useRegex && regex.StartsWith("^");
            _messageEndingDelimiter = useRegex ? regex : Regex.Unescape(_lineBeginningMessageEndingDelimiter ? regex.Substring(1) : regex);
        }

        /// <summary>
        /// Writes the regular expression the reader uses for this delimiter.
        /// </summary>
        private void SaveMessageEnding(string propertyName)
        {
            string regex = string.Empty;
            if (_useMessageEndingDelimiter && !string.IsNullOrEmpty(_messageEndingDelimiter))
            {
                // Example: text "END" with the anchor gives "^END"; text "END|" without it gives
                // "END\|".
                regex = UseRegexMessageEndingDelimiter ? _messageEndingDelimiter : (_lineBeginningMessageEndingDelimiter ? "^" : string.Empty) + Regex.Escape(_messageEndingDelimiter ?? string.Empty);
            }
            _appSettings.SetAppSettingsEntry(AppSettingType.MessageEndingDelimiterRegex, regex);
            OnPropertyChanged(propertyName);
        }

        public bool UseSegmentEndingDelimiter
        {
            get { return _useSegmentEndingDelimiter; }
            set { _useSegmentEndingDelimiter = value; SaveSegmentEnding(nameof(UseSegmentEndingDelimiter)); }
        }

        public string SegmentEndingDelimiter
        {
            get { return _segmentEndingDelimiter; }
            set { _segmentEndingDelimiter = value; SaveSegmentEnding(nameof(SegmentEndingDelimiter)); }
        }

        public bool LineEndingSegmentEndingDelimiter
        {
            get { return _lineEndingSegmentEndingDelimiter; }
            set { _lineEndingSegmentEndingDelimiter = value; SaveSegmentEnding(nameof(LineEndingSegmentEndingDelimiter)); }
        }

        public bool UseRegexSegmentEndingDelimiter
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.UseRegexSegmentEndingDelimiter, false); }
            set
            {
                _appSettings.SetAppSettingsEntry(AppSettingType.UseRegexSegmentEndingDelimiter, value);
                SaveSegmentEnding(nameof(UseRegexSegmentEndingDelimiter));
            }
        }

        private void ReadSegmentEnding()
        {
            string regex = _appSettings.GetAppSettingsEntry<string>(AppSettingType.SegmentEndingDelimiterRegex, string.Empty) ?? string.Empty;
            bool useRegex = UseRegexSegmentEndingDelimiter;
            // As for the messages, an empty stored expression means off.
            _useSegmentEndingDelimiter = regex.Length > 0;
            // The anchor "$" follows an even number of backslashes; after an odd number it is an escaped dollar sign.
            _lineEndingSegmentEndingDelimiter = !useRegex && Regex.IsMatch(regex, @"(?<!\\)(\\\\)*\$$");
            // The final "$" is cut off before unescaping only when anchored. Examples in plain
            // mode: "~$" gives text "~" anchored; "a\$" is not anchored, since its dollar follows
            // one backslash, and unescapes to "a$".
            _segmentEndingDelimiter = useRegex ? regex : Regex.Unescape(_lineEndingSegmentEndingDelimiter ? regex.Substring(0, regex.Length - 1) : regex);
        }

        /// <summary>
        /// Writes the regular expression the reader uses for this delimiter.
        /// </summary>
        private void SaveSegmentEnding(string propertyName)
        {
            string regex = string.Empty;
            if (_useSegmentEndingDelimiter && !string.IsNullOrEmpty(_segmentEndingDelimiter))
            {
                // The anchor goes after the escaped text: "~" anchored gives "~$"; a dollar in the
                // text is escaped, so "$" anchored gives "\$$", which ReadSegmentEnding reads back
                // as anchored text "$".
                regex = UseRegexSegmentEndingDelimiter ? _segmentEndingDelimiter : Regex.Escape(_segmentEndingDelimiter ?? string.Empty) + (_lineEndingSegmentEndingDelimiter ? "$" : string.Empty);
            }
            _appSettings.SetAppSettingsEntry(AppSettingType.SegmentEndingDelimiterRegex, regex);
            OnPropertyChanged(propertyName);
        }

        #endregion

        #region Methods

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
