/*
 * Routes data access reads to a version-specific IDataAccessReader, chosen from the Version
 * attribute of the element the reader is on. Each public method creates a new handler and passes
 * the same reader to it, so no state is kept between calls.
 */
using Almevan.Shared.Util;
using System;
using System.Xml;

namespace Almevan.Shared
{
    public class DataAccessReaderUtil
    {
        #region Constants
        public const string XML_ATTRIBUTE_VERSION = "Version";

        #endregion

        #region Static methods

        /// <summary>
        /// Reads a  Data Access Connection
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static DataAccessConnection ReadDataAccessConnection(XmlReader reader)
        {
            var handler = GetReader(reader);
            return handler.ReadDataAccessConnection(reader);
        }

        /// <summary>
        /// Reads a  Data Access Connection Parameter
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static DataAccessConnectionParameter ReadDataAccessConnectionParameter(XmlReader reader)
        {
            var handler = GetReader(reader);
            return handler.ReadDataAccessConnectionParameter(reader);
        }

        /// <summary>
        /// Reads a  Data Access Connection Argument
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static DataAccessConnectionArgument ReadDataAccessConnectionArgument(XmlReader reader)
        {
            var handler = GetReader(reader);
            return handler.ReadDataAccessConnectionArgument(reader);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Version is read without calling MoveToContent, so the reader must already be on the
        /// element; otherwise the attribute reads as null. "2.3" selects the v2_3 reader, while
        /// "3.3", any other value and a missing attribute all select v3_3, so "3.5" also gets v3_3.
        /// </summary>
        private static IDataAccessReader GetReader(XmlReader reader)
        {
            var version = reader[XML_ATTRIBUTE_VERSION];
            switch (version)
            {
                case "2.3":
                    return new DataAccessReader_v2_3();
                case "3.3":
                default:
                    return new DataAccessReader_v3_3();
            }
        }

        #endregion
    }
}
