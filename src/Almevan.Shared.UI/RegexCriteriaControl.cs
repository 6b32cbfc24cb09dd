/*
 * A grid-backed view that shows the Entries of a RegexCriteriaModel and turns grid actions into
 * the view events the presenter listens to. The constructor stores the presenter, builds the grid,
 * then registers itself with that presenter. The add, delete-all and per-row delete clicks of the
 * grid each raise one matching event. Changes on the bound model are relayed through
 * RegexCriteria_PropertyChanged. Assigning RegexCriteria moves the PropertyChanged subscription
 * from the old model to the new one and rebinds the grid. Dispose undoes these subscriptions and
 * unregisters from the presenter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
	public partial class RegexCriteriaControl : BaseControl, IRegexCriteriaControlView
	{
	    #region Events

        #region IRegexCriteriaControlView Members

        public event EventHandler<PropertyChangedEventArgs> RegexCriteria_PropertyChanged;
        public event EventHandler<EventArgs> AddRegexCriteron_Clicked;
        public event EventHandler<EventArgs> DeleteRegexCriteria_Clicked;
        public event EventHandler<ObjectEventArgs> DeleteRegexCriterion_Clicked;

        #endregion

        #endregion

        #region Ctors

        /// <summary>
        /// InitializeComponent must run before RegisterView, because if registration assigns
        /// RegexCriteria, the setter rebinds grdCriteriaRegex, which exists only after
        /// InitializeComponent.
        /// </summary>
        public RegexCriteriaControl(RegexCriteriaControlPresenter presenter)
        {
            _presenter = presenter;
            
            InitializeComponent();

            _presenter.RegisterView(this, Resources.Resource.ResourceManager);
        }

         #endregion

        #region Event Handling

        /// <summary>
        /// Relays the model's change notification with the model, not this control, as sender, so
        /// listeners can tell which object changed.
        /// </summary>
        private void regexCriteria_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnRegexCriteria_PropertyChanged(sender, e);
        }

        private void grdCriteriaRegex_AddClick(object sender, EventArgs e)
        {
            OnAddRegexCriteron_Clicked(EventArgs.Empty);
        }

        private void grdCriteriaRegex_DeleteAll_Clicked(object sender, EventArgs e)
        {
            OnDeleteRegexCriteria_Clicked(EventArgs.Empty);
        }

        /// <summary>
        /// Sends the row's bound item, or null when the event carries no row, so listeners must
        /// handle null. Any exception thrown while raising the event is logged here and does not
        /// reach the grid.
        /// </summary>
        private void grdCriteriaRegex_DeleteClick(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            try
            {
                object o = e.Row != null ? e.Row.DataBoundItem : null;
                OnDeleteRegexCriterion_Clicked(new ObjectEventArgs(o));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Properties

        #region IRegexCriteriaControlView Members

        /// <summary>
        /// The setter unsubscribes from the old model first, so a replaced model can no longer
        /// raise events through this control. It then rebinds and subscribes to the new one.
        /// Assigning null drops the subscription but leaves the grid's previous DataSource in
        /// place, because the rebind only binds a non-null model.
        /// </summary>
        public RegexCriteriaModel RegexCriteria
        {
            get
            {
                return _regexCriteria;
            }
            set
            {
                if (_regexCriteria != null)
                {
                    _regexCriteria.PropertyChanged -= regexCriteria_PropertyChanged;
                }

                _regexCriteria = value;

                ResetRegexCriteriaBindings();

                if (_regexCriteria != null)
                {
                    _regexCriteria.PropertyChanged += regexCriteria_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// The getter returns null when the grid's current item is missing or is not a
        /// RegexCriterionEntryModel.
        /// </summary>
        public RegexCriterionEntryModel SelectedRegexCriterionEntry
        {
            get
            {
                return grdCriteriaRegex.GetCurrentDataBoundItem() as RegexCriterionEntryModel;
            }
            set
            {
                grdCriteriaRegex.SetCurrentDataboundItem(value);
            }
        }

        #endregion

        #endregion

        #region Method Overrides

        /// <summary>
        /// Failures while detaching handlers or unregistering are swallowed, so components and the
        /// base control are still disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ClearRegexCriteriaBindings();

                    grdCriteriaRegex.AddClick -= grdCriteriaRegex_AddClick;
                    grdCriteriaRegex.DeleteAll_Clicked -= grdCriteriaRegex_DeleteAll_Clicked;
                    grdCriteriaRegex.DeleteClick -= grdCriteriaRegex_DeleteClick;
                    
                    if (_regexCriteria != null)
                    {
                        _regexCriteria.PropertyChanged -= regexCriteria_PropertyChanged;
                    }
                    if (_presenter != null)
                    {
                        _presenter.UnregisterView();
                    }
                }
                catch 
                {
                }
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Methods

        #region Event Raising

        /// <summary>
        /// Passes the original sender through rather than this control.
        /// </summary>
        protected void OnRegexCriteria_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (RegexCriteria_PropertyChanged != null)
            {
                RegexCriteria_PropertyChanged(sender, e);
            }
        }

        protected void OnAddRegexCriteron_Clicked(EventArgs e)
        {
            if (AddRegexCriteron_Clicked != null)
            {
                AddRegexCriteron_Clicked(this, e);
            }
        }

        protected void OnDeleteRegexCriteria_Clicked(EventArgs e)
        {
            if (DeleteRegexCriteria_Clicked != null)
            {
                DeleteRegexCriteria_Clicked(this, e);
            }
        }

        protected void OnDeleteRegexCriterion_Clicked(ObjectEventArgs e)
        {
            if (DeleteRegexCriterion_Clicked != null)
            {
                DeleteRegexCriterion_Clicked(this, e);
            }
        }

        #endregion

        #region Data Binding

        /// <summary>
        /// This is empty, so the calls from ResetRegexCriteriaBindings and Dispose currently have
        /// no effect.
        /// </summary>
        private void ClearRegexCriteriaBindings()
        {
        }

        /// <summary>
        /// Each rebind wraps Entries in a new BindingSource; the grid reads the list through it
        /// rather than through a copy.
        /// </summary>
        private void ResetRegexCriteriaBindings()
        {
            ClearRegexCriteriaBindings();

            if (RegexCriteria != null)
            {
                grdCriteriaRegex.DataSource = new BindingSource()
                {
                    DataSource = RegexCriteria.Entries
                };
            }
        }

        #endregion

        #endregion

        #region Fields

        /// <summary>
        /// The presenter is set once in the constructor and used again only to unregister in
        /// Dispose.
        /// </summary>
        private RegexCriteriaControlPresenter _presenter;
        private RegexCriteriaModel _regexCriteria;

        #endregion
	}
}
