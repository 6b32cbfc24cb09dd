// Stands in for Telerik WinControls (no registry serves it): the base of the cell editors, each on a Windows Forms control.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// An editor: takes a value, lets the user change it in a Windows Forms control, and gives it back.
    /// </summary>
    public interface IInputEditor
    {
        object Value { get; set; }
        event EventHandler ValueChanged;
        void Initialize(object owner, object value);
        void BeginEdit();
        bool EndEdit();
        bool Validate();
    }

    /// <summary>
    /// An element that shows a Windows Forms control.
    /// </summary>
    public interface IControlHostElement
    {
        Control HostedControl { get; }
    }

    /// <summary>
    /// The base of the editors: holds the editor element (which owns the Windows Forms control), the
    /// owner (the cell element being edited) and raises ValueChanged when the user changes the value.
    /// </summary>
    public abstract class BaseInputEditor : IInputEditor, IDisposable
    {
        #region Fields

        private RadElement _editorElement;
        private int _suppressCount;

        #endregion

        #region Events

        public event EventHandler ValueChanged;

        #endregion

        #region Properties

        /// <summary>The element of the editor (made on first use).</summary>
        public RadElement EditorElement
        {
            get
            {
                if (_editorElement == null)
                {
                    _editorElement = CreateEditorElement();
                    AttachControlEvents();
                }
                return _editorElement;
            }
        }

        /// <summary>The element being edited (a grid cell element).</summary>
        public RadElement OwnerElement { get; internal set; }

        /// <summary>The value of the editor.</summary>
        public abstract object Value { get; set; }

        /// <summary>The value type the editor edits.</summary>
        public virtual Type DataType
        {
            get { return typeof(string); }
        }

        /// <summary>The Windows Forms control the user edits in.</summary>
        public Control HostedControl
        {
            get
            {
                IControlHostElement host = EditorElement as IControlHostElement;
                return host != null ? host.HostedControl : null;
            }
        }

        #endregion

        #region Methods

        /// <summary>Makes the editor element.</summary>
        protected abstract RadElement CreateEditorElement();

        /// <summary>Subscribes to the control's change events to raise ValueChanged.</summary>
        protected virtual void AttachControlEvents()
        {
        }

        /// <summary>Gives the editor its owner and starting value.</summary>
        public virtual void Initialize(object owner, object value)
        {
            OwnerElement = owner as RadElement;
            _suppressCount++;
            try
            {
                Value = value;
            }
            finally
            {
                _suppressCount--;
            }
        }

        /// <summary>Raises no ValueChanged until EndInit (while the grid's CellEditorInitialized handlers set the editor up).</summary>
        public void BeginInit()
        {
            _suppressCount++;
        }

        public void EndInit()
        {
            _suppressCount--;
        }

        public virtual void BeginEdit()
        {
        }

        public virtual bool EndEdit()
        {
            return true;
        }

        public virtual bool Validate()
        {
            return true;
        }

        /// <summary>Raises ValueChanged (not while Initialize sets the starting value).</summary>
        protected void OnValueChanged()
        {
            if (_suppressCount > 0)
            {
                return;
            }
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && _editorElement != null)
            {
                Control control = HostedControl;
                _editorElement.Dispose();
                if (control != null && !control.IsDisposed)
                {
                    control.Dispose();
                }
                _editorElement = null;
            }
        }

        #endregion
    }
}
