/*
 * Chooses a version-specific reader for a comparison filter element from its Version attribute and
 * hands the read to it. Only "4.0" is recognised. Any other value, or a missing attribute, raises
 * UnknownVersionReading. If a handler sets Cancel, the read returns null; otherwise the 4.0 reader
 * is used anyway.
 */
namespace Almevan.Shared.Json.Readers.JsonComparisonFilterReader
{
    using Almevan.Shared.Json.Entities;
    using System.ComponentModel;
    using System.Xml;

    public class JsonComparisonFilterReaderUtil
    {
        public static event System.EventHandler<CancelEventArgs> UnknownVersionReading;

        public static JsonComparisonFilter ReadJsonComparisonFilter(XmlReader reader)
        {
            var readerInstance = GetReader(reader["Version"]);
            return readerInstance?.ReadJsonComparisonFilter(reader);
        }

        protected static bool OnUnknownVersionReading()
        {
            var args = new CancelEventArgs();
            UnknownVersionReading?.Invoke(typeof(JsonComparisonFilterReaderUtil), args);
            return !args.Cancel;
        }

        private static IJsonComparisonFilterReader GetReader(string version = "4.0")
        {
            if (version == "4.0")
            {
                return new JsonComparisonFilterReader_v4_0();
            }

            if (!OnUnknownVersionReading())
            {
                return default;
            }

            return new JsonComparisonFilterReader_v4_0();
        }
    }
}
