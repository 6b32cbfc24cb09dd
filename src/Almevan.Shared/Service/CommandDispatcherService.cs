/*
 * Runs the command named by the first argument, matched case-insensitively, and passes it the
 * remaining arguments. WithCommands must run before DispatchCommand. DispatchCommand strips quotes
 * and applies any "-lp <path>" log file setting. It then executes the command, prints help, or
 * reports an unknown name to stderr and the log.
 */
using Almevan.Shared.Commands;
using Almevan.Shared.Util;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Almevan.Shared.Service
{
	public class CommandDispatcherService : ICommandDispatcherService
	{
		private readonly ILog _log = null;
		private IDictionary<string, ICommand> _commands;

		public CommandDispatcherService(ILog log)
		{
			this._log = log;
		}

		public void WithCommands(IList<ICommand> commands)
		{
			// ToDictionary throws if two command names differ only by case.
			this._commands = commands.ToDictionary(x => x.Name, x => x, StringComparer.InvariantCultureIgnoreCase);
		}

		public void DispatchCommand(string[] args)
		{
			args = SanitizeArguments(args);

			ConfigureLogsFilePath(args);

			string commandName = args.FirstOrDefault();

			ICommand command = this._commands.GetValueOrDefault(commandName);

			if (command != null)
			{
				// A "-lp" pair is not removed from the arguments, so it reaches the command too.
				string[] commandArgs = args.Skip(1).ToArray();
				command.Execute(commandArgs);
			}
			else if (commandName.Contains("Help", StringComparison.InvariantCultureIgnoreCase))
			{
				// Any first argument containing "help", such as "--HELP", lands here, and the
				// second argument picks the command whose help is printed.
				commandName = args.ElementAtOrDefault(1);

				command = !string.IsNullOrEmpty(commandName) ? this._commands.GetValueOrDefault(commandName) : null;

				if (command != null)
				{
					Console.WriteLine(command.GetHelp());
				}
				else
				{
					Console.WriteLine("Please type 'Help <command>' to get more information about the selected command.");
					Console.WriteLine($"Available <command>: {string.Join(", ", this._commands.Keys.ToArray())}");
				}
			}
			else
			{
				string message = $"Command '{commandName}' not found. Please type 'Help' to get the available commands.";
				Console.Error.WriteLine(message);
				_log.Error(message);
			}
		}

		private static string[] SanitizeArguments(string[] args)
		{
			// Only leading and trailing quotes are removed, so 'a'b' becomes a'b.
			return args.Select(x => x.Trim('\'', '"')).ToArray();
		}

		private static void ConfigureLogsFilePath(string[] args)
		{
			int logPathArgIndex = Array.IndexOf(args, "-lp");
			// If "-lp" is the last argument, ElementAtOrDefault yields null and the log path is
			// left unchanged.
			string logPath = logPathArgIndex != -1 ? args.ElementAtOrDefault(logPathArgIndex + 1) : null;

			if (!string.IsNullOrEmpty(logPath))
			{
				ErrorUtil.SetFileAppenderFilePath(logPath);
			}
		}
	}
}
