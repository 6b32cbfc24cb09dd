/*
 * Holds an editable, bindable list of possible-value entries and reports changes to the list or
 * its entries to whoever owns the model. The list's ListChanged handler subscribes every current
 * entry's DataChanged and then raises DataChanged. Each entry's DataChanged is passed on as
 * Entry_DataChanged. Assigning PossibleValues rewires both subscriptions for the new list and
 * raises DataChanged. GetObjectFromModel turns the entries back into key/value pairs in list
 * order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomColumnTemplatePossibleValueModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColumnTemplatePossibleValueModel"/> class.
        /// </summary>
        public CustomColumnTemplatePossibleValueModel()
        {
            _possibleValues = new BindingList<CustomColumnTemplatePossibleValueEntryModel>();
            _possibleValues.ListChanged += CustomColumnTemplatePossibleValueEntryList_ListChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColumnTemplatePossibleValueModel"/> class.
        /// </summary>
        public CustomColumnTemplatePossibleValueModel(List<KeyValuePair<string, string>> possibleValues)
            : this()
        {
            // A null argument leaves the collection empty instead of throwing.
            if (possibleValues != null)
            {
                foreach (KeyValuePair<string, string> possibleValue in possibleValues)
                {
                    CustomColumnTemplatePossibleValueEntryModel customColumnTemplatePossibleValueEntryModel = new CustomColumnTemplatePossibleValueEntryModel(possibleValue);
                    // Each Add raises ListChanged, which subscribes the new entry's DataChanged.
                    // No one can have subscribed to this model's own events during construction,
                    // so these adds are not reported outside.
                    _possibleValues.Add(customColumnTemplatePossibleValueEntryModel);
                }
            }
        }

        #endregion

        #region Global Data

        private BindingList<CustomColumnTemplatePossibleValueEntryModel> _possibleValues;

        #endregion

        #region Events

        public event EventHandler<EventArgs> DataChanged;

        public event EventHandler<DataChangedEventArgs> Entry_DataChanged;

        #endregion

        #region Handlers

        private void CustomColumnTemplatePossibleValueEntryList_ListChanged(object sender, ListChangedEventArgs e)
        {
            if (_possibleValues != null)
            {
                foreach (CustomColumnTemplatePossibleValueEntryModel entry in _possibleValues)
                {
                    // Removing before adding keeps each entry subscribed exactly once, however
                    // many times ListChanged fires.
                    entry.DataChanged -= CustomColumnTemplatePossibleValueEntry_DataChanged;
                    entry.DataChanged += CustomColumnTemplatePossibleValueEntry_DataChanged;
                }

                // The sender passed on is the BindingList, not this model.
                this.OnDataChanged(sender, e);
            }
        }

        private void CustomColumnTemplatePossibleValueEntry_DataChanged(object sender, DataChangedEventArgs e)
        {
            this.OnEntry_DataChanged(sender, e);
        }

        #endregion

        #region Bound Properties

        public BindingList<CustomColumnTemplatePossibleValueEntryModel> PossibleValues
        {
            get { return _possibleValues; }
            set
            {
                // BindingList does not override Equals, so this is a reference check, and
                // assigning the list already held does nothing.
                if (!value.Equals(_possibleValues))
                {
                    _possibleValues = value;

                    // Nouvelle BindingList, redonner l’association de l’évènement
                    _possibleValues.ListChanged -= CustomColumnTemplatePossibleValueEntryList_ListChanged;
                    _possibleValues.ListChanged += CustomColumnTemplatePossibleValueEntryList_ListChanged;

                    // Entries already in the assigned list never raise ListChanged as additions,
                    // so their DataChanged is hooked here directly.
                    foreach (CustomColumnTemplatePossibleValueEntryModel entry in _possibleValues)
                    {
                        entry.DataChanged -= CustomColumnTemplatePossibleValueEntry_DataChanged;
                        entry.DataChanged += CustomColumnTemplatePossibleValueEntry_DataChanged;
                    }

                    // Here the sender is this model, unlike the ListChanged path.
                    this.OnDataChanged(this, new EventArgs());
                }
            }
        }

        #endregion

        #region IPossibleValuesModel

        /// <summary>
        /// Builds a new list on each call with one pair per entry, in list order, and returns an
        /// empty list when there are no entries.
        /// </summary>
        public List<KeyValuePair<string, string>> GetObjectFromModel()
        {
            List<KeyValuePair<string, string>> result = new List<KeyValuePair<string, string>>();

            if (_possibleValues != null)
            {
                foreach (CustomColumnTemplatePossibleValueEntryModel entry in _possibleValues)
                {
                    result.Add(entry.GetObjectFromModel());
                }
            }

            return result;
        }

        #endregion

        #region Protected Methods

        protected void OnDataChanged(object sender, EventArgs e)
        {
            // If no handler is attached, the event is not raised.
            if (this.DataChanged != null)
            {
                this.DataChanged(sender, e);
            }
        }

        protected void OnEntry_DataChanged(object sender, DataChangedEventArgs e)
        {
            // Entry changes are raised only when a handler is attached; nothing is queued for
            // later subscribers.
            if (this.Entry_DataChanged != null)
            {
                this.Entry_DataChanged(sender, e);
            }
        }

        #endregion
    }
}
