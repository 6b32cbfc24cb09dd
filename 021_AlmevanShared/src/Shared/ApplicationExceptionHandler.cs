using System;
using System.Threading;
using System.Windows.Forms;

namespace Almevan.Shared
{
    public class ApplicationExceptionHandler
    {
        public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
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
