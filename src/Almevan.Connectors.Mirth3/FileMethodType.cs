namespace Almevan.Connectors.Mirth3
{
    /// <summary>
    /// Represents the type of method used to write the files into a given directory.
    /// </summary>
    public enum FileMethodType
    {
        /// <summary>
        /// Local/Network.
        /// </summary>
        File = 0,
        /// <summary>
        /// FTP.
        /// </summary>
        Ftp = 1,
        /// <summary>
        /// SFTP (SSH Keys).
        /// </summary>
        Sftp = 2,
        /// <summary>
        /// SMB.
        /// </summary>
        Smb = 3,
        /// <summary>
        /// WebDAV.
        /// </summary>
        Webdav = 4
    }
}
