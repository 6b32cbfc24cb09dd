using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;


namespace Almevan.Shared.UI.Util {
  public static class ControlUtil {

    [DllImport("User32.dll")]
    private static extern IntPtr GetDCEx(IntPtr hWnd, IntPtr hRgn, int flags);

    [DllImport("User32.dll")]
    private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

    private const int SB_HORZ = 0;
    private const int SB_VERT = 1;
    private const int WM_SETREDRAW = 11;

    [DllImport("user32")]
    private static extern long ShowScrollBar(IntPtr hWnd, Int32 wBar, bool bShow);

    [DllImport("user32.dll")]
    private static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

    public static void SuspendDrawing(Control parent) {
      try {
        SendMessage(parent.Handle, WM_SETREDRAW, false, 0);
      } 
      catch (Exception err) {
        ErrorUtil.LogError(err);
      }
    }

    public static void ResumeDrawing(Control parent) {
      SendMessage(parent.Handle, WM_SETREDRAW, true, 0);
      parent.Refresh();
    }

    public static Control CreateControl(string ctrlName, string partialName) {
      try {
        switch (ctrlName) {
          case "Label": return new Label();
          case "TextBox": return new TextBox();
          case "PictureBox": return new PictureBox();
          case "ListView": return new ListView();
          case "ComboBox": return new ComboBox();
          case "Button": return new Button();
          case "CheckBox": return new CheckBox();
          case "MonthCalender": return new MonthCalendar();
          case "DateTimePicker": return new DateTimePicker();

          default:
            return (Control)Activator.CreateInstance(Assembly.Load(partialName).GetType(partialName + "." + ctrlName));
        }
      } 
      catch (Exception err) {
        ErrorUtil.LogError(err);
        return new Control();
      }
    }

    class FormCtrl {

      private static DataFormats.Format format = DataFormats.GetFormat(typeof(FormCtrl).FullName);

      string ctrlName;
      string partialName;
      Hashtable propertyList = new Hashtable();

      public FormCtrl() { }
      public FormCtrl(Control ctrl) {
        this.CtrlName = ctrl.GetType().Name;
        this.PartialName = ctrl.GetType().Namespace;

        foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(ctrl)) {
          try {
            if (pd.PropertyType.IsSerializable == true) {
              propertyList.Add(pd.Name, pd.GetValue(ctrl));
            }  
          } catch {}
        }
      }
      public static DataFormats.Format Format {
        get { return format; }
      }
      public string CtrlName {
        get { return ctrlName; }
        set { ctrlName = value; }
      }
      public string PartialName {
        get { return partialName; }
        set { partialName = value; }
      }
      public Hashtable PropertyList {
        get { return propertyList; }
      }
    }

    public static void PaintControlBorder(this Control control, Color color) {
      if (control != null) {
        IntPtr hdc = IntPtr.Zero;
        try {
          hdc = GetDCEx(control.Handle, IntPtr.Zero, 0x00000400 | 0x00000002 | 0x00000001);
          using (var graphics = Graphics.FromHdc(hdc))
          using (var pen = new Pen(color, 1.0F))
          {
            var areaToPaint = new Rectangle(0, 0, control.Width - 1, control.Height - 1);

            graphics.DrawRectangle(pen, areaToPaint);
          }
        }
        catch (Exception err) {
          ErrorUtil.LogError(err);
        }
        finally {
          if (hdc != IntPtr.Zero) {
            ReleaseDC(control.Handle, hdc);
          }
        }
      }
    }

    public static void ShowSpecificScrollBar(this Control control, ScrollBarType scroolBarType, bool displayScrollBar) {
      if (control != null) {
        try {
          switch (scroolBarType) {
            case ScrollBarType.Horizontal:
              ShowScrollBar(control.Handle, SB_HORZ, displayScrollBar);
              break;
            case ScrollBarType.Vertical:
              ShowScrollBar(control.Handle, SB_VERT, displayScrollBar);
              break;
            default:
              break;
          }
        }
        catch (Exception err) {
          ErrorUtil.LogError(err);
        }
      }
    }

    ///<parameter>graphics Param</parameter>
    ///<parameter>text Param</parameter>
    ///<parameter>font Param</parameter>
    ///<returns>returns SizeF</returns>
    public static SizeF MeasureDisplayString(Graphics graphics, string text, Font font)
    {
      if (text == String.Empty)
      {
        return new SizeF ();
      }

      var format = new StringFormat(StringFormat.GenericDefault);
      var rect = new RectangleF(0, 0, 1000, 1000);

      var ranges = new CharacterRange[]{
                    new CharacterRange(0, text.Length)};

      format.SetMeasurableCharacterRanges(ranges);
      format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
      rect = graphics.MeasureCharacterRanges(text, font, rect, format)[0].GetBounds(graphics);

      return rect.Size;
    }

    ///<parameter>hwnd Param</parameter>
    ///<parameter>text Param</parameter>
    ///<parameter>font Param</parameter>
    ///<returns>returns Integer</returns>
    public static int MeasureDisplayStringWidth(IntPtr hwnd, string text, Font font)
    {
      return Convert.ToInt32(MeasureDisplayString(Graphics.FromHwnd(hwnd), text, font).Width);
    }

    ///<parameter>hwnd Param</parameter>
    ///<parameter>text Param</parameter>
    ///<parameter>font Param</parameter>
    ///<returns>returns Integer</returns>
    public static int MeasureDisplayStringHeight(IntPtr hwnd, string text, Font font)
    {
      return Convert.ToInt32(MeasureDisplayString(Graphics.FromHwnd(hwnd), text, font).Height);
    }

    public static void SendControlImageToClipboard(Control target) {
      if (target == null) {
        throw new ArgumentNullException("target");
      }

      using (var image = new Bitmap(target.Width, target.Height)) {
        // draw this form to an image
        target.DrawToBitmap(image, new Rectangle(new Point(0, 0), target.Size));
        // get it on the clipboard ... hard part over
        Clipboard.SetImage(image);
      }
    }

    public static bool GetControlVisibleState(Control control) {
      // Reading the protected state flags of the control. 0x00000002 = "visible" flag
      // There's no easier way to learn if the control "visible" flag is true or false...
      Type controlType = typeof(Control);
      MethodInfo methodInfo = controlType.GetMethod("GetState", BindingFlags.Instance | BindingFlags.NonPublic);
      object[] parameters = new object[] { 0x00000002 };

      return (bool)methodInfo.Invoke(control, parameters);;
    }

    public static void SetControlProperties(Control ctrl, Hashtable propertyList) {
      foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(ctrl)) {
        if (propertyList.Contains(pd.Name)) {
          object value = propertyList[pd.Name];
          try {
            pd.SetValue(ctrl, value);
          } catch (Exception err) {
            ErrorUtil.LogError(err);
          }
        }
      }  
    }

    ///<parameter>parent Parent control</parameter>
    ///<parameter>child  Child control</parameter>
    ///<returns>void</returns>
    public static void SetFillChildControl(Control parent, Control child) {
      // make the control fill its parent
      child.Dock = DockStyle.Fill;

      parent.Controls.Clear();		// Remove all controls attached to parent
      parent.Controls.Add(child);		// Add this control to its parent
    }

    public static Control CloneCtrl(Control ctrl) {
      FormCtrl formCtrl = new FormCtrl(ctrl);
      Control newCtrl = CreateControl(formCtrl.CtrlName, formCtrl.PartialName);
      SetControlProperties(newCtrl, formCtrl.PropertyList);
      return newCtrl;
    }


    /// <summary>
    /// Creates a URL Link as a label.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <returns></returns>
    public static Label CreateLink(string text, Font font) {
      return CreateLink(text, font, BrandedColor.LinkBlue);
    }

    /// <summary>
    /// Creates a URL Link as a label.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <param name="linkColor">The link color.</param>
    /// <returns></returns>
    public static Label CreateLink(string text, Font font, Color linkColor) {
      return new Label() {
        Text = text,
        AutoSize = true,
        ForeColor = linkColor,
        Font = font,
        Cursor = Cursors.Hand
      };
    }

    /// <summary>
    /// Creates a label.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <returns></returns>
    public static Label CreateLabel(string text, Font font) {
      return CreateLabel(text, font, BrandedColor.LinkGray);
    }

    /// <summary>
    /// Creates a label.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <param name="labelColor">Color of the label.</param>
    /// <returns></returns>
    public static Label CreateLabel(string text, Font font, Color labelColor) {
      return new Label() {
        Text = text,
        AutoSize = true,
        ForeColor = labelColor,
        Font = font
      };
    }

    /// <summary>
    /// Creates the link label.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <returns></returns>
    public static LinkLabel CreateLinkLabel(string text) {
      return new LinkLabel() {
        Text = text,
        AutoSize = true
      };
    }

    /// <summary>
    /// Creates a link label.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <returns></returns>
    public static LinkLabel CreateLinkLabel(string text, Font font) {
      LinkLabel linkLabel = CreateLinkLabel(text);
      linkLabel.Font = font;
      return linkLabel;
    }

    /// <summary>
    /// Sets the default link colors for the Link Label control.
    /// </summary>
    /// <param name="linkLabel">The link label to set the default colours for.</param>
    public static void SetDefaultLinkColors(LinkLabel linkLabel) {
      linkLabel.ActiveLinkColor = BrandedColor.OliveGreen;
      linkLabel.DisabledLinkColor = BrandedColor.LightGray;
      linkLabel.LinkColor = BrandedColor.LinkBlue;
      linkLabel.VisitedLinkColor = BrandedColor.LightBlue;
    }

    /// <summary>
    /// This method will determine whether a label is showing an ellipsis.
    /// </summary>
    /// <remarks>
    /// We use the truncate rule to set the text so we are not dependent on the Autoellipsis property.
    /// </remarks>
    /// <param name="label">The label control to check for ellipsis</param>
    /// <returns></returns>
    public static bool IsLabelShowingEllipsis(Label label) {
      return label.PreferredWidth > label.Width;
    }

    /// <summary>
    /// Adds event handlers to the given control and recurse through all the child controls.
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="mouseMoveEventHandler">The mouse move event handler.</param>
    /// <param name="mouseDownEventHandler">The mouse down event handler.</param>
    /// <param name="mouseUpEventHandler">The mouse up event handler.</param>
    /// <param name="mouseHoverEventHandler">The mouse hover event handler.</param>
    /// <param name="mouseLeaveEventHandler">The mouse leave event handler.</param>
    public static void AddRecursiveMouseHandler(Control control, MouseEventHandler mouseMoveEventHandler,
                                                MouseEventHandler mouseDownEventHandler,
                                                MouseEventHandler mouseUpEventHandler, EventHandler mouseHoverEventHandler,
                                                EventHandler mouseLeaveEventHandler) {
      if (mouseMoveEventHandler != null) AddRecursiveMouseMoveHandler(control, mouseMoveEventHandler);
      if (mouseDownEventHandler != null) AddRecursiveMouseDownHandler(control, mouseDownEventHandler);
      if (mouseUpEventHandler != null) AddRecursiveMouseUpHandler(control, mouseUpEventHandler);
      if (mouseHoverEventHandler != null) AddRecursiveMouseHoverHandler(control, mouseHoverEventHandler);
      if (mouseLeaveEventHandler != null) AddRecursiveMouseLeaveHandler(control, mouseLeaveEventHandler);
    }

    /// <summary>
    /// Adds a mouse down event handler to the given control and recurse through all the child controls adding the mouse down event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveMouseDownHandler(Control control, MouseEventHandler eventHandler) 
    {
      control.MouseDown += eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          AddRecursiveMouseDownHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Adds a mouse up event handler to the given control and recurse through all the child controls adding the mouse up event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveMouseUpHandler(Control control, MouseEventHandler eventHandler) 
    {
      control.MouseUp += eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          AddRecursiveMouseUpHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Adds a mouse move event handler to the given control and recurse through all the child controls adding the mouse move event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveMouseMoveHandler(Control control, MouseEventHandler eventHandler) 
    {
      control.MouseMove += eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          AddRecursiveMouseMoveHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Removes a mouse move event handler to the given control and recurse through all the child controls removing the mouse move event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void RemoveRecursiveMouseMoveHandler(Control control, MouseEventHandler eventHandler) 
    {
      control.MouseMove -= eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          RemoveRecursiveMouseMoveHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Adds a mouse hover event handler to the given control and recurse through all the child controls adding the mouse hover event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveMouseHoverHandler(Control control, EventHandler eventHandler) 
    {
      control.MouseHover += eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          AddRecursiveMouseHoverHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Adds a mouse leave event handler to the given control and recurse through all the child controls adding the mouse leave event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveMouseLeaveHandler(Control control, EventHandler eventHandler) 
    {
      control.MouseLeave += eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          AddRecursiveMouseLeaveHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Removes a mouse leave event handler to the given control and recurse through all the child controls removing the mouse leave event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void RemoveRecursiveMouseLeaveHandler(Control control, EventHandler eventHandler) 
    {
      control.MouseLeave -= eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          RemoveRecursiveMouseLeaveHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Adds a mouse enter event handler to the given control and recurse through all the child controls adding the mouse enter event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveMouseEnterHandler(this Control control, EventHandler eventHandler) 
    {
      control.MouseEnter += eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          AddRecursiveMouseEnterHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Removes a mouse enter event handler to the given control and recurse through all the child controls removing the mouse enter event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void RemoveRecursiveMouseEnterHandler(this Control control, EventHandler eventHandler) 
    {
      control.MouseEnter -= eventHandler;
      if (control.Controls.Count > 0) 
      {
        foreach (Control childControl in control.Controls)
          RemoveRecursiveMouseEnterHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Converts a point from child coordinates to parent coordinates.
    /// </summary>
    /// <param name="point">The point to covert.</param>
    /// <param name="child">The child control (source of this point).</param>
    /// <param name="parent">The parent control (converted to this point)</param>
    /// <returns>The point client to the parent control.</returns>
    public static Point ChildPointToParent(Point point, Control child, Control parent) {
      Point screenPoint = child.PointToScreen(point);
      Point parentPoint = parent.PointToClient(screenPoint);
      
      return parentPoint;
    }

    /// <summary>
    /// Adds a key down event handler to the given control and recurse through all the child controls adding the key down event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void AddRecursiveKeyboardKeyDownHandler(Control control, KeyEventHandler eventHandler) {
      // Just in case we already added it, we don't want to add it again and hook it twice.
      control.KeyDown -= eventHandler;

      control.KeyDown += eventHandler;
      if (control.Controls.Count > 0) {
        foreach (Control childControl in control.Controls)
          AddRecursiveKeyboardKeyDownHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Removes a key down event handler to the given control and recurse through all the child controls removing the key down event handler
    /// </summary>
    /// <param name="control">The parent control.</param>
    /// <param name="eventHandler">The event handler.</param>
    public static void RemoveRecursiveKeyboardKeyDownHandler(Control control, KeyEventHandler eventHandler) {
      control.KeyDown -= eventHandler;
      if (control.Controls.Count > 0) {
        foreach (Control childControl in control.Controls)
          RemoveRecursiveKeyboardKeyDownHandler(childControl, eventHandler);
      }
    }

    /// <summary>
    /// Centers the control horizontally based on its parent.
    /// </summary>
    /// <param name="control">The control to center horizontally on its parent.</param>
    public static void CenterHorizontally(this Control control)
    {
      CenterHorizontally(control, control.Parent.ClientRectangle);
    }

    /// <summary>
    /// Centers the control horizontally based on the specified bounds.
    /// </summary>
    /// <param name="control">The control to center horizontally.</param>
    /// <param name="bounds">[Optional] The bounds to center the control around.</param>
    public static void CenterHorizontally(this Control control, Rectangle bounds)
    {
      Rectangle parentBounds = bounds;
      control.Left = (parentBounds.Width - control.Width) / 2;
    }

    /// <summary>
    /// Centers the control vertically based on its parent.
    /// </summary>
    /// <param name="control">The control to center vertically on its parent.</param>
    public static void CenterVertically(this Control control)
    {
      CenterVertically(control, control.Parent.ClientRectangle);
    }

    /// <summary>
    /// Centers the control vertically based on the specified bounds.
    /// </summary>
    /// <param name="control">The control to center horizontally.</param>
    /// <param name="bounds">[Optional] The bounds to center the control around.</param>
    public static void CenterVertically(this Control control, Rectangle bounds)
    {
      Rectangle parentBounds = bounds;
      control.Top = (parentBounds.Height - control.Height) / 2;
    }
  }
}
