/*
 * Entry point of the test tool. It stores the arguments and program code in the shared context,
 * registers the HL7 providers, initializes shared services and runs the main form built by the
 * navigation manager. After the form closes it reports the quit and starts the temporary library
 * cleaner. Any exception is logged, sent to the server and shown as a fatal error with this tool's
 * own title text.
 */
using System;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Test
{
    static class Program
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The main entry point of the Test tool: a scenario suite given on the command line is opened,
        /// otherwise a new suite is created.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                log.InfoFormat(ApplicationCode.Test.ToString());
                Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = args;
                Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Test;

                ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
                Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag));
                Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
                TableLibraryProvider.AddProvider(DocumentPackageType.HL7, Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.GetTableLibrary);
                ApplicationInitializer.Initialize();

                // ShowMain only builds the form; Application.Run shows it and processes messages
                // until it closes.
                Application.Run(NavigationManager.Instance.ShowMain());

                ServerAdapter.Adapter.Instance.ReportApplicationQuit();
                LibraryUtil.StartTempLibraryCleaner();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                ErrorUtil.SendErrorToServer(ex);

                // Resources here resolves to the test tool's own resource class, whose manager is
                // created on first use and cached.
                string title = ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlFatalError");
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, ex.Message, ex));
            }
        }
    }
}
