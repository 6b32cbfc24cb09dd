using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.Util;
using Almevan.ServerAdapter;
using System.Runtime.InteropServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI.Util
{
	public class FormUtil
	{
		#region HIDE FORM

		const int GWL_STYLE = -16;
		const int WS_DISABLED = 0x08000000;

		[DllImport("user32.dll")]
		static extern int GetWindowLong(IntPtr hWnd, int nIndex);

		[DllImport("user32.dll")]
		static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

		#endregion
		protected delegate void ShowErrorDelegate(Form form, ErrorMessage errorMessage);

		protected delegate void SetSpecificFormEnabledDelegate(IWin32Window window, Boolean enabled);

		public static Boolean ShowRegistration(Form form, RegistrationErrorType registrationErrorType)
		{
			return NavigationManager.Instance.ShowRegistration(form, false, registrationErrorType);
		}

		public static void ShowSendFeedback(Form form)
		{
			NavigationManager.Instance.ShowSendFeedback(form);
		}

		public static AboutBoxPresenter ShowAboutBox(Form form, AboutBoxModel data)
		{
			return NavigationManager.Instance.ShowAboutBox(form, data);
		}

		public static ServerLoginPresenter ShowServerLogin(Form form, Boolean librarySelection)
		{
			return NavigationManager.Instance.ShowServerLogin(librarySelection, form);
		}

		public static ServerUserAccountPresenter ShowServerUserAccount(Form form)
		{
			return NavigationManager.Instance.ShowServerUserAccount(form);
		}

		public static ServerChangePasswordPresenter ShowServerChangePassword(Form form)
		{
            return NavigationManager.Instance.ShowServerChangePassword(form); ;
		}

		public static ManageLibraryPresenter ShowManageLibrary(Form form, ManageLibraryModel data)
		{
			return NavigationManager.Instance.ShowManageLibrary(form, data);
		}

		public static ServerCommitPresenter ShowServerCommit(Form form, ServerCommitModel model)
		{
			return NavigationManager.Instance.ShowServerCommit(model, form);
		}

		public static SimpleTextEntryDialogResult ShowSimpleTextEntry(Form form, SimpleTextEntryArgs args)
		{
			return NavigationManager.Instance.ShowSimpleTextEntry(form, args);
		}

		public static DidYouKnowPresenter ShowDidYouKnow(Form form, DidYouKnowEntry data)
		{
			return NavigationManager.Instance.ShowDidYouKnow(form, data);
		}

		// Methods

		public static void CloseForm(Form form)
		{
			form.Close();
			form.Dispose();
		}

		public static void ShowError(Form form, ErrorMessage errorMessage)
		{
			if (form != null)
			{
				if (form.InvokeRequired)
				{
					ShowErrorDelegate sed = new ShowErrorDelegate(ShowError);
					form.Invoke(sed, new object[] { form, errorMessage });
					return;
				}
			}

			try
			{
				MessageUtil.ShowErrorMessage(errorMessage, form);
			}
			catch
			{ }
		}

		public static void ShowConfirmation(Form form, InformationMessage confirmationMessage)
		{
			MessageUtil.ShowInformationMessage(confirmationMessage, form);
		}

		public static void ShowWarning(Form form, WarningMessage warningMessage)
		{
			MessageUtil.ShowWarningMessage(warningMessage, form);
		}

		public static DialogResult ShowQuestion(Form form, QuestionMessage questionMessage)
		{
			ProgressUtil.SuspendProgressIcon();
			WaitUtil.SuspendWaitIcon();
			DialogResult dr = MessageUtil.ShowQuestionMessage(questionMessage, form);
			ProgressUtil.ResumeProgressIcon();
			WaitUtil.ResumeWaitIcon();
			return dr;
		}

		public static void ShowErrors(Form topForm, String title, String message, String errors)
		{
			ErrorList.ShowErrorList(topForm, title, message, errors);
		}

		public static void ShowWaitIcon(Form form, String message)
		{
			ShowWaitIcon(form, message, false, false);
		}

		public static void ShowWaitIcon(Form form, String message, Boolean cancelEnabled)
		{
			ShowWaitIcon(form, message, cancelEnabled, false);
		}

		public static void ShowWaitIcon(Form form, String message, Boolean cancelEnabled, Boolean disableForm)
		{
			WaitUtil.ShowWaitIcon(message, cancelEnabled);
			if (disableForm) SetSpecificFormEnabled(form, false);
		}

		public static void UpdateWaitIcon(String message)
		{
			WaitUtil.UpdateWaitIcon(message);
		}

		public static void HideWaitIcon(Form form)
		{
			SetSpecificFormEnabled(form, true);
			WaitUtil.HideWaitIcon();
		}

		public static void ShowLoadingIcon(Form form)
		{
			ShowLoadingIcon(form, false);
		}

		public static void ShowLoadingIcon(Form form, Boolean disableForm)
		{
			String message = ResourceUtil.GetResource(Resource.ResourceManager, "msgBaseControlShowLoadingIcon");
			ShowWaitIcon(form, message, false, disableForm);
		}

		public static void HideLoadingIcon(Form form)
		{
			HideWaitIcon(form);
		}

		public static void ShowSavingIcon(Form form)
		{
			ShowSavingIcon(form, false);
		}

		public static void ShowSavingIcon(Form form, Boolean disableForm)
		{
			String message = ResourceUtil.GetResource(Resource.ResourceManager, "msgBaseControlShowSavingIcon");
			ShowWaitIcon(form, message, false, disableForm);
		}

		public static void HideSavingIcon(Form form)
		{
			HideWaitIcon(form);
		}

		public static void ShowProgressIcon(Form form, String message, Int32 totalElement)
		{
			ShowProgressIcon(form, message, totalElement, true, false);
		}

		public static void ShowProgressIcon(Form form, String message, Int32 totalElement, Boolean cancelEnabled)
		{
			ShowProgressIcon(form, message, totalElement, cancelEnabled, false);
		}

		public static void ShowProgressIcon(Form form, String message, Int32 totalElement, Boolean cancelEnabled, Boolean disableForm)
		{
			ProgressUtil.ShowProgressIcon(message, totalElement, cancelEnabled);
			if (disableForm) SetSpecificFormEnabled(form, false);
		}

		public static void UpdateProgressIcon(String message, Int32 currentElement, Int32 totalElement)
		{
			ProgressUtil.UpdateProgressIcon(message, currentElement, totalElement);
		}

		public static void HideProgressIcon(Form form)
		{
			ProgressUtil.HideProgressIcon();
			SetSpecificFormEnabled(form, true);
		}

		/// <summary>
		/// Will attempt to show the best open dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the open and browse local dialogs will be displayed with local options
		/// </summary>
		public static OpenDialogResult ShowOpenDialog(Form form, String title, DocumentPackageType filter, OpenDialogType type)
		{
			return ShowOpenDialog(form, title, new HashSet<DocumentPackageType>() { filter }, type);
		}

		/// <summary>
		/// Will attempt to show the best open dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the open and browse local dialogs will be displayed with local options
		/// </summary>
		public static OpenDialogResult ShowOpenDialog(Form form, String title, HashSet<DocumentPackageType> filters, OpenDialogType type)
		{
			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalOpenDialog(form, title, DocumentPackageTypeUtil.GetFilter(filters), DocumentPackageTypeUtil.GetDefaultExtension(filters), type);
			// Licensed server explorer
			return ShowLibraryOpenDialog(form, title, filters, type, null);
		}

		/// <summary>
		/// Will attempt to show the best open dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the open and browse local dialogs will be displayed with local options
		/// </summary>
		public static OpenDialogResult ShowOpenDialog(Form form, String title, String filter, String defaultExtension, OpenDialogType type)
		{
			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalOpenDialog(form, title, filter, defaultExtension, type);
			// Licensed server explorer
			return ShowLibraryOpenDialog(form, title, (HashSet<DocumentPackageType>)null, type, null);
		}

		/// <summary>
		/// Will attempt to show the best open dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the open and browse local dialogs will be displayed with local options
		/// </summary>
		public static OpenDialogResult ShowOpenDialog(Form form, OpenSaveLibraryItemModel data)
		{
			data.BrowseLocalVisible = true;
			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalOpenDialog(form, data);
			// Licensed server explorer
			return ShowLibraryOpenDialog(form, data);
		}

		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, String title, DocumentPackageType filter)
		{
			return ShowSaveDialog(form, title, filter, String.Empty, true);
		}

		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, String title, DocumentPackageType filter, String fileName)
		{
			return ShowSaveDialog(form, title, filter, fileName, true);
		}

		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, String title, DocumentPackageType filter, String fileName, bool overwritePrompt)
		{
			if (String.IsNullOrEmpty(fileName))
				fileName = DocumentPackageTypeUtil.GetNewFileName(filter);

			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalSaveDialog(form, title, DocumentPackageTypeUtil.GetFilter(filter), DocumentPackageTypeUtil.GetDefaultExtension(filter), fileName, overwritePrompt);
			// Licensed server explorer
			return ShowLibrarySaveDialog(form, title, new HashSet<DocumentPackageType>() { filter }, fileName, overwritePrompt);
		}



		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, String title, String filter, String defaultExtension)
		{
			return ShowSaveDialog(form, title, filter, defaultExtension, String.Empty);
		}

		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, String title, String filter, String defaultExtension, String fileName)
		{
			return ShowSaveDialog(form, title, filter, defaultExtension, fileName, true);
		}

		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, String title, String filter, String defaultExtension, String fileName, bool overwritePrompt)
		{
			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalSaveDialog(form, title, filter, defaultExtension, fileName, overwritePrompt);

			// Licensed server explorer
			return ShowLibrarySaveDialog(form, title, null, fileName, overwritePrompt);
		}

		/// <summary>
		/// Will attempt to show the best save dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the save and browse local dialogs will be displayed with local options
		/// </summary>
		public static SaveDialogResult ShowSaveDialog(Form form, OpenSaveLibraryItemModel data)
		{
			data.BrowseLocalVisible = true;
			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalSaveDialog(form, data);

			// Licensed server explorer
			return ShowLibrarySaveDialog(form, data);
		}

		/// <summary>
		/// Will attempt to show the best select folder dialog for the current application state.
		/// If the application is connected to the cloud/server,
		/// the select folder and browse local dialogs will be displayed with local options
		/// </summary>
		public static OpenDialogResult ShowSelectFolderDialog(Form form, String title)
		{
			// Local explorer
			if (!ApplicationContext.Instance.IsWorkgroupEdition && !Adapter.Instance.UseServer)
				return ShowLocalSelectFolderDialog(form, title);

			// Licensed server explorer
			return ShowLibrarySelectFolderDialog(form, title);
		}

		#region SHOW LOCAL

		/// <summary>
		/// Shows the local open dialog
		/// </summary>
		public static OpenDialogResult ShowLocalOpenDialog(Form form, String title, String filter, String defaultExtension, OpenDialogType type)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = title;
			dialog.Multiselect = type == OpenDialogType.Multiple;
			dialog.Filter = filter;
			dialog.DefaultExt = defaultExtension;

			if (dialog.ShowDialog(form) == DialogResult.OK)
			{
				if (type != OpenDialogType.Multiple)
					return new OpenDialogResult(dialog.FileName);
				return new OpenDialogResult(dialog.FileNames.ToList());
			}
			return null;
		}

		/// <summary>
		/// Shows the local open dialog
		/// </summary>
		public static OpenDialogResult ShowLocalOpenDialog(Form form, OpenSaveLibraryItemModel data)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Title = data.Title;
			dialog.Multiselect = data.OpenType == OpenDialogType.Multiple;
			dialog.Filter = DocumentPackageTypeUtil.GetFilter(data.Filters);
			dialog.DefaultExt = DocumentPackageTypeUtil.GetDefaultExtension(data.Filters);

			if (dialog.ShowDialog(form) == DialogResult.OK)
			{
				if (data.OpenType != OpenDialogType.Multiple)
					return new OpenDialogResult(dialog.FileName);
				return new OpenDialogResult(dialog.FileNames.ToList());
			}
			return null;
		}

		/// <summary>
		/// Shows the local save dialog
		/// </summary>
		public static SaveDialogResult ShowLocalSaveDialog(Form form, String title, DocumentPackageType filter, String fileName)
		{
			return ShowLocalSaveDialog(form, title, DocumentPackageTypeUtil.GetFilter(filter), DocumentPackageTypeUtil.GetDefaultExtension(filter), fileName, true);
		}

		/// <summary>
		/// Shows the local save dialog
		/// </summary>
		public static SaveDialogResult ShowLocalSaveDialog(Form form, String title, DocumentPackageType filter, String fileName, bool overwritePrompt)
		{
			return ShowLocalSaveDialog(form, title, DocumentPackageTypeUtil.GetFilter(filter), DocumentPackageTypeUtil.GetDefaultExtension(filter), fileName, overwritePrompt);
		}

		/// <summary>
		/// Shows the local save dialog
		/// </summary>
		public static SaveDialogResult ShowLocalSaveDialog(Form form, String title, String filter, String defaultExtension)
		{
			return ShowLocalSaveDialog(form, title, filter, defaultExtension, String.Empty);
		}

		/// <summary>
		/// Shows the local save dialog
		/// </summary>
		public static SaveDialogResult ShowLocalSaveDialog(Form form, String title, String filter, String defaultExtension, String fileName)
		{
			return ShowLocalSaveDialog(form, title, filter, defaultExtension, fileName, true);
		}

		/// <summary>
		/// Shows the local save dialog
		/// </summary>
		public static SaveDialogResult ShowLocalSaveDialog(Form form, String title, String filter, String defaultExtension, String fileName, bool overwritePrompt)
		{
			SaveFileDialog dialog = new SaveFileDialog
				{
					Title = title,
					Filter = filter,
					DefaultExt = defaultExtension,
					FileName = fileName,
					OverwritePrompt = overwritePrompt
				};

			if (dialog.ShowDialog(form) == DialogResult.OK)
			{
				return new SaveDialogResult(dialog.FileName);
			}
			return null;
		}

		/// <summary>
		/// Shows the local save dialog
		/// </summary>
		public static SaveDialogResult ShowLocalSaveDialog(Form form, OpenSaveLibraryItemModel data)
		{
			SaveFileDialog dialog = new SaveFileDialog
			{
				Title = data.Title,
				Filter = DocumentPackageTypeUtil.GetFilter(data.Filters),
				DefaultExt = DocumentPackageTypeUtil.GetDefaultExtension(data.Filters),
				FileName = data.FileName,
				OverwritePrompt = data.ShowFileOverwritePrompt
			};

			if (dialog.ShowDialog(form) == DialogResult.OK)
			{
				return new SaveDialogResult(dialog.FileName);
			}
			return null;
		}

		/// <summary>
		/// Shows the local folder dialog
		/// </summary>
		public static OpenDialogResult ShowLocalSelectFolderDialog(Form form, String title)
		{
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			dialog.Description = title;
			dialog.ShowNewFolderButton = true;
			dialog.RootFolder = System.Environment.SpecialFolder.Desktop;

			if (dialog.ShowDialog(form) == DialogResult.OK)
			{
				return new OpenDialogResult(dialog.SelectedPath);
			}
			return null;
		}

		#endregion
		#region SHOW LIBRARY (SERVER)

		/// <summary>
		/// Shows the server open dialog
		/// </summary>
		public static OpenDialogResult ShowLibraryOpenDialog(Form form, String title, DocumentPackageType filter, OpenDialogType type)
		{
			return ShowLibraryOpenDialog(form, title, filter, type, null);
		}

		/// <summary>
		/// Shows the server open dialog
		/// </summary>
		public static OpenDialogResult ShowLibraryOpenDialog(Form form, String title, DocumentPackageType filter, OpenDialogType type, LibraryDocument documentToHide)
		{
			var data = ShowLibraryOpenSaveDialog(form, title, new HashSet<DocumentPackageType>() { filter }, String.Empty, type, OpenSaveLibraryItemType.Open, false, documentToHide, true);

			if (data != null)
			{
				if(type != OpenDialogType.Multiple)
					return new OpenDialogResult(data.SelectedFiles.FirstOrDefault());
				else
					return new OpenDialogResult(data.SelectedFiles);
			}
			return null;
		}

		/// <summary>
		/// Shows the server open dialog
		/// </summary>
		public static OpenDialogResult ShowLibraryOpenDialog(Form form, String title, HashSet<DocumentPackageType> filters, OpenDialogType type, LibraryDocument documentToHide)
		{
			var data = ShowLibraryOpenSaveDialog(form, title, filters, String.Empty, type, OpenSaveLibraryItemType.Open, false, documentToHide, false);

			if (data != null)
			{
				if(type != OpenDialogType.Multiple)
					return new OpenDialogResult(data.SelectedFiles.FirstOrDefault());
				else
					return new OpenDialogResult(data.SelectedFiles);
			}
			return null;
		}

		/// <summary>
		/// Shows the server open dialog
		/// </summary>
		public static OpenDialogResult ShowLibraryOpenDialog(Form form, OpenSaveLibraryItemModel data)
		{
			data.Type = OpenSaveLibraryItemType.Open;

			var selectedFile = ShowLibraryOpenSaveDialog(form, data);
			if (selectedFile != null)
			{
				if(selectedFile.OpenType == OpenDialogType.Multiple)
					return new OpenDialogResult(selectedFile.SelectedFiles);
				else
					return new OpenDialogResult(selectedFile.SelectedFiles.FirstOrDefault());
			}
			return null;
		}

		/// <summary>
		/// Shows the server save dialog
		/// </summary>
		public static SaveDialogResult ShowLibrarySaveDialog(Form form, String title, DocumentPackageType filter, String fileName)
		{
			var data = ShowLibraryOpenSaveDialog(form, title, new HashSet<DocumentPackageType>() { filter }, fileName, OpenDialogType.Single, OpenSaveLibraryItemType.Save, true, null, true);
			if (data != null && data.SelectedFiles.Count > 0)
				return new SaveDialogResult(data.SelectedFiles.FirstOrDefault());
			return null;
		}

		/// <summary>
		/// Shows the server save dialog
		/// </summary>
		public static SaveDialogResult ShowLibrarySaveDialog(Form form, OpenSaveLibraryItemModel data)
		{
			data.Type = OpenSaveLibraryItemType.Save;

			var selectedFile = ShowLibraryOpenSaveDialog(form, data);
			if (selectedFile != null)
			{
				return new SaveDialogResult(selectedFile.SelectedFiles.FirstOrDefault());
			}
			return null;
		}

		/// <summary>
		/// Shows the server folder dialog
		/// </summary>
		public static OpenDialogResult ShowLibrarySelectFolderDialog(Form form, String title)
		{
			return ShowLibrarySelectFolderDialog(form, title, true);
		}

		/// <summary>
		/// Shows the server folder dialog
		/// </summary>
		public static OpenDialogResult ShowLibrarySelectFolderDialog(Form form, String title, Boolean checkForWriteAccess)
		{
			var data = ShowLibraryOpenSaveDialog(form, title, null, String.Empty, OpenDialogType.Single, OpenSaveLibraryItemType.SelectFolder, checkForWriteAccess, null, true);
			if (data != null)
			{
				return new OpenDialogResult(data.SelectedFiles.FirstOrDefault());
			}
			return null;
		}

		public static void UpdateChangeStatus(Form form, Boolean isChanged)
		{
			if (isChanged)
			{
				if (!form.Text.Contains("*"))
				{
					form.Text += " *";
				}
			}
			else if (form.Text.Contains("*"))
			{
				form.Text = form.Text.Replace(" *", String.Empty);
			}
		}

		#endregion
		#region PRIVATE METHODS

		private static SaveDialogResult ShowLibrarySaveDialog(Form form, String title, HashSet<DocumentPackageType> filters, String fileName, bool overwritePrompt)
		{
			var data = ShowLibraryOpenSaveDialog(form, title, filters, fileName, OpenDialogType.Single, OpenSaveLibraryItemType.Save, true, null, overwritePrompt);
			if (data != null && data.SelectedFiles.Count > 0)
				return new SaveDialogResult(data.SelectedFiles.FirstOrDefault());
			return null;
		}

		private static OpenSaveLibraryItemModel ShowLibraryOpenSaveDialog(Form form, String title, HashSet<DocumentPackageType> filters, String fileName, OpenDialogType type, OpenSaveLibraryItemType openSaveLibraryItemType, Boolean checkForWriteAccess, LibraryDocument documentToHide, bool overwritePrompt)
		{
			var data = new OpenSaveLibraryItemModel
			{
				Title = title,
				Filters = filters,
				FileName = fileName,
				OpenType = type,
				Type = openSaveLibraryItemType,
				CheckForWriteAccess = checkForWriteAccess,
				DocumentToHide = documentToHide,
				ShowFileOverwritePrompt = overwritePrompt,
				BrowseLocalVisible = true
			};

			return ShowLibraryOpenSaveDialog(form, data);
		}

		private static OpenSaveLibraryItemModel ShowLibraryOpenSaveDialog(Form form, OpenSaveLibraryItemModel data)
		{
			var presenter = new OpenSaveLibraryItemPresenter();
			OpenSaveLibraryItem dialog = new OpenSaveLibraryItem(presenter);
			presenter.DisplayData(data);

			var dr = dialog.ShowDialog(form);
			if (dr == DialogResult.OK)
			{
				return data;
			}

			if (dr == DialogResult.Abort)
			{
				if (data.Type == OpenSaveLibraryItemType.Open)
				{
					var localData = ShowLocalOpenDialog(form, data.Title, DocumentPackageTypeUtil.GetFilter(data.Filters), DocumentPackageTypeUtil.GetDefaultExtension(data.Filters), data.OpenType);
					if (localData != null)
					{
						data.SelectedFiles.AddRange(localData.OpenEntries);
						return data;
					}
				}
				else if (data.Type == OpenSaveLibraryItemType.Save)
				{
					var localFile = ShowLocalSaveDialog(form, data.Title, DocumentPackageTypeUtil.GetFilter(data.Filters), DocumentPackageTypeUtil.GetDefaultExtension(data.Filters), data.FileName, data.ShowFileOverwritePrompt);
					if (localFile != null)
					{
						data.SelectedFiles.Add(localFile.SaveEntry);
						return data;
					}
				}
				else if (data.Type == OpenSaveLibraryItemType.SelectFolder)
				{
					var localFolder = ShowLocalSelectFolderDialog(form, data.Title);
					if (localFolder != null)
					{
						data.SelectedFiles.Add(localFolder.OpenEntry);
						return data;
					}
				}
			}
			return null;
		}

		public static void UpdateFileNameHeader(Form form, String fileName)
		{

			if (!String.IsNullOrEmpty(fileName))
			{
				if (form.Text.Contains('-'))
				{
					Int32 index = form.Text.LastIndexOf('-');
					form.Text = String.Format("{0} - {1}", fileName, form.Text.Substring(index + 1, (form.Text.Length - index - 1)).TrimStart());
				}
				else
				{
					form.Text = String.Format("{0} - {1}", fileName, form.Text);
				}
			}
			else
			{
				if (form.Text.Contains('-'))
				{
					Int32 index = form.Text.LastIndexOf('-');
					form.Text = form.Text.Substring(index + 1, (form.Text.Length - index - 1)).TrimStart();
				}
			}
		}

		public static void UpdateFileNameHeader(Form form, String filename, String defaultTitle)
		{
			if (form != null)
			{
				String suffix = form.Text.EndsWith("*") ? "*" : String.Empty;

				if (String.IsNullOrEmpty(filename))
					form.Text = String.Format("{0} {1}", defaultTitle, suffix);
				else
					form.Text = String.Format("{0} - {1} {2}", filename, defaultTitle, suffix);
			}
		}

		public static void UpdateHeaderText(Form form, String text)
		{
			if (form != null)
				form.Text = text;
		}

		public static void SetFocus(Form form)
		{
			form.BringToFront();
			form.Focus();
		}

		/// <summary>
		/// Sets the bindings of the controls to update nothing, before they are cleared: under Mono a binding cleared from
		/// its control still follows the control's events, and would write its next values into the object it was bound to.
		/// </summary>
		public static void StopBindings(System.Collections.IEnumerable controls)
		{
			foreach (Control control in controls)
			{
				foreach (Binding binding in control.DataBindings)
				{
					binding.DataSourceUpdateMode = DataSourceUpdateMode.Never;
					binding.ControlUpdateMode = ControlUpdateMode.Never;
				}
			}
		}

		public static void SetSpecificFormEnabled(IWin32Window window, Boolean enabled)
		{
			try
			{
				Form form = window as Form;
				if (form != null && form.InvokeRequired)
				{
					SetSpecificFormEnabledDelegate sed = SetSpecificFormEnabled;
					form.Invoke(sed, new object[] { window, enabled });
					return;
				}

				if (window != null)
					SetNativeEnabled(window.Handle, enabled);
			}
			catch (Exception e)
			{
				ErrorUtil.LogError(e);
			}
		}

		public static void SetNativeEnabled(IntPtr hWnd, Boolean enabled)
		{
			int currentStyle = GetWindowLong(hWnd, GWL_STYLE);
			int newStyle = (currentStyle & ~WS_DISABLED) | (enabled ? 0 : WS_DISABLED);
			if (GetWindowLong(hWnd, GWL_STYLE) != newStyle)
			{
				SetWindowLong(hWnd, GWL_STYLE, newStyle);
			}
		}

		public static Form GetTopForm(Control control)
		{
			while (control != null && control.Parent != null)
			{
				control = control.Parent;
			}
			return control as Form;
		}

		#endregion
	}
}
