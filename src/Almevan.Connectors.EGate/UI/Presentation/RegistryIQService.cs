/*
 * Maps one comma-separated line onto a service record: a DLL directory, file, type and integer
 * flags, plus a set of function-name strings for initialize, terminate, message get, put, peek,
 * commit, rollback and similar steps. ParseLine assigns 22 fields by position. It converts two of
 * them to Boolean and one to an integer through FormatUtil, and keeps every other field as raw
 * text. A missing or short line leaves all properties at their defaults.
 */
using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class RegistryIQService
    {
        public RegistryIQService()
        {
        }

        public RegistryIQService(String line)
        {
            ParseLine(line);
        }

        public String LogicalName { get; set; }

        /// <summary>
        /// Filled from the second field, index 1.
        /// </summary>
        public Boolean DBParametersRequired { get; set; }

        public String FileReaderDllDirectory { get; set; }

        public String FileReaderDllFile { get; set; }

        public String FileReaderDllFileType { get; set; }

        public int FileReaderDllFlags { get; set; }

        public String FunctionInitialize { get; set; }

        public String FunctionTerminate { get; set; }

        public String FunctionReorganize { get; set; }

        public String FunctionMessageFree { get; set; }

        public String FunctionMessageGet { get; set; }

        public String FunctionMessagePeek { get; set; }

        public String FunctionMessageMark { get; set; }

        public String FunctionMessagePut { get; set; }

        public String FunctionMessageExpire { get; set; }

        public String FunctionBeginTransformation { get; set; }

        public String FunctionCommit { get; set; }

        public String FunctionRoolback { get; set; }

        public String FunctionGetSharedHandle { get; set; }

        public String FunctionControl { get; set; }

        public Boolean ExternalParametersRequired { get; set; }

        public String FunctionPostTransformation { get; set; }

        private void ParseLine(String line)
        {
            if (!String.IsNullOrEmpty(line))
            {
                string[] entries = line.Split(new char[] { ',' });
                // 22 fields are required, indices 0 to 21. A 21-field line, such as one without
                // the trailing post-transformation name, sets nothing.
                if (entries.Length > 21)
                {
                    LogicalName = entries[0];
                    DBParametersRequired = FormatUtil.TryParseBool(entries[1]);
                    FileReaderDllDirectory = entries[2];
                    FileReaderDllFile = entries[3];
                    FileReaderDllFileType = entries[4];
                    FileReaderDllFlags = FormatUtil.TryParseInt(entries[5]);
                    FunctionInitialize = entries[6];
                    FunctionTerminate = entries[7];
                    FunctionReorganize = entries[8];
                    FunctionMessageFree = entries[9];
                    FunctionMessageGet = entries[10];
                    FunctionMessagePeek = entries[11];
                    FunctionMessageMark = entries[12];
                    FunctionMessagePut = entries[13];
                    FunctionMessageExpire = entries[14];
                    FunctionBeginTransformation = entries[15];
                    FunctionCommit = entries[16];
                    FunctionRoolback = entries[17];
                    FunctionGetSharedHandle = entries[18];
                    FunctionControl = entries[19];
                    // Index 20 is a Boolean that sits between two function-name fields. The field
                    // order must therefore match exactly, or this flag is parsed from a name.
                    ExternalParametersRequired = FormatUtil.TryParseBool(entries[20]);
                    FunctionPostTransformation = entries[21];
                }
            }
        }
    }
}
