/*
 * Contract for a library element selector dialog. The view reports edit-library, selection-change,
 * OK, Cancel and form-closed events. The presenter sets whether OK is enabled and can read or set
 * the selected element.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface ILibraryElementSelectorView : IBaseView
	{
		event EventHandler<EventArgs> EditLibrary_Clicked;
		event EventHandler<EventArgs> Element_SelectedIndexChanged;
		event EventHandler<EventArgs> Ok_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> Form_Closed;

		bool OkEnabled { set; }
		LibraryElementSelectorModel LibraryElementData { get; set; }
		/// <summary>
		/// Typed as object, so the property itself carries no element type.
		/// </summary>
		object SelectedElement { get; set; }

		void CloseLibraryElementSelector();
	}
}
