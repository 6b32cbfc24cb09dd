/*
 * Holds default settings: a loop quantity of "1" kept as text, and an execution percentage of 100.
 */
using Almevan.Shared;
using System.Linq.Expressions;

namespace Almevan.Test.BusinessObject
{
    public static class IConfigurationDetailUtil
    {
        #region Consts

        /// <summary>
        /// These are static fields, not constants, so any assignment changes the value for every
        /// later reader.
        /// </summary>
        public static string LOOP_QUANTITY_DEFAULT_VALUE = "1";

        public static int PERCENT_TO_EXECUTE_DEFAULT_VALUE = 100;

        #endregion
    }
}
