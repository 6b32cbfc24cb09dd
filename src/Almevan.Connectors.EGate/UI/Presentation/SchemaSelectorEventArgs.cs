/*
 * Carries the SchemaExport that SchemaSelectorPresenter read after a successful export. The
 * parameterless constructor leaves SchemaExport null until it is set.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Connectors.EGate.UI.Presentation
{
    public class SchemaSelectorEventArgs : EventArgs
    {
        #region Constructors

        public SchemaSelectorEventArgs()
        {
        }

        public SchemaSelectorEventArgs(SchemaExport schemaExport)
        {
            SchemaExport = schemaExport;
        }

        #endregion

        #region Properties

        public SchemaExport SchemaExport { get; set; }

        #endregion
    }
}
