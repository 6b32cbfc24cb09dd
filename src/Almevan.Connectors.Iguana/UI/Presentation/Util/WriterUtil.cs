namespace Almevan.Connectors.Iguana.UI.Presentation.Util
{
    /// <summary>
    /// Utility methods to generate code in Writer
    /// </summary>
    public class WriterUtil
    {
        /// <summary>
        /// Returns a string value
        /// </summary>
        public static string GetString(bool value)
        {
            return (value) ? "True" : "False";
        }
    }
}
