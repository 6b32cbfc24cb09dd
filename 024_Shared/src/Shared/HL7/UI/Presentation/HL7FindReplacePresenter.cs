using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter: HL7FindReplacePresenter.
    /// </summary>
    public class HL7FindReplacePresenter : PresenterBase
    {
    }
}
