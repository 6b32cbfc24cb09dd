/*
 * Enumerates two detail choices, Configuration and SearchResults, starting at zero.
 */
namespace Almevan.Conformance.Shared.Presentation
{
	public enum TabDetail 
	{
		Configuration,
		SearchResults,
	}
}
