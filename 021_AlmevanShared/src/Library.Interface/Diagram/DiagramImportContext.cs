namespace Almevan.Shared
{
  public enum InsertDiagramItemType
  {
    In,
    InterfaceEngine,
    Out
  }
}
