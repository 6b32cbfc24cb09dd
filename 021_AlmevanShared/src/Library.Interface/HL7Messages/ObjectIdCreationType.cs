namespace Almevan.Shared
{
  public enum ObjectIdCreationType
  {
    UseOriginal,
    New,
    Copy
  }
}
