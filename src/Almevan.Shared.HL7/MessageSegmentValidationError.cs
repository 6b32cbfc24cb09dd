/*
 * Describes one validation error for the segments of an HL7 message, checked against a message
 * definition, and provides static filters over a list of such errors. Each constructor fixes the
 * error kind. MinSegment means a required segment or group is missing. PositionSegment means a
 * segment is out of place, or is not in the definition at all. MaxSegment means a segment repeats
 * too often. A position of -1 means that side of the comparison has no place in the message or the
 * definition. The static helpers take the full error list and pick out subsets by which links,
 * pointers and positions are set.
 */
using System.Collections.Generic;
using System.Linq;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;

namespace Almevan.Shared.HL7
{
	public class MessageSegmentValidationError
	{
		#region Constructor

		public MessageSegmentValidationError()
		{
		}

		/// <summary>
		/// Reports a missing segment: the message position is -1 because no occurrence exists, and
		/// the counts are held as strings, expecting "1" but finding "0".
		/// </summary>
		public MessageSegmentValidationError(SegmentLink segmentLink, int expectedPosition)
		{
			this.SegmentLink   = segmentLink;
			this.ExpectedPosition    = expectedPosition;
			this.PositionInMessage   = -1;
			this.ExpectedMin         = "1";
			this.MinInMessage        = "0";
			this.ValidationErrorType = ValidationErrorType.MinSegment;
		}

		/// <summary>
		/// Same missing-element report as the segment constructor, but for a segment group, so
		/// SegmentLink stays null.
		/// </summary>
		public MessageSegmentValidationError(SegmentGroupLink segmentGroupLink, int expectedPosition)
		{
			this.SegmentGroupLink    = segmentGroupLink;
			this.ExpectedPosition    = expectedPosition;
			this.PositionInMessage   = -1;
			this.ExpectedMin         = "1";
			this.MinInMessage        = "0";
			this.ValidationErrorType = ValidationErrorType.MinSegment;
		}

		/// <summary>
		/// With no link set, this records message segments that match nothing in the definition;
		/// GetNewSegmentErrors selects exactly these by their null links.
		/// </summary>
		public MessageSegmentValidationError(List<SegmentPointer> segmentPointers, int positionInMessage)
		{
			this.SegmentPointers     = segmentPointers;
			this.ExpectedPosition    = -1;
			this.PositionInMessage   = positionInMessage;
			this.ValidationErrorType = ValidationErrorType.PositionSegment;
		}

		/// <summary>
		/// A segment that matches a definition link but sits at the wrong place, so both the
		/// expected and the actual position are known; ContainsInvalidPositionError looks for this
		/// shape.
		/// </summary>
		public MessageSegmentValidationError(SegmentLink segmentLink, List<SegmentPointer> segmentPointers, int expectedPosition, int positionInMessage)
		{
			this.SegmentLink         = segmentLink;
			this.SegmentPointers     = segmentPointers;
			this.ExpectedPosition    = expectedPosition;
			this.PositionInMessage   = positionInMessage;
			this.ValidationErrorType = ValidationErrorType.PositionSegment;
		}

		/// <summary>
		/// Records too many repetitions, keeping the maximum counts as the definition's strings;
		/// neither position applies, so both are -1.
		/// </summary>
		public MessageSegmentValidationError(SegmentLink segmentLink, List<SegmentPointer> segmentPointers, string expectedMax, string maxInMessage)
		{
			this.SegmentLink         = segmentLink;
			this.SegmentPointers     = segmentPointers;
			this.ExpectedMax         = expectedMax;
			this.MaxInMessage        = maxInMessage;
			this.PositionInMessage   = -1;
			this.ExpectedPosition    = -1;
			this.ValidationErrorType = ValidationErrorType.MaxSegment;
		}

		#endregion

		#region Properties

		public SegmentGroupLink SegmentGroupLink { get; set; }
		public List<SegmentPointer> SegmentPointers { get; set; }
		public SegmentLink SegmentLink { get; set; }
		public ValidationErrorType ValidationErrorType { get; set; }
		public int ExpectedPosition { get; set; }
		public int PositionInMessage { get; set; }
		public string ExpectedMin { get; set; }
		public string MinInMessage { get; set; }
		public string ExpectedMax { get; set; }
		public string MaxInMessage { get; set; }

		public SegmentValidationPair PreviousValidSegment { get; set; }
		public SegmentValidationPair NextValidSegment { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Finds the first error whose pointer list holds the given segment pointer, matched with
		/// List.Contains; null inputs or no match give null.
		/// </summary>
		public static MessageSegmentValidationError GetErrorBySegment(List<MessageSegmentValidationError> messageSegmentErrors, SegmentPointer segmentPointer)
		{
			if (messageSegmentErrors != null && segmentPointer != null)
			{
				return messageSegmentErrors.Where(e =>
					e.SegmentPointers != null && e.SegmentPointers.Contains(segmentPointer)).FirstOrDefault();
			}
			return null;
		}

		public static void SetPreviousAndNextValidSegments(List<MessageSegmentValidationError> messageSegmentErrors, List<SegmentValidationPair> validSegments, List<SegmentPointer> segmentPointers)
		{
			if (messageSegmentErrors != null && validSegments != null)
			{
				foreach (var error in messageSegmentErrors)
				{
					switch (error.ValidationErrorType)
					{
						case ValidationErrorType.MinSegment:
							var link = error.SegmentLink;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Keeps only errors with no matched occurrences, that is absent elements, whose segment or
		/// group link has usage R, so missing optional elements are not reported; null inputs give
		/// an empty list.
		/// </summary>
		public static List<MessageSegmentValidationError> GetOptionalityErrors(List<MessageSegmentValidationError> messageSegmentErrors, MessageDefinition messageDefinition, List<SegmentPointer> segmentPointers)
		{
			if (messageSegmentErrors != null && messageDefinition != null)
			{
				return messageSegmentErrors.Where(s => (s.SegmentPointers == null || s.SegmentPointers.Count == 0) &&
				                                       ((s.SegmentLink != null && s.SegmentLink.Usage == Specification.UsageType.R) ||
				                                        (s.SegmentGroupLink != null && s.SegmentGroupLink.Usage == UsageType.R))).ToList();
			}
			return new List<MessageSegmentValidationError>();
		}

		/// <summary>
		/// Selects MaxSegment errors for a link whose Max is exactly "1" and that has more than one
		/// occurrence; for example, two occurrences of a non-repeatable segment qualify, while a
		/// link with Max "2" does not.
		/// </summary>
		public static List<MessageSegmentValidationError> GetRepeatabilityErrors(List<MessageSegmentValidationError> messageSegmentErrors)
		{
			if (messageSegmentErrors != null)
			{
				return messageSegmentErrors.Where(s =>
				                                  	s.SegmentPointers != null && s.SegmentPointers.Count > 1 &&
				                                  	s.ValidationErrorType == ValidationErrorType.MaxSegment &&
				                                  	s.SegmentLink != null &&
				                                  	s.SegmentLink.Max == "1").ToList();
			}
			return new List<MessageSegmentValidationError>();
		}

		/// <summary>
		/// Keeps errors with neither link but with occurrences whose position falls within the
		/// pointer list, sorted by position; for example, positions 5, 2 and 9 with 8 pointers
		/// yield 2, then 5.
		/// </summary>
		public static List<MessageSegmentValidationError> GetNewSegmentErrors(List<MessageSegmentValidationError> messageSegmentErrors, List<SegmentPointer> segmentPointers)
		{
			if (messageSegmentErrors != null)
			{
				return messageSegmentErrors.Where(s =>
				                                   s.SegmentLink == null && s.SegmentGroupLink == null && s.SegmentPointers != null && s.SegmentPointers.Count > 0 &&
				                                   s.PositionInMessage >= 0 && s.PositionInMessage < segmentPointers.Count).
				                            OrderBy(s => s.PositionInMessage).
				                            ToList();
			}
			return new List<MessageSegmentValidationError>();
		}

		/// <summary>
		/// True when any PositionSegment error has a link, at least one occurrence and a
		/// non-negative position; missing-element errors, whose position is -1, never count.
		/// </summary>
		public static bool ContainsInvalidPositionError(List<MessageSegmentValidationError> messageSegmentErrors)
		{
			if (messageSegmentErrors != null)
			{
				return messageSegmentErrors.Where(s =>
				                           	(s.SegmentLink != null || s.SegmentGroupLink != null) &&
				                           	(s.SegmentPointers != null && s.SegmentPointers.Count > 0 && s.PositionInMessage >= 0) &&
				                           	s.ValidationErrorType == ValidationErrorType.PositionSegment).
				                    Any();
			}
			return false;
		}

		#endregion
	}

}
