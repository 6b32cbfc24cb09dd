/*
 * Wait icon variants; Custom is the default, zero, followed by loading, saving and generating.
 */
namespace Almevan.Shared
{
  public enum ShowWaitIconType
  {
    Custom,
    Loading,
    Saving,
    Generating
  }
}
