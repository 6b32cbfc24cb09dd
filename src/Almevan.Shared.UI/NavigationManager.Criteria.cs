/*
 * Pairs each new presenter with a new view built from it, shows or attaches that view, and returns
 * the presenter to the caller.
 */
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Resources;

namespace Almevan.Shared.UI
{
    public partial class NavigationManager
    {
		#region Criteria Editor

		public CriteriaEditorPresenter ShowCriteriaEditor(Form owner, CriteriaEditorModel data)
		{
			CriteriaEditorPresenter presenter = new CriteriaEditorPresenter(data);
			CriteriaEditor view = new CriteriaEditor(presenter);
			// Show is modeless, so this returns while the editor is still open.
			view.Show(owner);

			return presenter;
		}

		#endregion

		#region Criteria Editor Subcontrols

		#region Regex criteria

		internal RegexCriteriaControlPresenter ShowRegexCriteriaControl(CriteriaEditor view, CriteriaType criteriaType)
		{
			RegexCriteriaControlPresenter presenter = new RegexCriteriaControlPresenter(criteriaType);
			RegexCriteriaControl control = new RegexCriteriaControl(presenter);
			// The control is placed inside the given editor rather than shown in its own window.
			view.AddCriteriaTypeControl(control);

			return presenter;
		}

		#endregion

#endregion
	}
}
