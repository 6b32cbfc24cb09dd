namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
    /// <summary>
    /// Default de-identification settings of HL7 v2.2: the identifying fields to replace are those of v2.1.
    /// </summary>
    public static class DefaultDeIdentificationSettings_2_2
    {
        public static DeIdentificationSettings CreateDefaultSettings()
        {
            return DefaultDeIdentificationSettings_2_1.CreateDefaultSettings();
        }
    }
}
