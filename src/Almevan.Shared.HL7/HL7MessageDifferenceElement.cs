namespace Almevan.Shared.HL7
{
    using Almevan.Shared.HL7.Message;
    using System;

    /// <summary>
    /// HL7 message difference element.
    /// </summary>
    public class HL7MessageDifferenceElement
    {
        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifferenceElement"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        public HL7MessageDifferenceElement(Message.Message message)
        {
            this.Message = message;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifferenceElement"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="segment">Segment.</param>
        public HL7MessageDifferenceElement(Message.Message message, Segment segment) : this(message)
        {
            this.Segment = segment;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifferenceElement"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="segment">Segment.</param>
        /// <param name="field">Field.</param>
        public HL7MessageDifferenceElement(Message.Message message, Segment segment, Field field) : this(message, segment)
        {
            this.Field = field;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifferenceElement"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="segment">Segment.</param>
        /// <param name="field">Field.</param>
        /// <param name="component">Component.</param>
        public HL7MessageDifferenceElement(Message.Message message, Segment segment, Field field, Component component) : this(message, segment, field)
        {
            this.Component = component;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HL7MessageDifferenceElement"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="segment">Segment.</param>
        /// <param name="field">Field.</param>
        /// <param name="component">Component.</param>
        /// <param name="subComponent">SubComponent.</param>
        public HL7MessageDifferenceElement(Message.Message message, Segment segment, Field field, Component component, SubComponent subComponent) : this(message, segment, field, component)
        {
            this.SubComponent = subComponent;
        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets message.
        /// </summary>
        public Message.Message Message { get; set; }

        /// <summary>
        /// Gets or sets segment.
        /// </summary>
        public Segment Segment { get; set; }

        /// <summary>
        /// Gets or sets field.
        /// </summary>
        public Field Field { get; set; }

        /// <summary>
        /// Gets or sets component.
        /// </summary>
        public Component Component { get; set; }

        /// <summary>
        /// Gets or sets sub component.
        /// </summary>
        public SubComponent SubComponent { get; set; }

        /// <summary>
        /// Gets element instance.
        /// </summary>
        public Object Element
        {
            get 
            {
                if (this.SubComponent != null)
                {
                    return this.SubComponent;
                }
                if (this.Component != null)
                {
                    return this.Component;
                }
                if (this.Field != null)
                {
                    return this.Field;
                }
                if (this.Segment != null)
                {
                    return this.Segment;
                }
                return this.Message;
            }
        }

        /// <summary>
        /// Gets element value.
        /// </summary>
        public String Value
        {
            get
            {
                if (this.SubComponent != null)
                {
                    return this.SubComponent.Value;
                }
                if (this.Component != null)
                {
                    if (this.Component.HasChildren)
                    {
                        return this.Component.SubComponents[0].Value;
                    }
                    return this.Component.Value;
                }
                if (this.Field != null)
                {
                    if (this.Field.HasChildren)
                    {
                        if (this.Field.Components[0].HasChildren)
                        {
                            return this.Field.Components[0].SubComponents[0].Value;
                        }
                        return this.Field.Components[0].Value;
                    }
                    return this.Field.Value;
                }
                return String.Empty;
            }
        }
        #endregion

        #region methods

        /// <summary>
        /// Get element value for a given element position.
        /// </summary>
        /// <param name="otherElementPosition">Position.</param>
        /// <returns>Value.</returns>
        public String GetElementValue(HL7MessageDifferencePosition otherElementPosition)
        {
            if (otherElementPosition != null)
            {
                if (this.SubComponent != null)
                {
                    return this.SubComponent.Value;
                }
                else if (this.Component != null && otherElementPosition.IsSubComponentNullOrFirst)
                {
                    if (this.Component.HasChildren)
                    {
                        return HL7MessageWriter.WriteComponent(this.Component, this.Message.CharacterEncoding);
                    }
                    return this.Component.Value;
                }
                else if (this.Field != null && otherElementPosition.IsComponentNullOrFirst && otherElementPosition.IsSubComponentNullOrFirst)
                {
                    if (this.Field.HasChildren)
                    {
                        return HL7MessageWriter.WriteField(this.Field, this.Message.FieldDelimiter, this.Message.CharacterEncoding);
                    }
                    return this.Field.Value;
                }
            }
            return String.Empty;
        }
        #endregion
    }
}
