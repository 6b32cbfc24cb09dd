// Stands in for Telerik WinControls (no registry serves it): the text cell editors and their elements, on a Windows Forms TextBox.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A text box element: owns a TextBox and its border.
    /// </summary>
    public class RadTextBoxElement : LightVisualElement, IControlHostElement
    {
        private readonly TextBox _textBox;

        public RadTextBoxElement()
            : this(new TextBox())
        {
        }

        internal RadTextBoxElement(TextBox textBox)
        {
            _textBox = textBox;
            Border = new BorderPrimitive();
            Border.RadPropertyChanged += Border_RadPropertyChanged;
            Children.Add(Border);
        }

        /// <summary>The TextBox edited in.</summary>
        public Control HostedControl
        {
            get { return _textBox; }
        }

        /// <summary>The TextBox edited in.</summary>
        public TextBox TextBoxItem
        {
            get { return _textBox; }
        }

        /// <summary>The border; a red fore colour with SingleBorder marks an invalid value.</summary>
        public BorderPrimitive Border { get; private set; }

        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value ?? string.Empty; }
        }

        public override string ToolTipText { get; set; }

        public int MaxLength
        {
            get { return _textBox.MaxLength; }
            set { _textBox.MaxLength = value <= 0 ? 32767 : value; }
        }

        public bool ReadOnly
        {
            get { return _textBox.ReadOnly; }
            set { _textBox.ReadOnly = value; }
        }

        public bool Multiline
        {
            get { return _textBox.Multiline; }
            set { _textBox.Multiline = value; }
        }

        public string NullText { get; set; }

        private void Border_RadPropertyChanged(object sender, RadPropertyChangedEventArgs e)
        {
            Control host = _textBox.Parent;
            if (host != null)
            {
                host.Invalidate();
            }
        }
    }

    /// <summary>
    /// The text box element of RadTextBoxControl and of its cell editor: a TextBox that suggests the
    /// AutoCompleteItems as the user types.
    /// </summary>
    public class RadTextBoxControlElement : RadTextBoxElement
    {
        private readonly RadListDataItemCollection _autoCompleteItems = new RadListDataItemCollection();
        private readonly RadTextBoxAutoCompleteDropDown _autoCompleteDropDown = new RadTextBoxAutoCompleteDropDown();

        public RadTextBoxControlElement()
        {
            _autoCompleteItems.CollectionChanged += AutoCompleteItems_CollectionChanged;
        }

        /// <summary>The texts suggested.</summary>
        public RadListDataItemCollection AutoCompleteItems
        {
            get { return _autoCompleteItems; }
        }

        /// <summary>The list of suggestions.</summary>
        public RadTextBoxAutoCompleteDropDown AutoCompleteDropDown
        {
            get { return _autoCompleteDropDown; }
        }

        /// <summary>How the suggestions are offered.</summary>
        public AutoCompleteMode AutoCompleteMode
        {
            get { return TextBoxItem.AutoCompleteMode; }
            set
            {
                TextBoxItem.AutoCompleteMode = value;
                TextBoxItem.AutoCompleteSource = value == AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.CustomSource;
            }
        }

        /// <summary>The size of the text box.</summary>
        public new Size Size
        {
            get { return TextBoxItem.Size; }
            set { TextBoxItem.Size = value; }
        }

        private void AutoCompleteItems_CollectionChanged(object sender, EventArgs e)
        {
            AutoCompleteStringCollection source = new AutoCompleteStringCollection();
            source.AddRange(_autoCompleteItems.Select(entry => entry.Text).Where(entry => entry != null).ToArray());
            TextBoxItem.AutoCompleteCustomSource = source;
        }
    }

    /// <summary>
    /// The element of the plain text cell editor.
    /// </summary>
    public class RadTextBoxEditorElement : RadTextBoxElement
    {
    }

    /// <summary>
    /// Edits a cell as text in a TextBox.
    /// </summary>
    public class RadTextBoxEditor : BaseInputEditor
    {
        public override object Value
        {
            get { return ((RadTextBoxElement)EditorElement).Text; }
            set { ((RadTextBoxElement)EditorElement).Text = value != null ? Convert.ToString(value) : string.Empty; }
        }

        public int MaxLength
        {
            get { return ((RadTextBoxElement)EditorElement).MaxLength; }
            set { ((RadTextBoxElement)EditorElement).MaxLength = value; }
        }

        protected override RadElement CreateEditorElement()
        {
            return new RadTextBoxEditorElement();
        }

        protected override void AttachControlEvents()
        {
            HostedControl.TextChanged += (sender, e) => OnValueChanged();
        }
    }

    /// <summary>
    /// Edits a cell as text in a TextBox that suggests its AutoCompleteItems.
    /// </summary>
    public class RadTextBoxControlEditor : BaseInputEditor
    {
        public override object Value
        {
            get { return ((RadTextBoxControlElement)EditorElement).Text; }
            set { ((RadTextBoxControlElement)EditorElement).Text = value != null ? Convert.ToString(value) : string.Empty; }
        }

        protected override RadElement CreateEditorElement()
        {
            return new RadTextBoxControlElement { AutoCompleteMode = AutoCompleteMode.Suggest };
        }

        protected override void AttachControlEvents()
        {
            HostedControl.TextChanged += (sender, e) => OnValueChanged();
        }
    }

    /// <summary>
    /// How a popup sizes itself.
    /// </summary>
    public enum SizingMode
    {
        None,
        RightBottom
    }

    /// <summary>
    /// The base of popups.
    /// </summary>
    public class RadPopupControlBase
    {
        /// <summary>The size of the popup.</summary>
        public Size Size { get; set; }

        /// <summary>Whether the user may resize it.</summary>
        public SizingMode SizingMode { get; set; }
    }

    /// <summary>
    /// The popup of the text box suggestions.
    /// </summary>
    public class RadTextBoxAutoCompleteDropDown : RadPopupControlBase
    {
    }
}
