/*
 * Reads and writes one machine-wide CommonSettings object as XML at a fixed file under the common
 * application data folder, in Almevan\Common. Loading falls back to a new default instance when
 * the file is missing or reading fails. Both methods swallow IOExceptions and log other errors.
 */
using System;
using System.Runtime.CompilerServices;

namespace Almevan.Shared.Util
{
    public class CommonSettingsUtil
    {
        private static readonly string COMMON_SETTINGS_FILE_PATH = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Almevan", "Common", "common.config");

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static CommonSettings LoadCommonSettingsXml()
        {
            CommonSettings commonSettings = new CommonSettings();
            try
            {
                string pathSource = COMMON_SETTINGS_FILE_PATH;
                if (!System.IO.File.Exists(pathSource))
                {
                    return commonSettings;
                }
                // If this throws, the default instance created above is returned instead.
                commonSettings = XmlUtil.Deserialize<CommonSettings>(pathSource);
            }
            catch (System.IO.IOException)
            {
                // Let it go...
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
            return commonSettings;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void SaveCommonSettingsXml(CommonSettings commonSettings)
        {
            try
            {
                string pathDestination = COMMON_SETTINGS_FILE_PATH;
                // An IOException leaves the file unwritten, and the caller gets no sign of it.
                XmlUtil.Serialize(pathDestination, commonSettings);
            }
            catch (System.IO.IOException)
            {
                // Let it go...
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
    }
}
