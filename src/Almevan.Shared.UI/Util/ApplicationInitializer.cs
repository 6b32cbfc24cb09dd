using System;
using System.Windows.Forms;
using ConnectorInitializer = Almevan.Connectors.Util.ConnectorInitializer;
using Almevan.ServerAdapter;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Util
{
    /// <summary>
    /// What every program starts before showing its main form: the Windows Forms settings, the application
    /// settings, the handlers of unhandled exceptions, of server logins (which Program removes at the end) and of error reports,
    /// the connectors, and the document library provider.
    /// </summary>
    public static class ApplicationInitializer
    {
        #region Methods

        /// <summary>
        /// Start what the program needs; called once by Main before the main form.
        /// </summary>
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Settings (read now so that a broken settings file is met at start)
            AppSettings appSettings = ApplicationContext.Instance.AppSettings;
            CommonSettings commonSettings = ApplicationContext.Instance.CommonSettings;

            // Unhandled exceptions
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException -= ApplicationExceptionHandler.Application_ThreadException;
            Application.ThreadException += ApplicationExceptionHandler.Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException -= ApplicationExceptionHandler.Application_UnhandledException;
            AppDomain.CurrentDomain.UnhandledException += ApplicationExceptionHandler.Application_UnhandledException;

            // Server login asked by the adapter
            Adapter.Instance.ServerLogin_Needed -= ApplicationInteractionHandler.ServerLogin_Needed;
            Adapter.Instance.ServerLogin_Needed += ApplicationInteractionHandler.ServerLogin_Needed;

            // Errors reported to the utility service
            ErrorUtil.ReportError_Needed -= ApplicationInteractionHandler.ReportError_Needed;
            ErrorUtil.ReportError_Needed += ApplicationInteractionHandler.ReportError_Needed;

            // Connectors (Connectors/*.dll)
            ConnectorInitializer.InitializeConnectors();

            // Document library: documents are read and downloaded through the provider of their package type
            LibraryUtil.GetLibraryDocument_Needed -= DocumentLibraryUtilProvider.GetLibraryDocument;
            LibraryUtil.GetLibraryDocument_Needed += DocumentLibraryUtilProvider.GetLibraryDocument;
            LibraryUtil.DownloadLibraryDocument_Needed -= DocumentLibraryUtilProvider.DownloadLibraryDocument;
            LibraryUtil.DownloadLibraryDocument_Needed += DocumentLibraryUtilProvider.DownloadLibraryDocument;
        }

        #endregion
    }
}
