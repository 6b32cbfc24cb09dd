/*
 * Gives scripts access to HL7 specification definitions, looked up either by a path or by the
 * reference id held in application settings, and wraps each definition it finds for the script.
 * Both lookups go through adapters that callers may supply; when none are given, default
 * implementations are created.
 */
using Jurassic;
using Jurassic.Library;
using Almevan.Shared.Adapters;
using Almevan.Shared.HL7.Adapters;

namespace Almevan.Shared.HL7.Entity.JavascriptEngine
{
    public class SpecificationDefinitionsObjectInstance : ObjectInstance
    {
        #region Fields

        private readonly IAppSettingsAdapter _appSettingsAdapter;
        private readonly IHL7LibraryUtilAdapter _hl7LibraryUtilAdapter;

        #endregion

        #region Constructors

        public SpecificationDefinitionsObjectInstance(ScriptEngine engine, IAppSettingsAdapter appSettingsAdapter = null, IHL7LibraryUtilAdapter hl7LibraryUtilAdapter = null) : base(engine)
        {
            // A null argument falls back to the default adapter, so neither field is ever null
            // after construction.
            _appSettingsAdapter = appSettingsAdapter ?? new AppSettingsAdapter();
            _hl7LibraryUtilAdapter = hl7LibraryUtilAdapter ?? new HL7LibraryUtilAdapter();
            PopulateFunctions();
        }

        #endregion

        #region Methods

        [JSFunctionAttribute( Name = "getProfile")]
        public SpecificationDefinitionObjectInstance GetProfile(string specificationPath)
        {
            var specificationDefinition = _hl7LibraryUtilAdapter.GetSpecificationDefinitionFromPath(specificationPath);
            // An unknown path gives null to the script rather than an empty wrapper.
            return specificationDefinition == null
                ? null
                : new SpecificationDefinitionObjectInstance(Engine, specificationDefinition);
        }

        [JSFunctionAttribute( Name = "getReferenceProfile")]
        public SpecificationDefinitionObjectInstance GetReferenceProfile()
        {
            // The id comes from the ReferenceSpecificationId setting. If no definition matches it,
            // null is returned, the same way as in getProfile.
            var referenceProfileId = _appSettingsAdapter.GetAppSettingsEntry<string>(AppSettingType.ReferenceSpecificationId);
            var specificationDefinition = _hl7LibraryUtilAdapter.GetSpecificationDefinitionFromId(referenceProfileId);

            return specificationDefinition == null
                ? null
                : new SpecificationDefinitionObjectInstance(Engine, specificationDefinition);
        }

        #endregion
    }
}
