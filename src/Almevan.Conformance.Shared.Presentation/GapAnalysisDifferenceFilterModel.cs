/*
 * Holds what a gap analysis difference filter works on: the two library documents and
 * specification definitions being compared, the grid type, and an editable list of filter entry
 * models. The constructor wraps the incoming entries into models, and the Filters getter wires a
 * handler to that list on first access. The handler keeps the entries' operators consistent and
 * sets the dirty flag. Custom column dictionaries are built lazily from the left definition and
 * cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisDifferenceFilterModel
    {
        #region Constructor

        public GapAnalysisDifferenceFilterModel(
            LibraryDocument leftLibraryDocument
          , SpecificationDefinition leftSpecificationDefinition
          , LibraryDocument rightLibraryDocument
          , SpecificationDefinition rightSpecificationDefinition
          , GapAnalysisDifferenceGridType gridType
          , IEnumerable<GapAnalysisDifferenceFilterEntry> filters
        )
        {
            LeftLibraryDocument = leftLibraryDocument;
            RightLibraryDocument = rightLibraryDocument;

            LeftSpecificationDefinition = leftSpecificationDefinition;
            RightSpecificationDefinition = rightSpecificationDefinition;

            GridType = gridType;
            if (filters != null)
            {
                // Notifications are switched off for the bulk load and switched back on right
                // after it.
                Filters.RaiseListChangedEvents = false;
                Filters.AddRange(filters.Select(entry => new GapAnalysisDifferenceFilterEntryModel(entry)));
                Filters.RaiseListChangedEvents = true;
            }
        }

        #endregion

        #region Properties

        public GapAnalysisDifferenceGridType GridType { get; set; }

        public LibraryDocument LeftLibraryDocument { get; set; }
        public LibraryDocument RightLibraryDocument { get; set; }

        public SpecificationDefinition LeftSpecificationDefinition { get; set; }
        public SpecificationDefinition RightSpecificationDefinition { get; set; }

        /// <summary>
        /// Only the list handler sets this to true, and nothing in this class resets it.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// True when at least one entry reports advanced settings, and false when the list is
        /// empty.
        /// </summary>
        public bool FiltersContainsAdvancedSettings => Filters.Any(entry => entry.ContainsAdvancedSettings);

        public CxBindingList<GapAnalysisDifferenceFilterEntryModel> Filters
        {
            get
            {
                // The list is created once, and the handler is attached in the same step, so every
                // list reached through this property is observed.
                if (_filters == null)
                {
                    _filters = new CxBindingList<GapAnalysisDifferenceFilterEntryModel>();
                    _filters.ListChanged += Filters_ListChanged;
                }

                return _filters;
            }
        }

        CxBindingList<GapAnalysisDifferenceFilterEntryModel> _filters;
        #endregion

        #region Properties

        public Dictionary<string, CustomColumn> SegmentCustomColumns
        {
            get
            {
                if (_segmentCustomColumns == null)
                {
                    // Columns are shared only when both definitions use the same custom template;
                    // otherwise an empty dictionary is cached. The result is computed once, so
                    // later changes to either definition are not reflected. ToDictionary throws if
                    // two columns share a name.
                    _segmentCustomColumns = LeftSpecificationDefinition.CustomTemplateId == RightSpecificationDefinition.CustomTemplateId
                        ? LeftSpecificationDefinition
                            .GetCustomColumns(
                                SpecificationDefinitionCustomControlType.MessageCustomControls
                            ).ToDictionary(entry => entry.Name)
                        : new Dictionary<string, CustomColumn>();
                }

                return _segmentCustomColumns;
            }
        }

        Dictionary<string, CustomColumn> _segmentCustomColumns;

        public Dictionary<string, CustomColumn> FieldCustomColumns
        {
            get
            {
                if (_fieldCustomColumns == null)
                {
                    // Same rule as SegmentCustomColumns, but for field-level custom controls.
                    _fieldCustomColumns = LeftSpecificationDefinition.CustomTemplateId == RightSpecificationDefinition.CustomTemplateId
                        ? LeftSpecificationDefinition
                            .GetCustomColumns(
                                SpecificationDefinitionCustomControlType.FieldCustomControls
                            ).ToDictionary(entry => entry.Name)
                        : new Dictionary<string, CustomColumn>();
                }

                return _fieldCustomColumns;
            }
        }

        Dictionary<string, CustomColumn> _fieldCustomColumns;

        public Dictionary<string, CustomColumn> TableCustomColumns
        {
            get
            {
                if (_tableCustomColumns == null)
                {
                    // Same rule again, for table-level custom controls.
                    _tableCustomColumns = LeftSpecificationDefinition.CustomTemplateId == RightSpecificationDefinition.CustomTemplateId
                        ? LeftSpecificationDefinition
                            .GetCustomColumns(
                                SpecificationDefinitionCustomControlType.TableCustomControls
                            ).ToDictionary(entry => entry.Name)
                        : new Dictionary<string, CustomColumn>();
                }

                return _tableCustomColumns;
            }
        }

        Dictionary<string, CustomColumn> _tableCustomColumns;

        #endregion

        #region Event Handlers

        /// <summary>
        /// Normalises the operators that join the filter entries so the first has none and the rest
        /// have one. Any exception is logged and not rethrown.
        /// </summary>
        void Filters_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Only structural changes or an edit to an entry's operator can break the operator
                // rule; other property edits skip straight to marking dirty.
                if (
                    e.ListChangedType == ListChangedType.ItemAdded
                    || e.ListChangedType == ListChangedType.ItemDeleted
                    || e.ListChangedType == ListChangedType.ItemMoved
                    || (e.ListChangedType == ListChangedType.ItemChanged && e.PropertyDescriptor.Name == nameof(GapAnalysisDifferenceFilterEntryModel.OperatorType))
                )
                {
                    // The handler is detached while it writes OperatorType on entries, because
                    // those writes can raise ItemChanged and would re-enter this handler.
                    Filters.ListChanged -= Filters_ListChanged;

                    if (Filters.Count > 0)
                    {
                        // The first entry has nothing before it to combine with, so its operator
                        // is cleared. For example, operators [And, None, Or] become [None, And,
                        // Or].
                        Filters[0].OperatorType = OperatorType.None;

                        if (Filters.Count > 1)
                        {
                            for (var i = 1; i < Filters.Count; i++)
                            {
                                // Only missing operators default to And; an existing Or on a later
                                // entry is kept.
                                if (Filters[i].OperatorType == OperatorType.None)
                                {
                                    Filters[i].OperatorType = OperatorType.And;
                                }
                            }
                        }
                    }

                    // The handler is reattached so later edits are normalised again.
                    Filters.ListChanged += Filters_ListChanged;
                }
                // Runs for every change type the list reports, including edits that skip
                // normalisation.
                IsDirty = true;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion
    }
}
