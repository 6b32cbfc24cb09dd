namespace Almevan.Shared.UI
{
  using System;
  using System.Runtime.InteropServices;
  using System.Windows.Forms;

  /// <summary>
  /// Rich text box whose scrolling can be synchronized with another instance.
  /// </summary>
  public class SynchronizedScrollsRichTextBox : RichTextBox
  {
    /// <summary>
    /// User32.dll method for sending messages to windows
    /// </summary>
    /// <param name="hWnd">The windows handle</param>
    /// <param name="msg">The windows Message number</param>
    /// <param name="wp">Message dependent info</param>
    /// <param name="lp">Message dependent info</param>
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr SendMessage(IntPtr hWnd, Int32 msg, IntPtr wp, IntPtr lp);

    private const Int32 WM_VSCROLL = 0x115;
    private const Int32 WM_HSCROLL = 0x114;
    private const Int32 WM_MOUSEWHEEL = 0x20A; 

    private Boolean _suspendScrolling;
    private SynchronizedScrollsRichTextBox _buddy;

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      switch (m.Msg)
      {
        case WM_VSCROLL:
        case WM_HSCROLL:
        case WM_MOUSEWHEEL:
        {
          if (!_suspendScrolling && _buddy != null && _buddy.IsHandleCreated)
          {
            _suspendScrolling = true;
            SendMessage(_buddy.Handle, m.Msg, m.WParam, m.LParam);
            _suspendScrolling = false;
          }
          break;
        }
      }
    }

    /// <summary>
    /// Synchronizes the scrolling of this instance with the given Rich Text Control
    /// </summary>
    /// <param name="otherControl">The rich text control to be syncrhonized with this instance</param>
    public void SynchronizeWith(SynchronizedScrollsRichTextBox otherControl)
    {
      _buddy = otherControl;
      otherControl._buddy = this; 
    }

    /// <summary>
    /// Highlights the given range of text with the given background color
    /// </summary>
    /// <param name="start">The index of the first character to highlight</param>
    /// <param name="length">The number of characters to highlight</param>
    /// <param name="color">The background color of the highlight</param>
    public void HighlightText(int start, int length, System.Drawing.Color color)
    {
      int selectionStart = SelectionStart;
      int selectionLength = SelectionLength;
      Select(start, length);
      SelectionBackColor = color;
      Select(selectionStart, selectionLength);
    }

    /// <summary>
    /// Removes every highlight from the text
    /// </summary>
    public void ResetHighlight()
    {
      int selectionStart = SelectionStart;
      int selectionLength = SelectionLength;
      SelectAll();
      SelectionBackColor = BackColor;
      Select(selectionStart, selectionLength);
    }
  }
}
