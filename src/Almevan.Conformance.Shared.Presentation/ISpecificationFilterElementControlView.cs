/*
 * Contract for the element list of one SpecificationFilterType. It raises events for selection
 * changes, select all and unselect all. UpdateSelection, SelectAllElements and UnselectAllElements
 * let callers change the selection.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7;
using System;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface ISpecificationFilterElementControlView : IBaseView
	{
		SpecificationFilterType SpecificationFilterType { get; set; }
		SimpleSpecificationFilterModel SpecificationFilter { get; set; }

		event EventHandler<SpecificationFilterElementChangedEventArgs> Elements_SelectionChanged;
		event EventHandler<EventArgs> Elements_SelectAllClicked;
		event EventHandler<EventArgs> Elements_UnselectAllClicked;

		void UpdateSelection();

		void SelectAllElements();
		void UnselectAllElements();
	}
}
