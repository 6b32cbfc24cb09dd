/*
 * Declares the view of the filter panel in the HL7 find dialog. It holds the filter model and
 * exposes whether the restriction is on and the element the search is restricted to, as a segment
 * name with field, component and subcomponent numbers.
 */
#region "Namespaces"

using System;

using Almevan.Shared.HL7.UI.Presentation.Resources;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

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
    public interface IFindInHL7MessageFilterControlView : IBaseView
    {
        #region "Properties"
        FindInHL7MessageFilterModel FindInHL7MessageFilter { get; set; }
        Boolean UseFilters { get; }
        String Segment { get; }
        Int32 Field { get; }
        Int32 Component { get; }
        Int32 SubComponent { get; }
        #endregion

        #region "Methods"
        void InitializeDisplay();
        #endregion
    }
    #endregion
}
