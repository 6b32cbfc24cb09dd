/*
 * Defines the view contract for a read-only panel that shows a dataflow segment's information
 * under a title and can be closed.
 */
namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IDataflowSegmentInformationView : Almevan.Shared.UI.Presentation.IBaseView
    {
        string Title { get; set; }

        DataflowSegmentInformationModel Information { get; set; }

        void CloseDataflowSegmentInformation();
    }
}
