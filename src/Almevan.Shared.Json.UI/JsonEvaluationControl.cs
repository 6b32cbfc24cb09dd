/*
 * Hosts a JSON editor, read-only at first, in the lower pane of a split container and re-raises
 * its actions-needed event to outside subscribers. The presenter is stored, then the components
 * are built, then the presenter registers this view, so it can reach the editor through the view
 * members. An evaluation criteria control is obtained via the navigation manager and docked into
 * the upper pane.
 */
using Almevan.Shared.Json.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Util;

using Newtonsoft.Json.Linq;

using System;
using System.Windows.Forms;

namespace Almevan.Shared.Json.UI
{
	public partial class JsonEvaluationControl : 
		BaseControl, 
		IJsonEvaluationControlView
	{
		#region Attributes
		private readonly JsonEvaluationControlPresenter _presenter;
		#endregion

		#region Events
		public event EventHandler<JsonActionsNeededEventArgs> JsonEditor_Actions_Needed;
		#endregion
		#region Constructor(s)


		public JsonEvaluationControl(JsonEvaluationControlPresenter presenter)
		{
			_presenter = presenter;
			// Must run before RegisterView, because the view members the presenter may call use
			// jsonEditorControl.
			InitializeComponent();

			_presenter.RegisterView(this, Resources.Resource.ResourceManager);
		}
		#endregion
		#region Event Publishers
		private void jsonEditorControl_Actions_Needed(object sender, JsonActionsNeededEventArgs e)
		{
			// Keeps the editor as sender; with no subscribers nothing happens.
			JsonEditor_Actions_Needed?.Invoke(sender, e);
		}
		#endregion
		#region IJsonEvaluationControlView Implementation
		public JToken Json
		{
			get => jsonEditorControl.Json;
			set => jsonEditorControl.Json = value;
		}
		public bool JsonReadOnly
		{
			set => jsonEditorControl.ReadOnly = value;
		}
		public JsonEvaluationCriteriaControlPresenter ShowEvaluationCriteriaControl()
		{
			// The callback docks the new control into the upper pane; its presenter is returned.
			return NavigationManager.Instance.JsonEvaluationCriteriaControl(AddJsonEvaluationCriteriaControl);
		}
		public void ResetHighlight()
		{
			jsonEditorControl.ResetHighlight();
		}
		public void HighlightPath(string path)
		{
			jsonEditorControl.HighlightPath(path, BrandedColor.LightRed);
		}
		#endregion
		#region Privates
		private void AddJsonEvaluationCriteriaControl(JsonEvaluationCriteriaControl newControl)
		{
			newControl.Dock = DockStyle.Fill;
			sptMain.Panel1.Controls.Add(newControl);
		}
		#endregion
		#region IDisposable Implementation (and Clean Code Support)
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Detaches the handler wired in InitializeComponent.
				jsonEditorControl.Actions_Needed -= jsonEditorControl_Actions_Needed;
				components?.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
	}
}
