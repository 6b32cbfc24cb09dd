/*
 * Two enums classify dataflow segment items: the kind of endpoint or component, and which setting
 * a stored property value describes.
 */
namespace Almevan.Shared
{
  /// <summary>
  /// Unknown is the zero value, so an unset item type reads as Unknown rather than Other.
  /// </summary>
  public enum DataflowSegmentItemType
  {
    Unknown,
    Other,
    InterfaceEngine,
    File,
    WebService,
    JavaScript,
    LLP,
    TCP,
    HTTP,
    HTTPS,
    Database,
    Dicom,
    Email,
    FTP,
    Channel,
    Plugin,
    Translator,
  }

  public enum DataflowSegmentItemPropertyType
  {
    Other,
    Url,
    Host,
    Port,
    Method,
    Directory,
    File,
    Path,
    ExtensionFilter,
    Parameters,
    CertificatePath,
    PrivateKeyPath,
    DatabaseType,
    ConnectionString,
    Username,
    Password,
    Query,
    ConfigurationName,
    Timeout
  }
}
