/*
 * Contract for the gap analysis filters selector. It raises OK, Cancel, info box close and
 * parent-form closing events; the last carries CancelEventArgs, so a handler can set Cancel to
 * keep the form open. It also shows an info tip when asked.
 */
using System;
using Almevan.Shared.UI.Presentation;
using System.ComponentModel;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisFiltersSelectorControlView : IBaseView
	{
		event EventHandler<EventArgs> OK_Clicked;
		event EventHandler<EventArgs> Cancel_Clicked;
		event EventHandler<EventArgs> InfoxBoxCloseClicked;
		event EventHandler<CancelEventArgs> ParentForm_Closing;
		GapAnalysisFiltersSelectorModel GapAnalysisFiltersSelectorModel { get; set; }
		void ShowInfoTip();
	}
}
