using System.Xml;

namespace Almevan.Shared
{
    public interface IDevelopmentEnvironmentReader
    {
        DevelopmentEnvironment ReadDevelopmentEnvironment(XmlReader reader);
    }
}
