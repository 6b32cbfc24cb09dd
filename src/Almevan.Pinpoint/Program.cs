/*
 * Application entry point. It records the start arguments and application code in the shared
 * context, registers the HL7 implementations with three provider registries, runs shared
 * initialization, and then runs the main window until it closes. Only after a normal exit is the
 * quit reported to the server and the temporary library cleaner started; any exception instead
 * ends in logging, a server report and a fatal error message.
 */
using Almevan.Pinpoint.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Windows.Forms;

namespace Almevan.Pinpoint
{
    static class Program
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Windows Forms requires a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                log.InfoFormat(ApplicationCode.Pinpoint.ToString());
                // Context values are set before the providers and ApplicationInitializer so that
                // both can read them.
                Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = args;
                Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Pinpoint;

                // Each registry maps the HL7 package type to the type that implements it.
                ServerAdapter.DocumentLibraryUtilProvider.AddProvider(Almevan.Shared.DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
                Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(Almevan.Shared.DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag));
                Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(Almevan.Shared.DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
                ApplicationInitializer.Initialize();

                // Blocks until the main window closes.
                Application.Run(NavigationManager.Instance.ShowMain());

                ServerAdapter.Adapter.Instance.ReportApplicationQuit();
                LibraryUtil.StartTempLibraryCleaner();
            }
            catch (OutOfMemoryException oex)
            {
                ErrorUtil.LogError(oex);
                ErrorUtil.SendErrorToServer(oex);

                string message = ResourceUtil.GetResource(
                   Resources.Resource.ResourceManager, "lblOutOfMemoryError");
                string title = ResourceUtil.GetResource(
                   Resources.Resource.ResourceManager, "ttlFatalError");
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, message, oex));
            }
            catch (AccessViolationException aex)
            {
                ErrorUtil.LogError(aex);
                ErrorUtil.SendErrorToServer(aex);

                string message = ResourceUtil.GetResource(
                   Resources.Resource.ResourceManager, "lblOutOfMemoryError");
                string title = ResourceUtil.GetResource(
                   Resources.Resource.ResourceManager, "ttlFatalError");
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, message, aex));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                ErrorUtil.SendErrorToServer(ex);

                string title = ResourceUtil.GetResource(
                   Resources.Resource.ResourceManager, "ttlFatalError");
                // The general case shows the exception's own message, since no specific resource
                // text applies.
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, ex.Message, ex));
            }
        }
    }
}
