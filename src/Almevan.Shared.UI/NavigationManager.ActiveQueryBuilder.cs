/*
 * Creates query builder screens by pairing each view with a new presenter: the builder is shown
 * modally over an owner form, and data set sub-controls are attached to an existing builder view.
 */
using Almevan.Shared.UI.Presentation;
using System.Windows.Forms;

namespace Almevan.Shared.UI
{
    public partial class NavigationManager
    {
		#region Query Builder

		public QueryBuilderPresenter ShowQueryBuilder(Form owner, QueryBuilderModel data)
		{
			QueryBuilderPresenter presenter = new QueryBuilderPresenter(data);
			QueryBuilder view = new QueryBuilder(presenter);
			view.ShowModal(owner);

			return presenter;
		}

		#endregion

		#region Query Builder SubControls

		public DataSetControlPresenter ShowDataSetControl(QueryBuilder view)
		{
			DataSetControlPresenter presenter = new DataSetControlPresenter();
			DataSetControl control = new DataSetControl(presenter);
			// The new control goes into the caller's view, and its presenter is returned to the
			// caller.
			view.AddDataSetControl(control);

			return presenter;
		}

		#endregion
	}
}
