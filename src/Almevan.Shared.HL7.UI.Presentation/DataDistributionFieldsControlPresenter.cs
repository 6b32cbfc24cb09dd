/*
 * Drives the panel in which the user picks the HL7 elements whose values the data distribution
 * counts. On registration the presenter gives the view a new fields model and listens to its list.
 * Changes of that list, from adding, deleting, checking or editing an element, become
 * Fields_Changed carrying only the complete, enabled elements. DisplayData supplies the log's
 * segments and specification, from which later elements take their segment choices and names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Resources;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the panel where the user chooses the elements of the data distribution.
    /// </summary>
    public class DataDistributionFieldsControlPresenter : PresenterBase
    {
        #region Members

        private IDataDistributionFieldsControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<LibraryDragDropEventArgs> SearchAndFilterSettings_DragDrop;

        /// <summary>
        /// Occurs when the chosen elements change; gives the enabled ones.
        /// </summary>
        public event EventHandler<DataDistributionFieldsChangedEventArgs> Fields_Changed;

        /// <summary>
        /// Occurs when the user adds an element.
        /// </summary>
        public event EventHandler<EventArgs> AddField_Clicked;

        #endregion

        #region Methods

        public void RegisterView(IDataDistributionFieldsControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    // A new model on each registration; the list handler is attached to this
                    // instance, and UnregisterView detaches it from whichever instance the view
                    // holds at that time.
                    _view.DataDistributionFields = new DataDistributionFieldsModel();
                    _view.DataDistributionFields.Fields_ListChanged += DataDistributionFields_Fields_ListChanged;
                    _view.SearchAndFilterSettings_DragDrop += View_SearchAndFilterSettings_DragDrop;
                    _view.AddField_Clicked += View_AddField_Clicked;
                    _view.CheckAllFields_Clicked += View_CheckAllFields_Clicked;
                    _view.DeleteAllFields_Clicked += View_DeleteAllFields_Clicked;
                }
            }
            catch (Exception ex)
            {
                // Registration failures are reported as functional errors and not rethrown.
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        public void UnregisterView()
        {
            if (_view != null)
            {
                _view.DataDistributionFields.Fields_ListChanged -= DataDistributionFields_Fields_ListChanged;
                _view.SearchAndFilterSettings_DragDrop -= View_SearchAndFilterSettings_DragDrop;
                _view.AddField_Clicked -= View_AddField_Clicked;
                _view.CheckAllFields_Clicked -= View_CheckAllFields_Clicked;
                _view.DeleteAllFields_Clicked -= View_DeleteAllFields_Clicked;
            }
        }

        /// <summary>
        /// Offers the segments of the log shown and of its specification to choose the elements in.
        /// </summary>
        /// <param name="segmentNames">Segments of the log.</param>
        /// <param name="specificationDefinition">Specification of the log; null when there is none.</param>
        public void DisplayData(HashSet<string> segmentNames, SpecificationDefinition specificationDefinition)
        {
            _view.DataDistributionFields.SegmentNames = segmentNames;
            _view.DataDistributionFields.SpecificationDefinition = specificationDefinition;
            // Assigning the same model back makes the view's setter run again with the segment
            // names and specification just stored on it.
            _view.DataDistributionFields = _view.DataDistributionFields;
        }

        /// <summary>
        /// Adds an element to the chosen ones, named from the specification of the log.
        /// </summary>
        /// <param name="field">Element added.</param>
        public void AddField(DataDistributionFieldModel field)
        {
            // Gives the element the current specification so its field, component and
            // sub-component names resolve; the Add then raises the list change that leads to
            // Fields_Changed.
            field.SpecificationDefinition = _view.DataDistributionFields.SpecificationDefinition;
            _view.DataDistributionFields.Fields.Add(field);
        }

        #endregion

        #region View events

        private void DataDistributionFields_Fields_ListChanged(object sender, ListChangedEventArgs e)
        {
            try
            {
                // Keeps only enabled elements that have a segment and a field position above zero.
                // An element whose Field is still -1, or that was added with no segment available,
                // is left out, so listeners only get elements with at least a segment and a field.
                var fields = _view.DataDistributionFields.Fields.Where(field => field.Enabled && !string.IsNullOrEmpty(field.Segment) && field.FieldValue > 0).ToList();
                Fields_Changed?.Invoke(this, new DataDistributionFieldsChangedEventArgs(fields));
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Functionnal, ex);
            }
        }

        private void View_SearchAndFilterSettings_DragDrop(object sender, LibraryDragDropEventArgs e)
        {
            SearchAndFilterSettings_DragDrop?.Invoke(this, e);
        }

        private void View_AddField_Clicked(object sender, EventArgs e)
        {
            var segments = _view.DataDistributionFields.GetPossibleSegments();
            // The new element takes the first possible segment, where the log's segments come
            // first in alphabetical order, then the specification's, and it takes field 1. With no
            // segment known, Segment is null and the element stays out of Fields_Changed until a
            // segment is set.
            _view.DataDistributionFields.Fields.Add(new DataDistributionFieldModel
            {
                Segment = segments.FirstOrDefault(),
                Field = 1,
                SpecificationDefinition = _view.DataDistributionFields.SpecificationDefinition
            });
            // Raised after the element is in the list, so listeners see it already added.
            AddField_Clicked?.Invoke(this, e);
        }

        private void View_CheckAllFields_Clicked(object sender, CheckAllClickedEventArgs e)
        {
            var fields = _view.DataDistributionFields.Fields;
            // List events are suspended while each element's Enabled changes, since each change
            // would otherwise raise its own ListChanged and Fields_Changed. ResetBindings then
            // raises one reset, so ten elements give a single Fields_Changed instead of ten.
            fields.RaiseListChangedEvents = false;
            foreach (var field in fields)
            {
                field.Enabled = e.IsChecked;
            }
            fields.RaiseListChangedEvents = true;
            fields.ResetBindings();
        }

        private void View_DeleteAllFields_Clicked(object sender, EventArgs e)
        {
            // Clearing raises a list reset, so listeners receive Fields_Changed with an empty
            // list.
            _view.DataDistributionFields.Fields.Clear();
        }

        #endregion
    }
}
