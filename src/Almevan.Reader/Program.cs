/*
 * Entry point that lets only one copy of the reader run: the first start sets up the application
 * context and HL7 providers, initializes the application and runs the main form, while any later
 * start forwards its command-line arguments to the first one and ends. Forwarded arguments are
 * filtered and run on the main form's thread, where the form raises them to its presenter. Errors
 * during startup or the run are logged, sent to the server and shown as a fatal error message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using log4net;
using Almevan.Reader.Resources;
using Almevan.Shared;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Util;
using Almevan.ServerAdapter;
using Almevan.Shared.UI;

namespace Almevan.Reader
{
    static class Program
    {
        #region Private Members
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Set when Application.Run starts; while still null, forwarded arguments are dropped.
        /// </summary>
        private static Main form;
        #endregion Private Members

        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                // Every start that uses the same GUID shares one first instance; disposing it at
                // the end of the block releases that role.
                using (var singleInstance = new SingleInstance(new Guid("{7CEAD53A-05B4-4c19-B601-F23A8026E8F5}")))
                {
                    if (singleInstance.IsFirstInstance)
                    { 
                        // The handler is attached before listening starts, so arguments received
                        // from then on find it in place.
                        singleInstance.ArgumentsReceived += singleInstance_ArgumentsReceived;
                        singleInstance.ListenForArgumentsFromSuccessiveInstances();

                        try
                        {
                            // Logs the application code, passed as the format string.
                            log.InfoFormat(ApplicationCode.Reader.ToString());

                            //register the product application type in the application context as well as the application arguments
                            Shared.ApplicationContext.Instance.StartApplicationArgs = args;
                            // Start arguments and application code are stored before providers are
                            // registered and before Initialize runs.
                            Shared.ApplicationContext.Instance.ApplicationCode = ApplicationCode.Reader;

                            //add the provider for the Document library tree tag
                            Shared.UI.Presentation.LibraryEntryTreeTagProvider.AddProvider(DocumentPackageType.HL7, typeof(Shared.HL7.UI.Presentation.SpecificationTreeTag));
                            //add the provider for the Document selection tree util factory
                            Shared.UI.Presentation.Util.DocumentSelectionTreeModelUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(Shared.HL7.UI.Presentation.Util.DocumentSelectionTreeModelHL7Util));

                            //Add providers for the document library package type dependent utilities



                            //add the provider for the document library util
                            DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(ServerAdapter.HL7.DocumentLibraryHL7Util));



                            // Runs after all HL7 providers are registered and before the main form
                            // is created.
                            ApplicationInitializer.Initialize();

                            // Blocks until the main form closes; form is assigned before the loop
                            // starts, so forwarded arguments can reach it while the loop runs.
                            Application.Run(form = NavigationManager.Instance.ShowMain());

                            // Reached only when Run returns normally, not when it throws.
                            Adapter.Instance.ReportApplicationQuit();


                        }
                        catch (OutOfMemoryException exp)
                        {
                            // Out of memory gets its own resource text as the message; other
                            // exceptions below show their own message under the same fatal error
                            // title.
                            ErrorUtil.LogError(exp);
                            ErrorUtil.SendErrorToServer(exp);
                            string outOfMemoryDescription = ResourceUtil.GetResource(Almevan.Reader.Resources.Resource.ResourceManager, "lblOutOfMemoryError");
                            string fatalError = ResourceUtil.GetResource(Almevan.Reader.Resources.Resource.ResourceManager, "ttlFatalError");
                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.Error, fatalError, outOfMemoryDescription, exp));
                        }
                        catch (Exception exp)
                        {
                            ErrorUtil.LogError(exp);
                            ErrorUtil.SendErrorToServer(exp);

                            string errDesc = ResourceUtil.GetResource(Almevan.Reader.Resources.Resource.ResourceManager, "ttlFatalError");

                            MessageUtil.ShowErrorMessage(new ErrorMessage(ErrorType.Error, errDesc, exp.Message, exp));
                        }
                    }
                    else
                    {
                        // A later start only forwards its arguments; it neither initializes the
                        // application nor shows a form.
                        singleInstance.PassArgumentsToFirstInstance(args);
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors outside the inner handlers, such as from setting up the single instance,
                // are logged and sent but not shown to the user.
                ErrorUtil.LogError(exp);
                ErrorUtil.SendErrorToServer(exp);
            }
        }

        /// <summary>
        /// Runs when a later start forwards arguments; the form is touched only through Invoke, and
        /// any exception is ignored.
        /// </summary>
        private static void singleInstance_ArgumentsReceived(object sender, ArgumentsReceivedEventArgs e)
        {
            try
            {
                if (form == null) return;

                // get all not empty args from successive instance args
                var args = e.Args == null ? null : (from entry in e.Args where string.IsNullOrEmpty(entry) == false select entry).ToArray();


                // Example: forwarded {"", "file.xml", null} becomes {"file.xml"}; a null array
                // stays null and is passed on as null.
                Action<string[]> method = (p) =>
                {
                    form.WindowState = FormWindowState.Normal;
                    form.BringToFront(); 
                   
                    // connect or argument handling
                    form.ParseArguments(p);
                };

                // Invoke runs the delegate on the thread that owns the form and waits for it: the
                // window is restored to normal, brought to front and then handed the arguments.
                form.Invoke(method, new object[] { args });

            }
            catch
            {
               //ignore
            }
        }
    }
}
