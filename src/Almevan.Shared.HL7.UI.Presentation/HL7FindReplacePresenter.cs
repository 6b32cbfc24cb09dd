using System;
using System.Resources;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.HL7.UI.Presentation
{
    /// <summary>
    /// Presenter of the find/replace dialog of the HL7 message list: the find/replace of text, restricted to an HL7
    /// element by the filter panel it shows.
    /// </summary>
    public class HL7FindReplacePresenter : FindReplacePresenter
    {
        #region Members

        private readonly FindInHL7MessageFilterModel _data;
        private FindInHL7MessageFilterControlPresenter _filterPresenter;

        #endregion

        #region Constructors

        public HL7FindReplacePresenter(bool replaceEnabled, bool replaceSelected, string selectedText, FindInHL7MessageFilterModel data)
            : base(replaceEnabled, replaceSelected, selectedText)
        {
            _data = data;
        }

        #endregion

        #region Methods

        public void RegisterView(IHL7FindReplaceView view, ResourceManager resourceManager)
        {
            base.RegisterView(view, resourceManager);
            if (IsViewRegistered)
            {
                _filterPresenter = view.ShowFindInHL7MessageFilter(_data);
            }
        }

        #endregion
    }
}
