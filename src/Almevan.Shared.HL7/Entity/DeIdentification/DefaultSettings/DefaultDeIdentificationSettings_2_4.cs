namespace Almevan.Shared.HL7.Entity.DeIdentification.DefaultSettings
{
    /// <summary>
    /// Default de-identification settings of HL7 v2.4: the identifying fields to replace are those of v2.3.1.
    /// </summary>
    public static class DefaultDeIdentificationSettings_2_4
    {
        public static DeIdentificationSettings CreateDefaultSettings()
        {
            return DefaultDeIdentificationSettings_2_3_1.CreateDefaultSettings();
        }
    }
}
