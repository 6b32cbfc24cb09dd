/*
 * A file-backed variable exposing its type, source, library and instantiated paths, plus whether
 * its file is loaded.
 */
namespace Almevan.Shared
{
    public interface IFileVariable
    {
        VariableType Type { get;  }
        string FilePath { get; set; }
        string LibraryFilePath { get; set; }
        string InstantiatedFilePath { get; set; }

        bool IsFileLoaded { get; }
    }
}
