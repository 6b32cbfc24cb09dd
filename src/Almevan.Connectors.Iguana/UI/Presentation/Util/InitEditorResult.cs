namespace Almevan.Connectors.Iguana.UI.Presentation.Util
{
    /// <summary>
    /// JSON answer of the Iguana "init_editor" request: the editor session opened for a translator.
    /// </summary>
    public class InitEditorResult
    {
        #region Properties

        /// <summary>
        /// Gets or sets the guid of the editor session.
        /// </summary>
        public string EditorGuid { get; set; }

        #endregion
    }
}
