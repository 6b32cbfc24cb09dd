/*
 * Converts HL7 specification definitions between the application's model and the Base model that
 * pluggable connectors use, and drives export and import through those connectors. On export, the
 * definition and its filter are converted and passed to the chosen exporter connector, together
 * with the caller form, the destination folder and a file name. Import is asynchronous: the class
 * subscribes to the connector's completion event, converts the Base result back when it arrives,
 * and re-raises it through its own static event. The two conversion regions mirror each other,
 * walking the message, segment and field dictionaries, recursing through nested links and mapping
 * the usage and basic data type enums.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Almevan.Connectors.HL7.Util.Resources;
using Almevan.Connectors.Util;
using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Connectors.HL7.Util
{
    /// <summary>
    /// All members are static, so the only state is the subscriber list of the static import event.
    /// </summary>
    public class SpecificationUtil
    {
        /// <summary>
        /// Static, so a single subscription receives the completions of every import started
        /// through ImportSpecificationDefinitionAsync, whichever connector ran it; the event args
        /// carry an already converted SpecificationDefinition.
        /// </summary>
        public static event EventHandler<ImportSpecificationDefinitionEventArgs> ImportSpecificationDefinition_Finished;

        /// <summary>
        /// Returns whatever ConnectorUtil finds for the exporter interface; an entry from this list
        /// is what ExportSpecificationDefinition expects as its connector.
        /// </summary>
        public static List<ISpecificationDefinitionExporterConnector> GetSpecificationDefinitionExporterConnectors()
        {
            return ConnectorUtil.GetConnectors<ISpecificationDefinitionExporterConnector>();
        }

        public static List<ISpecificationDefinitionImporterConnector> GetSpecificationDefinitionImporterConnectors()
        {
            return ConnectorUtil.GetConnectors<ISpecificationDefinitionImporterConnector>();
        }

        /// <summary>
        /// Runs synchronously from the caller's point of view: it builds the exporter parameter and
        /// returns after the connector's ExportSpecificationDefinition call, with no completion
        /// event like the import path has.
        /// </summary>
        public static void ExportSpecificationDefinition(ISpecificationDefinitionExporterConnector connector, Form callerForm,
                                                          string folderPathDestination, LibraryDocument libraryDocument,
                                                          SpecificationDefinition specificationDefinition, SimpleSpecificationFilter simpleSpecificationFilter)
        {
            // If the connector is null, the folder is null or empty, or the definition is null,
            // nothing is exported and no error is signalled; libraryDocument and the filter may be
            // null.
            if (connector != null && 
                !string.IsNullOrEmpty(folderPathDestination) &&
                specificationDefinition != null)
            {
                // Without a library document, the file name comes from a localized resource
                // string; otherwise the document's own name is used.
                var fileName = libraryDocument == null ? ResourceUtil.GetResource(Resource.ResourceManager, "namExportSpecificationDefinitionName") : libraryDocument.Name;
                var defaultExtension = "." + DocumentPackageTypeUtil.GetDefaultExtension(DocumentPackageType.SpecificationDefinition);
                // Replace removes every occurrence of the dot-plus-default-extension, not only a
                // trailing one: a name like Lab followed by that extension becomes Lab, so the
                // connector is given a bare name.
                fileName = fileName.Replace(defaultExtension, string.Empty);
                // Both the definition and the simple filter are converted to their Base and
                // connector forms here, so the connector never sees the application's own model
                // types.
                var specificationDefinitionExporterParam = 
                    new SpecificationDefinitionExporterParam(callerForm, folderPathDestination, fileName,
                                                              ConvertSpecificationDefinition(specificationDefinition),
                                                              FilterUtil.ConvertSimpleSpecificationFilter(simpleSpecificationFilter));
                connector.ExportSpecificationDefinition(specificationDefinitionExporterParam);
            }
        }

        /// <summary>
        /// Returns as soon as the connector has started; the result is delivered later through
        /// ImportSpecificationDefinition_Finished, not as a return value, and a null connector does
        /// nothing.
        /// </summary>
        public static void ImportSpecificationDefinitionAsync(ISpecificationDefinitionImporterConnector connector, 
                                                              Form callerForm)
        {
            if (connector != null)
            {
                var specificationDefinitionImporterParam = new SpecificationDefinitionImporterParam(callerForm);
                // Removing the handler before adding it keeps at most one subscription of this
                // handler on the connector, so reusing a connector whose earlier import never
                // reported completion does not raise the static event twice.
                connector.Import_Finished -= SpecificationDefinitionImporterConnector_Finished;
                connector.Import_Finished += SpecificationDefinitionImporterConnector_Finished;
                // The connector is expected to raise Import_Finished when it is done, which is
                // what triggers SpecificationDefinitionImporterConnector_Finished below.
                connector.ImportSpecificationDefinitionAsync(specificationDefinitionImporterParam);
            }
        }


        #region Events

        /// <summary>
        /// Runs once per completed import: it detaches itself, converts the Base result and
        /// forwards it, passing the connector on as sender.
        /// </summary>
        private static void SpecificationDefinitionImporterConnector_Finished(object sender, SpecificationDefinitionImporterEventArgs e)
        {
            var specificationDefinitionImporterConnector = sender as ISpecificationDefinitionImporterConnector;
            if (specificationDefinitionImporterConnector != null)
            {
                // Detaching here pairs with the subscription in
                // ImportSpecificationDefinitionAsync, so each import start is matched by exactly
                // one handler run on that connector.
                specificationDefinitionImporterConnector.Import_Finished -= SpecificationDefinitionImporterConnector_Finished;
            }

            // When the args or their Result are null, no event is raised, so subscribers get no
            // notice for that import; a non-null Result whose SpecificationDefinition is null
            // still raises the event, with null in the args.
            if (e != null && e.Result != null)
            {
                OnImportSpecificationDefinition_Finished(sender,
                                                         new ImportSpecificationDefinitionEventArgs(ConvertBaseSpecificationDefinition(e.Result.SpecificationDefinition)));
            }
        }

        /// <summary>
        /// Raises the static event only when it has subscribers, so an import that finishes with
        /// nobody listening is dropped without error.
        /// </summary>
        protected static void OnImportSpecificationDefinition_Finished(object sender, ImportSpecificationDefinitionEventArgs e)
        {
            if (ImportSpecificationDefinition_Finished != null)
            {
                ImportSpecificationDefinition_Finished(sender, e);
            }
        }

        #endregion Events

        #region Convert BaseSpecification > Specification

        /// <summary>
        /// Builds a new application-side definition from the Base one, returning null for null
        /// input; scalar properties are assigned directly, and nested parts go through the helpers
        /// below or through CustomControlUtil and TableLibraryUtil.
        /// </summary>
        private static SpecificationDefinition ConvertBaseSpecificationDefinition(BaseSpecificationDefinition baseSpecificationDefinition)
        {
            if (baseSpecificationDefinition != null)
            {
                var specificationDefinition = new SpecificationDefinition();
                specificationDefinition.Description = baseSpecificationDefinition.Description;
                specificationDefinition.HL7Version = baseSpecificationDefinition.HL7Version;
                specificationDefinition.CustomTemplateId = baseSpecificationDefinition.CustomTemplateId;
                specificationDefinition.CustomControlValues = CustomControlUtil.ConvertBaseCustomControlValues(baseSpecificationDefinition.CustomControlValues);
                specificationDefinition.TableLibrary = TableLibraryUtil.ConvertBaseTableLibrary(baseSpecificationDefinition.TableLibrary);

                // A null Messages, Segments or Fields dictionary in the source leaves that
                // property on the new object at its default; otherwise each entry is converted and
                // stored under the same key, so lookups by key keep working.
                if (baseSpecificationDefinition.Messages != null)
                {
                    specificationDefinition.Messages = new Dictionary<string, MessageDefinition>();
                    foreach (var message in baseSpecificationDefinition.Messages)
                    {
                        specificationDefinition.Messages.Add(message.Key, ConvertBaseMessageDefinition(message.Value));
                    }
                }

                if (baseSpecificationDefinition.Segments != null)
                {
                    specificationDefinition.Segments = new Dictionary<string, SegmentDefinition>();
                    foreach (var segment in baseSpecificationDefinition.Segments)
                    {
                        specificationDefinition.Segments.Add(segment.Key, ConvertBaseSegmentDefinition(segment.Value));
                    }
                }

                if (baseSpecificationDefinition.Fields != null)
                {
                    specificationDefinition.Fields = new Dictionary<string, FieldDefinition>();
                    foreach (var field in baseSpecificationDefinition.Fields)
                    {
                        specificationDefinition.Fields.Add(field.Key, ConvertBaseFieldDefinition(field.Value));
                    }
                }

                return specificationDefinition;
            }
            return null;
        }

        /// <summary>
        /// Expects a non-null input, since its properties are read at once; the dictionary loops
        /// above pass every value without a null check.
        /// </summary>
        private static MessageDefinition ConvertBaseMessageDefinition(BaseMessageDefinition baseMessageDefinition)
        {
            var messageDefinition = new MessageDefinition();
            messageDefinition.MsgType = baseMessageDefinition.MsgType;
            messageDefinition.EventType = baseMessageDefinition.EventType;
            messageDefinition.MsgStructID = baseMessageDefinition.MsgStructID;
            messageDefinition.TriggerEvent = baseMessageDefinition.TriggerEvent;
            messageDefinition.IsResponse = baseMessageDefinition.IsResponse;
            messageDefinition.Response = baseMessageDefinition.Response;
            messageDefinition.EventDesc = baseMessageDefinition.EventDesc;
            messageDefinition.Description = baseMessageDefinition.Description;

            // The implementation note is rebuilt from its Value only; a null note stays unset on
            // the result.
            if (baseMessageDefinition.ImpNote != null)
            {
                messageDefinition.ImpNote = new ImpNote(baseMessageDefinition.ImpNote.Value);
            }
            // The Contains flags decide what is read, so SegmentReference and the mixed reference
            // list are only converted when the source reports them as present.
            if (baseMessageDefinition.ContainsSegmentReference)
            {
                messageDefinition.SegmentReference = ConvertBaseSegmentLink(baseMessageDefinition.SegmentReference);
            }
            if (baseMessageDefinition.ContainsSegmentGroupOrSegmentReferences)
            {
                messageDefinition.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                // Each entry becomes a new wrapper holding exactly one converted reference; an
                // entry that is neither a segment nor a group reference is skipped, so the output
                // list can be shorter than the input.
                foreach (var baseSegmentGroupOrSegmentLink in baseMessageDefinition.SegmentGroupOrSegmentReferences)
                {
                    if (baseSegmentGroupOrSegmentLink.IsSegmentReference)
                    {
                        messageDefinition.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink
                                                                                { SegmentReference = ConvertBaseSegmentLink(baseSegmentGroupOrSegmentLink.SegmentReference) });
                    }
                    else if (baseSegmentGroupOrSegmentLink.IsSegmentGroupReference)
                    {
                        messageDefinition.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink
                                                                                { SegmentGroupReference = ConvertBaseSegmentGroupLink(baseSegmentGroupOrSegmentLink.SegmentGroupReference) });
                    }
                }
            }

            return messageDefinition;
        }

        /// <summary>
        /// Collapses several Base spellings into one code each, so the long forms do not survive a
        /// round trip: Supported becomes O here, and ConvertUsageType turns O back into
        /// BaseUsageType.O, not Supported.
        /// </summary>
        private static UsageType ConvertBaseUsageType(BaseUsageType baseUsageType)
        {
            switch (baseUsageType)
            {
                case BaseUsageType.R:
                case BaseUsageType.Required:
                    return UsageType.R;
                case BaseUsageType.O:
                case BaseUsageType.Optional:
                case BaseUsageType.Supported:
                    return UsageType.O;
                case BaseUsageType.C:
                case BaseUsageType.Conditional:
                // ConditionalRequired maps to C while ConditionalOptional maps to CE below;
                // changing either alters how those links are read.
                case BaseUsageType.ConditionalRequired:
                    return UsageType.C;
                case BaseUsageType.CE:
                case BaseUsageType.ConditionalOptional:
                    return UsageType.CE;
                case BaseUsageType.RE:
                case BaseUsageType.RequiredButEmpty:
                    return UsageType.RE;
                case BaseUsageType.W:
                    return UsageType.W;
                case BaseUsageType.B:
                    return UsageType.B;
                // Any Base value not listed, including X itself, becomes UsageType.X.
                default:
                    return UsageType.X;
            }
        }

        /// <summary>
        /// A one-to-one mapping for the six listed types, mirrored by ConvertBasicDataType.
        /// </summary>
        private static BasicDataType ConvertBaseBasicDataType(BaseBasicDataType baseBasicDataType)
        {
            switch (baseBasicDataType)
            {
                case BaseBasicDataType.ST:
                    return BasicDataType.ST;
                case BaseBasicDataType.TS:
                    return BasicDataType.TS;
                case BaseBasicDataType.NM:
                    return BasicDataType.NM;
                case BaseBasicDataType.SI:
                    return BasicDataType.SI;
                case BaseBasicDataType.Composite:
                    return BasicDataType.Composite;
                case BaseBasicDataType.ID:
                    return BasicDataType.ID;
                // Unlisted values fall back to Composite, the same result as an explicit
                // Composite.
                default:
                    return BasicDataType.Composite;
            }
        }

        /// <summary>
        /// Copies the segment's scalar properties and converts each field link in order; a null
        /// FieldReferences list stays unset, while an empty one produces an empty list.
        /// </summary>
        private static SegmentDefinition ConvertBaseSegmentDefinition(BaseSegmentDefinition baseSegmentDefinition)
        {
            var segmentDefinition = new SegmentDefinition();
            segmentDefinition.Name = baseSegmentDefinition.Name;
            segmentDefinition.SegmentId = baseSegmentDefinition.SegmentId;
            segmentDefinition.LongName = baseSegmentDefinition.LongName;
            segmentDefinition.Description = baseSegmentDefinition.Description;
            if (baseSegmentDefinition.FieldReferences != null)
            {
                segmentDefinition.FieldReferences = new List<FieldLink>();
                foreach (var fieldReference in baseSegmentDefinition.FieldReferences)
                {
                    segmentDefinition.FieldReferences.Add(ConvertBaseFieldLink(fieldReference));
                }
            }
            return segmentDefinition;
        }

        /// <summary>
        /// BasicType goes through the enum mapping, while DataType, Reference and Table are copied
        /// as they are; component links in FieldReferences are converted with the same field-link
        /// helper that segments use.
        /// </summary>
        private static FieldDefinition ConvertBaseFieldDefinition(BaseFieldDefinition baseFieldDefinition)
        {
            var fieldDefinition = new FieldDefinition();
            fieldDefinition.Name = baseFieldDefinition.Name;
            fieldDefinition.DataType = baseFieldDefinition.DataType;
            fieldDefinition.Description = baseFieldDefinition.Description;
            fieldDefinition.Length = baseFieldDefinition.Length;
            fieldDefinition.Reference = baseFieldDefinition.Reference;
            fieldDefinition.Table = baseFieldDefinition.Table;
            fieldDefinition.BasicType = ConvertBaseBasicDataType(baseFieldDefinition.BasicType);
            if (baseFieldDefinition.FieldReferences != null)
            {
                fieldDefinition.FieldReferences = new List<FieldLink>();
                foreach (var fieldReference in baseFieldDefinition.FieldReferences)
                {
                    fieldDefinition.FieldReferences.Add(ConvertBaseFieldLink(fieldReference));
                }
            }
            return fieldDefinition;
        }

        /// <summary>
        /// Used for both a message's single SegmentReference and the segment entries of reference
        /// lists; CustomPropertyValues is assigned as it is rather than converted, unlike usage,
        /// which is mapped.
        /// </summary>
        private static SegmentLink ConvertBaseSegmentLink(BaseSegmentLink baseSegmentLink)
        {
            return new SegmentLink
            {
                Name = baseSegmentLink.Name,
                Usage = ConvertBaseUsageType(baseSegmentLink.Usage),
                Max = baseSegmentLink.Max,
                Min = baseSegmentLink.Min,
                Ignored = baseSegmentLink.Ignored,
                CustomPropertyValues = baseSegmentLink.CustomPropertyValues
            };
        }

        /// <summary>
        /// Recurses into ConvertBaseSegmentGroupLink for nested groups, so the converted tree has
        /// the same nesting and order as the source; entries that are neither kind are skipped, as
        /// for messages.
        /// </summary>
        private static SegmentGroupLink ConvertBaseSegmentGroupLink(BaseSegmentGroupLink baseSegmentGroupLink)
        {
            var segmentGroupLink = new SegmentGroupLink();
            segmentGroupLink.Name = baseSegmentGroupLink.Name;
            segmentGroupLink.Usage = ConvertBaseUsageType(baseSegmentGroupLink.Usage);
            segmentGroupLink.Max = baseSegmentGroupLink.Max;
            segmentGroupLink.Min = baseSegmentGroupLink.Min;
            if (baseSegmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
            {
                segmentGroupLink.SegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                foreach (var baseSegmentGroupOrSegmentLink in baseSegmentGroupLink.SegmentGroupOrSegmentReferences)
                {
                    if (baseSegmentGroupOrSegmentLink.IsSegmentReference)
                    {
                        segmentGroupLink.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink
                                                                            { SegmentReference = ConvertBaseSegmentLink(baseSegmentGroupOrSegmentLink.SegmentReference) });
                    }
                    else if (baseSegmentGroupOrSegmentLink.IsSegmentGroupReference)
                    {
                        segmentGroupLink.SegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink
                                                                            { SegmentGroupReference = ConvertBaseSegmentGroupLink(baseSegmentGroupOrSegmentLink.SegmentGroupReference) });
                    }
                }
            }
            return segmentGroupLink;
        }

        /// <summary>
        /// Copies every scalar property, including Length and MinLength, maps usage, passes
        /// CustomPropertyValues through unchanged and rebuilds the implementation note only when
        /// one is present.
        /// </summary>
        private static FieldLink ConvertBaseFieldLink(BaseFieldLink baseFieldLink)
        {
            var fieldLink = new FieldLink();
            fieldLink.Name = baseFieldLink.Name;
            fieldLink.DataType = baseFieldLink.DataType;
            fieldLink.Usage = ConvertBaseUsageType(baseFieldLink.Usage);
            fieldLink.Max = baseFieldLink.Max;
            fieldLink.Min = baseFieldLink.Min;
            fieldLink.Reference = baseFieldLink.Reference;
            fieldLink.Description = baseFieldLink.Description;
            fieldLink.Ignored = baseFieldLink.Ignored;
            fieldLink.Length = baseFieldLink.Length;
            fieldLink.MinLength = baseFieldLink.MinLength;
            fieldLink.Table = baseFieldLink.Table;
            fieldLink.CustomPropertyValues = baseFieldLink.CustomPropertyValues;

            if (baseFieldLink.ImpNote != null)
            {
                fieldLink.ImpNote = new ImpNote(baseFieldLink.ImpNote.Value);
            }

            return fieldLink;
        }

        #endregion Convert BaseSpecification > Specification

        #region Convert Specification > BaseSpecification

        /// <summary>
        /// Public because export needs it; it is the exact mirror of
        /// ConvertBaseSpecificationDefinition, with null input giving null and null dictionaries
        /// left unset.
        /// </summary>
        public static BaseSpecificationDefinition ConvertSpecificationDefinition(SpecificationDefinition specificationDefinition)
        {
            if (specificationDefinition != null)
            {
                var baseSpecificationDefinition = new BaseSpecificationDefinition();
                baseSpecificationDefinition.Description = specificationDefinition.Description;
                baseSpecificationDefinition.HL7Version = specificationDefinition.HL7Version;
                baseSpecificationDefinition.CustomTemplateId = specificationDefinition.CustomTemplateId;
                baseSpecificationDefinition.CustomControlValues = CustomControlUtil.ConvertCustomControlValues(specificationDefinition.CustomControlValues);
                baseSpecificationDefinition.TableLibrary = TableLibraryUtil.ConvertTableLibrary(specificationDefinition.TableLibrary);

                if (specificationDefinition.Messages != null)
                {
                    baseSpecificationDefinition.Messages = new Dictionary<string, BaseMessageDefinition>();
                    foreach (var message in specificationDefinition.Messages)
                    {
                        baseSpecificationDefinition.Messages.Add(message.Key, ConvertMessageDefinition(message.Value));
                    }
                }

                if (specificationDefinition.Segments != null)
                {
                    baseSpecificationDefinition.Segments = new Dictionary<string, BaseSegmentDefinition>();
                    foreach (var segment in specificationDefinition.Segments)
                    {
                        baseSpecificationDefinition.Segments.Add(segment.Key, ConvertSegmentDefinition(segment.Value));
                    }
                }

                if (specificationDefinition.Fields != null)
                {
                    baseSpecificationDefinition.Fields = new Dictionary<string, BaseFieldDefinition>();
                    foreach (var field in specificationDefinition.Fields)
                    {
                        baseSpecificationDefinition.Fields.Add(field.Key, ConvertFieldDefinition(field.Value));
                    }
                }

                return baseSpecificationDefinition;
            }
            return null;
        }

        /// <summary>
        /// Mirror of ConvertBaseMessageDefinition; a non-null message is required, and the Base
        /// note is created through its Value property instead of a constructor.
        /// </summary>
        private static BaseMessageDefinition ConvertMessageDefinition(MessageDefinition messageDefinition)
        {
            var baseMessageDefinition = new BaseMessageDefinition();
            baseMessageDefinition.MsgType = messageDefinition.MsgType;
            baseMessageDefinition.EventType = messageDefinition.EventType;
            baseMessageDefinition.MsgStructID = messageDefinition.MsgStructID;
            baseMessageDefinition.TriggerEvent = messageDefinition.TriggerEvent;
            baseMessageDefinition.IsResponse = messageDefinition.IsResponse;
            baseMessageDefinition.Response = messageDefinition.Response;
            baseMessageDefinition.EventDesc = messageDefinition.EventDesc;
            baseMessageDefinition.Description = messageDefinition.Description;

            if (messageDefinition.ImpNote != null)
            {
                baseMessageDefinition.ImpNote = new BaseImpNote { Value = messageDefinition.ImpNote.Value };
            }
            if (messageDefinition.ContainsSegmentReference)
            {
                baseMessageDefinition.SegmentReference = ConvertSegmentLink(messageDefinition.SegmentReference);
            }
            if (messageDefinition.ContainsSegmentGroupOrSegmentReferences)
            {
                baseMessageDefinition.SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();
                foreach (var segmentGroupOrSegmentLink in messageDefinition.SegmentGroupOrSegmentReferences)
                {
                    // As on the import side, each entry produces one Base wrapper holding either
                    // the segment or the group reference, and entries flagged as neither are left
                    // out.
                    if(segmentGroupOrSegmentLink.IsSegmentReference)
                    {
                        baseMessageDefinition.SegmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink
                                                                                { SegmentReference = ConvertSegmentLink(segmentGroupOrSegmentLink.SegmentReference) });
                    }
                    else if (segmentGroupOrSegmentLink.IsSegmentGroupReference)
                    {
                        baseMessageDefinition.SegmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink
                                                                                { SegmentGroupReference = ConvertSegmentGroupLink(segmentGroupOrSegmentLink.SegmentGroupReference) });
                    }
                }
            }

            return baseMessageDefinition;
        }

        /// <summary>
        /// Every application code maps to the Base code of the same short name, so application to
        /// Base to application returns the original value; values not listed become
        /// BaseUsageType.X.
        /// </summary>
        private static BaseUsageType ConvertUsageType(UsageType usageType)
        {
            switch (usageType)
            {
                case UsageType.R:
                    return BaseUsageType.R;
                case UsageType.O:
                    return BaseUsageType.O;
                case UsageType.C:
                    return BaseUsageType.C;
                case UsageType.CE:
                    return BaseUsageType.CE;
                case UsageType.RE:
                    return BaseUsageType.RE;
                case UsageType.W:
                    return BaseUsageType.W;
                case UsageType.B:
                    return BaseUsageType.B;
                default:
                    return BaseUsageType.X;
            }
        }

        /// <summary>
        /// Mirror of ConvertBaseBasicDataType, with unlisted values again falling back to
        /// Composite.
        /// </summary>
        private static BaseBasicDataType ConvertBasicDataType(BasicDataType basicDataType)
        {
            switch (basicDataType)
            {
                case BasicDataType.ST:
                    return BaseBasicDataType.ST;
                case BasicDataType.TS:
                    return BaseBasicDataType.TS;
                case BasicDataType.NM:
                    return BaseBasicDataType.NM;
                case BasicDataType.SI:
                    return BaseBasicDataType.SI;
                case BasicDataType.Composite:
                    return BaseBasicDataType.Composite;
                case BasicDataType.ID:
                    return BaseBasicDataType.ID;
                default:
                    return BaseBasicDataType.Composite;
            }
        }

        /// <summary>
        /// Produces a Base segment whose field links keep the source order; an empty
        /// FieldReferences gives an empty list, and a null one leaves it unset.
        /// </summary>
        private static BaseSegmentDefinition ConvertSegmentDefinition(SegmentDefinition segmentDefinition)
        {
            var baseSegmentDefinition = new BaseSegmentDefinition();
            baseSegmentDefinition.Name = segmentDefinition.Name;
            baseSegmentDefinition.SegmentId = segmentDefinition.SegmentId;
            baseSegmentDefinition.LongName = segmentDefinition.LongName;
            baseSegmentDefinition.Description = segmentDefinition.Description;
            if (segmentDefinition.FieldReferences != null)
            {
                baseSegmentDefinition.FieldReferences = new List<BaseFieldLink>();
                foreach (var fieldReference in segmentDefinition.FieldReferences)
                {
                    baseSegmentDefinition.FieldReferences.Add(ConvertFieldLink(fieldReference));
                }
            }
            return baseSegmentDefinition;
        }

        /// <summary>
        /// Mirror of ConvertBaseFieldDefinition: scalars are copied, BasicType is mapped, and
        /// component field links are converted one by one.
        /// </summary>
        private static BaseFieldDefinition ConvertFieldDefinition(FieldDefinition fieldDefinition)
        {
            var baseFieldDefinition = new BaseFieldDefinition();
            baseFieldDefinition.Name = fieldDefinition.Name;
            baseFieldDefinition.DataType = fieldDefinition.DataType;
            baseFieldDefinition.Description = fieldDefinition.Description;
            baseFieldDefinition.Length = fieldDefinition.Length;
            baseFieldDefinition.Reference = fieldDefinition.Reference;
            baseFieldDefinition.Table = fieldDefinition.Table;
            baseFieldDefinition.BasicType = ConvertBasicDataType(fieldDefinition.BasicType);
            if (fieldDefinition.FieldReferences != null)
            {
                baseFieldDefinition.FieldReferences = new List<BaseFieldLink>();
                foreach (var fieldReference in fieldDefinition.FieldReferences)
                {
                    baseFieldDefinition.FieldReferences.Add(ConvertFieldLink(fieldReference));
                }
            }
            return baseFieldDefinition;
        }

        /// <summary>
        /// Mirror of ConvertBaseSegmentLink; Ignored and CustomPropertyValues are carried over as
        /// they are.
        /// </summary>
        private static BaseSegmentLink ConvertSegmentLink(SegmentLink segmentLink)
        {
            return new BaseSegmentLink
            {
                Name = segmentLink.Name,
                Usage = ConvertUsageType(segmentLink.Usage),
                Max = segmentLink.Max,
                Min = segmentLink.Min,
                Ignored = segmentLink.Ignored,
                CustomPropertyValues = segmentLink.CustomPropertyValues
            };
        }

        /// <summary>
        /// Recursive like its import-side twin: nested group links call back into this method, so
        /// the depth of the output matches the input.
        /// </summary>
        private static BaseSegmentGroupLink ConvertSegmentGroupLink(SegmentGroupLink segmentGroupLink)
        {
            var baseSegmentGroupLink = new BaseSegmentGroupLink();
            baseSegmentGroupLink.Name = segmentGroupLink.Name;
            baseSegmentGroupLink.Usage = ConvertUsageType(segmentGroupLink.Usage);
            baseSegmentGroupLink.Max = segmentGroupLink.Max;
            baseSegmentGroupLink.Min = segmentGroupLink.Min;
            if (segmentGroupLink.ContainsSegmentGroupOrSegmentReferences)
            {
                baseSegmentGroupLink.SegmentGroupOrSegmentReferences = new List<BaseSegmentGroupOrSegmentLink>();
                foreach (var segmentGroupOrSegmentLink in segmentGroupLink.SegmentGroupOrSegmentReferences)
                {
                    if (segmentGroupOrSegmentLink.IsSegmentReference)
                    {
                        baseSegmentGroupLink.SegmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink
                                                                            { SegmentReference = ConvertSegmentLink(segmentGroupOrSegmentLink.SegmentReference) });
                    }
                    else if (segmentGroupOrSegmentLink.IsSegmentGroupReference)
                    {
                        baseSegmentGroupLink.SegmentGroupOrSegmentReferences.Add(new BaseSegmentGroupOrSegmentLink
                                                                            { SegmentGroupReference = ConvertSegmentGroupLink(segmentGroupOrSegmentLink.SegmentGroupReference) });
                    }
                }
            }
            return baseSegmentGroupLink;
        }

        /// <summary>
        /// Mirror of ConvertBaseFieldLink, copying the same set of properties so that a field link
        /// keeps them through an export.
        /// </summary>
        private static BaseFieldLink ConvertFieldLink(FieldLink fieldLink)
        {
            var baseFieldLink = new BaseFieldLink();
            baseFieldLink.Name = fieldLink.Name;
            baseFieldLink.DataType = fieldLink.DataType;
            baseFieldLink.Usage = ConvertUsageType(fieldLink.Usage);
            baseFieldLink.Max = fieldLink.Max;
            baseFieldLink.Min = fieldLink.Min;
            baseFieldLink.Reference = fieldLink.Reference;
            baseFieldLink.Description = fieldLink.Description;
            baseFieldLink.Ignored = fieldLink.Ignored;
            baseFieldLink.Length = fieldLink.Length;
            baseFieldLink.MinLength = fieldLink.MinLength;
            baseFieldLink.Table = fieldLink.Table;
            baseFieldLink.CustomPropertyValues = fieldLink.CustomPropertyValues;

            // A null implementation note leaves the Base note unset instead of creating an empty
            // one.
            if (fieldLink.ImpNote != null)
            {
                baseFieldLink.ImpNote = new BaseImpNote { Value = fieldLink.ImpNote.Value };
            }

            return baseFieldLink;
        }

        #endregion Convert Specification > BaseSpecification
    }
}
