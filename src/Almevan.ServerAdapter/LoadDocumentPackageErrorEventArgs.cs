using System;

namespace Almevan.ServerAdapter
{
    /// <summary>
    /// Arguments of the <see cref="Adapter.LoadDocumentPackage_Error"/> event.
    /// </summary>
    public class LoadDocumentPackageErrorEventArgs : EventArgs
    {
    }
}
