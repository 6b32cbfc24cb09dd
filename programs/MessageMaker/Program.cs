/*
 * Entry point of the message generator program. It stores the arguments and program code in the
 * shared context, registers the HL7 providers, initializes shared services and runs the main form.
 * After the form closes it reports the quit to the server and starts the temporary library
 * cleaner. An exception anywhere is logged, sent to the server and shown as a fatal error, with
 * its title taken from the shared resources.
 */
using System;
using System.Windows.Forms;
using Almevan.MessageMaker.Presentation;
using Almevan.ServerAdapter;
using Almevan.Shared;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.MessageMaker
{
    static class Program
    {
        #region Main() - Work Action
        /// <summary>
        /// The main entry point for the application: Almevan.MessageMaker.exe [rules file].
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                // The enum name of the program code is written to the log as the first entry of
                // the run.
                Program.log.InfoFormat(ApplicationCode.MessageMaker.ToString());

                Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = args;
                Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.MessageMaker;

                DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
                Almevan.Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag));
                Almevan.Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
                TableLibraryProvider.AddProvider(DocumentPackageType.HL7, Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.GetTableLibrary);
                ApplicationInitializer.Initialize();

                // Blocks until the window closes; the quit report and the cleaner below are
                // skipped when an exception is thrown.
                Application.Run(new Main(new MainPresenter()));

                Adapter.Instance.ReportApplicationQuit();
                LibraryUtil.StartTempLibraryCleaner();
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                ErrorUtil.SendErrorToServer(ex);

                string title = ResourceUtil.GetResource(Almevan.Shared.Resources.Resource.ResourceManager, "ttlFatalError");
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, ex.Message, ex));
            }
        }
        #endregion

        /// <summary>
        /// Although declared after Main, this static field is initialized before Main runs, so the
        /// first log call can use it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
