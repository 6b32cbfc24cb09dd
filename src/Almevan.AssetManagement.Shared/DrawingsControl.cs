/*
 * Relays mouse events from the toolbox's child diagram-item and dataflow controls to its own
 * public events, so a host can react without touching the children. The constructor hooks
 * MouseDown on each direct child of either kind and MouseEnter/MouseLeave on itemDataflow, then
 * turns dataflow creation on. ReadOnly and CanCreateDataflow both pass their value down to the
 * children and attach or detach the same MouseDown relay handlers. The dataflow MouseDown relay
 * stays attached only while the toolbox is writable and dataflow creation is allowed. Dispose
 * detaches the relays before releasing the designer components.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.AssetManagement.Shared
{
    public partial class DrawingsControl : Almevan.Shared.UI.Toolbox
    {
        private bool _readOnly;
        private bool _canCreateDataflow;

        public DrawingsControl()
        {
            InitializeComponent();

            // Only direct children are scanned, so controls nested inside a container child get no
            // relay.
            foreach (Control control in this.Controls)
            {
                if (control is DiagramItemControl)
                {
                    control.MouseDown += new MouseEventHandler(DiagramItemControl_MouseDown);
                }
                else if (control is DataflowControl)
                {
                    control.MouseDown += new MouseEventHandler(DataflowControl_MouseDown);
                }
            }
            this.itemDataflow.MouseEnter += new EventHandler(DataflowControl_MouseEnter);
            this.itemDataflow.MouseLeave += new EventHandler(DataflowControl_MouseLeave);
            
            // The backing field starts false, so this assignment passes the change check. It
            // forwards the flag to the dataflow child and re-hooks its MouseDown without doubling
            // the subscription made in the loop above.
            this.CanCreateDataflow = true;
        }

        public event MouseEventHandler DiagramItem_MouseDown;
        private void DiagramItemControl_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnDiagramItem_MouseDown(sender, e);
        }

        public event MouseEventHandler Dataflow_MouseDown;
        private void DataflowControl_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnDataflow_MouseDown(sender, e);
        }

        public event EventHandler Dataflow_MouseEnter;
        private void DataflowControl_MouseEnter(object sender, EventArgs e)
        {
            this.OnDataflow_MouseEnter(sender, e);
        }

        public event EventHandler Dataflow_MouseLeave;
        private void DataflowControl_MouseLeave(object sender, EventArgs e)
        {
            this.OnDataflow_MouseLeave(sender, e);
        }

        public bool ReadOnly
        {
            get { return _readOnly; }
            set
            {
                // The change check stops repeated assignments of the same value from stacking
                // handlers. Each += of an equal delegate adds another invocation, so one click
                // would then raise the public event twice.
                if (_readOnly != value)
                {
                    // Disabling the toolbox blocks its input while read-only. The children also
                    // receive the flag directly below.
                    this.Enabled = !value;
                    this._readOnly = value;
                    this.Cursor = value ? Cursors.No : Cursors.Default;
                    foreach (Control control in this.Controls)
                    {
                        if (control is DiagramItemControl)
                        {
                            (control as DiagramItemControl).ReadOnly = value;
                            if (_readOnly)
                            {
                                control.MouseDown -= new MouseEventHandler(DiagramItemControl_MouseDown);
                            }
                            else
                            {
                                control.MouseDown += new MouseEventHandler(DiagramItemControl_MouseDown);
                            }
                        }
                        else if (control is DataflowControl)
                        {
                            (control as DataflowControl).ReadOnly = value;
                            if (_readOnly)
                            {
                                control.MouseDown -= new MouseEventHandler(DataflowControl_MouseDown);
                            }
                            else if (_canCreateDataflow)
                            {
                                // Leaving read-only re-attaches the dataflow relay only when
                                // creation is allowed. A toolbox with CanCreateDataflow false
                                // therefore stays silent on dataflow clicks.
                                control.MouseDown += new MouseEventHandler(DataflowControl_MouseDown);
                            }
                        }
                    }
                }
            }
        }

        public bool CanCreateDataflow
        {
            get { return _canCreateDataflow; }
            set
            {
                if (this._canCreateDataflow != value)
                {
                    this._canCreateDataflow = value;

                    // Takes the first DataflowControl among the direct children. If there is none,
                    // indexing the empty list throws ArgumentOutOfRangeException.
                    var dataflow = (from c in this.Controls.OfType<DataflowControl>() select c)
                                .ToList<DataflowControl>()[0];

                    dataflow.CanCreateDataflow = _canCreateDataflow;

                    if (!this._canCreateDataflow)
                    {
                        this.Cursor = Cursors.No;
                        dataflow.MouseDown -= new MouseEventHandler(DataflowControl_MouseDown);
                    }
                    else
                    {
                        this.Cursor = Cursors.Default;
                        // Removing a delegate that is not subscribed does nothing, so removing
                        // first leaves exactly one relay. For example, the constructor's loop hook
                        // followed by this remove-and-add pair still ends with a single
                        // subscription.
                        dataflow.MouseDown -= new MouseEventHandler(DataflowControl_MouseDown);
                        dataflow.MouseDown += new MouseEventHandler(DataflowControl_MouseDown);
                    }
                }
            }

        }

        /// <summary>
        /// Raises the event only when a subscriber exists, because invoking a null event would
        /// throw NullReferenceException. The three methods below follow the same pattern.
        /// </summary>
        private void OnDiagramItem_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.DiagramItem_MouseDown != null)
            {
                this.DiagramItem_MouseDown(sender, e);
            }
        }

        private void OnDataflow_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.Dataflow_MouseDown != null)
            {
                this.Dataflow_MouseDown(sender, e);
            }
        }

        private void OnDataflow_MouseEnter(object sender, EventArgs e)
        {
            if (this.Dataflow_MouseEnter != null)
            {
                this.Dataflow_MouseEnter(sender, e);
            }
        }

        private void OnDataflow_MouseLeave(object sender, EventArgs e)
        {
            if (this.Dataflow_MouseLeave != null)
            {
                this.Dataflow_MouseLeave(sender, e);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The children's event lists hold references to this toolbox's handlers, so those
            // handlers are detached before base disposal.
            foreach (Control control in this.Controls)
            {
                if (control is DiagramItemControl)
                {
                    control.MouseDown -= this.DiagramItem_MouseDown;
                }
                else if (control is DataflowControl)
                {
                    control.MouseDown -= new MouseEventHandler(DataflowControl_MouseDown);
                }
                
            }
            this.itemDataflow.MouseEnter -= new EventHandler(DataflowControl_MouseEnter);
            this.itemDataflow.MouseLeave -= new EventHandler(DataflowControl_MouseLeave);
            // When disposing is false, the call comes from the finalizer, and the managed
            // components container is left alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
