/*
 * Generators detail dialog that hosts a generators detail control and returns its presenter. It
 * raises Quit_Clicked with an ObjectEventArgs payload and is closed through CloseGeneratorsDetail.
 */
using System;

using Almevan.Shared.UI.Presentation;

namespace Almevan.Test.Shared.Presentation
{
    public interface IGeneratorsDetailView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<Almevan.Shared.ObjectEventArgs> Quit_Clicked;

        #endregion

        #region Properties

        #endregion

        #region Methods

        GeneratorsDetailControlPresenter ShowGeneratorsDetailControl();

        void CloseGeneratorsDetail();

        #endregion
    }
}
