/*
 * A two-pane diff display. Each side has a title and receives string parts, along with a list of
 * part types that limits which parts are shown.
 */
using System.Collections.Generic;

namespace Almevan.Shared.UI.Presentation
{
    public interface IDiffControlView : IBaseView
    {
        string Title1 { get; set; }
        string Title2 { get; set; }

        void WriteResult1(List<StringPart> result, List<StringPartType> partTypeToDisplay);
        void WriteResult2(List<StringPart> result, List<StringPartType> partTypeToDisplay);
    }
}
