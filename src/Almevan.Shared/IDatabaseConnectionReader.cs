/*
 * Reads a DatabaseConnection from an XmlReader.
 */
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public interface IDatabaseConnectionReader
    {
        DatabaseConnection ReadDatabaseConnection(XmlReader reader);
    }
}
