namespace Almevan.Pinpoint.Shared
{
    /// <summary>
    /// Represents the option screen visibility preferences
    /// </summary>
    public class OptionPreferences
    {
        public OptionPreferences()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="checkForUpdate">The check for update checkbox will be shown if true</param>
        /// <param name="showTips">The show tips checkbox will be shown if true</param>
        /// <param name="showDidYouKnow">The did you know checkbox will be shown if true</param>
        /// <param name="displayElementCount">The display element count checkbox will be shown if true</param>
        /// <param name="displayElementPercentage">The display element percentage checkbox will be shown if true</param>
        public OptionPreferences(bool checkForUpdate, bool showTips, bool showDidYouKnow, bool displayElementCount, bool displayElementPercentage)
        {
            CheckForUpdate = checkForUpdate;
            ShowTips = showTips;
            ShowDidYouKnow = showDidYouKnow;
            DisplayElementCount = displayElementCount;
            DisplayElementPercentage = displayElementPercentage;
        }

        /// <summary>
        /// Set to true to show the check for update option
        /// </summary>
        public bool CheckForUpdate { get; set; }

        /// <summary>
        /// Set to true to show the show tips options     
        /// </summary>
        public bool ShowTips { get; set; }

        /// <summary>
        /// Set to true to show the did you know tips options
        /// </summary>
        public bool ShowDidYouKnow { get; set; }

        /// <summary>
        /// Set to true to show the display element count
        /// </summary>
        public bool DisplayElementCount { get; set; }

        /// <summary>
        /// Set to true to show the display element percentage
        /// </summary>
        public bool DisplayElementPercentage { get; set; }

        /// <summary>
        /// Used to know if any preference has a visible option
        /// </summary>
        public bool Any { get { return CheckForUpdate || ShowTips || ShowDidYouKnow || DisplayElementCount || DisplayElementPercentage; } }
    }
}
