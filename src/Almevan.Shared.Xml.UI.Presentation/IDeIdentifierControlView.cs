/*
 * Declares the view for de-identifying messages. It raises events to view an example or run
 * de-identification, holds the de-identifier model and specification, and opens the settings plus
 * two message lists, one for messages before and one for messages after.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation {

    public interface IDeIdentifierControlView : IBaseView {
        event EventHandler<EventArgs> ViewExample_Clicked;
        event EventHandler<EventArgs> DeIdentify_Clicked;

        #region Getter/Setter Methods
        DeIdentifierModel DeIdentifier { get; set; }

        SpecificationDefinitionXml SpecificationDefinition { get; set; }
        #endregion

        DeIdentificationSettingsControlPresenter ShowDeIdentificationSettings();
        MessageListControlPresenter ShowMessageListBefore();
        MessageListControlPresenter ShowMessageListAfter();

        void UpdateDisplayedMessageNumber(Int32 preview, Int32 total);
    }
}
