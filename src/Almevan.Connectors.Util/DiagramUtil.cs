/*
 * Moves diagrams between the application's model (Diagram, DiagramItem, Dataflow and their parts)
 * and the Base* types that connector plugins exchange, and sends import and export requests to the
 * connector whose Name equals the connection's Type. GetDiagram turns the connection into its base
 * form, finds an importer, calls it, and converts the returned BaseDiagram and inserted items back
 * into application types. SetDiagram runs the other way: it converts both the connection and the
 * diagram to base form, then hands them to a matching exporter. The application-wide
 * ApplicationContext.Instance.DiagramItemIconManager is shared state between the two directions:
 * importing merges a diagram's icons into it, and exporting reads it to pick out the icons the
 * diagram's items reference. Each Convert method builds a new target object even when its source
 * is null, so a missing source gives an empty default rather than null. Several enum mappings lose
 * information.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Connectors;
using Almevan.Shared;
using ApplicationContext = Almevan.Shared.ApplicationContext;

namespace Almevan.Connectors.Util
{
    /// <summary>
    /// Diagrams
    /// </summary>
    public class DiagramUtil
    {
        #region Connectors

        /// <summary>
        /// Gets the diagram importer connectors.
        /// </summary>
        /// <returns></returns>
        public static List<IDiagramImporterConnector> GetDiagramImporterConnectors()
        {
            // Returns whatever ConnectorUtil finds for the importer interface, without filtering
            // by name; GetImporterConnector below does its own lookup by Name instead of using
            // this list.
            return ConnectorUtil.GetConnectors<IDiagramImporterConnector>();
        }

        /// <summary>
        /// Gets the diagram exporter connectors.
        /// </summary>
        /// <returns></returns>
        public static List<IDiagramExporterConnector> GetDiagramExporterConnectors()
        {
            // Like the importer list, this is not filtered by connection type; SetDiagram uses
            // GetExporterConnector for that.
            return ConnectorUtil.GetConnectors<IDiagramExporterConnector>();
        }

        /// <summary>
        /// Gets the interface engine converter connectors.
        /// </summary>
        /// <returns></returns>
        public static List<IInterfaceEngineConverterConnector> GetInterfaceEngineConverterConnectors()
        {
            return ConnectorUtil.GetConnectors<IInterfaceEngineConverterConnector>();
        }

        #endregion

        #region Diagram

        /// <summary>
        /// Gets the diagram.
        /// </summary>
        /// <param name="callerForm">The caller form.</param>
        /// <param name="dataAccessConnection">The data access connection.</param>
        /// <returns>The diagram with the list of inserted items.</returns>
        public static ImportDiagramEntry GetDiagram(Form callerForm, DataAccessConnection dataAccessConnection)
        {
            // Import stops early with a null result here, when no importer matches, and when the
            // importer returns null; a caller cannot tell these cases apart and must treat null as
            // "nothing imported".
            BaseDataAccessConnection baseDataAccessConnection = DataAccessUtil.ConvertDataAccessConnection(dataAccessConnection);
            if (baseDataAccessConnection != null)
            {
                // The importer is the first registered one whose Name equals the connection Type
                // exactly (ordinal, case-sensitive); a new connector instance is created for this
                // call.
                IDiagramImporterConnector diagramImporterConnector = GetImporterConnector(baseDataAccessConnection.Type);
                if (diagramImporterConnector != null)
                {
                    // The caller form and the base connection are passed to the connector
                    // unchanged.
                    DiagramImporterParam diagramImporterParam = new DiagramImporterParam(callerForm, baseDataAccessConnection);
                    DiagramImporterResult diagramImporterResult = diagramImporterConnector.GetDiagram(diagramImporterParam);
                    if (diagramImporterResult != null)
                    {
                        // Converting the diagram also merges its icons into the global icon
                        // manager, so those icons stay registered even if the caller drops the
                        // returned entry.
                        Diagram diagram = ConvertBaseDiagram(diagramImporterResult.Diagram);
                        // Inserted items are converted in their original order, but only when
                        // ContainsInsertedItem is set; otherwise the entry gets null rather than
                        // an empty list, so consumers must check for null.
                        List<InsertDiagramItem> insertedItems = diagramImporterResult.ContainsInsertedItem ? diagramImporterResult.InsertedItems.Select(p => ConvertBaseInsertDiagramItem(p)).ToList() : null;
                        ImportDiagramEntry importDiagramEntry = new ImportDiagramEntry(diagram, insertedItems);

                        // The entry pairs the converted diagram with the inserted items, which may
                        // be null.
                        return importDiagramEntry;
                    }
                }
            }

            // Reached whenever any step of the chain above yields null.
            return null;
        }

        /// <summary>
        /// Sets the diagram.
        /// </summary>
        /// <param name="callerForm">The caller form.</param>
        /// <param name="dataAccessConnection">The data access connection.</param>
        /// <param name="diagram">The diagram.</param>
        public static void SetDiagram(Form callerForm, DataAccessConnection dataAccessConnection, Diagram diagram)
        {
            // The diagram is converted before the connection and exporter checks, so the icon
            // lookup in ConvertDiagram runs even when no exporter is found.
            BaseDataAccessConnection baseDataAccessConnection = DataAccessUtil.ConvertDataAccessConnection(dataAccessConnection);
            BaseDiagram baseDiagram = ConvertDiagram(diagram);
            // ConvertDiagram always returns a new BaseDiagram, so for a null diagram an empty base
            // diagram reaches the exporter; only the connection conversion and exporter lookup can
            // stop the export.
            if (baseDataAccessConnection != null && baseDiagram != null)
            {
                // Same exact Name-to-Type match as on import, but over the exporter connectors.
                IDiagramExporterConnector diagramExporterConnector = GetExporterConnector(baseDataAccessConnection.Type);
                if (diagramExporterConnector != null)
                {
                    DiagramExporterParam diagramExporterParam = new DiagramExporterParam(callerForm, baseDataAccessConnection, baseDiagram);
                    // No result is returned, so the caller gets no signal about whether an
                    // exporter was found or what it did.
                    diagramExporterConnector.SetDiagram(diagramExporterParam);
                }
            }
        }
        #endregion

        #region ConvertBaseToApp

        /// <summary>
        /// Converts the base diagram.
        /// </summary>
        /// <param name="baseDiagram">The base diagram.</param>
        /// <returns></returns>
        private static Diagram ConvertBaseDiagram(BaseDiagram baseDiagram)
        {
            // The result is never null; a null base diagram yields an empty Diagram with its
            // default members.
            Diagram diagram = new Diagram();

            if (baseDiagram != null)
            {
                // Without a base root, RootItem keeps the default that the Diagram constructor
                // sets.
                if (baseDiagram.RootItem != null)
                {
                    diagram.RootItem = ConvertBaseDiagramItem(baseDiagram.RootItem);
                }

                // Dataflow keys are copied unchanged, so lookups by key give the same entries in
                // both models.
                if (baseDiagram.ContainsDataflow)
                {
                    foreach (KeyValuePair<string, BaseDataflow> pair in baseDiagram.Dataflows)
                    {
                        diagram.Dataflows.Add(pair.Key, ConvertBaseDataflow(pair.Value));
                    }
                }

                // The base diagram's ImportSourceManager and IconManager are read without null
                // checks, so both must be present whenever the base diagram itself is.
                if (baseDiagram.ImportSourceManager.ContainsImportSource)
                {
                    foreach (KeyValuePair<string, BaseDiagramImportSource> pair in baseDiagram.ImportSourceManager.ImportSources)
                    {
                        diagram.ImportSourceManager.ImportSources.Add(pair.Key, ConvertBaseDiagramImportSource(pair.Value));
                    }
                }

                // Icons are not stored on the Diagram. They go into the application-wide manager,
                // and item IconId values are resolved against it later.
                if (baseDiagram.IconManager.ContainsIcon)
                {
                    // The manager is read, extended with every icon and assigned back to the
                    // property, so imported icons join the shared set that ConvertDiagram filters
                    // when exporting; what AddIcon does with an Id already present depends on the
                    // manager.
                    DiagramItemIconManager diagramItemIconManager = ApplicationContext.Instance.DiagramItemIconManager;
                    foreach (KeyValuePair<string, BaseDiagramItemIcon> pair in baseDiagram.IconManager.Icons)
                    {
                        diagramItemIconManager.AddIcon(ConvertBaseDiagramItemIcon(pair.Value));
                    }
                    ApplicationContext.Instance.DiagramItemIconManager = diagramItemIconManager;
                }
            }

            return diagram;
        }

        /// <summary>
        /// Converts the base diagram item.
        /// </summary>
        /// <param name="baseDiagramItem">The base diagram item.</param>
        /// <returns></returns>
        private static DiagramItem ConvertBaseDiagramItem(BaseDiagramItem baseDiagramItem)
        {
            // Copies the scalar fields, then recurses into child items. A root with two children
            // that each have one child costs five calls, and the recursion depth equals the tree
            // depth.
            DiagramItem diagramItem = new DiagramItem();

            if (baseDiagramItem != null)
            {
                diagramItem.Id = baseDiagramItem.Id;
                diagramItem.Uid = baseDiagramItem.Uid;
                diagramItem.Name = baseDiagramItem.Name;
                diagramItem.DisplayName = baseDiagramItem.DisplayName;
                diagramItem.Description = baseDiagramItem.Description;
                diagramItem.IconId = baseDiagramItem.IconId;
                diagramItem.IpAddress = baseDiagramItem.IpAddress;
                diagramItem.Vendor = baseDiagramItem.Vendor;
                diagramItem.Location = baseDiagramItem.Location;
                diagramItem.InnerLocation = baseDiagramItem.InnerLocation;

                // Children keep their dictionary keys and are converted depth-first through this
                // same method.
                if (baseDiagramItem.ContainsItem)
                {
                    foreach (KeyValuePair<string, BaseDiagramItem> pair in baseDiagramItem.Items)
                    {
                        diagramItem.Items.Add(pair.Key, ConvertBaseDiagramItem(pair.Value));
                    }
                }
                // ImportContext is converted only when flagged; otherwise the item keeps its
                // default context.
                if (baseDiagramItem.ContainsImportContext)
                {
                    diagramItem.ImportContext = ConvertBaseDiagramImportContext(baseDiagramItem.ImportContext);
                }
            }

            return diagramItem;
        }

        /// <summary>
        /// Converts the base diagram item icon.
        /// </summary>
        /// <param name="baseDiagramItemIcon">The base diagram item icon.</param>
        /// <returns></returns>
        private static DiagramItemIcon ConvertBaseDiagramItemIcon(BaseDiagramItemIcon baseDiagramItemIcon)
        {
            // Plain field copy of Id, Name and Image. Registering the icon with the manager is
            // left to ConvertBaseDiagram.
            DiagramItemIcon diagramItemIcon = new DiagramItemIcon();

            if (baseDiagramItemIcon != null)
            {
                diagramItemIcon.Id = baseDiagramItemIcon.Id;
                diagramItemIcon.Name = baseDiagramItemIcon.Name;
                diagramItemIcon.Image = baseDiagramItemIcon.Image;
            }

            return diagramItemIcon;
        }

        /// <summary>
        /// Converts the base dataflow.
        /// </summary>
        /// <param name="baseDataflow">The base dataflow.</param>
        /// <returns></returns>
        private static Dataflow ConvertBaseDataflow(BaseDataflow baseDataflow)
        {
            // Segments are added in list order, so their order in the dataflow is kept.
            Dataflow dataflow = new Dataflow();

            if (baseDataflow != null)
            {
                dataflow.Id = baseDataflow.Id;
                dataflow.Uid = baseDataflow.Uid;
                dataflow.Name = baseDataflow.Name;
                dataflow.DisplayName = baseDataflow.DisplayName;
                dataflow.Description = baseDataflow.Description;

                if (baseDataflow.ContainsSegment)
                {
                    foreach (BaseDataflowSegment segment in baseDataflow.Segments)
                    {
                        dataflow.Segments.Add(ConvertBaseDataflowSegment(segment));
                    }
                }
            }

            return dataflow;
        }

        /// <summary>
        /// Converts the base dataflow segment.
        /// </summary>
        /// <param name="baseDataflowSegment">The base dataflow segment.</param>
        /// <returns></returns>
        private static DataflowSegment ConvertBaseDataflowSegment(BaseDataflowSegment baseDataflowSegment)
        {
            DataflowSegment dataflowSegment = new DataflowSegment();

            if (baseDataflowSegment != null)
            {
                // Only Uid and DisplayName are copied as scalars; a segment has no Id, Name or
                // Description to transfer here.
                dataflowSegment.Uid = baseDataflowSegment.Uid;
                dataflowSegment.DisplayName = baseDataflowSegment.DisplayName;
                // Lossy mapping: all five known message types become HL7v2_0, so which one it was
                // is not kept.
                dataflowSegment.Type = ConvertBaseDataflowSegmentType(baseDataflowSegment.Type);
                // Item1 and Item2 are converted only when present; a missing one keeps the default
                // from the DataflowSegment constructor.
                if (baseDataflowSegment.Item1 != null)
                {
                    dataflowSegment.Item1 = ConvertBaseDataflowSegmentItem(baseDataflowSegment.Item1);
                }
                if (baseDataflowSegment.Item2 != null)
                {
                    dataflowSegment.Item2 = ConvertBaseDataflowSegmentItem(baseDataflowSegment.Item2);
                }
                if (baseDataflowSegment.ContainsImportContext)
                {
                    dataflowSegment.ImportContext = ConvertBaseDiagramImportContext(baseDataflowSegment.ImportContext);
                }
                // Documents are converted one by one through FileUtil, in list order.
                if (baseDataflowSegment.ContainsDocument)
                {
                    foreach (BaseOpenSaveEntry openEntry in baseDataflowSegment.Documents)
                    {
                        dataflowSegment.Documents.Add(FileUtil.ConvertBaseOpenSaveEntry(openEntry));
                    }
                }
            }

            return dataflowSegment;
        }

        /// <summary>
        /// Converts the base dataflow segment item.
        /// </summary>
        /// <param name="baseDataflowSegmentItem">The base dataflow segment item.</param>
        /// <returns></returns>
        private static DataflowSegmentItem ConvertBaseDataflowSegmentItem(BaseDataflowSegmentItem baseDataflowSegmentItem)
        {
            // Same pattern as the segment, plus a properties map whose keys are translated between
            // the two enums by name.
            DataflowSegmentItem dataflowSegmentItem = new DataflowSegmentItem();

            if (baseDataflowSegmentItem != null)
            {
                dataflowSegmentItem.Id = baseDataflowSegmentItem.Id;
                dataflowSegmentItem.Uid = baseDataflowSegmentItem.Uid;
                dataflowSegmentItem.Type = ConvertBaseDataflowSegmentItemType(baseDataflowSegmentItem.Type);
                if (baseDataflowSegmentItem.ContainsProperty)
                {
                    foreach (KeyValuePair<BaseDataflowSegmentItemPropertyType, object> keyValuePair in baseDataflowSegmentItem.Properties)
                    {
                        // Keys are written with the indexer, not Add. If two base keys convert to
                        // the same app key (for example two names with no app match, both becoming
                        // Other), the later value overwrites the earlier one instead of throwing.
                        dataflowSegmentItem.Properties[ConvertBaseDataflowSegmentItemPropertyType(keyValuePair.Key)] = keyValuePair.Value;
                    }
                }
                if (baseDataflowSegmentItem.ContainsDocument)
                {
                    foreach (BaseOpenSaveEntry openEntry in baseDataflowSegmentItem.Documents)
                    {
                        dataflowSegmentItem.Documents.Add(FileUtil.ConvertBaseOpenSaveEntry(openEntry));
                    }
                }
            }

            return dataflowSegmentItem;
        }

        /// <summary>
        /// Converts the base diagram import source.
        /// </summary>
        /// <param name="baseDiagramImportSource">The base diagram import source.</param>
        /// <returns></returns>
        private static DiagramImportSource ConvertBaseDiagramImportSource(BaseDiagramImportSource baseDiagramImportSource)
        {
            // Import sources record where diagram content came from; the nested connection and
            // file entry are converted only when present, otherwise they keep their defaults.
            DiagramImportSource diagramImportSource = new DiagramImportSource();

            if (baseDiagramImportSource != null)
            {
                diagramImportSource.Id = baseDiagramImportSource.Id;
                // File, Connection and LiveData map one to one; anything else becomes Unknown.
                diagramImportSource.SourceType = ConvertBaseDiagramImportSourceType(baseDiagramImportSource.SourceType);

                if (baseDiagramImportSource.DataAccessConnection != null)
                {
                    diagramImportSource.DataAccessConnection = DataAccessUtil.ConvertBaseDataAccessConnection(baseDiagramImportSource.DataAccessConnection);
                }

                if (baseDiagramImportSource.OpenEntry != null)
                {
                    diagramImportSource.OpenEntry = FileUtil.ConvertBaseOpenSaveEntry(baseDiagramImportSource.OpenEntry);
                }
            }

            return diagramImportSource;
        }

        /// <summary>
        /// Converts the base diagram import context.
        /// </summary>
        /// <param name="baseDiagramImportContext">The base diagram import context.</param>
        /// <returns></returns>
        private static DiagramImportContext ConvertBaseDiagramImportContext(BaseDiagramImportContext baseDiagramImportContext)
        {
            // Copies the source id and the content bytes through the Get/SetContentBytes pair.
            DiagramImportContext diagramImportContext = new DiagramImportContext();

            if (baseDiagramImportContext != null)
            {
                diagramImportContext.ImportSourceId = baseDiagramImportContext.ImportSourceId;
                diagramImportContext.SetContentBytes(baseDiagramImportContext.GetContentBytes());
            }

            return diagramImportContext;
        }

        /// <summary>
        /// Converts the base insert diagram item.
        /// </summary>
        /// <param name="baseInsertDiagramItem">The base insert diagram item.</param>
        /// <returns></returns>
        private static InsertDiagramItem ConvertBaseInsertDiagramItem(BaseInsertDiagramItem baseInsertDiagramItem)
        {
            // The nested DiagramItem is converted even when null, which gives an empty DiagramItem
            // rather than null.
            InsertDiagramItem insertDiagramItem = new InsertDiagramItem();

            if (baseInsertDiagramItem != null)
            {
                insertDiagramItem.DiagramItem = ConvertBaseDiagramItem(baseInsertDiagramItem.DiagramItem);
                // An unrecognized insert type falls back to SubLocation (see
                // ConvertBaseInsertDiagramItemType).
                insertDiagramItem.Type = ConvertBaseInsertDiagramItemType(baseInsertDiagramItem.Type);
            }

            return insertDiagramItem;
        }

        /// <summary>
        /// Converts base type names to app type names (by value).
        /// </summary>
        private static DataflowSegmentType ConvertBaseDataflowSegmentType(BaseDataflowSegmentType baseDataflowSegmentType)
        {
            // ADT, ORU, ORM, RAS and RDE all map to HL7v2_0; Unknown and any other value map to
            // Other. The reverse mapping turns every value into Unknown, so an imported ADT
            // segment that is exported again comes back as Unknown.
            switch (baseDataflowSegmentType)
            {
                case BaseDataflowSegmentType.ADT:
                    {
                        return DataflowSegmentType.HL7v2_0;
                    }
                case BaseDataflowSegmentType.ORU:
                    {
                        return DataflowSegmentType.HL7v2_0;
                    }
                case BaseDataflowSegmentType.ORM:
                    {
                        return DataflowSegmentType.HL7v2_0;
                    }
                case BaseDataflowSegmentType.RAS:
                    {
                        return DataflowSegmentType.HL7v2_0;
                    }
                case BaseDataflowSegmentType.RDE:
                    {
                        return DataflowSegmentType.HL7v2_0;
                    }
                case BaseDataflowSegmentType.Unknown:
                default:
                    {
                        return DataflowSegmentType.Other;
                    }
            }
        }
        /// <summary>
        /// The switch has only a default branch, so matching is by member name: ToString of the
        /// base value is parsed into the app enum, case-sensitively. A name defined in both enums
        /// maps across, and a name missing from the app enum gives Unknown.
        /// </summary>
        private static DataflowSegmentItemType ConvertBaseDataflowSegmentItemType(BaseDataflowSegmentItemType baseDataflowSegmentItemType)
        {
            switch (baseDataflowSegmentItemType)
            {
                case BaseDataflowSegmentItemType.Unknown:
                default:
                    {
                        DataflowSegmentItemType dataflowSegmentItemType;
                        // Enum.TryParse also accepts numeric strings. An undefined base value such
                        // as 42 prints as "42" and parses to the app enum value 42, even if no
                        // such member is defined.
                        return Enum.TryParse(baseDataflowSegmentItemType.ToString(), out dataflowSegmentItemType) ? dataflowSegmentItemType : DataflowSegmentItemType.Unknown;
                    }
            }
        }
        /// <summary>
        /// Name-based like the item type, but the fallback is Other. Base Unknown becomes app Other
        /// only if the app enum has no member named Unknown.
        /// </summary>
        private static DataflowSegmentItemPropertyType ConvertBaseDataflowSegmentItemPropertyType(BaseDataflowSegmentItemPropertyType baseDataflowSegmentItemPropertyType)
        {
            switch (baseDataflowSegmentItemPropertyType)
            {
                case BaseDataflowSegmentItemPropertyType.Unknown:
                default:
                    {
                        DataflowSegmentItemPropertyType dataflowSegmentItemPropertyType;
                        return Enum.TryParse(baseDataflowSegmentItemPropertyType.ToString(), out dataflowSegmentItemPropertyType) ? dataflowSegmentItemPropertyType : DataflowSegmentItemPropertyType.Other;
                    }
            }
        }
        /// <summary>
        /// Explicit one-to-one mapping; undefined values go to Unknown.
        /// </summary>
        private static DiagramImportSourceType ConvertBaseDiagramImportSourceType(BaseDiagramImportSourceType baseDiagramImportSourceType)
        {
            switch (baseDiagramImportSourceType)
            {
                case BaseDiagramImportSourceType.File:
                    {
                        return DiagramImportSourceType.File;
                    }
                case BaseDiagramImportSourceType.Connection:
                    {
                        return DiagramImportSourceType.Connection;
                    }
                case BaseDiagramImportSourceType.LiveData:
                    {
                        return DiagramImportSourceType.LiveData;
                    }
                case BaseDiagramImportSourceType.Unknown:
                default:
                    {
                        return DiagramImportSourceType.Unknown;
                    }
            }
        }
        /// <summary>
        /// Unrecognized values default to SubLocation instead of raising an error.
        /// </summary>
        private static InsertDiagramItemType ConvertBaseInsertDiagramItemType(BaseInsertDiagramItemType baseIntertDiagramItemType)
        {
            switch (baseIntertDiagramItemType)
            {
                case BaseInsertDiagramItemType.AfterLocation:
                    {
                        return InsertDiagramItemType.AfterLocation;
                    }
                case BaseInsertDiagramItemType.BeforeLocation:
                    {
                        return InsertDiagramItemType.BeforeLocation;
                    }
                case BaseInsertDiagramItemType.SubLocation:
                default:
                    {
                        return InsertDiagramItemType.SubLocation;
                    }
            }
        }
        #endregion

        #region ConvertAppToBase

        /// <summary>
        /// Converts the diagram.
        /// </summary>
        /// <param name="diagram">The diagram.</param>
        /// <returns></returns>
        private static BaseDiagram ConvertDiagram(Diagram diagram)
        {
            // The result is never null; a null diagram yields an empty BaseDiagram.
            BaseDiagram baseDiagram = new BaseDiagram();

            if (diagram != null)
            {
                if (diagram.RootItem != null)
                {
                    baseDiagram.RootItem = ConvertDiagramItem(diagram.RootItem);
                }

                // Dataflows keep their keys, mirroring ConvertBaseDiagram.
                if (diagram.ContainsDataflow)
                {
                    foreach (KeyValuePair<string, Dataflow> pair in diagram.Dataflows)
                    {
                        baseDiagram.Dataflows.Add(pair.Key, ConvertDataflow(pair.Value));
                    }
                }

                // Assumes ImportSourceManager is non-null on any non-null diagram.
                if (diagram.ImportSourceManager.ContainsImportSource)
                {
                    foreach (KeyValuePair<string, DiagramImportSource> pair in diagram.ImportSourceManager.ImportSources)
                    {
                        baseDiagram.ImportSourceManager.ImportSources.Add(pair.Key, ConvertDiagramImportSource(pair.Value));
                    }
                }

                // Find custom icons used in the new diagram.
                List<DiagramItem> diagramItems = diagram.FlattenDiagramItems();
                // When the flattened list is empty, IconManager.Icons keeps the BaseDiagram
                // default and no icons are exported.
                if (diagramItems.Count > 0)
                {
                    // Find the used icons
                    HashSet<string> usedCustomIcons = new HashSet<string>(diagramItems.Where(entry => !string.IsNullOrEmpty(entry.IconId)).Select(p => p.IconId));
                    // An icon is exported only if it is in the global manager and some item's
                    // IconId refers to it. Unreferenced icons are left out, and an IconId with no
                    // matching manager entry is skipped without any error.
                    IEnumerable<DiagramItemIcon> appDiagramItemIcons = ApplicationContext.Instance.DiagramItemIconManager.Icons.Where(p => usedCustomIcons.Contains(p.Key)).Select(p => p.Value);

                    // This replaces the base Icons dictionary wholesale, keyed by each icon's Id
                    // rather than by the manager key used in the filter. If two selected icons
                    // share an Id, ToDictionary throws ArgumentException.
                    baseDiagram.IconManager.Icons = appDiagramItemIcons.ToDictionary(p => p.Id, p => ConvertDiagramItemIcon(p));
                }
            }

            return baseDiagram;
        }

        /// <summary>
        /// Converts the diagram item.
        /// </summary>
        /// <param name="diagramItem">The diagram item.</param>
        /// <returns></returns>
        private static BaseDiagramItem ConvertDiagramItem(DiagramItem diagramItem)
        {
            // Mirror of ConvertBaseDiagramItem: scalar copy, then depth-first recursion over
            // children, keeping their keys.
            BaseDiagramItem baseDiagramItem = new BaseDiagramItem();

            if (diagramItem != null)
            {
                baseDiagramItem.Id = diagramItem.Id;
                baseDiagramItem.Uid = diagramItem.Uid;
                baseDiagramItem.Name = diagramItem.Name;
                baseDiagramItem.DisplayName = diagramItem.DisplayName;
                baseDiagramItem.Description = diagramItem.Description;
                baseDiagramItem.IconId = diagramItem.IconId;
                baseDiagramItem.IpAddress = diagramItem.IpAddress;
                baseDiagramItem.Vendor = diagramItem.Vendor;
                baseDiagramItem.Location = diagramItem.Location;
                baseDiagramItem.InnerLocation = diagramItem.InnerLocation;

                if (diagramItem.ContainsItem)
                {
                    foreach (KeyValuePair<string, DiagramItem> pair in diagramItem.Items)
                    {
                        baseDiagramItem.Items.Add(pair.Key, ConvertDiagramItem(pair.Value));
                    }
                }
                // The import context is converted only when flagged, so an item with none keeps
                // the base default.
                if (diagramItem.ContainsImportContext)
                {
                    baseDiagramItem.ImportContext = ConvertDiagramImportContext(diagramItem.ImportContext);
                }
            }

            return baseDiagramItem;
        }

        /// <summary>
        /// Converts the diagram item icon.
        /// </summary>
        /// <param name="diagramItemIcon">The diagram item icon.</param>
        /// <returns></returns>
        private static BaseDiagramItemIcon ConvertDiagramItemIcon(DiagramItemIcon diagramItemIcon)
        {
            // Plain copy of Id, Name and Image into the base icon type.
            BaseDiagramItemIcon baseDiagramItemIcon = new BaseDiagramItemIcon();

            if (diagramItemIcon != null)
            {
                baseDiagramItemIcon.Id = diagramItemIcon.Id;
                baseDiagramItemIcon.Name = diagramItemIcon.Name;
                baseDiagramItemIcon.Image = diagramItemIcon.Image;
            }

            return baseDiagramItemIcon;
        }

        /// <summary>
        /// Converts the dataflow.
        /// </summary>
        /// <param name="dataflow">The dataflow.</param>
        /// <returns></returns>
        private static BaseDataflow ConvertDataflow(Dataflow dataflow)
        {
            // Segments are converted in list order through ConvertDataflowSegment.
            BaseDataflow baseDataflow = new BaseDataflow();

            if (dataflow != null)
            {
                baseDataflow.Id = dataflow.Id;
                baseDataflow.Uid = dataflow.Uid;
                baseDataflow.Name = dataflow.Name;
                baseDataflow.DisplayName = dataflow.DisplayName;
                baseDataflow.Description = dataflow.Description;

                if (dataflow.ContainsSegment)
                {
                    foreach (DataflowSegment segment in dataflow.Segments)
                    {
                        baseDataflow.Segments.Add(ConvertDataflowSegment(segment));
                    }
                }
            }

            return baseDataflow;
        }

        /// <summary>
        /// Converts the dataflow segment.
        /// </summary>
        /// <param name="dataflowSegment">The dataflow segment.</param>
        /// <returns></returns>
        private static BaseDataflowSegment ConvertDataflowSegment(DataflowSegment dataflowSegment)
        {
            BaseDataflowSegment baseDataflowSegment = new BaseDataflowSegment();

            if (dataflowSegment != null)
            {
                baseDataflowSegment.Uid = dataflowSegment.Uid;
                baseDataflowSegment.DisplayName = dataflowSegment.DisplayName;
                // Every app segment type becomes Unknown on the base side, including HL7v2_0.
                baseDataflowSegment.Type = ConvertDataflowSegmentType(dataflowSegment.Type);
                // Each end item is converted only when present, as on import.
                if (dataflowSegment.Item1 != null)
                {
                    baseDataflowSegment.Item1 = ConvertDataflowSegmentItem(dataflowSegment.Item1);
                }
                if (dataflowSegment.Item2 != null)
                {
                    baseDataflowSegment.Item2 = ConvertDataflowSegmentItem(dataflowSegment.Item2);
                }
                if (dataflowSegment.ContainsImportContext)
                {
                    baseDataflowSegment.ImportContext = ConvertDiagramImportContext(dataflowSegment.ImportContext);
                }
                if (dataflowSegment.ContainsDocument)
                {
                    foreach (OpenSaveEntry openEntry in dataflowSegment.Documents)
                    {
                        baseDataflowSegment.Documents.Add(FileUtil.ConvertOpenSaveEntry(openEntry));
                    }
                }
            }

            return baseDataflowSegment;
        }

        /// <summary>
        /// Converts the dataflow segment item.
        /// </summary>
        /// <param name="dataflowSegmentItem">The dataflow segment item.</param>
        /// <returns></returns>
        private static BaseDataflowSegmentItem ConvertDataflowSegmentItem(DataflowSegmentItem dataflowSegmentItem)
        {
            // Mirror of ConvertBaseDataflowSegmentItem, with types and property keys translated by
            // name.
            BaseDataflowSegmentItem baseDataflowSegmentItem = new BaseDataflowSegmentItem();

            if (dataflowSegmentItem != null)
            {
                baseDataflowSegmentItem.Id = dataflowSegmentItem.Id;
                baseDataflowSegmentItem.Uid = dataflowSegmentItem.Uid;
                baseDataflowSegmentItem.Type = ConvertDataflowSegmentItemType(dataflowSegmentItem.Type);
                if (dataflowSegmentItem.ContainsProperty)
                {
                    foreach (KeyValuePair<DataflowSegmentItemPropertyType, object> keyValuePair in dataflowSegmentItem.Properties)
                    {
                        // As on import, keys that collapse to the same base value (for example app
                        // Other, if the base enum has no member named Other, becomes Unknown)
                        // overwrite one another, and the last one wins.
                        baseDataflowSegmentItem.Properties[ConvertDataflowSegmentItemPropertyType(keyValuePair.Key)] = keyValuePair.Value;
                    }
                }
                if (dataflowSegmentItem.ContainsDocument)
                {
                    foreach (OpenSaveEntry openEntry in dataflowSegmentItem.Documents)
                    {
                        baseDataflowSegmentItem.Documents.Add(FileUtil.ConvertOpenSaveEntry(openEntry));
                    }
                }
            }

            return baseDataflowSegmentItem;
        }

        /// <summary>
        /// Converts the diagram import source.
        /// </summary>
        /// <param name="diagramImportSource">The diagram import source.</param>
        /// <returns></returns>
        private static BaseDiagramImportSource ConvertDiagramImportSource(DiagramImportSource diagramImportSource)
        {
            // Mirror of ConvertBaseDiagramImportSource; nested parts are converted only when
            // non-null.
            BaseDiagramImportSource baseDiagramImportSource = new BaseDiagramImportSource();

            if (diagramImportSource != null)
            {
                baseDiagramImportSource.Id = diagramImportSource.Id;
                baseDiagramImportSource.SourceType = ConvertDiagramImportSourceType(diagramImportSource.SourceType);

                if (diagramImportSource.DataAccessConnection != null)
                {
                    // The connection is converted with the same DataAccessUtil method SetDiagram
                    // uses for the target connection.
                    baseDiagramImportSource.DataAccessConnection = DataAccessUtil.ConvertDataAccessConnection(diagramImportSource.DataAccessConnection);
                }

                if (diagramImportSource.OpenEntry != null)
                {
                    baseDiagramImportSource.OpenEntry = FileUtil.ConvertOpenSaveEntry(diagramImportSource.OpenEntry);
                }
            }

            return baseDiagramImportSource;
        }

        /// <summary>
        /// Converts the diagram import context.
        /// </summary>
        /// <param name="diagramImportContext">The diagram import context.</param>
        /// <returns></returns>
        private static BaseDiagramImportContext ConvertDiagramImportContext(DiagramImportContext diagramImportContext)
        {
            // Mirror of ConvertBaseDiagramImportContext: source id and content bytes are
            // transferred.
            BaseDiagramImportContext baseDiagramImportContext = new BaseDiagramImportContext();

            if (diagramImportContext != null)
            {
                baseDiagramImportContext.ImportSourceId = diagramImportContext.ImportSourceId;
                baseDiagramImportContext.SetContentBytes(diagramImportContext.GetContentBytes());
            }

            return baseDiagramImportContext;
        }

        /// <summary>
        /// Converts the insert diagram item.
        /// </summary>
        /// <param name="insertDiagramItem">The insert diagram item.</param>
        /// <returns></returns>
        private static BaseInsertDiagramItem ConvertInsertDiagramItem(InsertDiagramItem insertDiagramItem)
        {
            // Reverse of ConvertBaseInsertDiagramItem; a null nested item still becomes an empty
            // BaseDiagramItem.
            BaseInsertDiagramItem baseInsertDiagramItem = new BaseInsertDiagramItem();

            if (insertDiagramItem != null)
            {
                baseInsertDiagramItem.DiagramItem = ConvertDiagramItem(insertDiagramItem.DiagramItem);
                baseInsertDiagramItem.Type = ConvertInsertDiagramItemType(insertDiagramItem.Type);
            }

            return baseInsertDiagramItem;
        }

        /// <summary>
        /// Converts app type names to base type names (by value).
        /// </summary>
        private static BaseDataflowSegmentType ConvertDataflowSegmentType(DataflowSegmentType dataflowSegmentType)
        {
            // Only a default branch, so every value, whatever its name, maps to Unknown.
            switch (dataflowSegmentType)
            {
                case DataflowSegmentType.Other:
                default:
                    {
                        return BaseDataflowSegmentType.Unknown;
                    }
            }
        }
        /// <summary>
        /// Name-based through Enum.TryParse, case-sensitive; names not found on the base side, and
        /// numeric strings that fail to parse, give Unknown.
        /// </summary>
        private static BaseDataflowSegmentItemType ConvertDataflowSegmentItemType(DataflowSegmentItemType dataflowSegmentItemType)
        {
            switch (dataflowSegmentItemType)
            {
                case DataflowSegmentItemType.Unknown:
                default:
                    {
                        BaseDataflowSegmentItemType baseDataflowSegmentItemType;
                        return Enum.TryParse(dataflowSegmentItemType.ToString(), out baseDataflowSegmentItemType) ? baseDataflowSegmentItemType : BaseDataflowSegmentItemType.Unknown;
                    }
            }
        }
        private static BaseDataflowSegmentItemPropertyType ConvertDataflowSegmentItemPropertyType(DataflowSegmentItemPropertyType dataflowSegmentItemPropertyType)
        {
            switch (dataflowSegmentItemPropertyType)
            {
                // No explicit cases: the app member's name is parsed into the base enum, with
                // Unknown as the fallback.
                default:
                    {
                        BaseDataflowSegmentItemPropertyType baseDataflowSegmentItemPropertyType;
                        return Enum.TryParse(dataflowSegmentItemPropertyType.ToString(), out baseDataflowSegmentItemPropertyType) ? baseDataflowSegmentItemPropertyType : BaseDataflowSegmentItemPropertyType.Unknown;
                    }
            }
        }
        /// <summary>
        /// One-to-one for File, Connection and LiveData; all other values go to Unknown.
        /// </summary>
        private static BaseDiagramImportSourceType ConvertDiagramImportSourceType(DiagramImportSourceType diagramImportSourceType)
        {
            switch (diagramImportSourceType)
            {
                case DiagramImportSourceType.File:
                    {
                        return BaseDiagramImportSourceType.File;
                    }
                case DiagramImportSourceType.Connection:
                    {
                        return BaseDiagramImportSourceType.Connection;
                    }
                case DiagramImportSourceType.LiveData:
                    {
                        return BaseDiagramImportSourceType.LiveData;
                    }
                case DiagramImportSourceType.Unknown:
                default:
                    {
                        return BaseDiagramImportSourceType.Unknown;
                    }
            }
        }
        /// <summary>
        /// Unrecognized values default to SubLocation, matching the import direction.
        /// </summary>
        private static BaseInsertDiagramItemType ConvertInsertDiagramItemType(InsertDiagramItemType intertDiagramItemType)
        {
            switch (intertDiagramItemType)
            {
                case InsertDiagramItemType.AfterLocation:
                    {
                        return BaseInsertDiagramItemType.AfterLocation;
                    }
                case InsertDiagramItemType.BeforeLocation:
                    {
                        return BaseInsertDiagramItemType.BeforeLocation;
                    }
                case InsertDiagramItemType.SubLocation:
                default:
                    {
                        return BaseInsertDiagramItemType.SubLocation;
                    }
            }
        }

        #endregion

        #region GetConnector

        /// <summary>
        /// A null or empty type returns null without touching the registry.
        /// </summary>
        private static IDiagramImporterConnector GetImporterConnector(string type)
        {
            if (!String.IsNullOrEmpty(type))
            {
                // Candidates are tried in the order ConnectorContext lists them; the first whose
                // Name equals type wins, so with two connectors of the same Name only the first is
                // ever used.
                List<Type> connectorTypes = ConnectorContext.Instance.GetConnectors(typeof(IDiagramImporterConnector));
                foreach (Type connectorType in connectorTypes)
                {
                    // An instance is created for each candidate just to read its Name, so each
                    // lookup can create several connectors; the ones that do not match are simply
                    // discarded.
                    IDiagramImporterConnector diagramImporterConnector = ConnectorUtil.GetConnectorInstance<IDiagramImporterConnector>(connectorType);
                    if (diagramImporterConnector != null && diagramImporterConnector.Name == type)
                    {
                        return diagramImporterConnector;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same lookup as GetImporterConnector, over exporter types: empty type gives null, the
        /// first exact Name match wins, and a new instance is created on every call.
        /// </summary>
        private static IDiagramExporterConnector GetExporterConnector(string type)
        {
            if (!String.IsNullOrEmpty(type))
            {
                List<Type> connectorTypes = ConnectorContext.Instance.GetConnectors(typeof(IDiagramExporterConnector));
                foreach (Type connectorType in connectorTypes)
                {
                    IDiagramExporterConnector diagramExporterConnector = ConnectorUtil.GetConnectorInstance<IDiagramExporterConnector>(connectorType);
                    // Candidates whose instantiation yields null are skipped instead of ending the
                    // search.
                    if (diagramExporterConnector != null && diagramExporterConnector.Name == type)
                    {
                        return diagramExporterConnector;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
