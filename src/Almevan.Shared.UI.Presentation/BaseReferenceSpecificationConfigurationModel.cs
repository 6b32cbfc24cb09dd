using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Base of the option models that name a reference specification: whether one is used and which library document it is,
    /// kept in the application settings.
    /// </summary>
    public class BaseReferenceSpecificationConfigurationModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_USE_REFERENCE_SPECIFICATION = "UseReferenceSpecification";
        public const string PROPERTY_REFERENCE_SPECIFICATION_ID = "ReferenceSpecificationId";

        #endregion

        #region Variables

        protected readonly AppSettings _appSettings;
        protected AppSettingType _referenceSpecificationIdSetting = AppSettingType.ReferenceSpecificationId;
        protected string _referenceSpecificationIdDefault = string.Empty;

        /// <summary>
        /// The models made on each settings (an options dialog may show several, the Test tool's HL7 and XML ones): their
        /// settings have one tick, so each of them tells its change.
        /// </summary>
        private static readonly ConditionalWeakTable<AppSettings, List<BaseReferenceSpecificationConfigurationModel>> _modelsOfSettings = new ConditionalWeakTable<AppSettings, List<BaseReferenceSpecificationConfigurationModel>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseReferenceSpecificationConfigurationModel"/> class.
        /// </summary>
        /// <param name="appSettings">The settings edited.</param>
        public BaseReferenceSpecificationConfigurationModel(AppSettings appSettings)
        {
            _appSettings = appSettings;
            _modelsOfSettings.GetOrCreateValue(appSettings).Add(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets whether a reference specification is used; on by default, as the programs read it.
        /// </summary>
        public bool UseReferenceSpecification
        {
            get { return _appSettings.GetAppSettingsEntry<bool>(AppSettingType.UseReferenceSpecification, true); }
            set
            {
                if (value != UseReferenceSpecification)
                {
                    _appSettings.SetAppSettingsEntry(AppSettingType.UseReferenceSpecification, value);
                    _modelsOfSettings.GetOrCreateValue(_appSettings).ForEach(p => p.OnPropertyChanged(PROPERTY_USE_REFERENCE_SPECIFICATION));
                }
            }
        }

        public string ReferenceSpecificationId
        {
            get { return _appSettings.GetAppSettingsEntry<string>(_referenceSpecificationIdSetting, _referenceSpecificationIdDefault); }
            set
            {
                if (value != ReferenceSpecificationId)
                {
                    _appSettings.SetAppSettingsEntry(_referenceSpecificationIdSetting, value);
                    OnPropertyChanged(PROPERTY_REFERENCE_SPECIFICATION_ID);
                }
            }
        }

        /// <summary>
        /// Gets the type of the library's specifications the reference one is picked among.
        /// </summary>
        public DocumentPackageType SpecificationType { get; protected set; } = DocumentPackageType.HL7;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
