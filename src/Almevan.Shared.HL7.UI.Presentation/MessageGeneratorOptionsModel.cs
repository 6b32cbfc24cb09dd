/*
 * Exposes two message generator options as properties that read and write straight through to the
 * shared AppSettings, so the model caches no values of its own. GenerateValueOnEmptyField is one
 * flag inside the MessageGenerationOptions bitmask entry, while FileEncoding is a separate string
 * entry that reads as "utf-8" when unset. Each setter compares with the stored value, writes only
 * on a real change and then raises a change notification under the matching constant name.
 */
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using System;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public class MessageGeneratorOptionsModel : ReferenceSpecificationConfigurationModel
    {
        #region Members

        /// <summary>
        /// Keep equal to the property name, since this string is the name sent with the change
        /// notification.
        /// </summary>
        public const string GENERATE_VALUE_ON_EMPTY_FIELD = "GenerateValueOnEmptyField";
        public const string FILE_ENCODING = "FileEncoding";

        #endregion


        #region Constructor

        public MessageGeneratorOptionsModel(AppSettings appSettings)
            : base(appSettings)
        {
        }

        #endregion

        #region Properties


        public bool GenerateValueOnEmptyField
        {
            get { return MessageGenerationOptionsUtil.GenerateValueOnEmptyFieldEnabled(_appSettings.GetAppSettingsEntry<MessageGenerationOptions>(AppSettingType.MessageGenerationOptions, MessageGenerationOptions.None)); }
            set
            {
                // Comparing against the getter skips both the settings write and the notification
                // when nothing changes, e.g. setting true while the flag is already on.
                if (value != GenerateValueOnEmptyField)
                {
                    // Reads the whole bitmask so that only the GenerateValueOnEmptyField bit is
                    // toggled and the other flags in the same entry are written back with it.
                    MessageGenerationOptions option = _appSettings.GetAppSettingsEntry<MessageGenerationOptions>(AppSettingType.MessageGenerationOptions, MessageGenerationOptions.None);

                    option = (value) ? EnumUtil.SetFlagEnabled(option, MessageGenerationOptions.GenerateValueOnEmptyField) : EnumUtil.SetFlagDisabled(option, MessageGenerationOptions.GenerateValueOnEmptyField);

                    _appSettings.SetAppSettingsEntry(AppSettingType.MessageGenerationOptions, option);

                    OnPropertyChanged(GENERATE_VALUE_ON_EMPTY_FIELD);
                }
            }
        }

        public string FileEncoding
        {
            get { return _appSettings.GetAppSettingsEntry<String>(AppSettingType.FileEncoding, "utf-8", false); }
            set
            {
                if (value != FileEncoding)
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.FileEncoding, value);
                    OnPropertyChanged(FILE_ENCODING);
                }
            }
        }

        #endregion

        #region Public functions

        /// <summary>
        /// Returns the same AppSettings instance the setters have written into, so callers see
        /// every change made through this model.
        /// </summary>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        #endregion

    }
}
