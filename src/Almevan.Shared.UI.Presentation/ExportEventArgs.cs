/*
 * Cancelable export request carrying a target filename and the set of allowed DocumentPackageType
 * values; both start null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    public class ExportEventArgs : CancelEventArgs
    {
        public string Filename { get; set; }
        public HashSet<DocumentPackageType> AllowedTypes { get; set; }
    }
}
