/*
 * Enumerates two library choices, Segment and DataType, starting at zero.
 */
namespace Almevan.Conformance.Shared.Presentation
{
	public enum TabLibrary 
	{
		Segment,
		DataType,
	}
}
