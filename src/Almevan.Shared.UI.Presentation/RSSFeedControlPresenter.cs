/*
 * Shows an RSS feed in a view and opens clicked items in the browser. DisplayData stores the model
 * in the view, sets the title and starts a load when a feed URL is present; Refresh repeats the
 * load for the URL of the model the view holds. Each load fetches the feed on a new background
 * thread, adds each item to the view, and raises RSSFeed_Updated. The wait icon is shown before
 * the thread starts and hidden once the fetch returns or fails. View calls made from the worker
 * thread go through the view's InvokeMethod whenever InvokeMethodRequired is true.
 */
using System;
using System.Diagnostics;
using System.Resources;
using System.Threading;
using Almevan.Shared.Util;

namespace Almevan.Shared.UI.Presentation
{
    public class RSSFeedControlPresenter : PresenterBase
    {
        #region Fields

        private IRSSFeedControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        public event EventHandler<RSSFeedEventArgs> RSSFeed_Updated;

        #endregion

        #region Methods

        public void RegisterView(IRSSFeedControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                _view = view;
                _resourceManager = resourceManager;

                _view.Refresh_Clicked += View_Refresh_Clicked;
                _view.Item_Clicked += View_Item_Clicked;
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Refresh_Clicked -= View_Refresh_Clicked;
                    _view.Item_Clicked -= View_Item_Clicked;
                }
            }
            catch
            {
            }
        }

        #region Controls events
        /// <summary>
        /// The model is stored in the view even when it is null, which later makes Refresh do
        /// nothing. A load starts only for a non-empty URL.
        /// </summary>
        public void DisplayData(RSSFeedModel data)
        {
            try
            {
                _view.RSSFeed = data;
                if (data != null)
                {
                    _view.Title = data.Title;
                    if (!string.IsNullOrEmpty(data.RSSFeedUrl))
                    {
                        LoadRSSFeed(data.RSSFeedUrl);
                    }
                }
            }
            catch (Exception e)
            {
                ManageException(ErrorType.UnsafeAccess, e);
            }
        }

        private void View_Item_Clicked(object sender, RSSFeedItemEventArgs e)
        {
            try
            {
                // Only absolute http or https URLs are opened. Anything else, such as a relative
                // link or another scheme, is ignored without a message. Process.Start hands the
                // URL to the system's default handler.
                if (e != null && !string.IsNullOrEmpty(e.Url))
                {
                    Uri uri;
                    if (Uri.TryCreate(e.Url, UriKind.Absolute, out uri) &&
                        (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                    {
                        Process.Start(uri.AbsoluteUri);
                    }
                }
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        private void View_Refresh_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Uses the model the view holds from DisplayData. Without a model or URL, Refresh
                // does nothing.
                if (_view.RSSFeed != null && !string.IsNullOrEmpty(_view.RSSFeed.RSSFeedUrl))
                {
                    LoadRSSFeed(_view.RSSFeed.RSSFeedUrl);
                }
            }
            catch (Exception error)
            {
                ManageException(ErrorType.UnsafeAccess, error);
            }
        }

        #endregion

        #region Events handling

        /// <summary>
        /// Called from the worker thread in LoadRSSFeedThread without marshalling, so subscribers
        /// run on that thread.
        /// </summary>
        protected void OnRSSFeed_Updated(object sender, RSSFeedEventArgs e)
        {
            if (RSSFeed_Updated != null)
            {
                RSSFeed_Updated(sender, e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// The icon is shown on the calling thread first. Each call then starts a new thread
        /// without waiting for or stopping any earlier one.
        /// </summary>
        private void LoadRSSFeed(string url)
        {
            ShowWaitIcon();

            Thread thread = new Thread(new ParameterizedThreadStart(LoadRSSFeedThread));
            thread.Start(url);
        }

        private void LoadRSSFeedThread(object data)
        {
            try
            {
                string url = (string)data;

                // The icon is hidden right after the fetch, before any items are added, so it also
                // disappears when the feed or its items are null. In that case no event is raised.
                RSSFeed rssFeed = RSSFeedUtil.GetRSSFeed(url);

                HideWaitIcon();

                if (rssFeed != null &&
                    rssFeed.Items != null)
                {
                    foreach (RSSFeedItem item in rssFeed.Items)
                    {
                        AddItem(item.Title, item.Link, item.DescriptionText);
                    }

                    OnRSSFeed_Updated(this, new RSSFeedEventArgs(rssFeed));
                }
            }
            catch (Exception e)
            {
                // A failed fetch hides the icon and logs the error. Nothing reaches
                // ManageException or RSSFeed_Updated.
                HideWaitIcon();

                ErrorUtil.LogError(e);
            }
        }

        protected delegate void AddItemDelegate(string title, string url, string description);
        /// <summary>
        /// When called off the view's thread, it re-invokes itself through InvokeMethod with the
        /// same arguments. That second call takes the else branch. Exceptions from the view are
        /// logged, not rethrown.
        /// </summary>
        private void AddItem(string title, string url, string description)
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new AddItemDelegate(AddItem), new object[] { title, url, description });
            }
            else
            {
                try
                {
                    _view.AddItem(title, url, description);
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                }
            }
        }

        protected delegate void ShowWaitIconDelegate();
        /// <summary>
        /// Same marshalling pattern as AddItem, with no arguments. It calls the view's
        /// ShowLoadingIcon on the view's thread.
        /// </summary>
        private void ShowWaitIcon()
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new ShowWaitIconDelegate(ShowWaitIcon), new object[0]);
            }
            else
            {
                try
                {
                    _view.ShowLoadingIcon();
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                }
            }
        }

        protected delegate void HideWaitIconDelegate();
        /// <summary>
        /// Same marshalling pattern as AddItem. It is called from the worker thread on both the
        /// success and failure paths.
        /// </summary>
        private void HideWaitIcon()
        {
            if (_view.InvokeMethodRequired)
            {
                _view.InvokeMethod(new HideWaitIconDelegate(HideWaitIcon), new object[0]);
            }
            else
            {
                try
                {
                    _view.HideLoadingIcon();
                }
                catch (Exception e)
                {
                    ErrorUtil.LogError(e);
                }
            }
        }

        #endregion

        #endregion
    }
}
