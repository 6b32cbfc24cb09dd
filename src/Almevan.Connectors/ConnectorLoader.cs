/*
 * Loads a connector assembly from a file and reports the metadata of its first concrete IConnector
 * type. Deriving from MarshalByRefObject lets the loader be called across application domain
 * boundaries.
 */
using System;
using System.IO;
using System.Reflection;

namespace Almevan.Connectors
{
    public class ConnectorLoader : MarshalByRefObject
    {
        public ConnectorLoader()
        {
        }

        /// <summary>
        /// Creates the first exported type that is neither abstract nor an interface and is
        /// assignable to IConnector, using its public parameterless constructor. Returns that
        /// connector's name, display name and version with the file path, or null if no such type
        /// exists. A failed load, or a type without that constructor, surfaces as an exception.
        /// </summary>
        public ConnectorAssembly LoadConnector(FileInfo file)
        {
            Assembly assembly = Assembly.LoadFrom(file.FullName);

            if (assembly != null)
            {
                Type[] types = assembly.GetExportedTypes();

                if (types != null)
                {
                    Type connectorType = typeof(IConnector);

                    foreach (Type type in types)
                    {
                        if (connectorType.IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                        {
                            IConnector connector = (IConnector)Activator.CreateInstance(type);

                            if (connector != null)
                            {
                                return new ConnectorAssembly(connector.Name, connector.DisplayName, file.FullName, connector.Version);
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
