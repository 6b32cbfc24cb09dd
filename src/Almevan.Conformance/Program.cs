/*
 * Starts the conformance editor as a single running instance, identified by a fixed Guid. The
 * first instance listens for arguments from later launches and stores its own arguments and
 * application code in ApplicationContext. It then registers the HL7 handlers and initializes the
 * application before running the main window. Once that window closes, it reports the quit and
 * starts the temporary library cleaner. A later launch only forwards its arguments to the first
 * instance. Failures are logged and sent to the server, and inner failures are also shown in an
 * error message.
 */
using Almevan.Conformance.Resources;
using Almevan.Conformance.Shared;
using Almevan.Conformance.Shared.Presentation;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.Adapter;
using ApplicationContext = Almevan.Shared.ApplicationContext;
using Almevan.Shared;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Linq;
using System.Windows.Forms;
using log4net;
using System.Reflection;

namespace Almevan.Conformance
{
    static class Program
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Assigned just before the message loop starts. The arguments handler reads it and ignores
        /// arguments while it is still null.
        /// </summary>
        private static Main form;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            try
            {
                using (var singleInstance = new SingleInstance(new Guid("{D4448283-BC1F-4440-9F63-D6267C409541}")))
                {
                    if (singleInstance.IsFirstInstance)
                    {
                        // The handler is attached before listening begins, so arguments that
                        // arrive once listening starts already have somewhere to go.
                        singleInstance.ArgumentsReceived += singleInstance_ArgumentsReceived;
                        singleInstance.ListenForArgumentsFromSuccessiveInstances();
                        try
                        {
                            log.InfoFormat(ApplicationCode.Conformance_Editor.ToString());
                            ApplicationContext.Instance.StartApplicationArgs = args;
                            ApplicationContext.Instance.ApplicationCode = ApplicationCode.Conformance_Editor;
                            // The HL7 package type is mapped to its tree tag, library utility and
                            // selection tree types before Initialize runs and before the main view
                            // is built.
                            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(SpecificationTreeTag));
                            DocumentLibraryUtilProvider.AddProvider(
                                DocumentPackageType.HL7, 
                                typeof(DocumentLibraryHL7Util));
                            DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(DocumentSelectionTreeModelHL7Util));

                            ApplicationInitializer.Initialize();

                            // Application.Run blocks until the main form closes, so the quit
                            // report and the cleaner below run only after the user leaves the
                            // editor.
                            Application.Run(form = NavigationManager.Instance.ShowMain());
                            
                            //Send start stop.
                            Adapter.Instance.ReportApplicationQuit();

                            LibraryUtil.StartTempLibraryCleaner();
                        }
                        catch (OutOfMemoryException ex)
                        {
                            // Out of memory gets a fixed resource message instead of the exception
                            // text. This catch must precede the general one, because C# rejects a
                            // more specific catch placed after a general one.
                            ErrorUtil.LogError(ex);
                            ErrorUtil.SendErrorToServer(ex);
                            string errorMessage = ResourceUtil.GetResource(Resource.ResourceManager, "lblOutOfMemoryError");
                            string errorTitle = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFatalError");

                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.ERROR, errorTitle, errorMessage, ex));
                        }
                        catch (Exception ex)
                        {
                            ErrorUtil.LogError(ex);
                            ErrorUtil.SendErrorToServer(ex);
                            string errorTitle = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFatalError");

                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.ERROR, errorTitle,
                                                                          ex.Message, ex));
                        }
                    }
                    else
                    {
                        // A second instance only forwards its arguments and then leaves the using
                        // block, which disposes the single-instance object.
                        singleInstance.PassArgumentsToFirstInstance(args);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner block, including those from the single-instance
                // setup, are only logged and sent, and no message is shown.
                ErrorUtil.LogError(ex);
                ErrorUtil.SendErrorToServer(ex);
            }
        }

        static void singleInstance_ArgumentsReceived(object sender, ArgumentsReceivedEventArgs e)
        {
            // Any exception here is swallowed, so a bad forwarded argument set does not bring down
            // the running editor.
            try
            {
                if (form == null) return;
                // Blank entries are dropped, so {"a", "", null, "b"} becomes {"a", "b"}, while
                // null Args stays null.
                var args = e.Args != null ? e.Args.Where(entry => !string.IsNullOrEmpty(entry)).ToArray() : null;

                // Invoke runs the lambda on the form's UI thread. The array is cast to object so
                // it is passed as the single parameter rather than being spread as the params
                // object[] list.
                form.Invoke(new Action<string[]>(p =>
                {
                    // The window is restored from minimized first so that bringing it to the front
                    // makes it visible.
                    form.WindowState = FormWindowState.Normal;
                    form.BringToFront();
                    form.ParseArguments(p);
                }), (object)args);
            }
            catch
            {
            }
        }
    }
}
