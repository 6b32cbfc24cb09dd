/*
 * Builds a conformance-profile report as an OpenXML Word Document held in memory. The constructor
 * seeds the body with a title block. CreateDocument appends a table of contents and then, in a
 * fixed order, extra content, message structures, segment tables, data-type tables and value
 * tables, each limited by the SimpleSpecificationFilter selections. A single int bookmark counter
 * is passed by ref through every Insert and Add method so bookmark numbers keep rising across
 * sections. Four key-to-reference maps let a hyperlink and the heading it targets share one
 * reference, whichever is written first. FinalizeDocument appends the section properties and
 * belongs at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevan.Report.Util;
using Almevan.Report.ConformanceProfile.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Wordprocessing;

namespace Almevan.Report.ConformanceProfile
{
    /// <summary>
    /// Holds one report in progress. The bookmark maps, the image list and the body all persist
    /// between calls, so a second CreateDocument call passes the same guard and appends every
    /// section again to the same body.
    /// </summary>
    public class ConformanceProfileWordReport
    {
        #region Fields (7)

        /// <summary>
        /// The whole document. Its first child is the Body that every Append goes through via the
        /// Body property; the constructor sets it and nothing replaces it.
        /// </summary>
        private Document _content;
        /// <summary>
        /// Images taken from extra-content image controls, each tagged with its relationship id. It
        /// is created lazily through ReportImages and handed out by GetReportImages.
        /// </summary>
        private List<ReportImage> _reportImage;
        /// <summary>
        /// Key-to-bookmark-reference maps, one each for messages, segments, data types and value
        /// tables. A reference is created the first time a key is asked for, by either a hyperlink
        /// or the heading it points at, and is reused after that. Both ends therefore agree even
        /// when the link is written before its target.
        /// </summary>
        private Dictionary<string, string> _messageBookmark;
        private Dictionary<string, string> _segmentBookmark;
        private Dictionary<string, string> _dataTypeBookmark;
        private Dictionary<string, string> _tableBookmark;
        /// <summary>
        /// Holds the selections and options that drive every section. CreateDocument replaces it
        /// with its argument, and the SpecificationFilter getter creates an empty one if it is read
        /// before being set.
        /// </summary>
        private SimpleSpecificationFilter _specificationFilter;

        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Seeds the body with six children: title, subtitle, description, an empty bookmarked
        /// placeholder named after specificationId, a blank paragraph and page spacing.
        /// CreateDocument only runs when the body has more than three children, so this seeding is
        /// what enables it.
        /// </summary>
        public ConformanceProfileWordReport(string name, string description, string specificationId)
        {
            // The description and the placeholder take the bookmark ids int.MaxValue - 1 and
            // int.MaxValue, the top of the range. The counter that CreateDocument starts at 0 and
            // only ever increases therefore does not reach them in practice.
            _content = new Document(
                                        new Body(
                                                    DocumentUtil.CreateTextParagraph("Title", "Conformance Profile"),
                                                    DocumentUtil.CreateTextParagraph("Subtitle", name),
                                                    DocumentUtil.CreateTextParagraph("Description", description, int.MaxValue - 1, "SpecificationDescription"),
                                                    DocumentUtil.CreateTextParagraph("GhostBookmark", string.Empty, int.MaxValue, String.Format("PId_{0}", specificationId), true),
                                                    DocumentUtil.CreateBlankParagraph(),
                                                    DocumentUtil.CreatePageSpacing()
                                                    )
                                    );
        }

        #endregion Constructors

        #region Properties (8)

        /// <summary>
        /// Set by CreateDocument before any section is written. Its element goes into the body
        /// right after the seed paragraphs and ahead of all section headings.
        /// </summary>
        private TableOfContent TableOfContent { get; set; }

        /// <summary>
        /// Contains the data to be printed on report
        /// </summary>
        private OpenXmlElement Body
        {
            // Returns the first child of _content, which the constructor made the Body. When
            // _content is null or has no children, a new Body that is not attached to anything is
            // returned, so content appended to it never reaches the document. CreateDocument and
            // FinalizeDocument check for content before appending for this reason.
            get
            {
                if (_content != null && _content.Count() > 0)
                {
                    return _content.ElementAt(0);
                }
                return new Body();
            }
        }

        /// <summary>
        /// Creates an empty filter on first read, so the Insert methods can query it without
        /// checking for null.
        /// </summary>
        public SimpleSpecificationFilter SpecificationFilter
        {
            get
            {
                if (_specificationFilter == null)
                {
                    _specificationFilter = new SimpleSpecificationFilter();
                }
                return _specificationFilter;
            }
            set
            {
                _specificationFilter = value;
            }
        }

        /// <summary>
        /// Created on first use and read only by GetMessageBookmark. The segment, data-type and
        /// table maps below follow the same lazy pattern for their own get-or-create helpers.
        /// </summary>
        private Dictionary<string, string> MessageBookmark
        {
            get
            {
                if (_messageBookmark == null)
                {
                    _messageBookmark = new Dictionary<string, string>();
                }
                return _messageBookmark;
            }
        }

        private Dictionary<string, string> SegmentBookmark
        {
            get
            {
                if (_segmentBookmark == null)
                {
                    _segmentBookmark = new Dictionary<string, string>();
                }
                return _segmentBookmark;
            }
        }

        private Dictionary<string, string> DataTypeBookmark
        {
            get
            {
                if (_dataTypeBookmark == null)
                {
                    _dataTypeBookmark = new Dictionary<string, string>();
                }
                return _dataTypeBookmark;
            }
        }

        private Dictionary<string, string> TableBookmark
        {
            get
            {
                if (_tableBookmark == null)
                {
                    _tableBookmark = new Dictionary<string, string>();
                }
                return _tableBookmark;
            }
        }

        /// <summary>
        /// Created on first use, so GetReportImages returns an empty list, not null, when no image
        /// control was printed.
        /// </summary>
        private List<ReportImage> ReportImages
        {
            get
            {
                if (_reportImage == null)
                {
                    _reportImage = new List<ReportImage>();
                }
                return _reportImage;
            }
        }

        #endregion Properties

        #region Methods (21)

        /// <summary>
        /// Triggers to create the document
        /// </summary>
        public void CreateDocument(SimpleSpecificationFilter specificationFilter)
        {
            //Only if exist some content in document progress (title, subtitle...)
            if (_content != null && _content.Count() > 0 && _content.ElementAt(0).Count() > 3 && specificationFilter != null && specificationFilter.SpecificationDefinition != null)
            {
                //Loads the specification filter
                SpecificationFilter = specificationFilter;

                //Loads the specification and with that information starts to create the report
                SpecificationDefinition specificationDefinition = specificationFilter.SpecificationDefinition;

                // A single counter for the whole run, passed by ref so each section carries on
                // from where the previous one stopped.
                var bookmarkId = 0;

                // The table of contents is appended before any section heading, so it sits between
                // the seed paragraphs and the first section.
                TableOfContent = new TableOfContent();
                Body.Append(TableOfContent.GetOpenXmlElement());

                // Looked up only when the specification names a template. When it is null, every
                // section falls back to no custom controls and no custom columns.
                var customTemplate = string.IsNullOrEmpty(specificationDefinition.CustomTemplateId) ? null : ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(specificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);

                // These calls fix the order of the sections in the document: extra content,
                // messages, segments, data types, then value tables. Each call continues the same
                // counter.
                InsertExtraContent(specificationDefinition, customTemplate, ref bookmarkId);

                InsertMessageDefinition(specificationDefinition, customTemplate, ref bookmarkId);

                // Segments come after messages, but the message structure rows may already have
                // created segment references through GetSegmentBookmark. The segment headings then
                // reuse those references, so the links resolve.
                InsertSegmentDefinition(specificationDefinition, customTemplate, ref bookmarkId);

                InsertFieldDefinition(specificationDefinition, customTemplate, ref bookmarkId);

                InsertTable(specificationDefinition, customTemplate, ref bookmarkId);
            }
        }

        /// <summary>
        /// Closes the body with its section properties: default header and footer, page size,
        /// margins, column spacing and line pitch. WordprocessingML expects the body's final sectPr
        /// to be its last child, so call this after CreateDocument; calling it twice appends a
        /// second one.
        /// </summary>
        public void FinalizeDocument()
        {
            //Only if exist some content in document progress
            if (_content != null && _content.Count() > 0)
            {
                // Sizes follow the OpenXML unit of twentieths of a point, so the 720 margins are
                // half an inch. The header and footer are linked only by the relationship ids rId8
                // and rId9, which the package holding this body must define for the references to
                // resolve. Image ids start at rId100, which keeps them apart from these two.
                Body.Append(
                                        new SectionProperties(
                                                                  new HeaderReference
                                                                  {
                                                                      Type = HeaderFooterValues.Default,
                                                                      Id = "rId8"
                                                                  },
                                                                  new FooterReference
                                                                  {
                                                                      Type = HeaderFooterValues.Default,
                                                                      Id = "rId9"
                                                                  },

                                                                  new PageSize
                                                                  {
                                                                      Width = (UInt32Value)12240U,
                                                                      Height = (UInt32Value)15840U
                                                                  },
                                                                  new PageMargin
                                                                  {
                                                                      Top = 720,
                                                                      Right = (UInt32Value)720U,
                                                                      Bottom = 720,
                                                                      Left = (UInt32Value)720U,
                                                                      Header = (UInt32Value)708U,
                                                                      Footer = (UInt32Value)708U,
                                                                      Gutter = (UInt32Value)0U
                                                                  },
                                                                  new Columns()
                                                                  {
                                                                      Space = "708"
                                                                  },
                                                                  new DocGrid
                                                                  {
                                                                      LinePitch = 360
                                                                  }
                                                              )
                                );
            }
        }

        /// <summary>
        /// Returns the document content as XML
        /// </summary>
        public string GetContent()
        {
            // Serializes the whole Document, seed paragraphs and section properties included. It
            // returns an empty string only when _content is null.
            if (_content != null)
            {
                return _content.OuterXml;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns the live Document instance, so anything appended later also shows in what the
        /// caller holds.
        /// </summary>
        public Document GetDocument()
        {
            return _content;
        }

        /// <summary>
        /// Returns the internal list itself rather than a snapshot, creating it empty when no image
        /// was added.
        /// </summary>
        public List<ReportImage> GetReportImages()
        {
            return ReportImages;
        }

        /// <summary>
        /// Writes the extra-content section from the specification's custom control values, laid
        /// out by the template's specification-level controls. A control is written only when it is
        /// marked Printed and its stored value exists and has the same Type. Each written control
        /// gets a name paragraph followed by a grid table, a picture or a text paragraph. The
        /// heading is written whenever CustomControlValues is not null, even if no template or
        /// printable control follows.
        /// </summary>
        private void InsertExtraContent(SpecificationDefinition specificationDefinition, CustomTemplate customTemplate, ref int bookmarkId)
        {
            //If exists extra content to insert
            if (specificationDefinition.CustomControlValues != null)
            {
                Body.Append(
                    DocumentUtil.CreatePageSpacing()
                    );

                string bookmarkRef;

                // Bookmark arithmetic used throughout the file: C# evaluates arguments left to
                // right. With bookmarkId = 4, the call receives 4, then ++bookmarkId passes 5 and
                // leaves the counter at 5, and the next line raises it to 6. Each heading written
                // this way uses two ids.
                Body.Append(
                    DocumentUtil.CreateTextParagraph("Heading2", ResourceUtil.GetResource(Resource.ResourceManager, "ttlExtraContentTitle"), bookmarkId, out bookmarkRef, ++bookmarkId, "ExtraContentHeading")
                    );
                // Moves past the second id that the pre-increment handed out, so the next element
                // starts on an unused number.
                bookmarkId++;

                Body.Append(
                    DocumentUtil.CreateBlankParagraph()
                    );

                // Stays null when there is no template, or when the template has no entry under
                // the specification-level key. In either case only the heading and a blank
                // paragraph are written.
                CustomControl customTemplateSpecification = null;

                if (customTemplate != null)
                {
                    if (customTemplate.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()))
                    {
                        customTemplateSpecification = customTemplate.CustomControls[SpecificationDefinitionCustomControlType.SpecificationDefinitionCustomControls.ToString()];
                    }
                }

                //If exists custom controls for specification and can be printed
                if (customTemplateSpecification != null && customTemplateSpecification.ContainsControl)
                {
                    // Local to this call. Images get rId100, rId101 and so on in the order they
                    // are met, and each ReportImage and the Picture built from it carry that id.
                    var imageId = 100;

                    foreach (ICustomControl customControl in customTemplateSpecification.Controls)
                    {
                        if (customControl.Printed)
                        {
                            // Looks up the stored value by control name. A printed control without
                            // a stored value produces no output at all, not even its name.
                            var customControlValue = specificationDefinition.CustomControlValues.Values.ContainsKey(customControl.Name) ? specificationDefinition.CustomControlValues.Values[customControl.Name] : null;

                            // Requiring the same Type lines up the value's kind with the control's
                            // kind before the switch casts them. The casts below are still checked
                            // for null.
                            if (customControlValue != null && customControl.Type == customControlValue.Type)
                            {
                                // The name paragraph is written before the switch. A value that
                                // the switch then skips with continue (a non-grid value, an image
                                // without a stream, empty text) still leaves its name in the
                                // document.
                                Body.Append(
                                        DocumentUtil.CreateTextParagraph("ExtraContentName", customControl.Name, bookmarkId, out bookmarkRef, ++bookmarkId, String.Format("ExtraContentName_{0}", customControl.Name))
                                    );
                                bookmarkId++;

                                switch (customControl.Type)
                                {
                                    case CustomControlType.Grid:
                                        {
                                            var customControlGrid = customControl as CustomControlGrid;
                                            var customControlValueGrid = customControlValue as CustomControlValueGrid;

                                            if (customControlValueGrid == null)
                                            {
                                                // Because the switch sits inside the foreach,
                                                // continue moves on to the next control rather than
                                                // just leaving the switch.
                                                continue;
                                            }

                                            // Grid tables are 9000 dxa wide and centred. The table
                                            // takes the current id as an argument and the
                                            // post-increment advances the counter by one.
                                            var table = new Table("TableExtraContentGrid", 9000, TableWidthUnitValues.Dxa, false, JustificationValues.Center, 0, "05A0", bookmarkId++, String.Format("ExtraContent_Grid_{0}", customControl.Name), true);

                                            Body.Append(
                                                DocumentUtil.CreateBlankParagraph()
                                                );

                                            Body.Append(
                                                table.GetOpenXmlElement()
                                                );

                                            Body.Append(
                                                DocumentUtil.CreateBlankParagraph()
                                                );

                                            // The width is divided by the number of columns in the
                                            // grid definition, printed or not, using integer
                                            // division. With 4 columns of which 3 are printed,
                                            // each printed column gets 9000 / 4 = 2250 dxa.
                                            var columnWidth = 9000 / customControlGrid.CustomColumns.Count;
                                            // Keeps the printed columns in their original order so
                                            // the row cells built below line up with the header
                                            // columns added here.
                                            var customColumnPrinted = new List<CustomColumn>();
                                            
                                            foreach (var customColumn in customControlGrid.CustomColumns)
                                            {
                                                if (customColumn.Printed)
                                                {
                                                    customColumnPrinted.Add(customColumn);
                                                    // The format argument bookmarkId++ is evaluated
                                                    // after the plain bookmarkId argument. The column's
                                                    // bookmark id and the number in its name are
                                                    // therefore the same value, and the counter then
                                                    // rises by one per printed column.
                                                    table.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, String.Format("ExtraContentColumn_{0}_{1}", bookmarkId++, customColumn.Name));
                                                }
                                            }

                                            // One row per grid entry. A printed column with no
                                            // stored property becomes an empty cell, so every row
                                            // has as many cells as there are printed columns.
                                            foreach (CustomControlValueGridEntry gridEntry in customControlValueGrid.Entries)
                                            {
                                                var bookmarkValues = new IElement[customColumnPrinted.Count];
                                                for (var i = 0; i < customColumnPrinted.Count; i++)
                                                {
                                                    bookmarkValues[i] = new TextElement(gridEntry.CustomPropertyValues.ContainsKey(customColumnPrinted[i].Name) ? gridEntry.CustomPropertyValues[customColumnPrinted[i].Name] : String.Empty);
                                                }

                                                table.AddRow(bookmarkValues);
                                            }
                                        }
                                        break;
                                    case CustomControlType.Image:
                                        {
                                            var customControlValueImage = customControlValue as CustomControlValueImage;

                                            if (customControlValueImage == null || customControlValueImage.FileStream == null)
                                            {
                                                continue;
                                            }

                                            // Each image is recorded for GetReportImages and also
                                            // placed in the body, between two blank paragraphs.
                                            var reportImage = new ReportImage(customControlValueImage.Name, customControlValueImage.FileName, customControlValueImage.FileStream, String.Format("rId{0}", imageId++));
                                            ReportImages.Add(reportImage);
                                            var picture = new Picture(reportImage);

                                            Body.Append(
                                                DocumentUtil.CreateBlankParagraph()
                                                );

                                            Body.Append(
                                                DocumentUtil.CreatePictureParagraph(picture)
                                                );

                                            Body.Append(
                                                DocumentUtil.CreateBlankParagraph()
                                                );
                                        }
                                        break;
                                    case CustomControlType.Text:
                                        {
                                            var customControlValueText = customControlValue as CustomControlValueText;

                                            // Missing or empty text is skipped, which leaves only
                                            // the name paragraph written above.
                                            if (customControlValueText == null || String.IsNullOrEmpty(customControlValueText.Text))
                                            {
                                                continue;
                                            }

                                            // Text uses the Description style and takes one
                                            // bookmark id, which the next line advances past.
                                            Body.Append(
                                                DocumentUtil.CreateTextParagraph("Description", customControlValueText.Text, bookmarkId, String.Format("ExtraContent_Text_{0}", customControl.Name), true)
                                                );
                                            bookmarkId++;

                                            Body.Append(
                                                DocumentUtil.CreateBlankParagraph()
                                                );
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the message section when the filter selects at least one message. For each
        /// selected message, in key order, it writes the name, the trigger event, the response, an
        /// optional description and the segment structure table. The heading is written even when
        /// the specification's Messages is null.
        /// </summary>
        private void InsertMessageDefinition(SpecificationDefinition specificationDefinition, CustomTemplate customTemplate, ref int bookmarkId)
        {
            //Only if selected filter is not empty (some messages are selected)
            if (SpecificationFilter.GetSelectedMessages().Count > 0)
            {
                Body.Append(
                    DocumentUtil.CreatePageSpacing()
                    );

                string bookmarkRef;

                // Uses the same two-id pattern as the extra-content heading, so the counter ends
                // two above its starting value after the next line.
                Body.Append(
                    DocumentUtil.CreateTextParagraph("Heading2", ResourceUtil.GetResource(Resource.ResourceManager, "ttlMessageDefinitionTitle"), bookmarkId, out bookmarkRef, ++bookmarkId, "TriggerEventHeading")
                    );
                bookmarkId++;

                Body.Append(
                    DocumentUtil.CreateBlankParagraph()
                    );

                //If exists messages to insert
                if (specificationDefinition.Messages != null)
                {
                    //Gets custom controls for messages tab if exist
                    var customControlGridMessage = customTemplate != null ? customTemplate.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()) : null;

                    // Sorting by message key makes the output order independent of the
                    // dictionary's internal order.
                    foreach (KeyValuePair<string, MessageDefinition> key in specificationDefinition.Messages.OrderBy(p => p.Key))
                    {
                        if (SpecificationFilter.ContainsSelectedMessageFilter(key.Key))
                        {
                            // GetMessageBookmark gives this heading the same reference that any
                            // response link to this message uses, whether that link was written
                            // earlier or comes later.
                            Body.Append(
                                DocumentUtil.CreateTextParagraph("TriggerEventName", String.Format("{0} - {1}", key.Key, key.Value.EventDesc), bookmarkId, GetMessageBookmark(key.Key), ++bookmarkId, String.Format("TriggerEventName_{0}", key.Key))
                                );
                            bookmarkId++;

                            // Response messages get neither a trigger event line nor a response
                            // line of their own.
                            if (!key.Value.IsResponse)
                            {
                                if (!String.IsNullOrEmpty(key.Value.TriggerEvent))
                                {
                                    Body.Append(
                                        DocumentUtil.CreateTextParagraph("Description", string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageDefinitionTriggerEvent"), key.Value.TriggerEvent), bookmarkId, String.Format("TriggerEvent_{0}", key.Key), true)
                                        );
                                    bookmarkId++;
                                }

                                if (!String.IsNullOrEmpty(key.Value.Response))
                                {
                                    //If the response belongs to some message selected in the filter a link to the message it's created 
                                    if (SpecificationFilter.ContainsSelectedMessageFilter(key.Value.Response))
                                    {
                                        // A hyperlink is used only when the response message is
                                        // itself selected, because only selected messages get a
                                        // heading carrying that reference. The resource label is
                                        // passed alongside the response name as the link's
                                        // surrounding text.
                                        Body.Append(
                                            DocumentUtil.CreateHyperlinkParagraph("Description", new HyperlinkElement(key.Value.Response, ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageDefinitionResponse"), String.Empty, GetMessageBookmark(key.Value.Response)))
                                        );
                                    }
                                    else //Otherwise it's adding a normal text
                                    {
                                        // The plain-text fallback joins the label and the response
                                        // name directly, with no separator added here.
                                        Body.Append(
                                            DocumentUtil.CreateTextParagraph("Description", ResourceUtil.GetResource(Resource.ResourceManager, "lblMessageDefinitionResponse") + key.Value.Response)
                                        );
                                    }
                                }
                            }

                            // Descriptions appear only when ExportDescription is on and the text
                            // is not empty; each one takes one bookmark id.
                            if (SpecificationFilter.ExportDescription && !String.IsNullOrEmpty(key.Value.Description))
                            {
                                Body.Append(
                                    DocumentUtil.CreateTextParagraph("Description", key.Value.Description, bookmarkId, String.Format("TriggerEventDescription_{0}", key.Key), true)
                                );
                                bookmarkId++;
                            }

                            //Adding message structure
                            AddMessageStructure(key.Value, customControlGridMessage, ref bookmarkId);

                            // The blank paragraph after the structure table separates one message
                            // from the next.
                            Body.Append(
                                DocumentUtil.CreateBlankParagraph()
                                );
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the segment section for selected segments, ordered by ReportOrder and then by
        /// key. Each segment gets its name, id and optional description. When it has field
        /// references it also gets a field table with seven fixed columns and ELEMENT NAME, with
        /// custom columns either appended to that table or gathered into a separate extra-content
        /// table depending on AppendExtraContentColumnsToMainGrid. Component and subcomponent rows
        /// can be nested under each field, and field descriptions follow the table as paragraphs.
        /// </summary>
        private void InsertSegmentDefinition(SpecificationDefinition specificationDefinition, CustomTemplate customTemplate, ref int bookmarkId)
        {
            //Only if selected filter is not empty (some segments are selected)
            if (SpecificationFilter.GetSelectedSegments().Count > 0)
            {
                Body.Append(
                    DocumentUtil.CreatePageSpacing()
                    );

                string bookmarkRef;

                // This heading also consumes two ids, following the same left-to-right argument
                // evaluation as the other section headings.
                Body.Append(
                    DocumentUtil.CreateTextParagraph("Heading2", ResourceUtil.GetResource(Resource.ResourceManager, "ttlSegmentDefinitionTitle"), bookmarkId, out bookmarkRef, ++bookmarkId, "SegementHeading")
                    );
                bookmarkId++;

                Body.Append(
                    DocumentUtil.CreateBlankParagraph()
                    );

                //If exists segments to insert
                if (specificationDefinition.Segments != null)
                {
                    //Gets custom controls for Fields tab if exist
                    var customControlGridFields = customTemplate != null ? customTemplate.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()) : null;

                    // ReportOrder decides first; segments with equal ReportOrder fall back to key
                    // order.
                    foreach (KeyValuePair<string, SegmentDefinition> key in specificationDefinition.Segments.OrderBy(p => p.Value.ReportOrder).ThenBy(p => p.Key))
                    {
                        if (SpecificationFilter.ContainsSelectedSegmentFilter(key.Key))
                        {
                            // GetSegmentBookmark lets this heading share its reference with the
                            // segment hyperlinks in the message structure tables.
                            Body.Append(
                                DocumentUtil.CreateTextParagraph("SegmentName", String.Format("{0} - {1}", key.Key, key.Value.LongName), bookmarkId, GetSegmentBookmark(key.Key), ++bookmarkId, String.Format("SegmentName_{0}", key.Key))
                                );
                            bookmarkId++;

                            if (!String.IsNullOrEmpty(key.Value.SegmentId))
                            {
                                // The bookmark names in this block are built from the segment's
                                // Name, while the heading text and its bookmark use the dictionary
                                // key.
                                Body.Append(
                                    DocumentUtil.CreateTextParagraph("Description", string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblSegmentDefinitionSegmentId"), key.Value.SegmentId), bookmarkId, String.Format("SegmentId_{0}", key.Value.Name), true)
                                );
                                bookmarkId++;
                            }

                            if (SpecificationFilter.ExportDescription && !String.IsNullOrEmpty(key.Value.Description))
                            {
                                Body.Append(
                                    DocumentUtil.CreateTextParagraph("Description", key.Value.Description, bookmarkId, String.Format("SegmentDescription_{0}", key.Value.Name), true)
                                );
                                bookmarkId++;
                            }

                            // Counts the fields whose description paragraphs were written. When it
                            // stays 0, one blank paragraph closes the segment instead.
                            var fieldWithChildren = 0;

                            //If exists some field on the segment a new table is created
                            if (key.Value.FieldReferences != null && key.Value.FieldReferences.Count > 0)
                            {
                                //Sets the table for segment
                                var customColumns = customControlGridFields != null && customControlGridFields.CustomColumns != null ? customControlGridFields.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();

                                // The fixed columns below add up to 3326 dxa, and ELEMENT NAME
                                // plus any appended custom columns share the remaining 5674, which
                                // totals 9000.
                                var table = new Table("TableHL7like", 0, TableWidthUnitValues.Auto, false, JustificationValues.Center, 0, "05A0", bookmarkId++, String.Format("SegmentTable_{0}", key.Value.Name), true);

                                table.AddColumn("SEQ", 397, TableWidthUnitValues.Dxa);
                                table.AddColumn("IGNORE", 539, TableWidthUnitValues.Dxa);
                                table.AddColumn("LEN", 546, TableWidthUnitValues.Dxa);
                                table.AddColumn("DT", 454, TableWidthUnitValues.Dxa);
                                table.AddColumn("OPT", 397, TableWidthUnitValues.Dxa);
                                table.AddColumn("RPT/#", 539, TableWidthUnitValues.Dxa);
                                table.AddColumn("TBL#", 454, TableWidthUnitValues.Dxa);

                                // With AppendExtraContentColumnsToMainGrid on and 2 printed custom
                                // columns, columnNumber is 3, so ELEMENT NAME and each custom
                                // column get 5674 / 3 = 1891 dxa. With the option off, ELEMENT
                                // NAME takes the whole 5674.
                                var columnNumber = SpecificationFilter.AppendExtraContentColumnsToMainGrid ? 1 + customColumns.Count() : 1;
                                var columnWidth = 5674 / columnNumber;
                                
                                table.AddColumn("ELEMENT NAME", columnWidth, TableWidthUnitValues.Dxa);

                                if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                {
                                    foreach (CustomColumn customColumn in customColumns)
                                    {
                                        // The counter is advanced on a separate line, so the id
                                        // argument and the number in the name match, just as in
                                        // the extra-content grids.
                                        table.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId, customColumn.Name));
                                        bookmarkId++;
                                    }
                                }

                                // The table element goes into the body before any row is added;
                                // all the rows below are added through the same table object
                                // afterwards.
                                Body.Append(
                                    table.GetOpenXmlElement()
                                    );

                                Body.Append(
                                    DocumentUtil.CreateBlankParagraph()
                                    );

                                // Stays null unless custom columns go to a separate table and the
                                // segment holds custom values for them. The row loop checks it for
                                // null before writing extra rows.
                                Table tableExtraContent = null;

                                if ((!SpecificationFilter.AppendExtraContentColumnsToMainGrid) && key.Value.ContainsCustomValues(customColumns))
                                {
                                    // This caption paragraph has no bookmark, but the counter
                                    // still advances by one on the next line.
                                    Body.Append(
                                        DocumentUtil.CreateTextParagraph("Description", ResourceUtil.GetResource(Resource.ResourceManager, "ttlSegmentDefinitionExtraContent"))
                                    );
                                    bookmarkId++;

                                    tableExtraContent = new Table("TableExtraContent", 9000, TableWidthUnitValues.Dxa, false, JustificationValues.Center, 0, "05A0", bookmarkId++, String.Format("ExtraContent_Segment_{0}", key.Value.Name), true);

                                    tableExtraContent.AddColumn("SEQ", 397, TableWidthUnitValues.Dxa);

                                    // The extra table is 9000 wide and SEQ takes 397, leaving 8603
                                    // for the custom columns. For example, 3 columns get 2867 dxa
                                    // each.
                                    columnWidth = 8603 / customColumns.Count();

                                    foreach (CustomColumn customColumn in customColumns)
                                    {
                                        tableExtraContent.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId, customColumn.Name));
                                        bookmarkId++;
                                    }

                                    Body.Append(
                                        tableExtraContent.GetOpenXmlElement()
                                    );

                                    Body.Append(
                                        DocumentUtil.CreateBlankParagraph()
                                    );
                                }

                                // When ExcludeIgnoredElements is set, ignored field references
                                // produce no rows. Otherwise they are listed with Y in the IGNORE
                                // column.
                                var includeIgnoredElements = !SpecificationFilter.ExcludeIgnoredElements;

                                foreach (var fieldLink in key.Value.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList())
                                {
                                    // SEQ is the position in the full, unfiltered list, so
                                    // excluded ignored fields leave gaps. With fields 1 to 4 where
                                    // field 2 is ignored and excluded, the rows show 1, 3 and 4.
                                    var index = key.Value.FieldReferences.IndexOf(fieldLink);

                                    // Cells follow the header: SEQ, IGNORE, LEN, DT, OPT, RPT/#,
                                    // TBL#, ELEMENT NAME. DT and TBL# become hyperlinks only when
                                    // that data type or table is selected, so each link has a
                                    // heading to land on. RPT/# shows Y for a Max of *, blank for
                                    // 1, and the Max text otherwise, e.g. 3.
                                    var bookmarkTableRow = new List<IElement>
                                                   {
                                                       new TextElement((index + 1).ToString()),
                                                       new TextElement(fieldLink.Ignored ? "Y" : string.Empty),
                                                       new TextElement(fieldLink.Length.ToString()),
                                                       SpecificationFilter.ContainsSelectedDataTypeFilter(fieldLink.DataType) ? (IElement)new HyperlinkElement(fieldLink.DataType, string.Empty, string.Empty, GetDataTypeBookmark(fieldLink.DataType)) : new TextElement(fieldLink.DataType),
                                                       new TextElement(fieldLink.Usage.ToString()),
                                                       new TextElement(fieldLink.Max.Equals("*") ? "Y" : fieldLink.Max.Equals("1") ? string.Empty : fieldLink.Max),
                                                       !string.IsNullOrEmpty(fieldLink.Table) && SpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table) ? (IElement)new HyperlinkElement(fieldLink.Table, string.Empty, string.Empty, GetTableBookmark(fieldLink.Table)) : new TextElement(fieldLink.Table),
                                                       new TextElement(fieldLink.Name)
                                                   };

                                    // Custom values are appended in the same order the custom
                                    // header columns were added, so cells and headers stay
                                    // aligned.
                                    if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                    {
                                        foreach (CustomColumn customColumn in customColumns)
                                        {
                                            var value = fieldLink.GetCustomPropertyValue(customColumn.Name);
                                            bookmarkTableRow.Add(new TextElement(value));
                                        }
                                    }

                                    table.AddRow(bookmarkTableRow.ToArray());

                                    if (tableExtraContent != null)
                                    {
                                        // A row goes into the extra table only if at least one
                                        // custom value is non-empty. Its first cell repeats SEQ so
                                        // readers can match it to the main grid row.
                                        var renderLine = false;

                                        var bookmarkExtraTableRow = new IElement[customColumns.Count + 1];
                                        bookmarkExtraTableRow[0] = new TextElement((index + 1).ToString());
                                        for (var i = 0; i < customColumns.Count; i++)
                                        {
                                            var value = fieldLink.GetCustomPropertyValue(customColumns[i].Name);
                                            renderLine = renderLine || (!string.IsNullOrEmpty(value));
                                            bookmarkExtraTableRow[i + 1] = new TextElement(value);
                                        }

                                        if (renderLine)
                                        {
                                            tableExtraContent.AddRow(bookmarkExtraTableRow);
                                        }
                                    }

                                    // Nests component rows, and under them subcomponent rows, into
                                    // the same table. A data type is expanded only when GetField
                                    // finds a definition that is not final and more than one
                                    // reference remains after the ignored-element rule. A type
                                    // left with a single component adds no rows.
                                    if (SpecificationFilter.IncludeComponentsAndSubComponentsInSegmentTable)
                                    {
                                        FieldDefinition field = specificationDefinition.GetField(fieldLink.DataType);
                                        if (field != null && !field.IsFinal)
                                        {
                                            var fieldReferences = field.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList();
                                            if (fieldReferences.Count > 1)
                                            {
                                                foreach (var componentFieldLink in fieldReferences)
                                                {
                                                    // Component SEQ has the form field.component, e.g.
                                                    // 2.1 for the first component of field 2, again
                                                    // counted in the unfiltered list.
                                                    var indexComponent = field.FieldReferences.IndexOf(componentFieldLink);

                                                    // Component names are indented by four spaces and
                                                    // subcomponent names by eight, so the ELEMENT NAME
                                                    // column shows the nesting depth.
                                                    var componentTableRow = new List<IElement>
                                                                       {
                                                                           new TextElement(string.Format("{0}.{1}", index + 1, indexComponent + 1)),
                                                                           new TextElement(componentFieldLink.Ignored ? "Y" : string.Empty),
                                                                           new TextElement(componentFieldLink.Length.ToString()),
                                                                           SpecificationFilter.ContainsSelectedDataTypeFilter(componentFieldLink.DataType) ? (IElement)new HyperlinkElement(componentFieldLink.DataType, string.Empty, string.Empty, GetDataTypeBookmark(componentFieldLink.DataType)) : new TextElement(componentFieldLink.DataType),
                                                                           new TextElement(componentFieldLink.Usage.ToString()),
                                                                           new TextElement(componentFieldLink.Max.Equals("*") ? "Y" : componentFieldLink.Max.Equals("1") ? string.Empty : componentFieldLink.Max),
                                                                           !string.IsNullOrEmpty(componentFieldLink.Table) && SpecificationFilter.ContainsSelectedTableFilter(componentFieldLink.Table) ? (IElement)new HyperlinkElement(componentFieldLink.Table, string.Empty, string.Empty, GetTableBookmark(componentFieldLink.Table)) : new TextElement(componentFieldLink.Table),
                                                                           new TextElement(string.Format("    {0}", componentFieldLink.Name))
                                                                       };

                                                    if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                                    {
                                                        foreach (CustomColumn customColumn in customColumns)
                                                        {
                                                            var value = componentFieldLink.GetCustomPropertyValue(customColumn.Name);
                                                            componentTableRow.Add(new TextElement(value));
                                                        }
                                                    }
                                                    table.AddRow(componentTableRow.ToArray());

                                                    // Expansion stops at this second level. A
                                                    // subcomponent whose own data type has components is
                                                    // not expanded further.
                                                    FieldDefinition subcomponentField = specificationDefinition.GetField(componentFieldLink.DataType);
                                                    if (subcomponentField != null && !subcomponentField.IsFinal)
                                                    {
                                                        var subcomponentFieldReferences = subcomponentField.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList();
                                                        if (subcomponentFieldReferences.Count > 1)
                                                        {
                                                            foreach (var subcomponentSubFieldLink in subcomponentFieldReferences)
                                                            {
                                                                var indexSubcomponent = subcomponentField.FieldReferences.IndexOf(subcomponentSubFieldLink);

                                                                // SEQ becomes field.component.subcomponent, e.g.
                                                                // 2.1.3, and the row has the same cells and custom
                                                                // columns as the field row.
                                                                componentTableRow = new List<IElement>
                                                                               {
                                                                                   new TextElement(string.Format("{0}.{1}.{2}", index + 1, indexComponent + 1,
                                                                                                                 indexSubcomponent + 1)),
                                                                                   new TextElement(subcomponentSubFieldLink.Ignored ? "Y" : string.Empty),
                                                                                   new TextElement(subcomponentSubFieldLink.Length.ToString()),
                                                                                   SpecificationFilter.ContainsSelectedDataTypeFilter(subcomponentSubFieldLink.DataType) ? (IElement)new HyperlinkElement(subcomponentSubFieldLink.DataType, string.Empty, string.Empty, GetDataTypeBookmark(subcomponentSubFieldLink.DataType)) : new TextElement(subcomponentSubFieldLink.DataType),
                                                                                   new TextElement(subcomponentSubFieldLink.Usage.ToString()),
                                                                                   new TextElement(subcomponentSubFieldLink.Max.Equals("*") ? "Y" : subcomponentSubFieldLink.Max.Equals("1") ? string.Empty : subcomponentSubFieldLink.Max),
                                                                                   !string.IsNullOrEmpty(subcomponentSubFieldLink.Table) && SpecificationFilter.ContainsSelectedTableFilter(subcomponentSubFieldLink.Table) ? (IElement)new HyperlinkElement(subcomponentSubFieldLink.Table, string.Empty, string.Empty, GetTableBookmark(subcomponentSubFieldLink.Table)) : new TextElement(subcomponentSubFieldLink.Table),
                                                                                   new TextElement(string.Format("        {0}", subcomponentSubFieldLink.Name))
                                                                               };

                                                                if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                                                {
                                                                    foreach (CustomColumn customColumn in customColumns)
                                                                    {
                                                                        var value = subcomponentSubFieldLink.GetCustomPropertyValue(customColumn.Name);
                                                                        componentTableRow.Add(new TextElement(value));
                                                                    }
                                                                }
                                                                table.AddRow(componentTableRow.ToArray());
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Field descriptions follow the table as a name paragraph and
                                    // a description paragraph. The pre-increment gives both
                                    // paragraphs the same id value, and the counter ends two above
                                    // where it started.
                                    if (SpecificationFilter.ExportDescription && !String.IsNullOrEmpty(fieldLink.Description))
                                    {
                                        Body.Append(
                                            DocumentUtil.CreateTextParagraph("FieldName", String.Format("{0}.{1} - {2}", key.Key, index + 1, fieldLink.Name), ++bookmarkId, String.Format("SegmentFieldName_{0}.{1}", key.Key, index + 1))
                                            );

                                        Body.Append(
                                            DocumentUtil.CreateTextParagraph("DescriptionChildren", fieldLink.Description, bookmarkId, String.Format("SegmentFieldDescription_{0}.{1}", key.Key, index + 1), true)
                                            );
                                        bookmarkId++;

                                        fieldWithChildren++;
                                    }
                                }

                                //If field without chilren (but with description) isn't added the custom control for field re-adds the space with an exist custom control, (DocumentUtil.CreateBlankParagraph)
                                //if that didn't happen and there is just one field without children and with description the first space won't be added
                                if (fieldWithChildren == 0)
                                {
                                    // A blank paragraph is added only when no field description
                                    // followed the table, keeping the gap before the next segment.
                                    Body.Append(
                                            DocumentUtil.CreateBlankParagraph()
                                        );
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the data-type section. For each selected data type in key order it writes a name
        /// and an optional description. When the type has components it also writes a field table
        /// like the segment one, but without the RPT/# column and without nested component rows.
        /// Custom columns come from the template's field controls and go either into the main grid
        /// or into a separate extra-content table, following AppendExtraContentColumnsToMainGrid.
        /// </summary>
        private void InsertFieldDefinition(SpecificationDefinition specificationDefinition, CustomTemplate customTemplate, ref int bookmarkId)
        {
            //Only if selected filter is not empty (some data types are selected)
            if (SpecificationFilter.GetSelectedDataTypes().Count > 0)
            {
                Body.Append(
                    DocumentUtil.CreatePageSpacing()
                    );

                string bookmarkRef;

                Body.Append(
                    DocumentUtil.CreateTextParagraph("Heading2", ResourceUtil.GetResource(Resource.ResourceManager, "ttlFieldDefinitionTitle"), bookmarkId, out bookmarkRef, ++bookmarkId, "DataTypesHeading")
                    );
                bookmarkId++;

                Body.Append(
                    DocumentUtil.CreateBlankParagraph()
                    );

                //If exists fields to insert
                if (specificationDefinition.Fields != null)
                {
                    //Gets custom controls for fields details tab if exist
                    var customControlGridFields = customTemplate != null ? customTemplate.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()) : null;

                    // Key order again, independent of dictionary order.
                    foreach (KeyValuePair<string, FieldDefinition> key in specificationDefinition.Fields.OrderBy(p => p.Key))
                    {
                        if (SpecificationFilter.ContainsSelectedDataTypeFilter(key.Key))
                        {
                            // GetDataTypeBookmark ties this heading to every DT hyperlink written
                            // earlier in the segment section, because both ask for the same key.
                            Body.Append(
                                DocumentUtil.CreateTextParagraph("DataTypeName", string.Format("{0} - {1}", key.Key, key.Value.Name), bookmarkId, GetDataTypeBookmark(key.Key), ++bookmarkId, String.Format("DataTypeName_{0}", key.Key))
                                );
                            bookmarkId++;

                            if (SpecificationFilter.ExportDescription && !String.IsNullOrEmpty(key.Value.Description))
                            {
                                Body.Append(
                                    DocumentUtil.CreateTextParagraph("Description", key.Value.Description, bookmarkId, String.Format("DataTypeDescription_{0}", key.Key), true)
                                );
                                bookmarkId++;
                            }

                            //If exists some field on the field a new table is created
                            if (key.Value.FieldReferences != null && key.Value.FieldReferences.Count > 0)
                            {
                                //Sets the table for field

                                var customColumns = customControlGridFields != null && customControlGridFields.CustomColumns != null ? customControlGridFields.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();
                                // The six fixed columns add up to 2787 dxa. ELEMENT NAME and any
                                // appended custom columns still share 5674, so the grid comes to
                                // 8461 dxa when only ELEMENT NAME follows.
                                var table = new Table("TableHL7like", 0, TableWidthUnitValues.Auto, false, JustificationValues.Center, 0, "05A0", bookmarkId++, String.Format("DataTypeTable_{0}", key.Key), true);

                                table.AddColumn("SEQ", 397, TableWidthUnitValues.Dxa);
                                table.AddColumn("IGNORE", 539, TableWidthUnitValues.Dxa);
                                table.AddColumn("LEN", 546, TableWidthUnitValues.Dxa);
                                table.AddColumn("DT", 454, TableWidthUnitValues.Dxa);
                                table.AddColumn("OPT", 397, TableWidthUnitValues.Dxa);
                                table.AddColumn("TBL#", 454, TableWidthUnitValues.Dxa);

                                // With 2 appended custom columns, each of the three variable
                                // columns gets 5674 / 3 = 1891 dxa.
                                var columnNumber = SpecificationFilter.AppendExtraContentColumnsToMainGrid ? 1 + customColumns.Count() : 1;

                                var columnWidth = 5674 / columnNumber;
                                table.AddColumn("ELEMENT NAME", columnWidth, TableWidthUnitValues.Dxa);

                                if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                {
                                    foreach (CustomColumn customColumn in customColumns)
                                    {
                                        table.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId, customColumn.Name));
                                        bookmarkId++;
                                    }
                                }

                                Body.Append(
                                    table.GetOpenXmlElement()
                                    );

                                Body.Append(
                                    DocumentUtil.CreateBlankParagraph()
                                    );

                                Table tableExtraContent = null;

                                if ((!SpecificationFilter.AppendExtraContentColumnsToMainGrid) && key.Value.ContainsCustomValues(customColumns))
                                {
                                    Body.Append(
                                        DocumentUtil.CreateTextParagraph("Description", ResourceUtil.GetResource(Resource.ResourceManager, "ttlFieldDefinitionExtraContent"))
                                    );
                                    bookmarkId++;

                                    // This extra table is 8287 wide, and after the 397 SEQ column
                                    // 7890 remains. For example, 2 custom columns get 3945 dxa
                                    // each.
                                    tableExtraContent = new Table("TableExtraContent", 8287, TableWidthUnitValues.Dxa, false, JustificationValues.Center, 0, "05A0", bookmarkId++, String.Format("ExtraContent_DataType_{0}", key.Value.Name), true);

                                    tableExtraContent.AddColumn("SEQ", 397, TableWidthUnitValues.Dxa);
                                    columnWidth = 7890 / customColumns.Count;

                                    foreach (CustomColumn customColumn in customColumns)
                                    {
                                        tableExtraContent.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId, customColumn.Name));
                                        bookmarkId++;
                                    }

                                    Body.Append(
                                        tableExtraContent.GetOpenXmlElement()
                                    );

                                    Body.Append(
                                        DocumentUtil.CreateBlankParagraph()
                                    );
                                }

                                // The same ignored-element rule as the segment tables, with SEQ
                                // again taken from the position in the unfiltered list.
                                var includeIgnoredElements = !SpecificationFilter.ExcludeIgnoredElements;

                                foreach (var fieldLink in key.Value.FieldReferences.Where(x => !x.Ignored || includeIgnoredElements).ToList())
                                {
                                    var index = key.Value.FieldReferences.IndexOf(fieldLink);

                                    // Cells run SEQ, IGNORE, LEN, DT, OPT, TBL#, ELEMENT NAME to
                                    // match this table's header, which has no RPT/# column.
                                    var bookmarkTableRow = new List<IElement>
                                                   {
                                                       new TextElement((index + 1).ToString()),
                                                       new TextElement(fieldLink.Ignored ? "Y" : string.Empty),
                                                       new TextElement(fieldLink.Length.ToString()),
                                                       SpecificationFilter.ContainsSelectedDataTypeFilter(fieldLink.DataType) ? (IElement)new HyperlinkElement(fieldLink.DataType, string.Empty, string.Empty, GetDataTypeBookmark(fieldLink.DataType)) : new TextElement(fieldLink.DataType),
                                                       new TextElement(fieldLink.Usage.ToString()),
                                                       !string.IsNullOrEmpty(fieldLink.Table) && SpecificationFilter.ContainsSelectedTableFilter(fieldLink.Table) ? (IElement)new HyperlinkElement(fieldLink.Table, string.Empty, string.Empty, GetTableBookmark(fieldLink.Table)) : new TextElement(fieldLink.Table),
                                                       new TextElement(fieldLink.Name)
                                                   };

                                    if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                    {
                                        foreach (CustomColumn customColumn in customColumns)
                                        {
                                            var value = fieldLink.GetCustomPropertyValue(customColumn.Name);
                                            bookmarkTableRow.Add(new TextElement(value));
                                        }
                                    }

                                    table.AddRow(bookmarkTableRow.ToArray());

                                    if (tableExtraContent != null)
                                    {
                                        var renderLine = false;

                                        // Like the segment section, an extra row is added only
                                        // when some custom value is non-empty, and SEQ is repeated
                                        // in its first cell.
                                        var bookmarkExtraTableRow = new IElement[customColumns.Count + 1];
                                        bookmarkExtraTableRow[0] = new TextElement((index + 1).ToString());
                                        for (var i = 0; i < customColumns.Count; i++)
                                        {
                                            var value = fieldLink.GetCustomPropertyValue(customColumns[i].Name);
                                            renderLine = renderLine || (!string.IsNullOrEmpty(value));
                                            bookmarkExtraTableRow[i + 1] = new TextElement(fieldLink.GetCustomPropertyValue(customColumns[i].Name));
                                        }

                                        if (renderLine)
                                        {
                                            tableExtraContent.AddRow(bookmarkExtraTableRow);
                                        }
                                    }

                                    // These bookmark names begin with DataType, which keeps them
                                    // apart from segment field bookmarks that use the same
                                    // key.index pattern.
                                    if (SpecificationFilter.ExportDescription && !String.IsNullOrEmpty(fieldLink.Description))
                                    {
                                        Body.Append(
                                            DocumentUtil.CreateTextParagraph("FieldName", String.Format("{0}.{1} - {2}", key.Key, index + 1, fieldLink.Name), ++bookmarkId, String.Format("DataTypeFieldName_{0}.{1}", key.Key, index + 1))
                                            );

                                        Body.Append(
                                            DocumentUtil.CreateTextParagraph("DescriptionChildren", fieldLink.Description, bookmarkId, String.Format("DataTypeFieldDescription_{0}.{1}", key.Key, index + 1), true)
                                            );
                                        bookmarkId++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one section per table type in the fixed order User, HL7, External, Local. Each
        /// type gets its own page spacing and heading, and all types share the template's
        /// table-level custom columns.
        /// </summary>
        private void InsertTable(SpecificationDefinition specificationDefinition, CustomTemplate customTemplate, ref int bookmarkId)
        {
            //Gets custom controls for Tables tab if exist
            var customControlGrid = customTemplate != null ? customTemplate.FirstOrDefault<CustomControlGrid>(SpecificationDefinitionCustomControlType.TableCustomControls.ToString()) : null;

            //Add all types of tables
            AddTableListByType(TableType.User, specificationDefinition.GetTableMetadataByType(TableType.User), customControlGrid, ref bookmarkId);
            AddTableListByType(TableType.HL7, specificationDefinition.GetTableMetadataByType(TableType.HL7), customControlGrid, ref bookmarkId);
            AddTableListByType(TableType.External, specificationDefinition.GetTableMetadataByType(TableType.External), customControlGrid, ref bookmarkId);
            AddTableListByType(TableType.Local, specificationDefinition.GetTableMetadataByType(TableType.Local), customControlGrid, ref bookmarkId);
        }

        /// <summary>
        /// Add all tables of specific type (User tables, Hl7 tables, External tables, Local Tables) specified as parameter
        /// </summary>
        private void AddTableListByType(TableType tableType, Dictionary<string, TableMetadata> tables, CustomControlGrid customControlGrid, ref int bookmarkId)
        {
            // The whole section, heading included, is skipped unless at least one table of this
            // type is selected.
            if (tables != null && tables.Count > 0 && tables.Where(t => SpecificationFilter.ContainsSelectedTableFilter(t.Key)).Count() > 0)
            {
                Body.Append(
                    DocumentUtil.CreatePageSpacing()
                    );

                string bookmarkRef;

                // This heading uses the overload with a single id, so it consumes one id instead
                // of two.
                Body.Append(
                    DocumentUtil.CreateTextParagraph("Heading2", TableTypeUtil.GetDisplayName(tableType), bookmarkId, out bookmarkRef)
                    );
                bookmarkId++;

                Body.Append(
                    DocumentUtil.CreateBlankParagraph()
                    );

                // Tables are listed in key order, and only selected ones are written.
                foreach (var table in tables.OrderBy(p => p.Key))
                {
                    if (SpecificationFilter.ContainsSelectedTableFilter(table.Key))
                    {
                        var customColumns = customControlGrid != null && customControlGrid.CustomColumns != null ? customControlGrid.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();

                        //Creates the table name  (e.g.: 0066 - Employment Status)
                        Body.Append(
                            DocumentUtil.CreateTextParagraph("TableName", string.Format("{0} - {1}", table.Key, table.Value.Name), bookmarkId, GetTableBookmark(table.Key))
                            );
                        // The TableName paragraph carries the reference that TBL# hyperlinks in
                        // the segment and data-type tables point to, via GetTableBookmark.
                        bookmarkId++;

                        //Creates the table to represent the values of that table
                        var tableGrid = new Table("TableHL7likeDescription", 0, TableWidthUnitValues.Auto, false, JustificationValues.Center, 0, "05A0", bookmarkId++, string.Format("TableTable_{0}", table.Key), false);

                        tableGrid.AddColumn("VALUE", 988, TableWidthUnitValues.Dxa);

                        // VALUE takes 988 of 9000 dxa. DESCRIPTION, COMMENT and any appended
                        // custom columns share the remaining 8012; with 2 custom columns, each of
                        // the four gets 2003 dxa.
                        var columnNumber = SpecificationFilter.AppendExtraContentColumnsToMainGrid ? 2 + customColumns.Count : 2;

                        var columnWidth = 8012 / columnNumber;
                        tableGrid.AddColumn("DESCRIPTION", columnWidth, TableWidthUnitValues.Dxa);
                        tableGrid.AddColumn("COMMENT", columnWidth, TableWidthUnitValues.Dxa);

                        if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                        {
                            foreach (CustomColumn customColumn in customColumns)
                            {
                                tableGrid.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId, customColumn.Name));
                                bookmarkId++;
                            }
                        }

                        Body.Append(
                            tableGrid.GetOpenXmlElement()
                            );

                        Body.Append(
                            DocumentUtil.CreateBlankParagraph()
                            );

                        Table tableGridExtra = null;

                        // Requires table.Value.Table, because the custom values are read from its
                        // entries. The extra table is 8900 wide, and after the 988 VALUE column
                        // 7912 is left for the custom columns.
                        if ((!SpecificationFilter.AppendExtraContentColumnsToMainGrid) && table.Value.Table != null && table.Value.Table.ContainsCustomValues(customColumns))
                        {
                            Body.Append(
                                DocumentUtil.CreateTextParagraph("Description", ResourceUtil.GetResource(Resource.ResourceManager, "ttlTableExtraContent"))
                            );
                            bookmarkId++;

                            tableGridExtra = new Table("TableExtraContent", 8900, TableWidthUnitValues.Dxa, false, JustificationValues.Center, 0, "05A0", bookmarkId++, string.Format("ExtraContent_Table_{0}", table.Key), true);

                            tableGridExtra.AddColumn("VALUE", 988, TableWidthUnitValues.Dxa);

                            // For example, 4 custom columns get 7912 / 4 = 1978 dxa each.
                            columnWidth = 7912 / customColumns.Count;

                            foreach (CustomColumn customColumn in customColumns)
                            {
                                tableGridExtra.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId, customColumn.Name));
                                bookmarkId++;
                            }

                            Body.Append(
                                tableGridExtra.GetOpenXmlElement()
                            );

                            Body.Append(
                                DocumentUtil.CreateBlankParagraph()
                            );
                        }

                        //For each entry inside the table it's adding a new row
                        if (table.Value.Table != null && table.Value.Table.Entries != null)
                        {
                            foreach (TableEntry entry in table.Value.Table.Entries)
                            {
                                // Every cell text, custom values included, goes through
                                // XmlUtil.SanitizeXmlString before becoming a cell. The message,
                                // segment and data-type tables do not do this.
                                var bookmarkRow = new List<IElement>
                                                  {
                                                      new TextElement(XmlUtil.SanitizeXmlString(entry.Value)),
                                                      new TextElement(XmlUtil.SanitizeXmlString(entry.Description)),
                                                      new TextElement(XmlUtil.SanitizeXmlString(entry.Comment))
                                                  };

                                if (SpecificationFilter.AppendExtraContentColumnsToMainGrid)
                                {
                                    foreach (var customColumn in customColumns)
                                    {
                                        var value = XmlUtil.SanitizeXmlString(entry.GetCustomPropertyValue(customColumn.Name));
                                        bookmarkRow.Add(new TextElement(value));
                                    }
                                }

                                tableGrid.AddRow(bookmarkRow.ToArray());

                                if (tableGridExtra != null)
                                {
                                    var renderLine = false;

                                    // The extra row repeats VALUE in its first cell and is written
                                    // only when some custom value is non-empty.
                                    var bookmarkExtraRow = new IElement[customColumns.Count + 1];
                                    bookmarkExtraRow[0] = new TextElement(XmlUtil.SanitizeXmlString(entry.Value));
                                    for (var i = 0; i < customColumns.Count; i++)
                                    {
                                        var value = XmlUtil.SanitizeXmlString(entry.GetCustomPropertyValue(customColumns[i].Name));
                                        renderLine = renderLine || (!string.IsNullOrEmpty(value));
                                        bookmarkExtraRow[i + 1] = new TextElement(value);
                                    }

                                    if (renderLine)
                                    {
                                        tableGridExtra.AddRow(bookmarkExtraRow);
                                    }
                                }
                            }
                        }

                        // Closes the bookmark after the last row so it spans the filled table. It
                        // also runs when the table has no entries.
                        tableGrid.WriteBookmarkEnd();
                    }
                }
            }
        }

        /// <summary>
        /// Builds the SEGMENT / GROUP table for one message: a 3500 dxa structure column plus
        /// printed custom columns sharing 5500, for 9000 in total. A single segment reference, if
        /// present, becomes the first row. The segment and group references follow, written by
        /// AddSegmentListStructure with nesting tracked in level.
        /// </summary>
        private void AddMessageStructure(MessageDefinition messageDefinition, CustomControlGrid customControlGrid, ref int bookmarkId)
        {
            // Indent depth for the structure rows. It starts at 0 and is raised and lowered around
            // each nested group.
            var level = 0;

            var t = new Table("TableTriggerEvent", 9000, TableWidthUnitValues.Dxa, false, JustificationValues.Center, 0, "05A0", bookmarkId++, string.Format("TriggerEventStructure_{0}", messageDefinition.MsgStructID), true);
            t.AddColumn("SEGMENT / GROUP", 3500, TableWidthUnitValues.Dxa);

            var customColumns = (customControlGrid != null && customControlGrid.CustomColumns != null) ? customControlGrid.CustomColumns.Where(p => p.Printed).ToList() : new List<CustomColumn>();

            if (customColumns.Count > 0)
            {
                // For example, 2 custom columns get 2750 dxa each. With none, the structure column
                // is the only column in the table.
                var columnWidth = 5500 / customColumns.Count;
                foreach (CustomColumn customColumn in customColumns)
                {
                    // As in InsertExtraContent, bookmarkId++ in the name format is evaluated after
                    // the plain bookmarkId argument, so both carry the same number.
                    t.AddColumn(customColumn.DisplayName, columnWidth, TableWidthUnitValues.Dxa, bookmarkId, string.Format("ExtraContentColumn_{0}_{1}", bookmarkId++, customColumn.Name));
                }
            }

            Body.Append(
                t.GetOpenXmlElement()
            );

            Body.Append(
                DocumentUtil.CreateBlankParagraph()
            );

            //If exists segment reference inserts it, if not inserts all structure related with that message
            if (messageDefinition.ContainsSegmentReference)
            {
                string prefix, suffix;
                var bookmarkRow = new IElement[customColumns.Count + 1];
                // A selected segment becomes a hyperlink whose text is the bare name, with the
                // bracket and brace markers passed as prefix and suffix. An unselected segment
                // becomes plain text with the markers already joined.
                bookmarkRow[0] = SpecificationFilter.ContainsSelectedSegmentFilter(messageDefinition.SegmentReference.Name) ? (IElement)new HyperlinkElement(GetSegmentAttributePresentation(messageDefinition.SegmentReference, level, out prefix, out suffix), prefix, suffix, GetSegmentBookmark(messageDefinition.SegmentReference.Name)) : new TextElement(GetSegmentAttributePresentation(messageDefinition.SegmentReference, 0));

                if (customColumns.Count > 0)
                {
                    for (var i = 0; i < customColumns.Count; i++)
                    {
                        bookmarkRow[i + 1] = new TextElement(messageDefinition.SegmentReference.GetCustomPropertyValue(customColumns[i].Name));
                    }
                }

                t.AddRow(bookmarkRow);
            }

            // Runs regardless of the single reference above, so a message can show both a segment
            // row and a segment/group list.
            if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
            {
                AddSegmentListStructure(messageDefinition.SegmentGroupOrSegmentReferences, t, customColumns, ref level);
            }
        }

        /// <summary>
        /// Walks a list of segment and group references in order. It adds one row per segment, and
        /// for each group a begin row, the nested content and an end row. Recursion handles groups
        /// within groups, and level is raised before each recursive call and restored after it, so
        /// an end row is indented like its begin row.
        /// </summary>
        private void AddSegmentListStructure(List<SegmentGroupOrSegmentLink> pairs, Table table, List<CustomColumn> customColumns, ref int level)
        {
            foreach (var pair in pairs)
            {
                if (pair.IsSegmentReference)
                {
                    // Each row has the structure cell plus one cell per printed custom column.
                    var bookmarkRow = new IElement[customColumns.Count + 1];

                    string prefix, suffix;
                    //If the segment belongs to the filter (selected segments from the filter) the value inserted will be a hyperlink, if not it will be a text element and won't have interaction with the user (click)
                    bookmarkRow[0] = SpecificationFilter.ContainsSelectedSegmentFilter(pair.SegmentReference.Name) ? (IElement)new HyperlinkElement(GetSegmentAttributePresentation(pair.SegmentReference, level, out prefix, out suffix), prefix, suffix, GetSegmentBookmark(pair.SegmentReference.Name)) : new TextElement(GetSegmentAttributePresentation(pair.SegmentReference, level));

                    if (customColumns.Count > 0)
                    {
                        for (var i = 0; i < customColumns.Count; i++)
                        {
                            bookmarkRow[i + 1] = new TextElement(pair.SegmentReference.GetCustomPropertyValue(customColumns[i].Name));
                        }
                    }

                    table.AddRow(bookmarkRow);
                }
                else if (pair.IsSegmentGroupReference)
                {
                    var bookmarkRow = new IElement[customColumns.Count + 1];
                    // The begin row carries the group's custom values; the matching end row below
                    // leaves them empty.
                    bookmarkRow[0] = new TextElement(GetSegmentGroupAttributePresentationBegin(pair.SegmentGroupReference, level));
                    if (customColumns.Count > 0)
                    {
                        for (var i = 0; i < customColumns.Count; i++)
                        {
                            bookmarkRow[i + 1] = new TextElement(pair.SegmentGroupReference.GetCustomPropertyValue(customColumns[i].Name));
                        }
                    }

                    table.AddRow(bookmarkRow);

                    // A group with no members produces only its begin and end rows.
                    if (pair.SegmentGroupReference.ContainsSegmentGroupOrSegmentReferences)
                    {
                        level++;
                        AddSegmentListStructure(pair.SegmentGroupReference.SegmentGroupOrSegmentReferences, table, customColumns, ref level);
                        level--;
                    }
                    // The end row gets empty custom cells, so custom values appear once per group,
                    // on its begin row.
                    bookmarkRow = new IElement[customColumns.Count + 1];
                    bookmarkRow[0] = new TextElement(GetSegmentGroupAttributePresentationEnd(pair.SegmentGroupReference, level));
                    if (customColumns.Count > 0)
                    {
                        for (var i = 0; i < customColumns.Count; i++)
                        {
                            bookmarkRow[i + 1] = new TextElement(string.Empty);
                        }
                    }

                    table.AddRow(bookmarkRow);
                }
            }
        }

        /// <summary>
        /// Splits a segment's presentation into the name and the markers around it. Optional
        /// segments (Min 0) are wrapped in [ ], repeating segments (Max other than 1) in { }, and a
        /// missing marker becomes a space so names stay aligned. For level 1, Min 0, Max *, the
        /// prefix is two spaces then [{ and a space, and the suffix is a space then }]. For level
        /// 0, Min 1, Max 1, prefix and suffix are three spaces each.
        /// </summary>
        private string GetSegmentAttributePresentation(SegmentLink segmentLink, int level, out string prefix, out string suffix)
        {
            // Two spaces per nesting level.
            var space = string.Empty.PadLeft(level * 2, ' ');
            var open = segmentLink.Min == "0" ? "[" : " ";
            var openBrace = segmentLink.Max != "1" ? "{" : " ";
            var closeBrace = segmentLink.Max != "1" ? "}" : " ";
            var close = segmentLink.Min == "0" ? "]" : " ";

            prefix = space + open + openBrace + " ";
            suffix = " " + closeBrace + close;

            return segmentLink.Name;
        }

        /// <summary>
        /// Builds a group's begin line: [ for Min 0 and { for Max other than 1. Min 0 and Max * at
        /// level 0 give [{ --- followed by the group name and begin.
        /// </summary>
        private string GetSegmentGroupAttributePresentationBegin(SegmentGroupLink segmentGroupLink, int level)
        {
            var space = string.Empty.PadLeft(level * 2, ' ');
            var begin = segmentGroupLink.Min == "0" ? "[" : string.Empty;
            var beginbrace = segmentGroupLink.Max != "1" ? "{" : string.Empty;
            // Each missing marker adds one space, so the --- stays in the same column. Min 1 and
            // Max 1 give three spaces before --- instead of [{ and a space.
            var separator = (string.IsNullOrEmpty(begin) ? " " : string.Empty) + (string.IsNullOrEmpty(beginbrace) ? " " : string.Empty);
            return space + begin + beginbrace + separator + " --- " + segmentGroupLink.Name + " begin";
        }

        /// <summary>
        /// Builds the end line with the markers in closing order, } before ], mirroring the begin
        /// line. Min 0 and Max * give }] --- followed by the group name and end, using the same
        /// space padding rule.
        /// </summary>
        private string GetSegmentGroupAttributePresentationEnd(SegmentGroupLink segmentGroupLink, int level)
        {
            var space = string.Empty.PadLeft(level * 2, ' ');
            var end = segmentGroupLink.Max != "1" ? "}" : string.Empty;
            var endbrace = segmentGroupLink.Min == "0" ? "]" : string.Empty;
            var separator = (string.IsNullOrEmpty(end) ? " " : string.Empty) + (string.IsNullOrEmpty(endbrace) ? " " : string.Empty);
            return space + end + endbrace + separator + " --- " + segmentGroupLink.Name + " end";
        }

        /// <summary>
        /// Joins prefix, name and suffix into one string for rows that are written as plain text
        /// rather than hyperlinks.
        /// </summary>
        private string GetSegmentAttributePresentation(SegmentLink segmentLink, int level)
        {
            string prefix, suffix;
            var presentation = GetSegmentAttributePresentation(segmentLink, level, out prefix, out suffix);
            return prefix + presentation + suffix;
        }


        /// <summary>
        /// Returns the stored reference for a key, or creates one with
        /// DocumentUtil.GetNewBookmarkRef and stores it. Whichever caller comes first, link or
        /// heading, fixes the reference and every later caller reuses it. Unlike GetTableBookmark,
        /// a null key is not mapped here, and Dictionary rejects a null key with
        /// ArgumentNullException.
        /// </summary>
        private string GetMessageBookmark(string key)
        {
            if (MessageBookmark.ContainsKey(key))
            {
                return MessageBookmark[key];
            }

            var bookmarkRef = DocumentUtil.GetNewBookmarkRef();
            MessageBookmark.Add(key, bookmarkRef);
            return bookmarkRef;
        }

        /// <summary>
        /// Same get-or-create rule. Segment hyperlinks in the message structure tables and the
        /// segment headings meet here.
        /// </summary>
        private string GetSegmentBookmark(string key)
        {
            if (SegmentBookmark.ContainsKey(key))
            {
                return SegmentBookmark[key];
            }

            var bookmarkRef = DocumentUtil.GetNewBookmarkRef();
            SegmentBookmark.Add(key, bookmarkRef);
            return bookmarkRef;
        }

        /// <summary>
        /// Same rule for data types. DT cells in the segment and data-type tables and the data-type
        /// headings share these references.
        /// </summary>
        private string GetDataTypeBookmark(string key)
        {
            if (DataTypeBookmark.ContainsKey(key))
            {
                return DataTypeBookmark[key];
            }

            var bookmarkRef = DocumentUtil.GetNewBookmarkRef();
            DataTypeBookmark.Add(key, bookmarkRef);
            return bookmarkRef;
        }

        private string GetTableBookmark(string key)
        {
            // Maps a null key to the empty string because Dictionary does not accept null keys.
            // All null keys therefore share one reference with the empty key.
            key = (key == null) ? string.Empty : key;

            if (TableBookmark.ContainsKey(key))
            {
                return TableBookmark[key];
            }

            var bookmarkRef = DocumentUtil.GetNewBookmarkRef();
            TableBookmark.Add(key, bookmarkRef);
            return bookmarkRef;
        }

        #endregion Methods
    }
}
