// Stands in for Telerik WinControls (no registry serves it): the element tree of a control and its root element.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls
{
    /// <summary>
    /// Links a control with its root element; finds the element under a point through the control.
    /// </summary>
    public class RadElementTree
    {
        private readonly Control _control;
        private readonly RootRadElement _rootElement;

        public RadElementTree(Control control)
        {
            _control = control;
            _rootElement = new RootRadElement();
            _rootElement.ElementTree = this;
            ComponentTreeHandler = new ComponentTreeHandler(control);
        }

        /// <summary>The control that owns the tree.</summary>
        public Control Control
        {
            get { return _control; }
        }

        /// <summary>The root element.</summary>
        public RootRadElement RootElement
        {
            get { return _rootElement; }
        }

        /// <summary>The control seen as the handler of the tree (tool tips, behaviour).</summary>
        public ComponentTreeHandler ComponentTreeHandler { get; private set; }

        /// <summary>
        /// The element under a point of the control; controls with parts (cells, nodes) answer with the part.
        /// </summary>
        public RadElement GetElementAtPoint(Point point)
        {
            IElementHitTester tester = _control as IElementHitTester;
            RadElement element = tester != null ? tester.HitTestElement(point) : null;
            return element ?? _rootElement;
        }
    }

    /// <summary>
    /// Implemented by controls that map a point to one of their part elements.
    /// </summary>
    internal interface IElementHitTester
    {
        RadElement HitTestElement(Point point);
    }

    /// <summary>
    /// Implemented by controls that show some of their elements and follow their changes.
    /// </summary>
    internal interface IElementTreeOwner
    {
        /// <summary>A property of the element (or its children) changed.</summary>
        void OnElementChanged(RadElement element);

        /// <summary>The element asks to be repainted.</summary>
        void OnElementInvalidated(RadElement element);
    }

    /// <summary>
    /// The control side of an element tree.
    /// </summary>
    public class ComponentTreeHandler
    {
        public ComponentTreeHandler(Control control)
        {
            Behavior = new ComponentBehavior(control);
        }

        /// <summary>The input behaviour of the control (its tool tip).</summary>
        public ComponentBehavior Behavior { get; private set; }
    }

    /// <summary>
    /// The input behaviour of a control: holds the tool tip that shows element tool-tip texts.
    /// </summary>
    public class ComponentBehavior
    {
        private readonly Control _control;
        private ToolTip _toolTip;

        public ComponentBehavior(Control control)
        {
            _control = control;
        }

        /// <summary>The tool tip of the control, made on first use.</summary>
        public ToolTip ToolTip
        {
            get
            {
                if (_toolTip == null)
                {
                    _toolTip = new ToolTip();
                }
                return _toolTip;
            }
        }
    }

    /// <summary>
    /// The root element of a control's element tree.
    /// </summary>
    public class RootRadElement : RadElement
    {
    }
}
