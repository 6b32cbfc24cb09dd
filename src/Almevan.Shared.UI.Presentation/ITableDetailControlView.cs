/*
 * Detail control for a TableModel that reports data changes and requests to open the custom
 * template editor.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public interface ITableDetailControlView : IBaseView
    {
        event EventHandler<DataChangedEventArgs> Table_DataChanged;
        event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;

        TableModel Table { get; set; }
    }
}
