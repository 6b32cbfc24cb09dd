using System;

namespace Almevan.Shared
{
    /// <summary>
    /// An error to show to the user: a title and a message, with the exception behind it.
    /// </summary>
    public class GenericException : Exception
    {
        public GenericException(string message)
            : base(message)
        {
        }

        public GenericException(string title, string message)
            : base(message)
        {
            Title = title;
        }

        public GenericException(string title, string message, Exception innerException)
            : base(message, innerException)
        {
            Title = title;
        }

        public string Title { get; private set; }
    }
}
