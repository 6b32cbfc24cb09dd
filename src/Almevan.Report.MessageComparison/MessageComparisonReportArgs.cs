/*
 * Carries the settings and the results of one message comparison report: report filename, comment,
 * reference and compared data connections, configuration and specification, plus the collections
 * filled as comparison proceeds. Every collection and the statistics object is created on its
 * first read and has no setter, so callers add to the returned instance and a read never yields
 * null.
 */
using System.Collections.Generic;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Report.MessageComparison
{
	public class MessageComparisonReportArgs
	{
		/// <summary>
		/// These stay null until their property is first read; code inside the class should go
		/// through the properties rather than these fields.
		/// </summary>
		private List<string> _referenceFilenames;
		private List<string> _comparedFilenames;
		private List<MessageComparisonReportEntry> _differences;
		private List<string> _leftUnmatchedMessages;
		private List<string> _rightUnmatchedMessages;
		private MessageComparisonStatistics _statistics;

		public string ReportFilename { get; set; }

		public string Comment { get; set; }

		public DataAccessConnection ReferenceDataAccessConnection { get; set; }

		public DataAccessConnection ComparedDataAccessConnection { get; set; }

		public MessageComparisonConfiguration Configuration { get; set; }

		public SpecificationDefinition SpecificationDefinition { get; set; }

		/// <summary>
		/// Repeated reads return the same list, so items added by one caller are seen by all.
		/// </summary>
		public List<string> ReferenceFilenames
		{
			get
			{
				if (_referenceFilenames == null)
				{
					_referenceFilenames = new List<string>();
				}

				return _referenceFilenames;
			}
		}

		public List<string> ComparedFilenames
		{
			get
			{
				if (_comparedFilenames == null)
				{
					_comparedFilenames = new List<string>();
				}

				return _comparedFilenames;
			}
		}

		public List<MessageComparisonReportEntry> Differences
		{
			get
			{
				if (_differences == null)
				{
					_differences = new List<MessageComparisonReportEntry>();
				}

				return _differences;
			}
		}

		public List<string> LeftUnmatchedMessageIdentifiers
		{
			get
			{
				if (_leftUnmatchedMessages == null)
				{
					_leftUnmatchedMessages = new List<string>();
				}

				return _leftUnmatchedMessages;
			}
		}

		public List<string> RightUnmatchedMessageIdentifiers
		{
			get
			{
				if (_rightUnmatchedMessages == null)
				{
					_rightUnmatchedMessages = new List<string>();
				}

				return _rightUnmatchedMessages;
			}
		}

		/// <summary>
		/// Unlike the collections, this has no default and is null unless assigned.
		/// </summary>
		public LimitReachedArguments LimitReachedArguments { get; set; }

		/// <summary>
		/// Statistics are created lazily like the lists, so counters accumulate on one shared
		/// instance.
		/// </summary>
		public MessageComparisonStatistics Statistics
		{
			get
			{
				if (_statistics == null)
				{
					_statistics = new MessageComparisonStatistics();
				}

				return _statistics;
			}
		}
	}
}
