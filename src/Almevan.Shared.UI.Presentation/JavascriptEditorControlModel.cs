/*
 * Exposes the text of a script for editing and tells bound views about each change that is
 * accepted. A null script is replaced with a new one at construction, so Script and IsReadOnly
 * never need null checks. Edits are dropped while the script is read-only.
 */
using System.ComponentModel;

namespace Almevan.Shared.UI.Presentation
{
    /// <summary>
    /// Model of the JavaScript editor: the script edited.
    /// </summary>
    public class JavascriptEditorControlModel : INotifyPropertyChanged
    {
        #region Constants

        public const string PROPERTY_SCRIPT = "Script";

        #endregion

        #region Variables

        private readonly JsScript _jsScript;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="JavascriptEditorControlModel"/> class.
        /// </summary>
        /// <param name="jsScript">The script edited.</param>
        public JavascriptEditorControlModel(JsScript jsScript)
        {
            _jsScript = jsScript ?? new JsScript();
        }

        #endregion

        #region Properties

        public string Script
        {
            get { return _jsScript.Script; }
            set
            {
                // A write made while read-only, or with the same text, is dropped without
                // notification, so a view bound to Script sees no change.
                if (!IsReadOnly && value != _jsScript.Script)
                {
                    _jsScript.Script = value;

                    if (PropertyChanged != null)
                    {
                        PropertyChanged(this, new PropertyChangedEventArgs(PROPERTY_SCRIPT));
                    }
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _jsScript.IsReadOnly; }
        }

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
