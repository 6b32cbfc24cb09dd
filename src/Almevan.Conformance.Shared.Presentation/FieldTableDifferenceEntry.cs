namespace Almevan.Conformance.Shared.Presentation
{
    public class FieldTableDifferenceEntry
    {
		#region Constructors

		public FieldTableDifferenceEntry(string value)
		{
			Value = value;
		}

		#endregion

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The field value.</value>
		public string Value { get; set; }
    }
}
