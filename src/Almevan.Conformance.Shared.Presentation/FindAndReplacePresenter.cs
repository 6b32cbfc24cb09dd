/*
 * Drives a find-and-replace dialog over a loaded specification definition: it fills the view's
 * pick lists from the segments, data types or tables of that specification, searches for every
 * place the chosen item is referenced, and rewrites the selected references to another item.
 * RegisterView must run first; it stores the view, subscribes to its events and shows the stored
 * model, after which the view's events route into Find, ListFindElement and the Replace methods.
 * The searches and replacements read the specification and the result list through the view's
 * FindAndReplaceData rather than through the stored model, and DisplayData is what assigns the
 * model there. Go-to-definition requests and the final close are passed on to listeners through
 * the presenter's own events.
 */
namespace Almevan.Conformance.Shared.Presentation
{
    #region [Using directives]
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Almevan.Shared;
    using Almevan.Shared.HL7.Specification;
    using Almevan.Shared.UI.Presentation;
    #endregion

    /// <summary>
    /// Presenter for the Find and Replace view.
    /// </summary>
    public class FindAndReplacePresenter : PresenterBase
    {
        #region [Fields]
        /// <summary>
        /// Data model.
        /// </summary>
        private FindAndReplaceModel _data;

        /// <summary>
        /// Associated view.
        /// </summary>
        private IFindAndReplaceView _view;

        /// <summary>
        /// View resource manager.
        /// </summary>
        private System.Resources.ResourceManager _resourceManager;
        #endregion

        #region [Events]
        /// <summary>
        /// Occurs when the user wants to go to a definition.
        /// </summary>
        public event EventHandler<ObjectEventArgs> GoToDefinition_Clicked;

        /// <summary>
        /// Occurs when the user closes the view.
        /// </summary>
        public event EventHandler<FindAndReplaceEventArgs> Closed;
        #endregion

        #region [Constructors]
        /// <summary>
        /// Initializes a new instance of the <see cref="FindAndReplacePresenter"/> class.
        /// </summary>
        /// <param name="data">The data model.</param>
        public FindAndReplacePresenter(FindAndReplaceModel data)
        {
            // The model is only stored here; nothing is shown until RegisterView calls DisplayData
            // with it, and a null model is handed to the view as is, with no list filled.
            _data = data;
        }
        #endregion

        #region [Public methods]
        /// <summary>
        /// Registers the view.
        /// </summary>
        /// <param name="view">The view associated.</param>
        /// <param name="resourceManager">The view resource manager.</param>
        public void RegisterView(IFindAndReplaceView view, System.Resources.ResourceManager resourceManager)
        {
            try
            {
                // Base registration decides whether the view is accepted; the presenter keeps the
                // view and attaches handlers only when IsViewRegistered reports success, so a
                // rejected view gets no subscriptions and _view keeps its previous value.
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // Handlers are attached before DisplayData runs, so any change event the view
                    // raises while DisplayData sets its selections is already routed to this
                    // presenter.
                    _view.Find_Clicked += new EventHandler<EventArgs>(View_Find_Clicked);
                    _view.Replace_Clicked += new EventHandler<EventArgs>(View_Replace_Clicked);
                    _view.FindObjectType_SelectedIndexChanged += new EventHandler<EventArgs>(View_FindObjectType_SelectedIndexChanged);
                    _view.FindObject_SelectedIndexChanged += new EventHandler<EventArgs>(View_FindObject_SelectedIndexChanged);
                    _view.SelectAll_Clicked += new EventHandler<EventArgs>(View_SelectAll_Clicked);
                    _view.UnselectAll_Clicked += new EventHandler<EventArgs>(View_UnselectAll_Clicked);
                    _view.GoToDefinition_Clicked += new EventHandler<ObjectEventArgs>(View_GoToDefinition_Clicked);
                    _view.Quit_Clicked += new EventHandler<ObjectEventArgs>(View_Quit_Clicked);

                    // Showing the stored model last means the view is fully wired when the initial
                    // lists and, if a current object is set, the initial search are produced.
                    DisplayData(_data);
                }
            }
            catch (Exception ex)
            {
                // Failures during registration go through the shared presenter error handling
                // instead of propagating to the caller.
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Unregister (unsubscribes) the current view.
        /// </summary>
        public void UnregisterView()
        {
            // Any exception while detaching is swallowed by the empty catch, so unregistering
            // never throws to its caller.
            try
            {
                // Without a registered view there is nothing to detach, so the call does nothing.
                if (_view != null)
                {
                    // Removing a freshly created delegate works because delegates compare equal
                    // when they wrap the same method on the same target, so each line undoes the
                    // matching subscription in RegisterView; keep both lists in step when adding
                    // an event.
                    _view.Find_Clicked -= new EventHandler<EventArgs>(View_Find_Clicked);
                    _view.Replace_Clicked -= new EventHandler<EventArgs>(View_Replace_Clicked);
                    _view.FindObjectType_SelectedIndexChanged -= new EventHandler<EventArgs>(View_FindObjectType_SelectedIndexChanged);
                    _view.FindObject_SelectedIndexChanged -= new EventHandler<EventArgs>(View_FindObject_SelectedIndexChanged);
                    _view.SelectAll_Clicked -= new EventHandler<EventArgs>(View_SelectAll_Clicked);
                    _view.UnselectAll_Clicked -= new EventHandler<EventArgs>(View_UnselectAll_Clicked);
                    _view.GoToDefinition_Clicked -= new EventHandler<ObjectEventArgs>(View_GoToDefinition_Clicked);
                    _view.Quit_Clicked -= new EventHandler<ObjectEventArgs>(View_Quit_Clicked);
                }
            }
            catch
            {
            }
        }
        #endregion

        #region [Events Handlers View]
        /// <summary>
        /// Occurs when the user wants to find a element.
        /// Manages the click on the Find button.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_Find_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Find reads the current type and object from the view itself, so the click
                // carries no data of its own.
                Find();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user wants to replace a element.
        /// Manages the click on the Replace button.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_Replace_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Replacement needs a specification, a result list and a non-empty target; the
                // blank first entry of the replace list yields an empty string here, so choosing
                // it makes the click do nothing.
                if (_view.FindAndReplaceData != null && _view.FindAndReplaceData.SpecificationDefinition != null &&
                    _view.FindAndReplaceData.FindAndReplaceEntries != null && !string.IsNullOrEmpty(_view.SelectedReplaceObject))
                {
                    // The find type chooses which link property is rewritten: segment links get a
                    // new name, field links a new data type or a new table.
                    switch (_view.SelectedFindObjectType)
                    {
                        case FindObjectType.Segment:
                            ReplaceSegmentInMessage(_view.SelectedReplaceObject);
                            break;
                        case FindObjectType.DataType:
                            ReplaceDataTypeInSegmentAndDataType(_view.SelectedReplaceObject);
                            break;
                        case FindObjectType.Table:
                            ReplaceTableInSegmentAndDataType(_view.SelectedReplaceObject);
                            break;
                    }

                    // After rewriting, each selected entry is removed from the result list,
                    // leaving only the unselected entries on display.
                    foreach (FindAndReplaceEntryModel findAndReplaceEntry in _view.FindAndReplaceData.SelectedEntries)
                    {
                        _view.FindAndReplaceData.FindAndReplaceEntries.Remove(findAndReplaceEntry);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user want to find a different element. 
        /// Manages the SelectedIndexChanged event on the Find element.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_FindObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Results belong to the previously chosen object, so they are cleared on a new
                // choice; otherwise Replace could rewrite references found for a different item.
                if (_view.FindAndReplaceData != null && _view.FindAndReplaceData.FindAndReplaceEntries != null)
                {
                    _view.FindAndReplaceData.FindAndReplaceEntries.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user wants to change the element type. 
        /// Manages the SelectedIndexChanged event on the Find type.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_FindObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A new type means a different source collection, so both the find and replace
                // lists are rebuilt; the result list itself is not touched here.
                ListFindElement();
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user wants to select all results.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_SelectAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.FindAndReplaceData != null && _view.FindAndReplaceData.FindAndReplaceEntries != null)
                {
                    // Only the Selected flag of each entry is changed; the Replace methods read
                    // the entries to act on through SelectedEntries.
                    foreach (FindAndReplaceEntryModel findAndReplaceEntry in _view.FindAndReplaceData.FindAndReplaceEntries)
                    {
                        findAndReplaceEntry.Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user wants to unselect all results.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_UnselectAll_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.FindAndReplaceData != null && _view.FindAndReplaceData.FindAndReplaceEntries != null)
                {
                    // Mirror of select all: the flag is cleared on every current entry, and a
                    // missing model or result list is left alone.
                    foreach (FindAndReplaceEntryModel findAndReplaceEntry in _view.FindAndReplaceData.FindAndReplaceEntries)
                    {
                        findAndReplaceEntry.Selected = false;
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user wants to go to a definition.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Event Data.</param>
        private void View_GoToDefinition_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The view's sender and arguments are passed on unchanged, so listeners receive
                // the view, not the presenter, as sender.
                OnGoToDefinition_Clicked(sender, e);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Occurs when the user closes the view.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event data.</param>
        private void View_Quit_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Null arguments tell Closed listeners that there is no specification to take
                // over, which is the case for any result other than OK or when no specification is
                // loaded.
                FindAndReplaceEventArgs args = null;
                // The event object is cast to DialogResult; a value of another type throws and
                // lands in the catch below, so neither the close nor the Closed event happens.
                if ((DialogResult)e.Object == DialogResult.OK && _view.FindAndReplaceData != null && _view.FindAndReplaceData.SpecificationDefinition != null)
                {
                    args = new FindAndReplaceEventArgs(_view.FindAndReplaceData.SpecificationDefinition);
                }

                // The view is closed before listeners are told, so handlers of Closed run after
                // the dialog is gone.
                _view.CloseFindAndReplace();
                OnClosed(args);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }
        #endregion

        #region [Events Handlers Presenter]
        /// <summary>
        /// Occurs when the user wants to go to a definition.
        /// </summary>
        /// <param name="sender">Event generator.</param>
        /// <param name="e">Event Data.</param>
        protected void OnGoToDefinition_Clicked(object sender, ObjectEventArgs e)
        {
            // Without subscribers the request is dropped silently.
            if (GoToDefinition_Clicked != null)
            {
                GoToDefinition_Clicked(sender, e);
            }
        }

        /// <summary>
        /// Occurs when the user closes the view.
        /// </summary>
        /// <param name="args">Event data.</param>
        private void OnClosed(FindAndReplaceEventArgs args)
        {
            if (Closed != null)
            {
                // The sender is the presenter here, unlike GoToDefinition_Clicked, which forwards
                // the view's sender.
                Closed(this, args);
            }
        }
        #endregion

        #region [Display IFindAndReplaceView]
        /// <summary>
        /// Display the data on the IFindAndReplaceView.
        /// </summary>
        /// <param name="data">The data to display.</param>
        private void DisplayData(FindAndReplaceModel data)
        {
            try
            {
                // The model is set on the view first because ListFindElement and Find read the
                // specification and the result list through the view, not through _data.
                _view.FindAndReplaceData = data;
                if (data != null)
                {
                    // A read-only model keeps the Replace action disabled, while finding still
                    // works.
                    _view.ReplaceEnabled = !data.IsReadOnly;
                    // The object type must be selected before ListFindElement, since that method
                    // picks the collection to list from this selection.
                    _view.SelectedFindObjectType = data.CurrentObjectType;
                    ListFindElement();
                    // With a current object, it is preselected and searched at once, after the
                    // lists have been built; with none, the dialog opens with the lists only.
                    if (!string.IsNullOrEmpty(data.CurrentObject))
                    {
                        _view.SelectedFindObject = data.CurrentObject;
                        Find();
                    }
                    _view.FindAndReplaceType = data.Type;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Encapsulates the logic to find a element.
        /// </summary>
        private void Find()
        {
            try
            {
                // Stays null when no search runs, so the reset below then receives null rather
                // than an empty list.
                List<FindAndReplaceEntryModel> findResults = null;

                // Searching needs a chosen object and a loaded specification; the loading icon is
                // shown only inside this branch.
                if (!string.IsNullOrEmpty(_view.SelectedFindObject) && _view.FindAndReplaceData != null &&
                    _view.FindAndReplaceData.SpecificationDefinition != null)
                {
                    _view.ShowLoadingIcon();

                    // Each Find method catches its own errors and returns what it collected so
                    // far, so HideLoadingIcon below is reached even when a search fails part way.
                    switch (_view.SelectedFindObjectType)
                    {
                        case FindObjectType.Segment:
                            findResults = FindSegmentInMessage(_view.SelectedFindObject);
                            break;
                        case FindObjectType.DataType:
                            findResults = FindDataTypeInSegmentAndDataType(_view.SelectedFindObject);
                            break;
                        case FindObjectType.Table:
                            findResults = FindTableInSegmentAndDataType(_view.SelectedFindObject);
                            break;
                    }

                    _view.HideLoadingIcon();

                    // Both a null result (a type with no case above) and an empty list count as no
                    // match and produce the information message built from the two resource
                    // strings.
                    if (findResults == null || findResults.Count == 0)
                    {
                        string title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlFindAndReplaceFindNoResultsFound");
                        string message = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblFindAndReplaceFindNoResultsFound");

                        _view.ShowInformation(new InformationMessage(title, message));
                    }
                }

                // The result list is reset from findResults on every path, including the no-match
                // and skipped-search cases.
                _view.FindAndReplaceData.FindAndReplaceEntries.ResetList(findResults);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Encapsulates the logic to list the different find type.
        /// </summary>
        private void ListFindElement()
        {
            try
            {
                // Starts empty so that a missing specification or collection still gives the view
                // empty lists instead of the previous ones.
                List<KeyValuePair<string, string>> objectsFindAndReplace = new List<KeyValuePair<string, string>>();
                if (_view.FindAndReplaceData != null && _view.FindAndReplaceData.SpecificationDefinition != null)
                {
                    SpecificationDefinition specificationDefinition = _view.FindAndReplaceData.SpecificationDefinition;
                    switch (_view.SelectedFindObjectType)
                    {
                        case FindObjectType.Segment:
                            if (specificationDefinition.Segments != null)
                            {
                                // Each item's key is the display text and its value the bare key;
                                // a segment keyed ABC with long name Sample gives display text
                                // "ABC - Sample" and value "ABC". Items are ordered by key.
                                objectsFindAndReplace = specificationDefinition.Segments.OrderBy(s => s.Key).Select(s => new KeyValuePair<string, string>(s.Key + " - " + s.Value.LongName, s.Key)).ToList();
                            }
                            break;
                        case FindObjectType.DataType:
                            if (specificationDefinition.Fields != null)
                            {
                                // Data types are listed from the Fields collection, with the
                                // definition's Name in the display text.
                                objectsFindAndReplace = specificationDefinition.Fields.OrderBy(f => f.Key).Select(f => new KeyValuePair<string, string>(f.Key + " - " + f.Value.Name, f.Key)).ToList();
                            }
                            break;
                        case FindObjectType.Table:
                            // Tables are listed only when both TableLibrary and Tables are
                            // present, though only Tables supplies the items.
                            if (specificationDefinition.TableLibrary != null && specificationDefinition.Tables != null)
                            {
                                objectsFindAndReplace = specificationDefinition.Tables.OrderBy(t => t.Key).Select(t => new KeyValuePair<string, string>(t.Key + " - " + t.Value.Name, t.Key)).ToList();
                            }
                            break;
                    }
                }

                // The find list receives the items without a blank entry.
                _view.FindObjects = objectsFindAndReplace;

                // A copy is made before inserting, so the blank entry added for the replace list
                // does not also appear in the list already given to FindObjects.
                objectsFindAndReplace = new List<KeyValuePair<string, string>>(objectsFindAndReplace);
                // The blank pair at index 0 gives the replace list a no-target choice, which
                // View_Replace_Clicked ignores because its value is empty.
                objectsFindAndReplace.Insert(0, new KeyValuePair<string, string>(string.Empty, string.Empty));
                _view.ReplaceObjects = objectsFindAndReplace;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Encapsulates the logic to find a segment in a message.
        /// </summary>
        /// <param name="segment">The name of the segment to find.</param>
        /// <returns>Collection of the entries found.</returns>
        private List<FindAndReplaceEntryModel> FindSegmentInMessage(string segment)
        {
            // The list is created before the try, so a failure while walking messages still
            // returns the entries gathered up to that point.
            List<FindAndReplaceEntryModel> foundEntries = new List<FindAndReplaceEntryModel>();
            try
            {
                SpecificationDefinition specificationDefinition = _view.FindAndReplaceData.SpecificationDefinition;
                if (specificationDefinition.Messages != null)
                {
                    foreach (KeyValuePair<string, MessageDefinition> message in specificationDefinition.Messages)
                    {
                        // Each message's top level is rebuilt as one list: its single segment
                        // reference, when present, goes first, followed by its groups and
                        // segments. That order fixes the positions, so with a leading segment the
                        // first group or segment is numbered 2.
                        List<SegmentGroupOrSegmentLink> rootSegmentGroupOrSegmentReferences = new List<SegmentGroupOrSegmentLink>();
                        if (message.Value.ContainsSegmentReference)
                        {
                            rootSegmentGroupOrSegmentReferences.Add(new SegmentGroupOrSegmentLink { SegmentReference = message.Value.SegmentReference });
                        }
                        if (message.Value.ContainsSegmentGroupOrSegmentReferences)
                        {
                            rootSegmentGroupOrSegmentReferences.AddRange(message.Value.SegmentGroupOrSegmentReferences);
                        }
                        // The message key becomes the parent name of each entry, and the empty
                        // starting position makes top-level positions plain numbers.
                        foundEntries.AddRange(FindSegmentInSegmentGroupOrSegmentList(rootSegmentGroupOrSegmentReferences, message.Key, segment, string.Empty));
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
            return foundEntries;
        }

        /// <summary>
        /// Encapsulates the logic to find a DataType in segment and DataType.
        /// </summary>
        /// <param name="dataType">The DataType to find.</param>
        /// <returns>Collection of the entries found.</returns>
        private List<FindAndReplaceEntryModel> FindDataTypeInSegmentAndDataType(string dataType)
        {
            // Same partial-result behaviour as the segment search: the list outlives any exception
            // caught below.
            List<FindAndReplaceEntryModel> foundDataTypes = new List<FindAndReplaceEntryModel>();
            try
            {
                SpecificationDefinition specificationDefinition = _view.FindAndReplaceData.SpecificationDefinition;
                // First pass: field references inside segment definitions, recorded with a Segment
                // parent and the segment key as parent name.
                if (specificationDefinition.Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> segment in specificationDefinition.Segments)
                    {
                        if (segment.Value.FieldReferences != null)
                        {
                            for (int i = 0; i < segment.Value.FieldReferences.Count; i++)
                            {
                                FieldLink fieldReference = segment.Value.FieldReferences[i];
                                // The match is exact string equality, so a difference in case does
                                // not match. Positions are 1-based indexes in the reference list;
                                // a segment whose references carry data types X, Y, X gives
                                // positions "1" and "3" when searching X.
                                if (fieldReference.DataType == dataType)
                                {
                                    foundDataTypes.Add(new FindAndReplaceEntryModel(fieldReference, FindObjectType.DataType, segment.Key, FindObjectParentType.Segment, dataType, (i + 1).ToString()));
                                }
                            }
                        }
                    }
                }

                // Second pass: field references inside data type definitions, recorded with a
                // DataType parent, so one data type can be found both in segments and in other
                // data types.
                if (specificationDefinition.Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> field in specificationDefinition.Fields)
                    {
                        if (field.Value.FieldReferences != null)
                        {
                            for (int i = 0; i < field.Value.FieldReferences.Count; i++)
                            {
                                FieldLink fieldReference = field.Value.FieldReferences[i];
                                if (fieldReference.DataType == dataType)
                                {
                                    foundDataTypes.Add(new FindAndReplaceEntryModel(fieldReference, FindObjectType.DataType, field.Key, FindObjectParentType.DataType, dataType, (i + 1).ToString()));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
            return foundDataTypes;
        }

        /// <summary>
        /// Encapsulates the logic to find a Table in segment and DataType.
        /// </summary>
        /// <param name="table">The table to find.</param>
        /// <returns>Collection of the entries found.</returns>
        private List<FindAndReplaceEntryModel> FindTableInSegmentAndDataType(string table)
        {
            // Mirrors the data type search, but compares each field reference's Table instead of
            // its DataType, and tags entries as Table results.
            List<FindAndReplaceEntryModel> foundTables = new List<FindAndReplaceEntryModel>();
            try
            {
                SpecificationDefinition specificationDefinition = _view.FindAndReplaceData.SpecificationDefinition;
                if (specificationDefinition.Segments != null)
                {
                    foreach (KeyValuePair<string, SegmentDefinition> segment in specificationDefinition.Segments)
                    {
                        if (segment.Value.FieldReferences != null)
                        {
                            for (int i = 0; i < segment.Value.FieldReferences.Count; i++)
                            {
                                FieldLink fieldReference = segment.Value.FieldReferences[i];
                                // Positions are 1-based indexes in the segment's reference list,
                                // as in the data type search.
                                if (fieldReference.Table == table)
                                {
                                    foundTables.Add(new FindAndReplaceEntryModel(fieldReference, FindObjectType.Table, segment.Key, FindObjectParentType.Segment, table, (i + 1).ToString()));
                                }
                            }
                        }
                    }
                }

                // Data type definitions are searched as well, with a DataType parent, matching the
                // two passes of the data type search.
                if (specificationDefinition.Fields != null)
                {
                    foreach (KeyValuePair<string, FieldDefinition> field in specificationDefinition.Fields)
                    {
                        if (field.Value.FieldReferences != null)
                        {
                            for (int i = 0; i < field.Value.FieldReferences.Count; i++)
                            {
                                FieldLink fieldReference = field.Value.FieldReferences[i];
                                if (fieldReference.Table == table)
                                {
                                    foundTables.Add(new FindAndReplaceEntryModel(fieldReference, FindObjectType.Table, field.Key, FindObjectParentType.DataType, table, (i + 1).ToString()));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Presenter, ex);
            }
            return foundTables;
        }

        /// <summary>
        /// Recursive method to find a segment in segment group or segment list.
        /// </summary>
        /// <param name="pairList">The segment group or segment list to search.</param>
        /// <param name="messageName">The message name.</param>
        /// <param name="segmentName">The segment name.</param>
        /// <param name="position">The position start with.</param>
        /// <returns>Collection of the entries found.</returns>
        private List<FindAndReplaceEntryModel> FindSegmentInSegmentGroupOrSegmentList(List<SegmentGroupOrSegmentLink> pairList, string messageName, string segmentName, string position)
        {
            // Each call returns a new list, which the caller appends to its own results.
            List<FindAndReplaceEntryModel> foundEntries = new List<FindAndReplaceEntryModel>();
            // A group with no inner list yields no entries instead of failing.
            if (pairList != null)
            {
                for (int i = 0; i < pairList.Count; i += 1)
                {
                    SegmentGroupOrSegmentLink labeledSegmentGroupOrSegment = pairList[i];
                    // Positions form a dotted 1-based path: at the top level (empty position) item
                    // 3 is "3"; inside that group its second item is "3.2", and a group nested
                    // there extends the path to "3.2.1".
                    string currentPosition = position + (!string.IsNullOrEmpty(position) ? "." : string.Empty) + (i + 1);
                    // Segment references are compared by Name; group references are searched
                    // recursively with the group's own path as prefix. A link that is neither is
                    // skipped.
                    if (labeledSegmentGroupOrSegment.IsSegmentReference)
                    {
                        if (labeledSegmentGroupOrSegment.SegmentReference.Name == segmentName)
                        {
                            // The matching segment link is passed to the entry together with the
                            // message name as parent and the dotted position.
                            foundEntries.Add(new FindAndReplaceEntryModel(labeledSegmentGroupOrSegment.SegmentReference, FindObjectType.Segment, messageName, FindObjectParentType.Message, segmentName, currentPosition));
                        }
                    }
                    else if (labeledSegmentGroupOrSegment.IsSegmentGroupReference)
                    {
                        foundEntries.AddRange(FindSegmentInSegmentGroupOrSegmentList(labeledSegmentGroupOrSegment.SegmentGroupReference.SegmentGroupOrSegmentReferences, messageName, segmentName, currentPosition));
                    }
                }
            }
            return foundEntries;
        }

        /// <summary>
        /// Encapsulates the logic to replace a element in a segment in the message.
        /// </summary>
        /// <param name="replaceSegment">The element to replace.</param>
        private void ReplaceSegmentInMessage(string replaceSegment)
        {
            try
            {
                // Only entries whose ElementObject is a SegmentLink are renamed; other entries are
                // passed over without error.
                foreach (FindAndReplaceEntryModel findAndReplaceEntry in _view.FindAndReplaceData.SelectedEntries)
                {
                    SegmentLink segmentLink = findAndReplaceEntry.ElementObject as SegmentLink;
                    if (segmentLink != null)
                    {
                        // The new name is set on the link object itself, so the change shows
                        // wherever that object is referenced in the specification.
                        segmentLink.Name = replaceSegment;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the loop, so links handled before it keep their new name and
                // the rest stay unchanged.
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Encapsulates the logic to replace a element in a segment or DataType.
        /// </summary>
        /// <param name="replaceDataType">The element to replace.</param>
        private void ReplaceDataTypeInSegmentAndDataType(string replaceDataType)
        {
            try
            {
                foreach (FindAndReplaceEntryModel findAndReplaceEntry in _view.FindAndReplaceData.SelectedEntries)
                {
                    // Entries not carrying a FieldLink are skipped; the data type is overwritten
                    // in place on each link.
                    FieldLink fieldLink = findAndReplaceEntry.ElementObject as FieldLink;
                    if (fieldLink != null)
                    {
                        fieldLink.DataType = replaceDataType;
                    }
                }
            }
            catch (Exception ex)
            {
                // As with segment renaming, an exception ends the loop with earlier links already
                // changed.
                ManageException(ErrorType.Presenter, ex);
            }
        }

        /// <summary>
        /// Encapsulates the logic to replace a element in a segment or DataType.
        /// </summary>
        /// <param name="replaceTable">The element to replace.</param>
        private void ReplaceTableInSegmentAndDataType(string replaceTable)
        {
            try
            {
                foreach (FindAndReplaceEntryModel findAndReplaceEntry in _view.FindAndReplaceData.SelectedEntries)
                {
                    // Same pattern as the data type replacement, but only the Table property of
                    // each field link changes, and its DataType is kept.
                    FieldLink fieldLink = findAndReplaceEntry.ElementObject as FieldLink;
                    if (fieldLink != null)
                    {
                        fieldLink.Table = replaceTable;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception ends the loop part way, with earlier links already pointing at the
                // new table.
                ManageException(ErrorType.Presenter, ex);
            }
        }
        #endregion
    }
}
