/*
 * Entry point that hands all command-line arguments to a new CloakConsole's Process method.
 */
namespace Almevan.Cloak.Console
{
    public class Program
    {
        public static void Main(string[] args)
        {
            new CloakConsole().Process(args);
        }
    }
}
