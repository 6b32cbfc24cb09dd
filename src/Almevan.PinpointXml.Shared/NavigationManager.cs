/*
 * Opens the XML search and filter screens: a resizable standalone window holding the search and
 * filter control, a message filter control placed inside it, and the options dialog. Each method
 * creates a new presenter, gives it to a new view and returns the presenter so the caller can keep
 * working with it. The shared instance is reached through Instance.
 */
using Almevan.PinpointXml.Shared.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.PinpointXml.Shared
{
  /// <summary>
  /// https://stackoverflow.com/questions/1669683/how-to-create-a-threadsafe-singleton/1669720
  /// </summary>
  public class NavigationManager
  {
    private static NavigationManager _instance;
    private static readonly object padlock = new object();

    protected NavigationManager()
    {
    }

    public static NavigationManager Instance
    {
      get
      {
        // Double-checked locking: the second null test inside the lock stops two threads that both
        // saw null from each creating an instance.
        if (_instance == null)
        {
          lock (padlock)
          {
            if (_instance == null)
            {
              _instance = new NavigationManager();
            }
          }
        }
        return _instance;
      }
    }

    internal MessageFilterControlPresenter ShowMessageFilter(SearchAndFilterControl searchAndFilterControl)
    {
      MessageFilterControlPresenter messageFilterControlPresenter =
                new MessageFilterControlPresenter();
      MessageFilterControl messageFilterControl = new MessageFilterControl(messageFilterControlPresenter);
      // The control is placed inside the given search control instead of a window of its own.
      searchAndFilterControl.AddMessageFilterControl(messageFilterControl);

      return messageFilterControlPresenter;
    }

    internal OptionPresenter ShowOption(Form parentForm)
    {
      OptionPresenter optionPresenter = new OptionPresenter();
      // The form is not stored; only the presenter is handed back.
      new Option(optionPresenter).ShowModal(parentForm);
      return optionPresenter;
    }

    public SearchAndFilterControlPresenter ShowSearchAndFilterControl(Form owner)
    {
      SearchAndFilterControlPresenter searchAndFilterControlPresenter =
                new SearchAndFilterControlPresenter();
      SearchAndFilterControl searchAndFilterControl = new SearchAndFilterControl(searchAndFilterControlPresenter);
      string title = ResourceUtil.GetResource(Almevan.PinpointXml.Shared.Resources.Resource.ResourceManager,
                                                                "ttlNavigationManager_SearchAndFilter");

      // The window starts at 1024 by 768, cannot shrink below 800 by 600, and can be minimized or
      // maximized.
      var searchAndFilterForm = new Almevan.Shared.UI.GenericDialog
      {
        MinimizeBox = true,
        MaximizeBox = true,
        MinimumSize = new Size(800, 600),
        Size = new Size(1024, 768),
        Text = title
      };
      searchAndFilterForm.AddControl(searchAndFilterControl);

      // With an owner, the window stays in front of it and is minimized and closed with it;
      // without one it is independent. Both calls are modeless, so the presenter is returned at
      // once.
      if (owner != null)
      {
        searchAndFilterForm.Show(owner);
        return searchAndFilterControlPresenter;
      }

      searchAndFilterForm.Show();
      return searchAndFilterControlPresenter;
    }
  }
}
