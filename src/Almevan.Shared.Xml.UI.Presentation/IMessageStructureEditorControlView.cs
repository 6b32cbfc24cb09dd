using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// View of the XML message structure editor.
    /// </summary>
    public interface IMessageStructureEditorControlView : IBaseView
    {
    }
}
