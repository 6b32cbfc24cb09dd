/*
 * Generators detail view that exposes the generators model and the selected generator. It raises
 * add, delete-all, selection, copy and paired property-changing and property-changed events, and
 * shows or hides an HL7 generator settings control.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
	public interface IGeneratorsDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
	{
		#region Events
		event EventHandler<System.EventArgs> Generators_AddClick;
		event EventHandler<System.EventArgs> Generators_DeleteAllClick;
		event EventHandler<System.EventArgs> Generators_SelectionChanged;
        event EventHandler<Almevan.Shared.ObjectEventArgs> CopyGenerator_Clicked;
		/// <summary>
		/// The Changing and Changed events use the standard before and after argument types, so a
		/// handler can react first to the old value and then to the new one.
		/// </summary>
		event EventHandler<System.ComponentModel.PropertyChangingEventArgs> GeneratorsDetail_PropertyChanging;
		event EventHandler<System.ComponentModel.PropertyChangedEventArgs> GeneratorsDetail_PropertyChanged;
		#endregion

		#region Properties
		GeneratorsDetailModel GeneratorsDetail { get; set; }
		Almevan.Shared.UI.Presentation.GeneratorModel SelectedGenerator { get; set; }
		#endregion

		#region Methods
		void InitializeDisplay();

        Almevan.Shared.HL7.UI.Presentation.GeneratorSettingsHL7ControlPresenter ShowGeneratorSettingsControl();
        
		void HideGeneratorSettingsControl();

		#endregion
	}
}
