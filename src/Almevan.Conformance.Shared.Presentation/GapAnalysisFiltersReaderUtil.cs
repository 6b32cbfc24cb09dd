using System;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Class used to facilitate interpreting 
	/// the filter/difference filter settings file.
	/// </summary>
	public class GapAnalysisFiltersReaderUtil
	{
		#region CONSTANTS

		private const string XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTERS = "GapAnalysisDifferenceFilters";
		private const string XML_ATTRIBUTE_VERSION = "Version";

		#endregion CONSTANTS

		#region EVENTS

		/// <summary>
		/// Occurs when an unknown data contract was used in XML binding.
		/// This allows caller to specify whether to proceed or cancel the deserialization.
		/// I.e. if the deserializer is [likely to] throw an exception, the caller can specify
		/// that it would rather have the UI continue working normally (not astonishing the user).
		/// </summary>
		public static event EventHandler<CancelEventArgs> UnknownVersionReading;

		#endregion EVENTS

		#region PUBLIC METHODS

		/// <summary>
		/// From the specified reader, gets the associated IGapAnalysisFiltersReader. From there,
		/// it maps the XML to the data contract and returns it. Returns null if reading is canceled
		/// by the caller (i.e. UnknownVersionReading handler.)
		/// </summary>
		public static GapAnalysisFilters ReadGapAnalysisFilters(XmlReader reader)
		{
			var filtersReader = GetReader(reader);
			if (filtersReader != null)
			{
				return filtersReader.ReadGapAnalysisFilters(reader);
			}
			return null;
		}

		#endregion PUBLIC METHODS

		#region PRIVATE METHODS

		/// <summary>
		/// Raises the OnUnknownVersionReading event when filters xml is 
		/// attempted to be read, however there is no acknowledged reader.
		/// </summary>
		protected static bool OnUnknownVersionReading()
		{
			var e = new CancelEventArgs();
			if (UnknownVersionReading != null)
			{
				UnknownVersionReading(typeof(GapAnalysisFiltersReaderUtil), e);
			}
			return !e.Cancel;
		}

		private static IGapAnalysisFiltersReader GetReader()
		{
			return GetReader(null);
		}

		/// <summary>
		/// Gets the IGapAnalysisFiltersReader based on the version of the XML.
		/// </summary>
		/// <remarks>
		/// Called from static method and instance method. Reader passed could be null.
		/// This method needs to be used carefully. We need to know which reader we're supposed
		/// to read. If the parameter is not null, the reader impl. is chosen based on it.
		/// If the parameter is null, we choose based on the latest impl. If either of the conditions
		/// can't choose (unknown version based on filters xml), will also choose based on the latest impl.
		/// </remarks>
		/// <param name="reader">This method will not consume from the passed XmlReader.</param>
		private static IGapAnalysisFiltersReader GetReader(XmlReader reader)
		{
			if (reader != null && reader.LocalName == XML_ELEMENT_GAP_ANALYSIS_DIFFERENCE_FILTERS)
			{
				return new GapAnalysisDifferenceFiltersReader_Legacy();
			}

			string version = reader != null ? reader[XML_ATTRIBUTE_VERSION] : string.Empty;
			switch (version)	//Current or legacy versions...
			{
				case null:
				case "":
				case "2.10":
				case "3.0":
					return new GapAnalysisFiltersReader_v3_0();
			}

			if (OnUnknownVersionReading())
			{
				return new GapAnalysisFiltersReader_v3_0();	//... Latest
			}

			return null;
		}

		#endregion PRIVATE METHODS
	}
}
