using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Collections.Generic;
// ReSharper disable UnusedMember.Global

namespace Almevan.Shared.Util
{
	/// <summary>
	/// Format Utility class for shared components.
	/// </summary>
	public static class FormatUtil
	{
		#region Methods

         /// <summary>
         /// Verifies if the passed value is a valid email formatted value.
         /// </summary>
         /// <param name="email">The email value to be validated.</param>
         /// <returns>true if the email contain at least one @ and end with xxx.xx</returns>
        public static bool IsValidEmail(string email)
        {
            string strRegex = "(^[a-zA-Z0-9]+([-_.][a-zA-Z0-9]+)*[@][a-zA-Z0-9]+([-_]?[a-zA-Z0-9.]+)?[.][a-zA-Z]{2,63}$)";

            Regex re = new Regex(strRegex);

            return re.Match(email).Success;
        }

        /// <summary>
		/// Trys the parse value to an int number. If value is not legal then value 0 is returned.
		/// </summary>
		/// <param name="value">The original value.</param>
		/// <returns>The converted value in int.</returns>
		public static int TryParseInt(this object value)
		{
			return TryParseInt(value, 0);
		}

		/// <summary>
		/// Trys the parse value to an int number. If value is not legal then defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value in int.</returns>
		public static int TryParseInt(this object value, int defaultValue)
		{
			var strValue = value is string ? value as string : (value != null ? value.ToString() : null);
			if (!string.IsNullOrEmpty(strValue))
			{
				int convertedValue;
				if (int.TryParse(strValue, out convertedValue))
					return convertedValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// Trys the parse value to a nullable int. If value is not legal then a null value is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The converted value in int? .</returns>
		public static int? TryParseNullableInt(this object value)
		{
			return TryParseNullableInt(value, null);
		}

		/// <summary>
		/// Trys the parse value to a nullable int. If value is not legal then then defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value in int?.</returns>
		public static int? TryParseNullableInt(this object value, int? defaultValue)
		{
			var strValue = value != null ? value.ToString() : null;
			if (!string.IsNullOrEmpty(strValue))
			{
				int convertedValue;
				if (int.TryParse(strValue, out convertedValue))
					return convertedValue;
			}
			return defaultValue;
		}
		/// <summary>
		/// Trys the parse value to a double number. If value is not legal then 0 is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The converted value in double.</returns>
		public static double TryParseDouble(this object value)
		{
			return TryParseDouble(value, 0);
		}

		/// <summary>
		/// Trys the parse value to a double number. If value is not legal then here defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value in double.</returns>
		public static double TryParseDouble(this object value, double defaultValue)
		{
			var strValue = value is string ? value as string : (value != null ? value.ToString() : null);
			if (!string.IsNullOrEmpty(strValue))
			{
				double convertedValue;
				// Handle scientific notation; parse number using Invariant Culture.
				if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out convertedValue))
					return convertedValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// Trys the parse value to a bool. If value is not legal then false is returned. 
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The converted value in bool.</returns>
		public static bool TryParseBool(this object value)
		{
			return TryParseBool(value, false);
		}

		/// <summary>
		/// Trys the parse value to a bool. If value is not legal then defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value in bool.</returns>
		public static bool TryParseBool(this object value, bool defaultValue)
		{
			var strValue = value is string ? value as string : (value != null ? value.ToString() : null);
			if (!string.IsNullOrEmpty(strValue))
			{
				bool convertedValue;
				if (bool.TryParse(strValue, out convertedValue))
					return convertedValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// Trys the parse value to a date time. If value is not legal then DateTime.MinValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The converted value in DateTime.</returns>
		public static DateTime TryParseDateTime(this object value)
		{
			return TryParseDateTime(value, (HashSet<string>)null, DateTime.MinValue);
		}

        /// <summary>
        /// Try to parse a string to a datetime.
        /// </summary>
        /// <param name="value">Value to try to parse</param>
        /// <param name="defaultValue">Default datetime if no parse has been made</param>
        /// <returns>Either the valid and correct datetime of the given string or a default value</returns>
        public static DateTime TryParseDateTime(this object value, DateTime defaultValue)
        {
            return TryParseDateTime(value, (HashSet<string>)null, defaultValue);
        }


		/// <summary>
		/// Trys the parse value to a date time. If value is not legal then DateTime.MinValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="format">The format.</param>
		/// <returns>The converted value in DateTime.</returns>
		public static DateTime TryParseDateTime(this object value, string format)
		{
			return TryParseDateTime(value, format, DateTime.MinValue);
		}

		/// <summary>
		/// Trys the parse value to a date time. If value is not legal then defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="format">The format.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value in DateTime.</returns>
		public static DateTime TryParseDateTime(this object value, string format, DateTime defaultValue)
		{
			return TryParseDateTime(value, new HashSet<string>{format}, defaultValue);
		}

		/// <summary>
		/// Trys the parse value to a date time considering a list of provided formats. If value is not legal then defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="formats">List of desired formats.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value in DateTime.</returns>
		public static DateTime TryParseDateTime(this object value, HashSet<string> formats, DateTime defaultValue)
		{
			DateTime convertedValue;
			var strValue = value is string ? value as string : (value != null ? value.ToString() : null);

			if (!string.IsNullOrEmpty(strValue))
			{
                if (formats != null && formats.Count > 0)
				{
					foreach (var format in formats)
					{
						if (!string.IsNullOrEmpty(format) && DateTime.TryParseExact(strValue, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out convertedValue))
							return convertedValue;
					}
				}
				else if (DateTime.TryParse(strValue, out convertedValue))
					return convertedValue;
			}

			return defaultValue;
		}

		/// <summary>
		///  Returns value if parameter if a number, and 0 if parameter is null or not a number. 
		/// </summary>
		public static object TryParseLong(string value, bool returnValueIfNotParsed)
		{
			long result;
			if (!string.IsNullOrEmpty(value) && long.TryParse(value, out result))
				return result;
			if (!returnValueIfNotParsed)
				return "0";
			return value;
		}

		/// <summary>
		/// Trys the parse value to a long number. If value is not legal then 0 is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>The converted value as a long.</returns>
		public static long TryParseLong(this object value)
		{
			return TryParseLong(value, 0);
		}

		/// <summary>
		/// Trys the parse value to a long number. If value is not legal then defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>The converted value as a long.</returns>
		public static long TryParseLong(this object value, long defaultValue)
		{
			var strValue = value is string ? value as string : (value != null ? value.ToString() : null);
			if (!string.IsNullOrEmpty(strValue))
			{
				long convertedValue;
				if (long.TryParse(strValue, out convertedValue))
					return convertedValue;
			}
			return defaultValue;
		}

		/// <summary>
		/// Parses the string argument produce an IPAddress value. If the value is not a valid IP address, IPAddress.None is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		/// An instance that contains the IP Address specified by value. 
		/// </returns>
		public static IPAddress TryParseIPAddress(object value)
		{
			return TryParseIPAddress(value, IPAddress.None);
		}

		/// <summary>
		/// Parses the string argument produce an IPAddress value. If the value is not a valid IP address, defaultValue is returned.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="defaultValue">The default value.</param>
		/// <returns>
		/// An instance that contains the IP Address specified by value. 
		/// </returns>
		public static IPAddress TryParseIPAddress(object value, IPAddress defaultValue)
		{
			var strValue = value is string ? (string)value : (value != null ? value.ToString() : null);
			IPAddress convertedValue = null;
			if (!string.IsNullOrEmpty(strValue) && IPAddress.TryParse(strValue, out convertedValue))
			{
				return convertedValue;
			}
			// Return default value.
			return defaultValue;
		}

		/// <summary>
		///  Determines whether [is string format valid] [the specified value].
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns>
		/// 	<c>true</c> if [is string format valid] [the specified value]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsStringFormatValid(string value)
		{
			if (value == null)
				return false;

			const string strFormatPattern = (
				// Look for a non zero number of characters that are not opening or closing bracket, between two indexes.
				@"^(?:[^{}]|{{|}}|\$\{[a-zA-Z0-9 _-]+\}|\{[0-9]+(?:,-?[0-9]+)?(?::.+)?\})*$");

			return Regex.IsMatch(value, strFormatPattern);
		}

		/// <summary>
		///  Determines whether [is format parameters valid] [the specified value] that must not contain any parameter greater than maxParameterIndex.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="maxParameterIndex">The max parameter index.</param>
		/// <returns>
		/// 	<c>true</c> if [is string format valid] [the specified value]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsFormatParametersValid(string value, int maxParameterIndex)
		{
			Match unvalidMatch;
			return IsFormatParametersValid(value, maxParameterIndex, out unvalidMatch);
		}

		/// <summary>
		///  Determines whether [is format parameters valid] [the specified value] that must not contain any parameter greater than maxParameterIndex.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="maxParameterIndex">The max parameter index.</param>
		/// <param name="unvalidMatch">The unvalid match.</param>
		/// <returns>
		/// 	<c>true</c> if [is string format valid] [the specified value]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsFormatParametersValid(string value, int maxParameterIndex, out Match unvalidMatch)
		{
			unvalidMatch = null;

			if (value == null)
				return false;

			const string strFormamPattern = @"{(?:(?<index>[0-9]+)(?:,-?[0-9]+)?(?::.+?)?)}";
			var matches = Regex.Matches(value, strFormamPattern);
			foreach (Match match in matches)
			{
				var paramIndex = TryParseInt(match.Groups["index"].Value, -1);
				if (paramIndex < 0 || paramIndex > maxParameterIndex)
				{
					unvalidMatch = match;
					return false;
				}
			}

			return true;
		}

		#endregion
	}
}
