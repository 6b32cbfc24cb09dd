namespace Almevan.Connectors.Iguana.UI.Presentation {
  using System.Xml.Serialization;

  /// <summary>
  /// A channel definition
  /// </summary>
  public class ChannelDefinition {
    /// <summary>
    /// Channel index
    /// </summary>
    [XmlElement(ElementName = "Index")]
    public int Index { get; set; }

    /// <summary>
    /// Channel guid
    /// </summary>
    [XmlElement(ElementName = "Guid")]
    public string Guid { get; set; }

    /// <summary>
    /// Channel name
    /// </summary>
    [XmlElement(ElementName = "Name")]
    public string Name { get; set; }

    /// <summary>
    /// Channel html name
    /// </summary>
    [XmlElement(ElementName = "HtmlName")]
    public string HtmlName { get; set; }

    /// <summary>
    /// Channel html description
    /// </summary>
    [XmlElement(ElementName = "HtmlDescription")]
    public string HtmlDescription { get; set; }

    /// <summary>
    /// Group list attached
    /// </summary>
    [XmlElement(ElementName = "GroupList")]
    public string GroupList { get; set; }

    /// <summary>
    /// Flag to indiciate if the channel is running
    /// </summary>
    [XmlElement(ElementName = "IsRunning")]
    public bool IsRunning { get; set; }

    /// <summary>
    /// Error count
    /// </summary>
    [XmlElement(ElementName = "CountOfError")]
    public string CountOfError { get; set; }

    /// <summary>
    /// Remaining count
    /// </summary>
    [XmlElement(ElementName = "CountOfRemaining")]
    public string CountOfRemaining { get; set; }

    /// <summary>
    /// Total processed count
    /// </summary>
    [XmlElement(ElementName = "CountOfProcessed")]
    public string CountOfProcessed { get; set; }

    /// <summary>
    /// Current processed count (count of messages in the current state)
    /// </summary>
    [XmlElement(ElementName = "CountOfCurrentProcessed")]
    public string CountOfCurrentProcessed { get; set; }

    /// <summary>
    /// The source Iguana Endpoint
    /// </summary>
    [XmlElement(ElementName = "Source")]
    public ChannelEndPoint Source { get; set; }
    
    /// <summary>
    /// The channel status filter
    /// </summary>
    [XmlElement(ElementName = "Filter")]
    public ChannelStatusFilter Filter { get; set; }

    /// <summary>
    /// The destination Iguana Endpoint
    /// </summary>
    [XmlElement(ElementName = "Destination")]
    public ChannelEndPoint Destination { get; set; }

    
    /// <summary>
    /// The processed count of the channel
    /// </summary>
    [XmlElement(ElementName = "ProcessedCount")]
    public ChannelProcessedCount ProcessedCount { get; set; }

    /// <summary>
    /// Gets or sets the name of the FS root channel
    /// </summary>
    [XmlElement(ElementName = "FirstSourceChannelName")]
    public string FirstSourceChannelName { get; set; }
  }
}
