/*
 * Shows and edits a GeneratorSettingsNumericModel in a Windows Forms control that acts as the view
 * of a GeneratorSettingsNumericControlPresenter, which registers it in the constructor and
 * unregisters it in Dispose. Assigning GeneratorSettings moves the PropertyChanged subscription to
 * the new model and rebuilds every data binding and validation constraint. Each model change makes
 * the controls reread their bindings and is then raised again as
 * GeneratorSettings_PropertyChanged. A click on the reset link is raised as ResetSequence_Clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
	public partial class GeneratorSettingsNumericControl : BaseControl, IGeneratorSettingsNumericControlView
	{
		private GeneratorSettingsNumericControlPresenter _presenter;
		/// <summary>
		/// Current model, or null to leave the controls unbound; it is changed only through the
		/// GeneratorSettings setter, which keeps this control's PropertyChanged handler attached to
		/// one model at a time.
		/// </summary>
		private GeneratorSettingsNumericModel _generatorSettings;

		public GeneratorSettingsNumericControl(GeneratorSettingsNumericControlPresenter presenter)
			: base()
		{
			_presenter = presenter;

			// Controls are created before RegisterView runs, so they already exist when the
			// presenter receives the view.
			InitializeComponent();

			_presenter.RegisterView(this, Resource.ResourceManager);

			this.txtLimitationMin.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
			this.txtLimitationMax.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
			this.txtIncrementSequence.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
		}
		
		#region EventHandlers

		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter is turned into a Tab keystroke, so focus moves on to the next control in tab
			// order.
			if (e.KeyCode == Keys.Return)
			{
				SendKeys.Send("{TAB}");
			}
		}

		private void generatorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Mono's bindings follow no PropertyChanged of their object: the controls read the settings again.
			ReadBindings(this);
			// The sender passed on is the model that raised the change, not this control.
			this.OnGeneratorSettings_PropertyChanged(sender, e);            
		}

		private void btnResetSequence_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this.OnResetSequence_Clicked(sender, e);
		}

		#endregion

		#region Events

		public event EventHandler<PropertyChangedEventArgs> GeneratorSettings_PropertyChanged;

		public event EventHandler<EventArgs> ResetSequence_Clicked;

		#endregion

		#region Properties
		
		public GeneratorSettingsNumericModel GeneratorSettings
		{
			get
			{
				return _generatorSettings;
			}
			set
			{
				// The handler is detached from the old model before the field changes, then the
				// bindings are rebuilt against the new value, because
				// ResetGeneratorSettingsBindings reads the property rather than a parameter.
				if (_generatorSettings != null)
				{
					_generatorSettings.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.generatorSettings_PropertyChanged);
				}
				_generatorSettings = value;
				this.ResetGeneratorSettingsBindings();
				if (_generatorSettings != null)
				{
					_generatorSettings.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.generatorSettings_PropertyChanged);
				}
			}
		}

		#endregion

		#region Methods

		public void InitializeDisplay()
		{
			List<KeyValuePair<string, int>> values = new List<KeyValuePair<string, int>>();

			values.Add(new KeyValuePair<string, int>("0", 0));

			for (int i = 0; i < 10; i++)
			{
				// Builds each label from i zeros between "0." and "1": i = 0 gives "0.1" with
				// value 1, i = 2 gives "0.001" with value 3, i = 9 gives "0.0000000001" with value
				// 10, so the list holds 11 entries from "0"/0 upward.
				values.Add(new KeyValuePair<string, int>("0." + string.Empty.PadLeft(i, '0') + "1", i + 1));
			}

			// The combo's SelectedValue, bound to DecimalScale, therefore carries the number of
			// decimal places rather than the step shown.
			this.cbxDecimalScale.DataSource = values;
			this.cbxDecimalScale.DisplayMember = "Key";
			this.cbxDecimalScale.ValueMember = "Value";
		}

		public void ResetBinding()
		{
			this.ResetGeneratorSettingsBindings();
		}

		#endregion

		#region Private_Methods

		private void OnGeneratorSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (this.GeneratorSettings_PropertyChanged != null)
			{
				this.GeneratorSettings_PropertyChanged(sender, e);
			}
		}

		private void OnResetSequence_Clicked(object sender, EventArgs e)
		{
			if (this.ResetSequence_Clicked != null)
			{
				this.ResetSequence_Clicked(sender, e);
			}
		}

		/// <summary>
		/// Bindings must be cleared before they are added again, because WinForms throws when a
		/// second binding targets a control property that is already bound. The validation
		/// constraints are dropped too, since they point at methods of the previous model.
		/// </summary>
		private void ClearGeneratorSettingsBindings()
		{
			this.rdbRandomly.DataBindings.Clear();
			this.rdbSequentially.DataBindings.Clear();

			this.txtLimitationMin.DataBindings.Clear();
			this.txtLimitationMax.DataBindings.Clear();
			this.cbxDecimalScale.DataBindings.Clear();
			
			this.panRandom.DataBindings.Clear();
			this.chkAllowNulls.DataBindings.Clear();
			
			this.panSequence.DataBindings.Clear();
			this.txtIncrementSequence.DataBindings.Clear();
			this.rdbIsSequenceRestart.DataBindings.Clear();
			this.rdbIsSequenceContinue.DataBindings.Clear();

			this.panPreviousValue.DataBindings.Clear();
			this.lblPreviousValue.DataBindings.Clear();
			this.panIsSequenceRestart.DataBindings.Clear();
			this.panIsSequenceContinue.DataBindings.Clear();
			
			this.txtLimitationMin.ValidationConstraint = null;
			this.txtLimitationMax.ValidationConstraint = null;
			this.txtIncrementSequence.ValidationConstraint = null;
		}

		private void ResetGeneratorSettingsBindings()
		{
			this.ClearGeneratorSettingsBindings();
			if (this.GeneratorSettings != null)
			{
				// Enabled is assigned once per rebind rather than bound, so a later change of
				// IsReadOnly shows only after ResetBinding or a new assignment.
				this.panGeneral.Enabled = !this.GeneratorSettings.IsReadOnly;
				
				// OnPropertyChanged writes each edit back to the model as soon as the control's
				// value changes.
				this.rdbRandomly.DataBindings.Add("Checked", this.GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.OnPropertyChanged);
				this.rdbSequentially.DataBindings.Add("Checked", this.GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.OnPropertyChanged);
				
				this.txtLimitationMin.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, this.GeneratorSettings, "LimitationMin", false, DataSourceUpdateMode.OnPropertyChanged);
				this.txtLimitationMax.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, this.GeneratorSettings, "LimitationMax", false, DataSourceUpdateMode.OnPropertyChanged);
				this.cbxDecimalScale.DataBindings.Add("SelectedValue", this.GeneratorSettings, "DecimalScale", false, DataSourceUpdateMode.OnPropertyChanged);
				
				this.panRandom.Enabled = !this.GeneratorSettings.IsReadOnly;
				// With Never, the binding only drives the panel's visibility from the model and
				// never writes back.
				this.panRandom.DataBindings.Add("Visible", this.GeneratorSettings, "IsRandom", false, DataSourceUpdateMode.Never);
				this.chkAllowNulls.DataBindings.Add("Checked", this.GeneratorSettings, "AllowNull", false, DataSourceUpdateMode.OnPropertyChanged);
				
				this.panSequence.Enabled = !this.GeneratorSettings.IsReadOnly;
				this.panSequence.DataBindings.Add("Visible", this.GeneratorSettings, "IsSequence", false, DataSourceUpdateMode.Never);
				this.txtIncrementSequence.DataBindings.Add(CxValidationTextBox.PROPERTY_VALUE, this.GeneratorSettings, "IncrementSequenceValue", false, DataSourceUpdateMode.OnPropertyChanged);
				this.rdbIsSequenceRestart.DataBindings.Add("Checked", this.GeneratorSettings, "IsSequenceNew", false, DataSourceUpdateMode.OnPropertyChanged);
				this.rdbIsSequenceContinue.DataBindings.Add("Checked", this.GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.OnPropertyChanged);
				// panPreviousValue carries two bindings on different properties: Enabled follows
				// IsSequenceContinue, while Visible follows SequenceContinueEnabled.
				this.panPreviousValue.DataBindings.Add("Enabled", this.GeneratorSettings, "IsSequenceContinue", false, DataSourceUpdateMode.Never);
				this.lblPreviousValue.DataBindings.Add("Text", this.GeneratorSettings, "PreviousValue", false, DataSourceUpdateMode.OnPropertyChanged);
				this.panIsSequenceRestart.DataBindings.Add("Visible", this.GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
				this.panIsSequenceContinue.DataBindings.Add("Visible", this.GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);
				this.panPreviousValue.DataBindings.Add("Visible", this.GeneratorSettings, "SequenceContinueEnabled", false, DataSourceUpdateMode.Never);

				// Each text box checks its input with a method of the current model, so the
				// delegates are created anew whenever the model changes.
				this.txtLimitationMin.ValidationConstraint = new CxValidationTextBox.ValidationConstraintDelegate(this.GeneratorSettings.LimitationMinConstraint);
				this.txtLimitationMax.ValidationConstraint = new CxValidationTextBox.ValidationConstraintDelegate(this.GeneratorSettings.LimitationMaxConstraint);
				this.txtIncrementSequence.ValidationConstraint = new CxValidationTextBox.ValidationConstraintDelegate(this.GeneratorSettings.IncrementSequenceValueConstraint);
			}
		}
		
		#endregion

		#region IBaseView Members
		/// <summary>
		/// Explicit implementation so the view interface's Show forwards to the control's own Show.
		/// </summary>
		void IBaseView.Show()
		{
			this.Show();
		}
		#endregion
		
		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Errors while detaching handlers, bindings or the presenter are swallowed, so the
				// components and the base class are still disposed.
				try
				{
					this.txtLimitationMin.KeyDown -= new KeyEventHandler(this.TextBox_KeyDown);
					this.txtLimitationMax.KeyDown -= new KeyEventHandler(this.TextBox_KeyDown);
					this.txtIncrementSequence.KeyDown -= new KeyEventHandler(this.TextBox_KeyDown);
					this.btnResetSequence.LinkClicked -= new LinkLabelLinkClickedEventHandler(this.btnResetSequence_LinkClicked);

					// Bindings are cleared before the model handler is removed, so the controls no
					// longer read a model that this control is letting go.
					this.ClearGeneratorSettingsBindings();
					if (_generatorSettings != null)
					{
						_generatorSettings.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.generatorSettings_PropertyChanged);
					}
					if (_presenter != null) { _presenter.UnregisterView(); }
				}
				catch { }
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion
	}
}
