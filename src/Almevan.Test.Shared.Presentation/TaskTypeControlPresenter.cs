/*
 * Hosts one task-specific detail sub-presenter at a time inside a task editor view and relays that
 * sub-presenter's edits outward. DisplayData puts a TaskTypeModel on the view, and UpdateDisplay
 * then picks a sub-presenter by the task's TaskType. It detaches every other kind, gets the
 * matching presenter from the view the first time, subscribes to it, and hands it a detail model
 * built from the task. When a sub-presenter raises its data-changed event, the matching handler
 * writes the edited definition back into the shared _view.Task and raises Task_DataChanged.
 * Profile-definition clicks from the inbound and outbound HL7 presenters are forwarded unchanged
 * through ShowProfileDefinition_Clicked.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Test.BusinessObject;
using System.Resources;
using Almevan.Shared.HL7.UI.Presentation;
using Server = Almevan.ServerAdapter;


namespace Almevan.Test.Shared.Presentation
{
	/// <summary>
	/// RegisterView must run before DisplayData, because every other member reads _view without a
	/// null check.
	/// </summary>
	public class TaskTypeControlPresenter : PresenterBase
	{
		#region Event Declaration
		/// <summary>
		/// Raised after any detail presenter's edit has been merged into _view.Task; its args carry
		/// that same Task object, and its sender is the detail presenter rather than this
		/// presenter.
		/// </summary>
		public event EventHandler<TaskDataChangedEventArgs> Task_DataChanged;
		/// <summary>
		/// Relays the click event from the outbound and inbound HL7 detail presenters, passing on
		/// their original sender and args.
		/// </summary>
		public event EventHandler<LogMessageListSelectionEventArgs> ShowProfileDefinition_Clicked;
		#endregion

		#region Attributes
		/// <summary>
		/// Besides being the view, this holds the current TaskTypeModel that every DataChanged
		/// handler updates in place.
		/// </summary>
		private ITaskTypeControlView _view;
		private ResourceManager _resourceManager;
		/// <summary>
		/// There is one field per task type, and each is non-null only while its presenter is
		/// subscribed. After UpdateDisplay runs with a task of a known type, only the field for
		/// that type can still be set.
		/// </summary>
		private OutboundHL7TaskDetailControlPresenter _outboundHL7TaskDetailControlPresenter;
		private OutboundHL7FileTaskDetailControlPresenter _outboundHL7FileTaskDetailControlPresenter;
		private SQLQueryTaskDetailControlPresenter _sQLQueryTaskDetailControlPresenter;
		private ManualTaskDetailControlPresenter _manualTaskDetailControlPresenter;
		private InboundHL7TaskDetailControlPresenter _inboundHL7TaskDetailControlPresenter;
		private CommandLineTaskDetailControlPresenter _commandLineTaskDetailControlPresenter;
		private HL7FileReaderTaskDetailControlPresenter _hl7FileReaderTaskDetailControlPresenter;
		private WebServiceTaskDetailControlPresenter _webServiceTaskDetailControlPresenter;
		private JavascriptTaskDetailControlPresenter _javascriptTaskDetailPresenter;
		#endregion

		#region Public Operations

		#region RegisterView
		/// <summary>
		/// The view and resource manager are stored only when the base class reports the
		/// registration succeeded; any exception is routed to ManageException instead of
		/// propagating.
		/// </summary>
		public void RegisterView(ITaskTypeControlView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				if (base.IsViewRegistered)
				{
					_view = view;
					_resourceManager = resourceManager;
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region UnregisterView
		/// <summary>
		/// Detaches and clears every detail presenter, in the same order as
		/// UnregisterTaskDetailControlExcept. Any exception ends the sequence and is discarded
		/// without being passed to ManageException.
		/// </summary>
		public void UnregisterView()
		{
			try
			{
				UnregisterOutboundHL7TaskDetailControl();
				UnregisterOutboundHL7FileTaskDetailControl();
                UnregisterSQLQueryTaskDetailControl();
				UnregisterManualTaskDetailControl();
				UnregisterInboundHL7TaskDetailControl();
				UnregisterCommandLineTaskDetailControl();
				UnregisterHL7FileReaderTaskDetailControl();
				UnregisterWebServiceTaskDetailControl();
				UnregisterJavascriptTaskDetailControl();
			}
			catch 
			{ }
		}
		#endregion

		#region DisplayData
		/// <summary>
		/// The model is assigned to the view before UpdateDisplay runs because UpdateDisplay reads
		/// the task back from _view.Task, not from the argument.
		/// </summary>
		public void DisplayData(TaskTypeModel data)
		{
			try
			{
				_view.Task = data;
				UpdateDisplay();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#endregion

		#region Operations

		#region OutboundHL7TaskDetailControlPresenter_OutboundHL7TaskDetail_DataChanged
		/// <summary>
		/// Merges an edited outbound HL7 definition into the current task. Null args or a null
		/// detail are ignored, so no event is raised for them.
		/// </summary>
		private void OutboundHL7TaskDetailControlPresenter_OutboundHL7TaskDetail_DataChanged(object sender, OutboundHL7TaskDetailDataChangedEventArgs e)
		{
			try
			{
				if (e != null && e.OutboundHL7TaskDetail != null)
				{
					// UpdateTask changes the existing TaskTypeModel rather than replacing it, so
					// the view and any listeners keep the same object.
					_view.Task.UpdateTask(e.OutboundHL7TaskDetail.GetObjectFromModel());

					// The args wrap the whole updated task rather than just the detail, so
					// listeners see every field of the task.
					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}

        /// <summary>
        /// The inbound HL7 presenter is also subscribed to this handler, so clicks from either HL7
        /// presenter go out through the same event.
        /// </summary>
        private void OutboundHL7TaskDetailControlPresenter_ShowProfileDefinition_Clicked(object sender, Almevan.Shared.HL7.UI.Presentation.LogMessageListSelectionEventArgs e)
        {
            OnShowProfileDefinition_Clicked(sender, e);
        }
		#endregion

		#region OutboundHL7FileTaskDetailControlPresenter_OutboundHL7FileTaskDetail_DataChanged
		/// <summary>
		/// Outbound HL7 file edits follow the same merge-then-raise sequence as the outbound HL7
		/// handler above.
		/// </summary>
		private void OutboundHL7FileTaskDetailControlPresenter_OutboundHL7FileTaskDetail_DataChanged(object sender, OutboundHL7FileTaskDetailDataChangedEventArgs e)
		{
			try
			{
				if (e != null && e.OutboundHL7FileTaskDetail != null)
				{
					_view.Task.UpdateTask(e.OutboundHL7FileTaskDetail.GetObjectFromModel());

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region SQLQueryTaskDetailControlPresenter_SQLQueryTaskDetail_DataChanged
		/// <summary>
		/// SQL query edits are merged into _view.Task and then announced; null args or a null
		/// detail are skipped.
		/// </summary>
		private void SQLQueryTaskDetailControlPresenter_SQLQueryTaskDetail_DataChanged(object sender, SQLQueryTaskDetailDataChangedEventArgs e)
		{
			try
			{
				if (e != null && e.SQLQueryTaskDetail != null)
				{
					_view.Task.UpdateTask(e.SQLQueryTaskDetail.GetObjectFromModel());

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region ManualTaskDetailControlPresenter_ManualTaskDetail_DataChanged
		/// <summary>
		/// Manual task edits follow the same null check, UpdateTask call and Task_DataChanged
		/// sequence.
		/// </summary>
		private void ManualTaskDetailControlPresenter_ManualTaskDetail_DataChanged(object sender, ManualTaskDetailDataChangedEventArgs e)
		{
			try
			{
				if (e != null && e.ManualTaskDetail != null)
				{
					_view.Task.UpdateTask(e.ManualTaskDetail.GetObjectFromModel());

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region InboundHL7TaskDetailControlPresenter_InboundHL7TaskDetail_DataChanged
		/// <summary>
		/// Inbound HL7 edits are merged the same way; the inbound presenter's profile clicks are
		/// handled separately by the outbound click handler.
		/// </summary>
		private void InboundHL7TaskDetailControlPresenter_InboundHL7TaskDetail_DataChanged(object sender, InboundHL7TaskDetailDataChangedEventArgs e)
		{
			try
			{
				if (e != null && e.InboundHL7TaskDetail != null)
				{
					_view.Task.UpdateTask(e.InboundHL7TaskDetail.GetObjectFromModel());

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region CommandLineTaskDetailControlPresenter_CommandLineTaskDetail_DataChanged
		/// <summary>
		/// Command-line task edits are merged into the current task and announced; null input is
		/// skipped.
		/// </summary>
		private void CommandLineTaskDetailControlPresenter_CommandLineTaskDetail_DataChanged(object sender, CommandLineTaskDetailDataChangedEventArgs e)
		{
			try
			{
				if (e != null && e.CommandLineTaskDetail != null)
				{
					_view.Task.UpdateTask(e.CommandLineTaskDetail.GetObjectFromModel());

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region HL7FileReaderTaskDetailControlPresenter_HL7FileReaderTaskDetail_DataChanged
		/// <summary>
		/// This event uses untyped ObjectEventArgs, so the payload has to be type-checked before it
		/// is cast.
		/// </summary>
		private void HL7FileReaderTaskDetailControlPresenter_HL7FileReaderTaskDetail_DataChanged(object sender, ObjectEventArgs e)
		{
			try
			{
				// A payload that is empty or not an HL7FileReaderTaskDetailModel is ignored
				// silently; neither UpdateTask nor the event runs.
				if (ObjectEventArgsUtil.IsNullOrEmpty(e) == false && e.Object is HL7FileReaderTaskDetailModel)
				{
					var fileReaderTaskDefinition = ((HL7FileReaderTaskDetailModel)e.Object).GetObjectFromModel();

					_view.Task.UpdateTask(fileReaderTaskDefinition);

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region WebServiceTaskDetailControlPresenter_WebServiceTaskDetail_DataChanged
		/// <summary>
		/// As with the file reader, the untyped payload must be a WebServiceTaskDetailModel, or the
		/// edit is ignored.
		/// </summary>
		private void WebServiceTaskDetailControlPresenter_WebServiceTaskDetail_DataChanged(object sender, ObjectEventArgs e)
		{
			try
			{
				if (ObjectEventArgsUtil.IsNullOrEmpty(e) == false && e.Object is WebServiceTaskDetailModel)
				{
					var WebServiceTaskDefinition = ((WebServiceTaskDetailModel)e.Object).GetObjectFromModel();

					_view.Task.UpdateTask(WebServiceTaskDefinition);

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
                }
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#region JavascriptTaskDetailPresenter_JavascriptTaskDetail_DataChanged
		/// <summary>
		/// The generic ObjectEventArgs already fixes the payload type, so only emptiness is checked
		/// here, not the type.
		/// </summary>
		private void JavascriptTaskDetailPresenter_JavascriptTaskDetail_DataChanged(object sender, ObjectEventArgs<JavascriptTaskDetailModel> e)
		{
			try
			{
				// Once this check passes, e.Object is dereferenced directly, so the check must
				// rule out a null payload.
				if (ObjectEventArgsUtil.IsNullOrEmpty(e) == false)
				{
					var JavascriptTaskDefinition = e.Object.GetObjectFromModel();

					_view.Task.UpdateTask(JavascriptTaskDefinition);

					TaskDataChangedEventArgs taskDataChangedEventArgs = new TaskDataChangedEventArgs(_view.Task);
					OnTask_DataChanged(sender, taskDataChangedEventArgs);
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#endregion

		#region Events Handling

		#region On Task_DataChanged
		/// <summary>
		/// The event is invoked only when it has subscribers; with none, the merged change stays in
		/// _view.Task and nothing else is notified.
		/// </summary>
		protected void OnTask_DataChanged(object sender, TaskDataChangedEventArgs e)
		{
			if (Task_DataChanged != null)
				Task_DataChanged(sender, e);
		}
		#endregion

		#region On ShowProfileDefinition_Clicked
		/// <summary>
		/// Invoked only when someone has subscribed; otherwise the click from the detail presenter
		/// is dropped.
		/// </summary>
		protected void OnShowProfileDefinition_Clicked(object sender, LogMessageListSelectionEventArgs e)
		{
			if (ShowProfileDefinition_Clicked != null)
				ShowProfileDefinition_Clicked(sender, e);
		}
		#endregion

		#endregion

		#region Private Operations

		#region UnregisterOutboundHL7TaskDetailControl
		/// <summary>
		/// Unsubscribing from both events before the field is cleared stops a detached presenter
		/// from still writing into _view.Task.
		/// </summary>
		private void UnregisterOutboundHL7TaskDetailControl()
		{
			if (_outboundHL7TaskDetailControlPresenter != null)
			{
				_outboundHL7TaskDetailControlPresenter.OutboundHL7TaskDetail_DataChanged -= new EventHandler<OutboundHL7TaskDetailDataChangedEventArgs>(OutboundHL7TaskDetailControlPresenter_OutboundHL7TaskDetail_DataChanged);
                _outboundHL7TaskDetailControlPresenter.ShowProfileDefinition_Clicked -= new EventHandler<LogMessageListSelectionEventArgs>(OutboundHL7TaskDetailControlPresenter_ShowProfileDefinition_Clicked);

                // Clearing the field makes the next UpdateDisplay for an outbound HL7 task ask the
                // view for the control again and resubscribe.
                _outboundHL7TaskDetailControlPresenter = null;
			}
		}
		#endregion

		#region UnregisterOutboundHL7FileTaskDetailControl
		/// <summary>
		/// Only the data-changed event is removed here, because this presenter was given no click
		/// subscription.
		/// </summary>
		private void UnregisterOutboundHL7FileTaskDetailControl()
		{
			if (_outboundHL7FileTaskDetailControlPresenter != null)
			{
				_outboundHL7FileTaskDetailControlPresenter.OutboundHL7FileTaskDetail_DataChanged -= new EventHandler<OutboundHL7FileTaskDetailDataChangedEventArgs>(OutboundHL7FileTaskDetailControlPresenter_OutboundHL7FileTaskDetail_DataChanged);

				_outboundHL7FileTaskDetailControlPresenter = null;
			}
		}
		#endregion

        #region UnregisterSQLQueryTaskDetailControl
        private void UnregisterSQLQueryTaskDetailControl()
        {
            if (_sQLQueryTaskDetailControlPresenter != null)
            {
                _sQLQueryTaskDetailControlPresenter.SQLQueryTaskDetail_DataChanged -= new EventHandler<SQLQueryTaskDetailDataChangedEventArgs>(SQLQueryTaskDetailControlPresenter_SQLQueryTaskDetail_DataChanged);

                _sQLQueryTaskDetailControlPresenter = null;
            }
        }
        #endregion

		#region UnregisterManualTaskDetailControl
		private void UnregisterManualTaskDetailControl()
		{
			if (_manualTaskDetailControlPresenter != null)
			{
				_manualTaskDetailControlPresenter.ManualTaskDetail_DataChanged -= new EventHandler<ManualTaskDetailDataChangedEventArgs>(ManualTaskDetailControlPresenter_ManualTaskDetail_DataChanged);

				_manualTaskDetailControlPresenter = null;
			}
		}
		#endregion

		#region UnregisterInboundHL7TaskDetailControl
		private void UnregisterInboundHL7TaskDetailControl()
		{
			if (_inboundHL7TaskDetailControlPresenter != null)
			{
				_inboundHL7TaskDetailControlPresenter.InboundHL7TaskDetail_DataChanged -= new EventHandler<InboundHL7TaskDetailDataChangedEventArgs>(InboundHL7TaskDetailControlPresenter_InboundHL7TaskDetail_DataChanged);
                // The removed handler is the outbound click handler because that is the one
                // UpdateDisplay attached to the inbound presenter.
                _inboundHL7TaskDetailControlPresenter.ShowProfileDefinition_Clicked -= new EventHandler<LogMessageListSelectionEventArgs>(OutboundHL7TaskDetailControlPresenter_ShowProfileDefinition_Clicked);

                _inboundHL7TaskDetailControlPresenter = null;
			}
		}
		#endregion

		#region UnregisterCommandLineTaskDetailControl
		private void UnregisterCommandLineTaskDetailControl()
		{
			if (_commandLineTaskDetailControlPresenter != null)
			{
				_commandLineTaskDetailControlPresenter.CommandLineTaskDetail_DataChanged -= new EventHandler<CommandLineTaskDetailDataChangedEventArgs>(CommandLineTaskDetailControlPresenter_CommandLineTaskDetail_DataChanged);

				_commandLineTaskDetailControlPresenter = null;
			}
		}
		#endregion

		#region UnregisterHL7FileReaderTaskDetailControl
		private void UnregisterHL7FileReaderTaskDetailControl()
		{
			if (_hl7FileReaderTaskDetailControlPresenter != null)
			{
				_hl7FileReaderTaskDetailControlPresenter.HL7FileReaderTaskDetail_DataChanged -= new EventHandler<ObjectEventArgs>(HL7FileReaderTaskDetailControlPresenter_HL7FileReaderTaskDetail_DataChanged);

				_hl7FileReaderTaskDetailControlPresenter = null;
			}
		}
		#endregion

		#region UnregisterWebServiceTaskDetailControl
		private void UnregisterWebServiceTaskDetailControl()
		{
			if (_webServiceTaskDetailControlPresenter != null)
			{
				_webServiceTaskDetailControlPresenter.WebServiceTaskDetail_DataChanged -= new EventHandler<ObjectEventArgs>(WebServiceTaskDetailControlPresenter_WebServiceTaskDetail_DataChanged);

				_webServiceTaskDetailControlPresenter = null;
			}
		}
		#endregion

		#region UnregisterJavascriptTaskDetailControl
		private void UnregisterJavascriptTaskDetailControl()
		{
			if (_javascriptTaskDetailPresenter != null)
			{
				_javascriptTaskDetailPresenter.JavascriptTaskDetail_DataChanged -= new EventHandler<ObjectEventArgs<JavascriptTaskDetailModel>>(JavascriptTaskDetailPresenter_JavascriptTaskDetail_DataChanged);

				_javascriptTaskDetailPresenter = null;
			}
		}
		#endregion

		#region UnregisterTaskDetailControlExcept
		/// <summary>
		/// Unregisters every detail presenter except the one for the given type. For example,
		/// passing SQLQueryTask clears the other eight and leaves an existing SQL presenter
		/// subscribed so it can be reused. A type that matches none of the nine cases clears all of
		/// them.
		/// </summary>
		private void UnregisterTaskDetailControlExcept(TestElementType exception)
		{
			if (exception != TestElementType.OutboundHL7Task)
				UnregisterOutboundHL7TaskDetailControl();

			if (exception != TestElementType.OutboundHL7FileTask)
				UnregisterOutboundHL7FileTaskDetailControl();

            if (exception != TestElementType.SQLQueryTask)
                UnregisterSQLQueryTaskDetailControl();

			if (exception != TestElementType.ManualTask)
				UnregisterManualTaskDetailControl();

			if (exception != TestElementType.InboundHL7Task)
				UnregisterInboundHL7TaskDetailControl();

			if (exception != TestElementType.CommandLineTask)
				UnregisterCommandLineTaskDetailControl();

			if (exception != TestElementType.HL7FileReaderTask)
				UnregisterHL7FileReaderTaskDetailControl();

			if (exception != TestElementType.WebServiceTask)
				UnregisterWebServiceTaskDetailControl();

			if (exception != TestElementType.JavascriptTask)
				UnregisterJavascriptTaskDetailControl();
		}
		#endregion

		#region UpdateDisplay
		/// <summary>
		/// When there is no task, or the model contains none, nothing is done; any presenter that
		/// is already shown stays subscribed.
		/// </summary>
		private void UpdateDisplay()
		{
			try
			{
				if (_view.Task != null && _view.Task.ContainsTask)
				{
					// Other presenters are detached before the switch so that only the current
					// type's presenter can change _view.Task. A TaskType with no case leaves no
					// presenter at all.
					UnregisterTaskDetailControlExcept(_view.Task.TaskType);

					switch (_view.Task.TaskType)
					{
						case TestElementType.OutboundHL7Task:
						{
							// A presenter that survived the unregister step is reused, and only
							// DisplayData runs again. This avoids asking the view for a second
							// control and subscribing the handler twice.
							if (_outboundHL7TaskDetailControlPresenter == null)
							{
								_outboundHL7TaskDetailControlPresenter = _view.ShowOutboundHL7TaskDetailControl();
								_outboundHL7TaskDetailControlPresenter.OutboundHL7TaskDetail_DataChanged += new EventHandler<OutboundHL7TaskDetailDataChangedEventArgs>(OutboundHL7TaskDetailControlPresenter_OutboundHL7TaskDetail_DataChanged);
                                _outboundHL7TaskDetailControlPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(OutboundHL7TaskDetailControlPresenter_ShowProfileDefinition_Clicked);
                            }

                            // Each case pulls the typed definition from the task and wraps it with
                            // the read-only flag and the scenario suite before handing it to the
                            // presenter.
                            _outboundHL7TaskDetailControlPresenter.DisplayData(new OutboundHL7TaskDetailModel(_view.Task.GetObjectFromModel<OutboundMessageTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));
							break;
						}
						case TestElementType.OutboundHL7FileTask:
						{
							if (_outboundHL7FileTaskDetailControlPresenter == null)
							{
								_outboundHL7FileTaskDetailControlPresenter = _view.ShowOutboundHL7FileTaskDetailControl();
								_outboundHL7FileTaskDetailControlPresenter.OutboundHL7FileTaskDetail_DataChanged += new EventHandler<OutboundHL7FileTaskDetailDataChangedEventArgs>(OutboundHL7FileTaskDetailControlPresenter_OutboundHL7FileTaskDetail_DataChanged);
							}

							// The file variant reads the same OutboundMessageTaskDefinition type
							// as the outbound HL7 case and only wraps it in a different detail
							// model.
							_outboundHL7FileTaskDetailControlPresenter.DisplayData(new OutboundHL7FileTaskDetailModel(_view.Task.GetObjectFromModel<OutboundMessageTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));
							break;
						}
						case TestElementType.SQLQueryTask:
						{
							if (_sQLQueryTaskDetailControlPresenter == null)
							{
								_sQLQueryTaskDetailControlPresenter = _view.ShowSQLQueryTaskDetailControl();
								_sQLQueryTaskDetailControlPresenter.SQLQueryTaskDetail_DataChanged += new EventHandler<SQLQueryTaskDetailDataChangedEventArgs>(SQLQueryTaskDetailControlPresenter_SQLQueryTaskDetail_DataChanged);
							}

							_sQLQueryTaskDetailControlPresenter.DisplayData(new SQLQueryTaskDetailModel(_view.Task.GetObjectFromModel<SQLQueryTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));
							break;
						}
						case TestElementType.ManualTask:
						{
							if (_manualTaskDetailControlPresenter == null)
							{
								_manualTaskDetailControlPresenter = _view.ShowManualTaskDetailControl();
								_manualTaskDetailControlPresenter.ManualTaskDetail_DataChanged += new EventHandler<ManualTaskDetailDataChangedEventArgs>(ManualTaskDetailControlPresenter_ManualTaskDetail_DataChanged);
							}

							_manualTaskDetailControlPresenter.DisplayData(new ManualTaskDetailModel(_view.Task.GetObjectFromModel<ManualTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));
							break;
						}
						case TestElementType.InboundHL7Task:
						{
							if (_inboundHL7TaskDetailControlPresenter == null)
							{
								_inboundHL7TaskDetailControlPresenter = _view.ShowInboundHL7TaskDetailControl();
                                _inboundHL7TaskDetailControlPresenter.InboundHL7TaskDetail_DataChanged += new EventHandler<InboundHL7TaskDetailDataChangedEventArgs>(InboundHL7TaskDetailControlPresenter_InboundHL7TaskDetail_DataChanged);
                                // The inbound presenter's profile clicks reuse the outbound click
                                // handler, which is why UnregisterInboundHL7TaskDetailControl
                                // removes that same handler.
                                _inboundHL7TaskDetailControlPresenter.ShowProfileDefinition_Clicked += new EventHandler<LogMessageListSelectionEventArgs>(OutboundHL7TaskDetailControlPresenter_ShowProfileDefinition_Clicked);
                            }

							// The inbound model also takes the task's Action, and its constructor
							// takes the read-only flag after the scenario suite, unlike the other
							// models.
							_inboundHL7TaskDetailControlPresenter.DisplayData(new InboundHL7TaskDetailModel(_view.Task.GetObjectFromModel<InboundMessageTaskDefinition>(), _view.Task.Action, _view.Task.ScenarioSuite, _view.Task.IsReadOnly));
							break;
						}
						case TestElementType.CommandLineTask:
						{
							if (_commandLineTaskDetailControlPresenter == null)
							{
								_commandLineTaskDetailControlPresenter = _view.ShowCommandLineTaskDetailControl();
								_commandLineTaskDetailControlPresenter.CommandLineTaskDetail_DataChanged += new EventHandler<CommandLineTaskDetailDataChangedEventArgs>(CommandLineTaskDetailControlPresenter_CommandLineTaskDetail_DataChanged);
							}

							_commandLineTaskDetailControlPresenter.DisplayData(new CommandLineTaskDetailModel(_view.Task.GetObjectFromModel<CommandLineTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));
							break;
						}
						case TestElementType.HL7FileReaderTask:
						{
							if (_hl7FileReaderTaskDetailControlPresenter == null)
							{
								_hl7FileReaderTaskDetailControlPresenter = _view.ShowHL7FileReaderTaskDetailControl();
								_hl7FileReaderTaskDetailControlPresenter.HL7FileReaderTaskDetail_DataChanged += new EventHandler<ObjectEventArgs>(HL7FileReaderTaskDetailControlPresenter_HL7FileReaderTaskDetail_DataChanged);
							}

							_hl7FileReaderTaskDetailControlPresenter.DisplayData(new HL7FileReaderTaskDetailModel(_view.Task.GetObjectFromModel<FileReaderTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));

							break;
						}
						case TestElementType.WebServiceTask:
						{
							if (_webServiceTaskDetailControlPresenter == null)
							{
								_webServiceTaskDetailControlPresenter = _view.ShowWebServiceControl();
								_webServiceTaskDetailControlPresenter.WebServiceTaskDetail_DataChanged += new EventHandler<ObjectEventArgs>(WebServiceTaskDetailControlPresenter_WebServiceTaskDetail_DataChanged);
							}

							_webServiceTaskDetailControlPresenter.DisplayData(new WebServiceTaskDetailModel(_view.Task.GetObjectFromModel<WebServiceTaskDefinition>(), _view.Task.IsReadOnly, _view.Task.ScenarioSuite));

							break;
						}
						case TestElementType.JavascriptTask:
						{
							if (_javascriptTaskDetailPresenter == null)
							{
								_javascriptTaskDetailPresenter = _view.ShowJavascriptTaskDetailControl();
								_javascriptTaskDetailPresenter.JavascriptTaskDetail_DataChanged += new EventHandler<ObjectEventArgs<JavascriptTaskDetailModel>>(JavascriptTaskDetailPresenter_JavascriptTaskDetail_DataChanged);
							}

							// The read-only flag is set through an object initializer here because
							// this model's constructor takes only the definition and the scenario
							// suite.
							_javascriptTaskDetailPresenter.DisplayData(new JavascriptTaskDetailModel(_view.Task.GetObjectFromModel<JavascriptTaskDefinition>(), _view.Task.ScenarioSuite) { IsReadOnly = _view.Task.IsReadOnly });

							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Failures in creating a control, subscribing or displaying data are reported as
				// technical errors, and the presenters already updated keep their state.
				ManageException(ErrorType.Technical, ex);
			}
		}
		#endregion

		#endregion
	}
}
