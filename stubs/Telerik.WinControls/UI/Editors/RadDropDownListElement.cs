// Stands in for Telerik WinControls (no registry serves it): the drop-down list element, on a Windows Forms ComboBox.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A drop-down list: items from a data source (DisplayMember shown, ValueMember as value) or added
    /// one by one, shown and picked in a ComboBox.
    /// </summary>
    public class RadDropDownListElement : LightVisualElement, IControlHostElement
    {
        #region Fields

        private readonly ComboBox _comboBox;
        private readonly RadListDataItemCollection _items = new RadListDataItemCollection();
        private object _dataSource;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;
        private RadDropDownStyle _dropDownStyle = RadDropDownStyle.DropDown;
        private int _syncCount;
        private object _lastSelectedValue;

        #endregion

        #region Constructor

        public RadDropDownListElement()
        {
            _comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown, MaxDropDownItems = 8, IntegralHeight = false };
            _comboBox.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            _comboBox.TextChanged += ComboBox_TextChanged;
            _comboBox.KeyUp += ComboBox_KeyUp;
            _comboBox.KeyDown += ComboBox_KeyDown;
            _comboBox.DropDownClosed += ComboBox_DropDownClosed;
            _items.CollectionChanged += Items_CollectionChanged;
        }

        #endregion

        #region Events

        public event Telerik.WinControls.UI.Data.ValueChangedEventHandler SelectedValueChanged;
        public event Telerik.WinControls.UI.Data.PositionChangedEventHandler SelectedIndexChanged;
        public event KeyEventHandler KeyUp;
        public event KeyEventHandler KeyDown;
        public event RadPopupClosedEventHandler PopupClosed;

        #endregion

        #region Properties

        /// <summary>The ComboBox that shows the list.</summary>
        public Control HostedControl
        {
            get { return _comboBox; }
        }

        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                _dataSource = value;
                LoadItems();
            }
        }

        public string DisplayMember
        {
            get { return _displayMember; }
            set
            {
                _displayMember = value ?? string.Empty;
                LoadItems();
            }
        }

        public string ValueMember
        {
            get { return _valueMember; }
            set
            {
                _valueMember = value ?? string.Empty;
                LoadItems();
            }
        }

        /// <summary>The items of the list.</summary>
        public RadListDataItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>Whether the user may type text (DropDown) or only pick (DropDownList).</summary>
        public RadDropDownStyle DropDownStyle
        {
            get { return _dropDownStyle; }
            set
            {
                _dropDownStyle = value;
                _comboBox.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        public AutoCompleteMode AutoCompleteMode
        {
            get { return _comboBox.AutoCompleteMode; }
            set
            {
                _comboBox.AutoCompleteMode = value;
                _comboBox.AutoCompleteSource = value == AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.ListItems;
            }
        }

        /// <summary>The selected item (null when none).</summary>
        public RadListDataItem SelectedItem
        {
            get { return _comboBox.SelectedItem as RadListDataItem; }
            set { _comboBox.SelectedItem = value; }
        }

        public int SelectedIndex
        {
            get { return _comboBox.SelectedIndex; }
            set { _comboBox.SelectedIndex = value; }
        }

        /// <summary>The value of the selected item.</summary>
        public object SelectedValue
        {
            get
            {
                RadListDataItem item = SelectedItem;
                return item != null ? item.Value : null;
            }
            set
            {
                RadListDataItem item = FindItemByValue(value);
                _comboBox.SelectedItem = item;
                if (item == null)
                {
                    _comboBox.SelectedIndex = -1;
                }
            }
        }

        public override string Text
        {
            get { return _comboBox.Text; }
            set { _comboBox.Text = value ?? string.Empty; }
        }

        public string SelectedText
        {
            get { return _comboBox.DropDownStyle == ComboBoxStyle.DropDownList ? string.Empty : _comboBox.SelectedText; }
            set
            {
                if (_comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    _comboBox.SelectedText = value;
                }
            }
        }

        public int SelectionStart
        {
            get { return _comboBox.DropDownStyle == ComboBoxStyle.DropDownList ? 0 : _comboBox.SelectionStart; }
            set
            {
                if (_comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    _comboBox.SelectionStart = Math.Max(0, Math.Min(value, _comboBox.Text.Length));
                }
            }
        }

        public int SelectionLength
        {
            get { return _comboBox.DropDownStyle == ComboBoxStyle.DropDownList ? 0 : _comboBox.SelectionLength; }
            set
            {
                if (_comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    _comboBox.SelectionLength = value;
                }
            }
        }

        /// <summary>How many items the open list shows.</summary>
        public int DefaultItemsCountInDropDown
        {
            get { return _comboBox.MaxDropDownItems; }
            set { _comboBox.MaxDropDownItems = Math.Max(1, Math.Min(100, value)); }
        }

        public int DropDownWidth
        {
            get { return _comboBox.DropDownWidth; }
            set { _comboBox.DropDownWidth = Math.Max(1, value); }
        }

        public override Font Font
        {
            get { return _comboBox.Font; }
            set
            {
                base.Font = value;
                _comboBox.Font = value;
            }
        }

        #endregion

        #region Methods

        public void ShowPopup()
        {
            _comboBox.DroppedDown = true;
        }

        /// <summary>The item whose value (or text) equals a value.</summary>
        public RadListDataItem FindItemByValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            return _items.FirstOrDefault(entry => Equals(entry.Value, value))
                ?? _items.FirstOrDefault(entry => string.Equals(Convert.ToString(entry.Value), Convert.ToString(value), StringComparison.Ordinal))
                ?? _items.FirstOrDefault(entry => string.Equals(entry.Text, Convert.ToString(value), StringComparison.Ordinal));
        }

        private void LoadItems()
        {
            if (_dataSource == null)
            {
                return;
            }
            IList list = ListBindingHelper.GetList(_dataSource) as IList;
            IEnumerable source = list ?? _dataSource as IEnumerable;
            if (source == null)
            {
                return;
            }
            object previousValue = SelectedValue;
            string previousText = _comboBox.Text;
            PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(_dataSource);
            PropertyDescriptor display = string.IsNullOrEmpty(_displayMember) ? null : properties.Find(_displayMember, true);
            PropertyDescriptor value = string.IsNullOrEmpty(_valueMember) ? null : properties.Find(_valueMember, true);
            _items.ResetTo(source.Cast<object>().Select(entry =>
            {
                object shown = display != null && entry != null ? display.GetValue(entry) : entry;
                return new RadListDataItem(Convert.ToString(shown), value != null && entry != null ? value.GetValue(entry) : entry) { DataBoundItem = entry };
            }).ToList());
            SyncComboBox();
            RadListDataItem previous = FindItemByValue(previousValue) ?? (string.IsNullOrEmpty(previousText) ? null : FindItemByValue(previousText));
            if (previous != null)
            {
                _syncCount++;
                try
                {
                    _comboBox.SelectedItem = previous;
                }
                finally
                {
                    _syncCount--;
                }
            }
        }

        private void Items_CollectionChanged(object sender, EventArgs e)
        {
            SyncComboBox();
        }

        private void SyncComboBox()
        {
            _syncCount++;
            try
            {
                string text = _comboBox.Text;
                _comboBox.BeginUpdate();
                _comboBox.Items.Clear();
                _comboBox.Items.AddRange(_items.Cast<object>().ToArray());
                _comboBox.EndUpdate();
                if (_comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
                {
                    _comboBox.Text = text;
                }
            }
            finally
            {
                _syncCount--;
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_syncCount > 0)
            {
                return;
            }
            foreach (RadListDataItem item in _items)
            {
                item.Selected = item == _comboBox.SelectedItem;
            }
            object oldValue = _lastSelectedValue;
            _lastSelectedValue = SelectedValue;
            SelectedIndexChanged?.Invoke(this, new Telerik.WinControls.UI.Data.PositionChangedEventArgs(_comboBox.SelectedIndex));
            SelectedValueChanged?.Invoke(this, new Telerik.WinControls.UI.Data.ValueChangedEventArgs(oldValue, _lastSelectedValue));
            OnSelectionChanged();
        }

        private void ComboBox_TextChanged(object sender, EventArgs e)
        {
            if (_syncCount == 0)
            {
                OnTextChanged();
            }
        }

        /// <summary>Called when the selected item changes.</summary>
        protected virtual void OnSelectionChanged()
        {
        }

        /// <summary>Called when the typed text changes.</summary>
        protected virtual void OnTextChanged()
        {
        }

        private void ComboBox_KeyUp(object sender, KeyEventArgs e)
        {
            KeyUp?.Invoke(this, e);
        }

        private void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            KeyDown?.Invoke(this, e);
        }

        private void ComboBox_DropDownClosed(object sender, EventArgs e)
        {
            // This stub reports CloseCalled for every close, whether the list was shut by mouse,
            // by keyboard or from code. Telerik's popup passes the actual reason, such as Mouse or
            // Keyboard.
            PopupClosed?.Invoke(this, new RadPopupClosedEventArgs(RadPopupCloseReason.CloseCalled));
        }

        protected override void DisposeManagedResources()
        {
            _comboBox.SelectedIndexChanged -= ComboBox_SelectedIndexChanged;
            _comboBox.TextChanged -= ComboBox_TextChanged;
            _comboBox.KeyUp -= ComboBox_KeyUp;
            _comboBox.KeyDown -= ComboBox_KeyDown;
            _comboBox.DropDownClosed -= ComboBox_DropDownClosed;
            base.DisposeManagedResources();
        }

        #endregion
    }

    /// <summary>
    /// The drop-down list element of a grid cell editor.
    /// </summary>
    public class RadDropDownListEditorElement : RadDropDownListElement
    {
        internal event EventHandler EditorValueChanged;

        protected override void OnSelectionChanged()
        {
            EditorValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnTextChanged()
        {
            if (DropDownStyle == RadDropDownStyle.DropDown && SelectedItem == null)
            {
                EditorValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Why a popup closed.
    /// </summary>
    public enum RadPopupCloseReason
    {
        CloseCalled
    }

    /// <summary>
    /// A popup closed.
    /// </summary>
    public class RadPopupClosedEventArgs : EventArgs
    {
        public RadPopupClosedEventArgs(RadPopupCloseReason closeReason)
        {
            CloseReason = closeReason;
        }

        public RadPopupCloseReason CloseReason { get; private set; }
    }

    public delegate void RadPopupClosedEventHandler(object sender, RadPopupClosedEventArgs args);
}
