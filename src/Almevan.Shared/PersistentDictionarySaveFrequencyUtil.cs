namespace Almevan.Shared
{
    /// <summary>
    /// Persistent dictionary save frequency utility.
    /// </summary>
    public static class PersistentDictionarySaveFrequencyUtil
    {
        #region Public Methods
        /// <summary>
        /// Whether persisting the de-identification context is enabled
        /// </summary>
        /// <param name="saveFrequency">Save frequency.</param>
        /// <returns>True unless saving is disabled.</returns>
        public static bool PersistDeIdentificationContextEnabled(this PersistentDictionarySaveFrequency saveFrequency)
        {
            return saveFrequency != PersistentDictionarySaveFrequency.Disabled && saveFrequency != PersistentDictionarySaveFrequency.Never;
        }
        #endregion
    }
}
