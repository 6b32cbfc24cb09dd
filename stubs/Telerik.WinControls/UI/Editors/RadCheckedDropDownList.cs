// Stands in for Telerik WinControls (no registry serves it): RadCheckedDropDownList, a drop-down of check boxes on a Windows Forms CheckedListBox.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An item's check state changed.
    /// </summary>
    public class RadCheckedListDataItemEventArgs : EventArgs
    {
        public RadCheckedListDataItemEventArgs(RadCheckedListDataItem item)
        {
            Item = item;
        }

        public RadCheckedListDataItem Item { get; private set; }
    }

    public delegate void RadCheckedListDataItemEventHandler(object sender, RadCheckedListDataItemEventArgs e);

    /// <summary>
    /// A drop-down list of check boxes: items from a data source (DisplayMember shown, ValueMember as value,
    /// CheckedMember bound to the check state); the box shows the checked items' texts.
    /// </summary>
    public class RadCheckedDropDownList : RadControl
    {
        #region Fields

        private readonly TextBox _textBox;
        private readonly Button _button;
        private readonly CheckedListBox _list;
        private readonly ToolStripDropDown _dropDown;
        private readonly List<RadCheckedListDataItem> _items = new List<RadCheckedListDataItem>();
        private object _dataSource;
        private string _displayMember = string.Empty;
        private string _valueMember = string.Empty;
        private string _checkedMember = string.Empty;
        private bool _loading;

        #endregion

        #region Constructor

        public RadCheckedDropDownList()
        {
            _textBox = new TextBox { ReadOnly = true, Dock = DockStyle.Fill, BackColor = SystemColors.Window };
            _button = new Button { Dock = DockStyle.Right, Width = 18, FlatStyle = FlatStyle.Flat, TabStop = false };
            _button.Paint += (sender, e) => ControlPaint.DrawComboButton(e.Graphics, _button.ClientRectangle, ButtonState.Flat);
            _button.Click += (sender, e) => ShowDropDown();
            _textBox.Click += (sender, e) => ShowDropDown();
            Controls.Add(_textBox);
            Controls.Add(_button);
            _list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None, IntegralHeight = false };
            _list.ItemCheck += List_ItemCheck;
            _dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoSize = false };
            _dropDown.Items.Add(new ToolStripControlHost(_list) { Padding = Padding.Empty, Margin = Padding.Empty, AutoSize = false, ControlAlign = ContentAlignment.TopLeft });
            Size = new Size(150, 20);
        }

        #endregion

        #region Events

        public event RadCheckedListDataItemEventHandler ItemCheckedChanged;

        #endregion

        #region Properties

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

        /// <summary>The bool property of the data items that holds the check state.</summary>
        public string CheckedMember
        {
            get { return _checkedMember; }
            set
            {
                _checkedMember = value ?? string.Empty;
                LoadItems();
            }
        }

        [Browsable(false)]
        public IList<RadCheckedListDataItem> Items
        {
            // Items added to this list directly are not put into the drop-down's CheckedListBox,
            // so they are never shown or checkable; only LoadItems, run by setting DataSource or a
            // member, fills both. In Telerik, adding to Items shows the item in the list.
            get { return _items; }
        }

        [Browsable(false)]
        public IList<RadCheckedListDataItem> CheckedItems
        {
            get { return _items.Where(entry => entry.Checked).ToList(); }
        }

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value ?? string.Empty; }
        }

        #endregion

        #region Methods

        private void LoadItems()
        {
            _loading = true;
            try
            {
                _items.Clear();
                _list.Items.Clear();
                IEnumerable source = ListBindingHelper.GetList(_dataSource) as IEnumerable;
                if (source != null)
                {
                    PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(_dataSource);
                    PropertyDescriptor display = string.IsNullOrEmpty(_displayMember) ? null : properties.Find(_displayMember, true);
                    PropertyDescriptor value = string.IsNullOrEmpty(_valueMember) ? null : properties.Find(_valueMember, true);
                    PropertyDescriptor check = string.IsNullOrEmpty(_checkedMember) ? null : properties.Find(_checkedMember, true);
                    foreach (object entry in source)
                    {
                        RadCheckedListDataItem item = new RadCheckedListDataItem(Convert.ToString(display != null ? display.GetValue(entry) : entry))
                        {
                            Value = value != null ? value.GetValue(entry) : entry,
                            DataBoundItem = entry,
                            Checked = check != null && check.GetValue(entry) is bool && (bool)check.GetValue(entry)
                        };
                        _items.Add(item);
                        _list.Items.Add(item, item.Checked);
                    }
                }
            }
            finally
            {
                _loading = false;
            }
            UpdateText();
        }

        private void List_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_loading || e.Index < 0 || e.Index >= _items.Count)
            {
                return;
            }
            RadCheckedListDataItem item = _items[e.Index];
            item.Checked = e.NewValue == CheckState.Checked;
            if (!string.IsNullOrEmpty(_checkedMember) && item.DataBoundItem != null)
            {
                PropertyDescriptor check = TypeDescriptor.GetProperties(item.DataBoundItem).Find(_checkedMember, true);
                if (check != null && !check.IsReadOnly)
                {
                    check.SetValue(item.DataBoundItem, item.Checked);
                }
            }
            UpdateText();
            ItemCheckedChanged?.Invoke(this, new RadCheckedListDataItemEventArgs(item));
        }

        private void UpdateText()
        {
            // This stub shows the checked items as one read-only string joined with "; ". Telerik
            // shows them as tokens in an editable area.
            _textBox.Text = string.Join("; ", _items.Where(entry => entry.Checked).Select(entry => entry.Text));
        }

        /// <summary>Opens the list under the box.</summary>
        public void ShowDropDown()
        {
            _dropDown.Font = Font;
            int height = Math.Min(12, Math.Max(1, _items.Count)) * _list.ItemHeight + 6;
            Size size = new Size(Math.Max(Width, 120), height);
            _list.Size = size;
            _dropDown.Items[0].Size = size;
            _dropDown.Size = size;
            _dropDown.Show(this, new Point(0, Height));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _dropDown.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
