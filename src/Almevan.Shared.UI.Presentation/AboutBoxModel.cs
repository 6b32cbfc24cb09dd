namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the About box: the title, product, version and copyright of the application.
    /// </summary>
    public class AboutBoxModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutBoxModel"/> class.
        /// </summary>
        public AboutBoxModel(string title, string product, string version, string copyright)
        {
            Title = title;
            Product = product;
            Version = version;
            Copyright = copyright;
        }

        #endregion

        #region Properties

        public string Title { get; private set; }

        public string Product { get; private set; }

        public string Version { get; private set; }

        public string Copyright { get; private set; }

        #endregion
    }
}
