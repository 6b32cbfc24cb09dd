/*
 * A control showing a CxDataSet that requests grid actions through Actions_Needed.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface IDataSetControlView : IBaseView
    {
        event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;

        CxDataSet DataSet { get; set; }
    }
}
