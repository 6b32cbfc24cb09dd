/*
 * Parses a Monk message structure file line by line into an STCMsgStruct. Leading ';' comment
 * lines fill the header, the line holding -delm gives the delimiters, and '(load' lines are
 * skipped. The remaining lines become definition elements, nested by a running parenthesis count.
 * With readGlobalTemplates set, each referenced global template is read by a recursive call; all
 * these calls share one dictionary, which starts empty in the public overload and is copied into
 * every result read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    /// <summary>
    /// Reads an e*Gate (Monk) message structure file (.ssc): the commented header, the delimiter definition, the
    /// global template references and the nested element definitions.
    /// </summary>
    public static class MsgStructReader
    {
        #region Constants

        private const string HEADER_MSG_STRUCTURE = "MsgStructure:";
        private const string HEADER_USER_COMMENT = "UserComment:";
        private const string HEADER_VERSION = "Version:";
        private const string HEADER_FORMAT_OPTION = "FormatOption:";
        private const string HEADER_REP_SEPARATOR = "RepSeparator:";
        private const string HEADER_ESCAPE = "Escape:";
        private const string HEADER_DEFAULT_DELIMITERS = "DefaultDelimiters:";

        private const string DELIMITER_DEFINITION = "-delm";
        private const string DELIMITER_END_OF_RECORD = "endofrec";

        #endregion

        #region Methods

        /// <summary>
        /// Reads the message structure of a .ssc file.
        /// </summary>
        /// <param name="filePath">The .ssc file.</param>
        /// <param name="schemaName">The eGate schema the file belongs to (where global templates are searched first).</param>
        /// <param name="readGlobalTemplates">Whether the global templates referenced are read too.</param>
        public static STCMsgStruct ReadMessageStructure(string filePath, string schemaName, bool readGlobalTemplates)
        {
            return ReadMessageStructure(filePath, schemaName, readGlobalTemplates, new Dictionary<string, STCMsgStruct>());
        }

        private static STCMsgStruct ReadMessageStructure(string filePath, string schemaName, bool readGlobalTemplates, Dictionary<string, STCMsgStruct> globalTemplates)
        {
            var result = new STCMsgStruct();
            // The context records which sections were seen. Only MsgStructureDefinitionStart
            // changes how lines are parsed here; the other flags are only set.
            var context = new MsgStructReaderContext();
            int depth = 0;
            // Stack of elements whose closing parenthesis has not been seen yet. Its top is the
            // parent of the next element, and depth always equals its size.
            var openElements = new List<MsgStructDefinitionElement>();

            foreach (string rawLine in File.ReadAllLines(filePath))
            {
                string line = rawLine.Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                // Comment lines feed the header only before the first element. After that they are
                // skipped entirely, so they never change the parenthesis count.
                if (line.StartsWith(";"))
                {
                    if (!context.MsgStructureDefinitionStart)
                    {
                        context.MsgStructureHeaderStart = true;
                        ManageHeader(line.TrimStart(';').Trim(), result.Header);
                    }
                    continue;
                }
                if (context.MsgStructureHeaderStart)
                {
                    context.MsgStructureHeaderEnd = true;
                }

                // A line containing -delm is taken whole as the delimiter definition and never
                // becomes an element.
                if (line.Contains(DELIMITER_DEFINITION))
                {
                    context.DelimiterStructureStart = true;
                    ManageDelimiters(line, result.Delimiters, context);
                    context.DelimiterStructureEnd = true;
                    continue;
                }

                if (line.StartsWith("(load"))
                {
                    context.GlobalTemplateReferenceStart = true;
                    continue;
                }

                var element = new MsgStructDefinitionElement(line);
                int balance = GetParenthesisBalance(line);
                // Only a line for which MsgStructDefinitionElement finds both a name and a type
                // counts as an element. The first such line becomes the root and resets the stack.
                if (!string.IsNullOrEmpty(element.Name) && !string.IsNullOrEmpty(element.Type))
                {
                    context.MsgStructureDefinitionStart = true;
                    if (result.RootStruct == null)
                    {
                        result.RootStruct = element;
                        depth = 0;
                        openElements.Clear();
                    }
                    else
                    {
                        var parent = openElements.Count > 0 ? openElements[openElements.Count - 1] : result.RootStruct;
                        element.Parent = parent;
                        parent.Children.Add(element);
                    }
                    context.CurrentMsgStructElement = element;
                    openElements.Add(element);
                    depth++;

                    if (readGlobalTemplates && element.IsReference && !string.IsNullOrEmpty(element.ReferencePath))
                    {
                        AddGlobalTemplate(element.ReferencePath, schemaName, globalTemplates);
                    }

                    // The element line opens one level; each extra closing parenthesis closes one.
                    CloseElements(balance - 1, openElements, ref depth);
                }
                else if (context.MsgStructureDefinitionStart)
                {
                    // Lines that are not elements, such as a lone ')' with balance -1, only close
                    // levels. Before the first element their parentheses are ignored.
                    CloseElements(balance, openElements, ref depth);
                }

                // Reaching depth 0 only marks the end in the context; reading still goes on to the
                // end of the file.
                if (context.MsgStructureDefinitionStart && depth <= 0 && result.RootStruct != null)
                {
                    context.MsgStructureDefinitionEnd = true;
                }
            }

            // Copies the shared dictionary, so a nested read's result also holds every template
            // collected so far. A template that is still being read appears here with a null
            // value.
            foreach (var entry in globalTemplates)
            {
                result.GlobalTemplates[entry.Key] = entry.Value;
            }
            return result;
        }

        /// <summary>
        /// Removes one open element per unit of negative balance and stops when the stack is empty;
        /// a balance of 0 or more removes nothing. Example: an element line '(A ... )' has balance
        /// 0, so the caller passes -1 and the element just pushed is popped again. A line ending in
        /// '))' passes -2 and also closes its parent.
        /// </summary>
        private static void CloseElements(int balance, List<MsgStructDefinitionElement> openElements, ref int depth)
        {
            for (int i = 0; i > balance && openElements.Count > 0; i--)
            {
                openElements.RemoveAt(openElements.Count - 1);
                depth--;
            }
        }

        /// <summary>
        /// Counts the opened parentheses minus the closed ones, leaving out quoted text and Monk character literals (#\x).
        /// </summary>
        private static int GetParenthesisBalance(string line)
        {
            int balance = 0;
            bool inQuote = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (c == '"')
                {
                    inQuote = !inQuote;
                }
                else if (!inQuote && c == '#' && i + 2 < line.Length && line[i + 1] == '\\')
                {
                    // Skips the '#', the backslash and the literal character, so '#\(' or '#\)' is
                    // not counted. The hex digits of a '#\x..' literal are not parentheses anyway.
                    i += 2;
                }
                else if (!inQuote && c == ';')
                {
                    // An unquoted ';' starts a Monk comment, so nothing after it is counted.
                    break;
                }
                else if (!inQuote && c == '(')
                {
                    balance++;
                }
                else if (!inQuote && c == ')')
                {
                    balance--;
                }
            }
            return balance;
        }

        private static void AddGlobalTemplate(string referencePath, string schemaName, Dictionary<string, STCMsgStruct> globalTemplates)
        {
            // A key already present is either loaded or still being read. Returning here avoids
            // reading a template twice and ends the recursion when templates reference each other.
            if (globalTemplates.ContainsKey(referencePath))
            {
                return;
            }
            // The null placeholder is set before the recursive read, so nested references to this
            // path stop at the check above.
            globalTemplates[referencePath] = null;

            // The schema's own resource path is tried first, then the path from
            // ExtractGlobalTemplateReference. A template found in neither place is dropped from
            // the dictionary, so a later reference to the same path tries again.
            string path = STCUtil.GetResourcePath(schemaName, referencePath);
            if (!File.Exists(path))
            {
                path = STCUtil.ExtractGlobalTemplateReference(referencePath);
            }
            if (path != null && File.Exists(path))
            {
                // Passing true and the same dictionary makes the read follow references through
                // every nested template.
                globalTemplates[referencePath] = ReadMessageStructure(path, schemaName, true, globalTemplates);
            }
            else
            {
                globalTemplates.Remove(referencePath);
            }
        }

        private static void ManageHeader(string line, MsgStructureHeader header)
        {
            // Header keys are matched by prefix and each value is trimmed. Lines with no known key
            // are ignored.
            if (line.StartsWith(HEADER_MSG_STRUCTURE))
                header.MsgStructure = line.Substring(HEADER_MSG_STRUCTURE.Length).Trim();
            else if (line.StartsWith(HEADER_USER_COMMENT))
                header.UserComment = line.Substring(HEADER_USER_COMMENT.Length).Trim();
            else if (line.StartsWith(HEADER_VERSION))
                header.Version = line.Substring(HEADER_VERSION.Length).Trim();
            else if (line.StartsWith(HEADER_FORMAT_OPTION))
                header.FormatOption = line.Substring(HEADER_FORMAT_OPTION.Length).Trim();
            else if (line.StartsWith(HEADER_REP_SEPARATOR))
            {
                // Only the first character of the value is kept. An empty value leaves the
                // property unchanged.
                string value = line.Substring(HEADER_REP_SEPARATOR.Length).Trim();
                if (value.Length > 0)
                    header.RepSeparator = value[0];
            }
            else if (line.StartsWith(HEADER_ESCAPE))
            {
                string value = line.Substring(HEADER_ESCAPE.Length).Trim();
                if (value.Length > 0)
                    header.Escape = value[0];
            }
            else if (line.StartsWith(HEADER_DEFAULT_DELIMITERS))
                header.DefaultDelimiters = line.Substring(HEADER_DEFAULT_DELIMITERS.Length).Trim();
        }

        /// <summary>
        /// Reads the delimiters (Monk character literals #\c or #\xHH) in their order: end of record, field, repeat,
        /// component, sub-component.
        /// </summary>
        private static void ManageDelimiters(string line, DelimiterStructure delimiters, MsgStructReaderContext context)
        {
            var characters = new List<char>();
            for (int i = 0; i + 2 < line.Length + 1; i++)
            {
                // Only '#\' followed by a character counts as a literal; other text between
                // literals is skipped.
                if (line[i] == '#' && i + 2 < line.Length && line[i + 1] == '\\')
                {
                    // '#\x' followed by two hex digits is a character code. For example, '#\x0D'
                    // adds the character with code 13 and moves past all five characters. Without
                    // two hex digits, the 'x' itself is taken as the character.
                    if ((line[i + 2] == 'x' || line[i + 2] == 'X') && i + 4 < line.Length && IsHex(line[i + 3]) && IsHex(line[i + 4]))
                    {
                        characters.Add((char)Convert.ToInt32(line.Substring(i + 3, 2), 16));
                        i += 4;
                    }
                    else
                    {
                        characters.Add(line[i + 2]);
                        i += 2;
                    }
                }
            }
            // Literals are assigned by position. With fewer than five, the remaining delimiters
            // and their context flags are left unchanged; literals after the fifth are ignored.
            if (characters.Count > 0) { delimiters.EndOfRecordDelimiter = characters[0]; context.EndOfRecordDelimiter = true; }
            if (characters.Count > 1) { delimiters.FieldDelimiter = characters[1]; context.FieldDelimiter = true; }
            if (characters.Count > 2) { delimiters.RepeatDelimiter = characters[2]; context.RepeatDelimiter = true; }
            if (characters.Count > 3) { delimiters.ComponentDelimiter = characters[3]; context.ComponentDelimiter = true; }
            if (characters.Count > 4) { delimiters.SubComponentDelimiter = characters[4]; context.SubComponentDelimiter = true; }
        }

        private static bool IsHex(char c)
        {
            return Uri.IsHexDigit(c);
        }

        #endregion
    }
}
