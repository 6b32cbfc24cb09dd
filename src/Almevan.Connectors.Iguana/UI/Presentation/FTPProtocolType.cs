/*
 * Selects FTP, FTPS or SFTP, and FTP, as value 0, is the default.
 */
namespace Almevan.Connectors.Iguana.UI.Presentation
{
    public enum FTPProtocolType
    {
        FTP,
        FTPS,
        SFTP
    }
}
