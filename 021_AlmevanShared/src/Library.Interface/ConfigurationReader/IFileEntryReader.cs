using System.Xml;

namespace Almevan.Shared
{
    public interface IFileEntryReader
    {
        FileEntry ReadFileEntry(XmlReader reader);
    }
}
