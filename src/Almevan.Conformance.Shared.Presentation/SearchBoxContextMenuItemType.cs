/*
 * Enumerates two search scopes, all folders or the current folder.
 */
namespace Almevan.Conformance.Shared.Presentation
{
	public enum SearchBoxContextMenuItemType
	{
		SearchAllFolders,
		SearchCurrentFolder,
	}
}
