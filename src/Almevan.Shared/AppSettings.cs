using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Almevan.Shared.Util;

namespace Almevan.Shared
{
    /// <summary>
    /// The settings of an application (its .config file): a value per AppSettingType, kept as text;
    /// typed objects are kept as their XML.
    /// </summary>
    [XmlRoot("AppSettings")]
    public class AppSettings
    {
        #region Fields

        private List<Setting> _settings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettings"/> class with no setting.
        /// </summary>
        public AppSettings()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AppSettings"/> class with a copy of the settings of another (edited apart, e.g. by an options dialog).
        /// </summary>
        public AppSettings(AppSettings copy)
        {
            FilePath = copy.FilePath;
            Settings = copy.Settings.Select(entry => new Setting(entry)).ToList();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The file the settings were loaded from and are saved to.
        /// </summary>
        [XmlIgnore]
        public string FilePath { get; set; }

        /// <summary>
        /// The settings.
        /// </summary>
        public List<Setting> Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new List<Setting>();
                }
                return _settings;
            }
            set { _settings = value; }
        }

        #endregion

        #region Methods

        public string GetAppSettingsEntry(AppSettingType type)
        {
            return GetAppSettingsEntry<string>(type, null, false, false);
        }

        public string GetAppSettingsEntry(AppSettingType type, string defaultValue)
        {
            return GetAppSettingsEntry<string>(type, defaultValue, false, false);
        }

        public T GetAppSettingsEntry<T>(AppSettingType type)
        {
            return GetAppSettingsEntry<T>(type, default(T), false);
        }

        public T GetAppSettingsEntry<T>(AppSettingType type, T defaultValue)
        {
            return GetAppSettingsEntry<T>(type, defaultValue, false);
        }

        /// <summary>
        /// Gets the value of a setting, or the default value when the setting is missing or unreadable.
        /// </summary>
        /// <param name="saveDefaultValue">True to store the default value of a missing setting.</param>
        public T GetAppSettingsEntry<T>(AppSettingType type, T defaultValue, bool saveDefaultValue)
        {
            return GetAppSettingsEntry<T>(type, defaultValue, IsObjectType(typeof(T)), saveDefaultValue);
        }

        /// <summary>
        /// Gets the value of a setting, or the default value when the setting is missing or unreadable.
        /// </summary>
        /// <param name="isObject">True when the value is a typed object kept as XML.</param>
        /// <param name="saveDefaultValue">True to store the default value of a missing setting.</param>
        public T GetAppSettingsEntry<T>(AppSettingType type, T defaultValue, bool isObject, bool saveDefaultValue)
        {
            Setting setting = GetSetting(type);
            if (setting == null)
            {
                if (saveDefaultValue && defaultValue != null)
                {
                    SetAppSettingsEntry(type, defaultValue, isObject);
                    if (!string.IsNullOrEmpty(FilePath))
                    {
                        AppSettingsUtil.SaveAppSettingsXml(FilePath, this);
                    }
                }
                return defaultValue;
            }

            try
            {
                return setting.IsObject || isObject ? DeserializeValue<T>(setting.Value, defaultValue) : ConvertValue<T>(setting.Value, defaultValue);
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                return defaultValue;
            }
        }

        public void SetAppSettingsEntry<T>(AppSettingType type, T value)
        {
            SetAppSettingsEntry(type, value, IsObjectType(typeof(T)));
        }

        private void SetAppSettingsEntry<T>(AppSettingType type, T value, bool isObject)
        {
            Setting setting = GetSetting(type);
            if (setting == null)
            {
                setting = new Setting { Key = type };
                Settings.Add(setting);
            }

            setting.IsObject = isObject && value != null;
            setting.Value = setting.IsObject ? SerializeValue(value) : (value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private Setting GetSetting(AppSettingType type)
        {
            return _settings != null ? _settings.FirstOrDefault(p => p != null && p.Key == type) : null;
        }

        private static bool IsObjectType(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return !(type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid));
        }

        private static T ConvertValue<T>(string value, T defaultValue)
        {
            if (value == null)
            {
                return defaultValue;
            }

            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(string))
            {
                return (T)(object)value;
            }
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }
            if (type.IsEnum)
            {
                return (T)Enum.Parse(type, value, true);
            }
            return (T)TypeDescriptor.GetConverter(type).ConvertFromInvariantString(value);
        }

        private static T DeserializeValue<T>(string value, T defaultValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return defaultValue;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (XmlReader reader = XmlReader.Create(new StringReader(value), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                return (T)serializer.Deserialize(reader);
            }
        }

        private static string SerializeValue<T>(T value)
        {
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            using (StringWriter stringWriter = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (XmlWriter writer = XmlWriter.Create(stringWriter, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(writer, value, XmlUtil.EmptySerializerNamespace);
                }
                return stringWriter.ToString();
            }
        }

        #endregion
    }
}
