/*
 * Wraps the shared application settings behind IAppSettingsAdapter, so typed entries are read
 * through an injectable object rather than the global context.
 */
using System.Diagnostics.CodeAnalysis;
using Almevan.Shared.Entity;

namespace Almevan.Shared.Adapters
{
    [ExcludeFromCodeCoverage] // Excluded as a .NET wrapper
    public class AppSettingsAdapter : IAppSettingsAdapter
    {
        private readonly AppSettings _appSettings;

        public AppSettingsAdapter()
        {
            // The settings object is fetched once here, so every later lookup goes through that
            // same instance.
            _appSettings = ApplicationContext.Instance.AppSettings;
        }

        public T GetAppSettingsEntry<T>(AppSettingType key)
        {
            return _appSettings.GetAppSettingsEntry<T>(key);
        }
    }
}
