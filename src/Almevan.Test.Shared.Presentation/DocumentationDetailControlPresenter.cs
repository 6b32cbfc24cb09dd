/*
 * Presents and edits the list of documents attached to a documentation detail model shown in a
 * view. RegisterView stores the view and resource manager and subscribes five view events,
 * UnregisterView detaches them, and DisplayData pushes a model into the view. Add, delete-all,
 * delete-one and open requests either change _view.DocumentationDetail.Documents directly or start
 * a process for a file. The view's data-changed event is re-raised as
 * DocumentationDetail_DataChanged, carrying the view's current model. Every method reaches its
 * state through the registered view, so RegisterView must succeed first; most exceptions go to
 * ManageException instead of propagating.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Resources;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    /// <summary>
    /// Represents the presenter of a documentation detail control.
    /// </summary>
    public class DocumentationDetailControlPresenter : PresenterBase
    {
        /// <summary>
        /// DocumentationDetail data change.
        /// </summary>
        public event EventHandler<DocumentationDetailDataChangedEventArgs> DocumentationDetail_DataChanged;

        #region Members

        #region Variables

        // Private members

        /// <summary>
        /// View itself.
        /// </summary>
        private IDocumentationDetailControlView _view;

        /// <summary>
        /// Resource manager.
        /// </summary>
        private ResourceManager _resourceManager;

        #endregion

        #region Public methods

        /// <summary>
        /// Register the view.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="resourceManager">Resource manager.</param>
        public void RegisterView(IDocumentationDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                // The base call decides whether registration happens, and IsViewRegistered is
                // checked afterwards so the fields and handlers are set only when the base
                // accepted the view.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    // These five handlers are attached once per successful registration, and
                    // UnregisterView removes the same five; calling RegisterView twice without
                    // UnregisterView in between would subscribe each of them twice.
                    _view.DocumentationDetail_DataChanged += View_DocumentationDetail_DataChanged;

                    _view.AddDocument_Clicked += View_AddDocument_Clicked;
                    _view.DeleteDocuments_Clicked += View_DeleteDocuments_Clicked;
                    _view.DeleteDocument_Clicked += View_DeleteDocument_Clicked;
                    _view.OpenDocument_Clicked += View_OpenDocument_Clicked;
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// Unregister the view.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // _view stays null when registration did not happen, so there is nothing to
                // detach; any exception while detaching is swallowed and never reaches
                // ManageException.
                if (_view != null)
                {
                    _view.DocumentationDetail_DataChanged -= View_DocumentationDetail_DataChanged;

                    _view.AddDocument_Clicked -= View_AddDocument_Clicked;
                    _view.DeleteDocuments_Clicked -= View_DeleteDocuments_Clicked;
                    _view.DeleteDocument_Clicked -= View_DeleteDocument_Clicked;
                    _view.OpenDocument_Clicked -= View_OpenDocument_Clicked;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Display data.
        /// </summary>
        /// <param name="data">Documentation detail model.</param>
        public void DisplayData(DocumentationDetailModel data)
        {
            try
            {
                // The model is handed straight to the view, and the handlers below then edit
                // whatever object the view returns from DocumentationDetail.
                _view.DocumentationDetail = data;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        #endregion

        #region Private methods
        // View events.

        /// <summary>
        /// View_DocumentationDetail_DataChanged.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void View_DocumentationDetail_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // notify the data change to the parent presenter
                DocumentationDetailDataChangedEventArgs eventArgs =
                    new DocumentationDetailDataChangedEventArgs(_view.DocumentationDetail);

                // The view raises plain EventArgs; these args carry the view's current model
                // instead, and the original sender is passed through unchanged.
                OnDocumentationDetail_DataChanged(sender, eventArgs);
            }
            catch (Exception ex)
            {
                ManageException(ex);
            }
        }


        /// <summary>
        /// View_AddDocument_Clicked.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        private void View_AddDocument_Clicked(object sender, EventArgs e)
        {
            try
            {
                var saveAttachedStream = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlCheckListValidationControl_SaveDocumentAsStream");
                // The option's display name comes from a resource, and the dialog receives it
                // inside openItem; its Value is read only after ShowOpenDialog returns, once for
                // each chosen entry.
                var custom1 = new CustomProperty() { DisplayName = saveAttachedStream };

                var title = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlDocumentationDetailControl_AddDocuments");

                var openItem = new OpenSaveLibraryItemModel()
                {
                    CustomProperty1 = custom1,
                    OpenType = OpenDialogType.Multiple,
                    Title = title,
                    Type = OpenSaveLibraryItemType.Local
                };

                // The dialog allows multiple local files; when it returns null or null
                // OpenEntries, nothing is added.
                var results = _view.ShowOpenDialog(openItem);

                if (results != null && results.OpenEntries != null)
                {
                    foreach (var result in results.OpenEntries)
                    {
                        // When Value is true, each file's content is loaded into a stream and
                        // stored under its DisplayName; otherwise only DisplayFullName is kept as
                        // a path reference. For example, with Value true and two files chosen, two
                        // stream-backed documents are appended.
                        if (custom1.Value)
                        {
                            var stream = Almevan.Shared.Util.StreamUtil.LoadFromFile(result.UsableFullName);
                            _view.DocumentationDetail.Documents.Add(new ScenarioSuiteDocument(result.DisplayName, stream));
                        }
                        else
                        {
                            _view.DocumentationDetail.Documents.Add(new ScenarioSuiteDocument(result.DisplayFullName));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// View_DeleteDocuments_Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void View_DeleteDocuments_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens on an empty list. A single document is cleared without asking,
                // while two or more need a confirmation first.
                if (_view.DocumentationDetail.Documents.Count > 0)
                {
                    if (_view.DocumentationDetail.Documents.Count > 1)
                    {
                        string message = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "ttlDocumentationDetailControl_DeleteDocuments");
                        string question = Almevan.Shared.Util.ResourceUtil.GetResource(_resourceManager, "lblDocumentationDetailControl_DeleteDocuments");

                        // The question's title and text come from resource keys, and any answer
                        // other than Yes returns with the list untouched.
                        if (_view.ShowQuestion(new QuestionMessage(message, question, MessageBoxButton.YesNo)) != DialogResult.Yes)
                        {
                            return;
                        }
                    }

                    // Clear removes every document at once; no per-document work is done here.
                    _view.DocumentationDetail.Documents.Clear();
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// View_DeleteDocument_Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void View_DeleteDocument_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // The clicked item arrives as a plain object, and anything that isn't a
                // ScenarioSuiteDocument, including null, is ignored.
                var document = e.Object as ScenarioSuiteDocument;

                if (document != null)
                {
                    _view.DocumentationDetail.Documents.Remove(document);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }


        /// <summary>
        /// View_OpenDocument_Clicked.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event data.</param>
        private void View_OpenDocument_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                var document = e.Object as ScenarioSuiteDocument;

                if (document != null)
                {
                    // A path-based document is opened from its FilePath.
                    string filePath = document.FilePath;

                    // A stream-backed document is first written to a file whose path is TempPath
                    // followed directly by Name, with no separator added here, and that temp path
                    // replaces FilePath.
                    if (document.Stream != null)
                    {
                        filePath = $"{LibraryUtil.TempPath}{document.Name}";

                        StreamUtil.SaveToFile(filePath, document.Stream);
                    }

                    // The path is resolved through FindDocument, and the process is started only
                    // when the lookup reports Found and the resolved LocalPath exists on disk;
                    // otherwise the click does nothing.
                    FindDocumentResult result = LibraryUtil.FindDocument(filePath);

                    if (result.Found && System.IO.File.Exists(result.LocalPath))
                    {
                        Process.Start(result.LocalPath);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Error, ex);
            }
        }

        /// <summary>
        /// DocumentationDetailControl_DataChanged.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Event data.</param>
        private void OnDocumentationDetail_DataChanged(object sender, DocumentationDetailDataChangedEventArgs e)
        {
            // The null-conditional invoke makes raising the event a no-op when nothing is
            // subscribed.
            DocumentationDetail_DataChanged?.Invoke(sender, e);
        }


        #endregion

        #region Public Properties

        /// <summary>
        /// DocumentationDetailDataChanged flag.
        /// </summary>
        public bool DocumentationDetailDataChanged
        {
            get
            {
                // There is no backing field: the flag lives in the view, so reading or writing it
                // needs a registered view.
                return _view.DocumentationDetailDataChanged;
            }
            set
            {
                _view.DocumentationDetailDataChanged = value;
            }
        }

        #endregion

        #endregion
    }
}
