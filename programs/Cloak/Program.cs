/*
 * Starts the de-identification program. It records the command line and program code in the shared
 * application context, registers the HL7 implementations with each provider registry, initializes
 * shared services and runs the main form until it closes. After a normal exit it reports the quit
 * to the server and starts the temporary library cleaner. Any exception instead is logged, sent to
 * the server and shown as a fatal error.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Almevan.Cloak.Presentation;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;

namespace Almevan.Cloak
{
    static class Program
    {
        /// <summary>
        /// GetCurrentMethod inside a static initializer is the type initializer, so DeclaringType
        /// is Program and the logger is named after this class.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Texts of the program (Resources/Almevan.Cloak.Resources.Resource.resx).
        /// </summary>
        internal static readonly ResourceManager ResourceManager = new ResourceManager("Almevan.Cloak.Resources.Resource", typeof(Program).Assembly);

        /// <summary>
        /// The main entry point of Cloak, the HL7 de-identification program.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                log.InfoFormat(ApplicationCode.Cloak.ToString());
                Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = args;
                Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Cloak;

                // Each registry maps the HL7 package type to its implementation. These
                // registrations run before Initialize and before the main form and its presenters
                // are created.
                ServerAdapter.DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.ServerAdapter.HL7.DocumentLibraryHL7Util));
                LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.SpecificationTreeTag));
                DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Almevan.Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));
                TableLibraryProvider.AddProvider(DocumentPackageType.HL7, Almevan.Shared.HL7.Util.SpecificationDefinitionUtil.GetTableLibrary);
                ApplicationInitializer.Initialize();

                // Run blocks until the main form closes, so the quit report and the cleaner below
                // run only on a normal exit, not after an exception.
                Application.Run(new Main(new MainPresenter()));

                ServerAdapter.Adapter.Instance.ReportApplicationQuit();
                LibraryUtil.StartTempLibraryCleaner();
            }
            catch (OutOfMemoryException oex)
            {
                // Out-of-memory is caught ahead of the general handler and shows a fixed resource
                // text instead of the exception's own message.
                ErrorUtil.LogError(oex);
                ErrorUtil.SendErrorToServer(oex);

                string message = ResourceUtil.GetResource(ResourceManager, "lblOutOfMemoryError");
                string title = ResourceUtil.GetResource(ResourceManager, "ttlFatalError");
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, message, oex));
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
                ErrorUtil.SendErrorToServer(ex);

                string title = ResourceUtil.GetResource(ResourceManager, "ttlFatalError");
                MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.FatalError, title, ex.Message, ex));
            }
        }
    }
}
