/*
 * Defines the view contract for a panel that shows one dataflow segment item's information under a
 * settable title and can be closed.
 */
namespace Almevan.AssetManagement.Shared.Presentation
{
    public interface IDataflowSegmentItemInformationView : Almevan.Shared.UI.Presentation.IBaseView
    {
        string Title { get; set; }

        DataflowSegmentItemInformationModel Information { get; set; }

        void CloseDataflowSegmentItemInformation();
    }
}
