/*
 * A Windows Forms control holds a menu bar and a main panel, and it does no work of its own. Each
 * menu click is turned into a public event, and whoever subscribes does the work. The constructor
 * stores the presenter, builds the controls and applies display settings before registering with
 * the presenter, so the presenter gets a view that is already fully built. The recent-file
 * submenus are rebuilt each time the File menu opens: the control raises "needed" events and the
 * handlers fill in the lists. Disposal unhooks every menu handler and then unregisters the view.
 */
using Almevan.PinpointXml.Shared.Presentation;
using Almevan.PinpointXml.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using System;
using System.Windows.Forms;

namespace Almevan.PinpointXml.Shared
{
  public partial class SearchAndFilterControl : GenericDialogControl, ISearchAndFilterControlView
  {
    /// <summary>
    /// Comes from the constructor and is kept so that Dispose can unregister the view from the same
    /// presenter.
    /// </summary>
    private SearchAndFilterControlPresenter _presenter;

    /// <summary>
    /// Raised with a new, empty args object. Subscribers fill RecentFiles, and the File menu shows
    /// that list. With no subscriber the list stays as the args object was built.
    /// </summary>
    public event EventHandler<RecentFilesNeededEventArgs> RecentMessages_Needed;
    public event EventHandler<RecentFilesNeededEventArgs> RecentSearchAndFilterSettings_Needed;
    /// <summary>
    /// The payload is the Tag of the recent-message menu item that was clicked.
    /// </summary>
    public event EventHandler<ObjectEventArgs> RecentMessage_Clicked;
    public event EventHandler<ObjectEventArgs> RecentSearchAndFilterSettings_Clicked;
    public event EventHandler<EventArgs> New_Clicked;
    public event EventHandler<EventArgs> OpenMessage_Clicked;
    public event EventHandler<EventArgs> OpenSearchAndFilterSettings_Clicked;
    public event EventHandler<EventArgs> SaveMessage_Clicked;
    public event EventHandler<EventArgs> SaveSearchAndFilterSettings_Clicked;
    public event EventHandler<EventArgs> OpenFind_Clicked;
    public event EventHandler<EventArgs> OpenReplace_Clicked;
    public event EventHandler<EventArgs> OpenOptions_Clicked;

    public SearchAndFilterControl(SearchAndFilterControlPresenter presenter)
    {
      _presenter = presenter;
      InitializeComponent();
      InitializeDisplay();

      // Registration comes last, so the presenter gets a view whose menu items and renderer are
      // already set up.
      _presenter.RegisterView(this, Resource.ResourceManager);
    }

    /// <summary>
    /// Runs on every opening, so both submenus show the latest lists. Any exception from the
    /// handlers or from MenuUtil is logged and not rethrown, so the menu still opens.
    /// </summary>
    private void mnuMenuFile_DropDownOpening(object sender, EventArgs e)
    {
      try
      {
        var recentMessagesNeeded = new RecentFilesNeededEventArgs();
        OnRecentMessages_Needed(recentMessagesNeeded);
        // The click handler passed here is the one Dispose later removes through
        // MenuUtil.UnbindEvent. The two calls must name the same method, or the generated items
        // stay bound.
        MenuUtil.UpdateRecentFiles(mnuMenuFileRecentMessage, recentMessagesNeeded.RecentFiles,
                                                    mnuMenuFileRecentMessage_Click, null, null);
        var recentSearchAndFilterSettingsNeeded = new RecentFilesNeededEventArgs();
        OnRecentSearchAndFilterSettings_Needed(recentSearchAndFilterSettingsNeeded);
        MenuUtil.UpdateRecentFiles(mnuMenuFileRecentSearchAndFilterSettings, recentSearchAndFilterSettingsNeeded.RecentFiles,
                                                    mnuMenuFileRecentSearchAndFilterSettings_Click, null, null);
      }
      catch (Exception ex)
      {
        ErrorUtil.LogError(ex);
      }
    }

    private void mnuMenuFileRecentMessage_Click(object sender, EventArgs e)
    {
      // The sender must be a ToolStripMenuItem. Its Tag is passed on unchanged as the event's
      // object.
      OnRecentMessage_Clicked(new ObjectEventArgs((sender as ToolStripMenuItem).Tag));
    }

    private void mnuMenuFileRecentSearchAndFilterSettings_Click(object sender, EventArgs e)
    {
      OnRecentSearchAndFilterSettings_Clicked(new ObjectEventArgs((sender as ToolStripMenuItem).Tag));
    }

    private void mnuMenuFileNew_Click(object sender, EventArgs e)
    {
      OnNew_Clicked(EventArgs.Empty);
    }

    private void mnuMenuFileOpenMessage_Click(object sender, EventArgs e)
    {
      OnOpenMessage_Clicked(EventArgs.Empty);
    }

    private void mnuMenuFileOpenSearchAndFilterSettings_Click(object sender, EventArgs e)
    {
      OnOpenSearchAndFilterSettings_Clicked(EventArgs.Empty);
    }

    private void mnuMenuFileSaveMessage_Click(object sender, EventArgs e)
    {
      OnSaveMessage_Clicked(EventArgs.Empty);
    }

    private void mnuMenuFileSaveSearchAndFilterSettings_Click(object sender, EventArgs e)
    {
      OnSaveSearchAndFilterSettings_Clicked(EventArgs.Empty);
    }

    private void mnuMenuFileQuit_Click(object sender, EventArgs e)
    {
      try
      {
        // Quit closes the hosting form through CloseForm. A failure is logged instead of being
        // thrown back into the menu.
        CloseForm();
      }
      catch (Exception ex)
      {
        ErrorUtil.LogError(ex);
      }
    }

    private void mnuMenuToolsFind_Click(object sender, EventArgs e)
    {
      OnOpenFind_Clicked(EventArgs.Empty);
    }

    private void mnuMenuToolsReplace_Click(object sender, EventArgs e)
    {
      OnOpenReplace_Clicked(EventArgs.Empty);
    }

    private void mnuMenuToolsOptions_Click(object sender, EventArgs e)
    {
      OnOpenOptions_Clicked(EventArgs.Empty);
    }

    /// <summary>
    /// Navigation is left to NavigationManager with this control as the owner, and the presenter it
    /// returns goes back to the caller. ShowOption passes TopForm instead.
    /// </summary>
    public MessageFilterControlPresenter ShowMessageFilter()
    {
      return NavigationManager.Instance.ShowMessageFilter(this);
    }

    public OptionPresenter ShowOption()
    {
      return NavigationManager.Instance.ShowOption(TopForm);
    }

    internal void AddMessageFilterControl(MessageFilterControl control)
    {
      // Clearing first means the panel holds at most one filter control, and a second call
      // replaces the first.
      panMain.Controls.Clear();
      control.Dock = DockStyle.Fill;
      panMain.Controls.Add(control);
    }

    /// <summary>
    /// Like every On... method below, this one checks for subscribers before it invokes, so raising
    /// an event with no handlers does nothing.
    /// </summary>
    protected void OnRecentMessages_Needed(RecentFilesNeededEventArgs e)
    {
      if (RecentMessages_Needed != null)
      {
        RecentMessages_Needed(this, e);
      }
    }

    protected void OnRecentSearchAndFilterSettings_Needed(RecentFilesNeededEventArgs e)
    {
      if (RecentSearchAndFilterSettings_Needed != null)
      {
        RecentSearchAndFilterSettings_Needed(this, e);
      }
    }

    protected void OnRecentMessage_Clicked(ObjectEventArgs e)
    {
      if (RecentMessage_Clicked != null)
      {
        RecentMessage_Clicked(this, e);
      }
    }

    protected void OnRecentSearchAndFilterSettings_Clicked(ObjectEventArgs e)
    {
      if (RecentSearchAndFilterSettings_Clicked != null)
      {
        RecentSearchAndFilterSettings_Clicked(this, e);
      }
    }

    protected void OnNew_Clicked(EventArgs e)
    {
      if (New_Clicked != null)
      {
        New_Clicked(this, e);
      }
    }
    protected void OnOpenMessage_Clicked(EventArgs e)
    {
      if (OpenMessage_Clicked != null)
      {
        OpenMessage_Clicked(this, e);
      }
    }
    protected void OnOpenSearchAndFilterSettings_Clicked(EventArgs e)
    {
      if (OpenSearchAndFilterSettings_Clicked != null)
      {
        OpenSearchAndFilterSettings_Clicked(this, e);
      }
    }
    protected void OnSaveMessage_Clicked(EventArgs e)
    {
      if (SaveMessage_Clicked != null)
      {
        SaveMessage_Clicked(this, e);
      }
    }
    protected void OnSaveSearchAndFilterSettings_Clicked(EventArgs e)
    {
      if (SaveSearchAndFilterSettings_Clicked != null)
      {
        SaveSearchAndFilterSettings_Clicked(this, e);
      }
    }
    protected void OnOpenFind_Clicked(EventArgs e)
    {
      if (OpenFind_Clicked != null)
      {
        OpenFind_Clicked(this, e);
      }
    }
    protected void OnOpenReplace_Clicked(EventArgs e)
    {
      if (OpenReplace_Clicked != null)
      {
        OpenReplace_Clicked(this, e);
      }
    }
    protected void OnOpenOptions_Clicked(EventArgs e)
    {
      if (OpenOptions_Clicked != null)
      {
        OpenOptions_Clicked(this, e);
      }
    }

    private void InitializeDisplay()
    {
      mnuMenu.Renderer = MenuRenderer.Instance;
      // Replace stays hidden, so its click handler cannot be reached from the menu unless
      // something makes the item available again.
      mnuMenuToolsReplace.Available = false;
    }

    /// <summary>
    /// Only a disposing call touches managed objects. The handler removal and unregistration sit in
    /// a try whose exceptions are swallowed, so that components and the base class are still
    /// disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        try
        {
          MenuUtil.UnbindEvent(mnuMenuFileRecentMessage, mnuMenuFileRecentMessage_Click);
          MenuUtil.UnbindEvent(mnuMenuFileRecentSearchAndFilterSettings, mnuMenuFileRecentSearchAndFilterSettings_Click);
          mnuMenuFile.DropDownOpening -= mnuMenuFile_DropDownOpening;
          mnuMenuFileNew.Click -= mnuMenuFileNew_Click;
          mnuMenuFileOpenMessage.Click -= mnuMenuFileOpenMessage_Click;
          mnuMenuFileOpenSearchAndFilterSettings.Click -= mnuMenuFileOpenSearchAndFilterSettings_Click;
          mnuMenuFileSaveMessage.Click -= mnuMenuFileSaveMessage_Click;
          mnuMenuFileSaveSearchAndFilterSettings.Click -= mnuMenuFileSaveSearchAndFilterSettings_Click;
          mnuMenuFileQuit.Click -= mnuMenuFileQuit_Click;
          mnuMenuToolsFind.Click -= mnuMenuToolsFind_Click;
          mnuMenuToolsReplace.Click -= mnuMenuToolsReplace_Click;
          mnuMenuToolsOptions.Click -= mnuMenuToolsOptions_Click;

          // The presenter is unregistered after the menu handlers are gone, so no click can reach
          // it while it is being detached.
          if (_presenter != null)
          {
            _presenter.UnregisterView();
          }
        }
        catch { }

        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }


  }
}
