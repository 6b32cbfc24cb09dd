/*
 * Wraps one column of a custom grid, passing each property through to the column and raising
 * DataChanged with the property name and the old and new values when a setter changes something.
 * The sequence of a column every grid has is frozen, and its other properties stay editable.
 * GetObjectFromModel returns the same column this model edits, so edits are seen there at once.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of one column of a custom grid control; the columns that already exist keep their place in the sequence.
    /// </summary>
    public class CustomColumnTemplateEntryModel
    {
        #region Variables

        private readonly CustomColumn _customColumn;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomColumnTemplateEntryModel"/> class.
        /// </summary>
        /// <param name="customColumn">The column.</param>
        /// <param name="isExistingColumn">if set to <c>true</c> the column is one of those every grid has.</param>
        public CustomColumnTemplateEntryModel(CustomColumn customColumn, bool isExistingColumn)
        {
            _customColumn = customColumn;
            IsExistingColumn = isExistingColumn;
        }

        #endregion

        #region Properties

        public bool IsExistingColumn { get; private set; }

        public int Sequence
        {
            get { return _customColumn.Sequence; }
            set
            {
                if (IsExistingColumn)
                {
                    // The new sequence is dropped before any compare, so no DataChanged is raised
                    // for it either.
                    return;
                }
                SetValue("Sequence", _customColumn.Sequence, value, v => _customColumn.Sequence = v);
            }
        }

        public string Name
        {
            get { return _customColumn.Name; }
            set { SetValue("Name", _customColumn.Name, value, v => _customColumn.Name = v); }
        }

        public string DisplayName
        {
            get { return _customColumn.DisplayName; }
            set { SetValue("DisplayName", _customColumn.DisplayName, value, v => _customColumn.DisplayName = v); }
        }

        public CustomColumnType Type
        {
            get { return _customColumn.Type; }
            set { SetValue("Type", _customColumn.Type, value, v => _customColumn.Type = v); }
        }

        public bool Visible
        {
            get { return _customColumn.Visible; }
            set { SetValue("Visible", _customColumn.Visible, value, v => _customColumn.Visible = v); }
        }

        public bool Printed
        {
            get { return _customColumn.Printed; }
            set { SetValue("Printed", _customColumn.Printed, value, v => _customColumn.Printed = v); }
        }

        #endregion

        #region Events

        public event EventHandler<DataChangedEventArgs> DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the column.
        /// </summary>
        public CustomColumn GetObjectFromModel()
        {
            return _customColumn;
        }

        /// <summary>
        /// The caller reads the old value before the setter runs, so the event carries the value as
        /// it was. Comparison uses object.Equals, so two nulls count as equal and value types
        /// compare by value. Example: Visible from true to false calls the setter, then raises
        /// DataChanged with "Visible", true, false; setting true again on true does nothing.
        /// </summary>
        private void SetValue<T>(string propertyName, T oldValue, T newValue, Action<T> setter)
        {
            if (!Equals(oldValue, newValue))
            {
                setter(newValue);
                if (DataChanged != null)
                {
                    DataChanged(this, new DataChangedEventArgs(this, propertyName, oldValue, newValue));
                }
            }
        }

        #endregion
    }
}
