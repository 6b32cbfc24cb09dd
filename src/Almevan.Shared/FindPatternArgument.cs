/*
 * Carries a search pattern and whether matching it respects letter case, set by constructor or
 * properties.
 */
namespace Almevan.Shared
{
	public class FindPatternArgument
	{
		public FindPatternArgument()
		{ 
		}

		public FindPatternArgument(string pattern, bool caseSensitive)
		{
			this.Pattern = pattern;
			this.CaseSensitive = caseSensitive;
		}

		public string Pattern { get; set; }

		public bool CaseSensitive { get; set; }
	}
}
