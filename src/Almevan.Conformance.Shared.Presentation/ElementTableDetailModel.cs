using Almevan.Shared.HL7.Specification;

namespace Almevan.Conformance.Shared.Presentation
{
    public class ElementTableDetailModel
    {
		/// <summary>
		/// Gets or sets the specification definition.
		/// </summary>
		/// <value>The specification definition.</value>
		public SpecificationDefinition SpecificationDefinition { get; set; }

		/// <summary>
		/// Gets or sets the value indicating whether this IsReadOnly.
		/// </summary>
		/// <value>The value indicating whether IsReadOnly.</value>
		public bool IsReadOnly { get; set; }

		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The table identifier.</value>
		public string TableId { get; set; }

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		/// <value>The message.</value>
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets the segment.
		/// </summary>
		/// <value>The segment.</value>
		public string Segment { get; set; }

		/// <summary>
		/// Gets or sets the field.
		/// </summary>
		/// <value>The field.</value>
		public int Field { get; set; }

		/// <summary>
		/// Gets or sets the component.
		/// </summary>
		/// <value>The component.</value>
		public int? Component { get; set; }

		/// <summary>
		/// Gets or sets the sub-component.
		/// </summary>
		/// <value>The sub-component.</value>
		public int? SubComponent { get; set; }
    }
}
