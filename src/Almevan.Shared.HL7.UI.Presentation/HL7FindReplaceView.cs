namespace Almevan.Shared.HL7.UI.Presentation
{
    using Almevan.Shared.UI.Presentation;

    /// <summary>
    /// Interface for HL7 find/replace presentation.
    /// </summary>
    public interface IHL7FindReplaceView : IFindReplaceView, IBaseView
    {
        /// <summary>
        /// Brings up the find in HL7 message filter control.
        /// </summary>
        /// <param name="data">Data shared with the find in HL7 message filter control.</param>
        /// <returns>Find in HL7 message filter control presenter.</returns>
        FindInHL7MessageFilterControlPresenter ShowFindInHL7MessageFilter(FindInHL7MessageFilterModel data);
    }
}
