/*
 * Defines a test task that runs a command line given by a file path and a parameter string, and
 * builds on the shared task behaviour of BaseTaskDefinition. The definition produces
 * CommandLineTaskExecution objects that carry a snapshot of its settings and validations, and it
 * can be rebuilt from such an execution. Both properties take part in pattern search, XML writing
 * and copying, next to whatever the base class handles for its own fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject {
  public class CommandLineTaskDefinition : BaseTaskDefinition {
    #region Constants

    public const string XML_ATTRIBUTE_FILE_PATH = "FilePath";
    public const string XML_ATTRIBUTE_PARAMETERS = "Parameters";

    #endregion

    public CommandLineTaskDefinition() { }
    /// <summary>
    /// Passes true so the base copy also handles sub-elements, unlike ReadXml, which passes false.
    /// </summary>
    public CommandLineTaskDefinition(CommandLineTaskDefinition copy) {
      CopyProperties(copy, true);
    }

    public override TestElementType Type => TestElementType.CommandLineTask;
    public string FilePath { get; set; }

    public string Parameters { get; set; }

    public override BaseTaskDefinition Copy() {
      return new CommandLineTaskDefinition(this);
    }

    /// <summary>
    /// The new execution is also appended to TaskExecutions, so each call leaves one more entry on
    /// this definition.
    /// </summary>
    public override BaseTaskExecution CreateTaskExecution(string actionExecutionId) {
      var taskExecution = new CommandLineTaskExecution(actionExecutionId) {
        ValidationType = ValidationType,
        SpecificationId = SpecificationId,
        ExpectedMessageCount = ExpectedMessageCount,
        FilePath = FilePath,
        Parameters = Parameters,
        LogsFilePath = LogsFilePath,
        LogsFileAppend = LogsFileAppend,
        LogsFileEncoding = LogsFileEncoding
      };
      // Validations are turned into instantiated copies only when any exist; otherwise the
      // execution's list stays as created.
      if (ContainsValidation) {
        taskExecution.Validations.AddRange(Validations.Select(entry => entry.CreateInstantiatedValidation<Validation>()));
      }
      TaskExecutions.Add(taskExecution);
      return taskExecution;
    }

    /// <summary>
    /// Base properties come from CopyTaskExecutionProperties; FilePath and Parameters are filled
    /// only when the execution is a CommandLineTaskExecution, and otherwise stay null.
    /// </summary>
    public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution) {
      var taskDefinition = new CommandLineTaskDefinition();
      CopyTaskExecutionProperties(taskDefinition, taskExecution);
      if (taskExecution is CommandLineTaskExecution commandLineTaskExecution) {
        taskDefinition.FilePath = commandLineTaskExecution.FilePath;
        taskDefinition.Parameters = commandLineTaskExecution.Parameters;
      }
      return taskDefinition;
    }

    /// <summary>
    /// Adds one entry for each matching property, FilePath first, then Parameters, then whatever
    /// the base class finds, and skips null or empty values. With useRegex the pattern is a regular
    /// expression and the entry carries its matches; otherwise it is a case-sensitive ordinal
    /// substring test, e.g. "bin" matches "C:\bin\run.exe" but "BIN" does not.
    /// </summary>
    public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(string pattern, bool useRegex) {
      var result = new List<ObjectPropertyMatchPatternArgs>();
      if (!string.IsNullOrEmpty(FilePath)) {
        if (useRegex) {
          var matches = Regex.Matches(FilePath, pattern);
          if (matches.Count > 0) {
            result.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILE_PATH, matches));
          }
        } else {
          if (FilePath.Contains(pattern)) {
            result.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILE_PATH));
          }
        }
      }

      if (!string.IsNullOrEmpty(Parameters)) {
        if (useRegex) {
          var matches = Regex.Matches(Parameters, pattern);
          if (matches.Count > 0) {
            result.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_PARAMETERS, matches));
          }
        } else {
          if (Parameters.Contains(pattern)) {
            result.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_PARAMETERS));
          }
        }
      }
      result.AddRange(base.GetMatchesArgs(pattern, useRegex));
      return result;
    }

    /// <summary>
    /// Parses into a separate instance and then copies its values into this one, passing false for
    /// sub-element copying.
    /// </summary>
    public override void ReadXml(XmlReader reader) {
      var taskDefinition = ScenarioSuiteReaderUtil.ReadTask<CommandLineTaskDefinition>(reader);
      CopyProperties(taskDefinition, false);
    }

    /// <summary>
    /// Base attributes come first and child elements last, because XmlWriter cannot add attributes
    /// once element content has been written. A null or empty FilePath or Parameters is left out
    /// rather than written as an empty attribute.
    /// </summary>
    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);

      if (!string.IsNullOrEmpty(FilePath)) {
        writer.WriteAttributeString(XML_ATTRIBUTE_FILE_PATH, FilePath);
      }

      if (!string.IsNullOrEmpty(Parameters)) {
        writer.WriteAttributeString(XML_ATTRIBUTE_PARAMETERS, Parameters);
      }

      WriteXmlElements(writer);
    }

    protected override JsScript CreateDefaultFakeExecution() {
      return new JsScript {Enabled = false, Script = "callback(`0`);"}; // Value to be used in Jurassic Job Script Context
    }

    /// <summary>
    /// A null copy still reaches the base copy; only the two local properties are skipped.
    /// </summary>
    private void CopyProperties(CommandLineTaskDefinition copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        FilePath = copy.FilePath;
        Parameters = copy.Parameters;
      }
    }
  }
}
