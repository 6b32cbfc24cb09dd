using System;
using System.IO;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Carries an image: its file name and its content.
    /// </summary>
    public class ImageEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageEventArgs"/> class.
        /// </summary>
        /// <param name="name">The file name of the image.</param>
        /// <param name="stream">The content of the image.</param>
        public ImageEventArgs(string name, Stream stream)
        {
            Name = name;
            Stream = stream;
        }

        #endregion

        #region Properties

        public string Name { get; private set; }

        public Stream Stream { get; private set; }

        #endregion
    }
}
