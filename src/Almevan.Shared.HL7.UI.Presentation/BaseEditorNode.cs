/*
 * Builds display and clipboard text for an editor tree node from the name, long name, value and
 * emptiness that subclasses supply, and finds the node's nearest ancestor of a given type. The
 * methods here only read those properties; each call recomputes its text from them.
 */
using System;
using System.Text;

namespace Almevan.Shared.HL7.UI.Presentation
{
    public abstract class BaseEditorNode : BaseNode
    {
        #region - Constants -
        public const string PROPERTY_NAME = "Name";
        public const string PROPERTY_LONG_NAME = "LongName";
        #endregion

        #region - Properties - 
        public abstract string Name { get; }
        public abstract string LongName { get; }
        public abstract bool IsEmpty { get; }
        public abstract object Definition { get; }
        public abstract object Link { get; }
        public abstract object Object { get; }
        public abstract string Value { get; }

        /// <summary>
        /// Gets or sets the text shown when the mouse is over the node.
        /// </summary>
        public string ToolTipText { get; set; }
        #endregion

        #region - Methods -
        public string GetHtmlFormatting(bool showValue)
        {
            var html = new StringBuilder();
            html.Append("<html>");

            // Empty nodes are drawn in grey; the span opened here and closed below both depend on
            // IsEmpty, so the tags pair up only while IsEmpty returns the same result on both
            // reads.
            if (this.IsEmpty)
            {
                html.Append("<span style=\"color:#6D6862;\">");
            }

            // Each text part is HTML-encoded so a name or value holding characters such as < or &
            // cannot break the markup.
            html.AppendFormat("<b>{0}</b>", System.Net.WebUtility.HtmlEncode(this.Name));

            string longName = this.LongName;

            if (!String.IsNullOrEmpty(longName))
            {
                html.AppendFormat(" - {0}", System.Net.WebUtility.HtmlEncode(longName));
            }

            if (this.IsEmpty)
            {
                html.Append("</span>");
            }

            // The value is shown only when asked for and only for non-empty nodes; for example
            // "PID-5", "Patient Name" and "Doe^John" give <b>PID-5</b> - Patient Name, then a blue
            // bold " - Doe^John".
            if (showValue && !this.IsEmpty)
            {
                string value = this.Value;

                if (!String.IsNullOrEmpty(value))
                {
                    html.AppendFormat("<span style=\"color:#1674B2;\"><b> - {0}</b></span>", System.Net.WebUtility.HtmlEncode(value));
                }
            }

            html.Append("</html>");

            return html.ToString();
        }

        public T GetAncestor<T>() where T : BaseNode
        {
            BaseNode parent = this.Parent;

            // The search starts at the parent, so the node itself never matches; the result is
            // null when no ancestor is a T.
            while (!(parent is T) && parent != null)
            {
                parent = parent.Parent;
            }

            return parent as T;
        }

        /// <summary>
        /// Joins the same parts as the HTML label, unencoded and joined with " - ", and includes a
        /// non-empty value whether or not the node is empty.
        /// </summary>
        public override void CopyToClipboard()
        {
            string text = this.Name;
            string longName = this.LongName;

            if (!String.IsNullOrEmpty(longName))
            {
                text += String.Format(" - {0}", longName);
            }

            string value = this.Value;

            if (!String.IsNullOrEmpty(value))
            {
                text += String.Format(" - {0}", value);
            }

            System.Windows.Forms.Clipboard.SetText(text);
        }
        #endregion
    }
}
