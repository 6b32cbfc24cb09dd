/*
 * Reads diagrams from XML together with their items, icons, icon manager, dataflows with segments
 * and segment items, and import sources and contexts.
 */
using System;
using System.Xml;

namespace Almevan.Shared
{
  public interface IDiagramReader
  {
    Diagram ReadDiagram(XmlReader reader);

    /// <summary>
    /// The argument type is plain EventArgs, so any detail about the error has to come from the
    /// sender or a derived argument type.
    /// </summary>
    event EventHandler<EventArgs> Loading_Error;

    DiagramItemIconManager ReadDiagramItemIconManager(XmlReader reader);
    DiagramItem ReadDiagramItem(XmlReader reader);
    DiagramItemIcon ReadDiagramItemIcon(XmlReader reader);

    Dataflow ReadDataflow(XmlReader reader);
    DataflowSegment ReadDataflowSegment(XmlReader reader);
    DataflowSegmentItem ReadDataflowSegmentItem(XmlReader reader);

    DiagramImportSource ReadDiagramImportSource(XmlReader reader);
    DiagramImportContext ReadDiagramImportContext(XmlReader reader);
  }
}
