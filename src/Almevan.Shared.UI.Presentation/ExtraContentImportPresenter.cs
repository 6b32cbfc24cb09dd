/*
 * Runs a dialog that imports extra content into a custom control value grid from Excel or SQL,
 * delegating the import to a sub-presenter for the chosen source. RegisterView hooks the view's
 * source-type, OK and Cancel events and initializes the display. DisplayData then hands the grid
 * to the view, presets the source type and calls UpdateSettings, which shows the matching
 * sub-control and keeps its presenter. On OK, the held sub-presenter imports, and only a true
 * result raises Import_Completed with the view's grid and closes the dialog. Exceptions from these
 * steps are passed to ManageException rather than thrown to the caller.
 */
using System;
using System.Resources;

namespace Almevan.Shared.UI.Presentation
{
    public class ExtraContentImportPresenter : PresenterBase
    {
        #region Fields
        private IExtraContentImportView _view = null;
        private ResourceManager _resourceManager = null;

        //Custom control the data is from
        private CustomControlValueGrid _data = null;

        /// <summary>
        /// At most one of these two is non-null at a time, because UpdateSettings clears both
        /// before setting the one for the selected type; View_Ok_Clicked relies on this to decide
        /// which import to run.
        /// </summary>
        private ExtraContentImportExcelControlPresenter _extraContentImportExcelControlPresenter = null;
        private ExtraContentImportSQLControlPresenter _extraContentImportSQLControlPresenter = null;
        #endregion

        #region Events
        public event EventHandler<ExtraContentImportEventArgs> Import_Completed;
        #endregion

        #region Constructors
        /// <summary>
        /// The grid is only stored here and reaches the view in DisplayData; it may be null, in
        /// which case DisplayData keeps whatever source type the view already shows.
        /// </summary>
        public ExtraContentImportPresenter(CustomControlValueGrid data)
        {
            this._data = data;
        }
        #endregion

        #region Public Methods
        public void RegisterView(IExtraContentImportView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                this._view = view;
                this._resourceManager = resourceManager;

                // These three subscriptions are undone by UnregisterView; registering twice
                // without unregistering would attach each handler twice.
                _view.DataSourceType_SelectedIndexChanged += View_DataSourceType_SelectedIndexChanged;
                _view.Ok_Clicked += View_Ok_Clicked;
                _view.Cancel_Clicked += View_Cancel_Clicked;

                _view.InitializeDisplay();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Detaches the handlers added in RegisterView; does nothing when no view was registered,
        /// and any exception while detaching is swallowed.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.DataSourceType_SelectedIndexChanged -= View_DataSourceType_SelectedIndexChanged;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                    _view.Cancel_Clicked -= View_Cancel_Clicked;
                }
            }
            catch { }
        }

        public void DisplayData()
        {
            try
            {
                // From here on, the sub-presenters and the completed event read the grid through
                // _view.ValueGrid, not through _data.
                _view.ValueGrid = _data;

                if (_data != null)
                {
                    // Necessary to unregister the event since changing the value of 'SelectedImportExtraContentEntryType'
                    //will call the View_DataSourceType_SelectedIndexChanged event manually
                    _view.DataSourceType_SelectedIndexChanged -= View_DataSourceType_SelectedIndexChanged;
                    // A grid that already holds import info restores its import type, e.g. SQL
                    // reopens on the SQL control; a grid without it starts on Excel.
                    _view.SelectedImportExtraContentEntryType = _data.ContainsImportExtraContentInfos ? _data.ImportExtraContentInfos.ImportType : ImportExtraContentEntryType.Excel;
                    _view.DataSourceType_SelectedIndexChanged += View_DataSourceType_SelectedIndexChanged;


                }
                // Called directly because the change handler was detached during the assignment
                // above, so the matching sub-control is built once; with a null grid it uses the
                // view's current type.
                UpdateSettings();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }
        #endregion

        #region Events
        private void View_DataSourceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSettings();
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // If no sub-presenter is held (the selected type matched neither case), this stays
                // false and the dialog stays open.
                bool importCompleted = false;
                if (_extraContentImportExcelControlPresenter != null)
                {
                    importCompleted = _extraContentImportExcelControlPresenter.Import();
                }
                else if (_extraContentImportSQLControlPresenter != null)
                {
                    importCompleted = _extraContentImportSQLControlPresenter.Import();
                }

                if (importCompleted)
                {
                    // Subscribers are notified before the view is closed.
                    OnImport_Completed(this, new ExtraContentImportEventArgs(_view.ValueGrid));
                    _view.CloseExtraContentImport();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        private void View_Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                _view.CloseExtraContentImport();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }

        /// <summary>
        /// Raises Import_Completed only when it has subscribers; otherwise does nothing.
        /// </summary>
        protected void OnImport_Completed(object sender, ExtraContentImportEventArgs e)
        {
            if (this.Import_Completed != null)
            {
                this.Import_Completed(sender, e);
            }
        }

        /// <summary>
        /// Replaces the active sub-presenter with the one for the view's selected type, asking the
        /// view to show that control and loading the current grid into it.
        /// </summary>
        private void UpdateSettings()
        {
            try
            {
                // Clearing both first means a type outside Excel and SQL leaves no sub-presenter,
                // so OK then imports nothing.
                _extraContentImportExcelControlPresenter = null;
                _extraContentImportSQLControlPresenter = null;

                switch (_view.SelectedImportExtraContentEntryType)
                {
                    case ImportExtraContentEntryType.Excel:
                        _extraContentImportExcelControlPresenter = _view.ShowExtraContentImportExcelControl();
                        _extraContentImportExcelControlPresenter.DisplayData(_view.ValueGrid);
                        break;
                    case ImportExtraContentEntryType.SQL:
                        _extraContentImportSQLControlPresenter = _view.ShowExtraContentImportSQLControl();
                        _extraContentImportSQLControlPresenter.DisplayData(_view.ValueGrid);
                        break;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Application, ex);
            }
        }
        #endregion
    }
}
