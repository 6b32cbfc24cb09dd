/*
 * Options dialog contract: the view raises Ok, Cancel and reset-tips events, exposes the edited
 * ConfigModel and closes on request.
 */
using System;

using Almevan.Shared.UI.Presentation;

namespace Almevan.Reader.Presentation
{
	public interface IOptionView : IBaseView
	{
		#region Events
		event EventHandler<EventArgs> Ok_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;		
		event EventHandler<EventArgs> ResetHiddenTips_Clicked;
		#endregion

		#region Properties
		ConfigModel Config { get;  set; }
		#endregion

		#region Methods
		void CloseOption();
		#endregion
	}
}
