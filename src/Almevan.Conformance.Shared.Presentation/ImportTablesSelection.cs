/*
 * Holds a table import choice: the import mode and the table metadata to import, both set by the
 * caller.
 */
using Almevan.Shared.HL7;
using Almevan.Shared.Table;
using System.Collections.Generic;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ImportTablesSelection
    {
        public ImportElementMode ImportMode { get; set; }
        public IEnumerable<TableMetadata> Tables { get; set; }
    }
}
