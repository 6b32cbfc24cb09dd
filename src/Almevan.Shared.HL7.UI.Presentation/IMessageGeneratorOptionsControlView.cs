/*
 * Contract for the generator options view, holding its options model and returning a presenter for
 * the reference specification configuration child.
 */
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public interface IMessageGeneratorOptionsControlView : IBaseView, IGenericDialogControlView
    {
        MessageGeneratorOptionsModel MessageGeneratorOptions { get; set; }

        ReferenceSpecificationConfigurationControlPresenter ShowReferenceSpecificationConfigurationControl();
    }
}
