/*
 * Extension that compares two characters case-insensitively by upper-casing both invariantly.
 */
namespace Almevan.Shared.Util
{
	public static class CharUtil
	{
        public static bool EqualsIgnoreCase(this char c1, char c2)
        {
            return char.ToUpperInvariant(c1) == char.ToUpperInvariant(c2);
        }
    }
}
