using System;

namespace Almevan.ServerAdapter
{
    /// <summary>
    /// Arguments of the <see cref="Adapter.LoadDocumentPackage_Completed"/> event.
    /// </summary>
    public class LoadDocumentPackageCompletedEventArgs : EventArgs
    {
    }
}
