/*
 * Query builder dialog. The presenter holds the builder model and the SQL text, and handles data,
 * query, execute, OK and cancel events.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IQueryBuilderView : IBaseView
    {
        event EventHandler<EventArgs> QueryBuilder_DataChanged;
        event EventHandler<EventArgs> SQLQuery_Changed;
        event EventHandler<EventArgs> Execute_Clicked;
        event EventHandler<EventArgs> Ok_Clicked;
        event EventHandler<EventArgs> Cancel_Clicked;

        QueryBuilderModel QueryBuilderData { get; set; }
        string SQLQuery { get; set; }

        void CloseQueryBuilder();
        /// <summary>
        /// Returns the presenter of the result grid; SelectDataSetTab brings that tab to the front.
        /// </summary>
        DataSetControlPresenter ShowDataSetControl();

        void SelectDataSetTab();
    }
}
