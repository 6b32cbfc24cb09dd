/*
 * Builds the inside of a composite format item from an index, an optional alignment and an
 * optional format string.
 */
namespace Almevan.Shared
{
	public class FormatArgument
	{
		#region Constructors
		public FormatArgument()
		{
			this.Format = string.Empty;
		}

		public FormatArgument(int index, int alignment, string format) : this()
		{
			this.Index = index;
			this.Alignment = alignment;
			this.Format = format;
		}
		#endregion

		#region Properties
		public int Index { get; set; }

		public int Alignment { get; set; }

		public string Format { get; set; }

		public bool ContainsAlignment
		{
			get { return this.Alignment != 0; }
		}

		public bool ContainsFormat
		{
			get { return !string.IsNullOrEmpty(this.Format); }
		}

		/// <summary>
		/// Example: index 2, alignment -5 and format "N2" give "2,-5:N2"; alignment 0 and a null or
		/// empty format give just "2".
		/// </summary>
		public string Value
		{
			get
			{
				string result = this.Index.ToString();

				if (this.ContainsAlignment)
				{
					result += "," + this.Alignment;
				}

				if (this.ContainsFormat)
				{
					result += ":" + this.Format;
				}

				return result;
			}
		}
		#endregion
	}
}
