/*
 * Drives a generators detail dialog. The constructor keeps the model and an optional preselected
 * generator. RegisterView wires the view's quit event and fills a child control presenter with
 * that data. The quit handler closes the view and raises Closed; on OK, it first rebuilds the
 * model's objects and returns them with the child's current selection.
 */
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;
using System;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Test.Shared.Presentation
{
	public class GeneratorsDetailPresenter : PresenterBase
	{
		private IGeneratorsDetailView _view;
		private ResourceManager _resourceManager;
		private GeneratorsDetailControlPresenter _generatorsDetailControlPresenter;
		private GeneratorsDetailModel _data;
		private GeneratorModel _selectedGenerator;

		public GeneratorsDetailPresenter(GeneratorsDetailModel data, GeneratorModel selectedGenerator)
		{
			_data = data;
			_selectedGenerator = selectedGenerator;
		}

		public void RegisterView(IGeneratorsDetailView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				// Fields are set only when base registration succeeded; otherwise the presenter
				// keeps no view.
				if (IsViewRegistered)
				{
					_resourceManager = resourceManager;
					_view = view;
					_view.Quit_Clicked += View_Quit_Clicked;

					_generatorsDetailControlPresenter = _view.ShowGeneratorsDetailControl();

					_generatorsDetailControlPresenter.DisplayData(_data);
					// A null selection leaves the child control's own default selection.
					if (_selectedGenerator != null)
						_generatorsDetailControlPresenter.SetSelectedGenerator(_selectedGenerator);
				}
			}
			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				// Allows UnregisterView before a successful RegisterView, and any exception while
				// detaching is swallowed.
				if (_view != null)
				{
					_view.Quit_Clicked -= View_Quit_Clicked;
				}
			}
			catch
			{ }
		}

		public event EventHandler<GeneratorsDetailClosedEventArgs> Closed;

		protected void OnClosed(GeneratorsDetailClosedEventArgs e)
		{
			if (Closed != null)
				Closed(this, e);
		}

		public void View_Quit_Clicked(object sender, ObjectEventArgs e)
		{
			try
			{
				// The view sends the dialog result boxed in ObjectEventArgs; any other type makes
				// the cast throw into ManageException.
				DialogResult dialogResult = (DialogResult)e.Object;
				GeneratorsDetailClosedEventArgs closedEventArg = new GeneratorsDetailClosedEventArgs();

				// For any non-OK result, Closed is raised with GeneratorsDetail and
				// SelectedGenerator left at their defaults.
				if (dialogResult == DialogResult.OK)
				{
					_view.ShowSavingIcon();

					// Updating all generator object from the models
					_data.GetObjectFromModel();
					// Forward the modified data
					closedEventArg.GeneratorsDetail = _data;
					// Forward the selected generator
					closedEventArg.SelectedGenerator = _generatorsDetailControlPresenter.GetSelectedGenerator();
					_view.HideSavingIcon();
				}
				// The view is closed before Closed is raised, so handlers run after the dialog is
				// gone.
				_view.CloseGeneratorsDetail();
				OnClosed(closedEventArg);
			}

			catch (Exception ex)
			{
				ManageException(Almevan.Shared.ErrorType.UnexpectedError, ex);
			}
		}
	}
}
