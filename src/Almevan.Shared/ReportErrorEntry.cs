/*
 * Holds one reported error: the method, line, column and IL offset where it occurred, plus its
 * message and stack trace.
 */
using Almevan.Shared.Util;
namespace Almevan.Shared
{
    public class ReportErrorEntry
    {

        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public ReportErrorEntry()
        {
        }
        /// <summary>
        /// Stores the values as given with no checks; the parameterless constructor leaves the
        /// strings null and the positions zero.
        /// </summary>
        public ReportErrorEntry(string methodName, int lineId, int columnId, int ilOffset, string message, string stackTrace)
            : this()
        {
            MethodName = methodName;
            LineId = lineId;
            ColumnId = columnId;
            ILOffset = ilOffset;
            Message = message;
            StackTrace = stackTrace;
        }

        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public string MethodName { get; set; }
        public int LineId { get; set; }
        public int ColumnId { get; set; }
        public int ILOffset { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }

        #endregion Properties

    }
}
