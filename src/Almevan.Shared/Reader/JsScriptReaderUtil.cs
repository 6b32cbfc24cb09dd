/*
 * Picks a script reader from the current XML element's Version attribute and hands parsing to it,
 * treating a missing or empty attribute as 3.8.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Shared.Reader
{
	public class JsScriptReaderUtil
	{
		public static event EventHandler<CancelEventArgs> UnknownVersionReading;

		public static JsScript ReadJsScript(XmlReader reader)
		{
			string version = !string.IsNullOrEmpty(reader["Version"]) ? reader["Version"] : "3.8";
			IJsScriptReader jsScriptReader = GetReader(version);
			if (jsScriptReader != null)
			{
				return jsScriptReader.ReadJsScript(reader);
			}

			return null;
		}

		protected static bool OnUnknownVersionReading()
		{
			CancelEventArgs e = new CancelEventArgs();
			UnknownVersionReading?.Invoke(typeof(JsScriptReaderUtil), e);

			return !e.Cancel;
		}

		private static IJsScriptReader GetReader(string version)
		{
			if (version == "3.8")
				return new JsScriptReader_v3_8();

			// Any other version raises UnknownVersionReading; with no handler, or one that leaves
			// Cancel false, the 3.8 reader is still used, otherwise ReadJsScript returns null.
			if (OnUnknownVersionReading())
				return new JsScriptReader_v3_8();

			return null;
		}
	}
}
