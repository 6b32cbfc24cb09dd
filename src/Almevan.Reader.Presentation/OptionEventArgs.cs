/*
 * Carries a ConfigModel with an event; the parameterless constructor leaves Config null.
 */
using System;

namespace Almevan.Reader.Presentation
{
	public class OptionEventArgs : EventArgs
	{
		public OptionEventArgs() : base()
		{
		}

		public OptionEventArgs(ConfigModel config)
			: this()
		{
			Config = config;
		}

		public ConfigModel Config { get; set; }
	}
}
