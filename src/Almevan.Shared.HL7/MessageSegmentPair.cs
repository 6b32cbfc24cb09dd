using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
  /// <summary>
  /// Message Segment Object.
  /// This class is used to store additional information about Parent message.
  /// </summary>
  public class MessageSegmentPair
  {
    /// <summary>
    /// Non-parameter constructor.
    /// </summary>
    public MessageSegmentPair()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="message">Parent message object.</param>
    /// <param name="segment">Message segment.</param>
    public MessageSegmentPair(Message.Message message, Message.Segment segment)
    {
      Message = message;
      Segment = segment;
    }

    /// <summary>
    /// Parent message object.
    /// </summary>
    public Message.Message Message { get; set; }

    /// <summary>
    /// Message segment.
    /// </summary>
    public Message.Segment Segment { get; set; }

    /// <summary>
    /// Extracts messages segments from message object list.
    /// </summary>
    /// <param name="messageList">List of messages with parsed segments list</param>
    /// <returns>Dictionary of segment names and all segments of that name with their parent messages</returns>
    public static Dictionary<string, List<MessageSegmentPair>> ExtractSegmentFromMessage(List<Message.Message> messageList)
    {
      Dictionary<string, List<MessageSegmentPair>> segments = new Dictionary<string, List<MessageSegmentPair>>();
      if (messageList != null && messageList.Count > 0)
      {
        var segmentData = messageList.SelectMany(m => m.Segments, (m, s) => new MessageSegmentPair(m, s)).ToLookup(p => p.Segment.Name, p => p);
        foreach (var segmentQuery in segmentData)
        {
          segments[segmentQuery.Key] = segmentQuery.ToList();
        }
      }

      if (segments.Count > 0)
      {
        segments = segments.OrderBy(s => s.Key).ToDictionary(p => p.Key, p => p.Value);
      }

      return segments;
    }

    /// <summary>
    /// Get maximum field quantity from segment list.
    /// </summary>
    /// <param name="segmentList">List of segments with their parent messages.</param>
    /// <returns>Maximum field number</returns>
    public static int GetMaximumFieldQuantity(List<MessageSegmentPair> segmentList)
    {
      int maximumFieldNumber = 0;

      if (segmentList != null)
      {
        foreach (MessageSegmentPair segmentPair in segmentList)
        {
          if (segmentPair.Segment.Fields != null)
          {
            maximumFieldNumber = System.Math.Max(segmentPair.Segment.Fields.Select(f => new { field = f, position = f.Position }).OrderByDescending(a => a.position).Select(x => x.position).FirstOrDefault(), maximumFieldNumber);
          }
        }
      }

      return maximumFieldNumber;
    }
  }
}
