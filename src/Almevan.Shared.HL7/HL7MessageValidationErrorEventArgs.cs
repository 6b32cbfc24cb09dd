using System;
using System.Runtime.Serialization;
using Almevan.Shared.HL7.Message;

namespace Almevan.Shared.HL7
{
	public static class ValidationErrorTypeUtil 
	{
		public static string GetDisplayName(this ValidationErrorType validationErrorType)
		{
			return Shared.Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, $"lblValidationErrorType_{validationErrorType}");
		}
	}

	public class HL7MessageValidationErrorEventArgs : EventArgs
	{
		#region Constructors(4)

		/// <summary>
		/// Initializes a new instance of the <see cref="HL7MessageValidationErrorEventArgs"/> class.
		/// </summary>
		public HL7MessageValidationErrorEventArgs()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HL7MessageValidationErrorEventArgs"/> class.
		/// </summary>
		/// <param name="type">The type of the error</param>
		/// <param name="summary">A summary of the error</param>
		/// <param name="error">The error description</param>
		/// <param name="messageObject">The message where the error was found</param>
		/// <param name="currentElementType">The type of the element (Segment, Field, Component or Subcomponent where the error was found</param>
		/// <param name="currentElement">The element where the error was found</param>
		/// <param name="location">The element position in the original message</param>
		public HL7MessageValidationErrorEventArgs(ValidationErrorType type,
			string summary, string error, Message.Message messageObject, Type currentElementType, object currentElement, HL7MessageValidationErrorLocation location)
		{
			this.Type = type;
			this.Summary = summary;
			this.Error = error;
			this.MessageObject = messageObject;
			this.CurrentElementType = currentElementType;
			this.CurrentElement = currentElement;
			this.Location = location;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HL7MessageValidationErrorEventArgs"/> class.
		/// </summary>
		/// <param name="type">The type of the error.</param>
		/// <param name="summary">A summary of the error.</param>
		/// <param name="error">The error description.</param>
		/// <param name="messageObject">The message where the error was found.</param>
		/// <param name="currentElementType">Type of the current element.</param>
		/// <param name="currentElement">The current element.</param>
		/// <param name="message">The text that contain the error.</param>
		/// <param name="startIndexCharacter">The start index of the text (message error) before the delimiter changes places it in a subcomponent.</param>
		/// <param name="endIndexCharacter">The end index of the text (message error) before the delimiter changes places it in a subcomponent.</param>
		/// <param name="location">The element position in the original message</param>
		public HL7MessageValidationErrorEventArgs(ValidationErrorType type, string summary,
			string error, string message, Message.Message messageObject, Type currentElementType, object currentElement,
			int startIndexCharacter, int endIndexCharacter, HL7MessageValidationErrorLocation location) : this(type, summary, error, messageObject, currentElementType, currentElement, location)
		{
			this.Message = message;
			this.StartIndexCharacter = startIndexCharacter;
			this.EndIndexCharacter = endIndexCharacter;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HL7MessageValidationErrorEventArgs"/> class.
		/// </summary>
		/// <param name="copy">The validation error event arguments to copy</param>
		public HL7MessageValidationErrorEventArgs(HL7MessageValidationErrorEventArgs copy)
		{
			CopyProperties(copy);
		}
		#endregion

		#region Properties(14)

		/// <summary>
		/// Gets or sets Type of Message error
		/// </summary>
		/// <value>The message object error type.</value>
		[DataMember(Name = "Type", Order = 0)]
		public ValidationErrorType Type { get; set; }

		/// <summary>
		/// Gets or sets the error summary.
		/// </summary>
		/// <value>The error summary.</value>
		[DataMember(Name = "Error", Order = 3)]
		public string Summary { get; set; }
		/// <summary>
		/// Gets or sets the error description.
		/// </summary>
		/// <value>The error description.</value>
		[DataMember(Name = "Error", Order = 5)]
		public string Error { get; set; }

		/// <summary>
		/// Gets or sets the error message if it occured in a message.  This is the current representation of the element within HL7.
		/// </summary>
		/// <value>The error message.</value>
		[DataMember(Name = "Message", Order = 2)]
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets the message object that contains the error. 
		/// This is the current representation of the element within its container.
		/// </summary>
		/// <value>The message object.</value>
		[DataMember(Name = "MessageObject", Order = 1)]
		public Message.Message MessageObject { get; set; }

		/// <summary>
		/// Gets or sets the type of the element in the message that contains the error. 
		/// This is the current representation of the element within its Container.
		/// </summary>
		/// <value>The type of the current element.</value>
		[DataMember(Name = "ElementType", Order = 2)]
		public Type CurrentElementType { get; set; }

		/// <summary>
		/// Gets or sets the element in the message that contains the error. 
		/// This is the current representation of the element within its Container.
		/// </summary>
		/// <value>The current element.</value>
		[DataMember(Name = "Element", Order = 3)]
		public object CurrentElement { get; set; }

		/// <summary>
		/// Gets or sets the index in MessageError where the text (message error) starts before the delimiter changes places it in a subcomponent.
		/// </summary>
		/// <value>The start index character.</value>
		[DataMember(Name = "StartIndexCharacter", Order = 10)]
		public int StartIndexCharacter { get; set; }

		/// <summary>
		/// Gets or sets the end index of the text (message error) before the delimiter changes places it in a subcomponent.
		/// </summary>
		/// <value>The end index character.</value>
		[DataMember(Name = "EndIndexCharacter", Order = 11)]
		public int EndIndexCharacter { get; set; }

		/// <summary>
		/// Describes the location of the element in the original container.
		/// </summary>
		/// <value>The location of the element.</value>
		[DataMember(Name = "Location", Order = 4)]
		public HL7MessageValidationErrorLocation Location { get; set; }

		/// <summary>
		/// Gets the location/position of this element within its original source.
		/// The notation uses 1 based notation.
		/// </summary>
		/// <value>The position.</value>
		[DataMember(Name = "Position", Order = 7)]
		public string Position
		{
			get { return (Location == null) ? string.Empty : Location.ToString(); }
		}

		/// <summary>
		/// Gets the message code.
		/// </summary>
		public string MessageCode
		{
			get { return MessageObject?.MessageType; }
		}

		/// <summary>
		/// Gets the trigger event.
		/// </summary>
		public string TriggerEvent
		{
			get { return MessageObject?.EventType; }
		}

		/// <summary>
		/// Gets the message control ID.
		/// </summary>
		public string MessageControlId
		{
			get { return MessageObject?.MessageControlID; }
		}
		

		#endregion

		#region Utilities(1)

		/// <summary>
		/// Copies the properties.
		/// </summary>
		/// <param name="copy">The copy.</param>
		private void CopyProperties(HL7MessageValidationErrorEventArgs copy)
		{
			if (copy != null)
			{
				Type = copy.Type;
				Summary = copy.Summary;
				Error = copy.Error;
				Message = copy.Message;
				MessageObject = copy.MessageObject;
				CurrentElementType = copy.CurrentElementType;
				CurrentElement = copy.CurrentElement;
				StartIndexCharacter = copy.StartIndexCharacter;
				EndIndexCharacter = copy.EndIndexCharacter;
				Location = new HL7MessageValidationErrorLocation(copy.Location);
			}
		}

		#endregion
	}
}
