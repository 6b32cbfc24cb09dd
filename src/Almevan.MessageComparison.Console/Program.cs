/*
 * Starts the console tool by passing every command-line argument to
 * MessageComparisonConsole.Process.
 */
namespace Almevan.MessageComparison.Console
{
    public class Program
    {
        public static void Main(string[] args)
        {
            new MessageComparisonConsole().Process(args);
        }
    }
}
