/*
 * Menu entry that also carries an integer start and length for a link area.
 */
namespace Almevan.Shared.Entity
{
	public class LinkMenuEntry : MenuEntry
	{
		public int LinkAreaStart { get; set; }
		public int LinkAreaLength { get; set; }
	}
}
