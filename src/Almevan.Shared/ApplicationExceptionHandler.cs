/*
 * Two static handlers, whose signatures fit WinForms' ThreadException event and AppDomain's
 * UnhandledException event, turn an exception that reaches them into a fatal error. Each one logs
 * the exception, sends it on through ErrorUtil, shows a localized message box and then exits the
 * application. The UI-thread handler first lets one Mono data-binding case pass without closing.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Almevan.Shared
{
    public class ApplicationExceptionHandler
    {
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // A bound box's text that its property's type does not take (an emptied number box, a letter): .NET's Binding keeps
            // the property as it was; Mono's Binding.PullData throws the converter's exception (wrapped) out of the box's event.
            // A setter's own exception (not wrapped) stays fatal.
            if (e.Exception.TargetSite != null && e.Exception.TargetSite.DeclaringType == typeof(Binding) && e.Exception.TargetSite.Name == "PullData" && e.Exception.InnerException != null)
            {
                // Returning here skips logging, the message box and Application.Exit, so the
                // application keeps running.
                return;
            }
            // If logging, sending or the resource lookup throws, the catch falls back to a fixed
            // English box, and the finally exits whether or not any box could be shown.
            try
            {
                Util.ErrorUtil.LogError(e.Exception);
				Util.ErrorUtil.SendErrorToServer(e.Exception);
                MessageBox.Show(Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblFatalError"), Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlFatalError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch
            {
                try
                {
                    MessageBox.Show("An error has occurred, the application needs to close.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch
                {
                }
            }
            finally
            {
                Application.Exit();
            }
        }

        public static void Application_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // When ExceptionObject is not an Exception, ex is null and is handed on to the
                // logging calls as it is.
                var ex = e.ExceptionObject as Exception;
                Util.ErrorUtil.LogError(ex);
                Util.ErrorUtil.SendErrorToServer(ex);
                MessageBox.Show(Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "lblFatalError"), Util.ResourceUtil.GetResource(Resources.Resource.ResourceManager, "ttlFatalError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch
            {
                try
                {
                    MessageBox.Show("An error has occurred, the application needs to close.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                catch
                {
                }
            }
            finally
            {
                Application.Exit();
            }
        }
    }
}
