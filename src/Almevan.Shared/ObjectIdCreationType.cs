/*
 * Choices for object ids: keep the original, reuse the same id, or create a new one.
 */
namespace Almevan.Shared
{
  public enum ObjectIdCreationType
  {
    UseOriginal,
    New,
    Copy,
    GenerateNewId,
    NewId,
    ToggleObjectIdCreation,
    UseSameId
  }
}
