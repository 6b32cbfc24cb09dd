using Almevan.Shared.Util;
using System;

namespace Almevan.Connectors.Shared.UI.Presentation.Util
{
    /// <summary>
    /// A utility class to obtain data access connection settings.
    /// </summary>
    public static class BaseDataAccessConnectionUtil
    {
        /// <summary>
        /// Gets argument value as a <see cref="DateTime"/> for the given <paramref name="argumentName"/>.
        /// </summary>
        /// <param name="dataAccessConnection">The <see cref="BaseDataAccessConnection"/> to get the argument from.</param>
        /// <param name="argumentName">The name of the argument to get.</param>
        /// <param name="format">The format of the DateTime.</param>
        /// <param name="defaultValue">A default value to return if this argument is missing from the connection.</param>
        /// <param name="isRequired">Indicates if this argument is required in the connection.</param>
        /// <param name="containsSensibleInformation">Indicates if the content of the argument needs to be hidden in the UI.</param>
        /// <returns>The value as a <see cref="DateTime"/> or the default value provided.</returns>
        public static DateTime GetDateTimeArgumentValue(this BaseDataAccessConnection dataAccessConnection, string argumentName, string format, DateTime defaultValue, bool isRequired, bool containsSensibleInformation)
        {
            DateTime ret = defaultValue;
            if (dataAccessConnection != null)
            {
                ret = FormatUtil.TryParseDateTime(dataAccessConnection.GetArgumentValue(argumentName), format, defaultValue);
                if (ret == defaultValue)
                {
                    // Fill the connection with the default value
                    dataAccessConnection.SetArgumentValue(argumentName, ret.ToString(format), isRequired, containsSensibleInformation);
                }
            }

            return ret;
        }
    }
}
