/*
 * Exposes a table library with its custom column definitions, the visible columns, and the value
 * models of each entry; only CustomColumns can be replaced.
 */
using System.Collections.Generic;
using Almevan.Shared.Table;

namespace Almevan.Shared
{
    public interface ICustomColumnModel
    {
        TableLibrary TableLibrary { get; }
        List<CustomColumn> CustomColumns { get; set; }
        List<CustomColumn> VisibleCustomColumns { get; }
        List<ICustomColumnEntryModel> CustomColumnsEntries { get; }
    }
}
