/*
 * Declares a message configuration view together with the model interface it is bound to. The view
 * exposes an IMessageConfigurationModel and raises profile-browse and free-text action events. It
 * shows the message as an ER7 list, an XML list, free text, an XML editor or an HL7 editor, and
 * opens message selection, criteria and generator dialogs. The model reports its own property
 * changes and describes the message by format, specification, text and encoding.
 */
using System;
using System.Text;

namespace Almevan.Test.Shared.Presentation
{
    public interface IMessageConfigurationControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<EventArgs> BrowseProfile_Clicked;
        event EventHandler<Almevan.Shared.ActionsNeededEventArgs> FreeTextActions_Needed;
        #endregion

        #region Properties

        IMessageConfigurationModel MessageConfiguration { get; set; }
        #endregion

        #region Methods

        Almevan.Shared.HL7.UI.Presentation.LogMessageListControlPresenter ShowMessageListEr7();
        Almevan.Shared.Xml.UI.Presentation.MessageListControlPresenter ShowMessageListXml();
        void ShowMessageFreeText();

        Almevan.Shared.UI.Presentation.CriteriaEditorPresenter ShowCriteriaEditor(TestCriteriaEditorModel data);

        /// <summary>
        /// Takes a specification id string, the same type as the model's SpecificationId.
        /// </summary>
        Almevan.Shared.HL7.UI.Presentation.SelectMessagePresenter ShowSelectMessage(string messageConfigurationSpecificationId);

        GeneratorsDetailPresenter ShowGeneratorsDetail(GeneratorsDetailModel data, Almevan.Shared.UI.Presentation.GeneratorModel selectedGenerator, string dialogTitle);

        Almevan.Shared.Xml.UI.Presentation.MessageEditorControlPresenter ShowMessageEditorXml();

        Almevan.Shared.HL7.UI.Presentation.HL7MessageEditorPresenter ShowHL7MessageEditor(Almevan.Shared.HL7.UI.Presentation.HL7MessageEditorModel data);

        #endregion
    }

    /// <summary>
    /// Only UseXmlFormat, SpecificationId and Message can be set through this interface; every
    /// other member is read-only to callers.
    /// </summary>
    public interface IMessageConfigurationModel
    {
        event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        bool IsReadOnly { get; }

        Almevan.Test.BusinessObject.ScenarioSuiteDefinition ScenarioSuite { get; }

        bool UseXmlFormat { get; set; }

        string SpecificationId { get; set; }

        string SpecificationName { get; }

        string Message { get; set; }

        string Encoding { get; }

        Almevan.Shared.LibraryDocument SpecificationDocument { get; }

        Almevan.Shared.HL7.Specification.SpecificationDefinition SpecificationDefinition { get; }

        Almevan.Shared.Xml.SpecificationDefinitionXml SpecificationDefinitionXml { get; }

    }
}
