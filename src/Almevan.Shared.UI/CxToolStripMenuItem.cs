/*
 * Lets a WinForms menu item take part in data binding, which ToolStripMenuItem does not support on
 * its own. Both the binding context and the bindings collection are created lazily on first read,
 * so neither getter returns null; assigning null to BindingContext only makes the next read create
 * a fresh one.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public class CxToolStripMenuItem : ToolStripMenuItem, IBindableComponent
    {
        #region IBindableComponent Members

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get
            {
                return _bindingContext ?? (_bindingContext = new BindingContext());
            }
            set
            {
                _bindingContext = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ControlBindingsCollection DataBindings
        {
            // The collection is built with this item as its owner, so bindings added here target
            // this item's properties.
            get { return _dataBindings ?? (_dataBindings = new ControlBindingsCollection(this)); }
        }
        
        #endregion

        #region Attributes

        private BindingContext _bindingContext;

        private ControlBindingsCollection _dataBindings;

        #endregion        
    }
}
