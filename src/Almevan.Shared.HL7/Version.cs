namespace Almevan.Shared.HL7
{
    /// <summary>
    /// Comparison of HL7 versions ("2.3", "2.5.1").
    /// </summary>
    public static class Version
    {
        /// <summary>
        /// Compares two HL7 versions part by part: less than 0 when the first is older, 0 when equal, greater than 0 when newer.
        /// A missing part counts as 0 ("2.5" equals "2.5.0"); a part that is not a number compares as text.
        /// </summary>
        public static int Compare(string version1, string version2)
        {
            string[] parts1 = (version1 ?? string.Empty).Split('.');
            string[] parts2 = (version2 ?? string.Empty).Split('.');
            for (int i = 0; i < System.Math.Max(parts1.Length, parts2.Length); i++)
            {
                string part1 = i < parts1.Length ? parts1[i] : "0";
                string part2 = i < parts2.Length ? parts2[i] : "0";
                int result = int.TryParse(part1, out int number1) && int.TryParse(part2, out int number2)
                    ? number1.CompareTo(number2)
                    : string.CompareOrdinal(part1, part2);
                if (result != 0)
                    return result;
            }
            return 0;
        }
    }
}
