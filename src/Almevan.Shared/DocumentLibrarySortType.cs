/*
 * Sort choices for the document library, by name, date, date modified or type, each ascending or
 * descending; every name has its own value.
 */
namespace Almevan.Shared
{
  public enum DocumentLibrarySortType
  {
    NameAsc,
    NameDesc,
    DateAsc,
    DateDesc,
    TypeAsc,
    TypeDesc,
    DateModifiedAscending,
    DateModifiedDescending,
    NameAlphabetically,
    NameReverseAlphabetically,
    TypeAlphabetically,
    TypeReverseAlphabetically
  }
}
