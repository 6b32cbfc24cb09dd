/*
 * Starts the updater: logs the command line, stores the arguments in the shared
 * ApplicationContext, sets its ApplicationCode from the first argument, then runs
 * Updater.CheckForUpdate. Any exception is logged by ErrorUtil and Main returns normally.
 */
using System;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.ApplicationUpdater
{
    static class Program
    {
        #region Main() - Work Action
        /// <summary>
        /// The main entry point for the application: ApplicationUpdater.exe &lt;appCode&gt; &lt;version&gt; [&lt;force&gt;].
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                Program.log.InfoFormat("ApplicationUpdater {0}", string.Join(" ", args));

                Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = args;

                ApplicationCode applicationCode;
                // A missing or unparsable first argument leaves the context's ApplicationCode as
                // it was, and the update check runs anyway.
                if (args.Length > 0 && Enum.TryParse(args[0], out applicationCode))
                {
                    Almevan.Shared.ApplicationContext.Instance.ApplicationCode = applicationCode;
                }

                Updater.CheckForUpdate();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }
        #endregion

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
