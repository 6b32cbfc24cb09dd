using System.Windows.Forms;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    /// <summary>
    /// A themed link label: Links are displayed in blue (22,116,178), become green (144,180,62) when moused over and remain darker blue (51,153,255) when visited.
    /// </summary>
    public class LinkLabel : System.Windows.Forms.LinkLabel
    {
        #region Constructors

         public LinkLabel()
         {
            Initialize();
         }
        
        #endregion

        #region Methods

        private void Initialize()
        {
            ControlUtil.SetDefaultLinkColors(this);
            LinkBehavior = LinkBehavior.HoverUnderline;            
        }

        #endregion
    }
}
