/*
 * Singleton factory that builds each JSON screen as a presenter and control pair. Every method
 * creates a fresh presenter, given a new service where it needs one, and passes it to the
 * control's constructor. The caller's callback then places the control, and the presenter is
 * returned. The options screen is instead placed in a new dialog owned by the given form.
 */
using System;
using System.ComponentModel.Design;

using Almevan.Shared.Json.Services;
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;

namespace Almevan.Shared.Json.UI
{
	public class NavigationManager
	{
		#region Static
		private static NavigationManager _instance;
		private static readonly object padlock = new object();
		protected NavigationManager() { }
		public static NavigationManager Instance
		{
			get
			{
				// Double-checked locking: the outer test skips the lock once the instance exists,
				// and the inner test stops two threads that both passed the first check from each
				// creating one.
				if (_instance == null)
				{
					lock (padlock)
					{
						if (_instance == null)
						{
							_instance = new NavigationManager();
						}
					}
				}
				return _instance;
			}
		}
		#endregion
		#region Json Comparison
		public JsonComparisonControlPresenter ShowJsonComparisonControl(Action<JsonComparisonControl> addControlToHost)
		{
			JsonComparisonControlPresenter presenter = new JsonComparisonControlPresenter(new JsonComparisonService());
			JsonComparisonControl control = new JsonComparisonControl(presenter);
			// The callback runs before the presenter is returned, so the control is already hosted
			// when the caller receives it.
			addControlToHost(control);
			return presenter;
		}
		#endregion
		#region Evaluation
		public JsonEvaluationCriteriaControlPresenter JsonEvaluationCriteriaControl(Action<JsonEvaluationCriteriaControl> addControlToHost)
		{
			JsonEvaluationCriteriaControlPresenter presenter = new JsonEvaluationCriteriaControlPresenter();
			JsonEvaluationCriteriaControl control = new JsonEvaluationCriteriaControl(presenter);
			addControlToHost(control);
			return presenter;
		}
		public JsonEvaluationControlPresenter JsonEvaluationControl(Action<JsonEvaluationControl> addControlToHost)
		{
			JsonEvaluationControlPresenter presenter = new JsonEvaluationControlPresenter(new JsonEvaluationService());
			JsonEvaluationControl control = new JsonEvaluationControl(presenter);
			addControlToHost(control);
			return presenter;
		}
		#endregion
		#region Forms
		public JsonComparisonOptionsControlPresenter ShowJsonComparisonOptionsControl(System.Windows.Forms.Form parentForm)
		{
			JsonComparisonOptionsControlPresenter presenter = new JsonComparisonOptionsControlPresenter();
			JsonComparisonOptionsControl optionsControl = new JsonComparisonOptionsControl(presenter);

			// The minimum size equals the control's own designed size of 600 by 300; the starting
			// height of 400 leaves room for the dialog's frame.
			GenericDialog dialog = new GenericDialog
			{
				MaximizeBox = false,
				MinimizeBox = false,
				MinimumSize = new System.Drawing.Size(600, 300),
				Size = new System.Drawing.Size(600, 400),
				Text = "JSON Comparison Options"
			};
			dialog.AddControl(optionsControl);
			// Show, not ShowDialog, returns at once, so the presenter comes back while the dialog
			// is still open.
			dialog.Show(parentForm);

			return presenter;
		}
		#endregion
	}
}
