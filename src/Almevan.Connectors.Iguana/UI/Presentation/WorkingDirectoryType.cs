namespace Almevan.Connectors.Iguana.UI.Presentation
{
    /// <summary>
    /// Executable or Alternate, with Executable, as value 0, the default.
    /// </summary>
    public enum WorkingDirectoryType
    {
        Executable,
        Alternate
    }
}
