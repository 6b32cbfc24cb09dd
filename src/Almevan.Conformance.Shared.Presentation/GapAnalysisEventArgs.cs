/*
 * Event argument and action types serve the gap-analysis screens, library element edits and
 * document locking. Most are plain holders for the grid type, side, comparison entry, library
 * document or specification definition involved in a change.
 * GapAnalysisResultActionsNeededEventArgs wraps a grid's actions-needed arguments and forwards
 * reads, and Cancel writes, to them. LockLibraryDocumentEventArgs records whether either document
 * was reassigned through its setter. GapAnalysisModificationEventArgs offers chained constructors,
 * a copy constructor and a derived specification name.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Comparison;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Not an EventArgs subclass. It bundles which grid, side, comparison entry and property an
    /// action on a gap-analysis result applies to, all fixed at construction.
    /// </summary>
    public class GapAnalysisResultActionArgs
    {
        public GapAnalysisResultActionArgs(GapAnalysisDifferenceGridType gridType, GapAnalysisSide side, BaseComparisonEntry comparisonEntry, string property)
        {
            GridType = gridType;
            Side = side;
            ComparisonEntry = comparisonEntry;
            Property = property;
        }

        public GapAnalysisDifferenceGridType GridType { get; private set; }

        public GapAnalysisSide Side { get; private set; }

        public BaseComparisonEntry ComparisonEntry { get; private set; }

        public string Property { get; private set; }
    }

    public class GapAnalysisResultActionsNeededEventArgs : EventArgs
    {
        /// <summary>
        /// Every member except GapAnalysisSide reads this object, so it must not be null or each
        /// delegating getter throws NullReferenceException.
        /// </summary>
        private GridViewActionsNeededEventArgs _baseArgs;

        public GapAnalysisResultActionsNeededEventArgs(GridViewActionsNeededEventArgs baseArgs, GapAnalysisSide side)
        {
            _baseArgs = baseArgs;

            GapAnalysisSide = side;
        }

        /// <summary>
        /// Returns the wrapped list itself, so entries a handler adds are visible through the
        /// wrapped arguments.
        /// </summary>
        public List<MenuEntry> Actions
        {
            get { return _baseArgs.Actions; }
        }

        public GridViewSelectionType SelectionType
        {
            get { return _baseArgs.SelectionType; }
        }

        public string ColumnName
        {
            get { return _baseArgs.ColumnName; }
        }

        public object DataBoundItem
        {
            get { return _baseArgs.DataBoundItem; }
        }

        /// <summary>
        /// Writes go straight to the wrapped arguments, so cancelling here cancels the underlying
        /// grid request.
        /// </summary>
        public bool Cancel
        {
            get { return _baseArgs.Cancel; }
            set { _baseArgs.Cancel = value; }
        }

        public GapAnalysisSide GapAnalysisSide { get; private set; }
    }

    public class GapAnalysisDifferenceFilterClosedEventArgs : EventArgs
    {

        public GapAnalysisDifferenceFilterClosedEventArgs(GapAnalysisDifferenceGridType gridType, List<GapAnalysisDifferenceFilterEntry> filters)
        {
            GridType = gridType;
            Filters = filters;
        }

        public GapAnalysisDifferenceGridType GridType { get; private set; }

        public List<GapAnalysisDifferenceFilterEntry> Filters { get; private set; }
    }

    /// <summary>
    /// Describes a text selection on one side of a message comparison: the line, the start and end
    /// positions, the selected text, and an untyped Entity linked to it.
    /// </summary>
    public class MessageComparisonTextSelectionEventArgs : EventArgs
    {
        public MessageComparisonTextSelectionEventArgs(MessageComparisonSide side, int lineIndex, int startPosition, int endPosition, string selectedText, object entity)
        {
            Side = side;
            LineIndex = lineIndex;
            StartPosition = startPosition;
            EndPosition = endPosition;
            SelectedText = selectedText;
            Entity = entity;
        }

        public MessageComparisonSide Side { get; set; }

        public int LineIndex { get; set; }

        public int StartPosition { get; set; }

        public int EndPosition { get; set; }

        public string SelectedText { get; set; }

        public object Entity { get; set; }
    }

    public class SimpleSpecificationFilterChangedEventArgs : EventArgs
    {
        public SimpleSpecificationFilterChangedEventArgs()
        {
        }

        public SimpleSpecificationFilterChangedEventArgs(SimpleSpecificationFilterModel specificationFilter)
        {
            SpecificationFilter = specificationFilter;
        }

        public SimpleSpecificationFilterModel SpecificationFilter { get; set; }
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs()
        {
        }

        /// <summary>
        /// Property names the changed member and NewValue holds its new value as object, so a
        /// handler casts it according to Property.
        /// </summary>
        public ElementEventArgs(string property, object newValue, LibraryDocument libraryDocument, SpecificationDefinition specificationDefinition)
        {
            Property = property;
            NewValue = newValue;
            LibraryDocument = libraryDocument;
            SpecificationDefinition = specificationDefinition;
        }

        public string Property { get; set; }

        public object NewValue { get; set; }

        public LibraryDocument LibraryDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }
    }

    public class ElementChildrenEventArgs : EventArgs
    {
        public ElementChildrenEventArgs()
        {
        }

        public ElementChildrenEventArgs(string property, object newValue, SpecificationDefinition specificationDefinition)
        {
            Property = property;
            NewValue = newValue;
            SpecificationDefinition = specificationDefinition;
        }

        public string Property { get; set; }

        public object NewValue { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }
    }

    public class FindAndReplaceEventArgs : EventArgs
    {
        public FindAndReplaceEventArgs()
        {
        }

        public FindAndReplaceEventArgs(SpecificationDefinition specificationDefinition)
        {
            SpecificationDefinition = specificationDefinition;
        }

        public SpecificationDefinition SpecificationDefinition { get; set; }
    }

    public class GapAnalysisDifferenceControlRemoveFilterEventArgs : EventArgs
    {
        public GapAnalysisDifferenceControlRemoveFilterEventArgs()
        {
        }

        /// <summary>
        /// Takes the entry before the grid type, the reverse of the property order below.
        /// </summary>
        public GapAnalysisDifferenceControlRemoveFilterEventArgs(BaseComparisonEntry comparisonEntry, GapAnalysisDifferenceGridType type)
        {
            GridType = type;
            ComparisonEntry = comparisonEntry;
        }

        public GapAnalysisDifferenceGridType GridType { get; set; }

        public BaseComparisonEntry ComparisonEntry { get; set; }
    }

    public class GapAnalysisElementsSelectionChangedEventArgs : EventArgs
    {
        public GapAnalysisElementsSelectionChangedEventArgs(BaseNode selectedObject)
        {
            SelectedObject = selectedObject;
        }

        public BaseNode SelectedObject { get; private set; }
    }

    public class GapAnalysisEventArgs : EventArgs
    {
        public GapAnalysisEventArgs()
        {
        }

        public GapAnalysisEventArgs(GapAnalysisModel gapAnalysis)
        {
            GapAnalysis = gapAnalysis;
        }

        public GapAnalysisModel GapAnalysis { get; set; }
    }

    /// <summary>
    /// A cancelable request to lock a library document. A handler can cancel it or assign
    /// LibraryDocument or Document, and the OutOfDate flags then report that such an assignment
    /// happened.
    /// </summary>
    public class LockLibraryDocumentEventArgs : System.ComponentModel.CancelEventArgs
    {
        private LibraryDocument _libraryDocument;
        private object _document;

        private bool _libraryDocumentOutOfDate;
        private bool _documentOutOfDate;

        public LockLibraryDocumentEventArgs()
        {
        }

        /// <summary>
        /// Writes the field directly, bypassing the setter, so LibraryDocumentOutOfDate starts
        /// false even though a document is present.
        /// </summary>
        public LockLibraryDocumentEventArgs(LibraryDocument libraryDocument)
        {
            _libraryDocument = libraryDocument;
        }

        public LibraryDocument LibraryDocument
        {
            get { return _libraryDocument; }
            set
            {
                _libraryDocument = value;
                // Marks the document as reassigned, and nothing here clears the flag, so assigning
                // twice or assigning the same value still counts.
                _libraryDocumentOutOfDate = true;
            }
        }

        public object Document
        {
            get { return _document; }
            set
            {
                _document = value;
                _documentOutOfDate = true;
            }
        }

        public bool LibraryDocumentOutOfDate
        {
            // True only when the setter has run and the current value is not null. For example, a
            // handler that assigns null leaves the flag set, but this property returns false.
            get { return _libraryDocumentOutOfDate && null != _libraryDocument; }
        }

        public bool DocumentOutOfDate
        {
            // Same rule as LibraryDocumentOutOfDate, applied to the untyped Document.
            get { return _documentOutOfDate && null != _document; }
        }
    }

    public class GapAnalysisModificationEventArgs : EventArgs
    {
        public GapAnalysisModificationEventArgs()
        {
        }

        public GapAnalysisModificationEventArgs(GapAnalysisModificationType modificationType, GapAnalysisDifferenceGridType gridType, BaseComparisonEntry comparisonEntry, BaseComparisonEntry otherComparisonEntry)
        {
            ModificationType = modificationType;
            GridType = gridType;
            ComparisonEntry = comparisonEntry;
            OtherComparisonEntry = otherComparisonEntry;
        }

        /// <summary>
        /// Adds the compared attribute on top of the four-argument constructor, which runs first.
        /// </summary>
        public GapAnalysisModificationEventArgs(GapAnalysisModificationType modificationType, GapAnalysisDifferenceGridType gridType, BaseComparisonEntry comparisonEntry, BaseComparisonEntry otherComparisonEntry, DifferenceAttributeType differenceAttributeType) :
            this(modificationType, gridType, comparisonEntry, otherComparisonEntry)
        {
            DifferenceAttributeType = differenceAttributeType;
        }

        /// <summary>
        /// Fixes ModificationType to Input and chains through the five-argument constructor, so the
        /// five shared properties are set before InputValue.
        /// </summary>
        public GapAnalysisModificationEventArgs(GapAnalysisDifferenceGridType gridType, BaseComparisonEntry comparisonEntry, BaseComparisonEntry otherComparisonEntry, DifferenceAttributeType differenceAttributeType, string inputValue) :
            this(GapAnalysisModificationType.Input, gridType, comparisonEntry, otherComparisonEntry, differenceAttributeType)
        {
            InputValue = inputValue;
        }

        /// <summary>
        /// Assigns each of the ten properties from the source. A null argument leaves every
        /// property at its default instead of throwing.
        /// </summary>
        public GapAnalysisModificationEventArgs(GapAnalysisModificationEventArgs copy)
        {
            if (null != copy)
            {
                ModificationType = copy.ModificationType;
                GridType = copy.GridType;
                ComparisonEntry = copy.ComparisonEntry;
                OtherComparisonEntry = copy.OtherComparisonEntry;
                DifferenceAttributeType = copy.DifferenceAttributeType;
                InputValue = copy.InputValue;
                LibraryDocument = copy.LibraryDocument;
                SpecificationDefinition = copy.SpecificationDefinition;
                OtherLibraryDocument = copy.OtherLibraryDocument;
                OtherSpecificationDefinition = copy.OtherSpecificationDefinition;
            }
        }

        public GapAnalysisModificationType ModificationType { get; set; }

        public GapAnalysisDifferenceGridType GridType { get; set; }

        public BaseComparisonEntry ComparisonEntry { get; set; }

        public BaseComparisonEntry OtherComparisonEntry { get; set; }

        public DifferenceAttributeType DifferenceAttributeType { get; set; }

        public string InputValue { get; set; }

        public LibraryDocument LibraryDocument { get; set; }

        public SpecificationDefinition SpecificationDefinition { get; set; }

        public LibraryDocument OtherLibraryDocument { get; set; }

        public SpecificationDefinition OtherSpecificationDefinition { get; set; }

        /// <summary>
        /// Uses the resource label with key lblGapAnalysisRightSpecificationName when
        /// LibraryDocument is null, otherwise the document's Name. OtherLibraryDocument is not
        /// consulted.
        /// </summary>
        public string SpecificationName
        {
            get
            {
                if (null == LibraryDocument)
                    return ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblGapAnalysisRightSpecificationName");
                else
                    return LibraryDocument.Name;
            }
        }
    }

    /// <summary>
    /// Adds the current gap-analysis step to the loading-progress arguments it inherits.
    /// </summary>
    public class GapAnalysisProgressEventArgs : LoadingProgressEventArgs
    {
        public GapAnalysisProgressEventArgs()
        {
        }

        public GapAnalysisProgressEventArgs(GapAnalysisStep step)
        {
            Step = step;
        }

        public GapAnalysisStep Step { get; set; }
    }
}
