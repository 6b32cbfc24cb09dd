/*
 * Lets the user narrow a find in an HL7 message to a segment, field, component and subcomponent.
 * Each is picked from a combo box whose choices depend on the boxes above it. InitializeDisplay
 * fills the four lists from top to bottom using the filter model's specification definition. A
 * segment change refills the fields and components, a field change refills the components, and a
 * component change refills the subcomponents. Each refill tries to restore the earlier selection.
 * The presenter registers after InitializeComponent and reads the choices through the view
 * properties, where -1 means no integer is selected.
 */
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI
{
    public partial class FindInHL7MessageFilterControl : BaseControl, IFindInHL7MessageFilterControlView
    {
        #region Constructors

        public FindInHL7MessageFilterControl(FindInHL7MessageFilterControlPresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
            _presenter.RegisterView(this, Resource.ResourceManager);
        }

        #endregion

        #region Event Handlers

        private void chkUseFilters_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking only disables the filter panel and keeps the current choices; the model's
            // selection is loaded only when filters are switched on and a MessageSelection exists.
            tlpFilters.Enabled = chkUseFilters.Checked;
            if (chkUseFilters.Checked && FindInHL7MessageFilter != null && FindInHL7MessageFilter.MessageSelection != null)
            {
                // Applied from the segment down, since each lower list depends on the choices
                // above it; a level with no value in the selection keeps its current choice.
                cbxSegment.SelectedItem = FindInHL7MessageFilter.MessageSelection.Segment;

                if (FindInHL7MessageFilter.MessageSelection.Field.HasValue)
                    cbxField.SelectedValue = FindInHL7MessageFilter.MessageSelection.Field.Value;
                if (FindInHL7MessageFilter.MessageSelection.Component.HasValue)
                    cbxComponent.SelectedValue = FindInHL7MessageFilter.MessageSelection.Component.Value;
                if (FindInHL7MessageFilter.MessageSelection.SubComponent.HasValue)
                    cbxSubComponent.SelectedValue = FindInHL7MessageFilter.MessageSelection.SubComponent.Value;
            }
        }

        private void cbxSegment_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Saves the field choice so it can be put back if the refilled list still offers
                // it.
                object valueBackup = cbxField.SelectedValue;
                InitializeFields();

                if (valueBackup != null)
                    cbxField.SelectedValue = valueBackup;
                // Calling both handlers directly makes the component and subcomponent lists follow
                // the new segment even when the restored field value is unchanged and raises no
                // event.
                cbxField_SelectedValueChanged(cbxField, EventArgs.Empty);
                cbxComponent_SelectedValueChanged(cbxComponent, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                // Errors while refilling are logged and not rethrown, so a failing lookup leaves
                // the boxes as they are instead of breaking the UI event.
                ErrorUtil.LogError(ex);
            }
        }
        private void cbxField_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                // Same save, refill and restore step one level down: a new field refills the
                // components.
                object valueBackup = cbxComponent.SelectedValue;
                InitializeComponents();

                if (valueBackup != null)
                    cbxComponent.SelectedValue = valueBackup;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        private void cbxComponent_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                object valueBackup = cbxSubComponent.SelectedValue;
                InitializeSubComponents();

                if (valueBackup != null)
                    cbxSubComponent.SelectedValue = valueBackup;
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Properties

        public FindInHL7MessageFilterModel FindInHL7MessageFilter
        {
            get
            {
                return _findInHL7MessageFilter;
            }
            set
            {
                _findInHL7MessageFilter = value;
            }
        }

        #endregion

        #region IFindInHL7MessageFilterControlView Members

        public bool UseFilters
        {
            get { return chkUseFilters.Checked; }
        }
        public string Segment
        {
            get
            {
                return cbxSegment.SelectedValue as string;
            }
        }

        public int Field
        {
            get
            {
                // Returns -1 when nothing is selected or the selected value is not an int;
                // Component and SubComponent below follow the same rule.
                if (cbxField.SelectedValue is int)
                {
                    return (int)cbxField.SelectedValue;
                }

                return -1;
            }
        }

        public int Component
        {
            get
            {
                if (cbxComponent.SelectedValue is int)
                {
                    return (int)cbxComponent.SelectedValue;
                }

                return -1;
            }
        }

        public int SubComponent
        {
            get
            {
                if (cbxSubComponent.SelectedValue is int)
                {
                    return (int)cbxSubComponent.SelectedValue;
                }

                return -1;
            }
        }

        public void InitializeDisplay()
        {
            // The order matters, because each list is built from the selections in the lists
            // filled before it.
            InitializeSegments();
            InitializeFields();
            InitializeComponents();
            InitializeSubComponents();
        }

        #endregion

        #region Methods

        private void InitializeSegments()
        {
            cbxSegment.DisplayMember = "Key";
            cbxSegment.ValueMember = "Value";

            // With a specification, the list is the specification's segment keys followed by the
            // filter's SegmentNames, with duplicates removed by Union. Without one, only
            // SegmentNames is listed.
            cbxSegment.DataSource = FindInHL7MessageFilter != null && FindInHL7MessageFilter.SpecificationDefinition != null
                    ? FindInHL7MessageFilter.SpecificationDefinition.Segments.Select(entry => entry.Key).Union(FindInHL7MessageFilter.SegmentNames).ToList()
                    : FindInHL7MessageFilter.SegmentNames.ToList();
        }

        private void InitializeFields()
        {
            // The handler is detached while DataSource is replaced, so the refill does not set off
            // a component refill partway through, and it is reattached afterwards.
            cbxField.SelectedValueChanged -= cbxField_SelectedValueChanged;
            var specificationDefinition = FindInHL7MessageFilter != null ? FindInHL7MessageFilter.SpecificationDefinition : null;
            cbxField.DisplayMember = "Key";
            cbxField.ValueMember = "Value";
            cbxField.DataSource = SpecificationDefinitionUtil.GetPossibleField(specificationDefinition, cbxSegment.SelectedValue as string);
            cbxField.SelectedValueChanged += cbxField_SelectedValueChanged;
        }

        private void InitializeComponents()
        {
            cbxComponent.SelectedValueChanged -= cbxComponent_SelectedValueChanged;
            var specificationDefinition = FindInHL7MessageFilter != null ? FindInHL7MessageFilter.SpecificationDefinition : null;
            // Falls back to field 1 when no integer field is selected, so the component list is
            // still looked up.
            int field = cbxField.SelectedValue is int ? (int)cbxField.SelectedValue : 1;
            cbxComponent.DisplayMember = "Key";
            cbxComponent.ValueMember = "Value";
            cbxComponent.DataSource = SpecificationDefinitionUtil.GetPossibleComponent(specificationDefinition, cbxSegment.SelectedValue as string, field);
            cbxComponent.SelectedValueChanged += cbxComponent_SelectedValueChanged;
        }

        private void InitializeSubComponents()
        {
            var specificationDefinition = FindInHL7MessageFilter != null ? FindInHL7MessageFilter.SpecificationDefinition : null;
            int field = cbxField.SelectedValue is int ? (int)cbxField.SelectedValue : 1;
            // Component falls back to 1 in the same way; for example, with field 5 selected and an
            // empty component box, subcomponents are looked up for field 5, component 1.
            int component = cbxComponent.SelectedValue is int ? (int)cbxComponent.SelectedValue : 1;

            cbxSubComponent.DisplayMember = "Key";
            cbxSubComponent.ValueMember = "Value";
            cbxSubComponent.DataSource = SpecificationDefinitionUtil.GetPossibleSubComponent(specificationDefinition, cbxSegment.SelectedValue as string, field, component);
        }

        #endregion
    }
}
