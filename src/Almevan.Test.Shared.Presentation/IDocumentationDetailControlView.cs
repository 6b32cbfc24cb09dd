/*
 * Documentation detail view exposing its model and a read/write changed flag. Data-change, add and
 * bulk-delete events carry plain EventArgs, while single-document delete and open events carry
 * ObjectEventArgs.
 */
using System;

namespace Almevan.Test.Shared.Presentation
{
    public interface IDocumentationDetailControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> DocumentationDetail_DataChanged;
        event EventHandler<EventArgs> AddDocument_Clicked;
        event EventHandler<EventArgs> DeleteDocuments_Clicked;
        event EventHandler<Almevan.Shared.ObjectEventArgs> DeleteDocument_Clicked;
        event EventHandler<Almevan.Shared.ObjectEventArgs> OpenDocument_Clicked;

        #endregion

        #region Properties

        DocumentationDetailModel DocumentationDetail { get; set; }

        bool DocumentationDetailDataChanged { get; set; }

        #endregion
    }
}
