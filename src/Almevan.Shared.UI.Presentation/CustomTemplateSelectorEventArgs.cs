/*
 * Event data carrying a selected CustomTemplate, given either to the constructor or assigned later
 * through the public setter.
 */
using System;

namespace Almevan.Shared.UI.Presentation
{
    public class CustomTemplateSelectorEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Leaves SelectedCustomTemplate null until something sets it.
        /// </summary>
        public CustomTemplateSelectorEventArgs()
        {
        }

        public CustomTemplateSelectorEventArgs(CustomTemplate selectedCustomTemplate)
        {
            SelectedCustomTemplate = selectedCustomTemplate;
        }

        #endregion

        #region Properties

        public CustomTemplate SelectedCustomTemplate { get; set; }

        #endregion
    }
}
