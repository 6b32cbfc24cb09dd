/*
 * Holds a channel's identifier and display name, filled through the constructor or set afterward
 * through the properties.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
	public class ChannelDefinition
	{
		public ChannelDefinition()
		{ }

		public ChannelDefinition(string id, string name)
		{
			Id = id;
			Name = name;
		}

		public string Id { get; set; }

		public string Name { get; set; }
	}
}
