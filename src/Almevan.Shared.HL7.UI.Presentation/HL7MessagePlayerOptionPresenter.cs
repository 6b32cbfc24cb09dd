/*
 * Mediates between an HL7 message player options dialog and a model instance shared with that
 * dialog. RegisterView hooks the view's button and change events and the model's PropertyChanging
 * event. A new value for one of five properties is checked by the model's matching Validate
 * method, and a rejected value brings up a localized warning and cancels the change. Ok raises
 * Option_Changed and then Option_Ok, Cancel raises Option_Cancel, and both then close the dialog.
 * RegisterView must run before the dialog handlers, because _view is unset until then, and
 * UnregisterView detaches the same handlers.
 */
using System;
using System.Resources;
using Almevan.Shared.Util;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
	public class HL7MessagePlayerOptionPresenter : PresenterBase
	{
		private IHL7MessagePlayerOptionView _view;
		private ResourceManager _resourceManager;
		/// <summary>
		/// Given once in the constructor and reused everywhere: it is assigned to the view and
		/// carried by every event args this class raises, so subscribers read the values the dialog
		/// edits.
		/// </summary>
		private HL7MessagePlayerOptionModel _model;

		#region Events

		public event EventHandler<HL7MessagePlayerOptionEventArgs> Option_Changed;
		public event EventHandler<HL7MessagePlayerOptionEventArgs> Option_Ok;
		public event EventHandler<HL7MessagePlayerOptionEventArgs> Option_Cancel;

		#endregion

		#region constructors

		public HL7MessagePlayerOptionPresenter(HL7MessagePlayerOptionModel model)
		{
			_model = model;
		}

		#endregion

		#region PresenterBase Properties

		public IHL7MessagePlayerOptionView OptionView
		{
			get { return _view; }
		}

		#endregion

		#region RegisterView & UnregisterView

		public void RegisterView(IHL7MessagePlayerOptionView view, ResourceManager resourceManager)
		{
			try
			{
				// Base registration comes first, so if it throws, the catch reports the error and
				// _view and _resourceManager stay unassigned.
				base.RegisterView(view, resourceManager);
				_view = view;
				_resourceManager = resourceManager;

				// A null view is still stored, but nothing is subscribed, and
				// CloseHL7MessagePlayerOptionDialog needs a non-null view.
				if (view != null)
				{
					_view.Ok_Clicked += View_Ok_Clicked;
					_view.Cancel_Clicked += View_Cancel_Clicked;
					_view.Browse_Clicked += View_Browse_Clicked;
					_view.Option_Changed += View_Option_Changed;

					// The model goes to the view first, then gets the resource manager and the
					// validation hook through the view's property, so validation watches the
					// instance the view edits.
					_view.MessagePlayerOptionModel = _model;
					_view.MessagePlayerOptionModel.ResourceManager = _resourceManager;
					_view.MessagePlayerOptionModel.PropertyChanging += View_Property_Changing;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.ERROR, ex);
			}
		}
		public void UnregisterView()
		{
			// Exceptions thrown while detaching are caught and discarded, so unregistering reports
			// nothing.
			try
			{
				if (_view != null)
				{
					_view.Ok_Clicked -= View_Ok_Clicked;
					_view.Cancel_Clicked -= View_Cancel_Clicked;
					_view.Browse_Clicked -= View_Browse_Clicked;
					_view.Option_Changed -= View_Option_Changed;

					// The view's model can be read back as null, so the PropertyChanging handler
					// is only removed when a model is present.
					if (_view.MessagePlayerOptionModel != null)
					{
						_view.MessagePlayerOptionModel.PropertyChanging -= View_Property_Changing;
					}
				}
			}
			catch
			{
			}
		}
		#endregion

		#region Public method to handle the view.

		/// <summary>
		/// Calls the view's close functionality.
		/// </summary>
		public void CloseHL7MessagePlayerOptionDialog()
		{
			_view.CloseHL7MessagePlayerOptionDialog();
		}
		#endregion


		#region View Event Delegates

		public void View_Ok_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Option_Changed fires before Option_Ok with the same model, so change listeners
				// also get the final values. If a subscriber throws, the dialog is not closed and
				// the error goes to ManageException.
				OnOption_Changed(this, new HL7MessagePlayerOptionEventArgs(_model));
				OnOption_Ok(this, new HL7MessagePlayerOptionEventArgs(_model));
				_view.CloseHL7MessagePlayerOptionDialog();
			}
			catch (Exception ex)
			{ 
				ManageException(ErrorType.ERROR, ex);
			}
		}
		public void View_Cancel_Clicked(object sender, EventArgs e)
		{
			try
			{
				// Nothing here restores earlier values, so the args carry the model as it stands
				// when Cancel is pressed.
				OnOption_Cancel(this, new HL7MessagePlayerOptionEventArgs(_model));
				_view.CloseHL7MessagePlayerOptionDialog();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.ERROR, ex);
			}
		}
		public void View_Browse_Clicked(object sender, EventArgs e)
		{

		}
		public void View_Option_Changed(object sender, HL7MessagePlayerOptionEventArgs e)
		{
			try
			{
				OnOption_Changed(this, e);
			}
			catch (Exception ex)
			{ 
				ManageException(ErrorType.ERROR, ex);
			}
		}
		/// <summary>
		/// Each branch matches the property name to a model constant and reads the proposed value
		/// as a string through DataChangingEventArgs.NewValue. It passes that string to the
		/// matching Validate method. If the check fails, the branch loads a title and message
		/// resource pair, shows them as a warning and sets Cancel. For example, a rejected
		/// destination port shows the InvalidDestinationPort pair. Properties other than these five
		/// pass through unchecked.
		/// </summary>
		public void View_Property_Changing(object sender, System.ComponentModel.PropertyChangingEventArgs e)
		{
			if (e == null) return;

			if (e.PropertyName == HL7MessagePlayerOptionModel.PROPERTY_DESTINATION_PORT)
			{
				// The branch relies on the event carrying DataChangingEventArgs, because NewValue
				// and Cancel are read from that type.
				DataChangingEventArgs args = e as DataChangingEventArgs;
				if (!_model.ValidateDestinationPort(args.NewValue.ToString()))
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessagePlayerOptionInvalidDestinationPort");
					string message = ResourceUtil.GetResource(_resourceManager, "lblHL7MessagePlayerOptionInvalidDestinationPort");
					WarningMessage msg = new WarningMessage(title, message);
					_view.ShowWarning(msg);
					// Marks the change as rejected for the code that raised PropertyChanging.
					args.Cancel = true;
				}
			}
			else if (e.PropertyName == HL7MessagePlayerOptionModel.PROPERTY_LISTENING_ADDRESS)
			{
				DataChangingEventArgs args = e as DataChangingEventArgs;
				if (!_model.ValidateListeningAddress(args.NewValue.ToString()))
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessagePlayerOptionInvalidListeningAddress");
					string message = ResourceUtil.GetResource(_resourceManager, "lblHL7MessagePlayerOptionInvalidListeningAddress");
					WarningMessage msg = new WarningMessage(title, message);
					_view.ShowWarning(msg);
					args.Cancel = true;
				}
			}
			else if (e.PropertyName == HL7MessagePlayerOptionModel.PROPERTY_LISTENING_PORT)
			{
				DataChangingEventArgs args = e as DataChangingEventArgs;
				if (!_model.ValidateListeningPort(args.NewValue.ToString()))
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessagePlayerOptionInvalidListeningPort");
					string message = ResourceUtil.GetResource(_resourceManager, "lblHL7MessagePlayerOptionInvalidListeningPort");
					WarningMessage msg = new WarningMessage(title, message);
					_view.ShowWarning(msg);
					args.Cancel = true;
				}
			}
			else if (e.PropertyName == HL7MessagePlayerOptionModel.PROPERTY_SPLIT_FILE_SIZE)
			{
				DataChangingEventArgs args = e as DataChangingEventArgs;
				if (!_model.ValidateFileSize(args.NewValue.ToString()))
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessagePlayerOptionInvalidFileSize");
					string message = ResourceUtil.GetResource(_resourceManager, "lblHL7MessagePlayerOptionInvalidFileSize");
					WarningMessage msg = new WarningMessage(title, message);
					_view.ShowWarning(msg);
					args.Cancel = true;
				}
			}
			else if (e.PropertyName == HL7MessagePlayerOptionModel.PROPERTY_SPLIT_FILE_COUNT)
			{
				DataChangingEventArgs args = e as DataChangingEventArgs;
				if (!_model.ValidateFileCount(args.NewValue.ToString()))
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlHL7MessagePlayerOptionInvalidFileCount");
					string message = ResourceUtil.GetResource(_resourceManager, "lblHL7MessagePlayerOptionInvalidFileCount");
					WarningMessage msg = new WarningMessage(title, message);
					_view.ShowWarning(msg);
					args.Cancel = true;
				}
			}
		}

		#endregion

		#region "Methods to raise events"

		/*
		 * These methods are created because you can only raise an event in the class where it was declared.
		 */

		#region Event Trigger

		private void OnOption_Changed(Object sender, HL7MessagePlayerOptionEventArgs e)
		{
			// The local copy stays non-null between the check and the call, even if a subscriber
			// detaches in between.
			EventHandler<HL7MessagePlayerOptionEventArgs> handler = Option_Changed;
			if (handler != null)
			{
				// Invoke the wrapped delegate.
				handler(sender, e);
			}
		}

		private void OnOption_Ok(Object sender, HL7MessagePlayerOptionEventArgs e)
		{
			// The sender argument is ignored, and this presenter is passed as sender instead.
			if (Option_Ok != null)
			{
				// Invoke the wrapped delegate.
				Option_Ok(this, e);
			}
		}
		private void OnOption_Cancel(Object sender, HL7MessagePlayerOptionEventArgs e)
		{
			if (Option_Cancel != null)
			{
				// Invoke the wrapped delegate.
				Option_Cancel(this, e);
			}
		}
		#endregion

		#endregion
	}
}
