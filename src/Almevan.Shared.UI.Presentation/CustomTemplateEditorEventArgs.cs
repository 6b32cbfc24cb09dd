/*
 * Event data with a settable SelectedCustomTemplate that starts null, since the only constructor
 * assigns nothing.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomTemplateEditorEventArgs : EventArgs
    {

        public CustomTemplate SelectedCustomTemplate { get; set; }
        
        #region Constructors
        public CustomTemplateEditorEventArgs()
        {
            
        }
        #endregion
    }
}
