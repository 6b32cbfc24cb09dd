/*
 * Enumerates two choices, DataDistribution and TableEntries, starting at zero.
 */
namespace Almevan.Conformance.Shared.Presentation
{
	public enum TabElementTableDetail
	{
		DataDistribution,
		TableEntries,
    }
}
