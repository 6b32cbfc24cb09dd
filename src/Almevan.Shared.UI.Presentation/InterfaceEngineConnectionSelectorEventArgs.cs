/*
 * Event data carrying an InterfaceEngineConnectionSelectorModel, supplied to the constructor or
 * assigned later through the public setter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class InterfaceEngineConnectionSelectorEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// The parameterless form leaves the model null until a caller sets it.
        /// </summary>
        public InterfaceEngineConnectionSelectorEventArgs()
        {
        }

        public InterfaceEngineConnectionSelectorEventArgs(InterfaceEngineConnectionSelectorModel interfaceEngineConnectionSelector)
        {
            InterfaceEngineConnectionSelector = interfaceEngineConnectionSelector;
        }

        #endregion

        #region Properties

        public InterfaceEngineConnectionSelectorModel InterfaceEngineConnectionSelector { get; set; }

        #endregion
    }
}
