/*
 * Drives a library editor view for an HL7 specification definition held in
 * _view.LibraryEditorData. RegisterView wires the view's tree, menu and button events to the
 * handlers here, and DisplayData builds the segment and data type trees. The editing handlers
 * change the SpecificationDefinition, most of them after TryLockDocument grants a lock through
 * LockDocument_Required. After a change, UpdateChangeStatus marks the document dirty and
 * UpdateLibraries or GenerateLibraries redraws the trees. ProcessTabDetailVisibility creates or
 * drops the detail, children and table sub-presenters for the selected node; their change events
 * write an edited definition back here. Saving raises LibraryEditor_DataChanged, on Ok or on Yes
 * to the close question, and Closed follows the view's Form_Closed.
 */
using System;
using System.Linq;

using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Service;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// RegisterView must succeed before DisplayData, SelectField or any handler can do anything
    /// useful: these read _view without a null check, so a call made earlier ends in
    /// ManageException.
    /// </summary>
    public class LibraryEditorPresenter : PresenterBase
    {
        #region Attributes

        /// <summary>
        /// Set only after base.RegisterView reports IsViewRegistered. The data being edited lives
        /// in _view.LibraryEditorData, not in this presenter, so every handler reads and writes it
        /// through the view.
        /// </summary>
        private ILibraryEditorView _view;
        /// <summary>
        /// Source of every localized title, message and default element name, looked up through
        /// ResourceUtil.GetResource by key.
        /// </summary>
        private System.Resources.ResourceManager _resourceManager;

        //Controls - Segment/DataType
        private ElementDetailControlPresenter _elementDetailControlPresenter = null;
        /// <summary>
        /// These sub-presenters exist only while ProcessTabDetailVisibility shows their control. It
        /// sets a field to null when the control is hidden and subscribes to a freshly shown
        /// presenter when the field is null. UnregisterView detaches whichever of them are still
        /// set.
        /// </summary>
        private ElementChildrenControlPresenter _elementChildrenControlPresenter = null;
        private ElementTableDetailControlPresenter _elementTableDetailControlPresenter = null;
        /// <summary>
        /// Set when View_ImportElement_Clicked shows the filter selector, and cleared in the
        /// selection handler only after the merge succeeds.
        /// </summary>
        private SpecificationFilterSelectorPresenter _specificationFilterSelectorPresenter = null;

        //Controls - Search
        private SearchResultsControlPresenter _searchSegmentsResultsControlPresenter = null;
        /// <summary>
        /// Both result presenters are created once in RegisterView and kept for the editor's
        /// lifetime; SearchSegments and SearchDataTypes push their results into them.
        /// </summary>
        private SearchResultsControlPresenter _searchDataTypesResultsControlPresenter = null;

        //Segment/DataType - Copy/Paste
        private System.Windows.Forms.TreeNode _segmentCopyNode = null;
        /// <summary>
        /// Copy stores the tree node itself and nothing is cloned until Paste, which reads the
        /// node's Tag at that time. A non-null value here is also what lets the visibility methods
        /// enable the matching Paste command.
        /// </summary>
        private System.Windows.Forms.TreeNode _dataTypeCopyNode = null;

        #endregion

        #region Events

        /// <summary>
        /// Carries the whole LibraryEditorData. It is raised on Ok, or on Yes in the close
        /// question, and never for Cancel.
        /// </summary>
        public event EventHandler<LibraryEditorDataChangedEventArgs> LibraryEditor_DataChanged;
        /// <summary>
        /// Raised by TryLockDocument before an edit; a subscriber refuses the lock by setting
        /// Cancel on the arguments, which stops that edit.
        /// </summary>
        public event EventHandler<LockLibraryDocumentEventArgs> LockDocument_Required;
        /// <summary>
        /// Re-raised unchanged, original sender included, from the find and replace presenter.
        /// </summary>
        public event EventHandler<ObjectEventArgs> GoToDefinition_Clicked;
        /// <summary>
        /// Raised whenever the view reports Form_Closed, after CloseLibraryEditor or any other
        /// close of the form.
        /// </summary>
        public event EventHandler<EventArgs> Closed;

        #endregion

        #region Methods public

        /// <summary>
        /// Wires every view event to its handler, shows the two search result presenters and
        /// subscribes to them. The set of handlers here must match UnregisterView, which removes
        /// the same delegates. InitializeResources runs after the event wiring and before the
        /// search panels are shown. An exception part way is reported and leaves the wiring
        /// incomplete.
        /// </summary>
        public void RegisterView(ILibraryEditorView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // When the base class refuses the view, nothing is wired and _view is not
                // assigned.
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    //Events view
                    _view.ImportElement_Clicked += new EventHandler<ImportElementEventArgs>(View_ImportElement_Clicked);
                    _view.Segment_AddSegment_Clicked += new EventHandler<EventArgs>(View_Segment_AddSegment_Clicked);
                    _view.Segment_AddField_Clicked += new EventHandler<EventArgs>(View_Segment_AddField_Clicked);
                    _view.Segment_AddComponent_Clicked += new EventHandler<EventArgs>(View_Segment_AddComponent_Clicked);
                    _view.Segment_AddSubComponent_Clicked += new EventHandler<EventArgs>(View_Segment_AddSubComponent_Clicked);
                    _view.Segment_Copy_Clicked += new EventHandler<EventArgs>(View_Segment_Copy_Clicked);
                    _view.Segment_Paste_Clicked += new EventHandler<EventArgs>(View_Segment_Paste_Clicked);
                    _view.Segment_Rename_Clicked += new EventHandler<EventArgs>(View_Segment_Rename_Clicked);
                    _view.Segment_Delete_Clicked += new EventHandler<EventArgs>(View_Segment_Delete_Clicked);

                    _view.DataType_AddField_Clicked += new EventHandler<EventArgs>(View_DataType_AddField_Clicked);
                    _view.DataType_AddComponent_Clicked += new EventHandler<EventArgs>(View_DataType_AddComponent_Clicked);
                    _view.DataType_AddSubComponent_Clicked += new EventHandler<EventArgs>(View_DataType_AddSubComponent_Clicked);
                    _view.DataType_Copy_Clicked += new EventHandler<EventArgs>(View_DataType_Copy_Clicked);
                    _view.DataType_Paste_Clicked += new EventHandler<EventArgs>(View_DataType_Paste_Clicked);
                    _view.DataType_Rename_Clicked += new EventHandler<EventArgs>(View_DataType_Rename_Clicked);
                    _view.DataType_Delete_Clicked += new EventHandler<EventArgs>(View_DataType_Delete_Clicked);

                    // Tree children are built lazily; these BeforeExpand events load a node's
                    // children the first time it is expanded. BefroreExpand is the name the view
                    // gives the event.
                    _view.Segment_BeforeExpand += new EventHandler<System.Windows.Forms.TreeViewCancelEventArgs>(View_Segment_BeforeExpand);
                    _view.DataType_BefroreExpand += new EventHandler<System.Windows.Forms.TreeViewCancelEventArgs>(View_DataType_BefroreExpand);

                    // A click on a node recomputes that tab's menu state and the detail tabs for
                    // the new selection.
                    _view.Segment_NodeMouseClicked += new EventHandler<System.Windows.Forms.TreeNodeMouseClickEventArgs>(View_Segment_NodeMouseClicked);
                    _view.DataType_NodeMouseClicked += new EventHandler<System.Windows.Forms.TreeNodeMouseClickEventArgs>(View_DataType_NodeMouseClicked);

                    // Rename only starts label editing; the new text is applied in these
                    // AfterLabelEdit handlers.
                    _view.Segment_AfterLabelEdit += new EventHandler<System.Windows.Forms.NodeLabelEditEventArgs>(View_Segment_AfterLabelEdit);
                    _view.DataType_AfterLabelEdit += new EventHandler<System.Windows.Forms.NodeLabelEditEventArgs>(View_DataType_AfterLabelEdit);

                    _view.TabLibrary_SelectedIndexChanged += new EventHandler<EventArgs>(View_TabLibrary_SelectedIndexChanged);
                    _view.OpenTableEditor_Clicked += new EventHandler<EventArgs>(View_OpenTableEditor_Clicked);
                    _view.OpenCustomTemplateEditor_Clicked += new EventHandler<EventArgs>(View_OpenCustomTemplateEditor_Clicked);
                    _view.Find_Clicked += new EventHandler<EventArgs>(View_Find_Clicked);
                    _view.Replace_Clicked += new EventHandler<EventArgs>(View_Replace_Clicked);

                    // Ok saves then closes, Cancel closes without saving, and Quit asks first when
                    // the document is dirty.
                    _view.Ok_Clicked += new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);
                    _view.Quit_Clicked += new EventHandler<EventArgs>(View_Quit_Clicked);
                    _view.Form_Closed += new EventHandler<EventArgs>(View_Form_Closed);

                    _view.SearchSegments_Clicked += new EventHandler<SearchStringEventArgs>(View_SearchSegments_Clicked);
                    _view.SearchSegments_Closed += new EventHandler<EventArgs>(View_SearchSegments_Closed);
                    _view.SearchDataTypes_Clicked += new EventHandler<SearchStringEventArgs>(View_SearchDataTypes_Clicked);
                    _view.SearchDataTypes_Closed += new EventHandler<EventArgs>(View_SearchDataTypes_Closed);

                    //Initialize the view
                    _view.InitializeResources();

                    //Setup search results
                    _searchSegmentsResultsControlPresenter = _view.ShowSearchSegments();
                    // Clicking a result expands the stored path in the segment tree and selects
                    // its last node.
                    _searchSegmentsResultsControlPresenter.SearchResult_Clicked += new EventHandler<ObjectEventArgs>(SearchSegmentsResultsControlPresenter_SearchResult_Clicked);

                    _searchDataTypesResultsControlPresenter = _view.ShowSearchDataTypes();
                    _searchDataTypesResultsControlPresenter.SearchResult_Clicked += new EventHandler<ObjectEventArgs>(SearchDataTypesResultsControlPresenter_SearchResult_Clicked);
                }
            }
            catch (Exception ex)
            {
                // Most action handlers report under ErrorType.Unknow; the tree expand, node click
                // and tab change handlers use the overload without a category.
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Removes the handlers that RegisterView and ProcessTabDetailVisibility added. Removing
        /// through a newly created delegate works because delegates to the same method on the same
        /// instance compare equal. Sub-presenters are detached only if their fields are still set.
        /// Any exception ends the method without being reported.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                //Events view
                if (_view != null)
                {
                    _view.ImportElement_Clicked -= new EventHandler<ImportElementEventArgs>(View_ImportElement_Clicked);
                    _view.Segment_AddSegment_Clicked -= new EventHandler<EventArgs>(View_Segment_AddSegment_Clicked);
                    _view.Segment_AddField_Clicked -= new EventHandler<EventArgs>(View_Segment_AddField_Clicked);
                    _view.Segment_AddComponent_Clicked -= new EventHandler<EventArgs>(View_Segment_AddComponent_Clicked);
                    _view.Segment_AddSubComponent_Clicked -= new EventHandler<EventArgs>(View_Segment_AddSubComponent_Clicked);
                    _view.Segment_Copy_Clicked -= new EventHandler<EventArgs>(View_Segment_Copy_Clicked);
                    _view.Segment_Paste_Clicked -= new EventHandler<EventArgs>(View_Segment_Paste_Clicked);
                    _view.Segment_Rename_Clicked -= new EventHandler<EventArgs>(View_Segment_Rename_Clicked);
                    _view.Segment_Delete_Clicked -= new EventHandler<EventArgs>(View_Segment_Delete_Clicked);

                    _view.DataType_AddField_Clicked -= new EventHandler<EventArgs>(View_DataType_AddField_Clicked);
                    _view.DataType_AddComponent_Clicked -= new EventHandler<EventArgs>(View_DataType_AddComponent_Clicked);
                    _view.DataType_AddSubComponent_Clicked -= new EventHandler<EventArgs>(View_DataType_AddSubComponent_Clicked);
                    _view.DataType_Copy_Clicked -= new EventHandler<EventArgs>(View_DataType_Copy_Clicked);
                    _view.DataType_Paste_Clicked -= new EventHandler<EventArgs>(View_DataType_Paste_Clicked);
                    _view.DataType_Rename_Clicked -= new EventHandler<EventArgs>(View_DataType_Rename_Clicked);
                    _view.DataType_Delete_Clicked -= new EventHandler<EventArgs>(View_DataType_Delete_Clicked);

                    _view.Segment_BeforeExpand -= new EventHandler<System.Windows.Forms.TreeViewCancelEventArgs>(View_Segment_BeforeExpand);
                    _view.DataType_BefroreExpand -= new EventHandler<System.Windows.Forms.TreeViewCancelEventArgs>(View_DataType_BefroreExpand);

                    _view.Segment_NodeMouseClicked -= new EventHandler<System.Windows.Forms.TreeNodeMouseClickEventArgs>(View_Segment_NodeMouseClicked);
                    _view.DataType_NodeMouseClicked -= new EventHandler<System.Windows.Forms.TreeNodeMouseClickEventArgs>(View_DataType_NodeMouseClicked);

                    _view.Segment_AfterLabelEdit -= new EventHandler<System.Windows.Forms.NodeLabelEditEventArgs>(View_Segment_AfterLabelEdit);
                    _view.DataType_AfterLabelEdit -= new EventHandler<System.Windows.Forms.NodeLabelEditEventArgs>(View_DataType_AfterLabelEdit);

                    _view.TabLibrary_SelectedIndexChanged -= new EventHandler<EventArgs>(View_TabLibrary_SelectedIndexChanged);
                    _view.OpenTableEditor_Clicked -= new EventHandler<EventArgs>(View_OpenTableEditor_Clicked);
                    _view.OpenCustomTemplateEditor_Clicked -= new EventHandler<EventArgs>(View_OpenCustomTemplateEditor_Clicked);
                    _view.Find_Clicked -= new EventHandler<EventArgs>(View_Find_Clicked);
                    _view.Replace_Clicked -= new EventHandler<EventArgs>(View_Replace_Clicked);

                    _view.Ok_Clicked -= new EventHandler<EventArgs>(View_Ok_Clicked);
                    _view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
                    _view.Quit_Clicked -= new EventHandler<EventArgs>(View_Quit_Clicked);
                    _view.Form_Closed -= new EventHandler<EventArgs>(View_Form_Closed);

                    _view.SearchSegments_Clicked -= new EventHandler<SearchStringEventArgs>(View_SearchSegments_Clicked);
                    _view.SearchSegments_Closed -= new EventHandler<EventArgs>(View_SearchSegments_Closed);
                    _view.SearchDataTypes_Clicked -= new EventHandler<SearchStringEventArgs>(View_SearchDataTypes_Clicked);
                    _view.SearchDataTypes_Closed -= new EventHandler<EventArgs>(View_SearchDataTypes_Closed);
                }

                //Controls - Segment/DataType
                if (_elementDetailControlPresenter != null)
                {
                    // Mirrors the four subscriptions made in ProcessTabDetailVisibility when the
                    // detail presenter is shown.
                    _elementDetailControlPresenter.ElementDetail_DataChanged -= new EventHandler<ElementDetailEventArgs>(ElementDetailControlPresenter_ElementDetail_DataChanged);
                    _elementDetailControlPresenter.OpenCustomTemplateSelector_Clicked -= new EventHandler<EventArgs>(ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked);
                    _elementDetailControlPresenter.OpenDataTypeEditor_Clicked -= new EventHandler<ObjectEventArgs>(ElementDetailControlPresenter_OpenDataTypeEditor_Clicked);
                    _elementDetailControlPresenter.OpenTableEditor_Clicked -= new EventHandler<ObjectEventArgs>(ElementDetailControlPresenter_OpenTableEditor_Clicked);
                }

                if (_elementChildrenControlPresenter != null)
                {
                    // Mirrors the five subscriptions made in ProcessTabDetailVisibility when the
                    // children presenter is shown.
                    _elementChildrenControlPresenter.Add_Clicked -= new EventHandler<EventArgs>(ElementChildrenControlPresenter_Add_Clicked);
                    _elementChildrenControlPresenter.Import_Clicked -= new EventHandler<EventArgs>(ElementChildrenControlPresenter_Import_Clicked);
                    _elementChildrenControlPresenter.ElementChildren_DataChanged -= new EventHandler<ElementChildrenEventArgs>(ElementChildrenControlPresenter_ElementChildren_DataChanged);
                    _elementChildrenControlPresenter.OpenDataTypeEditor_Clicked -= new EventHandler<ObjectEventArgs>(ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked);
                    _elementChildrenControlPresenter.OpenTableEditor_Clicked -= new EventHandler<ObjectEventArgs>(ElementChildrenControlPresenter_OpenTableEditor_Clicked);
                }

                if (_elementTableDetailControlPresenter != null)
                {
                    _elementTableDetailControlPresenter.Table_DataChanged -= new EventHandler<TableDataChangedEventArgs>(ElementTableDetailControlPresenter_Table_DataChanged);
                }

                if (_specificationFilterSelectorPresenter != null)
                {
                    // The selector field is cleared after a successful merge, so this runs only
                    // while an import selection is still pending.
                    _specificationFilterSelectorPresenter.Filter_Seleted -= new EventHandler<SimpleSpecificationFilterChangedEventArgs>(SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted);
                }

                //Controls - Search
                if (_searchSegmentsResultsControlPresenter != null)
                {
                    _searchSegmentsResultsControlPresenter.SearchResult_Clicked -= new EventHandler<ObjectEventArgs>(SearchSegmentsResultsControlPresenter_SearchResult_Clicked);
                }

                if (_searchDataTypesResultsControlPresenter != null)
                {
                    _searchDataTypesResultsControlPresenter.SearchResult_Clicked -= new EventHandler<ObjectEventArgs>(SearchDataTypesResultsControlPresenter_SearchResult_Clicked);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Shows a loaded library: nothing happens when data or its SpecificationDefinition is
        /// null. The data is stored on the view first because GenerateLibraries and both menu
        /// visibility methods read it back through _view.LibraryEditorData.
        /// </summary>
        public void DisplayData(LibraryEditorModel data)
        {
            try
            {
                if (data != null && data.SpecificationDefinition != null)
                {
                    // 1 - Initialize view
                    _view.LibraryEditorData = data;
                    _view.ImportElementEnabled = data.ImportElementEnabled;

                    // Precondition: data.LibraryDocument is set. A null document throws here, and
                    // the trees and menus are then left unbuilt while ManageException reports the
                    // error.
                    _view.UpdateSpecificationNameHeader(data.LibraryDocument.Name, data.IsReadOnly);

                    // 2 - Display specification definition (tree)
                    GenerateLibraries();

                    // 3 - Make visible the menus and buttons
                    ProcessMenuSegmentVisibility();
                    ProcessMenuDataTypeVisibility();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Switches the library tab and, when position is non-empty, selects the node the tree
        /// finds for it. The detail and children presenters call this with a data type name to jump
        /// to that data type's definition. Any tab other than Segment searches the data type tree.
        /// </summary>
        public void SelectField(TabLibrary selectedTab, string position)
        {
            try
            {
                // Select Tab
                _view.SelectedTabLibrary = selectedTab;

                // Find field to select
                if (!string.IsNullOrEmpty(position))
                {
                    if (selectedTab == TabLibrary.Segment)
                    {
                        _view.SelectedSegmentNode = _view.SegmentLibraryTree.FindFieldNode(position);
                    }
                    else
                    {
                        _view.SelectedDataTypeNode = _view.DataTypeLibraryTree.FindFieldNode(position);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }
        #endregion

        #region Events view

        /// <summary>
        /// Import runs in two steps. This handler takes the lock, asks for a specification
        /// definition file and opens it, then shows a filter selector limited to the filter type
        /// carried in e. The merge itself happens later, in
        /// SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted. A refused lock stops
        /// everything before any dialog appears; a dismissed dialog or an empty local name shows
        /// nothing more.
        /// </summary>
        private void View_ImportElement_Clicked(object sender, ImportElementEventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData.SpecificationDefinition != null && TryLockDocument())
                {
                    //Select the document
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlImportElement_SelectSpecificationDefinitionTitle");
                    OpenDialogResult imResult = _view.ShowLibraryOpenDialog(title, DocumentPackageType.SpecificationDefinition, OpenDialogType.Library, _view.LibraryEditorData.LibraryDocument);

                    //Select the type of element + Select the specification definition
                    if (imResult != null && !string.IsNullOrEmpty(imResult.LocalFullName))
                    {
                        //Show wait - Since we're loading the message
                        _view.ShowLoadingIcon();

                        //Instanciate the library
                        LibraryDocument importLibraryDocument = imResult.OpenEntry.UseLibrary ? imResult.OpenEntry.LibraryFile.LibraryDocument : null;

                        //Open the specification definition  
                        SpecificationDefinition importSpecificationDefinition = DocumentLibraryHL7Util.ImportSpecificationDefinition(imResult.OpenEntry.LocalFile);

                        //Hide loading icon - After the loading
                        _view.HideLoadingIcon();

                        // A file that does not load gives null and skips the selector; the loading
                        // icon was already hidden just above.
                        if (importSpecificationDefinition != null)
                        {
                            title = ResourceUtil.GetResource(_resourceManager, "ttlImportElementTitle");
                            // Kept in a field so the selection handler can close it and
                            // UnregisterView can detach it.
                            _specificationFilterSelectorPresenter = _view.ShowSpecificationFilterSelector();
                            // The library document is passed only when the opened entry uses a
                            // library; otherwise it is null. The filter list holds only the type
                            // the view asked for.
                            _specificationFilterSelectorPresenter.DisplayData(title, importLibraryDocument, importSpecificationDefinition, new System.Collections.Generic.List<SpecificationFilterType>() { e.SelectedSpecificationFilterType }, false, true);
                            _specificationFilterSelectorPresenter.Filter_Seleted += new EventHandler<SimpleSpecificationFilterChangedEventArgs>(SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Adds a blank segment whose Name and SegmentId are both the name GetNewSegmentName builds
        /// from the resource prefix, and whose LongName is the resource default. The definition
        /// goes into the library before its tree node is added and selected. The detail tabs are
        /// refreshed last, so they show the new segment.
        /// </summary>
        private void View_Segment_AddSegment_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData.SpecificationDefinition != null && TryLockDocument())
                {
                    //Add new segment
                    //-1- Generate name
                    string prefix = ResourceUtil.GetResource(_resourceManager, "namNewSegmentPrefixName");
                    string longName = ResourceUtil.GetResource(_resourceManager, "namNewSegmentLongName");
                    string name = _view.LibraryEditorData.SpecificationDefinition.GetNewSegmentName(prefix);

                    // -2- Add the new segment in the list
                    SegmentDefinition newSegment = new SegmentDefinition();
                    newSegment.Name = name;
                    newSegment.LongName = longName;
                    newSegment.SegmentId = name;
                    _view.LibraryEditorData.SpecificationDefinition.AddSegment(newSegment);

                    // -3- Add the new segment at the top of the list in the tree
                    _view.SelectedSegmentNode = _view.SegmentLibraryTree.AddSegmentToLibraryNode(newSegment);

                    // -4- Process
                    UpdateChangeStatus(true);
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Adding a field goes straight to the data type selector; the element itself is created in
        /// LibraryElementSelectorPresenter_LibraryElement_Selected, with true passed as
        /// selectElement so the new node becomes the selection.
        /// </summary>
        private void View_Segment_AddField_Clicked(object sender, EventArgs e)
        {
            try
            {
                //-1- Add the new field
                if (TryLockDocument())
                {
                    AddField(true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// AddComponent first asks the affect-change-everywhere question, or uses the remembered
        /// answer, and shows the selector only when the change is accepted and a node is selected.
        /// </summary>
        private void View_Segment_AddComponent_Clicked(object sender, EventArgs e)
        {
            try
            {
                //-1- Add the new component
                if (TryLockDocument())
                {
                    AddComponent(true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Same path as the component add, through AddSubComponent.
        /// </summary>
        private void View_Segment_AddSubComponent_Clicked(object sender, EventArgs e)
        {
            try
            {
                //-1- Add the new sub-component
                if (TryLockDocument())
                {
                    AddSubComponent(true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Refused for read-only data or when the segment tab is not active. Only the node
        /// reference is stored; if no node is selected the stored value is null, and a later Paste
        /// does nothing.
        /// </summary>
        private void View_Segment_Copy_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!_view.LibraryEditorData.IsReadOnly && _view.SelectedTabLibrary == TabLibrary.Segment)
                {
                    _segmentCopyNode = _view.SelectedSegmentNode;
                    _view.Segment_PasteEnabled = true;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Handles two cases, chosen by the kind of node that was copied. A copied segment becomes
        /// a new top-level segment built with the copy constructor and named Name(suffix); for
        /// example, a segment A with suffix 2 gives A(2). A copied field becomes a new FieldLink
        /// appended to the list of the currently selected node. That node must be a segment or a
        /// data type field node. The new link is named with the namCopyElementNewName format
        /// applied to the old name.
        /// </summary>
        private void View_Segment_Paste_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData != null && _view.SelectedTabLibrary == TabLibrary.Segment)
                {
                    if (_segmentCopyNode != null)
                    {
                        if (SpecificationDefinitionTreeModel.IsSegmentNode(_segmentCopyNode))
                        {
                            SegmentDefinition segmentDefinition = (_segmentCopyNode.Tag as SegmentTreeTag).SegmentDefinition;
                            if (segmentDefinition != null && TryLockDocument())
                            {
                                // GetCopySegmentSuffix picks the number from the original name;
                                // only Name is changed on the copy here.
                                int suffix = _view.LibraryEditorData.SpecificationDefinition.GetCopySegmentSuffix(segmentDefinition.Name);

                                SegmentDefinition newSegment = new SegmentDefinition(segmentDefinition);
                                newSegment.Name = string.Format("{0}({1})", segmentDefinition.Name, suffix);
                                _view.LibraryEditorData.SpecificationDefinition.AddSegment(newSegment);

                                _view.SelectedSegmentNode = _view.SegmentLibraryTree.AddSegmentToLibraryNode(newSegment);

                                UpdateChangeStatus(true);
                            }
                        }
                        else if (SpecificationDefinitionTreeModel.IsFieldNode(_segmentCopyNode))
                        {
                            // The paste target is the current selection, not the copied node's
                            // parent. The segment's list is used when the selection is a segment;
                            // otherwise the field definition's list is used. With neither,
                            // fieldReferences stays null and nothing is pasted.
                            SegmentDefinition parentSegmentDefinition = SpecificationDefinitionTreeModel.IsSegmentNode(_view.SelectedSegmentNode) ? (_view.SelectedSegmentNode.Tag as SegmentTreeTag).SegmentDefinition : null;
                            FieldDefinition parentFieldDefinition = SpecificationDefinitionTreeModel.IsFieldNode(_view.SelectedSegmentNode) ? (_view.SelectedSegmentNode.Tag as FieldTreeTag).FieldDefinition : null;
                            System.Collections.Generic.List<FieldLink> fieldReferences = parentSegmentDefinition != null ? parentSegmentDefinition.GetOrCreateFieldReferences() : parentFieldDefinition != null ? parentFieldDefinition.GetOrCreateFieldReferences() : null;

                            FieldLink fieldReference = (_segmentCopyNode.Tag as FieldTreeTag).FieldLink;
                            // The lock is requested only after the source and target are known, so
                            // a paste with nothing to do never asks for it.
                            if (fieldReference != null && fieldReferences != null && TryLockDocument())
                            {
                                FieldLink newField = new FieldLink(fieldReference);
                                newField.Name = string.Format(ResourceUtil.GetResource(_resourceManager, "namCopyElementNewName"), fieldReference.Name);
                                fieldReferences.Add(newField);

                                UpdateChangeStatus(true);

                                // A segment target gets one new child node. A field definition
                                // target is written back into Fields under its DataType, and both
                                // trees are refreshed through UpdateLibraries instead of adding a
                                // single node.
                                if (parentSegmentDefinition != null)
                                {
                                    // Reassigning the segment under its own name makes the library
                                    // entry point at the object just edited.
                                    _view.LibraryEditorData.SpecificationDefinition.Segments[parentSegmentDefinition.Name] = parentSegmentDefinition;
                                    _view.SelectedSegmentNode = SegmentLibraryTreeModel.AddFieldNodeToSegmentNode(_view.SelectedSegmentNode, newField, _view.LibraryEditorData.SpecificationDefinition);
                                }
                                else if (parentFieldDefinition != null)
                                {
                                    _view.LibraryEditorData.SpecificationDefinition.Fields[parentFieldDefinition.DataType] = parentFieldDefinition;
                                    UpdateLibraries();
                                }
                            }
                        }

                        //Enabled tab if editing
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Only starts label editing on the selected node; the new name is applied in
        /// View_Segment_AfterLabelEdit. Locking first means read-only or refused data never enters
        /// edit mode.
        /// </summary>
        private void View_Segment_Rename_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedSegmentNode != null && !_view.SelectedSegmentNode.IsEditing && TryLockDocument())
                {
                    _view.SelectedSegmentNode.BeginEdit();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Deletion needs a selected node that is not being edited, a granted lock, and
        /// CheckIfCanDelete's approval, checked in that order. Short-circuiting means no delete
        /// question appears when the lock is refused. A segment node is removed from Segments and
        /// from segment references by name. A field node under a segment is removed from that
        /// segment. A field node under a data type field depends on the affect-change-everywhere
        /// answer, which decides whether the data type definition is edited.
        /// </summary>
        private void View_Segment_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.TreeNode node = _view.SelectedSegmentNode;
                if (node != null && !node.IsEditing && TryLockDocument() && CheckIfCanDelete(node))
                {
                    if (SpecificationDefinitionTreeModel.IsSegmentNode(node))
                    {
                        SegmentTreeTag segmentTreeTag = node.Tag as SegmentTreeTag;
                        if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                        {
                            _view.LibraryEditorData.SpecificationDefinition.RemoveSegment(segmentTreeTag.SegmentDefinition.Name);
                            _view.LibraryEditorData.SpecificationDefinition.RemoveSegmentReferenceName(segmentTreeTag.SegmentDefinition.Name);

                            DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);

                            UpdateChangeStatus(true);
                            ProcessMenuSegmentVisibility();
                        }
                    }
                    else if (SpecificationDefinitionTreeModel.IsFieldNode(node))
                    {
                        FieldTreeTag fieldTreeTag = node.Tag as FieldTreeTag;
                        if (fieldTreeTag != null && fieldTreeTag.FieldLink != null)
                        {
                            //-1- Remove fieldreference
                            if (SpecificationDefinitionTreeModel.IsSegmentNode(node.Parent))
                            {
                                SegmentTreeTag parentSegmentTreeTag = node.Parent.Tag as SegmentTreeTag;
                                if (parentSegmentTreeTag != null && parentSegmentTreeTag.SegmentDefinition != null)
                                {
                                    parentSegmentTreeTag.SegmentDefinition.RemoveField(fieldTreeTag.FieldLink);
                                }
                            }
                            else if (SpecificationDefinitionTreeModel.IsFieldNode(node.Parent))
                            {
                                //-1- Ask if we must affect change everywhere
                                bool isChangeAccepted = Context.Instance.AnswerOnAffectChangeEverywhere;
                                // This question pattern recurs in several handlers. A remembered
                                // answer is used without asking. Otherwise the user is asked; the
                                // don't-ask-again choice is stored only on Yes, and the answer is
                                // remembered only when that flag ends up set. Example: No with the
                                // box ticked leaves the flag unset, so the next edit asks again.
                                // Yes with the box ticked stores true, and later edits skip the
                                // question. The flags live in Context.Instance, not in this
                                // presenter.
                                if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                                {
                                    string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                                    string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                                    isChangeAccepted = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;
                                    if (isChangeAccepted) { Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion; }
                                    if (Context.Instance.RememberAnswerOnAffectChangeEverywhere) { Context.Instance.AnswerOnAffectChangeEverywhere = isChangeAccepted; }
                                }

                                //-2- Affect change everywhere (if accepted)
                                if (isChangeAccepted)
                                {
                                    //-1- Update field definition
                                    FieldTreeTag parentFieldDefinitionTag = node.Parent.Tag as FieldTreeTag;
                                    if (parentFieldDefinitionTag != null && parentFieldDefinitionTag.FieldDefinition != null)
                                    {
                                        parentFieldDefinitionTag.FieldDefinition.RemoveField(fieldTreeTag.FieldLink);
                                    }

                                    // The definition was already edited in place; it is written
                                    // into Fields only when its DataType is already a key there.
                                    if (_view.LibraryEditorData.SpecificationDefinition.ContainsField(parentFieldDefinitionTag.FieldDefinition.DataType))
                                    {
                                        _view.LibraryEditorData.SpecificationDefinition.Fields[parentFieldDefinitionTag.FieldDefinition.DataType] = parentFieldDefinitionTag.FieldDefinition;
                                    }
                                }
                            }

                            //-2- Update View
                            DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);
                            UpdateChangeStatus(true);
                            UpdateLibraries();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Adds a new top-level data type. Its DataType comes from GetNewFieldDataType with the
        /// resource prefix, and its Name is the resource default. It is added to Fields before its
        /// tree node is added and selected, then the change status and detail tabs are refreshed.
        /// </summary>
        private void View_DataType_AddField_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData.SpecificationDefinition != null && TryLockDocument())
                {
                    //Add new data type
                    //-1- Generate name
                    string prefix = ResourceUtil.GetResource(_resourceManager, "namNewFieldPrefixName");
                    string longName = ResourceUtil.GetResource(_resourceManager, "namNewFieldName");
                    string dataType = _view.LibraryEditorData.SpecificationDefinition.GetNewFieldDataType(prefix);

                    // -2- Add the new data type in the list
                    var newField = new FieldDefinition();
                    newField.DataType = dataType;
                    newField.Name = longName;
                    _view.LibraryEditorData.SpecificationDefinition.AddField(newField);

                    // -3- Add the new data type at the top of the list in the tree
                    _view.SelectedDataTypeNode = _view.DataTypeLibraryTree.AddDataTypeToLibraryNode(newField);

                    // -4- Process
                    UpdateChangeStatus(true);
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Unlike the segment tab, adding a component here shows the data type selector without the
        /// affect-change-everywhere question.
        /// </summary>
        private void View_DataType_AddComponent_Clicked(object sender, EventArgs e)
        {
            try
            {
                //-1- Add the new component
                if (TryLockDocument())
                {
                    DisplayDataTypeSelector(true);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Asks the affect-change-everywhere question with the usual remember pattern, then shows
        /// the selector on acceptance. Unlike AddSubComponent, it does not check for a selected
        /// node first.
        /// </summary>
        private void View_DataType_AddSubComponent_Clicked(object sender, EventArgs e)
        {
            try
            {
                //-1- Add the new sub-component
                if (TryLockDocument())
                {
                    //-1- Ask if we must affect change everywhere
                    bool isChangeAccepted = Context.Instance.AnswerOnAffectChangeEverywhere;
                    if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                    {
                        string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                        string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                        isChangeAccepted = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;
                        if (isChangeAccepted) { Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion; }
                        if (Context.Instance.RememberAnswerOnAffectChangeEverywhere) { Context.Instance.AnswerOnAffectChangeEverywhere = isChangeAccepted; }
                    }

                    //-2- Affect change everywhere (if accepted)
                    if (isChangeAccepted)
                    {
                        DisplayDataTypeSelector(true);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Refused for read-only data or when the data type tab is not active; the stored node is
        /// read only when Paste is clicked.
        /// </summary>
        private void View_DataType_Copy_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!_view.LibraryEditorData.IsReadOnly && _view.SelectedTabLibrary == TabLibrary.DataType)
                {
                    _dataTypeCopyNode = _view.SelectedDataTypeNode;
                    _view.DataType_PasteEnabled = true;
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// A copied top-level data type, one whose node has no parent, becomes a new data type
        /// named DataType(suffix); for example, B with suffix 1 gives B(1). A copied child field is
        /// appended to the definition of the selected node, which is then written back into Fields
        /// under its DataType. When the selected node is top-level, one child node is added;
        /// otherwise both trees are refreshed.
        /// </summary>
        private void View_DataType_Paste_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData != null && _view.SelectedTabLibrary == TabLibrary.DataType)
                {
                    if (_dataTypeCopyNode != null)
                    {
                        if (SpecificationDefinitionTreeModel.IsFieldNode(_dataTypeCopyNode))
                        {
                            if (_dataTypeCopyNode.Parent == null)
                            {
                                FieldDefinition fieldDefinition = (_dataTypeCopyNode.Tag as FieldTreeTag).FieldDefinition;
                                if (fieldDefinition != null && TryLockDocument())
                                {
                                    int suffix = _view.LibraryEditorData.SpecificationDefinition.GetCopyFieldSuffix(fieldDefinition.DataType);

                                    FieldDefinition newField = new FieldDefinition(fieldDefinition);
                                    newField.DataType = string.Format("{0}({1})", fieldDefinition.DataType, suffix);
                                    _view.LibraryEditorData.SpecificationDefinition.AddField(newField);

                                    _view.SelectedDataTypeNode = _view.DataTypeLibraryTree.AddDataTypeToLibraryNode(newField);

                                    UpdateChangeStatus(true);
                                }
                            }
                            else
                            {
                                // Here the target definition comes from the selected node's tag,
                                // not from the copied node's parent.
                                FieldDefinition parentFieldDefinition = (_view.SelectedDataTypeNode.Tag as FieldTreeTag).FieldDefinition;
                                FieldLink fieldReference = (_dataTypeCopyNode.Tag as FieldTreeTag).FieldLink;

                                if (fieldReference != null && parentFieldDefinition != null && TryLockDocument())
                                {
                                    FieldLink newField = new FieldLink(fieldReference);
                                    newField.Name = string.Format(ResourceUtil.GetResource(_resourceManager, "namCopyElementNewName"), fieldReference.Name);
                                    parentFieldDefinition.GetOrCreateFieldReferences().Add(newField);

                                    _view.LibraryEditorData.SpecificationDefinition.Fields[parentFieldDefinition.DataType] = parentFieldDefinition;

                                    UpdateChangeStatus(true);

                                    if (_view.SelectedDataTypeNode.Parent == null)
                                    {
                                        _view.SelectedDataTypeNode = DataTypeLibraryTreeModel.AddFieldNodeToFieldNode(_view.SelectedDataTypeNode, newField, _view.LibraryEditorData.SpecificationDefinition);
                                    }
                                    else
                                    {
                                        UpdateLibraries();
                                    }
                                }
                            }
                        }

                        //Enabled tab if editing
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Starts label editing only; View_DataType_AfterLabelEdit applies the change.
        /// </summary>
        private void View_DataType_Rename_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedDataTypeNode != null && !_view.SelectedDataTypeNode.IsEditing && TryLockDocument())
                {
                    _view.SelectedDataTypeNode.BeginEdit();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The tag's FieldType picks the action. A DataType node is removed from Fields and from
        /// references by its data type name. A Field node's link is removed from its parent
        /// definition in place, without asking. A SubField node asks the affect-change-everywhere
        /// question first and, on acceptance, removes the link and writes the parent back into
        /// Fields when its key exists. Both trees are refreshed after the switch, whichever case
        /// ran.
        /// </summary>
        private void View_DataType_Delete_Clicked(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.TreeNode node = _view.SelectedDataTypeNode;
                if (node != null && !node.IsEditing && TryLockDocument() && CheckIfCanDelete(node))
                {
                    if (SpecificationDefinitionTreeModel.IsFieldNode(node))
                    {
                        FieldTreeTag fieldTreeTag = node.Tag as FieldTreeTag;
                        if (fieldTreeTag != null)
                        {
                            switch (fieldTreeTag.FieldType)
                            {
                                case FieldType.DataType:
                                    if (fieldTreeTag.FieldDefinition != null)
                                    {
                                        _view.LibraryEditorData.SpecificationDefinition.RemoveField(fieldTreeTag.FieldDefinition.DataType);
                                        _view.LibraryEditorData.SpecificationDefinition.RemoveFieldReferenceDataType(fieldTreeTag.FieldDefinition.DataType);
                                        DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);

                                        UpdateChangeStatus(true);
                                        ProcessMenuDataTypeVisibility();
                                    }
                                    break;

                                case FieldType.Field:
                                    if (fieldTreeTag.FieldLink != null && SpecificationDefinitionTreeModel.IsFieldNode(node.Parent))
                                    {
                                        FieldTreeTag fieldTreeTagParent = node.Parent.Tag as FieldTreeTag;
                                        if (fieldTreeTagParent != null && fieldTreeTagParent.FieldDefinition != null)
                                        {
                                            fieldTreeTagParent.FieldDefinition.RemoveField(fieldTreeTag.FieldLink);
                                        }
                                        DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);
                                        UpdateChangeStatus(true);
                                    }
                                    break;

                                case FieldType.SubField:
                                    //-1- Ask if we must affect change everywhere
                                    bool isChangeAccepted = Context.Instance.AnswerOnAffectChangeEverywhere;
                                    if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
                                    {
                                        string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                                        string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                                        isChangeAccepted = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;
                                        if (isChangeAccepted) { Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion; }
                                        if (Context.Instance.RememberAnswerOnAffectChangeEverywhere) { Context.Instance.AnswerOnAffectChangeEverywhere = isChangeAccepted; }
                                    }

                                    //-2- Affect change everywhere (if accepted)
                                    if (isChangeAccepted)
                                    {
                                        if (fieldTreeTag.FieldLink != null && SpecificationDefinitionTreeModel.IsFieldNode(node.Parent))
                                        {
                                            FieldTreeTag fieldTreeTagParent = node.Parent.Tag as FieldTreeTag;
                                            if (fieldTreeTagParent != null && fieldTreeTagParent.FieldDefinition != null)
                                            {
                                                fieldTreeTagParent.FieldDefinition.RemoveField(fieldTreeTag.FieldLink);
                                            }

                                            if (_view.LibraryEditorData.SpecificationDefinition.ContainsField(fieldTreeTagParent.FieldDefinition.DataType))
                                            {
                                                _view.LibraryEditorData.SpecificationDefinition.Fields[fieldTreeTagParent.FieldDefinition.DataType] = fieldTreeTagParent.FieldDefinition;
                                            }

                                            DocumentSelectionTreeModel.RemoveNodeFromParentNode(node);
                                            UpdateChangeStatus(true);
                                            UpdateLibraries();
                                        }
                                    }
                                    break;
                            }

                            UpdateLibraries();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Builds children only on first expansion; IsLoaded keeps them from being built twice for
        /// the same node.
        /// </summary>
        private void View_Segment_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            try
            {
                if (e != null && e.Node != null)
                {
                    if (!DocumentSelectionTreeModel.IsLoaded(e.Node))
                    {
                        SegmentLibraryTreeModel.LoadNodeChildrens(e.Node, _view.LibraryEditorData.SpecificationDefinition);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// Same lazy loading for the data type tree, using DataTypeLibraryTreeModel.
        /// </summary>
        private void View_DataType_BefroreExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            try
            {
                if (e != null && e.Node != null)
                {
                    if (!DocumentSelectionTreeModel.IsLoaded(e.Node))
                    {
                        DataTypeLibraryTreeModel.LoadNodeChildrens(e.Node, _view.LibraryEditorData.SpecificationDefinition);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// Clicking a node refreshes the segment menus first, then the detail tabs that read the
        /// same selection.
        /// </summary>
        private void View_Segment_NodeMouseClicked(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            try
            {
                ProcessMenuSegmentVisibility();
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        private void View_DataType_NodeMouseClicked(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            try
            {
                ProcessMenuDataTypeVisibility();
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        /// <summary>
        /// CancelEdit is set first, so the tree never keeps the typed label itself. The name
        /// reaches the element through the detail presenter's ChangeName, and the node text comes
        /// back from UpdateLibraries. A null label (a cancelled edit) changes nothing. Without a
        /// detail presenter, or with a refused lock, the name is dropped but the trees are still
        /// refreshed.
        /// </summary>
        private void View_Segment_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            try
            {
                //-1- If editing is cancelled or close -> not allowed once
                e.CancelEdit = true;

                if (e.Label != null)
                {
                    //-1- If text empty
                    if (e.Label.Length == 0)
                    {
                        // An empty label reopens the editor, so the user stays in it until they
                        // enter a name or cancel.
                        e.Node.BeginEdit();
                        return;
                    }

                    //-2- Update manually the segment definition
                    if (TryLockDocument())
                    {
                        string name = e.Label;

                        //ElementDetail
                        if (_elementDetailControlPresenter != null)
                        {
                            _elementDetailControlPresenter.ChangeName(name);
                            UpdateChangeStatus(true);
                        }
                    }

                    //Update the lists
                    UpdateLibraries();

                    //Enabled tab if editing
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// For a field tag, the label is read as "type - name". The part after the first '-', with
        /// leading spaces trimmed, becomes the name. What remains of the label once that name is
        /// removed, trimmed of spaces and dashes, becomes a new data type. Example: "CX - Local id"
        /// gives the name "Local id" and the data type "CX". A label without '-' is used whole as
        /// the name, and no data type change is made.
        /// </summary>
        private void View_DataType_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
        {
            try
            {
                //-1- If editing is cancelled or close -> not allowed once
                e.CancelEdit = true;

                if (e.Label != null)
                {
                    //-1- If text empty
                    if (e.Label.Length == 0)
                    {
                        e.Node.BeginEdit();
                    }

                    //-2- Update manually the data type definition
                    else
                    {
                        System.Windows.Forms.TreeNode node = e.Node;
                        string text = e.Label;

                        if (TryLockDocument())
                        {
                            if (node.Tag is FieldTreeTag)
                            {
                                int sepIndex = text.IndexOf('-');
                                if (sepIndex >= 0 && sepIndex < text.Length)
                                {
                                    text = text.Substring(sepIndex + 1).TrimStart(new[] { ' ' });
                                }
                            }

                            //ElementDetail
                            if (_elementDetailControlPresenter != null)
                            {
                                _elementDetailControlPresenter.ChangeName(text);

                                // Replace removes every occurrence of the name from the label; an
                                // empty remainder leaves the data type unchanged.
                                string dataType = e.Label.Replace(text, string.Empty).Trim(new[] { ' ', '-' });
                                if (!string.IsNullOrEmpty(dataType))
                                {
                                    _elementDetailControlPresenter.ChangeDataType(dataType);
                                }
                                UpdateChangeStatus(true);
                            }
                        }

                        //Update the lists
                        UpdateLibraries();

                        //Enabled tab if editing
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Switching between the segment and data type tabs rebuilds the detail tabs for that tab's
        /// selection.
        /// </summary>
        private void View_TabLibrary_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                base.ManageException(ex);
            }
        }

        private void View_OpenTableEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                OpenTableEditor();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Each table of the definition is offered as a pair of display text "id - name" and id;
        /// for example, key T1 named Codes becomes ("T1 - Codes", "T1"). With no definition, both
        /// the table list and the current template id are null. The editor's DataChanged event only
        /// refreshes the detail tabs; nothing is written to the definition here.
        /// </summary>
        private void View_OpenCustomTemplateEditor_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData == null)
                {
                    return;
                }

                var tableIds = _view.LibraryEditorData.SpecificationDefinition?.GetAllTableMetadata().Select(p => new System.Collections.Generic.KeyValuePair<string, string>(string.Format("{0} - {1}", p.Key, p.Value.Name), p.Key)).ToList();
                string customTemplateId = _view.LibraryEditorData.SpecificationDefinition?.CustomTemplateId;

                CustomTemplateModel customTemplateModel = new CustomTemplateModel
                {
                    AllCustomControlTypes = SpecificationDefinition.GetAllCustomControlTypes(),
                    CustomTemplateType = CustomTemplateType.SpecificationDefinition,
                    TableIds = tableIds,
                    CurrentTemplateId = customTemplateId,
                    CurrentCustomType = SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()
                };

                var view = _view.ShowCustomTemplateEditor(customTemplateModel);
                view.CustomTemplate_DataChanged += CustomTemplateEditorPresenter_CustomTemplate_DataChanged;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Opens the find dialog, starting from the current selection.
        /// </summary>
        private void View_Find_Clicked(object sender, EventArgs e)
        {
            try
            {
                FindAndReplace(FindAndReplaceType.Find);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Read-only data opens the dialog in Find mode even when Replace was clicked.
        /// </summary>
        private void View_Replace_Clicked(object sender, EventArgs e)
        {
            try
            {
                FindAndReplace(_view.LibraryEditorData.IsReadOnly ? FindAndReplaceType.Find : FindAndReplaceType.Replace);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Raises LibraryEditor_DataChanged, then closes the view.
        /// </summary>
        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                CloseLibraryEditor(true);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Closes without raising LibraryEditor_DataChanged, whether or not the document is dirty.
        /// </summary>
        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                CloseLibraryEditor(false);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// ConfirmClose may itself raise LibraryEditor_DataChanged on Yes, so
        /// CloseLibraryEditor(false) does not raise it a second time.
        /// </summary>
        private void View_Quit_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (ConfirmClose())
                {
                    CloseLibraryEditor(false);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// This handler has no try/catch, so an exception from a Closed subscriber propagates to
        /// the view.
        /// </summary>
        private void View_Form_Closed(object sender, EventArgs e)
        {
            OnClosed(this, e);
        }

        /// <summary>
        /// A null argument counts as an empty search, which resets the panel instead of searching.
        /// </summary>
        private void View_SearchSegments_Clicked(object sender, SearchStringEventArgs e)
        {
            try
            {
                string search = e != null ? e.SearchValue : string.Empty;
                SearchSegments(search);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Hides the segment results panel; the results presenter stays registered for the next
        /// search.
        /// </summary>
        private void View_SearchSegments_Closed(object sender, EventArgs e)
        {
            try
            {
                _view.ShowSearchSegmentsResults = false;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        private void View_SearchDataTypes_Clicked(object sender, SearchStringEventArgs e)
        {
            try
            {
                string search = e != null ? e.SearchValue : string.Empty;
                SearchDataTypes(search);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        private void View_SearchDataTypes_Closed(object sender, EventArgs e)
        {
            try
            {
                _view.ShowSearchDataTypesResults = false;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Template edits only refresh the detail tabs. The children model looks the template up by
        /// id each time it is built.
        /// </summary>
        private void CustomTemplateEditorPresenter_CustomTemplate_DataChanged(object sender, CustomTemplateEditorEventArgs e)
        {
            try
            {
                ProcessTabDetailVisibility();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Merges the chosen filter into the editor's definition. The four imports run on a new
        /// SpecificationDefinition built from the current one, which replaces the editor's
        /// definition only after all of them return. An exception part way therefore never assigns
        /// a partly merged result. A refused lock or an empty filter leaves the selector open.
        /// </summary>
        private void SpecificationFilterSelectorPresenter_ImportElementFilter_Seleted(object sender, SimpleSpecificationFilterChangedEventArgs e)
        {
            try
            {
                if (!TryLockDocument())
                {
                    return;
                }

                if (e != null 
                    && e.SpecificationFilter != null 
                    && e.SpecificationFilter.SpecificationDefinition != null)
                {
                    SpecificationDefinition originalSpecificationDefinition = _view.LibraryEditorData.SpecificationDefinition;
                    if (originalSpecificationDefinition != null)
                    {
                        string message = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
                        _view.ShowWaitIcon(message);

                        // Always convert filter as simple filter 
                        var simpleSpecificationFilter = e.SpecificationFilter.SimpleSpecificationFilter;

                        var mergedSpecification = new SpecificationDefinition(originalSpecificationDefinition);

                        //Just send the tables that were not existing in the document
                        var tempTableEntries = new System.Collections.Generic.HashSet<string>(mergedSpecification.Tables.Keys);
                        // These key sets, with the table set on the line above, are taken before
                        // any import runs, so they list only entries the document already had.
                        var tempDataTypesEntries = new System.Collections.Generic.HashSet<string>(mergedSpecification.Fields.Keys);
                        var tempSegmentsEntries = new System.Collections.Generic.HashSet<string>(mergedSpecification.Segments.Keys);

                        // The order is fixed: tables, then data types given the table results,
                        // then segments given both, then messages given the segment results. Each
                        // step's returned dictionary feeds the later steps.
                        System.Collections.Generic.Dictionary<string, string> importTables = mergedSpecification.ImportTables(_view.LibraryEditorData.LibraryDocument, simpleSpecificationFilter);
                        System.Collections.Generic.Dictionary<string, string> importDataTypes = mergedSpecification.ImportDataTypes(_view.LibraryEditorData.LibraryDocument, simpleSpecificationFilter, tempTableEntries, tempDataTypesEntries, importTables);
                        System.Collections.Generic.Dictionary<string, string> importSegments = mergedSpecification.ImportSegments(_view.LibraryEditorData.LibraryDocument, simpleSpecificationFilter, tempTableEntries, tempDataTypesEntries, importTables, importDataTypes);
                        mergedSpecification.ImportMessages(_view.LibraryEditorData.LibraryDocument, simpleSpecificationFilter, tempSegmentsEntries, importSegments);

                        _view.LibraryEditorData.SpecificationDefinition = mergedSpecification;

                        UpdateChangeStatus(true);

                        // Both trees are rebuilt from scratch, because the merge can add top-level
                        // segments and data types.
                        GenerateLibraries();

                        _view.HideWaitIcon();
                        ProcessTabDetailVisibility();
                        // The selector is closed and its field cleared only on this success path.
                        _specificationFilterSelectorPresenter.Close();
                        _specificationFilterSelectorPresenter = null;
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Re-raises the dialog's go-to request to this presenter's own subscribers.
        /// </summary>
        private void FindAndReplacePresenter_GoToDefinition_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                OnGoToDefinition_Clicked(sender, e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The handlers are detached first, whatever the outcome, since each dialog receives fresh
        /// subscriptions in FindAndReplace. A definition in the arguments replaces the editor's
        /// definition wholesale; the dialog worked on a SpecificationDefinition built from the
        /// current one, so the editor sees nothing until this point.
        /// </summary>
        private void FindAndReplacePresenter_Closed(object sender, FindAndReplaceEventArgs e)
        {
            try
            {
                FindAndReplacePresenter findAndReplacePresenter = sender as FindAndReplacePresenter;
                if (findAndReplacePresenter != null)
                {
                    findAndReplacePresenter.GoToDefinition_Clicked -= new EventHandler<ObjectEventArgs>(FindAndReplacePresenter_GoToDefinition_Clicked);
                    findAndReplacePresenter.Closed -= new EventHandler<FindAndReplaceEventArgs>(FindAndReplacePresenter_Closed);
                }

                if (e != null && e.SpecificationDefinition != null)
                {
                    if (!TryLockDocument())
                    {
                        return;
                    }

                    if (_view.LibraryEditorData != null && _view.LibraryEditorData.SpecificationDefinition != null)
                    {
                        string message = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
                        _view.ShowWaitIcon(message);

                        _view.LibraryEditorData.SpecificationDefinition = e.SpecificationDefinition;

                        UpdateChangeStatus(true);
                        UpdateLibraries();

                        _view.HideWaitIcon();
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The detail presenter sends a whole definition, which replaces the editor's definition
        /// before the trees are refreshed. A Sequence change can move the node among its siblings:
        /// the new sequence is 1-based, so sequence 3 selects Parent.Nodes[2], provided the parent
        /// has at least 3 children. Only a DataType change rebuilds the detail tabs here.
        /// </summary>
        private void ElementDetailControlPresenter_ElementDetail_DataChanged(object sender, ElementDetailEventArgs e)
        {
            try
            {
                if (e != null && e.SpecificationDefinition != null)
                {
                    if (!TryLockDocument()) { return; }

                    _view.LibraryEditorData.SpecificationDefinition = e.SpecificationDefinition;

                    UpdateChangeStatus(true);
                    UpdateLibraries();

                    int sequence;
                    //During the update the TreeNode may go to another index on order (Sequence)
                    if (e.Property == "Sequence" && e.NewValue != null && int.TryParse(e.NewValue.ToString(), out sequence))
                    {
                        switch (_view.SelectedTabLibrary)
                        {
                            case TabLibrary.Segment:
                                if (_view.SelectedSegmentNode.Parent != null && _view.SelectedSegmentNode.Parent.Nodes.Count > sequence - 1)
                                {
                                    _view.SelectedSegmentNode = _view.SelectedSegmentNode.Parent.Nodes[sequence - 1];
                                }
                                break;

                            case TabLibrary.DataType:
                                if (_view.SelectedDataTypeNode.Parent != null && _view.SelectedDataTypeNode.Parent.Nodes.Count > sequence - 1)
                                {
                                    _view.SelectedDataTypeNode = _view.SelectedDataTypeNode.Parent.Nodes[sequence - 1];
                                }
                                break;
                        }
                    }

                    //Special case for Children Data Type (to avoid to update the children data)
                    if (e.Property == "DataType")
                    {
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Builds the same custom template model as the toolbar command, except that
        /// ManageAllTemplates is false.
        /// </summary>
        private void ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked(object sender, EventArgs e)
        {
            try
            {
                CustomTemplateModel customTemplateModel = new CustomTemplateModel
                {
                    AllCustomControlTypes = SpecificationDefinition.GetAllCustomControlTypes(),
                    CurrentCustomType = SpecificationDefinitionCustomControlType.FieldCustomControls.ToString(),
                    CurrentTemplateId = _view.LibraryEditorData.SpecificationDefinition?.CustomTemplateId,
                    CustomTemplateType = CustomTemplateType.SpecificationDefinition,
                    ManageAllTemplates = false,
                    TableIds = _view.LibraryEditorData.SpecificationDefinition?.GetAllTableMetadata().Select(p => new System.Collections.Generic.KeyValuePair<string, string>(string.Format("{0} - {1}", p.Key, p.Value.Name), p.Key)).ToList()
                };
                var view = _view.ShowCustomTemplateEditor(customTemplateModel);
                view.CustomTemplate_DataChanged += CustomTemplateEditorPresenter_CustomTemplate_DataChanged;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Jumps to the data type named by the detail entry. An entry of another type, or one with
        /// an empty DataType, does nothing.
        /// </summary>
        private void ElementDetailControlPresenter_OpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                ElementEntryModel elementEntryModel = e.Object as ElementEntryModel;
                string dataType = elementEntryModel != null ? elementEntryModel.DataType : string.Empty;
                if (!string.IsNullOrEmpty(dataType))
                {
                    SelectField(TabLibrary.DataType, dataType);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        private void ElementDetailControlPresenter_OpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                OpenTableEditor();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The kind of child depends on the selected node. A segment gets a field, a field node of
        /// FieldType.DataType gets a component, and any other field node gets a sub-component. Each
        /// call passes false as selectElement.
        /// </summary>
        private void ElementChildrenControlPresenter_Add_Clicked(object sender, EventArgs e)
        {
            try
            {
                System.Windows.Forms.TreeNode node = GetSelectedLibraryNode();
                if (node != null)
                {
                    //Lock document
                    if (!TryLockDocument())
                    {
                        return;
                    }

                    if (SpecificationDefinitionTreeModel.IsSegmentNode(node))
                    {
                        AddField(false);
                    }
                    else if (SpecificationDefinitionTreeModel.IsFieldNode(node))
                    {
                        if ((node.Tag as FieldTreeTag).FieldType == FieldType.DataType)
                        {
                            AddComponent(false);
                        }
                        else
                        {
                            AddSubComponent(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The import presenter reports its fields later through ImportFields_Completed. The lambda
        /// captures the node selected now, so the fields go to that node even if the selection
        /// changes before completion. Nodes of other kinds open nothing.
        /// </summary>
        private void ElementChildrenControlPresenter_Import_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.SelectedTabLibrary == TabLibrary.Segment)
                {
                    System.Windows.Forms.TreeNode node = _view.SelectedSegmentNode;
                    if (SpecificationDefinitionTreeModel.IsSegmentNode(node))
                    {
                        ImportFieldsControlPresenter importFieldsControlPresenter = _view.ShowImportFields();
                        importFieldsControlPresenter.DisplayData();
                        importFieldsControlPresenter.ImportFields_Completed += (object o, ObjectEventArgs<System.Collections.Generic.IEnumerable<FieldEntry>> args) => ImportFieldsInSegment(node.Tag as SegmentTreeTag, args.Object);
                    }
                }
                else if (_view.SelectedTabLibrary == TabLibrary.DataType)
                {
                    System.Windows.Forms.TreeNode node = _view.SelectedDataTypeNode;
                    if (SpecificationDefinitionTreeModel.IsFieldNode(node))
                    {
                        ImportFieldsControlPresenter importFieldsControlPresenter = _view.ShowImportFields();
                        importFieldsControlPresenter.DisplayData();
                        importFieldsControlPresenter.ImportFields_Completed += (object o, ObjectEventArgs<System.Collections.Generic.IEnumerable<FieldEntry>> args) => ImportFieldsInDataType(node.Tag as FieldTreeTag, args.Object);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Replaces the definition with the one the children grid sends and refreshes the trees.
        /// Only a Sequence change rebuilds the detail tabs.
        /// </summary>
        private void ElementChildrenControlPresenter_ElementChildren_DataChanged(object sender, ElementChildrenEventArgs e)
        {
            try
            {
                if (e != null && e.SpecificationDefinition != null)
                {
                    _view.LibraryEditorData.SpecificationDefinition = e.SpecificationDefinition;

                    UpdateChangeStatus(true);
                    UpdateLibraries();

                    //Special case for Sequence
                    if (e.Property == "Sequence")
                    {
                        ProcessTabDetailVisibility();
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Same jump as the detail presenter's, but driven by a children grid row.
        /// </summary>
        private void ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                ElementChildrenEntryModel elementChildrenEntryModel = e.Object as ElementChildrenEntryModel;
                string dataType = elementChildrenEntryModel != null ? elementChildrenEntryModel.DataType : string.Empty;
                if (!string.IsNullOrEmpty(dataType))
                {
                    SelectField(TabLibrary.DataType, dataType);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Opens the table editor on the table of the clicked child row rather than that of the
        /// selected node.
        /// </summary>
        private void ElementChildrenControlPresenter_OpenTableEditor_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                ElementChildrenEntryModel elementChildrenEntryModel = e.Object as ElementChildrenEntryModel;
                if (elementChildrenEntryModel != null)
                {
                    OpenTableEditor(elementChildrenEntryModel.TreeTag as FieldTreeTag);
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// Writes the edited table into TableLibrary.TableEntries under its Id, adding or replacing
        /// it. The edit is gated on IsReadOnly alone. A missing table library or an empty Id
        /// changes nothing, and the trees are not refreshed.
        /// </summary>
        private void ElementTableDetailControlPresenter_Table_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData != null 
                    && _view.LibraryEditorData.SpecificationDefinition != null 
                    && !_view.LibraryEditorData.IsReadOnly
                    && e != null
                    && e.Table != null
                    && _view.LibraryEditorData.SpecificationDefinition.TableLibrary != null)
                {
                    TableMetadata tableMetadata = e.Table.GetTableMetadataObjectFromModel();
                    if (tableMetadata != null && !string.IsNullOrEmpty(tableMetadata.Id))
                    {
                        _view.LibraryEditorData.SpecificationDefinition.TableLibrary.TableEntries[tableMetadata.Id] = tableMetadata;
                        UpdateChangeStatus(true);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// This completes every add started through DisplayDataTypeSelector. A chosen data type
        /// that Fields lacks is first added to the library and to the data type tree, so the new
        /// link's data type exists. AddField then attaches the link under the selected node.
        /// Choices that are not FieldDefinition objects are ignored.
        /// </summary>
        private void LibraryElementSelectorPresenter_LibraryElement_Selected(object sender, LibraryElementSelectedEventArgs e)
        {
            try
            {
                if (e != null && e.Element != null)
                {
                    if (!TryLockDocument()) { return; }

                    if (e.Element is FieldDefinition)
                    {
                        FieldDefinition fieldDefinition = e.Element as FieldDefinition;

                        // If the DataTypes does not contains the associated datatype, we need to add it
                        if (!_view.LibraryEditorData.SpecificationDefinition.ContainsField(fieldDefinition.DataType))
                        {
                            _view.LibraryEditorData.SpecificationDefinition.AddField(fieldDefinition);
                            _view.DataTypeLibraryTree.AddDataTypeToLibraryNode(fieldDefinition);
                        }

                        AddField(fieldDefinition, e.SelectElement);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The result's Path lists node texts from the root down; the last argument 0 makes
        /// ExpandTreeNodeCollection select in the segment tree.
        /// </summary>
        private void SearchSegmentsResultsControlPresenter_SearchResult_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                SearchTreeNodeCollectionEntry searchTreeNodeCollectionEntry = e.Object as SearchTreeNodeCollectionEntry;
                ExpandTreeNodeCollection(searchTreeNodeCollectionEntry.Path, _view.SegmentLibraryTree.RootNodes, 0);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        private void SearchDataTypesResultsControlPresenter_SearchResult_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                SearchTreeNodeCollectionEntry searchTreeNodeCollectionEntry = e.Object as SearchTreeNodeCollectionEntry;
                // The last argument 1 makes the final match the data type tree's selection.
                ExpandTreeNodeCollection(searchTreeNodeCollectionEntry.Path, _view.DataTypeLibraryTree.RootNodes, 1);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// The whole table library is replaced by the one built from the editor's model. The trees
        /// and detail tabs are then refreshed while a wait message is shown.
        /// </summary>
        private void TableEditorPresenter_TableEditor_DataChanged(object sender, TableEditorDataChangedEventArgs e)
        {
            try
            {
                if (_view.LibraryEditorData.SpecificationDefinition != null && e != null && e.TableEditorData != null)
                {
                    if (!TryLockDocument()) { return; }

                    string message = ResourceUtil.GetResource(_resourceManager, "msgUpdatingSpecificationDefinitionInTree");
                    _view.ShowWaitIcon(message);

                    _view.LibraryEditorData.SpecificationDefinition.TableLibrary = e.TableEditorData.GetTableLibraryObjectFromModel();

                    UpdateChangeStatus(true);
                    UpdateLibraries();
                    ProcessTabDetailVisibility();

                    _view.HideWaitIcon();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
        }

        #endregion

        #region Events private

        /// <summary>
        /// Raised by CloseLibraryEditor and by ConfirmClose on Yes.
        /// </summary>
        protected void OnLibraryEditor_DataChanged(object sender, LibraryEditorDataChangedEventArgs e)
        {
            if (LibraryEditor_DataChanged != null)
            {
                LibraryEditor_DataChanged(sender, e);
            }
        }

        /// <summary>
        /// Returns true when no subscriber set Cancel, so with no subscribers the lock is granted.
        /// TryLockDocument reads Cancel itself instead of this return value.
        /// </summary>
        protected bool OnLockDocument_Required(object sender, LockLibraryDocumentEventArgs e)
        {
            if (LockDocument_Required != null)
            {
                LockDocument_Required(sender, e);
            }
            return !e.Cancel;
        }

        protected void OnGoToDefinition_Clicked(object sender, ObjectEventArgs e)
        {
            if (GoToDefinition_Clicked != null)
            {
                GoToDefinition_Clicked(sender, e);
            }
        }

        protected void OnClosed(object sender, EventArgs e)
        {
            if (Closed != null)
            {
                Closed(sender, e);
            }
        }
        #endregion

        #region Methods private

        /// <summary>
        /// Rebuilds both trees from the current data; UpdateLibraries is the in-place refresh used
        /// after most edits.
        /// </summary>
        private void GenerateLibraries()
        {
            _view.SegmentLibraryTree.CreateTree(_view.LibraryEditorData);
            _view.DataTypeLibraryTree.CreateTree(_view.LibraryEditorData);
        }
        
        /// <summary>
        /// Both selections are read first and passed by ref, so each tree can hand back the node
        /// that now stands for the old selection. Writing them back after the update keeps the user
        /// on the same element.
        /// </summary>
        private void UpdateLibraries()
        {
            System.Windows.Forms.TreeNode segmentNodeToSelect = _view.SelectedSegmentNode;
            System.Windows.Forms.TreeNode dataTypeNodeToSelect = _view.SelectedDataTypeNode;

            //Update library tree
            _view.SegmentLibraryTree.UpdateTreeSubElement(_view.LibraryEditorData, ref segmentNodeToSelect);
            _view.DataTypeLibraryTree.UpdateTreeSubElement(_view.LibraryEditorData, ref dataTypeNodeToSelect);

            //Keep the selection
            _view.SelectedSegmentNode = segmentNodeToSelect;
            _view.SelectedDataTypeNode = dataTypeNodeToSelect;
        }

        /// <summary>
        /// The selected node of the library tab shown (segments or data types).
        /// </summary>
        private System.Windows.Forms.TreeNode GetSelectedLibraryNode()
        {
            return _view.SelectedTabLibrary == TabLibrary.Segment ? _view.SelectedSegmentNode : _view.SelectedDataTypeNode;
        }

        /// <summary>
        /// Opens the table editor for the selected node of the active tab; a tag that is not a
        /// FieldTreeTag opens it with no current table.
        /// </summary>
        private void OpenTableEditor()
        {
            System.Windows.Forms.TreeNode node = GetSelectedLibraryNode();
            if (node != null)
            {
                OpenTableEditor(node.Tag as FieldTreeTag);
            }
        }

        /// <summary>
        /// Focuses the field link's table when the tag has one; otherwise no table is preselected.
        /// The editor receives the table library of a SpecificationDefinition built from the
        /// current one, and changes return only through TableEditor_DataChanged. Custom template
        /// editing is offered only when the data allows it, is not read-only, and the definition
        /// has a template id.
        /// </summary>
        private void OpenTableEditor(FieldTreeTag fieldTreeTag)
        {
            if (_view.LibraryEditorData.SpecificationDefinition != null)
            {
                TableMetadata tableMetadata = null;
                if (fieldTreeTag != null && fieldTreeTag.FieldLink != null)
                {
                    tableMetadata = new TableMetadata()
                    {
                        Id = fieldTreeTag.FieldLink.Table
                    };
                }

                var specificationDefinition = new SpecificationDefinition(_view.LibraryEditorData.SpecificationDefinition);
                var hasCustomTemplateId = !string.IsNullOrEmpty(specificationDefinition.CustomTemplateId);
                TableEditorModel tableEditorModel = new TableEditorModel(
                    specificationDefinition.TableLibrary,
                    _view.LibraryEditorData.LibraryDocument,
                    _view.LibraryEditorData.EditCustomTemplateEnabled && !_view.LibraryEditorData.IsReadOnly && hasCustomTemplateId,
                    _view.LibraryEditorData.IsReadOnly)
                {
                    CurrentTableMetadata = tableMetadata
                };
                TableEditorPresenter tableEditorPresenter = _view.ShowTableEditor();
                tableEditorPresenter.TableEditor_DataChanged += TableEditorPresenter_TableEditor_DataChanged;
                tableEditorPresenter.DisplayData(tableEditorModel);
            }
        }

        /// <summary>
        /// Returns true unless a question is asked and answered No. A question is asked only for a
        /// segment IsSegmentUsed reports, for a field link whose IsUsageROrRE is true, or for a
        /// data type IsFieldUsed reports. Other nodes delete without asking. The remember pattern
        /// is the same as for the change-everywhere question, but uses the AnswerOnDelete flags. An
        /// exception is reported and counts as a refusal.
        /// </summary>
        private bool CheckIfCanDelete(System.Windows.Forms.TreeNode node)
        {
            try
            {
                if (node != null)
                {
                    bool askQuestion = false;
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlDeleteConfirmation");
                    string message = string.Empty;

                    if (SpecificationDefinitionTreeModel.IsSegmentNode(node))
                    {
                        SegmentTreeTag segmentTreeTag = node.Tag as SegmentTreeTag;
                        if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null && _view.LibraryEditorData.SpecificationDefinition != null)
                        {
                            if (_view.LibraryEditorData.SpecificationDefinition.IsSegmentUsed(segmentTreeTag.SegmentDefinition.Name))
                            {
                                askQuestion = true;
                                message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_SegmentDefinition"), segmentTreeTag.SegmentDefinition.Name);
                            }
                        }
                    }
                    else if (SpecificationDefinitionTreeModel.IsFieldNode(node))
                    {
                        FieldTreeTag fieldTreeTag = node.Tag as FieldTreeTag;
                        if (fieldTreeTag != null)
                        {
                            //From a Segment
                            if (fieldTreeTag.FieldLink != null && fieldTreeTag.FieldLink.IsUsageROrRE())
                            {
                                askQuestion = true;
                                message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_Field"), fieldTreeTag.FieldLink.Name);
                            }
                            else if (fieldTreeTag.FieldLink == null && fieldTreeTag.FieldDefinition != null && _view.LibraryEditorData.SpecificationDefinition != null)
                            {
                                //From a DataType
                                if (_view.LibraryEditorData.SpecificationDefinition.IsFieldUsed(fieldTreeTag.FieldDefinition.DataType))
                                {
                                    askQuestion = true;
                                    message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblDeleteConfirmation_FieldDefinition"), fieldTreeTag.FieldDefinition.DataType);
                                }
                            }
                        }
                    }

                    if (askQuestion)
                    {
                        //Ask if we must delete
                        bool isDeleteAccepted = Almevan.Shared.UI.Presentation.Context.Instance.AnswerOnDelete;
                        if (!Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete)
                        {
                            isDeleteAccepted = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;
                            if (isDeleteAccepted) { Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete = _view.DontAskMeAgainQuestion; }
                            if (Almevan.Shared.UI.Presentation.Context.Instance.RememberAnswerOnDelete) { Almevan.Shared.UI.Presentation.Context.Instance.AnswerOnDelete = isDeleteAccepted; }
                        }

                        //Dot not delete
                        if (!isDeleteAccepted) { return false; }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
            return false;
        }

        /// <summary>
        /// The search starts from the selected element. A segment node searches segments by its
        /// ShortName, and any other node in the segment tree searches data types by its tag's
        /// DataType. The data type tab searches data types. The dialog gets a
        /// SpecificationDefinition built from the current one, and results return through
        /// FindAndReplacePresenter_Closed.
        /// </summary>
        private void FindAndReplace(FindAndReplaceType type)
        {
            if (_view.LibraryEditorData != null && _view.LibraryEditorData.SpecificationDefinition != null)
            {
                FindObjectType findObjectType = FindObjectType.Segment;
                string currentObjectToFind = null;

                switch (_view.SelectedTabLibrary)
                {
                    case TabLibrary.Segment:
                        if (SpecificationDefinitionTreeModel.IsSegmentNode(_view.SelectedSegmentNode))
                        {
                            currentObjectToFind = (_view.SelectedSegmentNode.Tag as SegmentTreeTag).ShortName;
                        }
                        else
                        {
                            findObjectType = FindObjectType.DataType;
                            currentObjectToFind = (_view.SelectedSegmentNode.Tag as FieldTreeTag).DataType;
                        }
                        break;

                    case TabLibrary.DataType:
                        findObjectType = FindObjectType.DataType;
                        FieldTreeTag fieldTreeTag = _view.SelectedDataTypeNode.Tag as FieldTreeTag;
                        if (fieldTreeTag != null)
                        {
                            if (fieldTreeTag.FieldDefinition != null)
                            {
                                currentObjectToFind = fieldTreeTag.DataType;
                            }
                            else
                            {
                                currentObjectToFind = fieldTreeTag.DataType;
                            }
                        }
                        break;
                }

                FindAndReplaceModel findAndReplaceModel = new FindAndReplaceModel(
                    new SpecificationDefinition(_view.LibraryEditorData.SpecificationDefinition),
                    type,
                    findObjectType,
                    currentObjectToFind,
                    _view.LibraryEditorData.IsReadOnly);

                FindAndReplacePresenter findAndReplacePresenter = _view.ShowFindAndReplace(findAndReplaceModel);
                findAndReplacePresenter.GoToDefinition_Clicked += new EventHandler<ObjectEventArgs>(FindAndReplacePresenter_GoToDefinition_Clicked);
                findAndReplacePresenter.Closed += new EventHandler<FindAndReplaceEventArgs>(FindAndReplacePresenter_Closed);
            }
        }

        /// <summary>
        /// Creates a FieldLink of the chosen data type under the selected node. In the segment tab,
        /// a segment gets a link with Min 0, Max 1 and usage O. A field node gets a link with usage
        /// O and no Min or Max, and its definition is written back into Fields. The data type tab
        /// handles only field nodes. selectElement chooses whether the new node or its parent ends
        /// up selected.
        /// </summary>
        private void AddField(FieldDefinition fieldDefinition, bool selectElement)
        {
            if (fieldDefinition != null)
            {
                System.Windows.Forms.TreeNode selectedNode = null;
                switch (_view.SelectedTabLibrary)
                {
                    case TabLibrary.Segment:
                        selectedNode = _view.SelectedSegmentNode;

                        //Expand the node if required
                        if (!DocumentSelectionTreeModel.IsLoaded(selectedNode))
                        {
                            // Expanding raises BeforeExpand, which loads the existing children, so
                            // the new node is added after them.
                            selectedNode.Expand();
                        }

                        if (SpecificationDefinitionTreeModel.IsSegmentNode(selectedNode))
                        {
                            SegmentTreeTag segmentTreeTag = selectedNode.Tag as SegmentTreeTag;
                            if (segmentTreeTag != null && segmentTreeTag.SegmentDefinition != null)
                            {
                                string name = ResourceUtil.GetResource(_resourceManager, "namNewFieldName");
                                FieldLink newFieldLink = new FieldLink
                                {
                                    DataType = fieldDefinition.DataType,
                                    Name = name,
                                    Min = "0",
                                    Max = "1",
                                    Usage = UsageType.O
                                };

                                // An empty list is created when the segment has none yet, so Add
                                // never runs on null.
                                if (segmentTreeTag.SegmentDefinition.FieldReferences == null)
                                {
                                    segmentTreeTag.SegmentDefinition.FieldReferences = new System.Collections.Generic.List<FieldLink>();
                                }
                                segmentTreeTag.SegmentDefinition.FieldReferences.Add(newFieldLink);

                                System.Windows.Forms.TreeNode newNode = SegmentLibraryTreeModel.AddFieldNodeToSegmentNode(selectedNode, newFieldLink, _view.LibraryEditorData.SpecificationDefinition);
                                _view.SelectedSegmentNode = selectElement ? newNode : selectedNode;
                            }
                        }
                        else if (SpecificationDefinitionTreeModel.IsFieldNode(selectedNode))
                        {
                            FieldTreeTag fieldTreeTag = selectedNode.Tag as FieldTreeTag;
                            if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null)
                            {
                                string name = ResourceUtil.GetResource(_resourceManager, "namNewFieldName");
                                FieldLink newFieldLink = new FieldLink
                                {
                                    DataType = fieldDefinition.DataType,
                                    Name = name,
                                    Usage = UsageType.O
                                };

                                if (fieldTreeTag.FieldDefinition.FieldReferences == null)
                                {
                                    fieldTreeTag.FieldDefinition.FieldReferences = new System.Collections.Generic.List<FieldLink>();
                                }

                                fieldTreeTag.FieldDefinition.FieldReferences.Add(newFieldLink);
                                // Writing the edited definition under its DataType key makes the
                                // library entry point at this object.
                                _view.LibraryEditorData.SpecificationDefinition.Fields[fieldTreeTag.FieldDefinition.DataType] = fieldTreeTag.FieldDefinition;

                                System.Windows.Forms.TreeNode newNode = SegmentLibraryTreeModel.AddFieldNodeToFieldNode(selectedNode, newFieldLink, _view.LibraryEditorData.SpecificationDefinition);
                                _view.SelectedSegmentNode = selectElement ? newNode : selectedNode;
                            }
                        }
                        break;

                    case TabLibrary.DataType:
                        selectedNode = _view.SelectedDataTypeNode;

                        //Expand the node if required
                        if (!DocumentSelectionTreeModel.IsLoaded(selectedNode))
                        {
                            selectedNode.Expand();
                        }

                        if (SpecificationDefinitionTreeModel.IsFieldNode(selectedNode))
                        {
                            FieldTreeTag fieldTreeTag = selectedNode.Tag as FieldTreeTag;
                            if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null)
                            {
                                string name = ResourceUtil.GetResource(_resourceManager, "namNewFieldName");
                                FieldLink newFieldLink = new FieldLink
                                {
                                    DataType = fieldDefinition.DataType,
                                    Name = name,
                                    Usage = UsageType.O
                                };

                                if (fieldTreeTag.FieldDefinition.FieldReferences == null)
                                {
                                    fieldTreeTag.FieldDefinition.FieldReferences = new System.Collections.Generic.List<FieldLink>();
                                }

                                fieldTreeTag.FieldDefinition.FieldReferences.Add(newFieldLink);
                                _view.LibraryEditorData.SpecificationDefinition.Fields[fieldTreeTag.FieldDefinition.DataType] = fieldTreeTag.FieldDefinition;

                                System.Windows.Forms.TreeNode newNode = DataTypeLibraryTreeModel.AddFieldNodeToFieldNode(selectedNode, newFieldLink, _view.LibraryEditorData.SpecificationDefinition);
                                _view.SelectedDataTypeNode = selectElement ? newNode : selectedNode;
                            }
                        }
                        break;
                }

                // Runs whenever fieldDefinition is not null, even when the selected node matched
                // neither branch.
                UpdateChangeStatus(true);
                UpdateLibraries();
                ProcessTabDetailVisibility();
            }
        }

        /// <summary>
        /// Passes the parent's tag and a 1-based position among siblings: the third child gives 3,
        /// and a top-level node gives 0. A missing node, or another tag type, gives an empty
        /// ElementDetailModel. An exception is reported and the empty model is returned.
        /// </summary>
        private ElementDetailModel GetElementDetailModel(System.Windows.Forms.TreeNode node)
        {
            ElementDetailModel elementDetailModel = new ElementDetailModel();
            try
            {
                if (_view.LibraryEditorData != null && node != null && node.Tag != null)
                {
                    if (node.Tag is SegmentTreeTag || node.Tag is FieldTreeTag)
                    {
                        elementDetailModel = new ElementDetailModel(
                                                node.Parent != null ? node.Parent.Tag : null,
                                                node.Tag,
                                                node.Parent != null ? node.Parent.Nodes.IndexOf(node) + 1 : 0,
                                                _view.DataTypeLibraryTree.LibraryDocument,
                                                _view.LibraryEditorData.SpecificationDefinition,
                                                _view.LibraryEditorData.EditCustomTemplateEnabled,
                                                _view.LibraryEditorData.IsReadOnly);
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
            return elementDetailModel;
        }

        /// <summary>
        /// Builds the children model for segment and field tags. When the definition has a custom
        /// template id that resolves, columns come from the template's FieldCustomControls entry,
        /// if that key exists. A missing node or another tag type gives an empty model.
        /// </summary>
        private ElementChildrenModel GetElementChildrenModel(System.Windows.Forms.TreeNode node)
        {
            ElementChildrenModel elementChildrenModel = new ElementChildrenModel();
            try
            {
                if (_view.LibraryEditorData != null && node != null && node.Tag != null)
                {
                    if (node.Tag is SegmentTreeTag || node.Tag is FieldTreeTag)
                    {
                        elementChildrenModel = new ElementChildrenModel(
                                                node.Tag,
                                                _view.DataTypeLibraryTree.LibraryDocument,
                                                _view.LibraryEditorData.SpecificationDefinition,
                                                _view.LibraryEditorData.IsReadOnly);

                        if (_view.LibraryEditorData.SpecificationDefinition != null
                            && !string.IsNullOrEmpty(_view.LibraryEditorData.SpecificationDefinition.CustomTemplateId))
                        {
                            CustomTemplate customTemplateById = ApplicationContext.Instance.CommonSettings.GetCustomTemplateById(_view.LibraryEditorData.SpecificationDefinition.CustomTemplateId, CustomTemplateType.SpecificationDefinition);
                            if (customTemplateById != null)
                            {
                                if (node.Tag is MessageTreeTag || node.Tag is SegmentGroupTreeTag)
                                {
                                    if (customTemplateById.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()))
                                    {
                                        elementChildrenModel.CustomColumns = customTemplateById.CustomControls[SpecificationDefinitionCustomControlType.MessageCustomControls.ToString()].GetCustomColumn(string.Empty);
                                    }
                                }
                                else if (node.Tag is SegmentTreeTag || node.Tag is FieldTreeTag)
                                {
                                    if (customTemplateById.CustomControls.ContainsKey(SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()))
                                    {
                                        elementChildrenModel.CustomColumns = customTemplateById.CustomControls[SpecificationDefinitionCustomControlType.FieldCustomControls.ToString()].GetCustomColumn(string.Empty);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.Unknow, ex);
            }
            return elementChildrenModel;
        }

        /// <summary>
        /// Filled only for a field link that names a table. GetFieldPosition supplies the segment,
        /// the field number and the optional component and sub-component of the node. Anything else
        /// yields an empty model.
        /// </summary>
        private ElementTableDetailModel GetElementTableDetailModel(System.Windows.Forms.TreeNode node)
        {
            var elementTableDetailModel = new ElementTableDetailModel();

            if (node != null &&
                node.Tag is FieldTreeTag fieldTreeTag &&
                fieldTreeTag.FieldLink != null &&
                !string.IsNullOrEmpty(fieldTreeTag.FieldLink.Table))
            {
                SegmentLibraryTreeModel.GetFieldPosition(node, out string segment, out int field, out int? component, out int? subComponent);

                elementTableDetailModel.SpecificationDefinition = _view.LibraryEditorData.SpecificationDefinition;
                elementTableDetailModel.IsReadOnly = _view.LibraryEditorData.IsReadOnly;
                elementTableDetailModel.TableId = fieldTreeTag.FieldLink.Table;
                elementTableDetailModel.Segment = segment;
                elementTableDetailModel.Field = field;
                elementTableDetailModel.Component = component;
                elementTableDetailModel.SubComponent = subComponent;
            }

            return elementTableDetailModel;
        }

        /// <summary>
        /// Every segment command is reset, then enabled from the selection. With no node, only Add
        /// segment (when editable) and the custom template editor (per EditCustomTemplateEnabled)
        /// can be on. A selected node always enables Find and the data table. Editing commands also
        /// need editable data, and Paste also needs a copied node. Add field needs a segment node,
        /// Add component a DataType field, and Add sub-component a Field field.
        /// </summary>
        private void ProcessMenuSegmentVisibility()
        {
            //Add segment/field enabled only for library (not dynamic library)
            bool librariesEnabled = !_view.LibraryEditorData.IsReadOnly;
            _view.Segment_AddSegmentEnabled = librariesEnabled;
            _view.Segment_AddFieldEnabled = false;
            _view.Segment_AddComponentEnabled = false;
            _view.Segment_AddSubComponentEnabled = false;
            _view.Segment_DataTableEnabled = false;
            _view.Segment_OpenCustomTemplateEditorEnabled = _view.LibraryEditorData.EditCustomTemplateEnabled;
            _view.Segment_FindEnabled = false;
            _view.Segment_ReplaceEnabled = false;
            _view.Segment_CopyEnabled = false;
            _view.Segment_PasteEnabled = false;
            _view.Segment_RenameEnabled = false;
            _view.Segment_DeleteEnabled = false;

            if (_view.SelectedSegmentNode != null)
            {
                _view.Segment_FindEnabled = true;
                _view.Segment_DataTableEnabled = true;
                _view.Segment_ReplaceEnabled = librariesEnabled;
                _view.Segment_CopyEnabled = librariesEnabled;
                _view.Segment_PasteEnabled = librariesEnabled && _segmentCopyNode != null;
                _view.Segment_RenameEnabled = librariesEnabled;
                _view.Segment_DeleteEnabled = librariesEnabled;

                if (_view.SelectedSegmentNode.Tag is SegmentTreeTag)
                {
                    _view.Segment_AddFieldEnabled = librariesEnabled;
                }
                else if (_view.SelectedSegmentNode.Tag is FieldTreeTag)
                {
                    switch ((_view.SelectedSegmentNode.Tag as FieldTreeTag).FieldType)
                    {
                        case FieldType.DataType:
                            _view.Segment_AddComponentEnabled = librariesEnabled;
                            break;

                        case FieldType.Field:
                            _view.Segment_AddSubComponentEnabled = librariesEnabled;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme for the data type tab. Here Add field is enabled without a selection
        /// whenever the data is editable.
        /// </summary>
        private void ProcessMenuDataTypeVisibility()
        {
            //Add field enabled only for library (not dynamic library)
            bool librariesEnabled = !_view.LibraryEditorData.IsReadOnly;
            _view.DataType_AddFieldEnabled = librariesEnabled;
            _view.DataType_AddComponentEnabled = false;
            _view.DataType_AddSubComponentEnabled = false;
            _view.DataType_DataTableEnabled = false;
            _view.DataType_OpenCustomTemplateEditorEnabled = _view.LibraryEditorData.EditCustomTemplateEnabled;
            _view.DataType_FindEnabled = false;
            _view.DataType_ReplaceEnabled = false;
            _view.DataType_CopyEnabled = false;
            _view.DataType_PasteEnabled = false;
            _view.DataType_RenameEnabled = false;
            _view.DataType_DeleteEnabled = false;

            if (_view.SelectedDataTypeNode != null)
            {
                _view.DataType_FindEnabled = true;
                _view.DataType_DataTableEnabled = true;

                _view.DataType_ReplaceEnabled = librariesEnabled;
                _view.DataType_CopyEnabled = librariesEnabled;
                _view.DataType_PasteEnabled = librariesEnabled && _dataTypeCopyNode != null;
                _view.DataType_RenameEnabled = librariesEnabled;
                _view.DataType_DeleteEnabled = librariesEnabled;

                if (SpecificationDefinitionTreeModel.IsFieldNode(_view.SelectedDataTypeNode))
                {
                    switch ((_view.SelectedDataTypeNode.Tag as FieldTreeTag).FieldType)
                    {
                        case FieldType.DataType:
                            _view.DataType_AddComponentEnabled = librariesEnabled;
                            break;

                        case FieldType.Field:
                            _view.DataType_AddSubComponentEnabled = librariesEnabled;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Decides which detail controls the selected node needs, drops the sub-presenters no
        /// longer needed, shows and subscribes to missing ones, then refills them. The children
        /// grid follows customTemplateEnabled: segment nodes, and field nodes whose definition has
        /// child references. A segment-tab field without references but with a linked table gets
        /// the table control instead. The display is suspended while controls change. The
        /// previously selected detail tab is restored, and controls are refilled only while
        /// Configuration is that tab.
        /// </summary>
        private void ProcessTabDetailVisibility()
        {
            bool detailEnabled = false;
            bool childrenEnabled = false;
            bool customTemplateEnabled = false;
            bool tableEnabled = false;

            TabDetail currentTab;
            switch (_view.SelectedTabLibrary)
            {
                case TabLibrary.Segment:
                    if (_view.SelectedSegmentNode != null && _view.SelectedSegmentNode.Tag != null)
                    {
                        // Tag types are matched by class name strings here, so renaming either tag
                        // class makes this switch match nothing.
                        switch (_view.SelectedSegmentNode.Tag.GetType().Name)
                        {
                            case "SegmentTreeTag":
                                detailEnabled = true;
                                childrenEnabled = true;
                                customTemplateEnabled = true;
                                break;

                            case "FieldTreeTag":
                                detailEnabled = true;
                                childrenEnabled = true;
                                FieldTreeTag fieldTreeTag = _view.SelectedSegmentNode.Tag as FieldTreeTag;
                                if (fieldTreeTag != null)
                                {
                                    if (fieldTreeTag.FieldDefinition != null && fieldTreeTag.FieldDefinition.FieldReferences != null && fieldTreeTag.FieldDefinition.FieldReferences.Count > 0)
                                    {
                                        customTemplateEnabled = true;
                                    }
                                    else if (fieldTreeTag.FieldLink != null && !string.IsNullOrEmpty(fieldTreeTag.FieldLink.Table))
                                    {
                                        tableEnabled = true;
                                    }
                                }
                                break;
                        }
                    }
                    break;

                case TabLibrary.DataType:
                    if (_view.SelectedDataTypeNode != null && _view.SelectedDataTypeNode.Tag != null)
                    {
                        // In the data type tab, DataType and Field nodes get the detail and
                        // children flags, and SubField nodes get the detail control only.
                        FieldTreeTag fieldTreeTag = _view.SelectedDataTypeNode.Tag as FieldTreeTag;
                        switch (fieldTreeTag.FieldType)
                        {
                            case FieldType.DataType:
                                detailEnabled = true;
                                childrenEnabled = true;
                                if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null && fieldTreeTag.FieldDefinition.FieldReferences != null && fieldTreeTag.FieldDefinition.FieldReferences.Count > 0)
                                {
                                    customTemplateEnabled = true;
                                }
                                break;

                            case FieldType.Field:
                                detailEnabled = true;
                                childrenEnabled = true;
                                if (fieldTreeTag != null && fieldTreeTag.FieldDefinition != null && fieldTreeTag.FieldDefinition.FieldReferences != null && fieldTreeTag.FieldDefinition.FieldReferences.Count > 0)
                                {
                                    customTemplateEnabled = true;
                                }
                                break;

                            case FieldType.SubField:
                                detailEnabled = true;
                                break;
                        }
                    }
                    break;
            }

            //Save the tab to restore
            currentTab = _view.SelectedTabDetail;

            //Freeze the display
            _view.SuspendDisplay();

            //Hide all controls
            if (!detailEnabled)
            {
                // Clearing the field makes the show step below create and subscribe a fresh
                // presenter the next time this control is needed.
                _elementDetailControlPresenter = null;
                _view.HideElementDetailControl();
            }

            if (!customTemplateEnabled)
            {
                _elementChildrenControlPresenter = null;
                _view.HideElementChildrenControl();
            }

            if (!tableEnabled)
            {
                _elementTableDetailControlPresenter = null;
                _view.HideElementTableDetailControl();
            }

            //Show the needed control
            if (detailEnabled && _elementDetailControlPresenter == null)
            {
                // The detail control is shown with 0, the children and table controls with 1.
                _elementDetailControlPresenter = _view.ShowElementDetailControl(0);
                _elementDetailControlPresenter.ElementDetail_DataChanged += new EventHandler<ElementDetailEventArgs>(ElementDetailControlPresenter_ElementDetail_DataChanged);
                _elementDetailControlPresenter.OpenCustomTemplateSelector_Clicked += new EventHandler<EventArgs>(ElementDetailControlPresenter_OpenCustomTemplateSelector_Clicked);
                _elementDetailControlPresenter.OpenDataTypeEditor_Clicked += new EventHandler<ObjectEventArgs>(ElementDetailControlPresenter_OpenDataTypeEditor_Clicked);
                _elementDetailControlPresenter.OpenTableEditor_Clicked += new EventHandler<ObjectEventArgs>(ElementDetailControlPresenter_OpenTableEditor_Clicked);
            }
            if (customTemplateEnabled && _elementChildrenControlPresenter == null)
            {
                _elementChildrenControlPresenter = _view.ShowElementChildrenControl(1);
                _elementChildrenControlPresenter.Add_Clicked += new EventHandler<EventArgs>(ElementChildrenControlPresenter_Add_Clicked);
                _elementChildrenControlPresenter.Import_Clicked += new EventHandler<EventArgs>(ElementChildrenControlPresenter_Import_Clicked);
                _elementChildrenControlPresenter.ElementChildren_DataChanged += new EventHandler<ElementChildrenEventArgs>(ElementChildrenControlPresenter_ElementChildren_DataChanged);
                _elementChildrenControlPresenter.OpenDataTypeEditor_Clicked += new EventHandler<ObjectEventArgs>(ElementChildrenControlPresenter_OpenDataTypeEditor_Clicked);
                _elementChildrenControlPresenter.OpenTableEditor_Clicked += new EventHandler<ObjectEventArgs>(ElementChildrenControlPresenter_OpenTableEditor_Clicked);
            }
            if (tableEnabled && _elementTableDetailControlPresenter == null)
            {
                _elementTableDetailControlPresenter = _view.ShowElementTableDetailControl(1);
                _elementTableDetailControlPresenter.Table_DataChanged += new EventHandler<TableDataChangedEventArgs>(ElementTableDetailControlPresenter_Table_DataChanged);
            }

            // Show the tab detail if he contains controls
            if (!detailEnabled && !childrenEnabled && !customTemplateEnabled)
            {
                _view.HideConfigurationTabDetail();
            }
            else
            {
                _view.ShowConfigurationTabDetail();
            }

            // The tab saved before the controls changed is selected again.
            _view.SelectedTabDetail = currentTab;

            //Update controls
            if (_elementDetailControlPresenter != null && _view.SelectedTabDetail == TabDetail.Configuration)
            {
                ElementDetailModel elementDetailModel = _view.SelectedTabLibrary == TabLibrary.Segment ? GetElementDetailModel(_view.SelectedSegmentNode) : GetElementDetailModel(_view.SelectedDataTypeNode);
                _elementDetailControlPresenter.DisplayData(elementDetailModel);
            }

            if (_elementChildrenControlPresenter != null && _view.SelectedTabDetail == TabDetail.Configuration)
            {
                ElementChildrenModel elementChildrenModel = _view.SelectedTabLibrary == TabLibrary.Segment ? GetElementChildrenModel(_view.SelectedSegmentNode) : GetElementChildrenModel(_view.SelectedDataTypeNode);
                _elementChildrenControlPresenter.DisplayData(elementChildrenModel);
            }

            if (_elementTableDetailControlPresenter != null && _view.SelectedTabDetail == TabDetail.Configuration)
            {
                ElementTableDetailModel elementTableDetailModel = GetElementTableDetailModel(_view.SelectedSegmentNode);
                _elementTableDetailControlPresenter.DisplayData(elementTableDetailModel);
            }

            //Restart display
            _view.ResumeDisplay();
        }

        private bool CheckIfTableContainsCountStructure(string tableId)
        {
            SpecificationDefinition specificationDefinition = _view.LibraryEditorData.SpecificationDefinition;
            if (specificationDefinition != null
                && specificationDefinition.TableLibrary != null
                && specificationDefinition.ContainsTable(tableId)
                && !string.IsNullOrEmpty(specificationDefinition.TableLibrary.GetTableById(tableId).CountStructure))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A field add needs no question and goes straight to the selector.
        /// </summary>
        private void AddField(bool selectElement)
        {
            DisplayDataTypeSelector(selectElement);
        }

        /// <summary>
        /// Shows the selector only when the change is accepted and the active tab has a selected
        /// node.
        /// </summary>
        private void AddComponent(bool selectElement)
        {
            //-1- Ask if we must affect change everywhere
            bool isChangeAccepted = Context.Instance.AnswerOnAffectChangeEverywhere;
            if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                isChangeAccepted = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;
                if (isChangeAccepted) { Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion; }
                if (Context.Instance.RememberAnswerOnAffectChangeEverywhere) { Context.Instance.AnswerOnAffectChangeEverywhere = isChangeAccepted; }
            }

            //-2- Affect change everywhere (if accepted)
            if (isChangeAccepted && GetSelectedLibraryNode() != null)
            {
                DisplayDataTypeSelector(selectElement);
            }
        }

        /// <summary>
        /// Same question and checks as AddComponent; the kind of child is decided later, by the
        /// node the link is attached to.
        /// </summary>
        private void AddSubComponent(bool selectElement)
        {
            //-1- Ask if we must affect change everywhere
            bool isChangeAccepted = Context.Instance.AnswerOnAffectChangeEverywhere;
            if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
            {
                string title = ResourceUtil.GetResource(_resourceManager, "ttlAffectChangeEverywhereQuestion");
                string message = ResourceUtil.GetResource(_resourceManager, "lblAffectChangeEverywhereQuestion");
                isChangeAccepted = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo, false, true)) == System.Windows.Forms.DialogResult.Yes;
                if (isChangeAccepted) { Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion; }
                if (Context.Instance.RememberAnswerOnAffectChangeEverywhere) { Context.Instance.AnswerOnAffectChangeEverywhere = isChangeAccepted; }
            }

            //-2- Affect change everywhere (if accepted)
            if (isChangeAccepted && GetSelectedLibraryNode() != null)
            {
                DisplayDataTypeSelector(selectElement);
            }
        }

        /// <summary>
        /// Offers the definitions that SpecificationDefinitionUtil.GetMissingBasicFieldDefinitions
        /// returns for the current data types. Each is labelled with the lblFieldNameTextFormat
        /// pattern filled with its data type and name, and the list is sorted by label.
        /// selectElement is stored in the model, and the choice returns through
        /// LibraryElementSelectorPresenter_LibraryElement_Selected.
        /// </summary>
        private void DisplayDataTypeSelector(bool selectElement)
        {
            LibraryElementSelectorModel libraryElementSelectorModel = new LibraryElementSelectorModel();
            libraryElementSelectorModel.SelectElement = selectElement;

            //Ask a datatype
            libraryElementSelectorModel.Title = ResourceUtil.GetResource(_resourceManager, "ttlLibraryElementSelectorDataType");
            libraryElementSelectorModel.Message = ResourceUtil.GetResource(_resourceManager, "msgLibraryElementSelectorDataType");
            string fieldNameTextFormat = ResourceUtil.GetResource(_resourceManager, "lblFieldNameTextFormat");

            //Register all of the Basic DataType
            var missingFields = SpecificationDefinitionUtil.GetMissingBasicFieldDefinitions(_view.LibraryEditorData.DataTypes.Values.ToList());

            libraryElementSelectorModel.Elements.AddRange(missingFields.Select(entry => new System.Collections.Generic.KeyValuePair<string, object>(string.Format(fieldNameTextFormat, entry.DataType, entry.Name), entry)).OrderBy(entry => entry.Key));
            LibraryElementSelectorPresenter libraryElementSelectorPresenter = _view.ShowLibraryElementSelector(libraryElementSelectorModel);
            libraryElementSelectorPresenter.LibraryElement_Selected += new EventHandler<LibraryElementSelectedEventArgs>(LibraryElementSelectorPresenter_LibraryElement_Selected);
        }

        /// <summary>
        /// An empty search resets the panel. Otherwise each result's path and type are wrapped in
        /// an entry for the results presenter, and the panel is shown.
        /// </summary>
        private void SearchSegments(string search)
        {
            if (!string.IsNullOrEmpty(search))
            {
                System.Collections.Generic.List<SearchResultEntry> searchResultEntryCollection = new System.Collections.Generic.List<SearchResultEntry>();

                System.Collections.Generic.List<SearchTreeNodeCollectionResult> searchTreeNodeCollectionResultCollection = _view.LibraryEditorData.SearchSegments(search);
                foreach (SearchTreeNodeCollectionResult searchTreeNodeCollectionResult in searchTreeNodeCollectionResultCollection)
                {
                    var searchTreeNodeCollectionEntry = new SearchTreeNodeCollectionEntry(searchTreeNodeCollectionResult.Path, searchTreeNodeCollectionResult.Type, Almevan.Shared.HL7.UI.SearchTreeNodeCollectionResultIconProvider.Instance);
                    searchResultEntryCollection.Add(searchTreeNodeCollectionEntry);
                }

                _searchSegmentsResultsControlPresenter.DisplayData(searchResultEntryCollection);
                _view.ShowSearchSegmentsResults = true;
            }
            else
            {
                _view.ResetSearchSegmentState();
            }
        }

        private void SearchDataTypes(string search)
        {
            if (!string.IsNullOrEmpty(search))
            {
                System.Collections.Generic.List<SearchResultEntry> searchResultEntryCollection = new System.Collections.Generic.List<SearchResultEntry>();

                System.Collections.Generic.List<SearchTreeNodeCollectionResult> searchTreeNodeCollectionResultCollection = _view.LibraryEditorData.SearchDataTypes(search);
                foreach (SearchTreeNodeCollectionResult searchTreeNodeCollectionResult in searchTreeNodeCollectionResultCollection)
                {
                    var searchTreeNodeCollectionEntry = new SearchTreeNodeCollectionEntry(searchTreeNodeCollectionResult.Path, searchTreeNodeCollectionResult.Type, Almevan.Shared.HL7.UI.SearchTreeNodeCollectionResultIconProvider.Instance);
                    searchResultEntryCollection.Add(searchTreeNodeCollectionEntry);
                }

                _searchDataTypesResultsControlPresenter.DisplayData(searchResultEntryCollection);
                _view.ShowSearchDataTypesResults = true;
            }
            else
            {
                _view.ResetSearchDataTypeState();
            }
        }

        /// <summary>
        /// Walks the path one level at a time, matching node Text exactly. Each match before the
        /// last is expanded so its children load. The last match is selected in the tree picked by
        /// type: 0 for segments, otherwise data types. Example: path [A, B, C] expands A and B and
        /// selects C. A level with no match leaves the collection unchanged, so the next name is
        /// looked for at the same depth.
        /// </summary>
        private void ExpandTreeNodeCollection(System.Collections.Generic.List<string> path, System.Windows.Forms.TreeNodeCollection treeNodeCollection, int type)
        {
            //Find the associated TreeNode (use linq - may be CPU/Memory intensive)
            System.Windows.Forms.TreeNode foundNode = null;

            int cd = 0;
            for (int i = 0; i < path.Count; i++)
            {
                string name = path[i];
                foundNode = CollectionUtil.GetListFromEnumerator<System.Windows.Forms.TreeNode>(treeNodeCollection.GetEnumerator()).FirstOrDefault(p => p.Text == name);

                if (foundNode != null)
                {
                    if (++cd < path.Count)
                    {
                        foundNode.Expand();
                        treeNodeCollection = foundNode.Nodes;
                    }
                    else
                    {
                        if (type == 0)
                        {
                            _view.SelectedSegmentNode = foundNode;
                        }
                        else
                        {
                            _view.SelectedDataTypeNode = foundNode;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Read-only data returns false without raising the event. Otherwise LockDocument_Required
        /// is raised with the data type tree's LibraryDocument; if a subscriber sets Cancel, the
        /// detail tabs are rebuilt and false is returned.
        /// </summary>
        private bool TryLockDocument()
        {
            //Already locked
            if (_view.LibraryEditorData.IsReadOnly)
            {
                return false;
            }

            //Raise event
            LockLibraryDocumentEventArgs lockLibraryDocumentEventArgs = new LockLibraryDocumentEventArgs(_view.DataTypeLibraryTree.LibraryDocument);
            OnLockDocument_Required(this, lockLibraryDocumentEventArgs);

            if (lockLibraryDocumentEventArgs.Cancel)
            {
                ProcessTabDetailVisibility();
            }

            return !lockLibraryDocumentEventArgs.Cancel;
        }

        /// <summary>
        /// Marks the document dirty whatever changed is, which is what makes ConfirmClose ask
        /// later; changed only reaches the view. Exceptions are swallowed.
        /// </summary>
        private void UpdateChangeStatus(bool changed)
        {
            try
            {
                if (_view.LibraryEditorData.LibraryDocument != null)
                {
                    _view.LibraryEditorData.LibraryDocument.IsDirty = true;
                }

                _view.UpdateChangeStatus(changed);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Raises LibraryEditor_DataChanged before closing when saveChanges is true; the view's
        /// Form_Closed then leads to Closed.
        /// </summary>
        private void CloseLibraryEditor(bool saveChanges)
        {
            if (saveChanges)
            {
                OnLibraryEditor_DataChanged(this, new LibraryEditorDataChangedEventArgs(_view.LibraryEditorData));
            }

            _view.CloseLibraryEditor();
        }

        /// <summary>
        /// A missing or clean document closes at once. Yes raises LibraryEditor_DataChanged and
        /// closes, No closes without it, and Cancel or any other result keeps the editor open.
        /// </summary>
        private bool ConfirmClose()
        {
            if (_view.LibraryEditorData.LibraryDocument == null || !_view.LibraryEditorData.LibraryDocument.IsDirty)
            {
                return true;
            }

            string title = ResourceUtil.GetResource(_resourceManager, "ttlCloseWithoutSaving");
            string message = ResourceUtil.GetResource(_resourceManager, "lblCloseWithoutSaving");

            System.Windows.Forms.DialogResult result = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNoCancel));
            switch (result)
            {
                case System.Windows.Forms.DialogResult.Yes: //Save changes before closing
                    OnLibraryEditor_DataChanged(this, new LibraryEditorDataChangedEventArgs(_view.LibraryEditorData));
                    return true;

                case System.Windows.Forms.DialogResult.No: //Close without saving changes
                    return true;

                case System.Windows.Forms.DialogResult.Cancel: //Do not close the window
                default:
                    return false;
            }
        }

        /// <summary>
        /// Merges imported fields into the segment by position: import i merges into existing field
        /// i, and imports beyond the existing count are appended as new links. When the segment has
        /// more fields than the import, the user may first trim the extras. Example: with 5
        /// existing and 3 imported, Yes removes fields 4 and 5 and merges 1 to 3; No merges 1 to 3
        /// and keeps 4 and 5.
        /// </summary>
        private void ImportFieldsInSegment(SegmentTreeTag segmentTreeTag, System.Collections.Generic.IEnumerable<FieldEntry> newFields)
        {
            try
            {
                if (segmentTreeTag != null && newFields.IsNotEmpty())
                {
                    if (segmentTreeTag.SegmentDefinition.FieldReferences == null)
                    {
                        segmentTreeTag.SegmentDefinition.FieldReferences = new System.Collections.Generic.List<FieldLink>();
                    }

                    var fieldReferences = segmentTreeTag.SegmentDefinition.FieldReferences;

                    // If we have more fields than imported, we ask to the user if he wants to remove more fields
                    if (fieldReferences.Count > newFields.Count()
                        && _view.ShowQuestion(new QuestionMessage("Fields count", "The segment contains more fields than imported, do you want to remove extra fields?", MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // RemoveRange(3, 2) in the example above removes indexes 3 and 4, which
                        // are fields 4 and 5.
                        int indexToRemove = newFields.Count();
                        int countToRemve = fieldReferences.Count - newFields.Count();
                        fieldReferences.RemoveRange(indexToRemove, countToRemve);
                    }

                    // We merge the old and new fields together in the old fields to avoid duplication
                    var mergeDetailsSb = new System.Text.StringBuilder();
                    // newFields is an IEnumerable, so Count() and ElementAtOrDefault are evaluated
                    // over it again on each pass.
                    for (var i = 0; i < newFields.Count(); i++)
                    {
                        var newField = newFields.ElementAtOrDefault(i);
                        var previousField = fieldReferences.ElementAtOrDefault(i);

                        if (previousField != null)
                        {
                            var mergeDetails = MergeFields(previousField, newField);
                            mergeDetailsSb.AppendLine($"Field {i + 1} merged");
                            mergeDetailsSb.Append(mergeDetails);
                        }
                        else
                        {
                            fieldReferences.Add(CreateNewField(newField));
                            mergeDetailsSb.AppendLine($"Field {i + 1} added");
                        }
                    }

                    UpdateChangeStatus(true);
                    UpdateLibraries();
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknow, ex);
            }
        }

        /// <summary>
        /// A missing Length becomes 0 and a missing Usage becomes O. Max, table, name and
        /// description are taken as given, null included, and Min is left unset.
        /// </summary>
        private FieldLink CreateNewField(FieldEntry newField)
        {
            return new FieldLink()
            {
                Length = newField.Length ?? 0,
                DataType = newField.DataType,
                Usage = newField.Usage ?? UsageType.O,
                Max = newField.Max,
                Table = newField.TableId,
                Name = newField.Name,
                Description = newField.Description
            };
        }

        /// <summary>
        /// Overwrites each property for which the import has a non-null value that differs, adding
        /// one line per change to the returned text. A null import value keeps the existing one.
        /// </summary>
        private string MergeFields(FieldLink existingField, FieldEntry newField)
        {
            var mergeDetails = new System.Text.StringBuilder();

            if (newField.Length != null && existingField.Length != newField.Length)
            {
                existingField.Length = newField.Length.Value;
                mergeDetails.AppendLine($" - length changed: {existingField.Length} -> {newField.Length}");
            }

            if (newField.DataType != null && existingField.DataType != newField.DataType)
            {
                existingField.DataType = newField.DataType;
                mergeDetails.AppendLine($" - data-type changed: {existingField.DataType} -> {newField.DataType}");
            }

            if (newField.Usage != null && existingField.Usage != newField.Usage)
            {
                existingField.Usage = newField.Usage.Value;
                mergeDetails.AppendLine($" - usage changed: {existingField.Usage} -> {newField.Usage}");
            }

            if (newField.Max != null && existingField.Max != newField.Max)
            {
                existingField.Max = newField.Max;
                mergeDetails.AppendLine($" - max changed: {existingField.Max} -> {newField.Max}");
            }

            if (newField.TableId != null && existingField.Table != newField.TableId)
            {
                existingField.Table = newField.TableId;
                mergeDetails.AppendLine($" - table-id changed: {existingField.Table} -> {newField.TableId}");
            }

            if (newField.Name != null && existingField.Name != newField.Name)
            {
                existingField.Name = newField.Name;
                mergeDetails.AppendLine($" - name changed: {existingField.Name} -> {newField.Name}");
            }

            if (newField.Description != null && existingField.Description != newField.Description)
            {
                existingField.Description = newField.Description;
                mergeDetails.AppendLine($" - description changed: {existingField.Description} -> {newField.Description}");
            }
            
            return mergeDetails.ToString();
        }

        /// <summary>
        /// Applies the same positional merge as ImportFieldsInSegment to the data type's component
        /// list, with component wording in the question and the details.
        /// </summary>
        private void ImportFieldsInDataType(FieldTreeTag fieldTreeTag, System.Collections.Generic.IEnumerable<FieldEntry> newFields)
        {
            try
            {
                if (fieldTreeTag != null && newFields.IsNotEmpty())
                {
                    if (fieldTreeTag.FieldDefinition.FieldReferences == null)
                    {
                        fieldTreeTag.FieldDefinition.FieldReferences = new System.Collections.Generic.List<FieldLink>();
                    }

                    var fieldReferences = fieldTreeTag.FieldDefinition.FieldReferences;

                    // If we have more fields than imported, we ask to the user if he wants to remove more fields
                    if (fieldReferences.Count > newFields.Count()
                        && _view.ShowQuestion(new QuestionMessage("Remove components", "The data-type contains more components than imported, do you want to remove extra components?", MessageBoxButton.YesNo)) == System.Windows.Forms.DialogResult.Yes)
                    {
                        var indexToRemove = newFields.Count();
                        var countToRemove = fieldReferences.Count - newFields.Count();
                        fieldReferences.RemoveRange(indexToRemove, countToRemove);
                    }

                    // We merge the old and new fields together in the old fields to avoid duplication
                    var mergeDetailsSb = new System.Text.StringBuilder();
                    for (var i = 0; i < newFields.Count(); i++)
                    {
                        var newField = newFields.ElementAtOrDefault(i);
                        var previousField = fieldReferences.ElementAtOrDefault(i);

                        if (previousField != null)
                        {
                            var mergeDetails = MergeFields(previousField, newField);
                            mergeDetailsSb.AppendLine($"Component {i + 1} merged");
                            mergeDetailsSb.Append(mergeDetails);
                        }
                        else
                        {
                            fieldReferences.Add(CreateNewField(newField));
                            mergeDetailsSb.AppendLine($"Component {i + 1} added");
                        }
                    }

                    UpdateChangeStatus(true);
                    UpdateLibraries();
                    ProcessTabDetailVisibility();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Unknow, ex);
            }
        }

        #endregion
    }
}
