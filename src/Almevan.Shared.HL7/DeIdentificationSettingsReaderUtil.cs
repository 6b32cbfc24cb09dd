/*
 * Picks a versioned reader for de-identification settings XML and hands the parsing to it. Whole
 * settings choose the reader by the XML reader's "Version" attribute, then reset names and ids.
 * Single fields and data types always use the 4.6 reader. An unmatched version raises
 * UnknownVersionReading, and a cancel makes the read return null.
 */
using System;
using System.ComponentModel;
using System.Xml;

namespace Almevan.Shared.HL7
{
	public class DeIdentificationSettingsReaderUtil
	{
		/// <summary>
		/// Handlers set Cancel to refuse an unmatched version. With no handler subscribed, the read
		/// goes on with the 4.6 reader.
		/// </summary>
		public static event EventHandler<CancelEventArgs> UnknownVersionReading;

		public static DeIdentificationSettings ReadDeIdentificationSettings(XmlReader reader)
		{
			var currentReader = GetReader(reader);

			if (currentReader != null)
			{
				var deIdentificationSettings = currentReader.ReadDeIdentificationSettings(reader);

				deIdentificationSettings.ResetNamesAndIds();

				return deIdentificationSettings;
			}

			return null;
		}

		public static DeIdentificationField ReadDeIdentificationField(XmlReader reader)
		{
			// Any version attribute on the element is ignored here.
			var currentReader = GetReader();

			if (currentReader != null)
			{
				var deIdentificationField = currentReader.ReadDeIdentificationField(reader);

				deIdentificationField.ResetGeneratorAndVariableIds();

				return deIdentificationField;
			}

			return null;
		}

		public static DeIdentificationDataType ReadDeIdentificationDataType(XmlReader reader)
		{
			var currentReader = GetReader();

			if (currentReader != null)
			{
				return currentReader.ReadDeIdentificationDataType(reader);
			}

			return null;
		}

		protected static bool OnUnknownVersionReading()
		{
			var e = new CancelEventArgs();

			UnknownVersionReading?.Invoke(typeof(DeIdentificationSettingsReaderUtil), e);

			// True unless a handler cancelled, so it is also true when nothing is subscribed.
			return !e.Cancel;
		}

		private static IDeIdentificationSettingsReader GetReader()
		{
			return new DeIdentificationSettingsReader_v4_6();
		}

		private static IDeIdentificationSettingsReader GetReader(XmlReader reader)
		{
			// A null reader and a missing attribute both end up in the 2.8 case.
			var version = reader == null ? string.Empty : reader["Version"];

			switch (version)
			{
				case null:
				case "":
				case "2.8":
					return new DeIdentificationSettingsReader_v2_8();
				case "2.9":
					return new DeIdentificationSettingsReader_v2_9();
				case "3.0":
					return new DeIdentificationSettingsReader_v3_0();
				case "3.1":
					return new DeIdentificationSettingsReader_v3_1();
				case "3.5":
					return new DeIdentificationSettingsReader_v3_5();
				case "4.6":
					return new DeIdentificationSettingsReader_v4_6();
				default:
					// A version such as "5.0" lands here. It is read as 4.6 unless cancelled; if
					// cancelled, the method returns null.
					if (OnUnknownVersionReading())
					{
						return new DeIdentificationSettingsReader_v4_6();
					}

					break;
			}

			return null;
		}
	}
}
