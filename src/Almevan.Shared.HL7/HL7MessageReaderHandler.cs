/*
 * Lets a message reader report progress and be told to stop. Three pairs of events cover splitting
 * content into messages, loading messages and loading message pointers, each with a per-item event
 * and a finished event. The On methods raise an event only when it has subscribers. Stopping works
 * through a flag: RequestStop sets it, and the reader polls it through StopLoading.
 */
using System;
namespace Almevan.Shared.HL7
{
  public class HL7MessageReaderHandler
  {
    #region Events (6)

    public event EventHandler<HL7MessageEventArgs> SplitContentByMessage_Read;

    public event EventHandler<EventArgs> SplitContentByMessage_Finished;

    public event EventHandler<HL7MessageEventArgs> LoadMessage_Read;

    public event EventHandler<EventArgs> LoadMessage_Finished;

    public event EventHandler<HL7MessagePointerEventArgs> LoadMessagePointer_Read;

    public event EventHandler<EventArgs> LoadMessagePointer_Finished;

    #endregion Events

    #region Fields (1)

    /// <summary>
    /// Volatile, so a loop on another thread sees the write from RequestStop; nothing here resets
    /// it, so once stopped, this handler stays stopped.
    /// </summary>
    private volatile bool _stopLoading;

    #endregion Fields

    #region Properties (1)

    public bool StopLoading
    {
      get { return _stopLoading; }
    }

    #endregion Properties

    #region Methods (7)

    /// <summary>
    /// The pointer events are raised with a null sender, while the other On methods pass on the
    /// sender they are given.
    /// </summary>
    public void OnLoadMessagePointer_Finished(EventArgs e)
    {
      if (this.LoadMessagePointer_Finished != null)
        this.LoadMessagePointer_Finished(null, e);
    }

    public void OnLoadMessagePointer_Read(HL7MessagePointerEventArgs e)
    {
      if (this.LoadMessagePointer_Read != null)
        this.LoadMessagePointer_Read(null, e);
    }

    public void OnLoadMessage_Finished(object sender, EventArgs e)
    {
      if (this.LoadMessage_Finished != null)
        this.LoadMessage_Finished(sender, e);
    }

    public void OnLoadMessage_Read(object sender, HL7MessageEventArgs e)
    {
      if (this.LoadMessage_Read != null)
        this.LoadMessage_Read(sender, e);
    }

    public void OnSplitContentByMessage_Finished(object sender, EventArgs e)
    {
      if (this.SplitContentByMessage_Finished != null)
        this.SplitContentByMessage_Finished(sender, e);
    }

    public void OnSplitContentByMessage_Read(object sender, HL7MessageEventArgs e)
    {
      if (this.SplitContentByMessage_Read != null)
        this.SplitContentByMessage_Read(sender, e);
    }

    public void RequestStop()
    {
      _stopLoading = true;
    }

    #endregion Methods
  }
}
