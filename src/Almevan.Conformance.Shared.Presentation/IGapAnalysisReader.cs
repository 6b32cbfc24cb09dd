/*
 * Contract for reading a GapAnalysisModel from an XmlReader; it also declares a loading error
 * event and a read-only ResourceManager.
 */
using System;
using System.Xml;
using System.Resources;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IGapAnalysisReader
	{
		event EventHandler<EventArgs> GapAnalysisLoading_Error;
		ResourceManager ResourceManager { get; }
		GapAnalysisModel ReadGapAnalysisModel(XmlReader reader);
	}
}
