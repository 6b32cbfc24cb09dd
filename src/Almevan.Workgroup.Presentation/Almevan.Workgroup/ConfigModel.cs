/*
 * Exposes an AppSettings store as typed option properties. Each getter reads one AppSettingType
 * entry with a default, and each setter writes the entry back, sets HasChanged and raises
 * DataChanged with the property's name as sender. The two confirmation options are stored inverted
 * under DONT_ flags, and the properties turn them back into the positive sense. GetObjectFromModel
 * returns the same store the setters wrote into. The parameterless constructor leaves that store
 * null, so option properties need the AppSettings constructor.
 */
using Almevan.Shared;
using System;
using System.Collections.Generic;

namespace Almevan.Workgroup
{
    public class ConfigModel
    {
        /// <summary>
        /// The store every option property reads and writes. It is the instance passed to the
        /// constructor, so writes land in the caller's object.
        /// </summary>
        private AppSettings _appSettings;
        public event EventHandler<EventArgs> DataChanged;

        /// <summary>
        /// These names are passed as the sender of DataChanged, so a listener can tell which option
        /// changed by comparing the sender with these strings.
        /// </summary>
        public static string PROPERTY_CHECK_FOR_UPDATE = nameof(CheckForUpdate);
        public static string PROPERTY_SHOW_TIPS = nameof(ShowTips);
        public static string PROPERTY_HIDDEN_TOOLTIPS = nameof(HiddenToolTips);
        public static string PROPERTY_ALWAYS_SHOW_DELETE_CONFIRMATION = nameof(AlwaysShowDeleteConfirmation);
        public static string PROPERTY_ALWAYS_SHOW_CHANGE_CONFIRMATION = nameof(AlwaysShowChangeConfirmation);
        public static string PROPERTY_SHOW_DID_YOU_KNOW = nameof(ShowDidYouKnow);

        public ConfigModel()
        {
        }

        public ConfigModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
        }

        /// <summary>
        /// Set to true by every setter that writes an entry, and never set back to false in this
        /// class.
        /// </summary>
        public bool HasChanged
        {
            get;
            set;
        }

        public bool CheckForUpdate
        {
            get
            {
                return _appSettings.GetAppSettingsEntry(AppSettingType.CheckForUpdate, true);
            }
            set
            {
                // Compares with the current value first, which defaults to true when no entry
                // exists. With no entry, assigning true writes nothing and raises no event.
                if (value != CheckForUpdate)
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.CheckForUpdate, value);
                    HasChanged = true;

                    // The sender is the property-name string and the EventArgs are null.
                    OnDataChanged(PROPERTY_CHECK_FOR_UPDATE, null);
                }
            }
        }

        public bool ShowTips
        {
            get
            {
                return _appSettings.GetAppSettingsEntry(AppSettingType.ShowTips, false);
            }
            set
            {
                if (value != ShowTips)
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.ShowTips, value);
                    HasChanged = true;

                    OnDataChanged(PROPERTY_SHOW_TIPS, null);
                }
            }
        }

        public HashSet<ToolTipType> HiddenToolTips
        {
            get
            {
                // When the entry is missing, the getter returns a new empty set.
                return _appSettings.GetAppSettingsEntry(AppSettingType.HiddenToolTips, new HashSet<ToolTipType>());
            }
            set
            {
                // Unlike the other setters, this one has no equality check, so it always writes
                // and raises DataChanged. Assigning the same set back is therefore enough to
                // notify listeners.
                _appSettings.SetAppSettingsEntry(AppSettingType.HiddenToolTips, value);
                HasChanged = true;
                OnDataChanged(PROPERTY_HIDDEN_TOOLTIPS, null);
            }
        }

        public bool AlwaysShowDeleteConfirmation
        {
            get
            {
                // Stored inverted: a DONT_ flag of true means the confirmation is hidden. With no
                // entry the flag reads false, so the property returns true.
                return !_appSettings.GetAppSettingsEntry(AppSettingType.DONT_ALWAYS_SHOW_DELETE_CONFIRMATION, false);
            }
            set
            {
                if (value != !_appSettings.GetAppSettingsEntry<bool>(AppSettingType.DONT_ALWAYS_SHOW_DELETE_CONFIRMATION))
                {
                    // Writes the negation, so setting the property to false stores true in the
                    // DONT_ entry.
                    _appSettings.SetAppSettingsEntry(AppSettingType.DONT_ALWAYS_SHOW_DELETE_CONFIRMATION, !value);
                    HasChanged = true;

                    OnDataChanged(PROPERTY_ALWAYS_SHOW_DELETE_CONFIRMATION, null);
                }
            }
        }

        public bool AlwaysShowChangeConfirmation
        {
            get
            {
                return !_appSettings.GetAppSettingsEntry(AppSettingType.DONT_ALWAYS_SHOW_CHANGE_CONFIRMATION, false);
            }
            set
            {
                if (value != !_appSettings.GetAppSettingsEntry<bool>(AppSettingType.DONT_ALWAYS_SHOW_CHANGE_CONFIRMATION))
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.DONT_ALWAYS_SHOW_CHANGE_CONFIRMATION, !value);
                    HasChanged = true;

                    OnDataChanged(PROPERTY_ALWAYS_SHOW_CHANGE_CONFIRMATION, null);
                }
            }
        }

        public bool ShowDidYouKnow
        {
            get
            {
                return _appSettings.GetAppSettingsEntry(AppSettingType.ShowDidYouKnow, true);
            }
            set
            {
                if (value != ShowDidYouKnow)
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.ShowDidYouKnow, value);
                    HasChanged = true;

                    OnDataChanged(PROPERTY_SHOW_DID_YOU_KNOW, null);
                }
            }
        }

        /// <summary>
        /// Returns the field itself rather than a new AppSettings, so later setter calls still
        /// change the returned object.
        /// </summary>
        public AppSettings GetObjectFromModel()
        {
            return _appSettings;
        }

        private void OnDataChanged(object sender, EventArgs e)
        {
            // Copies the delegate to a local so that an unsubscribe between the null check and the
            // call cannot leave a null handler to invoke.
            var handler = DataChanged;
            if (handler != null)
                handler(sender, e);
        }
    }
}
