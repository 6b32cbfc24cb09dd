/*
 * Gives a TabControl design-time behaviour: Add Tab and Remove Tab verbs, and selecting a tab by
 * left-clicking its header on the design surface. Initialize stores the component as the
 * TabControl that every other member uses, and it skips the rest of its setup when the component
 * is not a TabControl. Each selection change is reported through RaiseComponentChanging and
 * RaiseComponentChanged on SelectedIndex. New tabs are created through IDesignerHost so that they
 * become designer components, and GetNewTabName picks a "tabPageN" name that is not yet taken.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.ComponentModel;

namespace Almevan.Shared.UI
{
    public class TabControlDesigner : ControlDesigner
    {
        /// <summary>
        /// Built on the first read of Verbs and then returned unchanged on every later read.
        /// </summary>
        private DesignerVerbCollection _verbs;
        private TabControl _tabControl;
        /// <summary>
        /// The Win32 left-button-down and double-click message identifiers.
        /// </summary>
        const int WM_LBUTTONDOWN = 0x0201;
        const int WM_LBUTTONDBLCLK = 0x203;

        public TabControlDesigner()
            : base()
        {
        }

        public override void Initialize(IComponent component)
        {
            _tabControl = component as TabControl;
            if (_tabControl == null)
            {
                // The error is shown and base.Initialize is skipped, so _tabControl stays null and
                // the other members have no control to act on.
                DisplayError(new ArgumentException("Tried to use the TabControlDesigner with a class that does not inherit from TabControl.", "component"));
            }
            else
            {
                base.Initialize(component);
                IComponentChangeService cs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
                if (cs != null)
                {
                    cs.ComponentRemoved += new ComponentEventHandler(ComponentRemoved);
                }
            }
        }

        public override DesignerVerbCollection Verbs
        {
            get
            {
                if (_verbs == null)
                {
                    _verbs = new DesignerVerbCollection();
                    _verbs.Add(new DesignerVerb("Add Tab", new EventHandler(AddTab)));
                    _verbs.Add(new DesignerVerb("Remove Tab", new EventHandler(RemoveTab)));
                }
                return _verbs;
            }
        }

        /// <summary>
        /// Intercepts left clicks aimed at the tab control's own window and selects the tab under
        /// the cursor.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            try
            {
                int x = 0;
                int y = 0;
                if (_tabControl.Created && m.HWnd == _tabControl.Handle)
                {
                    switch (m.Msg)
                    {
                        case WM_LBUTTONDOWN:
                            // LParam carries x in its low 16 bits and y in its high 16 bits.
                            // Shifting left then arithmetically right sign-extends the low word,
                            // so 0x00140032 gives x 50 and y 20, and a low word of 0xFFFB gives x
                            // -5.
                            x = ((int)m.LParam << 16) >> 16;
                            y = (int)m.LParam >> 16;
                            int selectedIndex = _tabControl.SelectedIndex;
                            TabPage selectedTab = _tabControl.SelectedTab;
                            // Each tab's header rectangle is tested in client coordinates, the
                            // same space as the click position; the first hit wins and ends the
                            // loop.
                            for (int i = 0; i < _tabControl.Controls.Count; i++)
                            {
                                Rectangle rect = _tabControl.GetTabRect(i);
                                if (rect.Contains(x, y))
                                {
                                    _tabControl.SelectedIndex = i;
                                    // The change is reported with its old and new index so the
                                    // designer records the new SelectedIndex.
                                    RaiseComponentChanging(TypeDescriptor.GetProperties(Control)["SelectedIndex"]);
                                    RaiseComponentChanged(TypeDescriptor.GetProperties(Control)["SelectedIndex"], selectedIndex, i);
                                    break;
                                }
                            }
                            break;
                        case WM_LBUTTONDBLCLK:
                            x = ((int)m.LParam << 16) >> 16;
                            y = (int)m.LParam >> 16;
                            break;
                    }
                }
            }
            // Any exceptions here will interfere with the designer
            catch {}
            finally
            {
                // The base designer always receives the message, even after a tab was selected or
                // an exception was swallowed, so its own mouse handling still runs.
                base.WndProc(ref m);
            }
        }

        /// <summary>
        /// The override does nothing, replacing the base designer's default action for this
        /// control.
        /// </summary>
        public override void DoDefaultAction()
        {
        }

        private void ComponentRemoved(object sender, ComponentEventArgs cea)
        {
        }

        private void AddTab(object sender, EventArgs ea)
        {
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (host != null)
            {
                int selectedIndex = _tabControl.SelectedIndex;
                string tabName = GetNewTabName();
                // The name returned by GetNewTabName is used both as the component name and as the
                // tab's caption.
                TabPage newTab = host.CreateComponent(typeof(TabPage), tabName) as TabPage;
                newTab.Text = tabName;
                _tabControl.Controls.Add(newTab);
                _tabControl.SelectedTab = newTab;
                RaiseComponentChanging(TypeDescriptor.GetProperties(Control)["SelectedIndex"]);
                RaiseComponentChanged(TypeDescriptor.GetProperties(Control)["SelectedIndex"], selectedIndex, _tabControl.SelectedIndex);
            }
        }

        private void RemoveTab(object sender, EventArgs ea)
        {
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            if (host != null)
            {
                int selectedIndex = _tabControl.SelectedIndex;
                // An index of -1 means no tab is selected, and then nothing is removed.
                if (selectedIndex > -1)
                {
                    TabPage selectedTab = _tabControl.SelectedTab;
                    _tabControl.Controls.Remove(selectedTab);
                    // The page is removed from the tab control before the host destroys the
                    // component, and the change is then reported as moving from the old index to
                    // 0.
                    host.DestroyComponent(selectedTab);
                    RaiseComponentChanging(TypeDescriptor.GetProperties(Control)["SelectedIndex"]);
                    RaiseComponentChanged(TypeDescriptor.GetProperties(Control)["SelectedIndex"], selectedIndex, 0);
                }
            }
        }

        private string GetNewTabName()
        {
            // The name starts at "tabPage1" and counts up until it is free. With tabPage1 and
            // tabPage2 present, the result is "tabPage3".
            int count = 1;
            Hashtable names = new Hashtable(_tabControl.Controls.Count);
            IDesignerHost host = (IDesignerHost)GetService(typeof(IDesignerHost));
            foreach (Control control in _tabControl.Controls)
            {
                names[control.Name] = null;
            }
            // A name counts as taken if a page in the tab control has it or any component in the
            // host's container does. Without a host, only the page names are checked.
            while (names.ContainsKey("tabPage" + count) || (host != null && host.Container.Components["tabPage" + count] != null))
            {
                count++;
            }
            return "tabPage" + count;
        }
    }
}
