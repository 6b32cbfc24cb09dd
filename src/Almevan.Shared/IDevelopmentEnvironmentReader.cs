/*
 * Contract for reading one DevelopmentEnvironment entity from an XmlReader.
 */
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
    public interface IDevelopmentEnvironmentReader
    {
        DevelopmentEnvironment ReadDevelopmentEnvironment(XmlReader reader);
    }
}
