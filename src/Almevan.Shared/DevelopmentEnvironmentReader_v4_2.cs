using Almevan.Shared.Util;
using System.Xml;
using Almevan.Shared.Entity;

namespace Almevan.Shared
{
	/// <summary>
	/// Represents a development environment reader implementation (v4.2).
	/// </summary>
	public class DevelopmentEnvironmentReader_v4_2 : IDevelopmentEnvironmentReader
	{
		#region Constantes
		/// <summary>
		/// Name of the attribute <see cref="DevelopmentEnvironment.Id"/> in the XML markup.
		/// </summary>
		public const string XML_ATTRIBUTE_ID = "Id";
		/// <summary>
		/// Name of the attribute <see cref="DevelopmentEnvironment.Name"/> in the XML markup.
		/// </summary>
		public const string XML_ATTRIBUTE_NAME = "Name";
		/// <summary>
		/// Name of the attribute <see cref="DevelopmentEnvironment.Description"/> in the XML markup.
		/// </summary>
		public const string XML_ATTRIBUTE_DESCRIPTION = "Description";
		#endregion

		#region Implements IDevelopmentEnvironment
		/// <summary>
		/// Reads a development environment from the <see cref="XmlReader"/> object.
		/// </summary>
		/// <param name="reader">The XML reader.</param>
		/// <returns>Development environment.</returns>
		public DevelopmentEnvironment ReadDevelopmentEnvironment(XmlReader reader)
		{
			DevelopmentEnvironment environment = new DevelopmentEnvironment();
			if (reader.MoveToContent() == XmlNodeType.Element)
			{
				#region Variables
				bool isEmptyElement = reader.IsEmptyElement;
				#endregion Variables

				#region Identification
				environment.Id = reader[XML_ATTRIBUTE_ID];
				environment.Name = reader[XML_ATTRIBUTE_NAME];
				environment.Description = reader[XML_ATTRIBUTE_DESCRIPTION];
				#endregion Identification

				#region Content
				reader.ReadStartElement();
				if (!isEmptyElement)
				{
					while (reader.MoveToContent() == XmlNodeType.Element)
					{
						reader.Skip();
					}
					reader.ReadEndElement();
				}
				#endregion Content
			}

			return environment;
		}
		#endregion Implements IDevelopmentEnvironment
	}
}
