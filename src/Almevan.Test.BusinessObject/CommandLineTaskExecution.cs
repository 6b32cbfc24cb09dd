/*
 * Task-execution record for a command-line step that holds a file path and its parameters. Copying
 * and XML reading both funnel through CopyProperties; the copy constructor passes true and ReadXml
 * passes false for copying sub-elements.
 */
using System.Xml;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject {
  public class CommandLineTaskExecution : BaseTaskExecution {
    #region Constants

    public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
    public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";
    #endregion

    public CommandLineTaskExecution() { }
    public CommandLineTaskExecution(string parentId) : base(parentId) { }
    public CommandLineTaskExecution(CommandLineTaskExecution copy) {
      CopyProperties(copy, true);
    }

    public override TestElementType Type => TestElementType.CommandLineTask;
    public string FilePath { get; set; }
    public string Parameters { get; set; }

    public override BaseTaskExecution Copy() {
      return new CommandLineTaskExecution(this);
    }

    /// <summary>
    /// The reader produces a separate instance whose fields are copied onto this one, with
    /// copySubElements set to false, unlike the copy constructor.
    /// </summary>
    public override void ReadXml(XmlReader reader) {
      var taskExecution = ScenarioSuiteReaderUtil.ReadTaskExecution<CommandLineTaskExecution>(reader);
      CopyProperties(taskExecution, false);
    }

    /// <summary>
    /// Base attributes and this class's attributes are written before WriteXmlElements, because
    /// XmlWriter does not allow attributes after child content.
    /// </summary>
    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);
      writer.WriteAttributeString(XML_ATTRIBUTE_FILE_PATH, FilePath);
      writer.WriteAttributeString(XML_ATTRIBUTE_PARAMETERS, Parameters);
      WriteXmlElements(writer);
    }

    private void CopyProperties(CommandLineTaskExecution copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        FilePath = copy.FilePath;
        Parameters = copy.Parameters;
      }
    }
  }
}
