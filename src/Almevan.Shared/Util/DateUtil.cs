/*
 * Turns date and time text in many loose layouts into DateTime or DateTimeOffset values, formats
 * dates for display, converts a date string from one layout to another, and maps time zone
 * abbreviations to offset strings. Four static caches (the digit set, the ordered list of known
 * formats, the abbreviation table and the local-plus-standard format set) are each built on first
 * access and then shared by every caller for the life of the process. Both TryParse paths share
 * one pipeline: a cheap digit check, then the caller's own format, then the framework's general
 * parser, then each entry of the known-format list in order until one matches. TryGetFormat walks
 * that same list, so its order decides both which value a string parses to and which format is
 * reported for it. GetUnstructuredDataDateFormats merges per-variable and custom formats with the
 * cached local-plus-standard set to build the candidate formats for one variable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace Almevan.Shared.Util {
	/// <summary>
	/// Holds no instance state; every member is static, and TryParseWithStandardFormat and
	/// GetUnstructuredDataDateFormats are extension methods on string and DateTimeVariable.
	/// </summary>
	public static class DateUtil {
		/// <summary>
		/// Gets a list of digits that should be in a valid date.
		/// </summary>
		private static Dictionary<char, object> _digits;
		/// <summary>
		/// Backing store for KnownDateTimeFormats; it stays null until the first parse or
		/// TryGetFormat call, then holds the same array for every later call.
		/// </summary>
		private static string[] _knownDateTimeFormats;
		/// <summary>
		/// Backing store for TimeZones, filled once on the first GetTimeZone call and never changed
		/// afterwards.
		/// </summary>
		private static Dictionary<string, string> _timeZones;
		/// <summary>
		/// Cache for GetLocalAndStandardDateFormat; because it is built once, it keeps the culture
		/// patterns that were current at that first call even if the thread culture changes later.
		/// </summary>
		private static HashSet<string> _localAndStandardDateFormat;

		/// <summary>
		/// Used as a set of the ten ASCII digits, so ContainsDigits can test each character with
		/// one key lookup; the object values are never read.
		/// </summary>
		private static Dictionary<char, object> Digits {
			get {
				// Built lazily on first use; after that every call returns the same dictionary.
				if (_digits == null) {
					_digits = new Dictionary<char, object>();
					for (int index = 0; index < 10; index++) {
						// Adding index to the character '0' yields '0' through '9' in turn, for
						// example index 7 gives '7'; other Unicode digit characters are not keys
						// and so never count as digits.
						_digits[(char)('0' + index)] = null;
					}
				}
				return _digits;
			}
		}

		/// <summary>
		/// Candidate layouts tried one by one by both TryParse overloads and by TryGetFormat,
		/// always with the invariant culture. Order is significant because the first format that
		/// parses wins: for an eight-digit value such as 03042024, the earlier MMddyyyy entry reads
		/// it as month 3, day 4, and ddMMyyyy is only reached when the month-first reading fails,
		/// as with 13042024, which becomes day 13 of April. Moving entries changes results for any
		/// value that several layouts accept.
		/// </summary>
		private static String[] KnownDateTimeFormats {
			get {
				// The array is created on first access only; the entries ending in zz00, zz30 or
				// zz45 pair a two-digit hour offset with those literal digits, so for example an
				// offset of +0530 cannot match a zz00 entry.
				if (_knownDateTimeFormats == null) {
					//Create individual formats
					_knownDateTimeFormats =
						new[] {
									//DateTime
									"yyyy",             //Year
									"yyyyMM",           //Year + Month
									"yyyyMMdd",         //Year + Month + Day
									"yyyyMMddHH",       //Year + Month + Day + Hour
									"yyyyMMddHHmm",     //Year + Month + Day + Hour + Minutes
									"yyyyMMddHHmmss",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyyMMddHHmmss.FFFFFFF", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
									//DateTimeOffset
									"yyyyzz00",             //Year
									"yyyyzzzz",             //Year
									"yyyyMMzz00",           //Year + Month
									"yyyyMMzzzz",           //Year + Month
									"yyyyMMddzz00",         //Year + Month + Day
									"yyyyMMddzzzz",         //Year + Month + Day
									"yyyyMMddHHzz00",       //Year + Month + Day + Hour
									"yyyyMMddHHzzzz",       //Year + Month + Day + Hour
									"yyyyMMddHHmmzz00",     //Year + Month + Day + Hour + Minutes
									"yyyyMMddHHmmzzzz",     //Year + Month + Day + Hour + Minutes
									"yyyyMMddHHmmsszz00",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyyMMddHHmmsszzzz",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyyMMddHHmmss.FFFFFFFzz00", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
									"yyyyMMddHHmmss.FFFFFFFzzzz", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds

									"yyyyMMdd HH",       //Year + Month + Day + Hour
									"yyyyMMdd HHmm",     //Year + Month + Day + Hour + Minutes
									"yyyyMMdd HHmmss",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyyMMdd HHmmss.FFFFFFF", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds

									"yyyyMMdd HHzz00",       //Year + Month + Day + Hour
									"yyyyMMdd HHzzzz",       //Year + Month + Day + Hour
									"yyyyMMdd HHmmzz00",     //Year + Month + Day + Hour + Minutes
									"yyyyMMdd HHmmzzzz",     //Year + Month + Day + Hour + Minutes
									"yyyyMMdd HHmmsszz00",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyyMMdd HHmmsszzzz",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyyMMdd HHmmss.FFFFFFFzz00", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
									"yyyyMMdd HHmmss.FFFFFFFzzzz", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds


									//DateTime
									"yyyy-MM",           //Year + Month
									"yyyy-MM-dd",         //Year + Month + Day
									"yyyy-MM-dd HH",       //Year + Month + Day + Hour
									"yyyy-MM-dd HH:mm",     //Year + Month + Day + Hour + Minutes
									"yyyy-MM-dd HH:mm:ss",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyy-MM-dd HH:mm:ss.FFFFFFF", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
									//DateTimeOffset
									"yyyy-MMzz00",           //Year + Month
									"yyyy-MMzzzz",           //Year + Month
									"yyyy-MM-ddzz00",         //Year + Month + Day
									"yyyy-MM-ddzzzz",         //Year + Month + Day
									"yyyy-MM-dd HHzz00",       //Year + Month + Day + Hour
									"yyyy-MM-dd HHzzzz",       //Year + Month + Day + Hour
									"yyyy-MM-dd HH:mmzz00",     //Year + Month + Day + Hour + Minutes
									"yyyy-MM-dd HH:mmzzzz",     //Year + Month + Day + Hour + Minutes
									"yyyy-MM-dd HH:mm:sszz00",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyy-MM-dd HH:mm:sszzzz",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyy-MM-dd HH:mm:ss.FFFFFFFzz00", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
									"yyyy-MM-dd HH:mm:ss.FFFFFFFzzzz", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds


									//DateTime
									"yyyy/MM",           //Year + Month
									"yyyy/MM/dd",         //Year + Month + Day
									"yyyy/MM/dd HH",       //Year + Month + Day + Hour
									"yyyy/MM/dd HHmm",     //Year + Month + Day + Hour + Minutes
									"yyyy/MM/dd HHmmss",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyy/MM/dd HHmmss.FFFFFFF", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
									//DateTimeOffset
									"yyyy/MMzz00",           //Year + Month
									"yyyy/MMzzzz",           //Year + Month
									"yyyy/MM/ddzz00",         //Year + Month + Day
									"yyyy/MM/ddzzzz",         //Year + Month + Day
									"yyyy/MM/dd HHzz00",       //Year + Month + Day + Hour
									"yyyy/MM/dd HHzzzz",       //Year + Month + Day + Hour
									"yyyy/MM/dd HH:mmzz00",     //Year + Month + Day + Hour + Minutes
									"yyyy/MM/dd HHmmzzzz",     //Year + Month + Day + Hour + Minutes
									"yyyy/MM/dd HH:mm:sszz00",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyy/MM/dd HH:mm:sszzzz",   //Year + Month + Day + Hour + Minutes + Seconds
									"yyyy/MM/dd HH:mm:ss.FFFFFFFzz00", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
                                    "yyyy/MM/dd HH:mm:ss.FFFFFFFzzzz", //Year + Month + Day + Hour + Minutes + Seconds + MicroSeconds
                                    
									//Without Separators
									"MMddyyyyHHmmss",                                       
									"ddMMyyyyHHmmss",
									"MMddyyyyHHmm",
									"ddMMyyyyHHmm",
									"MMddyyyyHH",
									"ddMMyyyyHH",
									"MMddyyyy",
									"ddMMyyyy",


									//With Separators
									//1 Space short dateTime
									"yyyyMMddHHmmss",         
									"MMddyyyyHHmmss",          
									"ddMMyyyyHHmmss",

									//1 Space dateTime
									"yyyyMMdd HHmmss",                        
									"MMddyyyy HHmmss",
									"ddMMyyyy HHmmss",
									
									//1 space time with (.)
									"yyyyMMdd HH:mm:ss",                        
									"MMddyyyy HH:mm:ss",
									"ddMMyyyy HH:mm:ss",
									
									"yyyyMMdd HH.mm.ss",
									"MMddyyyy HH.mm.ss",
									"ddMMyyyy HH.mm.ss",
									
									"yyyyMMdd HH:mm.ss",
									"MMddyyyy HH:mm.ss",
									"ddMMyyyy HH:mm.ss",

									"yyyyMMdd H:mm:ss",
									"MMddyyyy H:mm:ss",
									"ddMMyyyy H:mm:ss",
									
									"yyyyMMdd H.mm.ss",
									"MMddyyyy H.mm.ss",
									"ddMMyyyy H.mm.ss",
									
									"yyyyMMdd H:mm.ss",
									"MMddyyyy H:mm.ss",
									"ddMMyyyy H:mm.ss",

									//US short dateTime
									"yyyyMMddhhmmss",
									"MMddyyyyhhmmss",
									"ddMMyyyyhhmmss",


									//US dateTime
									"yyyyMMdd hhmmss",
									"MMddyyyy hhmmss",
									"ddMMyyyy hhmmss",
									
									"yyyyMMdd hh:mm:ss",
									"MMddyyyy hh:mm:ss",
									"ddMMyyyy hh:mm:ss",
									
									"yyyyMMdd hh.mm.ss",
									"MMddyyyy hh.mm.ss",
									"ddMMyyyy hh.mm.ss",
									
									"yyyyMMdd hh:mm.ss",
									"MMddyyyy hh:mm.ss",
									"ddMMyyyy hh:mm.ss",
									

									//1 space with AM/PM

									"yyyyMMddhhmmss tt",
									"MMddyyyyhhmmss tt",
									"ddMMyyyyhhmmss tt",

									"yyyyMMdd hhmmss tt",
									"MMddyyyy hhmmss tt",
									"ddMMyyyy hhmmss tt",

									"yyyyMMdd hh:mm:ss tt",
									"MMddyyyy hh:mm:ss tt",
									"ddMMyyyy hh:mm:ss tt",

									"yyyyMMdd hh.mm.ss tt",
									"MMddyyyy hh.mm.ss tt",
									"ddMMyyyy hh.mm.ss tt",

									"yyyyMMdd hh:mm.ss tt",
									"MMddyyyy hh:mm.ss tt",
									"ddMMyyyy hh:mm.ss tt",

									"yyyyMMdd h:mm:ss tt",
									"MMddyyyy h:mm:ss tt",
									"ddMMyyyy h:mm:ss tt",

									"yyyyMMdd h.mm.ss tt",
									"MMddyyyy h.mm.ss tt",
									"ddMMyyyy h.mm.ss tt",

									"yyyyMMdd h:mm.ss tt",
									"MMddyyyy h:mm.ss tt",
									"ddMMyyyy h:mm.ss tt",
									
									//-
									"yyyy-MM-ddHHmmss",                        
									"MM-dd-yyyyHHmmss",
									"dd-MM-yyyyHHmmss",

									"yyyy-MM-dd HHmmss",                        
									"MM-dd-yyyy HHmmss",
									"dd-MM-yyyy HHmmss",
									
									"yyyy-MM-dd HH:mm:ss",                        
									"MM-dd-yyyy HH:mm:ss",
									"dd-MM-yyyy HH:mm:ss",
									
									"yyyy-MM-dd HH.mm.ss",
									"MM-dd-yyyy HH.mm.ss",
									"dd-MM-yyyy HH.mm.ss",
									
									"yyyy-MM-dd HH:mm.ss",
									"MM-dd-yyyy HH:mm.ss",
									"dd-MM-yyyy HH:mm.ss",

									"yyyy-MM-dd H:mm:ss",
									"MM-dd-yyyy H:mm:ss",
									"dd-MM-yyyy H:mm:ss",
									
									"yyyy-MM-dd H.mm.ss",
									"MM-dd-yyyy H.mm.ss",
									"dd-MM-yyyy H.mm.ss",
									
									"yyyy-MM-dd H:mm.ss",
									"MM-dd-yyyy H:mm.ss",
									"dd-MM-yyyy H:mm.ss",

									"yyyy-MM-ddhhmmss",
									"MM-dd-yyyyhhmmss",
									"dd-MM-yyyyhhmmss",

									"yyyy-MM-dd hhmmss",
									"MM-dd-yyyy hhmmss",
									"dd-MM-yyyy hhmmss",

									"yyyy-MM-dd hh:mm:ss",
									"MM-dd-yyyy hh:mm:ss",
									"dd-MM-yyyy hh:mm:ss",

									"yyyy-MM-dd hh.mm.ss",
									"MM-dd-yyyy hh.mm.ss",
									"dd-MM-yyyy hh.mm.ss",

									"yyyy-MM-dd hh:mm.ss",
									"MM-dd-yyyy hh:mm.ss",
									"dd-MM-yyyy hh:mm.ss",

									//1 space with AM/PM

									"yyyy-MM-ddhhmmss tt",
									"MM-dd-yyyyhhmmss tt",
									"dd-MM-yyyyhhmmss tt",

									"yyyy-MM-dd hhmmss tt",
									"MM-dd-yyyy hhmmss tt",
									"dd-MM-yyyy hhmmss tt",

									"yyyy-MM-dd hh:mm:ss tt",
									"MM-dd-yyyy hh:mm:ss tt",
									"dd-MM-yyyy hh:mm:ss tt",

									"yyyy-MM-dd hh.mm.ss tt",
									"MM-dd-yyyy hh.mm.ss tt",
									"dd-MM-yyyy hh.mm.ss tt",

									"yyyy-MM-dd hh:mm.ss tt",
									"MM-dd-yyyy hh:mm.ss tt",
									"dd-MM-yyyy hh:mm.ss tt",

									"yyyy-MM-dd h:mm:ss tt",
									"MM-dd-yyyy h:mm:ss tt",
									"dd-MM-yyyy h:mm:ss tt",

									"yyyy-MM-dd h.mm.ss tt",
									"MM-dd-yyyy h.mm.ss tt",
									"dd-MM-yyyy h.mm.ss tt",

									"yyyy-MM-dd h:mm.ss tt",
									"MM-dd-yyyy h:mm.ss tt",
									"dd-MM-yyyy h:mm.ss tt",
									
									//1 space with /
									"yyyy/MM/ddHHmmss",                        
									"MM/dd/yyyyHHmmss",
									"dd/MM/yyyyHHmmss",

									"yyyy/MM/dd HHmmss",                        
									"MM/dd/yyyy HHmmss",
									"dd/MM/yyyy HHmmss",
									
									"yyyy/MM/dd HH:mm:ss",                        
									"MM/dd/yyyy HH:mm:ss",
									"dd/MM/yyyy HH:mm:ss",
									
									"yyyy/MM/dd HH.mm.ss",
									"MM/dd/yyyy HH.mm.ss",
									"dd/MM/yyyy HH.mm.ss",
									
									"yyyy/MM/dd HH:mm.ss",
									"MM/dd/yyyy HH:mm.ss",
									"dd/MM/yyyy HH:mm.ss",

									"yyyy/MM/dd H:mm:ss",
									"MM/dd/yyyy H:mm:ss",
									"dd/MM/yyyy H:mm:ss",
									
									"yyyy/MM/dd H.mm.ss",
									"MM/dd/yyyy H.mm.ss",
									"dd/MM/yyyy H.mm.ss",
									
									"yyyy/MM/dd H:mm.ss",
									"MM/dd/yyyy H:mm.ss",
									"dd/MM/yyyy H:mm.ss",

									"yyyy/MM/ddhhmmss",
									"MM/dd/yyyyhhmmss",
									"dd/MM/yyyyhhmmss",

									"yyyy/MM/dd hhmmss",
									"MM/dd/yyyy hhmmss",
									"dd/MM/yyyy hhmmss",

									"yyyy/MM/dd hh:mm:ss",
									"MM/dd/yyyy hh:mm:ss",
									"dd/MM/yyyy hh:mm:ss",

									"yyyy/MM/dd hh.mm.ss",
									"MM/dd/yyyy hh.mm.ss",
									"dd/MM/yyyy hh.mm.ss",

									"yyyy/MM/dd hh:mm.ss",
									"MM/dd/yyyy hh:mm.ss",
									"dd/MM/yyyy hh:mm.ss",

									//1 space with AM/PM

									"yyyy/MM/ddhhmmss tt",
									"MM/dd/yyyyhhmmss tt",
									"dd/MM/yyyyhhmmss tt",

									"yyyy/MM/dd hhmmss tt",
									"MM/dd/yyyy hhmmss tt",
									"dd/MM/yyyy hhmmss tt",

									"yyyy/MM/dd hh:mm:ss tt",
									"MM/dd/yyyy hh:mm:ss tt",
									"dd/MM/yyyy hh:mm:ss tt",

									"yyyy/MM/dd hh.mm.ss tt",
									"MM/dd/yyyy hh.mm.ss tt",
									"dd/MM/yyyy hh.mm.ss tt",

									"yyyy/MM/dd hh:mm.ss tt",
									"MM/dd/yyyy hh:mm.ss tt",
									"dd/MM/yyyy hh:mm.ss tt",
									
									"yyyy/MM/dd h:mm:ss tt",
									"MM/dd/yyyy h:mm:ss tt",
									"dd/MM/yyyy h:mm:ss tt",

									"yyyy/MM/dd h.mm.ss tt",
									"MM/dd/yyyy h.mm.ss tt",
									"dd/MM/yyyy h.mm.ss tt",

									"yyyy/MM/dd h:mm.ss tt",
									"MM/dd/yyyy h:mm.ss tt",
									"dd/MM/yyyy h:mm.ss tt",

									//With MicroSeconds									
									//1 Space short dateTime
									"yyyyMMddHHmmss.ffff",         
									"MMddyyyyHHmmss.ffff",          
									"ddMMyyyyHHmmss.ffff",

									//1 Space dateTime
									"yyyyMMdd HHmmss.ffff",                        
									"MMddyyyy HHmmss.ffff",
									"ddMMyyyy HHmmss.ffff",
									
									//1 space time with (.)
									"yyyyMMdd HH:mm:ss.ffff",                        
									"MMddyyyy HH:mm:ss.ffff",
									"ddMMyyyy HH:mm:ss.ffff",
									
									"yyyyMMdd HH.mm.ss.ffff",
									"MMddyyyy HH.mm.ss.ffff",
									"ddMMyyyy HH.mm.ss.ffff",
									
									"yyyyMMdd HH:mm.ss.ffff",
									"MMddyyyy HH:mm.ss.ffff",
									"ddMMyyyy HH:mm.ss.ffff",

									"yyyyMMdd H:mm:ss.ffff",
									"MMddyyyy H:mm:ss.ffff",
									"ddMMyyyy H:mm:ss.ffff",
									
									"yyyyMMdd H.mm.ss.ffff",
									"MMddyyyy H.mm.ss.ffff",
									"ddMMyyyy H.mm.ss.ffff",
									
									"yyyyMMdd H:mm.ss.ffff",
									"MMddyyyy H:mm.ss.ffff",
									"ddMMyyyy H:mm.ss.ffff",

									//US short dateTime
									"yyyyMMddhhmmss.ffff",
									"MMddyyyyhhmmss.ffff",
									"ddMMyyyyhhmmss.ffff",


									//US dateTime
									"yyyyMMdd hhmmss.ffff",
									"MMddyyyy hhmmss.ffff",
									"ddMMyyyy hhmmss.ffff",
									
									"yyyyMMdd hh:mm:ss.ffff",
									"MMddyyyy hh:mm:ss.ffff",
									"ddMMyyyy hh:mm:ss.ffff",
									
									"yyyyMMdd hh.mm.ss.ffff",
									"MMddyyyy hh.mm.ss.ffff",
									"ddMMyyyy hh.mm.ss.ffff",
									
									"yyyyMMdd hh:mm.ss.ffff",
									"MMddyyyy hh:mm.ss.ffff",
									"ddMMyyyy hh:mm.ss.ffff",

									//1 space with AM/PM

									"yyyyMMddhhmmss.ffff tt",
									"MMddyyyyhhmmss.ffff tt",
									"ddMMyyyyhhmmss.ffff tt",

									"yyyyMMdd hhmmss.ffff tt",
									"MMddyyyy hhmmss.ffff tt",
									"ddMMyyyy hhmmss.ffff tt",

									"yyyyMMdd hh:mm:ss.ffff tt",
									"MMddyyyy hh:mm:ss.ffff tt",
									"ddMMyyyy hh:mm:ss.ffff tt",

									"yyyyMMdd hh.mm.ss.ffff tt",
									"MMddyyyy hh.mm.ss.ffff tt",
									"ddMMyyyy hh.mm.ss.ffff tt",

									"yyyyMMdd hh:mm.ss.ffff tt",
									"MMddyyyy hh:mm.ss.ffff tt",
									"ddMMyyyy hh:mm.ss.ffff tt",

									"yyyyMMdd h:mm:ss.ffff tt",
									"MMddyyyy h:mm:ss.ffff tt",
									"ddMMyyyy h:mm:ss.ffff tt",

									"yyyyMMdd h.mm.ss.ffff tt",
									"MMddyyyy h.mm.ss.ffff tt",
									"ddMMyyyy h.mm.ss.ffff tt",

									"yyyyMMdd h:mm.ss.ffff tt",
									"MMddyyyy h:mm.ss.ffff tt",
									"ddMMyyyy h:mm.ss.ffff tt",
									
									//-
									"yyyy-MM-ddHHmmss.ffff",                        
									"MM-dd-yyyyHHmmss.ffff",
									"dd-MM-yyyyHHmmss.ffff",

									"yyyy-MM-dd HHmmss.ffff",                        
									"MM-dd-yyyy HHmmss.ffff",
									"dd-MM-yyyy HHmmss.ffff",
									
									"yyyy-MM-dd HH:mm:ss.ffff",                        
									"MM-dd-yyyy HH:mm:ss.ffff",
									"dd-MM-yyyy HH:mm:ss.ffff",
									
									"yyyy-MM-dd HH.mm.ss.ffff",
									"MM-dd-yyyy HH.mm.ss.ffff",
									"dd-MM-yyyy HH.mm.ss.ffff",
									
									"yyyy-MM-dd HH:mm.ss.ffff",
									"MM-dd-yyyy HH:mm.ss.ffff",
									"dd-MM-yyyy HH:mm.ss.ffff",

									"yyyy-MM-dd H:mm:ss.ffff",
									"MM-dd-yyyy H:mm:ss.ffff",
									"dd-MM-yyyy H:mm:ss.ffff",
									
									"yyyy-MM-dd H.mm.ss.ffff",
									"MM-dd-yyyy H.mm.ss.ffff",
									"dd-MM-yyyy H.mm.ss.ffff",
									
									"yyyy-MM-dd H:mm.ss.ffff",
									"MM-dd-yyyy H:mm.ss.ffff",
									"dd-MM-yyyy H:mm.ss.ffff",

									"yyyy-MM-ddhhmmss.ffff",
									"MM-dd-yyyyhhmmss.ffff",
									"dd-MM-yyyyhhmmss.ffff",

									"yyyy-MM-dd hhmmss.ffff",
									"MM-dd-yyyy hhmmss.ffff",
									"dd-MM-yyyy hhmmss.ffff",

									"yyyy-MM-dd hh:mm:ss.ffff",
									"MM-dd-yyyy hh:mm:ss.ffff",
									"dd-MM-yyyy hh:mm:ss.ffff",

									"yyyy-MM-dd hh.mm.ss.ffff",
									"MM-dd-yyyy hh.mm.ss.ffff",
									"dd-MM-yyyy hh.mm.ss.ffff",

									"yyyy-MM-dd hh:mm.ss.ffff",
									"MM-dd-yyyy hh:mm.ss.ffff",
									"dd-MM-yyyy hh:mm.ss.ffff",

									//1 space with AM/PM

									"yyyy-MM-ddhhmmss.ffff tt",
									"MM-dd-yyyyhhmmss.ffff tt",
									"dd-MM-yyyyhhmmss.ffff tt",

									"yyyy-MM-dd hhmmss.ffff tt",
									"MM-dd-yyyy hhmmss.ffff tt",
									"dd-MM-yyyy hhmmss.ffff tt",

									"yyyy-MM-dd hh:mm:ss.ffff tt",
									"MM-dd-yyyy hh:mm:ss.ffff tt",
									"dd-MM-yyyy hh:mm:ss.ffff tt",

									"yyyy-MM-dd hh.mm.ss.ffff tt",
									"MM-dd-yyyy hh.mm.ss.ffff tt",
									"dd-MM-yyyy hh.mm.ss.ffff tt",

									"yyyy-MM-dd hh:mm.ss.ffff tt",
									"MM-dd-yyyy hh:mm.ss.ffff tt",
									"dd-MM-yyyy hh:mm.ss.ffff tt",

									"yyyy-MM-dd h:mm:ss.ffff tt",
									"MM-dd-yyyy h:mm:ss.ffff tt",
									"dd-MM-yyyy h:mm:ss.ffff tt",

									"yyyy-MM-dd h.mm.ss.ffff tt",
									"MM-dd-yyyy h.mm.ss.ffff tt",
									"dd-MM-yyyy h.mm.ss.ffff tt",

									"yyyy-MM-dd h:mm.ss.ffff tt",
									"MM-dd-yyyy h:mm.ss.ffff tt",
									"dd-MM-yyyy h:mm.ss.ffff tt",
									
									//1 space with /
									"yyyy/MM/ddHHmmss.ffff",                        
									"MM/dd/yyyyHHmmss.ffff",
									"dd/MM/yyyyHHmmss.ffff",

									"yyyy/MM/dd HHmmss.ffff",                        
									"MM/dd/yyyy HHmmss.ffff",
									"dd/MM/yyyy HHmmss.ffff",
									
									"yyyy/MM/dd HH:mm:ss.ffff",                        
									"MM/dd/yyyy HH:mm:ss.ffff",
									"dd/MM/yyyy HH:mm:ss.ffff",
									
									"yyyy/MM/dd HH.mm.ss.ffff",
									"MM/dd/yyyy HH.mm.ss.ffff",
									"dd/MM/yyyy HH.mm.ss.ffff",
									
									"yyyy/MM/dd HH:mm.ss.ffff",
									"MM/dd/yyyy HH:mm.ss.ffff",
									"dd/MM/yyyy HH:mm.ss.ffff",

									"yyyy/MM/dd H:mm:ss.ffff",
									"MM/dd/yyyy H:mm:ss.ffff",
									"dd/MM/yyyy H:mm:ss.ffff",
									
									"yyyy/MM/dd H.mm.ss.ffff",
									"MM/dd/yyyy H.mm.ss.ffff",
									"dd/MM/yyyy H.mm.ss.ffff",
									
									"yyyy/MM/dd H:mm.ss.ffff",
									"MM/dd/yyyy H:mm.ss.ffff",
									"dd/MM/yyyy H:mm.ss.ffff",

									"yyyy/MM/ddhhmmss.ffff",
									"MM/dd/yyyyhhmmss.ffff",
									"dd/MM/yyyyhhmmss.ffff",

									"yyyy/MM/dd hhmmss.ffff",
									"MM/dd/yyyy hhmmss.ffff",
									"dd/MM/yyyy hhmmss.ffff",

									"yyyy/MM/dd hh:mm:ss.ffff",
									"MM/dd/yyyy hh:mm:ss.ffff",
									"dd/MM/yyyy hh:mm:ss.ffff",

									"yyyy/MM/dd hh.mm.ss.ffff",
									"MM/dd/yyyy hh.mm.ss.ffff",
									"dd/MM/yyyy hh.mm.ss.ffff",

									"yyyy/MM/dd hh:mm.ss.ffff",
									"MM/dd/yyyy hh:mm.ss.ffff",
									"dd/MM/yyyy hh:mm.ss.ffff",

									//1 space with AM/PM
									"yyyy/MM/dd hhmmss.ffff tt",
									"MM/dd/yyyy hhmmss.ffff tt",
									"dd/MM/yyyy hhmmss.ffff tt",

									"yyyy/MM/dd hh:mm:ss.ffff tt",
									"MM/dd/yyyy hh:mm:ss.ffff tt",
									"dd/MM/yyyy hh:mm:ss.ffff tt",

									"yyyy/MM/dd hh.mm.ss.ffff tt",
									"MM/dd/yyyy hh.mm.ss.ffff tt",
									"dd/MM/yyyy hh.mm.ss.ffff tt",

									"yyyy/MM/dd hh:mm.ss.ffff tt",
									"MM/dd/yyyy hh:mm.ss.ffff tt",
									"dd/MM/yyyy hh:mm.ss.ffff tt",
									
									"yyyy/MM/dd h:mm:ss.ffff tt",
									"MM/dd/yyyy h:mm:ss.ffff tt",
									"dd/MM/yyyy h:mm:ss.ffff tt",

									"yyyy/MM/dd h.mm.ss.ffff tt",
									"MM/dd/yyyy h.mm.ss.ffff tt",
									"dd/MM/yyyy h.mm.ss.ffff tt",

									"yyyy/MM/dd h:mm.ss.ffff tt",
									"MM/dd/yyyy h:mm.ss.ffff tt",
									"dd/MM/yyyy h:mm.ss.ffff tt",

									//With MicroSeconds and Space
									//1 Space short dateTime
									"yyyyMMddHHmmss ffff",
									"MMddyyyyHHmmss ffff",
									"ddMMyyyyHHmmss ffff",

									//1 Space dateTime
									"yyyyMMdd HHmmss ffff",
									"MMddyyyy HHmmss ffff",
									"ddMMyyyy HHmmss ffff",

									//1 space time with (.)
									"yyyyMMdd HH:mm:ss ffff",
									"MMddyyyy HH:mm:ss ffff",
									"ddMMyyyy HH:mm:ss ffff",

									"yyyyMMdd HH.mm.ss ffff",
									"MMddyyyy HH.mm.ss ffff",
									"ddMMyyyy HH.mm.ss ffff",

									"yyyyMMdd HH:mm.ss ffff",
									"MMddyyyy HH:mm.ss ffff",
									"ddMMyyyy HH:mm.ss ffff",

									"yyyyMMdd H:mm:ss ffff",
									"MMddyyyy H:mm:ss ffff",
									"ddMMyyyy H:mm:ss ffff",

									"yyyyMMdd H.mm.ss ffff",
									"MMddyyyy H.mm.ss ffff",
									"ddMMyyyy H.mm.ss ffff",

									"yyyyMMdd H:mm.ss ffff",
									"MMddyyyy H:mm.ss ffff",
									"ddMMyyyy H:mm.ss ffff",

									//US short dateTime
									"yyyyMMddhhmmss ffff",
									"MMddyyyyhhmmss ffff",
									"ddMMyyyyhhmmss ffff",


									//US dateTime
									"yyyyMMdd hhmmss ffff",
									"MMddyyyy hhmmss ffff",
									"ddMMyyyy hhmmss ffff",

									"yyyyMMdd hh:mm:ss ffff",
									"MMddyyyy hh:mm:ss ffff",
									"ddMMyyyy hh:mm:ss ffff",

									"yyyyMMdd hh.mm.ss ffff",
									"MMddyyyy hh.mm.ss ffff",
									"ddMMyyyy hh.mm.ss ffff",

									"yyyyMMdd hh:mm.ss ffff",
									"MMddyyyy hh:mm.ss ffff",
									"ddMMyyyy hh:mm.ss ffff",

									//1 space with AM/PM

									"yyyyMMddhhmmss ffff tt",
									"MMddyyyyhhmmss ffff tt",
									"ddMMyyyyhhmmss ffff tt",

									"yyyyMMdd hhmmss ffff tt",
									"MMddyyyy hhmmss ffff tt",
									"ddMMyyyy hhmmss ffff tt",

									"yyyyMMdd hh:mm:ss ffff tt",
									"MMddyyyy hh:mm:ss ffff tt",
									"ddMMyyyy hh:mm:ss ffff tt",

									"yyyyMMdd hh.mm.ss ffff tt",
									"MMddyyyy hh.mm.ss ffff tt",
									"ddMMyyyy hh.mm.ss ffff tt",

									"yyyyMMdd hh:mm.ss ffff tt",
									"MMddyyyy hh:mm.ss ffff tt",
									"ddMMyyyy hh:mm.ss ffff tt",

									"yyyyMMdd h:mm:ss ffff tt",
									"MMddyyyy h:mm:ss ffff tt",
									"ddMMyyyy h:mm:ss ffff tt",

									"yyyyMMdd h.mm.ss ffff tt",
									"MMddyyyy h.mm.ss ffff tt",
									"ddMMyyyy h.mm.ss ffff tt",

									"yyyyMMdd h:mm.ss ffff tt",
									"MMddyyyy h:mm.ss ffff tt",
									"ddMMyyyy h:mm.ss ffff tt",

									//-
									"yyyy-MM-ddHHmmss ffff",
									"MM-dd-yyyyHHmmss ffff",
									"dd-MM-yyyyHHmmss ffff",

									"yyyy-MM-dd HHmmss ffff",
									"MM-dd-yyyy HHmmss ffff",
									"dd-MM-yyyy HHmmss ffff",

									"yyyy-MM-dd HH:mm:ss ffff",
									"MM-dd-yyyy HH:mm:ss ffff",
									"dd-MM-yyyy HH:mm:ss ffff",

									"yyyy-MM-dd HH.mm.ss ffff",
									"MM-dd-yyyy HH.mm.ss ffff",
									"dd-MM-yyyy HH.mm.ss ffff",

									"yyyy-MM-dd HH:mm.ss ffff",
									"MM-dd-yyyy HH:mm.ss ffff",
									"dd-MM-yyyy HH:mm.ss ffff",

									"yyyy-MM-dd H:mm:ss ffff",
									"MM-dd-yyyy H:mm:ss ffff",
									"dd-MM-yyyy H:mm:ss ffff",

									"yyyy-MM-dd H.mm.ss ffff",
									"MM-dd-yyyy H.mm.ss ffff",
									"dd-MM-yyyy H.mm.ss ffff",

									"yyyy-MM-dd H:mm.ss ffff",
									"MM-dd-yyyy H:mm.ss ffff",
									"dd-MM-yyyy H:mm.ss ffff",

									"yyyy-MM-ddhhmmss ffff",
									"MM-dd-yyyyhhmmss ffff",
									"dd-MM-yyyyhhmmss ffff",

									"yyyy-MM-dd hhmmss ffff",
									"MM-dd-yyyy hhmmss ffff",
									"dd-MM-yyyy hhmmss ffff",

									"yyyy-MM-dd hh:mm:ss ffff",
									"MM-dd-yyyy hh:mm:ss ffff",
									"dd-MM-yyyy hh:mm:ss ffff",

									"yyyy-MM-dd hh.mm.ss ffff",
									"MM-dd-yyyy hh.mm.ss ffff",
									"dd-MM-yyyy hh.mm.ss ffff",

									"yyyy-MM-dd hh:mm.ss ffff",
									"MM-dd-yyyy hh:mm.ss ffff",
									"dd-MM-yyyy hh:mm.ss ffff",

									//1 space with AM/PM

									"yyyy-MM-ddhhmmss ffff tt",
									"MM-dd-yyyyhhmmss ffff tt",
									"dd-MM-yyyyhhmmss ffff tt",

									"yyyy-MM-dd hhmmss ffff tt",
									"MM-dd-yyyy hhmmss ffff tt",
									"dd-MM-yyyy hhmmss ffff tt",

									"yyyy-MM-dd hh:mm:ss ffff tt",
									"MM-dd-yyyy hh:mm:ss ffff tt",
									"dd-MM-yyyy hh:mm:ss ffff tt",

									"yyyy-MM-dd hh.mm.ss ffff tt",
									"MM-dd-yyyy hh.mm.ss ffff tt",
									"dd-MM-yyyy hh.mm.ss ffff tt",

									"yyyy-MM-dd hh:mm.ss ffff tt",
									"MM-dd-yyyy hh:mm.ss ffff tt",
									"dd-MM-yyyy hh:mm.ss ffff tt",

									"yyyy-MM-dd h:mm:ss ffff tt",
									"MM-dd-yyyy h:mm:ss ffff tt",
									"dd-MM-yyyy h:mm:ss ffff tt",

									"yyyy-MM-dd h.mm.ss ffff tt",
									"MM-dd-yyyy h.mm.ss ffff tt",
									"dd-MM-yyyy h.mm.ss ffff tt",

									"yyyy-MM-dd h:mm.ss ffff tt",
									"MM-dd-yyyy h:mm.ss ffff tt",
									"dd-MM-yyyy h:mm.ss ffff tt",

									//1 space with /
									"yyyy/MM/ddHHmmss ffff",
									"MM/dd/yyyyHHmmss ffff",
									"dd/MM/yyyyHHmmss ffff",

									"yyyy/MM/dd HHmmss ffff",
									"MM/dd/yyyy HHmmss ffff",
									"dd/MM/yyyy HHmmss ffff",

									"yyyy/MM/dd HH:mm:ss ffff",
									"MM/dd/yyyy HH:mm:ss ffff",
									"dd/MM/yyyy HH:mm:ss ffff",

									"yyyy/MM/dd HH.mm.ss ffff",
									"MM/dd/yyyy HH.mm.ss ffff",
									"dd/MM/yyyy HH.mm.ss ffff",

									"yyyy/MM/dd HH:mm.ss ffff",
									"MM/dd/yyyy HH:mm.ss ffff",
									"dd/MM/yyyy HH:mm.ss ffff",

									"yyyy/MM/dd H:mm:ss ffff",
									"MM/dd/yyyy H:mm:ss ffff",
									"dd/MM/yyyy H:mm:ss ffff",

									"yyyy/MM/dd H.mm.ss ffff",
									"MM/dd/yyyy H.mm.ss ffff",
									"dd/MM/yyyy H.mm.ss ffff",

									"yyyy/MM/dd H:mm.ss ffff",
									"MM/dd/yyyy H:mm.ss ffff",
									"dd/MM/yyyy H:mm.ss ffff",

									"yyyy/MM/ddhhmmss ffff",
									"MM/dd/yyyyhhmmss ffff",
									"dd/MM/yyyyhhmmss ffff",

									"yyyy/MM/dd hhmmss ffff",
									"MM/dd/yyyy hhmmss ffff",
									"dd/MM/yyyy hhmmss ffff",

									"yyyy/MM/dd hh:mm:ss ffff",
									"MM/dd/yyyy hh:mm:ss ffff",
									"dd/MM/yyyy hh:mm:ss ffff",

									"yyyy/MM/dd hh.mm.ss ffff",
									"MM/dd/yyyy hh.mm.ss ffff",
									"dd/MM/yyyy hh.mm.ss ffff",

									"yyyy/MM/dd hh:mm.ss ffff",
									"MM/dd/yyyy hh:mm.ss ffff",
									"dd/MM/yyyy hh:mm.ss ffff",

									//1 space with AM/PM
									"yyyy/MM/ddhhmmss ffff tt",
									"MM/dd/yyyyhhmmss ffff tt",
									"dd/MM/yyyyhhmmss ffff tt",

									"yyyy/MM/dd hhmmss ffff tt",
									"MM/dd/yyyy hhmmss ffff tt",
									"dd/MM/yyyy hhmmss ffff tt",

									"yyyy/MM/dd hh:mm:ss ffff tt",
									"MM/dd/yyyy hh:mm:ss ffff tt",
									"dd/MM/yyyy hh:mm:ss ffff tt",

									"yyyy/MM/dd hh.mm.ss ffff tt",
									"MM/dd/yyyy hh.mm.ss ffff tt",
									"dd/MM/yyyy hh.mm.ss ffff tt",

									"yyyy/MM/dd hh:mm.ss ffff tt",
									"MM/dd/yyyy hh:mm.ss ffff tt",
									"dd/MM/yyyy hh:mm.ss ffff tt",

									"yyyy/MM/dd h:mm:ss ffff tt",
									"MM/dd/yyyy h:mm:ss ffff tt",
									"dd/MM/yyyy h:mm:ss ffff tt",

									"yyyy/MM/dd h.mm.ss ffff tt",
									"MM/dd/yyyy h.mm.ss ffff tt",
									"dd/MM/yyyy h.mm.ss ffff tt",

									"yyyy/MM/dd h:mm.ss ffff tt",
									"MM/dd/yyyy h:mm.ss ffff tt",
									"dd/MM/yyyy h:mm.ss ffff tt",

									//*******************
									//With TimeZone Offset
									//*******************
									//1 Space dateTime With the time zone with the numero
									"yyyyMMddHHmmsszz45",
									"MMddyyyyHHmmsszz45",
									"ddMMyyyyHHmmssszz45",

									"yyyyMMddHHmmsszz30",
									"MMddyyyyHHmmsszz30",
									"ddMMyyyyHHmmssszz30",

									"yyyyMMddHHmmsszz00",
									"MMddyyyyHHmmsszz00",
									"ddMMyyyyHHmmssszz00",

									//1 Space dateTime With the time zone with the letter
									"yyyyMMddHHmmsszzz",
									"MMddyyyyHHmmsszzz",
									"ddMMyyyyHHmmssszzz",


									//*******************
									//With TimeZone Offset - Letter
									//*******************
									//1 Space dateTime
									"yyyyMMddHHmmss zzz",
									"MMddyyyyHHmmss zzz",
									"ddMMyyyyHHmmss zzz",

									"yyyyMMdd HHmmss zzz",
									"MMddyyyy HHmmss zzz",
									"ddMMyyyy HHmmss zzz",

									//1 space time with (.)
									"yyyyMMdd HH:mm:ss zzz",
									"MMddyyyy HH:mm:ss zzz",
									"ddMMyyyy HH:mm:ss zzz",

									"yyyyMMdd HH.mm.ss zzz",
									"MMddyyyy HH.mm.ss zzz",
									"ddMMyyyy HH.mm.ss zzz",

									"yyyyMMdd HH:mm.ss zzz",
									"MMddyyyy HH:mm.ss zzz",
									"ddMMyyyy HH:mm.ss zzz",

									"yyyyMMdd H:mm:ss zzz",
									"MMddyyyy H:mm:ss zzz",
									"ddMMyyyy H:mm:ss zzz",

									"yyyyMMdd H.mm.ss zzz",
									"MMddyyyy H.mm.ss zzz",
									"ddMMyyyy H.mm.ss zzz",

									"yyyyMMdd H:mm.ss zzz",
									"MMddyyyy H:mm.ss zzz",
									"ddMMyyyy H:mm.ss zzz",

									//US dateTime
									"yyyyMMddhhmmss zzz",
									"MMddyyyyhhmmss zzz",
									"ddMMyyyyhhmmss zzz",

									"yyyyMMdd hhmmss zzz",
									"MMddyyyy hhmmss zzz",
									"ddMMyyyy hhmmss zzz",

									"yyyyMMdd hh:mm:ss zzz",
									"MMddyyyy hh:mm:ss zzz",
									"ddMMyyyy hh:mm:ss zzz",

									"yyyyMMdd hh.mm.ss zzz",
									"MMddyyyy hh.mm.ss zzz",
									"ddMMyyyy hh.mm.ss zzz",

									"yyyyMMdd hh:mm.ss zzz",
									"MMddyyyy hh:mm.ss zzz",
									"ddMMyyyy hh:mm.ss zzz",

									//1 space with AM/PM
									"yyyyMMddhhmmss tt zzz",
									"MMddyyyyhhmmss tt zzz",
									"ddMMyyyyhhmmss tt zzz",

									"yyyyMMdd hhmmss tt zzz",
									"MMddyyyy hhmmss tt zzz",
									"ddMMyyyy hhmmss tt zzz",

									"yyyyMMdd hh:mm:ss tt zzz",
									"MMddyyyy hh:mm:ss tt zzz",
									"ddMMyyyy hh:mm:ss tt zzz",

									"yyyyMMdd hh.mm.ss tt zzz",
									"MMddyyyy hh.mm.ss tt zzz",
									"ddMMyyyy hh.mm.ss tt zzz",

									"yyyyMMdd hh:mm.ss tt zzz",
									"MMddyyyy hh:mm.ss tt zzz",
									"ddMMyyyy hh:mm.ss tt zzz",

									"yyyyMMdd h:mm:ss tt zzz",
									"MMddyyyy h:mm:ss tt zzz",
									"ddMMyyyy h:mm:ss tt zzz",

									"yyyyMMdd h.mm.ss tt zzz",
									"MMddyyyy h.mm.ss tt zzz",
									"ddMMyyyy h.mm.ss tt zzz",

									"yyyyMMdd h:mm.ss tt zzz",
									"MMddyyyy h:mm.ss tt zzz",
									"ddMMyyyy h:mm.ss tt zzz",

									//-
									"yyyy-MM-ddHHmmss zzz",
									"MM-dd-yyyyHHmmss zzz",
									"dd-MM-yyyyHHmmss zzz",

									"yyyy-MM-dd HHmmss zzz",
									"MM-dd-yyyy HHmmss zzz",
									"dd-MM-yyyy HHmmss zzz",

									"yyyy-MM-dd HH:mm:ss zzz",
									"MM-dd-yyyy HH:mm:ss zzz",
									"dd-MM-yyyy HH:mm:ss zzz",

									"yyyy-MM-dd HH.mm.ss zzz",
									"MM-dd-yyyy HH.mm.ss zzz",
									"dd-MM-yyyy HH.mm.ss zzz",

									"yyyy-MM-dd HH:mm.ss zzz",
									"MM-dd-yyyy HH:mm.ss zzz",
									"dd-MM-yyyy HH:mm.ss zzz",

									"yyyy-MM-dd H:mm:ss zzz",
									"MM-dd-yyyy H:mm:ss zzz",
									"dd-MM-yyyy H:mm:ss zzz",

									"yyyy-MM-dd H.mm.ss zzz",
									"MM-dd-yyyy H.mm.ss zzz",
									"dd-MM-yyyy H.mm.ss zzz",

									"yyyy-MM-dd H:mm.ss zzz",
									"MM-dd-yyyy H:mm.ss zzz",
									"dd-MM-yyyy H:mm.ss zzz",

									"yyyy-MM-ddhhmmss zzz",
									"MM-dd-yyyyhhmmss zzz",
									"dd-MM-yyyyhhmmss zzz",

									"yyyy-MM-dd hhmmss zzz",
									"MM-dd-yyyy hhmmss zzz",
									"dd-MM-yyyy hhmmss zzz",

									"yyyy-MM-dd hh:mm:ss zzz",
									"MM-dd-yyyy hh:mm:ss zzz",
									"dd-MM-yyyy hh:mm:ss zzz",

									"yyyy-MM-dd hh.mm.ss zzz",
									"MM-dd-yyyy hh.mm.ss zzz",
									"dd-MM-yyyy hh.mm.ss zzz",

									"yyyy-MM-dd hh:mm.ss zzz",
									"MM-dd-yyyy hh:mm.ss zzz",
									"dd-MM-yyyy hh:mm.ss zzz",

									//1 space with AM/PM
									"yyyy-MM-ddhhmmss tt zzz",
									"MM-dd-yyyyhhmmss tt zzz",
									"dd-MM-yyyyhhmmss tt zzz",

									"yyyy-MM-dd hhmmss tt zzz",
									"MM-dd-yyyy hhmmss tt zzz",
									"dd-MM-yyyy hhmmss tt zzz",

									"yyyy-MM-dd hh:mm:ss tt zzz",
									"MM-dd-yyyy hh:mm:ss tt zzz",
									"dd-MM-yyyy hh:mm:ss tt zzz",

									"yyyy-MM-dd hh.mm.ss tt zzz",
									"MM-dd-yyyy hh.mm.ss tt zzz",
									"dd-MM-yyyy hh.mm.ss tt zzz",

									"yyyy-MM-dd hh:mm.ss tt zzz",
									"MM-dd-yyyy hh:mm.ss tt zzz",
									"dd-MM-yyyy hh:mm.ss tt zzz",

									"yyyy-MM-dd h:mm:ss tt zzz",
									"MM-dd-yyyy h:mm:ss tt zzz",
									"dd-MM-yyyy h:mm:ss tt zzz",

									"yyyy-MM-dd h.mm.ss tt zzz",
									"MM-dd-yyyy h.mm.ss tt zzz",
									"dd-MM-yyyy h.mm.ss tt zzz",

									"yyyy-MM-dd h:mm.ss tt zzz",
									"MM-dd-yyyy h:mm.ss tt zzz",
									"dd-MM-yyyy h:mm.ss tt zzz",

									//1 space with /
									"yyyy/MM/ddHHmmss zzz",
									"MM/dd/yyyyHHmmss zzz",
									"dd/MM/yyyyHHmmss zzz",

									"yyyy/MM/dd HHmmss zzz",
									"MM/dd/yyyy HHmmss zzz",
									"dd/MM/yyyy HHmmss zzz",

									"yyyy/MM/dd HH:mm:ss zzz",
									"MM/dd/yyyy HH:mm:ss zzz",
									"dd/MM/yyyy HH:mm:ss zzz",

									"yyyy/MM/dd HH.mm.ss zzz",
									"MM/dd/yyyy HH.mm.ss zzz",
									"dd/MM/yyyy HH.mm.ss zzz",

									"yyyy/MM/dd HH:mm.ss zzz",
									"MM/dd/yyyy HH:mm.ss zzz",
									"dd/MM/yyyy HH:mm.ss zzz",

									"yyyy/MM/dd H:mm:ss zzz",
									"MM/dd/yyyy H:mm:ss zzz",
									"dd/MM/yyyy H:mm:ss zzz",

									"yyyy/MM/dd H.mm.ss zzz",
									"MM/dd/yyyy H.mm.ss zzz",
									"dd/MM/yyyy H.mm.ss zzz",

									"yyyy/MM/dd H:mm.ss zzz",
									"MM/dd/yyyy H:mm.ss zzz",
									"dd/MM/yyyy H:mm.ss zzz",

									"yyyy/MM/ddhhmmss zzz",
									"MM/dd/yyyyhhmmss zzz",
									"dd/MM/yyyyhhmmss zzz",

									"yyyy/MM/dd hhmmss zzz",
									"MM/dd/yyyy hhmmss zzz",
									"dd/MM/yyyy hhmmss zzz",

									"yyyy/MM/dd hh:mm:ss zzz",
									"MM/dd/yyyy hh:mm:ss zzz",
									"dd/MM/yyyy hh:mm:ss zzz",

									"yyyy/MM/dd hh.mm.ss zzz",
									"MM/dd/yyyy hh.mm.ss zzz",
									"dd/MM/yyyy hh.mm.ss zzz",

									"yyyy/MM/dd hh:mm.ss zzz",
									"MM/dd/yyyy hh:mm.ss zzz",
									"dd/MM/yyyy hh:mm.ss zzz",

									//1 space with AM/PM
									"yyyy/MM/ddhhmmss tt zzz",
									"MM/dd/yyyyhhmmss tt zzz",
									"dd/MM/yyyyhhmmss tt zzz",

									"yyyy/MM/dd hhmmss tt zzz",
									"MM/dd/yyyy hhmmss tt zzz",
									"dd/MM/yyyy hhmmss tt zzz",

									"yyyy/MM/dd hh:mm:ss tt zzz",
									"MM/dd/yyyy hh:mm:ss tt zzz",
									"dd/MM/yyyy hh:mm:ss tt zzz",

									"yyyy/MM/dd hh.mm.ss tt zzz",
									"MM/dd/yyyy hh.mm.ss tt zzz",
									"dd/MM/yyyy hh.mm.ss tt zzz",

									"yyyy/MM/dd hh:mm.ss tt zzz",
									"MM/dd/yyyy hh:mm.ss tt zzz",
									"dd/MM/yyyy hh:mm.ss tt zzz",

									"yyyy/MM/dd h:mm:ss tt zzz",
									"MM/dd/yyyy h:mm:ss tt zzz",
									"dd/MM/yyyy h:mm:ss tt zzz",

									"yyyy/MM/dd h.mm.ss tt zzz",
									"MM/dd/yyyy h.mm.ss tt zzz",
									"dd/MM/yyyy h.mm.ss tt zzz",

									"yyyy/MM/dd h:mm.ss tt zzz",
									"MM/dd/yyyy h:mm.ss tt zzz",
									"dd/MM/yyyy h:mm.ss tt zzz",

									
									//With MicroSeconds - And TimeZone Offset Letter
									//1 Space short dateTime
									"yyyyMMddHHmmss.ffff zzz",
									"MMddyyyyHHmmss.ffff zzz",
									"ddMMyyyyHHmmss.ffff zzz",

									//1 Space dateTime
									"yyyyMMdd HHmmss.ffff zzz",
									"MMddyyyy HHmmss.ffff zzz",
									"ddMMyyyy HHmmss.ffff zzz",

									//1 space time with (.)
									"yyyyMMdd HH:mm:ss.ffff zzz",
									"MMddyyyy HH:mm:ss.ffff zzz",
									"ddMMyyyy HH:mm:ss.ffff zzz",

									"yyyyMMdd HH.mm.ss.ffff zzz",
									"MMddyyyy HH.mm.ss.ffff zzz",
									"ddMMyyyy HH.mm.ss.ffff zzz",

									"yyyyMMdd HH:mm.ss.ffff zzz",
									"MMddyyyy HH:mm.ss.ffff zzz",
									"ddMMyyyy HH:mm.ss.ffff zzz",

									"yyyyMMdd H:mm:ss.ffff zzz",
									"MMddyyyy H:mm:ss.ffff zzz",
									"ddMMyyyy H:mm:ss.ffff zzz",

									"yyyyMMdd H.mm.ss.ffff zzz",
									"MMddyyyy H.mm.ss.ffff zzz",
									"ddMMyyyy H.mm.ss.ffff zzz",

									"yyyyMMdd H:mm.ss.ffff zzz",
									"MMddyyyy H:mm.ss.ffff zzz",
									"ddMMyyyy H:mm.ss.ffff zzz",


									//US short dateTime
									"yyyyMMddhhmmss.ffff zzz",
									"MMddyyyyhhmmss.ffff zzz",
									"ddMMyyyyhhmmss.ffff zzz",


									//US dateTime
									"yyyyMMdd hhmmss.ffff zzz",
									"MMddyyyy hhmmss.ffff zzz",
									"ddMMyyyy hhmmss.ffff zzz",

									"yyyyMMdd hh:mm:ss.ffff zzz",
									"MMddyyyy hh:mm:ss.ffff zzz",
									"ddMMyyyy hh:mm:ss.ffff zzz",

									"yyyyMMdd hh.mm.ss.ffff zzz",
									"MMddyyyy hh.mm.ss.ffff zzz",
									"ddMMyyyy hh.mm.ss.ffff zzz",

									"yyyyMMdd hh:mm.ss.ffff zzz",
									"MMddyyyy hh:mm.ss.ffff zzz",
									"ddMMyyyy hh:mm.ss.ffff zzz",

									//1 space with AM/PM

									"yyyyMMddhhmmss.ffff tt zzz",
									"MMddyyyyhhmmss.ffff tt zzz",
									"ddMMyyyyhhmmss.ffff tt zzz",

									"yyyyMMdd hhmmss.ffff tt zzz",
									"MMddyyyy hhmmss.ffff tt zzz",
									"ddMMyyyy hhmmss.ffff tt zzz",

									"yyyyMMdd hh:mm:ss.ffff tt zzz",
									"MMddyyyy hh:mm:ss.ffff tt zzz",
									"ddMMyyyy hh:mm:ss.ffff tt zzz",

									"yyyyMMdd hh.mm.ss.ffff tt zzz",
									"MMddyyyy hh.mm.ss.ffff tt zzz",
									"ddMMyyyy hh.mm.ss.ffff tt zzz",

									"yyyyMMdd hh:mm.ss.ffff tt zzz",
									"MMddyyyy hh:mm.ss.ffff tt zzz",
									"ddMMyyyy hh:mm.ss.ffff tt zzz",

									"yyyyMMdd h:mm:ss.ffff tt zzz",
									"MMddyyyy h:mm:ss.ffff tt zzz",
									"ddMMyyyy h:mm:ss.ffff tt zzz",

									"yyyyMMdd h.mm.ss.ffff tt zzz",
									"MMddyyyy h.mm.ss.ffff tt zzz",
									"ddMMyyyy h.mm.ss.ffff tt zzz",

									"yyyyMMdd h:mm.ss.ffff tt zzz",
									"MMddyyyy h:mm.ss.ffff tt zzz",
									"ddMMyyyy h:mm.ss.ffff tt zzz",

									//-
									"yyyy-MM-ddHHmmss.ffff zzz",
									"MM-dd-yyyyHHmmss.ffff zzz",
									"dd-MM-yyyyHHmmss.ffff zzz",

									"yyyy-MM-dd HHmmss.ffff zzz",
									"MM-dd-yyyy HHmmss.ffff zzz",
									"dd-MM-yyyy HHmmss.ffff zzz",

									"yyyy-MM-dd HH:mm:ss.ffff zzz",
									"MM-dd-yyyy HH:mm:ss.ffff zzz",
									"dd-MM-yyyy HH:mm:ss.ffff zzz",

									"yyyy-MM-dd HH.mm.ss.ffff zzz",
									"MM-dd-yyyy HH.mm.ss.ffff zzz",
									"dd-MM-yyyy HH.mm.ss.ffff zzz",

									"yyyy-MM-dd HH:mm.ss.ffff zzz",
									"MM-dd-yyyy HH:mm.ss.ffff zzz",
									"dd-MM-yyyy HH:mm.ss.ffff zzz",

									"yyyy-MM-dd H:mm:ss.ffff zzz",
									"MM-dd-yyyy H:mm:ss.ffff zzz",
									"dd-MM-yyyy H:mm:ss.ffff zzz",

									"yyyy-MM-dd H.mm.ss.ffff zzz",
									"MM-dd-yyyy H.mm.ss.ffff zzz",
									"dd-MM-yyyy H.mm.ss.ffff zzz",

									"yyyy-MM-dd H:mm.ss.ffff zzz",
									"MM-dd-yyyy H:mm.ss.ffff zzz",
									"dd-MM-yyyy H:mm.ss.ffff zzz",

									"yyyy-MM-ddhhmmss.ffff zzz",
									"MM-dd-yyyyhhmmss.ffff zzz",
									"dd-MM-yyyyhhmmss.ffff zzz",

									"yyyy-MM-dd hhmmss.ffff zzz",
									"MM-dd-yyyy hhmmss.ffff zzz",
									"dd-MM-yyyy hhmmss.ffff zzz",

									"yyyy-MM-dd hh:mm:ss.ffff zzz",
									"MM-dd-yyyy hh:mm:ss.ffff zzz",
									"dd-MM-yyyy hh:mm:ss.ffff zzz",

									"yyyy-MM-dd hh.mm.ss.ffff zzz",
									"MM-dd-yyyy hh.mm.ss.ffff zzz",
									"dd-MM-yyyy hh.mm.ss.ffff zzz",

									"yyyy-MM-dd hh:mm.ss.ffff zzz",
									"MM-dd-yyyy hh:mm.ss.ffff zzz",
									"dd-MM-yyyy hh:mm.ss.ffff zzz",

									//1 space with AM/PM

									"yyyy-MM-ddhhmmss.ffff tt zzz",
									"MM-dd-yyyyhhmmss.ffff tt zzz",
									"dd-MM-yyyyhhmmss.ffff tt zzz",

									"yyyy-MM-dd hhmmss.ffff tt zzz",
									"MM-dd-yyyy hhmmss.ffff tt zzz",
									"dd-MM-yyyy hhmmss.ffff tt zzz",

									"yyyy-MM-dd hh:mm:ss.ffff tt zzz",
									"MM-dd-yyyy hh:mm:ss.ffff tt zzz",
									"dd-MM-yyyy hh:mm:ss.ffff tt zzz",

									"yyyy-MM-dd hh.mm.ss.ffff tt zzz",
									"MM-dd-yyyy hh.mm.ss.ffff tt zzz",
									"dd-MM-yyyy hh.mm.ss.ffff tt zzz",

									"yyyy-MM-dd hh:mm.ss.ffff tt zzz",
									"MM-dd-yyyy hh:mm.ss.ffff tt zzz",
									"dd-MM-yyyy hh:mm.ss.ffff tt zzz",

									"yyyy-MM-dd h:mm:ss.ffff tt zzz",
									"MM-dd-yyyy h:mm:ss.ffff tt zzz",
									"dd-MM-yyyy h:mm:ss.ffff tt zzz",

									"yyyy-MM-dd h.mm.ss.ffff tt zzz",
									"MM-dd-yyyy h.mm.ss.ffff tt zzz",
									"dd-MM-yyyy h.mm.ss.ffff tt zzz",

									"yyyy-MM-dd h:mm.ss.ffff tt zzz",
									"MM-dd-yyyy h:mm.ss.ffff tt zzz",
									"dd-MM-yyyy h:mm.ss.ffff tt zzz",

									//Milliseconds directly followed by the offset
									"yyyyMMddHHmmss.fffzzz",
									"MMddyyyyHHmmss.fffzzz",
									"ddMMyyyyHHmmss.fffzzz",

									//1 space with /
									"yyyy/MM/ddHHmmss.ffff zzz",
									"MM/dd/yyyyHHmmss.ffff zzz",
									"dd/MM/yyyyHHmmss.ffff zzz",

									"yyyy/MM/dd HHmmss.ffff zzz",
									"MM/dd/yyyy HHmmss.ffff zzz",
									"dd/MM/yyyy HHmmss.ffff zzz",

									"yyyy/MM/dd HH:mm:ss.ffff zzz",
									"MM/dd/yyyy HH:mm:ss.ffff zzz",
									"dd/MM/yyyy HH:mm:ss.ffff zzz",

									"yyyy/MM/dd HH.mm.ss.ffff zzz",
									"MM/dd/yyyy HH.mm.ss.ffff zzz",
									"dd/MM/yyyy HH.mm.ss.ffff zzz",

									"yyyy/MM/dd HH:mm.ss.ffff zzz",
									"MM/dd/yyyy HH:mm.ss.ffff zzz",
									"dd/MM/yyyy HH:mm.ss.ffff zzz",

									"yyyy/MM/dd H:mm:ss.ffff zzz",
									"MM/dd/yyyy H:mm:ss.ffff zzz",
									"dd/MM/yyyy H:mm:ss.ffff zzz",

									"yyyy/MM/dd H.mm.ss.ffff zzz",
									"MM/dd/yyyy H.mm.ss.ffff zzz",
									"dd/MM/yyyy H.mm.ss.ffff zzz",

									"yyyy/MM/dd H:mm.ss.ffff zzz",
									"MM/dd/yyyy H:mm.ss.ffff zzz",
									"dd/MM/yyyy H:mm.ss.ffff zzz",

									"yyyy/MM/ddhhmmss.ffff zzz",
									"MM/dd/yyyyhhmmss.ffff zzz",
									"dd/MM/yyyyhhmmss.ffff zzz",

									"yyyy/MM/dd hhmmss.ffff zzz",
									"MM/dd/yyyy hhmmss.ffff zzz",
									"dd/MM/yyyy hhmmss.ffff zzz",

									"yyyy/MM/dd hh:mm:ss.ffff zzz",
									"MM/dd/yyyy hh:mm:ss.ffff zzz",
									"dd/MM/yyyy hh:mm:ss.ffff zzz",

									"yyyy/MM/dd hh.mm.ss.ffff zzz",
									"MM/dd/yyyy hh.mm.ss.ffff zzz",
									"dd/MM/yyyy hh.mm.ss.ffff zzz",

									"yyyy/MM/dd hh:mm.ss.ffff zzz",
									"MM/dd/yyyy hh:mm.ss.ffff zzz",
									"dd/MM/yyyy hh:mm.ss.ffff zzz",

									//1 space with AM/PM
									"yyyy/MM/ddhhmmss.ffff tt zzz",
									"MM/dd/yyyyhhmmss.ffff tt zzz",
									"dd/MM/yyyyhhmmss.ffff tt zzz",

									"yyyy/MM/dd hhmmss.ffff tt zzz",
									"MM/dd/yyyy hhmmss.ffff tt zzz",
									"dd/MM/yyyy hhmmss.ffff tt zzz",

									"yyyy/MM/dd hh:mm:ss.ffff tt zzz",
									"MM/dd/yyyy hh:mm:ss.ffff tt zzz",
									"dd/MM/yyyy hh:mm:ss.ffff tt zzz",

									"yyyy/MM/dd hh.mm.ss.ffff tt zzz",
									"MM/dd/yyyy hh.mm.ss.ffff tt zzz",
									"dd/MM/yyyy hh.mm.ss.ffff tt zzz",

									"yyyy/MM/dd hh:mm.ss.ffff tt zzz",
									"MM/dd/yyyy hh:mm.ss.ffff tt zzz",
									"dd/MM/yyyy hh:mm.ss.ffff tt zzz",

									"yyyy/MM/dd h:mm:ss.ffff tt zzz",
									"MM/dd/yyyy h:mm:ss.ffff tt zzz",
									"dd/MM/yyyy h:mm:ss.ffff tt zzz",

									"yyyy/MM/dd h.mm.ss.ffff tt zzz",
									"MM/dd/yyyy h.mm.ss.ffff tt zzz",
									"dd/MM/yyyy h.mm.ss.ffff tt zzz",

									"yyyy/MM/dd h:mm.ss.ffff tt zzz",
									"MM/dd/yyyy h:mm.ss.ffff tt zzz",
									"dd/MM/yyyy h:mm.ss.ffff tt zzz",


									//With MicroSeconds and Space - And TimeZone Offset Letter
									//1 Space short dateTime
									"yyyyMMddHHmmss ffff zzz",
									"MMddyyyyHHmmss ffff zzz",
									"ddMMyyyyHHmmss ffff zzz",

									//1 Space dateTime
									"yyyyMMdd HHmmss ffff zzz",
									"MMddyyyy HHmmss ffff zzz",
									"ddMMyyyy HHmmss ffff zzz",

									//1 space time with (.)
									"yyyyMMdd HH:mm:ss ffff zzz",
									"MMddyyyy HH:mm:ss ffff zzz",
									"ddMMyyyy HH:mm:ss ffff zzz",

									"yyyyMMdd HH.mm.ss ffff zzz",
									"MMddyyyy HH.mm.ss ffff zzz",
									"ddMMyyyy HH.mm.ss ffff zzz",

									"yyyyMMdd HH:mm.ss ffff zzz",
									"MMddyyyy HH:mm.ss ffff zzz",
									"ddMMyyyy HH:mm.ss ffff zzz",

									"yyyyMMdd H:mm:ss ffff zzz",
									"MMddyyyy H:mm:ss ffff zzz",
									"ddMMyyyy H:mm:ss ffff zzz",

									"yyyyMMdd H.mm.ss ffff zzz",
									"MMddyyyy H.mm.ss ffff zzz",
									"ddMMyyyy H.mm.ss ffff zzz",

									"yyyyMMdd H:mm.ss ffff zzz",
									"MMddyyyy H:mm.ss ffff zzz",
									"ddMMyyyy H:mm.ss ffff zzz",


									//US short dateTime
									"yyyyMMddhhmmss ffff zzz",
									"MMddyyyyhhmmss ffff zzz",
									"ddMMyyyyhhmmss ffff zzz",


									//US dateTime
									"yyyyMMdd hhmmss ffff zzz",
									"MMddyyyy hhmmss ffff zzz",
									"ddMMyyyy hhmmss ffff zzz",

									"yyyyMMdd hh:mm:ss ffff zzz",
									"MMddyyyy hh:mm:ss ffff zzz",
									"ddMMyyyy hh:mm:ss ffff zzz",

									"yyyyMMdd hh.mm.ss ffff zzz",
									"MMddyyyy hh.mm.ss ffff zzz",
									"ddMMyyyy hh.mm.ss ffff zzz",

									"yyyyMMdd hh:mm.ss ffff zzz",
									"MMddyyyy hh:mm.ss ffff zzz",
									"ddMMyyyy hh:mm.ss ffff zzz",

									//1 space with AM/PM

									"yyyyMMddhhmmss ffff tt zzz",
									"MMddyyyyhhmmss ffff tt zzz",
									"ddMMyyyyhhmmss ffff tt zzz",

									"yyyyMMdd hhmmss ffff tt zzz",
									"MMddyyyy hhmmss ffff tt zzz",
									"ddMMyyyy hhmmss ffff tt zzz",

									"yyyyMMdd hh:mm:ss ffff tt zzz",
									"MMddyyyy hh:mm:ss ffff tt zzz",
									"ddMMyyyy hh:mm:ss ffff tt zzz",

									"yyyyMMdd hh.mm.ss ffff tt zzz",
									"MMddyyyy hh.mm.ss ffff tt zzz",
									"ddMMyyyy hh.mm.ss ffff tt zzz",

									"yyyyMMdd hh:mm.ss ffff tt zzz",
									"MMddyyyy hh:mm.ss ffff tt zzz",
									"ddMMyyyy hh:mm.ss ffff tt zzz",

									"yyyyMMdd h:mm:ss ffff tt zzz",
									"MMddyyyy h:mm:ss ffff tt zzz",
									"ddMMyyyy h:mm:ss ffff tt zzz",

									"yyyyMMdd h.mm.ss ffff tt zzz",
									"MMddyyyy h.mm.ss ffff tt zzz",
									"ddMMyyyy h.mm.ss ffff tt zzz",

									"yyyyMMdd h:mm.ss ffff tt zzz",
									"MMddyyyy h:mm.ss ffff tt zzz",
									"ddMMyyyy h:mm.ss ffff tt zzz",

									//-
									"yyyy-MM-ddHHmmss ffff zzz",
									"MM-dd-yyyyHHmmss ffff zzz",
									"dd-MM-yyyyHHmmss ffff zzz",

									"yyyy-MM-dd HHmmss ffff zzz",
									"MM-dd-yyyy HHmmss ffff zzz",
									"dd-MM-yyyy HHmmss ffff zzz",

									"yyyy-MM-dd HH:mm:ss ffff zzz",
									"MM-dd-yyyy HH:mm:ss ffff zzz",
									"dd-MM-yyyy HH:mm:ss ffff zzz",

									"yyyy-MM-dd HH.mm.ss ffff zzz",
									"MM-dd-yyyy HH.mm.ss ffff zzz",
									"dd-MM-yyyy HH.mm.ss ffff zzz",

									"yyyy-MM-dd HH:mm.ss ffff zzz",
									"MM-dd-yyyy HH:mm.ss ffff zzz",
									"dd-MM-yyyy HH:mm.ss ffff zzz",

									"yyyy-MM-dd H:mm:ss ffff zzz",
									"MM-dd-yyyy H:mm:ss ffff zzz",
									"dd-MM-yyyy H:mm:ss ffff zzz",

									"yyyy-MM-dd H.mm.ss ffff zzz",
									"MM-dd-yyyy H.mm.ss ffff zzz",
									"dd-MM-yyyy H.mm.ss ffff zzz",

									"yyyy-MM-dd H:mm.ss ffff zzz",
									"MM-dd-yyyy H:mm.ss ffff zzz",
									"dd-MM-yyyy H:mm.ss ffff zzz",

									"yyyy-MM-ddhhmmss ffff zzz",
									"MM-dd-yyyyhhmmss ffff zzz",
									"dd-MM-yyyyhhmmss ffff zzz",

									"yyyy-MM-dd hhmmss ffff zzz",
									"MM-dd-yyyy hhmmss ffff zzz",
									"dd-MM-yyyy hhmmss ffff zzz",

									"yyyy-MM-dd hh:mm:ss ffff zzz",
									"MM-dd-yyyy hh:mm:ss ffff zzz",
									"dd-MM-yyyy hh:mm:ss ffff zzz",

									"yyyy-MM-dd hh.mm.ss ffff zzz",
									"MM-dd-yyyy hh.mm.ss ffff zzz",
									"dd-MM-yyyy hh.mm.ss ffff zzz",

									"yyyy-MM-dd hh:mm.ss ffff zzz",
									"MM-dd-yyyy hh:mm.ss ffff zzz",
									"dd-MM-yyyy hh:mm.ss ffff zzz",

									//1 space with AM/PM

									"yyyy-MM-ddhhmmss ffff tt zzz",
									"MM-dd-yyyyhhmmss ffff tt zzz",
									"dd-MM-yyyyhhmmss ffff tt zzz",

									"yyyy-MM-dd hhmmss ffff tt zzz",
									"MM-dd-yyyy hhmmss ffff tt zzz",
									"dd-MM-yyyy hhmmss ffff tt zzz",

									"yyyy-MM-dd hh:mm:ss ffff tt zzz",
									"MM-dd-yyyy hh:mm:ss ffff tt zzz",
									"dd-MM-yyyy hh:mm:ss ffff tt zzz",

									"yyyy-MM-dd hh.mm.ss ffff tt zzz",
									"MM-dd-yyyy hh.mm.ss ffff tt zzz",
									"dd-MM-yyyy hh.mm.ss ffff tt zzz",

									"yyyy-MM-dd hh:mm.ss ffff tt zzz",
									"MM-dd-yyyy hh:mm.ss ffff tt zzz",
									"dd-MM-yyyy hh:mm.ss ffff tt zzz",

									"yyyy-MM-dd h:mm:ss ffff tt zzz",
									"MM-dd-yyyy h:mm:ss ffff tt zzz",
									"dd-MM-yyyy h:mm:ss ffff tt zzz",

									"yyyy-MM-dd h.mm.ss ffff tt zzz",
									"MM-dd-yyyy h.mm.ss ffff tt zzz",
									"dd-MM-yyyy h.mm.ss ffff tt zzz",

									"yyyy-MM-dd h:mm.ss ffff tt zzz",
									"MM-dd-yyyy h:mm.ss ffff tt zzz",
									"dd-MM-yyyy h:mm.ss ffff tt zzz",

									//1 space with /
									"yyyy/MM/ddHHmmss ffff zzz",
									"MM/dd/yyyyHHmmss ffff zzz",
									"dd/MM/yyyyHHmmss ffff zzz",

									"yyyy/MM/dd HHmmss ffff zzz",
									"MM/dd/yyyy HHmmss ffff zzz",
									"dd/MM/yyyy HHmmss ffff zzz",

									"yyyy/MM/dd HH:mm:ss ffff zzz",
									"MM/dd/yyyy HH:mm:ss ffff zzz",
									"dd/MM/yyyy HH:mm:ss ffff zzz",

									"yyyy/MM/dd HH.mm.ss ffff zzz",
									"MM/dd/yyyy HH.mm.ss ffff zzz",
									"dd/MM/yyyy HH.mm.ss ffff zzz",

									"yyyy/MM/dd HH:mm.ss ffff zzz",
									"MM/dd/yyyy HH:mm.ss ffff zzz",
									"dd/MM/yyyy HH:mm.ss ffff zzz",

									"yyyy/MM/dd H:mm:ss ffff zzz",
									"MM/dd/yyyy H:mm:ss ffff zzz",
									"dd/MM/yyyy H:mm:ss ffff zzz",

									"yyyy/MM/dd H.mm.ss ffff zzz",
									"MM/dd/yyyy H.mm.ss ffff zzz",
									"dd/MM/yyyy H.mm.ss ffff zzz",

									"yyyy/MM/dd H:mm.ss ffff zzz",
									"MM/dd/yyyy H:mm.ss ffff zzz",
									"dd/MM/yyyy H:mm.ss ffff zzz",

									"yyyy/MM/ddhhmmss ffff zzz",
									"MM/dd/yyyyhhmmss ffff zzz",
									"dd/MM/yyyyhhmmss ffff zzz",

									"yyyy/MM/dd hhmmss ffff zzz",
									"MM/dd/yyyy hhmmss ffff zzz",
									"dd/MM/yyyy hhmmss ffff zzz",

									"yyyy/MM/dd hh:mm:ss ffff zzz",
									"MM/dd/yyyy hh:mm:ss ffff zzz",
									"dd/MM/yyyy hh:mm:ss ffff zzz",

									"yyyy/MM/dd hh.mm.ss ffff zzz",
									"MM/dd/yyyy hh.mm.ss ffff zzz",
									"dd/MM/yyyy hh.mm.ss ffff zzz",

									"yyyy/MM/dd hh:mm.ss ffff zzz",
									"MM/dd/yyyy hh:mm.ss ffff zzz",
									"dd/MM/yyyy hh:mm.ss ffff zzz",

									//1 space with AM/PM
									"yyyy/MM/ddhhmmss ffff tt zzz",
									"MM/dd/yyyyhhmmss ffff tt zzz",
									"dd/MM/yyyyhhmmss ffff tt zzz",

									"yyyy/MM/dd hhmmss ffff tt zzz",
									"MM/dd/yyyy hhmmss ffff tt zzz",
									"dd/MM/yyyy hhmmss ffff tt zzz",

									"yyyy/MM/dd hh:mm:ss ffff tt zzz",
									"MM/dd/yyyy hh:mm:ss ffff tt zzz",
									"dd/MM/yyyy hh:mm:ss ffff tt zzz",

									"yyyy/MM/dd hh.mm.ss ffff tt zzz",
									"MM/dd/yyyy hh.mm.ss ffff tt zzz",
									"dd/MM/yyyy hh.mm.ss ffff tt zzz",

									"yyyy/MM/dd hh:mm.ss ffff tt zzz",
									"MM/dd/yyyy hh:mm.ss ffff tt zzz",
									"dd/MM/yyyy hh:mm.ss ffff tt zzz",

									"yyyy/MM/dd h:mm:ss ffff tt zzz",
									"MM/dd/yyyy h:mm:ss ffff tt zzz",
									"dd/MM/yyyy h:mm:ss ffff tt zzz",

									"yyyy/MM/dd h.mm.ss ffff tt zzz",
									"MM/dd/yyyy h.mm.ss ffff tt zzz",
									"dd/MM/yyyy h.mm.ss ffff tt zzz",

									"yyyy/MM/dd h:mm.ss ffff tt zzz",
									"MM/dd/yyyy h:mm.ss ffff tt zzz",
									"dd/MM/yyyy h:mm.ss ffff tt zzz",
								};
				}
				// Returns the cached array itself rather than a copy, so every caller enumerates
				// the same instance and any write into it would change every later parse.
				return _knownDateTimeFormats;
			}
		}

		/// <summary>
		/// Maps upper-case time zone abbreviations to offsets written as a sign followed by four
		/// digits, hours then minutes, for example the key IST gives +0530; GetTimeZone is the only
		/// reader.
		/// </summary>
		private static Dictionary<string, string> TimeZones {
			get {
				if (_timeZones == null) {
					// Keys must stay unique, because Dictionary.Add throws on a duplicate key and
					// that would make the first GetTimeZone call fail.
					_timeZones = new Dictionary<string, string>();
					_timeZones.Add("ACDT", "+1030");  // Australian Central Daylight Time
					_timeZones.Add("ACST", "+0930");  // Australian Central Standard Time
					_timeZones.Add("ADT", "-0300");   // Atlantic Daylight Time
					_timeZones.Add("AEDT", "+1100");  // Australian East Daylight Time
					_timeZones.Add("AEST", "+1000");  // Australian East Standard Time
					_timeZones.Add("AHDT", "-0900");  // Alaska-Hawaii Daylight Time
					_timeZones.Add("AHST", "-1000");  // Alaska-Hawaii Standard Time
					_timeZones.Add("AST", "-0400");   // Atlantic Standard Time
					_timeZones.Add("AT", "-0200");    // Azores Time
					_timeZones.Add("AWDT", "+0900");  // Australian West Daylight Time
					_timeZones.Add("AWST", "+0800");  // Australian West Standard Time
					_timeZones.Add("BAT", "+0300");   // Bagdaj Time
					_timeZones.Add("BDST", "+0200");  // British Daylight Savings Time
					_timeZones.Add("BET", "-1100");   // Bering Standard Time
					_timeZones.Add("BST", "-0300");   // Brazil Standard Time
					_timeZones.Add("BT", "+0300");    // Baghdad Time
					_timeZones.Add("BZT2", "-0300");  // Brazil Zone 2 Time
					_timeZones.Add("CADT", "+1030");  // Central Australian Daylight Time
					_timeZones.Add("CAST", "+0930");  // Central Australian Standard Time
					_timeZones.Add("CAT", "-1000");   // Central Alaska Time
					_timeZones.Add("CCT", "+0800");   // China Coast Time
					_timeZones.Add("CDT", "-0500");   // Central Daylight Time
					_timeZones.Add("CED", "+0200");   // Central European Daylight Time
					_timeZones.Add("CET", "+0100");   // Central European Time
					_timeZones.Add("CST", "-0600");   // Central Standard Time
					_timeZones.Add("CENTRAL", "-0600");  // Central Time Zone
					_timeZones.Add("EAST", "+1000");  // Eastern Australian Standard Time
					_timeZones.Add("EDT", "-0400");   // Eastern Daylight Time
					_timeZones.Add("EED", "+0300");   // Eastern Europe Daylight Time
					_timeZones.Add("EET", "+0200");   // Eastern Europe Time
					_timeZones.Add("EEST", "+0300");  // Eastern Europe Summer Time
					_timeZones.Add("EST", "-0500");   // Eastern Standard Time
					_timeZones.Add("EASTERN", "-0500");  // Eastern Time
					_timeZones.Add("FST", "+0200");   // French Summer Time
					_timeZones.Add("FWT", "+0100");   // French Winter Time
					// The zero offset is stored with a minus sign, and the UT, UTC and WET entries
					// use the same string, so callers comparing offsets as text must expect -0000
					// rather than +0000.
					_timeZones.Add("GMT", "-0000");   // Greenwich Mean Time
					_timeZones.Add("GST", "+1000");   // Guam Standard Time
					_timeZones.Add("HDT", "-0900");   // Hawaii Daylight Time
					_timeZones.Add("HST", "-1000");   // Hawaii Standard Time
					_timeZones.Add("IDLE", "+1200");
					_timeZones.Add("IDLW", "-1200");
					_timeZones.Add("IST", "+0530");   // Indian Standard Time
					_timeZones.Add("IT", "+0330");    // Iran Time
					_timeZones.Add("JST", "+0900");   // Japan Standard Time
					_timeZones.Add("JT", "+0700");    // Java Time
					_timeZones.Add("MDT", "-0600");   // Mountain Daylight Time
					_timeZones.Add("MED", "+0200");   // Mideuropean Daylight Time
					_timeZones.Add("MET", "+0100");   // Mideuropean Time
					_timeZones.Add("MEST", "+0200");  // Mideuropean Summer Time
					_timeZones.Add("MEWT", "+0100");  // Mideuropean Winter Time
					_timeZones.Add("MST", "-0700");   // Mountain Standard Time
					_timeZones.Add("MOUNTAIN", "-0700");  // Mountain Time Zone
					_timeZones.Add("MT", "+0800");    // Moluccas Time
					_timeZones.Add("NDT", "-0230");   // Newfoundland Daylight Time
					_timeZones.Add("NFT", "-0330");   // Newfoundland Standard Time
					_timeZones.Add("NT", "-1100");    // Newfoundland Time
					_timeZones.Add("NST", "+0630");   // North Sumatra Time
					_timeZones.Add("NZ", "+1100");    // New Zealand Standard Time
					_timeZones.Add("NZST", "+1200");  // New Zealand Standard Time
					_timeZones.Add("NZDT", "+1300");  // New Zealand Daylight Time
					_timeZones.Add("NZT", "+1200");   // New Zealand Time
					_timeZones.Add("PDT", "-0700");   // Pacific Daylight Time
					_timeZones.Add("PST", "-0800");   // Pacific Standard Time
					_timeZones.Add("PACIFIC", "-0800");  // Pacific Time Zone
					_timeZones.Add("ROK", "+0900");   // Republic of Korea
					_timeZones.Add("SAD", "+1000");   // South Australia Daylight Time
					_timeZones.Add("SAST", "+0900");  // South Australia Standard Time
					_timeZones.Add("SAT", "+0900");   // South Australia Standard Time
					_timeZones.Add("SDT", "+1000");   // South Australia Daylight Time
					_timeZones.Add("SST", "+0200");   // Swedish Summer Time
					_timeZones.Add("SWT", "+0100");   // Swedish Winter Time
					_timeZones.Add("USZ3", "+0400");  // USSR Zone 3
					_timeZones.Add("USZ4", "+0500");  // USSR Zone 4
					_timeZones.Add("USZ5", "+0600");  // USSR Zone 5
					_timeZones.Add("USZ6", "+0700");  // USSR Zone 6
					_timeZones.Add("UT", "-0000");    // Universal Time Zone
					_timeZones.Add("UTC", "-0000");   // Universal Time Zone, aka GMT
					_timeZones.Add("UZ10", "+1100");  // USSR Zone 10
					_timeZones.Add("WAT", "-0100");   // West Australian Time
					_timeZones.Add("WET", "-0000");   // West European Time
					_timeZones.Add("WST", "+0800");   // West Australian Standard Time
					_timeZones.Add("YDT", "-0800");   // Yukon Daylight Time
					_timeZones.Add("YST", "-0900");    // Yukon Standard Time
					_timeZones.Add("ZP4", "+0400");  // USSR Zone 4
					_timeZones.Add("ZP5", "+0500");  // USSR Zone 5
					_timeZones.Add("ZP6", "+0600");  // USSR Zone 6
				}
				// Lookups use the dictionary's default comparer, so a key only matches when its
				// letter case is exact; gmt finds nothing.
				return _timeZones;
			}
		}

		/// <summary>
		/// Describes the same layout that TryParseWithStandardFormat reads by fixed character
		/// positions: two-digit day, two-digit month, four-digit year, an hour of one or two
		/// digits, then minutes, seconds and the AM or PM marker.
		/// </summary>
		public static string StandardFormat {
			get {
				// A new string is returned on each access; when used with DateTime.ToString and no
				// provider, the slash is replaced by the current culture's date separator.
				return "dd/MM/yyyy h:mm:ss tt";
			}
		}

		/// <summary>
		/// Returns yesterday's date
		/// </summary>
		public static DateTime Yesterday {
			// DateTime.Today is local midnight, so the result is midnight at the start of the
			// previous day with Kind Local, not the current time minus 24 hours.
			get {
				return DateTime.Today.AddDays(-1);
			}
		}

		/// <summary>
		/// Gives the last whole second of the current local day, built from today's midnight rather
		/// than from the current time.
		/// </summary>
		public static DateTime EndOfTheDay {
			get {
				// Starting from DateTime.Today drops the time of day; for a day D the steps give
				// D+1 at 00:00:00 and then D at 23:59:59.
				DateTime date = DateTime.Today;
				date = date.AddDays(1);
				// Subtracting one second leaves no fractional part, so a value later in that same
				// second, such as 23:59:59.5 on the same day, compares greater than the result.
				date = date.AddSeconds(-1);
				return date;
			}
		}

		/// <summary>
		/// Tries to convert to a DateTime. Returns false if it's not possible
		/// </summary>
		/// <param name="value">The value to try to convert to DateTime</param>
		/// <param name="outValue">The result of the convertion</param>
		public static bool TryParse(string value, out DateTime outValue) {
			// Passing a null format skips the caller-format step, so parsing starts straight at
			// the culture-aware general parse.
			return TryParse(value, null, out outValue);
		}

		/// <summary>
		/// Tries to convert to a DateTime. Returns false if it's not possible
		/// </summary>
		/// <param name="value">The value to try to convert to DateTime</param>
		/// <param name="format">The string representation of the DateTime format</param>
		/// <param name="outValue">The result of the convertion</param>
		public static bool TryParse(string value, string format, out DateTime outValue) {
			// Set before any check so that every early false return leaves outValue at
			// DateTime.MinValue; each later framework call also writes MinValue when it fails.
			outValue = DateTime.MinValue;
			// Cheap pre-filter: null, empty, shorter than four characters or digit-free text is
			// rejected without trying any format, so for example N/A fails here, while v1.0 passes
			// and goes on to the parse attempts.
			if (String.IsNullOrEmpty(value) || (value.Length < 4) || (!(ContainsDigits(value)))) {
				return false;
			}

			// The caller's format is tried first, with the invariant culture and no styles, so a
			// match here takes priority over any reading the general parser or the known list
			// would give.
			if (!String.IsNullOrEmpty(format) && DateTime.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out outValue)) {
				return true;
			}

			// This overload of DateTime.TryParse uses the current thread culture, so the same text
			// can give different results, or different day and month order, depending on the
			// culture of the calling thread.
			if (DateTime.TryParse(value, out outValue)) {
				return true;
			}

			// Falls back to the ordered known-format list; values carrying an offset are converted
			// to local time by DateTime parsing with no styles, so the offset itself is not kept
			// in the DateTime result.
			foreach (String format1 in KnownDateTimeFormats) {
				if (DateTime.TryParseExact(value, format1, CultureInfo.InvariantCulture, DateTimeStyles.None, out outValue)) {
					return true;
				}
			}
			// Reached only when the general parse and every known format fail; outValue then holds
			// MinValue from the last failed attempt.
			return false;
		}

		/// <summary>
		/// Tries to convert to a DateTimeOffset. Returns false if it's not possible
		/// </summary>
		/// <param name="value">The value to try to convert to DateTimeOffset</param>
		/// <param name="outValue">The result of the convertion</param>
		public static bool TryParse(string value, out DateTimeOffset outValue) {
			// Same delegation as the DateTime overload: a null format starts the pipeline at the
			// general DateTimeOffset parse.
			return TryParse(value, null, out outValue);
		}

		/// <summary>
		/// Tries to convert to a DateTimeOffset. Returns false if it's not possible
		/// </summary>
		/// <param name="value">The value to try to convert to DateTimeOffset</param>
		/// <param name="format">The string representation of the DateTime format</param>
		/// <param name="outValue">The result of the convertion</param>
		public static bool TryParse(string value, string format, out DateTimeOffset outValue) {
			// DateTimeOffset.MinValue is what every false return leaves in outValue, including the
			// early pre-filter exit below.
			outValue = DateTimeOffset.MinValue;
			if (String.IsNullOrEmpty(value) || (value.Length < 4) || (!(ContainsDigits(value)))) {
				return false;
			}

			// AssumeLocal gives text without an offset the local time zone offset; text that has
			// its own offset keeps it, so for example a value ending in +0200 holds a two-hour
			// offset whatever the local zone is.
			if (!String.IsNullOrEmpty(format) && DateTimeOffset.TryParseExact(value, format, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out outValue)) {
				return true;
			}

			// Culture-aware general parse using the current thread culture, tried before the long
			// known-format list just as in the DateTime overload.
			if (DateTimeOffset.TryParse(value, out outValue)) {
				return true;
			}

			// Walks the same ordered array as the DateTime overload, but keeps the parsed offset
			// and applies AssumeLocal to entries that carry none.
			foreach (String format1 in KnownDateTimeFormats) {
				if (DateTimeOffset.TryParseExact(value, format1, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out outValue)) {
					return true;
				}
			}
			// False only when every attempt failed; the caller receives DateTimeOffset.MinValue.
			return false;
		}

		/// <summary>
		/// Reads text in the StandardFormat layout by fixed character positions instead of calling
		/// a framework parser. Any text of the wrong length, any field that fails to convert, or
		/// any combination that DateTime rejects (for example a day of 31 in a 30-day month) ends
		/// in the empty catch, and the method returns DateTime.MinValue instead of throwing, so
		/// callers must test for MinValue to detect failure.
		/// </summary>
		public static DateTime TryParseWithStandardFormat(this String value) {
			try {
				// Only lengths 21 and 22 are read; for example 05/03/2024 1:07:09 PM is 21
				// characters and 05/03/2024 11:07:09 PM is 22, and anything else falls straight
				// through to MinValue.
				if (!String.IsNullOrEmpty(value) && value.Length >= 21 && value.Length <= 22) {

					// Length 21 selects the one-digit-hour layout, which shifts every field after
					// the hour one position to the left compared with length 22.
					bool isSingleDigitDay = (value.Length == 21);

					// The marker is looked for at index 19 for length 21 and index 20 for length
					// 22; only an upper-case P counts, so any other character at that position,
					// including a lower-case p, is treated as AM.
					bool isPM = (isSingleDigitDay ? value[19] : value[20]) == 'P';

					// Day is built from two characters: for 05, 10*0 + 5 gives 5;
					// Char.GetNumericValue returns -1 for a non-digit, which gives an invalid day
					// that the DateTime constructor rejects and the catch turns into MinValue.
					var day = 10 * (int)Char.GetNumericValue(value[0]) + (int)Char.GetNumericValue(value[1]);
					// Month and year sit at fixed offsets 3 and 6 in both layouts, because the
					// date part is always ten characters long.
					var month = Int32.Parse(value.Substring(3, 2));
					var year = Int32.Parse(value.Substring(6, 4));
					// For length 21 the hour is the single character at index 11; for length 22 it
					// is the two characters at 11 and 12, for example 11 in 05/03/2024 11:07:09
					// PM.
					var hours = isSingleDigitDay ? (int)Char.GetNumericValue(value[11]) : Convert.ToInt32(value.Substring(11, 2));
					// Minutes start at index 13 for length 21 and 14 for length 22; seconds
					// likewise start at 16 or 17, each read as two characters.
					var minutes = Int32.Parse(isSingleDigitDay ? value.Substring(13, 2) : value.Substring(14, 2));
					var seconds = Int32.Parse(isSingleDigitDay ? value.Substring(16, 2) : value.Substring(17, 2));

					// Converts the 12-hour clock to 24 hours: 1 PM gives 13, 12 PM stays 12, 12 AM
					// gives 0, and other AM hours are unchanged.
					if (isPM && hours < 12)
						hours += 12;
					else
						if (!isPM && hours == 12)
							hours = 0;

					// The result has DateTimeKind Unspecified; an hour read as 13 or more with PM
					// stays out of range after adding 12 and makes the constructor throw, which
					// the catch turns into MinValue.
					return new DateTime(year, month, day, hours, minutes, seconds);
				}
			} catch { }

			// Reached both for lengths other than 21 or 22 and after any exception in the block
			// above.
			return DateTime.MinValue;
		}

		/// <summary>
		/// Returns a string formated based on the full date format of the language of the current thread
		/// </summary>
		/// <param name="dateTime">DateTime which would be formatted</param>
		/// <returns>Returns a string formated based on the full date format of the language of the current thread.</returns>
		public static string GetSystemFullDateTimeString(DateTime dateTime) {
			// The pattern comes from the culture returned by SystemCultureUtil.GetCulture(), but
			// ToString without a provider fills month names and separators from the current thread
			// culture, so the two cultures can mix in the output.
			return dateTime.ToString(SystemCultureUtil.GetCulture().DateTimeFormat.FullDateTimePattern);
		}

		/// <summary>
		/// Returns a string formated based on the short date format of the language of the current thread plus the long time format of the current
		/// </summary>
		/// <param name="dateTime">DateTime which would be formatted</param>
		/// <returns>Returns a string formated based on the ShortDatePattern of the language of the current thread plus the LongTimePattern of the current thread</returns>
		public static string GetSystemShortDateTimeString(DateTime dateTime) {
			// The culture is fetched once so both patterns come from the same object.
			CultureInfo culture = SystemCultureUtil.GetCulture();
			// Joins the short date and the long time with one space; as in the full-date method,
			// each ToString call uses the current thread culture for names and separators.
			return String.Format("{0} {1}", dateTime.ToString(culture.DateTimeFormat.ShortDatePattern), dateTime.ToString(culture.DateTimeFormat.LongTimePattern));
		}

		/// <summary>
		/// Reports the first entry of the known-format list that DateTime.TryParseExact accepts for
		/// the value, or null when none does. Unlike TryParse it has no length or digit pre-filter
		/// and no general-parse step, so the answer is always a string from the list or null; for
		/// example 13042024 returns ddMMyyyy because MMddyyyy fails first on month 13.
		/// </summary>
		public static string TryGetFormat(string value) {
			foreach (String format1 in KnownDateTimeFormats) {
				// The parsed value is discarded; only whether the format matches matters, and
				// because the list is tried in order an earlier matching entry always hides later
				// ones.
				if (DateTime.TryParseExact(value, format1, CultureInfo.InvariantCulture, DateTimeStyles.None, out _)) {
					return format1;
				}
			}
			// Null, not an empty string, signals that no format matched.
			return null;
		}

		/// <summary>
		/// Returns the offset string stored for an abbreviation in TimeZones, for example +0530 for
		/// IST, or an empty string when the abbreviation is unknown; name must not be null because
		/// Dictionary.ContainsKey throws on a null key.
		/// </summary>
		public static string GetTimeZone(string name) {
			if (TimeZones.ContainsKey(name)) {
				return TimeZones[name];
			}
			// An empty string, not null, marks an unknown name, so callers test with IsNullOrEmpty
			// or compare to string.Empty.
			return string.Empty;
		}

		/// <summary>
		/// Rounds the signed difference in days to the nearest whole number; the result is negative
		/// when comparisonDate is later than referenceDate.
		/// </summary>
		public static int GetTotalDays(DateTime referenceDate, DateTime comparisonDate) {
			// Math.Round uses banker's rounding by default: 1.75 days gives 2, 2.5 gives 2 and 3.5
			// gives 4; a difference of 18 hours (0.75 days) counts as one day.
			return (int)Math.Round((referenceDate - comparisonDate).TotalDays);
		}

		/// <summary>
		/// Compares a date with today's local midnight in whole rounded days. With mustBeInFuture
		/// false it rejects dates that round to after today, and with mustBeInFuture true it
		/// rejects dates that round to before today; today itself passes both ways.
		/// </summary>
		public static bool ValidateDateWithNow(DateTime date, bool mustBeInFuture) {
			// Positive when date is before today's midnight and negative when after; the time of
			// day of date is kept, but Today has none.
			TimeSpan daysSpan = DateTime.Today - date;
			// Rejection requires a rounded value of -1 or less: date at today 06:00 gives -0.25,
			// which rounds to 0 and passes, while tomorrow at 00:00 gives -1 and fails; a date
			// more than twelve hours past today's midnight rounds to -1.
			if (!mustBeInFuture && (int)Math.Round(daysSpan.TotalDays) < 0) {
				return false;
			} else if (mustBeInFuture && (int)Math.Round(daysSpan.TotalDays) > 0) {
				// Yesterday at 00:00 gives exactly 1 day and fails here, while yesterday at 18:00
				// gives 0.25, which rounds to 0 and passes.
				return false;
			}

			// Reached whenever the rounded day count does not contradict the requested direction,
			// including a count of exactly 0.
			return true;
		}

		/// <summary>
		/// Builds, once per process, a set of fixed compact and ISO-like layouts plus the current
		/// culture's and current UI culture's own patterns. The same HashSet instance is returned
		/// to every caller, so adding to or removing from it changes the cached set for all later
		/// calls; GetUnstructuredDataDateFormats only copies from it.
		/// </summary>
		public static HashSet<string> GetLocalAndStandardDateFormat() {
			// Later calls skip the whole block, so culture patterns are captured from whichever
			// thread and culture made the first call.
			if (_localAndStandardDateFormat == null) {
				_localAndStandardDateFormat = new HashSet<string>();
				// Both cultures are read because they can differ; when they match, the HashSet
				// keeps a single copy of each repeated pattern.
				var curCulture = CultureInfo.CurrentCulture.DateTimeFormat;
				var uiCurCulture = CultureInfo.CurrentUICulture.DateTimeFormat;

				// Unlike KnownDateTimeFormats this set has no meaningful order, since a HashSet
				// does not preserve insertion order as a guaranteed rule.
				_localAndStandardDateFormat.Add("yyyy");
				_localAndStandardDateFormat.Add("yyyyzz00");
				_localAndStandardDateFormat.Add("yyyyzzzz");
				_localAndStandardDateFormat.Add("yyyyMM");
				_localAndStandardDateFormat.Add("yyyyMMzz00");
				_localAndStandardDateFormat.Add("yyyyMMzzzz");
				_localAndStandardDateFormat.Add("yyyyMMdd");
				_localAndStandardDateFormat.Add("yyyyMMddzz00");
				_localAndStandardDateFormat.Add("yyyyMMddzzzz");
				_localAndStandardDateFormat.Add("yyyyMMddHH");
				_localAndStandardDateFormat.Add("yyyyMMddHHzz00");
				_localAndStandardDateFormat.Add("yyyyMMddHHzzzz");
				_localAndStandardDateFormat.Add("yyyyMMddHHmm");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmzz00");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmzzzz");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmss");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmsszz00");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmsszzzz");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmss.FFFFFFF");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmss.FFFFFFFzz00");
				_localAndStandardDateFormat.Add("yyyyMMddHHmmss.FFFFFFFzzzz");
				// Time-only layouts are included here though they never appear in
				// KnownDateTimeFormats, so values holding only a time can be matched by callers
				// that use this set.
				_localAndStandardDateFormat.Add("HHmm");
				_localAndStandardDateFormat.Add("HHmmzz00");
				_localAndStandardDateFormat.Add("HHmmzzzz");
				_localAndStandardDateFormat.Add("HHmmss");
				_localAndStandardDateFormat.Add("HHmmsszz00");
				_localAndStandardDateFormat.Add("HHmmsszzzz");
				_localAndStandardDateFormat.Add("HHmmss.FFFFFFF");
				_localAndStandardDateFormat.Add("HHmmss.FFFFFFFzz00");
				_localAndStandardDateFormat.Add("HHmmss.FFFFFFFzzzz");
				// Repeats an earlier entry; HashSet.Add simply returns false, and the same holds
				// for the repeated HHmmss and HHmm further down.
				_localAndStandardDateFormat.Add("yyyy");
				_localAndStandardDateFormat.Add("yyyy-MM");
				_localAndStandardDateFormat.Add("yyyy-MM-dd");
				// The T between date and time is not a format specifier, so it is matched as a
				// literal character.
				_localAndStandardDateFormat.Add("yyyy-MM-ddTHH:mm:sszzz");
				_localAndStandardDateFormat.Add("HHmmss");
				_localAndStandardDateFormat.Add("HHmm");
				_localAndStandardDateFormat.Add("MM/dd/yyyy HH:mm");
				_localAndStandardDateFormat.Add("MM/dd/yyyy hh:mm");
				_localAndStandardDateFormat.Add("MM/dd/yyyy");
				// Single-letter M, d, h and m accept one or two digits when parsing, so this entry
				// covers values such as 3/4/2024 9:5.
				_localAndStandardDateFormat.Add("M/d/yyyy h:m");
				// A two-digit year is mapped to a full year by the calendar's two-digit-year rule
				// of whichever culture parses with it.
				_localAndStandardDateFormat.Add("MM/dd/yy");

				// Culture-dependent patterns are added last; the sortable and universal sortable
				// patterns are the same for every culture, so they add at most one new entry each.
				_localAndStandardDateFormat.Add(curCulture.ShortDatePattern);
				_localAndStandardDateFormat.Add(curCulture.ShortTimePattern);
				_localAndStandardDateFormat.Add(curCulture.SortableDateTimePattern);
				_localAndStandardDateFormat.Add(curCulture.UniversalSortableDateTimePattern);
				_localAndStandardDateFormat.Add(curCulture.LongDatePattern);
				_localAndStandardDateFormat.Add(curCulture.LongTimePattern);

				// The UI culture can differ from the formatting culture, so its patterns are added
				// as well.
				_localAndStandardDateFormat.Add(uiCurCulture.ShortDatePattern);
				_localAndStandardDateFormat.Add(uiCurCulture.ShortTimePattern);
				_localAndStandardDateFormat.Add(uiCurCulture.SortableDateTimePattern);
				_localAndStandardDateFormat.Add(uiCurCulture.UniversalSortableDateTimePattern);
				_localAndStandardDateFormat.Add(uiCurCulture.LongDatePattern);
				_localAndStandardDateFormat.Add(uiCurCulture.LongTimePattern);
			}
			// The returned set is the shared cache itself, not a copy.
			return _localAndStandardDateFormat;
		}

		/// <summary>
		/// Collects candidate formats for one variable from up to three sources in priority order:
		/// enabled custom entries, then the variable's own input and output formats, then the
		/// cached local-plus-standard set. Either argument may be null. A new HashSet is built on
		/// each call, so the caller may change the result without touching the shared cache.
		/// </summary>
		public static HashSet<string> GetUnstructuredDataDateFormats(this DateTimeVariable dateTimeVariable, UnstructuredDataVariable unstructuredDataVariable) {
			var formats = new HashSet<string>();
			// The null-conditional operator covers both a null unstructuredDataVariable and a
			// missing CustomDateTimeFormat; in either case the method goes on to the other
			// sources.
			if (unstructuredDataVariable?.CustomDateTimeFormat != null) {
				// Only entries flagged Enabled contribute, and identical formats collapse to one
				// entry in the set.
				foreach (var entry in unstructuredDataVariable.CustomDateTimeFormat.Entries.Where(x => x.Enabled)) {
					formats.Add(entry.Format);
				}
				// When this flag is set the method returns only the custom formats, skipping both
				// the variable's formats and the HH removal below, so a custom HH entry survives
				// on this path.
				if (unstructuredDataVariable.CustomDateTimeFormat.OnlyUseCustomEntries) {
					return formats;
				}
			}

			// Input and output formats are both treated as parse candidates; empty or null strings
			// are skipped so they never enter the set.
			if (dateTimeVariable != null) {
				if (!String.IsNullOrEmpty(dateTimeVariable.DateInputFormat)) {
					formats.Add(dateTimeVariable.DateInputFormat);
				}

				if (!String.IsNullOrEmpty(dateTimeVariable.DateOutputFormat)) {
					formats.Add(dateTimeVariable.DateOutputFormat);
				}
			}

			// Sorted longest first before being copied in; the copy goes into a HashSet, so no
			// ordering rule should be assumed for the returned set.
			var localAndStandardDateFormat = GetLocalAndStandardDateFormat().OrderByDescending(x => x.Length);

			// Each format already present from an earlier source is ignored by HashSet.Add, so
			// nothing is duplicated.
			foreach (string format in localAndStandardDateFormat) {
				formats.Add(format);
			}
			// HACK: date formats cannot have hours without minutes
			formats.Remove("HH");
			// These removals apply to formats from every source merged so far, including custom
			// entries and the variable's own formats, but only on the path that did not return
			// early.
			formats.Remove("HHzz00");
			formats.Remove("HHzzzz");

			// The result contains at least the cached local-plus-standard formats whenever the
			// custom-only flag is not set.
			return formats;
		}

		/// <summary>
		/// Parses with an exact source format and writes the result in the destination format;
		/// unlike the TryParse methods it throws rather than returning false, so text that does not
		/// match sourceFormat surfaces as an exception to the caller, and destinationFormat must
		/// not be null because EndsWith is called on it.
		/// </summary>
		public static string ConvertStringDateTime(string dateToConvert, string sourceFormat, string destinationFormat) {
			// Uses the invariant culture for parsing; text without an offset receives the local
			// time zone offset, which then appears in any offset field of the output.
			var dateTime = DateTimeOffset.ParseExact(dateToConvert, sourceFormat, CultureInfo.InvariantCulture);
			// A destination ending in zzzz gets an offset written as four digits with no colon,
			// built by the helper below instead of standard formatting.
			if (destinationFormat.EndsWith("zzzz")) {
				return FormatStringUsingHL7DateTimeOffset(destinationFormat, dateTime);
			} else {
				// No provider is given, so the current thread culture decides month names and the
				// characters substituted for slash and colon in destinationFormat.
				return dateTime.ToString(destinationFormat);
			}
		}

		#region Private helpers
		/// <summary>
		/// Returns true at the first ASCII digit found; only characters 0 to 9 count, so text made
		/// only of letters and punctuation returns false.
		/// </summary>
		private static bool ContainsDigits(string value) {
			foreach (Char theChar in value) {
				// Stops scanning at the first hit, so a long value with a digit near the start
				// costs only a few lookups.
				if (Digits.ContainsKey(theChar)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writes the offset as sign, two-digit hours and two-digit minutes with no colon: an
		/// offset of +05:30 becomes +05 from zz followed by 30, giving +0530.
		/// </summary>
		private static String FormatStringUsingHL7DateTimeOffset(String destinationFormat, DateTimeOffset initialDate) {
			// make sure use the minutes according to the hl7 format (2 digits)
			var offsetMinutes = String.Format("{0:00}", Math.Abs(initialDate.Offset.Minutes));
			// Every zzzz in the format becomes zz, so each one prints only the signed hours, and
			// the minutes are appended once at the very end; Math.Abs keeps the sign off the
			// minutes, so -03:30 gives -03 then 30, that is -0330, and ToString again uses the
			// current culture.
			return initialDate.ToString(destinationFormat.Replace("zzzz", "zz")) + offsetMinutes;
		}
		#endregion

	}
}
