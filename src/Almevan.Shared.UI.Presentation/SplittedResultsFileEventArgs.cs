/*
 * Event data carrying a SplittedResultsFileModel, exposed under the property name SplitResult. It
 * can be given to the constructor or assigned later and stays null after the parameterless
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;

namespace Almevan.Shared.UI.Presentation
{
    //to let resharper supress a warning
#pragma warning disable 1591
    [SuppressMessage("ReSharper", "InheritdocConsiderUsage")]
    public class SplittedResultsFileEventArgs : System.EventArgs
    {
        public SplittedResultsFileEventArgs()
        {
        }

        public SplittedResultsFileEventArgs(SplittedResultsFileModel splitResult)
            : base()
        {
            SplitResult = splitResult;
        }

        public SplittedResultsFileModel SplitResult { get; set; }
    }
#pragma warning restore 1591
}
