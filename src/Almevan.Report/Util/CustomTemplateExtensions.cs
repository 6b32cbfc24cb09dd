using System.Linq;
using Almevan.Shared;

namespace Almevan.Report.Util
{
    /// <summary>
    /// Finds the controls of a custom template that the reports print.
    /// </summary>
    public static class CustomTemplateExtensions
    {
        #region Methods
        /// <summary>
        /// Gets the first control of type <typeparamref name="T"/> of the template's custom control named
        /// <paramref name="customControlName"/>, or null when the template has no such control.
        /// </summary>
        public static T FirstOrDefault<T>(this CustomTemplate customTemplate, string customControlName) where T : class, ICustomControl
        {
            CustomControl customControl;
            if (customTemplate.CustomControls.TryGetValue(customControlName, out customControl) && customControl != null)
            {
                return customControl.Controls.OfType<T>().FirstOrDefault();
            }

            return null;
        }
        #endregion
    }
}
