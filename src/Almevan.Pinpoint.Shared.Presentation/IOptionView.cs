/*
 * Defines the contract an options view implements for its presenter. The view raises events for
 * quitting, configuration property changes and resetting hidden tips, exposes a read-write
 * ConfigModel, and hands back a presenter for each sub-panel it shows.
 */
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Almevan.Pinpoint.Shared.Presentation
{
	public interface IOptionView : IBaseView
	{
		// Events
		event EventHandler<QuitClickedEventArgs> Quit_Clicked;

		event EventHandler<PropertyChangedEventArgs> Config_PropertyChanged;

		event EventHandler<EventArgs> ResetHiddenTips_Clicked;

		// Properties
		ConfigModel Config { get; set; }

		// Methods
		void CloseOption();

		/// <summary>
		/// Each Show method returns a presenter of a type specific to that panel, so the caller can
		/// work with the panel after it is shown.
		/// </summary>
		ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfiguration();
		MessageDelimitersOptionControlPresenter ShowMessageDelimitersOption();
		SearchAndFilterConfigurationControlPresenter ShowSearchAndFilterConfiguration();
	}
}
