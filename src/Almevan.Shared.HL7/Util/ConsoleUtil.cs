using System;

namespace Almevan.Shared.HL7.Util
{
    /// <summary>
    /// Output of the console programs: errors and warnings stand out in colour.
    /// </summary>
    public static class ConsoleUtil
    {
        /// <summary>
        /// Writes an error on the error output, in red.
        /// </summary>
        public static void WriteError(string message)
        {
            Write(Console.Error, ConsoleColor.Red, message);
        }

        /// <summary>
        /// Writes a warning on the standard output, in yellow.
        /// </summary>
        public static void WriteWarn(string message)
        {
            Write(Console.Out, ConsoleColor.Yellow, message);
        }

        private static void Write(System.IO.TextWriter writer, ConsoleColor color, string message)
        {
            ConsoleColor previousColor = Console.ForegroundColor;
            Console.ForegroundColor = color;
            try
            {
                writer.WriteLine(message);
            }
            finally
            {
                Console.ForegroundColor = previousColor;
            }
        }
    }
}
