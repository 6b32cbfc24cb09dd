using Almevan.Conformance.Shared.Presentation.Command.MessageComparisonHL7;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Adapter = Almevan.ServerAdapter.Adapter;
using Almevan.Shared;
using Almevan.Shared.Commands;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Commands.ConvertHL7ToXML;
using Almevan.Shared.HL7.Commands.ConvertXMLToHL7;
using Almevan.Shared.HL7.Commands.DeIdentifyHL7;
using Almevan.Shared.HL7.Commands.SearchAndFilterHL7;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Service;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.Commands.DeIdentifyXml;
using System;
using System.Collections.Generic;
using System.Reflection;
using Almevan.Test.Shared.Presentation.Command.ExecuteTest;

namespace Almevan.Workgroup.Console
{
	class Program
	{
		static void Main(string[] args)
		{
			try
			{
				InitializeApp();
				ValidateLicense();
				ProcessCommand(args);
			}
			catch (Exception exception)
			{
				ErrorUtil.Error(exception.Message);
				ErrorUtil.SendErrorToServer(exception);
			}
			finally
			{
				FinalizeApp();
			}
		}

		/// <summary>
		/// Code executed when starting the application.
		/// 
		/// Register the providers to be used.
		/// 
		/// Register the event handlers to invoke when the required event is raised.
		/// </summary>
		private static void InitializeApp()
		{
            ApplicationContext.Instance.IsNotExecutable = true;
            ApplicationContext.Instance.ApplicationCode = ApplicationCode.WorkgroupConsole;

			// Register the adapter for Document Library to be used.
			DocumentLibraryUtilProvider.AddProvider(DocumentPackageType.HL7, typeof(DocumentLibraryHL7Util));

			// Register the content provider.
            TableLibraryProvider.AddProvider(DocumentPackageType.HL7, SpecificationDefinitionUtil.GetTableLibrary);

			// Register the delegate functions that each perform a kind of operation.
			LibraryUtil.GetLibraryDocument_Needed += DocumentLibraryUtilProvider.GetLibraryDocument;
			LibraryUtil.DownloadLibraryDocument_Needed += DocumentLibraryUtilProvider.DownloadLibraryDocument;
		}

		/// <summary>
		/// Validate the license with the license server.
		/// </summary>
		private static void ValidateLicense()
		{
			RegistrationErrorType license_validation_error;
			if (!RegistrationUtil.ValidateLicenseInfo(out license_validation_error))
				throw new Exception(string.Format("The license key cannot be validated. [ERROR:{0}]", license_validation_error));

			try
			{
				if (!Adapter.Instance.Contact())
				{
					license_validation_error = RegistrationErrorType.LICENSE_INVALID;
					throw new Exception(string.Format("The license key cannot be validated. [ERROR:{0}]", license_validation_error));
				}
			}
			catch (LicenseServerAdapterException exception)
			{
				throw new Exception("The license key cannot be validated. [ERROR:" + exception.Message + "]");
			}
		}

		/// <summary>
		/// Code executed when ending the application.
		/// </summary>
		private static void FinalizeApp()
		{
			LibraryUtil.GetLibraryDocument_Needed -= DocumentLibraryUtilProvider.GetLibraryDocument;
			LibraryUtil.DownloadLibraryDocument_Needed -= DocumentLibraryUtilProvider.DownloadLibraryDocument;
		}

		/// <summary>
		/// Dispatch the given commands to the appropriate command libraries.
		/// </summary>
		/// <param name="args">The arguments to find.</param>
		private static void ProcessCommand(string[] args)
		{
			while (CollectionUtil.IsNullOrEmpty(args))
			{
				System.Console.WriteLine("Please enter an argument. Enter 'help' for details on available commands or visit the online help center.");

				System.Console.WriteLine("https://help.example/help-center/v3/workgroup/command-line/");

				string command = System.Console.ReadLine();

				args = string.IsNullOrEmpty(command) ? null : command.Split(' ');
			}

			CommandDispatcherService service = new CommandDispatcherService(_log);
			service.WithCommands(_commands);
			service.DispatchCommand(args);
		}

		/* Class Members */
		private static readonly log4net.ILog _log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private static readonly IList<ICommand> _commands = new List<ICommand>
		{
			new ConvertHL7ToXMLCommand(),
			new ConvertXMLToHL7Command(),
			new DeIdentifyHL7Command(),
			new DeIdentifyXmlCommand(),
			new ExecuteTestCommand(),
			new MessageComparisonHL7Command(),
			new SearchAndFilterHL7Command()
		};

	}
}
