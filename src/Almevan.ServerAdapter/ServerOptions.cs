/*
 * Two switches, both false by default, that say whether creating users and creating libraries is
 * allowed.
 */
namespace Almevan.ServerAdapter
{
    public class ServerOptions
    {
        public bool UserCreationAllowed { get; set; }
        public bool LibraryCreationAllowed { get; set; }
    }
}
