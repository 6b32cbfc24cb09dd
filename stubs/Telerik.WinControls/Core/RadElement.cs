// Stands in for Telerik WinControls (no registry serves it): the base of the element tree that controls expose for styling.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// An element of a control: a holder of layout and appearance properties, with children, that the
    /// owning Windows Forms control reads when it paints or lays out the part the element stands for.
    /// </summary>
    public class RadElement : IDisposable
    {
        #region Properties declared

        public static RadProperty VisibilityProperty = RadProperty.Register("Visibility", typeof(ElementVisibility), typeof(RadElement), ElementVisibility.Visible);
        public static RadProperty ForeColorProperty = RadProperty.Register("ForeColor", typeof(Color), typeof(RadElement), Color.Empty);
        public static RadProperty BackColorProperty = RadProperty.Register("BackColor", typeof(Color), typeof(RadElement), Color.Empty);
        public static RadProperty FontProperty = RadProperty.Register("Font", typeof(Font), typeof(RadElement), null);
        public static RadProperty ImageProperty = RadProperty.Register("Image", typeof(Image), typeof(RadElement), null);
        public static RadProperty TextProperty = RadProperty.Register("Text", typeof(string), typeof(RadElement), string.Empty);
        public static RadProperty EnabledProperty = RadProperty.Register("Enabled", typeof(bool), typeof(RadElement), true);

        #endregion

        #region Fields

        private readonly Dictionary<RadProperty, object> _values = new Dictionary<RadProperty, object>();
        private RadElementCollection _children;
        private RadElementTree _elementTree;
        private int _layoutSuspendCount;

        #endregion

        #region Constructor & dispose

        public RadElement()
        {
            _children = new RadElementCollection(this);
            InitializeFields();
            CreateChildElements();
        }

        /// <summary>Sets the field values of a new element (called from the constructor).</summary>
        protected virtual void InitializeFields()
        {
        }

        /// <summary>Builds the child elements of a new element (called from the constructor).</summary>
        protected virtual void CreateChildElements()
        {
        }

        /// <summary>Releases what the element holds.</summary>
        protected virtual void DisposeManagedResources()
        {
        }

        /// <summary>Disposes the element and its children.</summary>
        protected virtual void PerformDispose(bool disposing)
        {
            if (disposing)
            {
                DisposeManagedResources();
                foreach (RadElement child in _children.ToArray())
                {
                    child.Dispose();
                }
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }
            Disposing?.Invoke(this, EventArgs.Empty);
            PerformDispose(true);
            IsDisposed = true;
            Disposed?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Events

        public event RadPropertyChangedEventHandler RadPropertyChanged;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event EventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event EventHandler Disposing;
        public event EventHandler Disposed;

        #endregion

        #region Property values

        /// <summary>Gets the current value of a property (the default when none was set).</summary>
        public object GetValue(RadProperty property)
        {
            object value;
            return _values.TryGetValue(property, out value) ? value : property.DefaultValue;
        }

        /// <summary>Sets the local value of a property and raises RadPropertyChanged when it changes.</summary>
        public void SetValue(RadProperty property, object value)
        {
            object oldValue = GetValue(property);
            _values[property] = value;
            if (!Equals(oldValue, value))
            {
                OnPropertyChanged(new RadPropertyChangedEventArgs(property, oldValue, value));
            }
        }

        /// <summary>Clears the local value of a property, going back to its default.</summary>
        public void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            if ((flags & ValueResetFlags.Local) == 0 || !_values.ContainsKey(property))
            {
                return;
            }
            object oldValue = GetValue(property);
            _values.Remove(property);
            if (!Equals(oldValue, property.DefaultValue))
            {
                OnPropertyChanged(new RadPropertyChangedEventArgs(property, oldValue, property.DefaultValue));
            }
        }

        /// <summary>Clears the local value of a property.</summary>
        public void ResetValue(RadProperty property)
        {
            ResetValue(property, ValueResetFlags.Local);
        }

        protected virtual void OnPropertyChanged(RadPropertyChangedEventArgs e)
        {
            RadPropertyChanged?.Invoke(this, e);
            NotifyTreeOwner();
        }

        /// <summary>Tells the owning control that the element (or its children) changed.</summary>
        internal void NotifyTreeOwner()
        {
            RadElementTree tree = ElementTree;
            IElementTreeOwner owner = tree != null ? tree.Control as IElementTreeOwner : null;
            if (owner != null)
            {
                owner.OnElementChanged(this);
            }
            else if (tree != null && tree.Control != null && !tree.Control.IsDisposed)
            {
                tree.Control.Invalidate();
            }
        }

        #endregion

        #region Tree

        /// <summary>The element that holds this one.</summary>
        public RadElement Parent { get; internal set; }

        /// <summary>The child elements.</summary>
        public RadElementCollection Children
        {
            get { return _children; }
        }

        /// <summary>The tree (and so the control) the element belongs to.</summary>
        public RadElementTree ElementTree
        {
            get
            {
                if (_elementTree != null)
                {
                    return _elementTree;
                }
                return Parent != null ? Parent.ElementTree : null;
            }
            internal set { _elementTree = value; }
        }

        /// <summary>Whether the element was disposed.</summary>
        public bool IsDisposed { get; private set; }

        #endregion

        #region Appearance and layout

        public ElementVisibility Visibility
        {
            get { return (ElementVisibility)GetValue(VisibilityProperty); }
            set { SetValue(VisibilityProperty, value); }
        }

        public virtual string Text
        {
            get { return (string)GetValue(TextProperty) ?? string.Empty; }
            set { SetValue(TextProperty, value); }
        }

        public virtual Color ForeColor
        {
            get { return (Color)GetValue(ForeColorProperty); }
            set { SetValue(ForeColorProperty, value); }
        }

        public virtual Color BackColor
        {
            get { return (Color)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        /// <summary>The element's font; without one of its own, the font of its control (as the real element inherits it).</summary>
        public virtual Font Font
        {
            get { return (Font)GetValue(FontProperty) ?? (ElementTree != null && ElementTree.Control != null ? ElementTree.Control.Font : null); }
            set { SetValue(FontProperty, value); }
        }

        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value); }
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public string AccessibleName { get; set; }
        public string AccessibleDescription { get; set; }
        public virtual string ToolTipText { get; set; }
        public bool StretchHorizontally { get; set; } = true;
        public bool StretchVertically { get; set; } = true;
        public Padding Margin { get; set; }
        public Padding Padding { get; set; }
        public virtual Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public ContentAlignment Alignment { get; set; }
        public float AngleTransform { get; set; }
        public bool FlipText { get; set; }
        public Orientation TextOrientation { get; set; }
        public bool AutoSize { get; set; } = true;
        public bool Capture { get; set; }

        /// <summary>The size the element asked for at its last measure.</summary>
        public SizeF DesiredSize { get; protected set; }

        /// <summary>The bounds of the element in the control (set by the designer for root elements).</summary>
        public Rectangle ControlBounds { get; set; }

        /// <summary>The bounds given at the last arrange.</summary>
        public Rectangle Bounds { get; set; }

        /// <summary>The bounds in the coordinates of the owning control.</summary>
        public virtual Rectangle ControlBoundingRectangle
        {
            get { return Bounds; }
        }

        /// <summary>The type whose theme settings the element takes.</summary>
        protected virtual Type ThemeEffectiveType
        {
            get { return GetType(); }
        }

        #endregion

        #region Layout

        public void SuspendLayout()
        {
            _layoutSuspendCount++;
        }

        public void SuspendLayout(bool recursive)
        {
            SuspendLayout();
        }

        public void ResumeLayout(bool performLayout)
        {
            if (_layoutSuspendCount > 0)
            {
                _layoutSuspendCount--;
            }
            if (performLayout && _layoutSuspendCount == 0)
            {
                Invalidate();
            }
        }

        public void ResumeLayout(bool recursive, bool performLayout)
        {
            ResumeLayout(performLayout);
        }

        /// <summary>Works out the size the element wants.</summary>
        public void Measure(SizeF availableSize)
        {
            DesiredSize = MeasureOverride(availableSize);
        }

        protected virtual SizeF MeasureOverride(SizeF availableSize)
        {
            SizeF size = Size.IsEmpty ? new SizeF(20, 20) : new SizeF(Size.Width, Size.Height);
            return new SizeF(Math.Min(size.Width, availableSize.Width), Math.Min(size.Height, availableSize.Height));
        }

        /// <summary>Places the element.</summary>
        public void Arrange(RectangleF finalRect)
        {
            if (DesiredSize.IsEmpty)
            {
                Measure(finalRect.Size);
            }
            Bounds = Rectangle.Round(finalRect);
            ArrangeOverride(finalRect.Size);
        }

        protected virtual SizeF ArrangeOverride(SizeF finalSize)
        {
            foreach (RadElement child in _children)
            {
                child.Arrange(new RectangleF(PointF.Empty, finalSize));
            }
            return finalSize;
        }

        /// <summary>The area inside the padding.</summary>
        public virtual RectangleF GetClientRectangle(SizeF finalSize)
        {
            return new RectangleF(Padding.Left, Padding.Top,
                Math.Max(0, finalSize.Width - Padding.Horizontal), Math.Max(0, finalSize.Height - Padding.Vertical));
        }

        public void InvalidateMeasure()
        {
            Invalidate();
        }

        public void InvalidateMeasure(bool recursive)
        {
            Invalidate();
        }

        /// <summary>Asks the owning control to repaint.</summary>
        public void Invalidate()
        {
            RadElementTree tree = ElementTree;
            if (tree == null || tree.Control == null || tree.Control.IsDisposed)
            {
                return;
            }
            IElementTreeOwner owner = tree.Control as IElementTreeOwner;
            if (owner != null)
            {
                owner.OnElementInvalidated(this);
            }
            else
            {
                tree.Control.Invalidate();
            }
        }

        public void UpdateLayout()
        {
            Invalidate();
        }

        #endregion

        #region Raising the input events

        /// <summary>Raises Click, as the owning control does when the element is clicked.</summary>
        public void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs e)
        {
            Click?.Invoke(this, e);
        }

        protected internal virtual void OnDoubleClick(EventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }

        protected internal virtual void OnMouseMove(MouseEventArgs e)
        {
            MouseMove?.Invoke(this, e);
        }

        protected internal virtual void OnMouseDown(MouseEventArgs e)
        {
            MouseDown?.Invoke(this, e);
        }

        protected internal virtual void OnMouseUp(MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }

        protected internal virtual void OnMouseEnter(EventArgs e)
        {
            MouseEnter?.Invoke(this, e);
        }

        protected internal virtual void OnMouseLeave(EventArgs e)
        {
            MouseLeave?.Invoke(this, e);
        }

        #endregion
    }
}
