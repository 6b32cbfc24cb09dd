/*
 * Hosts three tabs, for elements, attributes and data, whose content is created by the Show
 * methods, and each returns a new presenter for the caller to drive. The attribute tab holds a
 * nested tab control with one page per SpecificationFilterType. Each page is created on first
 * request and kept in _attributePages. Choosing a nested page raises ExpandedPanel_Changed with
 * that page's type name, and SetAttributeTabVisible selects a page from code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Almevan.Conformance.Shared.Presentation;
using Almevan.Conformance.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.UI;
using Button = Almevan.Shared.UI.Button;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;

namespace Almevan.Conformance.Shared
{
    /// <summary>
    /// Filter panel of the gap analysis result: the elements to compare, the attributes compared for each kind of
    /// element (one tab each; choosing a tab shows that kind's differences) and the data filter, with an apply button.
    /// </summary>
    public class GapAnalysisFilterControl : BaseControl, IGapAnalysisFilterControlView
    {
        #region Members

        private readonly GapAnalysisFilterControlPresenter _presenter;
        /// <summary>
        /// Keyed by type, so a repeated request replaces the page content instead of adding a
        /// second tab.
        /// </summary>
        private readonly Dictionary<SpecificationFilterType, TabPage> _attributePages = new Dictionary<SpecificationFilterType, TabPage>();
        private TabControl tabFilter;
        private TabPage tabElements;
        private TabPage tabAttributes;
        private TabPage tabData;
        private TabControl tabAttributeTypes;
        private Button btnApply;

        #endregion

        #region Events

        public event EventHandler<EventArgs> Apply_Clicked;
        public event EventHandler<ObjectEventArgs> ExpandedPanel_Changed;

        #endregion

        #region Constructors

        public GapAnalysisFilterControl(GapAnalysisFilterControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Properties

        public GapAnalysisFilterModel GapAnalysisFilter { get; set; }

        #endregion

        #region Methods

        public GapAnalysisFilterElementControlPresenter ShowGapAnalysisFilterElementControl()
        {
            var presenter = new GapAnalysisFilterElementControlPresenter();
            AddToPage(tabElements, new GapAnalysisFilterElementControl(presenter));
            return presenter;
        }

        public GapAnalysisFilterAttributeControlPresenter ShowGapAnalysisFilterAttributeControl(SpecificationFilterType specificationFilterType)
        {
            var presenter = new GapAnalysisFilterAttributeControlPresenter();
            TabPage page;
            if (!_attributePages.TryGetValue(specificationFilterType, out page))
            {
                // The tab text is the enum name and the Tag keeps the type for the selection
                // handler.
                page = new TabPage(specificationFilterType.ToString()) { Tag = specificationFilterType };
                _attributePages.Add(specificationFilterType, page);
                tabAttributeTypes.TabPages.Add(page);
            }
            // A new presenter and control each time; AddToPage clears what the page showed before.
            AddToPage(page, new GapAnalysisFilterAttributeControl(presenter));
            return presenter;
        }

        public GapAnalysisFilterDataControlPresenter ShowGapAnalysisFilterDataControl()
        {
            var presenter = new GapAnalysisFilterDataControlPresenter();
            AddToPage(tabData, new GapAnalysisFilterDataControl(presenter));
            return presenter;
        }

        public void SetAttributeTabVisible(SpecificationFilterType specificationFilterType)
        {
            TabPage page;
            if (_attributePages.TryGetValue(specificationFilterType, out page))
            {
                // Selects the outer Attributes tab first so the nested page is visible. A type
                // with no page does nothing, and a changed nested selection raises
                // ExpandedPanel_Changed through its handler.
                tabFilter.SelectedTab = tabAttributes;
                tabAttributeTypes.SelectedTab = page;
            }
        }

        private static void AddToPage(TabPage page, Control control)
        {
            control.Dock = DockStyle.Fill;
            // Cleared first, so each page holds only the control shown last.
            page.Controls.Clear();
            page.Controls.Add(control);
        }

        /// <summary>
        /// The button's x is taken from the panel's default width: 200 - 75 - 5 = 120. The right
        /// anchor then keeps that 5 pixel margin once the docked panel stretches. The fill tab
        /// control is added before the bottom panel, so the panel is docked first and the tabs take
        /// the space left.
        /// </summary>
        private void InitializeComponent()
        {
            tabFilter = new TabControl { Dock = DockStyle.Fill };
            tabElements = new TabPage("Elements");
            tabAttributes = new TabPage("Attributes");
            tabData = new TabPage("Data");
            tabAttributeTypes = new TabControl { Dock = DockStyle.Fill };
            tabAttributeTypes.SelectedIndexChanged += tabAttributeTypes_SelectedIndexChanged;
            tabAttributes.Controls.Add(tabAttributeTypes);
            tabFilter.TabPages.Add(tabElements);
            tabFilter.TabPages.Add(tabAttributes);
            tabFilter.TabPages.Add(tabData);

            var panButtons = new Panel { Dock = DockStyle.Bottom, Height = 35 };
            btnApply = new Button { Text = "Apply", Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new Size(75, 25) };
            btnApply.Location = new Point(panButtons.Width - btnApply.Width - 5, 5);
            btnApply.Click += (sender, e) => Apply_Clicked?.Invoke(this, e);
            panButtons.Controls.Add(btnApply);

            Controls.Add(tabFilter);
            Controls.Add(panButtons);
            Size = new Size(300, 500);
        }

        private void tabAttributeTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabAttributeTypes.SelectedTab != null)
            {
                // Passes the type's name as a string, not the enum value.
                ExpandedPanel_Changed?.Invoke(this, new ObjectEventArgs(tabAttributeTypes.SelectedTab.Tag.ToString()));
            }
        }

        #endregion
    }
}
