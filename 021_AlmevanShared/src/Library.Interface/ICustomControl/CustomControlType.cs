namespace Almevan.Shared
{
  public enum CustomControlType
  {
    Grid,
    Image,
    Text,
    List,
    Column,
    Format,
    GridControl,
    Picture,
    Tab,
    Table,
    TextControl,
    TextLabel
  }
}
