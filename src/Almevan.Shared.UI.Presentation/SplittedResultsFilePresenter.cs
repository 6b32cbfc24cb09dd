using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Resources;
using Almevan.Shared.Util;
using System.IO;
using System.Windows.Forms;

namespace Almevan.Shared.UI.Presentation
{
	public class SplittedResultsFilePresenter : PresenterBase
	{
		/// <summary>
		/// Find file like the following pattern : Test_01.seg, Test_02.seg.
		/// </summary>
		private const string FILENAME_PATTERN = "{0}_?[0-9]*{1}";

		private ISplittedResultsFileView _view;

		/// <summary>
		/// Resource manager.
		/// </summary>
		private ResourceManager _resourceManager;

		//Splitted results file's data
		private SplittedResultsFileModel _data;

		public event EventHandler<SplittedResultsFileEventArgs> SplittedResultsFileOptions_Selected;

		#region Constructor & Initialization

		public SplittedResultsFilePresenter(SplittedResultsFileModel data)
			: base()
		{
			_data = data;
		}

		public void RegisterView(ISplittedResultsFileView view, ResourceManager resourceManager)
		{
			try
			{
				base.RegisterView(view, resourceManager);
				_view = view;
				_resourceManager = resourceManager;

				_view.Save_Clicked += new EventHandler<EventArgs>(View_Save_Clicked);
				_view.Cancel_Clicked += new EventHandler<EventArgs>(View_Cancel_Clicked);
				_view.SplittedResultsFileData = _data;
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				if (_view != null)
				{
					_view.Save_Clicked -= new EventHandler<EventArgs>(View_Save_Clicked);
					_view.Cancel_Clicked -= new EventHandler<EventArgs>(View_Cancel_Clicked);
				}
			}
			catch
			{
			}
		}
		#endregion

		#region Presenter - View events

		/// <summary>
		/// Occurs when the cancel link is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void View_Cancel_Clicked(object sender, EventArgs e)
		{
			_view.CloseSplittedResultsFile();
		}

		/// <summary>
		/// Occurs when the save toolbar button is clicked.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void View_Save_Clicked(object sender, EventArgs e)
		{
			try
			{
				string title = ResourceUtil.GetResource(_resourceManager, "ttlSaveSplittedResultsFile");

				// if we are splitting in one folder per filter, the file is set as the file name of the original file and does not need to be set.
				// if we are splitting in one folder per (filter + trigger) or one folder per (filter + trigger) + one file per trigger, we need to select the destination folder.
				if (_view.SplittedResultsFileData.SplitResultsOption == SplitResultsOptions.OneFolderPerFilter)
				{
					OpenDialogResult result = _view.ShowSelectFolderDialog(title);
					if (!(result == null) && !(String.IsNullOrEmpty(result.LocalFullName)))
					{
						SaveFile(result.OpenEntry);
					}
				}
				else
				{
					OpenSaveLibraryItemModel options = new OpenSaveLibraryItemModel()
					{
						Title = title,
						Filter = DocumentPackageType.SegFile,
						FileName = DocumentPackageTypeUtil.GetNewFileName(DocumentPackageType.SegFile),
						ShowFileOverwritePrompt = false
					};
					SaveDialogResult result = _view.ShowSaveDialog(options);
					if (!(result == null) && !(String.IsNullOrEmpty(result.LocalFullName)))
					{
						SaveFile(result.SaveEntry);
					}
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
		#endregion

		private void OnSplittedResultsFileOptions_Selected(object sender, SplittedResultsFileEventArgs e)
		{
			if (SplittedResultsFileOptions_Selected != null)
			{
				SplittedResultsFileOptions_Selected(sender, e);
			}
		}

		private void SaveFile(OpenSaveEntry saveEntry)
		{
			try
			{
				string directoryName = null;

				// verifying if the destination folder is the same than one of the folders used previously
				if (_view.SplittedResultsFileData.SplitResultsOption == SplitResultsOptions.OneFolderPerFilter)
				{
					foreach (OpenSaveEntry file in _view.SplittedResultsFileData.AvoidList)
					{
						if (file.DisplayDirectoryName == saveEntry.DisplayDirectoryName)
						{
							string title = ResourceUtil.GetResource(_resourceManager, "ttlSplittedResultsFileSelectedFileInAvoidList");
							string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblSourceFolderMustDifferFromDestination"), file.DisplayDirectoryName);

							_view.ShowWarning(new WarningMessage(title, message));
							return;
						}
					}

					// verifying if files with the same split filename already exist in the destination folder.
					foreach (OpenSaveEntry file in _view.SplittedResultsFileData.AvoidList)
					{
						Regex regex = new Regex(String.Format(FILENAME_PATTERN, file.LocalNameWithoutExtension, file.LocalFile.Extension));

						if ((saveEntry.UseLibrary && saveEntry.LibraryFile.LibraryFolder.ListFileInFolder(regex).Count > 0)
						    || (!saveEntry.UseLibrary && FileUtil.ListFileInDirectory(saveEntry.DisplayDirectoryName, regex).Count > 0))
						{
							string title = ResourceUtil.GetResource(_resourceManager, "ttlSplittedResultsFile_DocumentAlreadyExistsQuestion");
							string message = ResourceUtil.GetResource(_resourceManager, "lblSplittedResultsFile_DocumentMayAlreadyExistsQuestion");

							if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.NoYesCancel)) != DialogResult.Yes)
							{
								return;
							}
							break;
						}
					}
				}
				else
				{
					// if the user selected a library or an existing destination file
					if (saveEntry.UseLibrary && saveEntry.LibraryExists)
					{
						// If file is locked or readonly in a library don't try to open it; it will not work
						if (saveEntry.LibraryFile.LibraryDocument.IsLocked
						    || saveEntry.LibraryFile.LibraryDocument.IsReadOnly)
						{
							string title = ResourceUtil.GetResource(_resourceManager, "ttlSplittedResultsFileSelectedFileLockedOrReadOnly");
							string message = ResourceUtil.GetResource(_resourceManager, "lblSplittedResultsFileSelectedFileLockedOrReadOnly");

							_view.ShowWarning(new WarningMessage(title, message));
							return;
						}
					}

					// if the destination file is the original file
					if (_view.SplittedResultsFileData.AvoidList.Any(p => p.DisplayFullName == saveEntry.DisplayFullName
					                                                     // or a file named '<original name>_XX.seg' where XX is a number
					                                                     || (_view.SplittedResultsFileData.SplitResultsOption != SplitResultsOptions.OneFolderPerTriggerAndAllInOneFile
					                                                         && (Regex.Replace(p.DisplayFullName, @"([^_]*)(_[0-9]*)(.\w*)", "$1$3") == saveEntry.DisplayFullName))))
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlSplittedResultsFileSelectedFileInAvoidList");
						string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblSplittedResultsFileSelectedFileInAvoidList"), saveEntry.DisplayFullName);

						_view.ShowWarning(new WarningMessage(title, message));
						return;
					}

					// First check if the destination file exists 
					if (_view.SplittedResultsFileData.SplitResultsOption == SplitResultsOptions.OneFolderPerTriggerAndAllInOneFile
					    && ((saveEntry.UseLibrary && saveEntry.LibraryFile.LibraryFolder.ContainsDocument(saveEntry.DisplayName))
					        || (!saveEntry.UseLibrary && File.Exists(saveEntry.LocalFullName))))
					{
						string title = ResourceUtil.GetResource(_resourceManager, "ttlSplittedResultsFile_DocumentAlreadyExistsQuestion");
						string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblSplittedResultsFile_DocumentAlreadyExistsQuestion"), saveEntry.DisplayName);
						if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.NoYesCancel)) != DialogResult.Yes)
						{
							// the user don't want to overwrite the file
							return;
						}
					}
					else
					{
						// verifying if files with the same split filename already exist in the destination folder.
						Regex regex = new Regex(String.Format(FILENAME_PATTERN, saveEntry.LocalNameWithoutExtension, saveEntry.LocalFile.Extension));
						if ((saveEntry.UseLibrary && saveEntry.LibraryFile.LibraryFolder.ListFileInFolder(regex).Count > 0)
						    || (!saveEntry.UseLibrary && FileUtil.ListFileInDirectory(saveEntry.DisplayDirectoryName, regex).Count > 0))
						{
							string title = ResourceUtil.GetResource(_resourceManager, "ttlSplittedResultsFile_DocumentAlreadyExistsQuestion");
							string message = ResourceUtil.GetResource(_resourceManager, "lblSplittedResultsFile_DocumentMayAlreadyExistsQuestion");

							if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.NoYesCancel)) != DialogResult.Yes)
							{
								return;
							}
						}
					}
				}

				_view.SplittedResultsFileData.FileName = saveEntry;

				// checking if the directory on the SaveResultsFile is created, usefull for multifolder splitting
				directoryName = _view.SplittedResultsFileData.SplitResultsOption == SplitResultsOptions.OneFolderPerFilter
					? saveEntry.LocalFullName
					: FileUtil.GetDirectoryFromFilePath(saveEntry.LocalFullName);

				if (saveEntry.UseLibrary)
				{
					Directory.CreateDirectory(directoryName);
				}

				if (Directory.Exists(directoryName))
				{
					OnSplittedResultsFileOptions_Selected(this, new SplittedResultsFileEventArgs(_view.SplittedResultsFileData));
					_view.CloseSplittedResultsFile();

				}
				else
				{
					string title = ResourceUtil.GetResource(_resourceManager, "ttlDirectoryNotExistsWarning");
					string message = String.Format(ResourceUtil.GetResource(_resourceManager, "lblDirectoryNotExistsWarning"), directoryName);

					_view.ShowWarning(new WarningMessage(title, message));
				}
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}
	}
}
