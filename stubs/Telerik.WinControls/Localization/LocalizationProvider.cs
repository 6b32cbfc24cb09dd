// Stands in for Telerik WinControls (no registry serves it): the current localization provider of a control family.
namespace Telerik.WinControls.Localization
{
    /// <summary>
    /// Holds the provider a control family takes its texts from (set once, read by the controls).
    /// </summary>
    public abstract class LocalizationProvider<T> where T : LocalizationProvider<T>
    {
        private static T _currentProvider;

        /// <summary>The provider in use.</summary>
        public static T CurrentProvider
        {
            get { return _currentProvider; }
            set { _currentProvider = value; }
        }

        /// <summary>The text for an id.</summary>
        public virtual string GetLocalizedString(string id)
        {
            return id;
        }
    }
}
