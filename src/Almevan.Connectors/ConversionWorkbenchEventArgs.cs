/*
 * Event data that carries an interface engine converter parameter object, set through the
 * constructor or the property.
 */
namespace Almevan.Connectors
{
	using System;
    
	public class ConversionWorkbenchEventArgs : EventArgs
	{
		public ConversionWorkbenchEventArgs()
		{
		}

		public ConversionWorkbenchEventArgs(InterfaceEngineConverterParam param)
		{ 
			this.Param = param;
		}

		public InterfaceEngineConverterParam Param { get; set; }
	}
}
