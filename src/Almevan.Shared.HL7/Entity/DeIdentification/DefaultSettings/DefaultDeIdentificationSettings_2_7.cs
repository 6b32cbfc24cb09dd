namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
    /// <summary>
    /// Default de-identification settings of HL7 v2.7: the identifying fields to replace are those of v2.6.
    /// </summary>
    public static class DefaultDeIdentificationSettings_2_7
    {
        public static DeIdentificationSettings CreateDefaultSettings()
        {
            return DefaultDeIdentificationSettings_2_6.CreateDefaultSettings();
        }
    }
}
