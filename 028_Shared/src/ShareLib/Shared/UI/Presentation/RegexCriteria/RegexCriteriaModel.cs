using System;

namespace Almevan.Shared.UI.Presentation
{
    public class RegexCriteriaModel
    {
    }
}
