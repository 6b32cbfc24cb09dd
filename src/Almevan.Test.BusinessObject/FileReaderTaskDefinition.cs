/*
 * Defines a task that reads HL7 messages from a single file, from a directory search, or over FTP,
 * SFTP or FTPS, and lets that setup move between XML, copies and runs. CreateTaskExecution pushes
 * the settings and per-run copies of the validations into a new FileReaderTaskExecution and
 * records it in TaskExecutions. CreateNewFromExecution does the reverse and builds a definition
 * from an execution. ReadXml parses into a temporary instance and copies from it. WriteXml saves
 * only the attributes that the chosen reader type uses. GetMatchesArgs searches the file-related
 * text settings for a pattern and then adds the base class's matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Json;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject.Util;

namespace Almevan.Test.BusinessObject
{
    public class FileReaderTaskDefinition : BaseTaskDefinition
    {
        /// <summary>
        /// XML attribute names written by WriteXml; the Filename, FilenamePattern and DirectoryPath
        /// names also identify which property matched in GetMatchesArgs.
        /// </summary>
        public const String XML_ATTRIBUTE_HL7_FILE_READER_TYPE = "HL7FileReaderType";
        public const String XML_ATTRIBUTE_FILENAME = "Filename";
        public const String XML_ATTRIBUTE_DIRECTORY_PATH = "DirectoryPath";
        public const String XML_ATTRIBUTE_FILENAME_PATTERN = "FilenamePattern";
        public const String XML_ATTRIBUTE_RECURSIVE_SEARCH = "RecursiveSearch";
        public const String XML_ATTRIBUTE_USE_REGEX = "UseRegex";
        public const String XML_ATTRIBUTE_USERNAME = "Username";
        public const String XML_ATTRIBUTE_PASSWORD = "Password";
        public const String XML_ATTRIBUTE_TIMEOUT = "Timeout";


        public FileReaderTaskDefinition()
        {
        }

        /// <summary>
        /// The copy includes sub-elements, because copySubElements defaults to true; ReadXml
        /// instead copies without them.
        /// </summary>
        public FileReaderTaskDefinition(FileReaderTaskDefinition copy)
        {
            CopyProperties(copy);
        }


        public override TestElementType Type
        {
            get { return TestElementType.HL7FileReaderTask; }
        }

        /// <summary>
        /// Selects which of the properties below WriteXml persists, so values that do not belong to
        /// the current type are dropped when the task is saved.
        /// </summary>
        public HL7FileReaderType HL7FileReaderType { get; set; }

        public Boolean UseLibrary { get; set; }

        public String Filename { get; set; }

        public String DirectoryPath { get; set; }

        public String FilenamePattern { get; set; }

        public Boolean RecursiveSearch { get; set; }

        public Boolean UseRegex { get; set; }

        public String Username { get; set; }

        public String Password { get; set; }

        public Int32 Timeout { get; set; }


        public override BaseTaskDefinition Copy()
        {
            return new FileReaderTaskDefinition(this);
        }

        /// <summary>
        /// Each call creates a new execution tied to actionExecutionId, from a snapshot of the
        /// current settings plus the shared settings inherited from the base (validation,
        /// specification, encoding, logs), and keeps it in TaskExecutions.
        /// </summary>
        public override BaseTaskExecution CreateTaskExecution(String actionExecutionId)
        {
            var fileReaderTaskExecution =
                new FileReaderTaskExecution(actionExecutionId)
                {
                    ValidationType = ValidationType,
                    SpecificationId = SpecificationId,
                    ExpectedMessageCount = ExpectedMessageCount,
                    FileReaderType = HL7FileReaderType,
                    UseLibrary = UseLibrary,
                    Filename = Filename,
                    DirectoryPath = DirectoryPath,
                    FilenamePattern = FilenamePattern,
                    RecursiveSearch = RecursiveSearch,
                    UseRegex = UseRegex,
                    Username = Username,
                    Password = Password,
                    Timeout = Timeout,
                    Encoding = Encoding,
                    LogsFilePath = LogsFilePath,
                    LogsFileAppend = LogsFileAppend
                };

            if (ContainsValidation)
            {
                // Each validation is copied through CreateInstantiatedValidation, so a run can
                // change its own validations without altering the definition's list.
                fileReaderTaskExecution.Validations.AddRange(Validations.Select(e => e.CreateInstantiatedValidation<Validation>()));
            }

            // The execution is registered on this definition before it is returned, so the
            // definition keeps track of every run it has started.
            TaskExecutions.Add(fileReaderTaskExecution);

            return fileReaderTaskExecution;
        }

        /// <summary>
        /// The new definition takes the common properties from CopyTaskExecutionProperties; the
        /// reader-specific ones are filled in only when the execution is a FileReaderTaskExecution.
        /// </summary>
        public override BaseTaskDefinition CreateNewFromExecution(BaseTaskExecution taskExecution)
        {
            var fileReaderTaskDefinition = new FileReaderTaskDefinition();

            CopyTaskExecutionProperties(fileReaderTaskDefinition, taskExecution);

            // For any other execution type, HL7FileReaderType and the other reader fields keep
            // their defaults: a default enum value, false, null and 0.
            if (taskExecution is FileReaderTaskExecution fileReaderTaskExecution)
            {
                fileReaderTaskDefinition.HL7FileReaderType = fileReaderTaskExecution.FileReaderType;
                fileReaderTaskDefinition.UseLibrary = fileReaderTaskExecution.UseLibrary;
                fileReaderTaskDefinition.Filename = fileReaderTaskExecution.Filename;
                fileReaderTaskDefinition.DirectoryPath = fileReaderTaskExecution.DirectoryPath;
                fileReaderTaskDefinition.FilenamePattern = fileReaderTaskExecution.FilenamePattern;
                fileReaderTaskDefinition.RecursiveSearch = fileReaderTaskExecution.RecursiveSearch;
                fileReaderTaskDefinition.UseRegex = fileReaderTaskExecution.UseRegex;
                fileReaderTaskDefinition.Username = fileReaderTaskExecution.Username;
                fileReaderTaskDefinition.Password = fileReaderTaskExecution.Password;
                fileReaderTaskDefinition.Timeout = fileReaderTaskExecution.Timeout;
            }

            return fileReaderTaskDefinition;
        }

        /// <summary>
        /// Only Filename, FilenamePattern and DirectoryPath are searched, in that order, and null
        /// or empty values are skipped. For example, the pattern "in" on Filename "inbox.hl7" adds
        /// one entry for the Filename attribute.
        /// </summary>
        public override List<ObjectPropertyMatchPatternArgs> GetMatchesArgs(String pattern, Boolean useRegex)
        {
            List<ObjectPropertyMatchPatternArgs> objectPropertyMatchPatternArgs = new List<ObjectPropertyMatchPatternArgs>();

            // Filename
            if (String.IsNullOrEmpty(Filename) == false)
            {
                // In regex mode the MatchCollection is kept with the result, so callers can see
                // each match; the regex "\d+" on "msg01.hl7" gives one match, "01".
                if (useRegex)
                {
                    var matchCollection = Regex.Matches(Filename, pattern);
                    if (matchCollection.Count > 0)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILENAME, matchCollection));
                    }
                }
                else
                {
                    // The plain-text test uses string.Contains, which is ordinal and
                    // case-sensitive, so "INBOX" does not match "inbox.hl7".
                    if (Filename.Contains(pattern) == true)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILENAME));
                    }
                }
            }

            // FilenamePattern
            if (String.IsNullOrEmpty(FilenamePattern) == false)
            {
                if (useRegex)
                {
                    var matchCollection = Regex.Matches(FilenamePattern, pattern);
                    if (matchCollection.Count > 0)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILENAME_PATTERN, matchCollection));
                    }
                }
                else
                {
                    if (FilenamePattern.Contains(pattern) == true)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_FILENAME_PATTERN));
                    }
                }
            }

            // DirectoryPath
            if (String.IsNullOrEmpty(DirectoryPath) == false)
            {
                if (useRegex)
                {
                    var matchCollection = Regex.Matches(DirectoryPath, pattern);
                    if (matchCollection.Count > 0)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_DIRECTORY_PATH, matchCollection));
                    }
                }
                else
                {
                    if (DirectoryPath.Contains(pattern) == true)
                    {
                        objectPropertyMatchPatternArgs.Add(new ObjectPropertyMatchPatternArgs(this, XML_ATTRIBUTE_DIRECTORY_PATH));
                    }
                }
            }

            // Matches found on this class come before those from the base definition.
            objectPropertyMatchPatternArgs.AddRange(base.GetMatchesArgs(pattern, useRegex));

            return objectPropertyMatchPatternArgs;
        }

        public override void ReadXml(XmlReader reader)
        {
            FileReaderTaskDefinition fileReaderTaskDefinition = ScenarioSuiteReaderUtil.ReadTask<FileReaderTaskDefinition>(reader);
            // The values are copied onto this instance without sub-elements, because
            // XmlReader-based deserialization fills the existing object instead of returning a new
            // one.
            CopyProperties(fileReaderTaskDefinition, false);
        }

        public override void WriteXml(XmlWriter writer)
        {
            WriteXmlAttributes(writer);
            // The reader type is written first, so a reader can tell which of the attributes that
            // follow belong to this task.
            writer.WriteAttributeString(XML_ATTRIBUTE_HL7_FILE_READER_TYPE, HL7FileReaderType.ToString());
            switch (HL7FileReaderType)
            {
                case HL7FileReaderType.File:
                    // For File, only UseLibrary and Filename are saved; DirectoryPath,
                    // FilenamePattern, RecursiveSearch, UseRegex and the credentials are left out.
                    writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, UseLibrary.ToString());
                    writer.WriteAttributeString(XML_ATTRIBUTE_FILENAME, Filename);
                    break;

                case HL7FileReaderType.Directory:
                    writer.WriteAttributeString(XML_ATTRIBUTE_USE_LIBRARY, UseLibrary.ToString());
                    writer.WriteAttributeString(XML_ATTRIBUTE_DIRECTORY_PATH, DirectoryPath);
                    writer.WriteAttributeString(XML_ATTRIBUTE_RECURSIVE_SEARCH, RecursiveSearch.ToString());
                    writer.WriteAttributeString(XML_ATTRIBUTE_FILENAME_PATTERN, FilenamePattern);
                    writer.WriteAttributeString(XML_ATTRIBUTE_USE_REGEX, UseRegex.ToString());
                    break;

                // The three remote types share one attribute set and do not write UseLibrary,
                // Filename or DirectoryPath.
                case HL7FileReaderType.FTP:
                case HL7FileReaderType.SFTP:
                case HL7FileReaderType.FTPS:
                    writer.WriteAttributeString(XML_ATTRIBUTE_USERNAME, Username);
                    writer.WriteAttributeString(XML_ATTRIBUTE_PASSWORD, Password);
                    writer.WriteAttributeString(XML_ATTRIBUTE_TIMEOUT, Timeout.ToString());
                    break;

                default:
                    break;
            }
            // Child elements come after all attributes, because XmlWriter throws once element
            // content has started and another attribute is written.
            WriteXmlElements(writer);
        }

        /// <summary>
        /// Sample script, disabled by default, that passes a fixed HL7 ADT message to callback as a
        /// JavaScript template literal. The verbatim string keeps the backslash and the line breaks
        /// between segments.
        /// </summary>
        protected override JsScript CreateDefaultFakeExecution()
        {
            return new JsScript
            {
                Enabled = false,
                Script =
@"callback(`MSH|^~\&|ADT1|GOOD HEALTH HOSPITAL|GHH LAB, INC.|GOOD HEALTH HOSPITAL|198808181126|SECURITY|ADT^A01^ADT_A01|MSG00001|T|2.5.1
EVN||200708181123||
PID|1||PATID1234^5^M11^ADT1^MR^GOOD HEALTH HOSPITAL~123456789^^^USSSA^SS||EVERYMAN^ADAM^A^III||19610615|M||2106-3|2222 HOME STREET^^GREENSBORO^NC^27401-1020
NK1|1|JONES^BARBARA^K|SPO^Spouse^HL70063||||NK^NEXT OF KIN
PV1|1|I|2000^2012^01||||004777^ATTEND^AARON^A|||SUR||||7|A0|
`);"
            };
        }

        private void CopyProperties(FileReaderTaskDefinition copy, Boolean copySubElements = true)
        {
            // The base properties are copied first, and the base receives copy even when it is
            // null; the null check below guards only this class's fields.
            base.CopyProperties(copy, copySubElements);

            if (copy != null)
            {
                HL7FileReaderType = copy.HL7FileReaderType;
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
