/*
 * Contract for reading one FileEntry entity from an XmlReader.
 */
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public interface IFileEntryReader
    {
        FileEntry ReadFileEntry(XmlReader reader);
    }
}
