// Stands in for Telerik WinControls (no registry serves it): the items of the drop-down lists.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An item of a list: its text, its value and the data item it comes from.
    /// </summary>
    public class RadListDataItem : RadItem
    {
        private object _value;

        public RadListDataItem()
        {
        }

        public RadListDataItem(string text)
        {
            Text = text;
        }

        public RadListDataItem(string text, object value)
        {
            Text = text;
            _value = value;
        }

        /// <summary>The value (the ValueMember of the data item; the text when none).</summary>
        public object Value
        {
            get { return _value ?? Text; }
            set { _value = value; }
        }

        /// <summary>The value shown.</summary>
        public object DisplayValue
        {
            get { return Text; }
        }

        /// <summary>The data item the list item comes from.</summary>
        public object DataBoundItem { get; set; }

        /// <summary>Whether the item is selected.</summary>
        public bool Selected { get; set; }

        /// <summary>Whether the item is checked (checked lists).</summary>
        public bool Checked { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// A checkable list item.
    /// </summary>
    public class RadCheckedListDataItem : RadListDataItem
    {
        public RadCheckedListDataItem()
        {
        }

        public RadCheckedListDataItem(string text)
            : base(text)
        {
        }
    }

    /// <summary>
    /// The items of a list; tells the owner when it changes.
    /// </summary>
    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        private int _suspendCount;

        /// <summary>Raised after a change (once after AddRange).</summary>
        public event EventHandler CollectionChanged;

        /// <summary>Adds an item with a text.</summary>
        public RadListDataItem Add(string text)
        {
            RadListDataItem item = new RadListDataItem(text);
            Add(item);
            return item;
        }

        public void AddRange(IEnumerable<string> texts)
        {
            _suspendCount++;
            try
            {
                foreach (string text in texts)
                {
                    Add(new RadListDataItem(text));
                }
            }
            finally
            {
                _suspendCount--;
            }
            Changed();
        }

        public void AddRange(IEnumerable<RadListDataItem> items)
        {
            _suspendCount++;
            try
            {
                foreach (RadListDataItem item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                _suspendCount--;
            }
            Changed();
        }

        internal void ResetTo(IEnumerable<RadListDataItem> items)
        {
            _suspendCount++;
            try
            {
                Clear();
                foreach (RadListDataItem item in items)
                {
                    Add(item);
                }
            }
            finally
            {
                _suspendCount--;
            }
        }

        private void Changed()
        {
            if (_suspendCount == 0)
            {
                CollectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void InsertItem(int index, RadListDataItem item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, RadListDataItem item)
        {
            base.SetItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }
    }
}
