/*
 * Task-execution record for a manual step, whose Type reports ManualTask. It carries a free-text
 * instruction and is copied and serialized through the same CopyProperties and WriteXml pattern as
 * the other task executions.
 */
using System.Xml;

namespace Almevan.Test.BusinessObject {
  public class ManualTaskExecution : BaseTaskExecution {
    #region Constants

    public const string XML_ELEMENT_INSTRUCTION = "Instruction";
    #endregion

    public ManualTaskExecution() { }
    public ManualTaskExecution(string parentId) : base(parentId) { }
    public ManualTaskExecution(ManualTaskExecution copy) {
      CopyProperties(copy, true);
    }

    public override TestElementType Type => TestElementType.ManualTask;

    public string Instruction { get; set; }

    public override BaseTaskExecution Copy() {
      return new ManualTaskExecution(this);
    }

    /// <summary>
    /// The reader builds a separate instance, and only its fields are copied here, with
    /// copySubElements set to false.
    /// </summary>
    public override void ReadXml(XmlReader reader) {
      var taskExecution = Util.ScenarioSuiteReaderUtil.ReadTaskExecution<ManualTaskExecution>(reader);
      CopyProperties(taskExecution, false);
    }

    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);
      // Instruction is a child element, so it must follow WriteXmlAttributes and precede the base
      // elements.
      writer.WriteElementString(XML_ELEMENT_INSTRUCTION, Instruction);
      WriteXmlElements(writer);
    }

    private void CopyProperties(ManualTaskExecution copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        Instruction = copy.Instruction;
      }
    }
  }
}
