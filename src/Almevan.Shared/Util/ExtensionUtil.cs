using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Finds extension methods by reflection.
    /// </summary>
    public static class ExtensionUtil
    {
        #region Public methods

        /// <summary>
        /// Returns the extension method of the given name whose first (this) parameter is of the extended type, among the static classes of the assembly.
        /// </summary>
        public static MethodInfo GetExtensionMethod(Assembly assembly, Type extendedType, string methodName)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                types = ex.Types.Where(p => p != null).ToArray();
            }

            return types
                .Where(p => p.IsSealed && p.IsAbstract && !p.IsGenericType && !p.IsNested)
                .SelectMany(p => p.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                .FirstOrDefault(p => p.Name == methodName
                    && p.IsDefined(typeof(ExtensionAttribute), false)
                    && p.GetParameters().Length == 1
                    && p.GetParameters()[0].ParameterType == extendedType);
        }

        #endregion
    }
}
