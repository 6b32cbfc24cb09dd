/*
 * Reads a data-access connection from XML, with separate methods for its parameters and its
 * arguments.
 */
using System.Xml;

namespace Almevan.Shared
{
    public interface IDataAccessReader
    {
        DataAccessConnection ReadDataAccessConnection(XmlReader reader);
        DataAccessConnectionParameter ReadDataAccessConnectionParameter(XmlReader reader);
        DataAccessConnectionArgument ReadDataAccessConnectionArgument(XmlReader reader);
    }
}
