/*
 * Presenter that links a gap analysis filter view to its filter model. RegisterView subscribes to
 * the view's two events. DisplayData hands the view a filter with sorted tables. A data change
 * rebuilds the filter's selected tables, and a check change is re-raised to this presenter's own
 * subscribers. Exceptions go to ManageException instead of propagating, and UnregisterView
 * detaches the handlers.
 */
using System;
using System.Linq;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public class GapAnalysisFilterDataControlPresenter : PresenterBase
    {
        #region Event

        #region public

        public event EventHandler<EventArgs> Data_CheckedChanged;

        #endregion

        #endregion

        #region Fields

        #region private

        IGapAnalysisFilterDataControlView _view;
        
        ResourceManager _resourceManager;

        #endregion

        #endregion

        #region Methods

        #region public

        public void RegisterView(IGapAnalysisFilterDataControlView view, ResourceManager resourceManager)
        {
            try
            {
                // Base registration runs first; if it throws, _view stays null and no handlers are
                // attached.
                RegisterView((IBaseView)view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;
                _view.Data_CheckedChanged += View_Data_CheckedChanged;
                _view.Data_DataChanged += view_Data_DataChanged;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        public void DisplayData(GapAnalysisFilterModel gapAnalysisFilter)
        {
            try
            {
                if (gapAnalysisFilter != null)
                {
                    // ToDictionary builds a new dictionary ordered by key, with each list ordered
                    // by Name, and stores it in AllTables. A null filter is passed to the view as
                    // is.
                    gapAnalysisFilter.AllTables = gapAnalysisFilter.AllTables.OrderBy(tableEntry => tableEntry.Key).ToDictionary(entry => entry.Key, entry => entry.Value.OrderBy(p => p.Name).ToList());
                }
                _view.GapAnalysisFilter = gapAnalysisFilter;
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                // Unregistering before RegisterView is a no-op, and any exception is swallowed so
                // teardown never fails.
                if (_view != null)
                {
                    _view.Data_CheckedChanged -= View_Data_CheckedChanged;
                    _view.Data_DataChanged -= view_Data_DataChanged;
                }
            }
            catch
            {
                //Nothing to do
            }
        }

        #endregion

        #region private


        private void View_Data_CheckedChanged(object sender, EventArgs e)
        {
            OnData_CheckedChanged(sender, e);
        }

        private void view_Data_DataChanged(object sender, EventArgs e)
        {
            try
            {
                // The selection is recomputed from the view's current nodes; if the view holds no
                // filter, the resulting exception goes to ManageException.
                _view.GapAnalysisFilter.UpdateSelectedTables(_view.GapAnalysisFilter.TableTypeNodes);
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.Application, ex);
            }
        }

        protected void OnData_CheckedChanged(object sender, EventArgs e)
        {
            // The event is raised only if it has subscribers.
            if (Data_CheckedChanged != null)
            {
                Data_CheckedChanged(sender, e);
            }
        }

        #endregion

        #endregion
    }
}
