using Almevan.Shared.Json.Entities;

namespace Almevan.Shared.Json.UI.Presentation
{
    /// <summary>
    /// The options of a JSON comparison, edited in the options dialog.
    /// </summary>
    public class JsonComparisonOptionsModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonOptionsModel"/> class.
        /// </summary>
        public JsonComparisonOptionsModel(JsonComparisonOptions options)
        {
            Options = options;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The edited options.
        /// </summary>
        public JsonComparisonOptions Options { get; private set; }

        /// <summary>
        /// The filter of the JSON paths compared.
        /// </summary>
        public JsonComparisonFilter Filter => Options.Filter;

        #endregion
    }
}
