/*
 * Opens a new message in the user's mail program through the shell. With no attachments, MailTo
 * builds a percent-escaped mailto: URI and starts it. With attachments, WriteDraft writes a
 * multipart MIME file to the temporary folder and MailTo starts that file's path instead, so the
 * program registered for that file type opens it as an unsent message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// Hands a message to the user's mail program: a mailto: link, or, when files go with it, a draft message
    /// (.eml, the files attached) that the mail program opens.
    /// </summary>
    public static class MailUtil
    {
        #region Methods

        /// <summary>
        /// Opens a new message with the subject, body, recipients (separated by ';', or null) and attached files (or null).
        /// </summary>
        public static void MailTo(string subject, string body, string to, string cc, string bcc, List<string> attachments)
        {
            // A null list and an empty list both take the mailto: route. A non-empty list takes
            // the draft route even when none of its files exist, which gives a draft with only the
            // body.
            if (attachments == null || attachments.Count == 0)
            {
                StringBuilder url = new StringBuilder("mailto:");
                // Every value is escaped with EscapeDataString, so a '&', '?' or '=' inside a
                // value can't split the query. A null recipient, subject or body becomes an empty
                // value.
                url.Append(Uri.EscapeDataString(to ?? string.Empty));
                url.Append("?subject=").Append(Uri.EscapeDataString(subject ?? string.Empty));
                url.Append("&body=").Append(Uri.EscapeDataString(body ?? string.Empty));
                if (!string.IsNullOrEmpty(cc))
                {
                    url.Append("&cc=").Append(Uri.EscapeDataString(cc));
                }
                if (!string.IsNullOrEmpty(bcc))
                {
                    url.Append("&bcc=").Append(Uri.EscapeDataString(bcc));
                }
                Process.Start(url.ToString());
            }
            else
            {
                Process.Start(WriteDraft(subject, body, to, cc, bcc, attachments));
            }
        }

        /// <summary>
        /// Writes an unsent MIME message with the attached files to the temporary folder and returns its path.
        /// </summary>
        private static string WriteDraft(string subject, string body, string to, string cc, string bcc, List<string> attachments)
        {
            // The boundary can't be mistaken for content: every part body is base64, whose
            // alphabet has no '-', so no body line can start with '--'.
            string boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
            StringBuilder mime = new StringBuilder();
            mime.Append("X-Unsent: 1\r\n");
            mime.Append("To: ").Append(to ?? string.Empty).Append("\r\n");
            if (!string.IsNullOrEmpty(cc))
            {
                mime.Append("Cc: ").Append(cc).Append("\r\n");
            }
            if (!string.IsNullOrEmpty(bcc))
            {
                mime.Append("Bcc: ").Append(bcc).Append("\r\n");
            }
            // The subject is written as a UTF-8 base64 encoded word so that non-ASCII text
            // survives the header. For example, "Hi" becomes =?utf-8?B?SGk=?=.
            mime.Append("Subject: =?utf-8?B?").Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(subject ?? string.Empty))).Append("?=\r\n");
            mime.Append("MIME-Version: 1.0\r\n");
            mime.Append("Content-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
            mime.Append("--").Append(boundary).Append("\r\n");
            mime.Append("Content-Type: text/plain; charset=utf-8\r\nContent-Transfer-Encoding: base64\r\n\r\n");
            // InsertLineBreaks breaks the base64 text every 76 characters, which keeps body lines
            // within the MIME line length limit.
            mime.Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(body ?? string.Empty), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            foreach (string attachment in attachments)
            {
                // Paths that don't exist are skipped without notice.
                if (File.Exists(attachment))
                {
                    string name = Path.GetFileName(attachment);
                    mime.Append("--").Append(boundary).Append("\r\n");
                    mime.Append("Content-Type: application/octet-stream; name=\"").Append(name).Append("\"\r\n");
                    mime.Append("Content-Transfer-Encoding: base64\r\n");
                    mime.Append("Content-Disposition: attachment; filename=\"").Append(name).Append("\"\r\n\r\n");
                    mime.Append(Convert.ToBase64String(File.ReadAllBytes(attachment), Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
                }
            }
            mime.Append("--").Append(boundary).Append("--\r\n");

            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".eml");
            // The file is written without a byte order mark, so it starts directly with the
            // X-Unsent header.
            File.WriteAllText(path, mime.ToString(), new UTF8Encoding(false));
            return path;
        }

        #endregion
    }
}
