/*
 * Holds an image value: the name of its control, the image file name and a stream with the image
 * bytes. Setting the stream raises Data_Changed with the old and new stream. WriteXml writes only
 * the file name as element text; the bytes themselves are not written by it.
 */
using System;
using System.IO;
using System.Xml;
using Newtonsoft.Json;

namespace Almevan.Shared
{
    /// <summary>
    /// Value of a custom image control: the file name of the image inside the package and its content.
    /// </summary>
    public class CustomControlValueImage : ICustomControlValue
    {
        #region Constants

        public const string XML_ATTRIBUTE_TYPE = "Type";
        public const string XML_ATTRIBUTE_IMAGE = "Image";
        public const string XML_ATTRIBUTE_NAME = "Name";

        #endregion

        #region Fields

        private Stream _fileStream;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the image changed.
        /// </summary>
        public event EventHandler<DataChangedEventArgs> Data_Changed;

        #endregion

        #region Constructors

        public CustomControlValueImage() { }

        public CustomControlValueImage(string name)
        {
            Name = name;
        }

        public CustomControlValueImage(CustomControlValueImage copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                FileName = copy.FileName;
                // A seekable source is copied from its start into a new MemoryStream and its
                // position is put back afterwards; a source that cannot seek is copied from where
                // it stands and is left read to its end. The copy is rewound so readers start at
                // byte 0.
                if (copy.FileStream != null)
                {
                    FileStream = new MemoryStream();
                    long position = copy.FileStream.CanSeek ? copy.FileStream.Position : 0;
                    if (copy.FileStream.CanSeek)
                    {
                        copy.FileStream.Position = 0;
                    }
                    copy.FileStream.CopyTo(FileStream);
                    if (copy.FileStream.CanSeek)
                    {
                        copy.FileStream.Position = position;
                    }
                    FileStream.Position = 0;
                }
            }
        }

        #endregion

        #region Properties

        [JsonProperty]
        public string Name { get; set; }

        [JsonProperty]
        public string FileName { get; set; }

        [JsonIgnore]
        public Stream FileStream
        {
            get { return _fileStream; }
            set
            {
                // Compares references, not content: assigning a different stream with the same
                // bytes still raises Data_Changed.
                if (_fileStream != value)
                {
                    Stream oldValue = _fileStream;
                    _fileStream = value;
                    Data_Changed?.Invoke(this, new DataChangedEventArgs(this, nameof(FileStream), oldValue, value));
                }
            }
        }

        public CustomControlType Type
        {
            get { return CustomControlType.Image; }
        }

        public object Value
        {
            get { return FileStream; }
            // Any value that is not a Stream sets the stream to null.
            set { FileStream = value as Stream; }
        }

        public bool ContainsData
        {
            // Both parts are needed: a stream without a file name, or a file name without a
            // stream, counts as no data.
            get { return FileStream != null && !string.IsNullOrEmpty(FileName); }
        }

        #endregion

        #region Methods

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString(XML_ATTRIBUTE_TYPE, XML_ATTRIBUTE_IMAGE);
            writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            if (!string.IsNullOrEmpty(FileName))
            {
                writer.WriteString(FileName);
            }
        }

        #endregion
    }
}
