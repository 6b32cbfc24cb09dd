/*
 * Small action strip that turns clicks on its two links into its own FilterClick and
 * TransformerClick events, so a host subscribes to those rather than to the links. The host also
 * sets each link's caption from a count and enables or disables each link separately.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.Util;
using Almevan.Connectors.Mirth.UI.Resources;

namespace Almevan.Connectors.Mirth.UI
{
    public partial class ChannelTasks : UserControl
    {
        [Category("Action")]
        public event EventHandler FilterClick;

        [Category("Action")]
        public event EventHandler TransformerClick;

        public ChannelTasks()
        {
            InitializeComponent();
        }

        private void lnkFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnFilterClick();
        }

        private void lnkTransformer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OnTransformerClick();
        }

        public void SetFilterCount(int count)
        {
            // Both resource strings are looked up on every call. A count of 3 gives the with-count
            // text formatted with 3, while 0 or any negative count falls back to the no-count
            // text.
            var filterWithCount = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelTasksFilterWithCount"), count);
            var notUsedText = ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelTasksFilterNoCount");
            lnkFilter.Text = count > 0 ? filterWithCount : notUsedText;
        }

        public void SetTransformerCount(int count)
        {
            // Same rule as the filter caption: only a positive count shows the formatted text.
            var transformerWithCount = string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelTasksTransformerWithCount"), count);
            var notUsedText = ResourceUtil.GetResource(Resource.ResourceManager, "lblChannelTasksTransformerNoCount");
            lnkTransformer.Text = count > 0 ? transformerWithCount : notUsedText;
        }

        public void SetFilterEnabled(bool enabled)
        {
            lnkFilter.Enabled = enabled;
        }

        public void SetTransformerEnabled(bool enabled)
        {
            lnkTransformer.Enabled = enabled;
        }

        /// <summary>
        /// Public, so the event can also be raised without a click. With no subscribers nothing
        /// happens.
        /// </summary>
        public void OnFilterClick()
        {
            if (FilterClick != null)
            {
                FilterClick(this, EventArgs.Empty);
            }
        }

        public void OnTransformerClick()
        {
            if (TransformerClick != null)
            {
                TransformerClick(this, EventArgs.Empty);
            }
        }
    }
}
