/*
 * Chooses a version-specific reader for a comparison options element from its Version attribute
 * and hands the read to it. Only "4.0" is recognised. Any other or missing value raises
 * UnknownVersionReading, and a handler that sets Cancel makes the method return null.
 */
namespace Almevan.Shared.Json.Readers.JsonComparisonOptionsReader
{
    using Almevan.Shared.Json.Entities;
    using System.ComponentModel;
    using System.Xml;

    public class JsonComparisonOptionsReaderUtil
    {
        public static event System.EventHandler<CancelEventArgs> UnknownVersionReading;

        public static JsonComparisonOptions ReadJsonComparisonOptions(XmlReader reader)
        {
            var readerInstance = GetReader(reader["Version"]);
            return readerInstance?.ReadJsonComparisonOptions(reader);
        }

        protected static bool OnUnknownVersionReading()
        {
            var args = new CancelEventArgs();
            UnknownVersionReading?.Invoke(typeof(JsonComparisonOptionsReaderUtil), args);
            return !args.Cancel;
        }

        /// <summary>
        /// The default argument never takes effect, because the caller always passes the attribute
        /// value, and that value is null when the attribute is absent.
        /// </summary>
        private static IJsonComparisonOptionsReader GetReader(string version = "4.0")
        {
            if (version == "4.0")
            {
                return new JsonComparisonOptionsReader_v4_0();
            }

            if (!OnUnknownVersionReading())
            {
                return default;
            }

            return new JsonComparisonOptionsReader_v4_0();
        }
    }
}
