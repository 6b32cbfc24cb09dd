/*
 * Declares typed lookup of an application setting, chosen by an AppSettingType key and returned as
 * the caller's type T.
 */
using Almevan.Shared.Entity;

namespace Almevan.Shared.Adapters
{
    public interface IAppSettingsAdapter
    {
        T GetAppSettingsEntry<T>(AppSettingType key);
    }
}
