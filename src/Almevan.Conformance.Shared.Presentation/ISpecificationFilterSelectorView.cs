/*
 * Selector window contract that takes a title, hosts a filter control, and can close.
 */
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface ISpecificationFilterSelectorView : IBaseView
	{
		string Title { set; }

		void CloseSpecificationFilterSeletor();
		SpecificationFilterControlPresenter ShowSpecificationFilterControl();

	}
}
