namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the interface engine connection selector: the engine type offered, the title and the connection chosen.
    /// </summary>
    public class InterfaceEngineConnectionSelectorModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InterfaceEngineConnectionSelectorModel"/> class.
        /// </summary>
        /// <param name="engineType">The type of the engine whose connections are offered (all when empty).</param>
        public InterfaceEngineConnectionSelectorModel(string engineType)
        {
            EngineType = engineType;
        }

        #endregion

        #region Properties

        public string EngineType { get; private set; }

        public string Title { get; set; }

        public DataAccessConnection SelectedDataAccessConnection { get; set; }

        #endregion
    }
}
