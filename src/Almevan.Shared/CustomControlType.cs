/*
 * Enumerates the four kinds of custom control: grid, image, text and list.
 */
namespace Almevan.Shared
{
  public enum CustomControlType
  {
    Grid,
    Image,
    Text,
    List
  }
}
