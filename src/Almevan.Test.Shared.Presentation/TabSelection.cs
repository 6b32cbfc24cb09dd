/*
 * Mutable holder that pairs a ScenarioEditorTabPage value with a ValidationType value. Both start
 * at their type defaults until assigned.
 */
using Almevan.Test.BusinessObject;

namespace Almevan.Test.Shared.Presentation
{
    public class TabSelection
    {
        public ScenarioEditorTabPage ScenarioEditorTab { get; set; }
        public ValidationType ValidationTab { get; set; }

        public TabSelection()
        {
        }
    }
}
