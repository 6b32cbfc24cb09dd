// Stands in for Telerik WinControls (no registry serves it): small elements: image button, scroll bar, stack layout, separator.
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button showing an image; the owner raises Click when it is clicked.
    /// </summary>
    public class RadImageButtonElement : LightVisualElement
    {
        public bool ShowBorder { get; set; } = true;

        /// <summary>Draws the image in the bounds.</summary>
        internal void Paint(Graphics graphics, Rectangle bounds)
        {
            Image image = Image;
            if (image == null)
            {
                return;
            }
            Rectangle target = new Rectangle(bounds.Left + (bounds.Width - image.Width) / 2, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
            graphics.DrawImage(image, target);
            Bounds = target;
            if (ShowBorder)
            {
                ControlPaint.DrawBorder3D(graphics, target);
            }
        }
    }

    /// <summary>
    /// A scroll bar of a control: reads and sets the control's scroll position, raises ValueChanged when it moves.
    /// </summary>
    public class RadScrollBarElement : LightVisualElement
    {
        private readonly Func<int> _getValue;
        private readonly Action<int> _setValue;
        private readonly Func<int> _getMaximum;

        public RadScrollBarElement()
            : this(null, null, null)
        {
        }

        internal RadScrollBarElement(Func<int> getValue, Action<int> setValue, Func<int> getMaximum)
        {
            _getValue = getValue;
            _setValue = setValue;
            _getMaximum = getMaximum;
            Visibility = ElementVisibility.Collapsed;
        }

        public event EventHandler ValueChanged;
        public event ScrollEventHandler Scroll;

        /// <summary>The scroll position.</summary>
        public int Value
        {
            get { return _getValue != null ? _getValue() : 0; }
            set
            {
                if (_setValue != null)
                {
                    _setValue(Math.Max(Minimum, Math.Min(Maximum, value)));
                }
            }
        }

        public int Minimum { get; set; }

        public int Maximum
        {
            get { return _getMaximum != null ? _getMaximum() : 100; }
            set { }
        }


        internal void RaiseValueChanged(ScrollEventArgs e)
        {
            if (e != null)
            {
                Scroll?.Invoke(this, e);
            }
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void SetDesiredWidth(int width)
        {
            DesiredSize = new SizeF(width, width);
        }
    }

    /// <summary>
    /// Lays its children out in a row or a column.
    /// </summary>
    public class StackLayoutElement : LightVisualElement
    {
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }

    /// <summary>
    /// A separator line (two lines for a raised look).
    /// </summary>
    public class SeparatorElement : LightVisualElement
    {
        public SeparatorElement()
        {
            Line1 = new LinePrimitive();
            Line2 = new LinePrimitive();
            Children.Add(Line1);
            Children.Add(Line2);
        }

        public LinePrimitive Line1 { get; private set; }
        public LinePrimitive Line2 { get; private set; }
        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }
}
