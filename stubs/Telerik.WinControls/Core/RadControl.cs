// Stands in for Telerik WinControls (no registry serves it): the base of the themed controls, on System.Windows.Forms.Control.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// A Windows Forms control with a theme name, an element tree, tool-tip text requests and batched updates.
    /// </summary>
    public class RadControl : UserControl, ISupportInitialize, INotifyPropertyChanged
    {
        #region Fields

        private RadElementTree _elementTree;
        private string _themeName = string.Empty;
        private string _themeClassName;
        private int _updateCount;
        private bool _loaded;

        #endregion

        #region Constructor

        public RadControl()
        {
            _elementTree = new RadElementTree(this);
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        public event ToolTipTextNeededEventHandler ToolTipTextNeeded;

        #endregion

        #region Properties

        /// <summary>The theme the control is drawn with (kept; the stand-in draws the Windows Forms look).</summary>
        [DefaultValue("")]
        public virtual string ThemeName
        {
            get { return _themeName; }
            set { _themeName = value ?? string.Empty; }
        }

        /// <summary>The class name the theme is looked up under.</summary>
        public virtual string ThemeClassName
        {
            get { return _themeClassName ?? GetType().FullName; }
            set { _themeClassName = value; }
        }

        /// <summary>The element tree of the control.</summary>
        [Browsable(false)]
        public RadElementTree ElementTree
        {
            get { return _elementTree; }
        }

        /// <summary>The root element of the control.</summary>
        [Browsable(false)]
        public RootRadElement RootElement
        {
            get { return _elementTree.RootElement; }
        }

        /// <summary>The control's behaviour (tool tips).</summary>
        [Browsable(false)]
        public ComponentBehavior Behavior
        {
            get { return _elementTree.ComponentTreeHandler.Behavior; }
        }

        /// <summary>Whether an update batch is open.</summary>
        [Browsable(false)]
        public bool IsUpdating
        {
            get { return _updateCount > 0; }
        }

        public bool EnableGestures { get; set; }

        #endregion

        #region Methods

        public virtual void BeginInit()
        {
        }

        public virtual void EndInit()
        {
        }

        /// <summary>A child element of the root element (index 0 is the control's main element).</summary>
        public RadElement GetChildAt(int index)
        {
            return index >= 0 && index < RootElement.Children.Count ? RootElement.Children[index] : null;
        }

        /// <summary>Opens an update batch: the control does not repaint until the matching EndUpdate.</summary>
        public virtual void BeginUpdate()
        {
            if (_updateCount++ == 0)
            {
                SuspendLayout();
            }
        }

        /// <summary>Closes an update batch and repaints.</summary>
        public virtual void EndUpdate()
        {
            if (_updateCount > 0 && --_updateCount == 0)
            {
                ResumeLayout(true);
                OnUpdateEnded();
                Invalidate(true);
            }
        }

        /// <summary>Called when the last update batch closes.</summary>
        protected virtual void OnUpdateEnded()
        {
        }

        /// <summary>Raises PropertyChanged.</summary>
        protected virtual void OnNotifyPropertyChanged(string propertyName)
        {
            OnNotifyPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnNotifyPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        /// <summary>Asks the ToolTipTextNeeded handlers for a tool-tip text.</summary>
        protected virtual void OnToolTipTextNeeded(object sender, ToolTipTextNeededEventArgs e)
        {
            ToolTipTextNeeded?.Invoke(sender, e);
        }

        /// <summary>Shows the tool tip for a part of the control, asking the handlers for its text.</summary>
        protected void ShowToolTipFor(object item, string defaultText, Control target)
        {
            ToolTip toolTip = Behavior.ToolTip;
            ToolTipTextNeededEventArgs args = new ToolTipTextNeededEventArgs(toolTip, defaultText) { Item = item };
            OnToolTipTextNeeded(item ?? this, args);
            target = target ?? this;
            if (string.IsNullOrEmpty(args.ToolTipText))
            {
                toolTip.SetToolTip(target, null);
            }
            else if (toolTip.GetToolTip(target) != args.ToolTipText)
            {
                toolTip.SetToolTip(target, args.ToolTipText);
            }
        }

        /// <summary>Called once, when the control is first created, with its size.</summary>
        protected virtual void OnLoad(Size desiredSize)
        {
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!_loaded)
            {
                _loaded = true;
                OnLoad(Size);
            }
        }

        #endregion
    }
}
