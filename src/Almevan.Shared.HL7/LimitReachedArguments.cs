/*
 * Holds two counts, CurrentMessage and MessageCount, as settable integers that are not checked
 * against each other.
 */
namespace Almevan.Shared.HL7
{
  public class LimitReachedArguments
  {
    #region [Properties]
    public int CurrentMessage { get; set; }
    public int MessageCount { get; set; }
    #endregion
  }
}
