/*
 * Contract for a specification filter control. It holds a filter model, the selected filter type,
 * and export and import settings, and it raises Apply_Clicked. ApplyEnabled and the import mode
 * texts are set-only. Element controls for each filter type are created through
 * ShowSpecificationFilterElementControl, which returns their presenter, and are toggled with
 * SetFilterElementVisibility.
 */
using Almevan.Shared.HL7;
using Almevan.Shared.UI.Presentation;
using System;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface ISpecificationFilterControlView : IBaseView
	{
		bool ApplyEnabled { set; }
		bool ExportOptionsEnabled { get; set; }
		bool ImportModeEnabled { get; set; }

		SimpleSpecificationFilterModel SpecificationFilter { set; get; }
		SpecificationFilterType SelectedFilterType { get;  set; }
		bool ExportDescription { set; get; }
		ImportElementMode ImportMode { set; get; }
		string ImportMode_ImportMissingText { set; }
		string ImportMode_ReplaceAllText { set; }
		string ImportMode_KeepAllText { set; }


		event EventHandler<EventArgs> Apply_Clicked;

		SpecificationFilterElementControlPresenter ShowSpecificationFilterElementControl(SpecificationFilterType specificationFilterType);
		void SetFilterElementVisibility(SpecificationFilterType type,bool visible);
	}
}
