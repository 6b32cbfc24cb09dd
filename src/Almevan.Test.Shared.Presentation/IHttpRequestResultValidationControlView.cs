/*
 * HTTP request result validation view that only exposes a read/write validation detail model.
 */
namespace Almevan.Test.Shared.Presentation
{
	public interface IHttpRequestResultValidationControlView : Almevan.Shared.UI.Presentation.IBaseView
	{
		#region Events
		#endregion

		#region Properties

        BaseValidationDetailModel ValidationDetail { get; set; }

		#endregion

		#region Methods
		#endregion
	}
}
