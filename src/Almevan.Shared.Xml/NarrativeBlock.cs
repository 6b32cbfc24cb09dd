/*
 * Represents narrative text as a tree of blocks: a named block stands for a tag wrapping child
 * blocks, and an unnamed block holds plain text. ParseContent builds such a tree from tag-marked
 * text by tracking the currently open parent, and GetMessage renders a tree back into tag-marked
 * text. ReadXml and WriteXml store the same tree using Name and Content attributes and nested
 * NarrativeBlock elements. Parent links are set when children are created by copying, parsing or
 * reading, and ParseContent follows them upward on closing tags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Linq;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml
{
    public class NarrativeBlock : IXmlSerializable
    {
        public const string XML_ATTRIBUTE_NAME = "Name";
        public const string XML_ATTRIBUTE_CONTENT = "Content";

        public const string XML_ELEMENT_NARRATIVE_BLOCK = "NarrativeBlock";

        private List<NarrativeBlock> _narrativeBlocks;

        public NarrativeBlock()
        {
        }

        /// <summary>
        /// Rebuilds each child recursively and points the new children's Parent at this copy. The
        /// copy's own Parent is not taken from the source and stays null.
        /// </summary>
        public NarrativeBlock(NarrativeBlock copy)
        {
            if (copy != null)
            {
                Name = copy.Name;
                Content = copy.Content;
                
                if (copy.ContainsNarrativeBlock)
                {
                    foreach (NarrativeBlock newNarrativeBlock in copy.NarrativeBlocks)
                    {
                        NarrativeBlocks.Add(new NarrativeBlock(newNarrativeBlock) { Parent = this });
                    }
                }
            }
        }

        public NarrativeBlock(string content)
        {
            Content = content;
        }

        #region Properties

        public NarrativeBlock Parent { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        
        public List<NarrativeBlock> NarrativeBlocks
        {
            get
            {
                if (_narrativeBlocks == null)
                {
                    _narrativeBlocks = new List<NarrativeBlock>();
                }
                return _narrativeBlocks;
            }
            set
            {
                _narrativeBlocks = value;
            }
        }

        public Boolean ContainsNarrativeBlock
        {
            get
            {
                return _narrativeBlocks != null && NarrativeBlocks.Count > 0;
            }
        }

        #endregion

        /// <summary>
        /// A named block renders as &lt;Name&gt;children&lt;/Name&gt; and ignores its own Content.
        /// An unnamed block yields its Content, and a block with neither yields an empty string.
        /// Example: block b holding text "c" gives "&lt;b&gt;c&lt;/b&gt;", and a self-closing tag
        /// parsed by ParseContent comes back as an empty open/close pair.
        /// </summary>
        public String GetMessage()
        {
            StringBuilder result = new StringBuilder();

            if (!String.IsNullOrEmpty(Name))
            {
                StringBuilder narrativeBlocksMsg = new StringBuilder();

                if (ContainsNarrativeBlock)
                {
                    foreach (NarrativeBlock narrativeBlock in NarrativeBlocks)
                    {
                        narrativeBlocksMsg.Append(narrativeBlock.GetMessage());
                    }
                }

                result.AppendFormat(@"<{0}>{1}</{0}>", Name, narrativeBlocksMsg);
            }
            else if (!String.IsNullOrEmpty(Content))
            {
                result.Append(Content);
            }

            return result.ToString();
        }

        /// <summary>
        /// Opening tags create named blocks under the current parent and become the new parent
        /// unless self-closing. A closing tag climbs one level whatever its name. Runs of other
        /// characters gather into one unnamed text block. Example: "a&lt;b&gt;c&lt;/b&gt;d" gives
        /// top-level text "a", block b with child text "c", then text "d".
        /// </summary>
        public static List<NarrativeBlock> ParseContent(string content)
        {
            var result = new List<NarrativeBlock>();
            if (!String.IsNullOrEmpty(content))
            {
                var iterator = 0;
                var currentChar = content[iterator];
                NarrativeBlock currentParentNarrativeBlock = null;
                NarrativeBlock currentContentNarrativeBlock = null;

                while (iterator < content.Length)
                {
                    if (currentChar == '<')
                    {
                        // A '<' that is the last character is neither a tag nor text and is
                        // dropped.
                        if (iterator + 1 < content.Length)
                        {
                            if (content[iterator + 1] == '/')
                            {
                                ReadTag(content, ref iterator);
                                // A closing tag with no open parent leaves the parent null, so
                                // following text goes to the top level.
                                currentParentNarrativeBlock = currentParentNarrativeBlock?.Parent;
                                currentContentNarrativeBlock = null;
                            }
                            else
                            {
                                var tag = ReadTag(content, ref iterator);
                                // ReadTag stops with iterator on '>', so the preceding character
                                // shows whether the tag ended in "/>"; the '/' is never part of
                                // the name.
                                var isSelfClosing = content[iterator - 1] == '/';
                                var narrativeBlock = new NarrativeBlock { Name = tag, Parent = currentParentNarrativeBlock };
                                if (currentParentNarrativeBlock != null)
                                {
                                    currentParentNarrativeBlock.NarrativeBlocks.Add(narrativeBlock);
                                }
                                else
                                {
                                    result.Add(narrativeBlock);
                                }
                                if (!isSelfClosing)
                                {
                                    currentParentNarrativeBlock = narrativeBlock;
                                }
                                currentContentNarrativeBlock = null;
                            }
                        }
                    }
                    else
                    {
                        // Consecutive text characters extend the same block until a tag resets
                        // currentContentNarrativeBlock, so text after a tag starts a new block at
                        // the right level.
                        if (currentContentNarrativeBlock == null)
                        {
                            currentContentNarrativeBlock = new NarrativeBlock { };
                            if (currentParentNarrativeBlock != null)
                            {
                                currentParentNarrativeBlock.NarrativeBlocks.Add(currentContentNarrativeBlock);
                            }
                            else
                            {
                                result.Add(currentContentNarrativeBlock);
                            }
                        }
                        // Content starts null, and string concatenation treats null as empty.
                        currentContentNarrativeBlock.Content += currentChar.ToString();
                    }

                    iterator++;
                    currentChar = iterator < content.Length ? content[iterator] : ' ';
                }
            }

            return result;
        }

        /// <summary>
        /// Collects characters from position up to the next '&gt;', leaving out '&lt;' and '/', and
        /// advances position by reference so the caller resumes at '&gt;'. Spaces and attributes
        /// between the brackets become part of the name, and an unterminated tag runs to the end of
        /// the string.
        /// </summary>
        private static string ReadTag(string content, ref int position)
        {
            var tag = new StringBuilder();
            {
                var currentChar = position < content.Length ? content[position] : '>';
                while (position < content.Length && currentChar != '>')
                {
                    if (currentChar != '<' && currentChar != '/')
                    {
                        tag.Append(currentChar);
                    }
                    position++;
                    currentChar = position < content.Length ? content[position] : ' ';
                }
            }

            return tag.ToString();
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // IsEmptyElement is read before ReadStartElement moves past the tag. Nested
            // NarrativeBlock elements become children with Parent set to this, and any other
            // element is skipped.
            if (reader.MoveToContent() == XmlNodeType.Element)
            {
                var isEmptyElement = reader.IsEmptyElement;

                // Read attributes
                Name = reader[XML_ATTRIBUTE_NAME];
                Content = reader[XML_ATTRIBUTE_CONTENT];

                // Go to content
                reader.ReadStartElement();

                if (!isEmptyElement)
                {
                    // Read elements
                    while (reader.MoveToContent() == XmlNodeType.Element)
                    {
                        if (reader.LocalName == XML_ELEMENT_NARRATIVE_BLOCK)
                        {
                            var rule = new NarrativeBlock { Parent = this };
                            rule.ReadXml(reader);
                            NarrativeBlocks.Add(rule);
                        }
                        else
                        {
                            // Skip element
                            reader.Skip();
                        }
                    }

                    reader.ReadEndElement();
                }
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            // Write attributes
            if (!String.IsNullOrEmpty(Name))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_NAME, Name);
            }

            if (!String.IsNullOrEmpty(Content))
            {
                writer.WriteAttributeString(XML_ATTRIBUTE_CONTENT, Content);
            }

            if (ContainsNarrativeBlock)
            {
                XmlUtil.WriteXmlSerializableEnumerable(writer, XML_ELEMENT_NARRATIVE_BLOCK, NarrativeBlocks);
            }
        }

        #endregion
    }
}
