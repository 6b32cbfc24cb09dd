/*
 * Wraps an AppSettings object and reads each reader setting with a default: true for the three
 * flags, an empty set for hidden tooltips. Writes go to the same object, set HasChanged and raise
 * DataChanged, which passes the property-name constant as sender and null arguments.
 */
using System;
using System.Collections.Generic;

using Almevan.Shared;

namespace Almevan.Reader.Presentation
{
	public class ConfigModel
	{
		AppSettings _appSettings = null;

		public static String PROPERTY_CHECK_FOR_UPDATE = "CheckForUpdate";
		public static String PROPERTY_SHOW_TIPS = "ShowTips";
		public static String PROPERTY_SHOW_DID_YOU_KNOW = "ShowDidYouKnow";
		public static String PROPERTY_HIDDEN_TOOLTIPS = "HiddenToolTips";

		/// <summary>
		/// With this constructor _appSettings stays null, so every property access would throw; the
		/// properties need the AppSettings constructor.
		/// </summary>
		public ConfigModel() : base()
		{
		}

		public ConfigModel(AppSettings appSettings)
		{
			_appSettings = appSettings;
		}

		/// <summary>
		/// Returns the wrapped instance itself, with every property write already applied to it.
		/// </summary>
		public AppSettings GetObjectFromModel()
		{
			return _appSettings;
		}

		public Boolean HasChanged { get; set; }

		public Boolean CheckForUpdate
		{
			get
			{
				return _appSettings.GetAppSettingsEntry<Boolean>(AppSettingType.CheckForUpdate, true);
			}
			set
			{
				// Setting the current value again does nothing. Example: the setting is unset, so
				// the getter returns true; assigning true changes nothing, while assigning false
				// writes it, sets HasChanged and raises DataChanged.
				if (!value.Equals(CheckForUpdate))
				{
					_appSettings.SetAppSettingsEntry(AppSettingType.CheckForUpdate, value);
					HasChanged = true;
					OnDataChanged(PROPERTY_CHECK_FOR_UPDATE, null);
				}
			}
		}

		public Boolean ShowTips
		{
			get
			{
				return _appSettings.GetAppSettingsEntry<Boolean>(AppSettingType.ShowTips, true);
			}
			set
			{
				if (!value.Equals(ShowTips))
				{
					_appSettings.SetAppSettingsEntry(AppSettingType.ShowTips, value);
					HasChanged = true;
					OnDataChanged(PROPERTY_SHOW_TIPS, null);
				}
			}
		}

		public Boolean ShowDidYouKnow
		{
			get
			{
				return _appSettings.GetAppSettingsEntry<Boolean>(AppSettingType.ShowDidYouKnow, true);
			}
			set
			{
				if (!value.Equals(ShowDidYouKnow))
				{
					_appSettings.SetAppSettingsEntry(AppSettingType.ShowDidYouKnow, value);
					HasChanged = true;
					OnDataChanged(PROPERTY_SHOW_DID_YOU_KNOW, null);
				}
			}
		}

		public HashSet<ToolTipType> HiddenToolTips
		{
			get
			{
				return _appSettings.GetAppSettingsEntry<HashSet<ToolTipType>>(AppSettingType.HiddenToolTips, new HashSet<ToolTipType>());
			}
			set
			{
				// Unlike the three flags, this setter has no equality check, so every assignment
				// writes, sets HasChanged and raises DataChanged.
				_appSettings.SetAppSettingsEntry(AppSettingType.HiddenToolTips, value);
				HasChanged = true;
				OnDataChanged(PROPERTY_HIDDEN_TOOLTIPS, null);
			}
		}

		public event EventHandler<EventArgs> DataChanged;

		private void OnDataChanged(Object sender, EventArgs e)
		{
			if (DataChanged != null)
			{
				DataChanged(sender, e);
			}
		}
	}
}
