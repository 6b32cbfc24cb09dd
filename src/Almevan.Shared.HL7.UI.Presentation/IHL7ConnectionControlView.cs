/*
 * Defines the view contract for an HL7 connection endpoint, exposing host, port and timeout as
 * read-write values on whatever view implements it.
 */
#region "Namespaces"

using System;
using System.Windows.Forms;

using Almevan.Shared.UI.Presentation;

#endregion

namespace Almevan.Shared.HL7.UI.Presentation
{
    #region "Constant"
    #endregion "Constant"

    #region "Enum"
    #endregion "Enum"

    #region "Events"
    #endregion

    #region "Interfaces"
    public interface IHL7ConnectionControlView : IBaseView
    {
        #region "Properties"
        String Host { get; set; }
        Int32 Port { get; set; }
        /// <summary>
        /// Timeout is a Double, so fractional values are allowed.
        /// </summary>
        Double Timeout { get; set; }
        #endregion
    }
    #endregion

}
