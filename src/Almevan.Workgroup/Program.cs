/*
 * Entry point with a single-instance guard keyed by a fixed GUID. The first launch listens for
 * arguments from later launches, fills the shared application context, registers HL7 providers,
 * initializes and then runs the main form until it closes. Later launches only forward their
 * arguments and exit. Forwarded arguments are filtered and marshalled onto the form's thread.
 * Failures inside the run are logged, sent to the server and shown. Failures outside it are only
 * logged and sent.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Presentation.Util;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.HL7.UI.Presentation.Util;
using Almevan.Shared.HL7.Util;
using Almevan.Workgroup.Resources;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.Adapter;
using Almevan.Workgroup.Presentation;

namespace Almevan.Workgroup
{
    static class Program
    {
        /// <summary>
        /// Assigned in the Application.Run expression and read by the argument handler; while it is
        /// null, forwarded arguments are dropped.
        /// </summary>
        static Main _form;

        #region Main() - Work Action
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            try
            {
                // The using block ends only after Application.Run has returned.
                using (SingleInstance singleInstance = new SingleInstance(new Guid("{D96AC2BB-998B-45f3-8B93-1FE654A18EA9}")))
                {
                    if (singleInstance.IsFirstInstance)
                    {
                        // The handler is subscribed before listening starts, so it is in place
                        // when the first arguments arrive.
                        singleInstance.ArgumentsReceived += singleInstance_ArgumentsReceived;

                        singleInstance.ListenForArgumentsFromSuccessiveInstances();

                        try
                        {
                            Program.log.InfoFormat(ApplicationCode.Workgroup.ToString());

                            Almevan.Shared.ApplicationContext.Instance.StartApplicationArgs = args;
                            Almevan.Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Workgroup;
                            Almevan.Shared.ApplicationContext.Instance.UseServerDefaultValue = true;


                            // Init Doc Util provider 
                            DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof (DocumentLibraryHL7Util));
                            // Each provider is keyed by the HL7 package type; TableLibraryProvider
                            // takes a method group rather than a type.
                            LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof (SpecificationTreeTag));
                            DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof (DocumentSelectionTreeModelHL7Util));
                            TableLibraryProvider.AddProvider(DocumentPackageType.HL7, SpecificationDefinitionUtil.GetTableLibrary);

                            // Runs after the context values and providers above are set and before
                            // the main form exists.
                            ApplicationInitializer.Initialize();

                            // Blocks until the main form closes; the assignment makes _form
                            // available to the argument handler during the run.
                            Application.Run(_form = NavigationManager.Instance.ShowMain());

                            // Reached only after a normal exit; an exception from Run skips the
                            // quit report and the temp-library cleaner.
                            Adapter.Instance.ReportApplicationQuit();

                            // clean temp library directory
                            LibraryUtil.StartTempLibraryCleaner();
                        }
                        catch (OutOfMemoryException oeX)
                        {
                            // Out-of-memory gets a message from resources instead of ex.Message;
                            // both catches log, send and show the error in the same order.
                            ErrorUtil.LogError(oeX);
                            ErrorUtil.SendErrorToServer(oeX);

                            String message = ResourceUtil.GetResource(Resource.ResourceManager, "lblOutOfMemoryError");
                            String caption = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFatalError");

                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.Detailed, caption, message, oeX));
                        }
                        catch (Exception ex)
                        {
                            ErrorUtil.LogError(ex);
                            ErrorUtil.SendErrorToServer(ex);

                            String caption = ResourceUtil.GetResource(Resource.ResourceManager, "ttlFatalError");
                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.Detailed, caption, ex.Message, ex));
                        }
                        finally
                        {
                            // Runs on normal and failing exits alike, detaching these three
                            // handlers.
                            Application.ThreadException -= ApplicationExceptionHandler.Application_ThreadException;
                            AppDomain.CurrentDomain.UnhandledException -= ApplicationExceptionHandler.Application_UnhandledException;
                            Adapter.Instance.ServerLogin_Needed -= ApplicationInteractionHandler.ServerLogin_Needed;
                        }
                    }
                    else
                    {
                        // A later launch passes its arguments to the first instance and ends
                        // without showing any UI.
                        singleInstance.PassArgumentsToFirstInstance(args);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures around the single-instance guard itself; nothing is shown to
                // the user here.
                ErrorUtil.LogError(ex);
                ErrorUtil.SendErrorToServer(ex);
            }
        }

        private static void singleInstance_ArgumentsReceived(object sender, ArgumentsReceivedEventArgs e)
        {
            try
            {
                // Arguments arriving before the main form exists are ignored.
                if (_form == null)
                    return;

                // Null and empty entries are removed, e.g. {"a", "", null} becomes {"a"}; a null
                // Args stays null.
                String[] args = e.Args != null ? e.Args.Where(entry => !String.IsNullOrEmpty(entry)).ToArray() : null;
                Action<string[]> onArgument_ReceivedDelegate = p =>
                {
                    _form.WindowState = FormWindowState.Normal;
                    _form.BringToFront();
                    _form.ParseArguments(p);
                };
                // Invoke runs the delegate on the form's thread and waits. The array is wrapped in
                // object[] so it reaches the delegate as its single parameter instead of being
                // spread as Invoke's params list.
                _form.Invoke(onArgument_ReceivedDelegate, new object[] { args });
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Logger named after Program, used for the startup log line.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
