/*
 * Preview view: the presenter reads how many values it wants and passes a list of that many
 * strings.
 */
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IVariablePreviewControlView : IBaseView
    {
        int PreviewCount { get; }
        void UpdatePreviewValues(List<string> previewValues);
    }
}
