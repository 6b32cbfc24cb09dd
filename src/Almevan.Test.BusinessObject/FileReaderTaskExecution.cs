/*
 * Task-execution record for reading files, whose Type reports HL7FileReaderTask. It holds a reader
 * type, a single filename or a directory with a filename pattern, recursive-search and regex
 * flags, a username, a password and a timeout. Serialization writes every setting as an attribute,
 * with booleans and the timeout turned to text through ToString. Reading parses a temporary
 * instance and copies its fields across.
 */
using System;
using System.Xml;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject {
  public class FileReaderTaskExecution : BaseTaskExecution {
    #region Constants
    public const string XML_ATTRIBUTE_FILE_READER_TYPE = "FileReaderType";
    public const string XML_ATTRIBUTE_USE_LIBRARY = "UseLibrary";
    public const string XML_ATTRIBUTE_FILENAME = "Filename";
    public const string XML_ATTRIBUTE_DIRECTORY_PATH = "DirectoryPath";
    public const string XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";
    public const string XML_ATTRIBUTE_RECURSIVE_SEARCH = "RecursiveSearch";
    public const string XML_ATTRIBUTE_USE_REGEX = "UseRegex";
    public const string XML_ATTRIBUTE_USERNAME = "Username";
    public const string XML_ATTRIBUTE_PASSWORD = "Password";
    public const string XML_ATTRIBUTE_TIMEOUT = "Timeout";
    #endregion

    public FileReaderTaskExecution() { }
    public FileReaderTaskExecution(string parentId) : base(parentId) { }
    /// <summary>
    /// Passing true copies the base sub-elements as well as the ten fields below.
    /// </summary>
    public FileReaderTaskExecution(FileReaderTaskExecution copy) {
      CopyProperties(copy, true);
    }

    public override TestElementType Type => TestElementType.HL7FileReaderTask;
    public HL7FileReaderType FileReaderType { get; set; }
    public bool UseLibrary { get; set; }
    public string Filename { get; set; }
    public string DirectoryPath { get; set; }
    public string FilenamePattern { get; set; }
    public bool RecursiveSearch { get; set; }
    public bool UseRegex { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
    public int Timeout { get; set; }


    public override BaseTaskExecution Copy() {
      return new FileReaderTaskExecution(this);
    }

    public override void ReadXml(XmlReader reader) {
      var taskExecution = ScenarioSuiteReaderUtil.ReadTaskExecution<FileReaderTaskExecution>(reader);
      CopyProperties(taskExecution, false);
    }

    /// <summary>
    /// All ten attributes are written on every call, whichever of Filename or DirectoryPath is in
    /// use, and all of them come before the base elements. A bool is written as "True" or "False".
    /// </summary>
    public override void WriteXml(XmlWriter writer) {
      WriteXmlAttributes(writer);
      writer.WriteAttributeString(XML_ATTRIBUTE_FILE_READER_TYPE, FileReaderType.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, UseLibrary.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_FILENAME, Filename);
      writer.WriteAttributeString(XML_ATTRIBUTE_DIRECTORY_PATH, DirectoryPath);
      writer.WriteAttributeString(XML_ATTRIBUTE_FILENAME_PATTERN, FilenamePattern);
      writer.WriteAttributeString(XML_ATTRIBUTE_RECURSIVE_SEARCH, RecursiveSearch.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_USE_REGEX, UseRegex.ToString());
      writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, Username);
      writer.WriteAttributeString(XML_ATTRIBUTE_PASSWORD, Password);
      writer.WriteAttributeString(XML_ATTRIBUTE_TIMEOUT, Timeout.ToString());
      WriteXmlElements(writer);
    }

    /// <summary>
    /// A new property must be added here as well as in WriteXml. Otherwise Copy and ReadXml
    /// silently drop it, since both rely on this method.
    /// </summary>
    private void CopyProperties(FileReaderTaskExecution copy, bool copySubElements) {
      base.CopyProperties(copy, copySubElements);
      if (copy != null) {
        FileReaderType = copy.FileReaderType;
        UseLibrary = copy.UseLibrary;
        Filename = copy.Filename;
        DirectoryPath = copy.DirectoryPath;
        FilenamePattern = copy.FilenamePattern;
        RecursiveSearch = copy.RecursiveSearch;
        UseRegex = copy.UseRegex;
        Username = copy.Username;
        Password = copy.Password;
        Timeout = copy.Timeout;
      }
    }
  }
}
