namespace Almevan.Shared.Json.Entities
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using Almevan.Shared.Json.Enums;

    /// <summary>
    /// JSON paths whose differences a JSON comparison leaves out (Exclude) or keeps alone (Include).
    /// </summary>
    public class JsonComparisonFilter : INotifyPropertyChanged
    {
        #region Fields

        private JsonComparisonFilterType _type = JsonComparisonFilterType.Exclude;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonFilter"/> class: an Exclude filter without paths.
        /// </summary>
        public JsonComparisonFilter()
        {
            this.JsonPaths = new List<string>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="JsonComparisonFilter"/> class, copy of another filter.
        /// </summary>
        /// <param name="copy">The filter copied.</param>
        public JsonComparisonFilter(JsonComparisonFilter copy)
        {
            this._type = copy.Type;
            this.JsonPaths = new List<string>(copy.JsonPaths);
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Occurs when the filter type changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Events

        #region Properties

        /// <summary>
        /// Gets or sets how the paths select the differences.
        /// </summary>
        public JsonComparisonFilterType Type
        {
            get
            {
                return this._type;
            }

            set
            {
                if (this._type != value)
                {
                    this._type = value;
                    this.OnPropertyChanged(nameof(this.Type));
                    this.OnPropertyChanged(nameof(this.IsFilterTypeExclude));
                    this.OnPropertyChanged(nameof(this.IsFilterTypeInclude));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter leaves out the differences under its paths.
        /// </summary>
        public bool IsFilterTypeExclude
        {
            get { return this.Type == JsonComparisonFilterType.Exclude; }
            set { this.Type = value ? JsonComparisonFilterType.Exclude : JsonComparisonFilterType.Include; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the filter keeps only the differences under its paths.
        /// </summary>
        public bool IsFilterTypeInclude
        {
            get { return this.Type == JsonComparisonFilterType.Include; }
            set { this.Type = value ? JsonComparisonFilterType.Include : JsonComparisonFilterType.Exclude; }
        }

        /// <summary>
        /// Gets the JSON paths of the filter.
        /// </summary>
        public List<string> JsonPaths { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the filter applies: it holds at least one path.
        /// </summary>
        public bool Enabled => this.JsonPaths.Count > 0;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Raises <see cref="PropertyChanged"/>.
        /// </summary>
        /// <param name="propertyName">The property changed.</param>
        private void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion Methods
    }
}
