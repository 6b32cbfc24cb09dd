/*
 * Holds the values entered for custom controls, with one class per control kind (grid, image,
 * text). Each exposes a fixed Type and an untyped Value that maps onto its own typed member.
 * BaseCustomControlValues gathers these values in a dictionary keyed by string. The Value setters
 * cast with "as", so a value of the wrong type leaves the typed member null rather than throwing.
 */
using System.Collections.Generic;
using System.IO;

namespace Almevan.Connectors
{
    /// <summary>
    /// Grid value whose rows are BaseCustomControlValueGridEntry objects; Value reads and writes
    /// Entries directly.
    /// </summary>
    public class BaseCustomControlValueGrid : IBaseCustomControlValue
    {
        public string Name { get; set; }

        public BaseCustomControlType Type
        {
            get
            {
                return BaseCustomControlType.Grid;
            }
        }

        public object Value
        {
            get
            {
                return this.Entries;
            }
            set
            {
                // Anything other than a List<BaseCustomControlValueGridEntry>, such as an array of
                // entries, sets Entries to null.
                this.Entries = value as List<BaseCustomControlValueGridEntry>;
            }
        }

        public List<BaseCustomControlValueGridEntry> Entries { get; set; }
    }

    /// <summary>
    /// One grid row, holding its property values as strings keyed by property name.
    /// </summary>
    public class BaseCustomControlValueGridEntry
    {
        private Dictionary<string, string> _entries;

        /// <summary>
        /// Created empty on first read, so callers can add to it without a null check; assigning
        /// null makes the next read create a fresh empty dictionary.
        /// </summary>
        public Dictionary<string, string> CustomPropertyValues
        {
            get
            {
                if (_entries == null)
                {
                    _entries = new Dictionary<string, string>();
                }
                return _entries;
            }
            set
            {
                _entries = value;
            }
        }
    }

    public class BaseCustomControlValueImage : IBaseCustomControlValue
    {
        public string Name { get; set; }

        public string FileName { get; set; }

        public Stream FileStream { get; set; }

        public BaseCustomControlType Type
        {
            get
            {
                return BaseCustomControlType.Image;
            }
        }

        public object Value
        {
            get
            {
                return this.FileStream;
            }
            set
            {
                // A value that is not a Stream sets FileStream to null; FileName is never touched
                // through Value.
                this.FileStream = value as Stream;
            }
        }
    }

    public class BaseCustomControlValues
    {
        private Dictionary<string, IBaseCustomControlValue> _values;

        /// <summary>
        /// Created empty on first read like the grid entry dictionary, so it is never null when
        /// read.
        /// </summary>
        public Dictionary<string, IBaseCustomControlValue> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = new Dictionary<string, IBaseCustomControlValue>();
                }
                return _values;
            }
            set
            {
                _values = value;
            }
        }
    }

    public class BaseCustomControlValueText : IBaseCustomControlValue
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public BaseCustomControlType Type
        {
            get
            {
                return BaseCustomControlType.Text;
            }
        }

        public object Value
        {
            get
            {
                return this.Text;
            }
            set
            {
                // Only string values survive; a boxed number, for example, becomes null rather
                // than its text.
                this.Text = value as string;
            }
        }
    }
}
