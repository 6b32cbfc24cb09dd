using System.Globalization;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Util class for system culture.
    /// </summary>
    public static class SystemCultureUtil
    {
        private static CultureInfo _systemCulture = null;

        /// <summary>
        /// Initialize the util class with the current culture.
        /// </summary>
        /// <param name="culture">The current culture.</param>
        public static void Initialize(CultureInfo culture)
        {
            _systemCulture = culture;
        }

        /// <summary>
        /// Returns <see cref="CultureInfo.CurrentCulture"/> or <see cref="_systemCulture"/> if not <code>null</code>.
        /// </summary>
        /// <returns><see cref="CultureInfo.CurrentCulture"/> or <see cref="_systemCulture"/> if not <code>null</code>.</returns>
        public static CultureInfo GetCulture()
        {
            return _systemCulture == null ? CultureInfo.CurrentCulture : _systemCulture;
        }
    }
}
