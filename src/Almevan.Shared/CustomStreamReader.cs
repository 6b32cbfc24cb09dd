using System.IO;
using System.Text;

namespace Almevan.Shared
{
    /// <summary>
    /// Extension of the standard <see cref="StreamReader"/> that offers
    /// additional functionality such as character position tracking
    /// </summary>
    public class CustomStreamReader : StreamReader
    {
        #region Fields

        private long _readerPosition = -1;
        private long _firstLineCharacterPosition = -1;
        private long _lastLineCharacterPosition = -1;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the first character position of the `ReadLine` method invocation
        /// </summary>
        public long FirstLineCharacterPosition => _firstLineCharacterPosition;

        /// <summary>
        /// Gets the last character position of the `ReadLine` method invocation
        /// </summary>
        public long LastLineCharacterPosition => _lastLineCharacterPosition;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomStreamReader"/> class,
        /// with the default character encoding
        /// </summary>
        /// <param name="stream">Stream to read.</param>
        public CustomStreamReader(Stream stream) : base(stream)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomStreamReader"/> class,
        /// with the specified character encoding
        /// </summary>
        /// <param name="stream">Stream to read.</param>
        /// <param name="encoding">Character encoding.</param>
        public CustomStreamReader(Stream stream, Encoding encoding) : base(stream, encoding)
        { }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads a line of characters from the current
        /// stream and returns the data as a string.
        /// </summary>
        /// <param name="endOfLineDelimiter">
        /// The end of line delimiter for the record (empty if last buffer)
        /// </param>
        /// <returns>
        /// The next line from the input stream, or null if the
        /// end of the input stream is reached.
        /// </returns>
        public string ReadLine(out string endOfLineDelimiter)
        {
            // Set the first read character index
            _firstLineCharacterPosition = (_readerPosition >= 0) ? _readerPosition + 1 : 0;
            endOfLineDelimiter = string.Empty;

            // Store the first character
            int character = Peek();

            if (character == -1)
            {
                return null;
            }

            string resultString;
            StringBuilder record = new StringBuilder();
            bool buffered = false;

            Encoding currentEncoding = CurrentEncoding;
            bool singleByteEncoding = currentEncoding.IsSingleByte;

            do
            {
                char currentChar = (char)character;
                int charByteSize = singleByteEncoding ? 1 : currentEncoding.GetByteCount(new[] { currentChar });

                if (currentChar == '\r')
                {
                    if (buffered)
                    {
                        resultString = record.ToString();

                        // Calculate the last character position in the result string
                        _lastLineCharacterPosition =
                            _readerPosition - ((resultString.Length > 0) ? endOfLineDelimiter.Length : 0);

                        // Do not advance to the next character if a buffer was found
                        return resultString;
                    }

                    // Advance to the next character
                    Read();
                    _readerPosition += charByteSize;

                    buffered = true;
                    endOfLineDelimiter = "\r";
                }
                else if (currentChar == '\n')
                {
                    // Advance to the next character
                    Read();
                    _readerPosition += charByteSize;

                    endOfLineDelimiter = (buffered) ? "\r\n" : "\n";

                    resultString = record.ToString();

                    // Calculate the last character position in the result string
                    _lastLineCharacterPosition =
                        _readerPosition - ((resultString.Length > 0) ? endOfLineDelimiter.Length : 0);

                    // Do not advance to the next character if a EOL delimiter was found
                    return resultString;
                }
                else
                {
                    if (buffered)
                    {
                        resultString = record.ToString();

                        // Calculate the last character position in the result string
                        _lastLineCharacterPosition =
                            _readerPosition - ((resultString.Length > 0) ? endOfLineDelimiter.Length : 0);

                        // Do not advance to the next character if a buffer was found
                        return resultString;
                    }

                    // Advance to the next character
                    Read();
                    _readerPosition += charByteSize;

                    // Add the character to the record
                    record.Append(currentChar);
                }

                // Store the next character
                character = Peek();
            } while (character != -1);

            resultString = record.ToString();

            // Calculate the last character position in the result string
            _lastLineCharacterPosition = _readerPosition - ((resultString.Length > 0) ? endOfLineDelimiter.Length : 0);

            return resultString;
        }
        #endregion
    }
}
