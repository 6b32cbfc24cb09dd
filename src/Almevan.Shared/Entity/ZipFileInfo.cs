namespace Almevan.Shared.Entity
{
    /// <summary>
    /// A file to write into a zip archive: its name in the archive and its content.
    /// </summary>
    public class ZipFileInfo
    {
        #region Properties

        public string FileName { get; set; }

        public byte[] Content { get; set; }

        #endregion
    }
}
