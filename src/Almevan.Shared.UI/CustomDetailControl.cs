/*
 * Builds a detail panel from a list of custom entries and reports what the user does there through
 * events. Each distinct group becomes a page of a stacked page view holding a tab control, and
 * each entry becomes a tab page holding a grid, a multiline text box or a picture box with browse
 * and clear links, depending on its type. Value changes, grid delete-all/import, image
 * double-click and the image browse/clear links are all raised as events. A browse or clear click
 * stores the clicked link's tag array in a field. CustomControlValueImage and UpdateImage then
 * read those arrays, and UpdateImage resets both. ClearCustomControl must run before groups are
 * added again, because group names are dictionary keys.
 */
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Almevan.Shared.UI
{
    public class CustomDetailControl : BaseControl, ICustomDetailControlView
    {
        /// <summary>
        /// Lets UpdateGridContent call itself through Invoke, so a call started on a worker thread
        /// runs on the UI thread.
        /// </summary>
        protected delegate void UpdateGridContentDelegate(CxGridView grid);

        #region Private Members
        /// <summary>
        /// Used with CUSTOM_CONTROL_HEIGHT to set MinimumSize. For example, 3 groups give 3 * 25 +
        /// 350 = 425 pixels of minimum height.
        /// </summary>
        private const int GROUP_HEADER_HEIGHT = 25;
        private const int CUSTOM_CONTROL_HEIGHT = 350;

        /// <summary>
        /// Registered in the constructor and unregistered in Dispose.
        /// </summary>
        private CustomDetailControlPresenter _presenter;

        private CustomDetailModel _customDetail;
        /// <summary>
        /// Maps each group name to the tab control on its stack page. AddTabPage uses it to find
        /// where an entry's tab page goes.
        /// </summary>
        private Dictionary<String, CxTabControl> _tabControls;

        /// <summary>
        /// Tag array {image value, PictureBox, LinkLabel} from the last browse-link click. It is
        /// read by CustomControlValueImage and UpdateImage, and UpdateImage sets it back to null.
        /// </summary>
        private object[] _browseLinkTag = null;
        /// <summary>
        /// Tag array from the last clear-link click. UpdateImage uses it when there is no usable
        /// browse tag, then sets it back to null.
        /// </summary>
        private object[] _clearLinkTag = null;

        private int _browseButtonWidth;

        private System.ComponentModel.IContainer components = null;
        private CxStackControl stackControl;
        #endregion

        #region .ctor

        /// <summary>
        /// InitializeComponent runs before RegisterView so that stackControl already exists when
        /// the view is handed to the presenter.
        /// </summary>
        public CustomDetailControl(CustomDetailControlPresenter presenter)            
        {
            _presenter = presenter;
            InitializeComponent();

            _presenter.RegisterView(this, Resource.ResourceManager);
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Created lazily, so a read never returns null, even after ClearCustomControl.
        /// </summary>
        private Dictionary<String, CxTabControl> TabControls 
        {
            get
            {                
                if(_tabControls == null)
                {
                    _tabControls = new Dictionary<String, CxTabControl>();
                }
                return _tabControls;
            }
            set
            {
                _tabControls = value;
            }
        }

        #endregion


        #region Event Handlers

        /// <summary>
        /// This and the next three handlers all forward to the single
        /// CustomControlValue_PropertyChanged event and keep the original sender, so subscribers
        /// tell entries apart by sender. DataChangedEventArgs is passed where
        /// PropertyChangedEventArgs is expected, so it derives from that type.
        /// </summary>
        private void gridValue_EntryData_Changed(object sender, DataChangedEventArgs e)
        {
            OnCustomControlValue_PropertyChanged(sender, e);
        }

        private void gridValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            OnCustomControlValue_PropertyChanged(sender, e);
        }

        private void textValue_Data_Changed(object sender, DataChangedEventArgs e)
        {
            OnCustomControlValue_PropertyChanged(sender, e);
        }

        private void imageValue_Data_Changed(object sender, DataChangedEventArgs e)
        {
            OnCustomControlValue_PropertyChanged(sender, e);
        }

        /// <summary>
        /// Raised when an image box is double-clicked. The stored image stream is copied into a new
        /// MemoryStream so the subscriber gets its own stream, starting at position 0. The image
        /// value must have both a file name and a stream, otherwise nothing is raised. Exceptions
        /// are logged, not rethrown.
        /// </summary>
        private void CustomControlValue_Image_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                PictureBox pictureBox = sender as PictureBox;
                if(pictureBox != null)
                {
                    CustomControlValueImage value = pictureBox.Tag as CustomControlValueImage;
                    if (value != null && !string.IsNullOrEmpty(value.FileName) && value.FileStream != null)
                    {
                        System.IO.MemoryStream stream = new System.IO.MemoryStream();
                        // Image.FromStream in AddCustomControls reads from the stream's current
                        // position and leaves it moved. Rewinding here makes the copy include the
                        // whole file.
                        value.FileStream.Position = 0;
                        StreamUtil.CopyStream(value.FileStream, stream);
                        stream.Position = 0;
                        OnCustomControlValue_Image_Clicked(this, new ImageEventArgs(value.FileName, stream));
                    }
                }                
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Stores the link's tag even when the checks below fail. The event carries no data, so
        /// subscribers read the clicked image through the CustomControlValueImage property, which
        /// repeats the same checks.
        /// </summary>
        private void CustomControlValue_Image_Browse_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel linkLabel = sender as LinkLabel;
                if (linkLabel != null)
                {
                    _browseLinkTag = linkLabel.Tag as object[];
                    if (_browseLinkTag != null && _browseLinkTag.Count() > 1)
                    {
                        if (_browseLinkTag[0] is CustomControlValueImage &&
                            _browseLinkTag[1] is PictureBox)
                        {
                            OnCustomControlValue_ImageBrowse_Clicked(this, new EventArgs());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Needs exactly three tag elements of the expected types. It passes the image value to
        /// subscribers and keeps the tag so a later UpdateImage call can blank that picture box.
        /// </summary>
        private void CustomControlValue_Image_Clear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                LinkLabel linkLabel = sender as LinkLabel;
                if (linkLabel != null)
                {
                    _clearLinkTag = linkLabel.Tag as object[];
                    if (_clearLinkTag != null && _clearLinkTag.Count() == 3)
                    {
                        if (_clearLinkTag[0] is CustomControlValueImage &&
                            _clearLinkTag[1] is PictureBox &&
                            _clearLinkTag[2] is LinkLabel)
                        {
                            OnCustomControlValue_ImageClear_Clicked(this, new ObjectEventArgs(_clearLinkTag[0]));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Only image tab pages have a PictureBox in Tag, so grid and text pages pass through
        /// without any change. On image pages the size mode is recomputed to match the new page
        /// size.
        /// </summary>
        private void tabPage_Resize(object sender, EventArgs e)
        {
            try
            {
                RadPageViewPage tabPage = sender as RadPageViewPage;
                if (tabPage != null && tabPage.Tag != null)
                {
                    PictureBox pictureBox = tabPage.Tag as PictureBox;
                    if (pictureBox != null)
                    {
                        AdjustImageDisplay(pictureBox);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// When the user switches tabs, the custom columns of the grid on the newly selected page,
        /// if it has one, are refreshed.
        /// </summary>
        private void tabControl_SelectedPageChanged(object sender, EventArgs e)
        {
            try
            {
                CxTabControl tabControl = sender as CxTabControl;
                if (tabControl != null && tabControl.SelectedPage != null)
                {
                    CxGridView grid = tabControl.SelectedPage.Controls.OfType<CxGridView>().FirstOrDefault();
                    if(grid != null)
                    {
                        // The worker thread only hands the work back to the UI thread through
                        // UpdateGridContent's Invoke, so the refresh itself runs on the UI thread
                        // after this handler returns.
                        System.Threading.Thread thread = new System.Threading.Thread(UpdateGridContentThread);
                        thread.Start(grid);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        #endregion

        #region Public Methods

        public CustomDetailModel CustomDetail
        {
            set { _customDetail = value; }
            get { return _customDetail; }
        }

        /// <summary>
        /// Returns the image value from the last browse click. It returns null if there was no
        /// browse click, if the tag failed the checks, or after UpdateImage has reset the tag.
        /// </summary>
        public CustomControlValueImage CustomControlValueImage
        {
            get
            {
                if (_browseLinkTag != null && _browseLinkTag.Count() > 1)
                {
                    if (_browseLinkTag[0] is CustomControlValueImage &&
                        _browseLinkTag[1] is PictureBox)
                    {
                        return _browseLinkTag[0] as CustomControlValueImage;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Removes all generated content. The group map is emptied first so AddStackPages can add
        /// the same group names again. ToList takes a snapshot, so disposing pages does not change
        /// the collection being enumerated.
        /// </summary>
        public void ClearCustomControl()
        {
            TabControls.Clear();
            foreach (RadPageViewPage page in stackControl.Pages.ToList())                             
            {
                page.Dispose();
            }
            stackControl.Pages.Clear();
        }        

        /// <summary>
        /// Does nothing for a null list. Groups are taken in first-seen order and then reversed.
        /// For groups A, B, A the distinct list is [A, B], which becomes [B, A]. Stack pages are
        /// then added for B and then A, and A, the group seen first, ends up selected. Entries are
        /// sorted by group and then by Sequence, so tab order within a group follows Sequence. An
        /// entry whose Type is not handled, or whose Value is not the matching type, still gets a
        /// tab page, but an empty one.
        /// </summary>
        public void AddCustomControls(List<CustomDetailEntryModel> controls)
        {
            if (controls != null)
            {                
                // Paired with ResumeDrawing at the end of this method so the control is not
                // redrawn once per added control.
                ControlUtil.SuspendDrawing(this);

                List<string> groups = (from entry in controls select entry.Group).Distinct().ToList();
                groups.Reverse();

                AddStackPages(groups);

                List<CustomDetailEntryModel> orderedControls =
                            (from c in controls orderby c.Group, c.Sequence ascending select c).ToList();

                for(int i=0; i<orderedControls.Count; i++)
                {
                    CustomDetailEntryModel control = orderedControls[i];
                    
                    // Returns null only when the group has no tab control, which cannot happen for
                    // groups just added by AddStackPages.
                    RadPageViewPage tabPage = AddTabPage(control.Name, control.Group);

                    if(tabPage != null)
                    {
                        switch (control.Type)
                        {
                            case CustomControlType.Grid:
                                
                                CustomControlValueGrid gridValue = control.Value as CustomControlValueGrid;
                                if (gridValue != null)
                                {
                                    CxGridView grid = new CxGridView
                                    {
                                        AutoGenerateColumns = false,
                                        AutoSizeColumnsMode = GridViewAutoSizeColumnsMode.Fill,
                                        AllowCellContextMenu = false,
                                        AllowColumnHeaderContextMenu = false,
                                        AllowAddNewRow = false,
                                        AllowUserToAddRows = true,
                                        AllowUserToImportRows = true,
                                        AllowUserToDeleteRows = true,
                                        AddRowOnAddClick = true, 
                                        DeleteRowOnDeleteClick = true,
                                        EnableGrouping = true,
                                        EnableFiltering = true,
                                        ShowFilteringRow = false,
                                        ShowHeaderCellButtons = true,
                                        ShowRowHeaderColumn = false,
                                        Name = control.Name,
                                        ReadOnly = control.IsReadOnly                                        
                                    };

                                    // Both handlers pass gridValue, the data model rather than the
                                    // grid, as the sender. Import also passes the clicked sender
                                    // inside ObjectEventArgs.
                                    grid.DeleteAll_Clicked += (s, e) => {
                                        OnCustomControl_DeleteAll_Clicked(gridValue, EventArgs.Empty);                                        
                                    };

                                    grid.ImportClick += (s, e) => {
                                        OnCustomControl_Import_Clicked(gridValue, new ObjectEventArgs(s));
                                    };

                                    // A fixed 30-pixel delete column added before the custom
                                    // columns. It cannot be filtered, grouped, resized or sorted.
                                    grid.Columns.Add(new CustomDeleteColumn
                                    {
                                        AllowFiltering = false,
                                        AllowGroup = false,
                                        AllowResize = false,
                                        AllowSort = false,
                                        MaxWidth = 30,
                                        MinWidth = 30,
                                        Width = 30,
                                        Name = "Delete"
                                    });

                                    // The column model is assigned before DisplayCustomColumns and
                                    // SetDataSourceCustomColumn are called, and the data source is
                                    // bound after them.
                                    grid.CustomColumnModel = gridValue;
                                    grid.CustomColumnOffset = -1;                                    
                                    grid.DisplayCustomColumns();
                                    grid.SetDataSourceCustomColumn();

                                    // Wraps Entries in a BindingSource so the grid shows the
                                    // model's row list.
                                    grid.DataSource = new BindingSource { DataSource = gridValue.Entries };

                                    // Starts a refresh of the custom column cells. The work is
                                    // sent back to the UI thread, which is still busy in this
                                    // loop, so the refresh runs only after this method returns and
                                    // the message loop processes it.
                                    System.Threading.Thread thread = new System.Threading.Thread(UpdateGridContentThread);
                                    thread.Start(grid);

                                    tabPage.Controls.Add(grid);
                                    grid.Dock = DockStyle.Fill;

                                    // Forwards later changes to the grid model through
                                    // CustomControlValue_PropertyChanged.
                                    gridValue.PropertyChanged += gridValue_PropertyChanged;                                                                        
                                }                                
                                break;
                            case CustomControlType.Text:
                                                                
                                CustomControlValueText textValue = control.Value as CustomControlValueText;
                                if (textValue != null)
                                {
                                    TextBox textBox = new TextBox();
                                    textBox.Name = control.Name;
                                    textBox.Multiline = true;
                                    textBox.Dock = DockStyle.Fill;
                                    // The binding uses OnPropertyChanged, so each edit writes to
                                    // the model's Value at once instead of when the text box loses
                                    // focus.
                                    textBox.DataBindings.Add("Text", control.Value, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
                                    textBox.ScrollBars = ScrollBars.Both;
                                    textBox.ReadOnly = control.IsReadOnly;

                                    tabPage.Controls.Add(textBox);
                                    textValue.Data_Changed += textValue_Data_Changed;
                                }
                                break;
                            case CustomControlType.Image:

                                CustomControlValueImage imageValue = control.Value as CustomControlValueImage;
                                if (imageValue != null)
                                {
                                    PictureBox imageBox = new PictureBox();
                                    imageBox.Name = control.Name;                                    
                                    // The image value kept in Tag is what the double-click handler
                                    // reads to find the file name and stream.
                                    imageBox.Tag = imageValue;
                                    imageBox.Dock = DockStyle.Fill;
                                    imageBox.DoubleClick += new EventHandler(CustomControlValue_Image_DoubleClick);
                                    
                                    // Only a non-empty stream is loaded. An entry with no image
                                    // shows an empty box, and the browse link can fill it later.
                                    if (imageValue.FileStream != null && imageValue.FileStream.Length > 0)
                                    {                                        
                                        imageBox.Image = System.Drawing.Image.FromStream(imageValue.FileStream);                                        
                                    }

                                    LinkLabel browseLink = new LinkLabel();
                                    browseLink.Name = control.Name + "_Browse";
                                    browseLink.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomDetailControl_Image_BrowseLink");
                                    browseLink.AutoSize = true;
                                    browseLink.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
                                    // Each link's tag holds three elements. The browse handler
                                    // only requires more than one element, while the clear handler
                                    // and UpdateImage require exactly three.
                                    browseLink.Tag = new object[] {imageValue, imageBox, browseLink};
                                    _browseButtonWidth = browseLink.Width;

                                    LinkLabel clearLink = new LinkLabel();
                                    clearLink.Name = control.Name + "_Clear";
                                    clearLink.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomDetailControl_Image_ClearLink");
                                    clearLink.AutoSize = true;
                                    clearLink.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
                                    clearLink.Tag = new object[] {imageValue, imageBox, clearLink};

                                    // For a read-only entry, no click handlers are attached and
                                    // both links are disabled, so they can never raise browse or
                                    // clear events.
                                    if(!control.IsReadOnly)
                                    {
                                        browseLink.LinkClicked += new LinkLabelLinkClickedEventHandler(CustomControlValue_Image_Browse_LinkClicked);
                                        clearLink.LinkClicked += new LinkLabelLinkClickedEventHandler(CustomControlValue_Image_Clear_LinkClicked);
                                    }

                                    browseLink.Enabled = !control.IsReadOnly;
                                    clearLink.Enabled = !control.IsReadOnly;
                                                                        
                                    imageValue.Data_Changed += imageValue_Data_Changed;                                    

                                    // The image takes the 100 percent column, and the two links
                                    // sit in auto-sized columns to its right, anchored to the
                                    // bottom-right corner.
                                    TableLayoutPanel layoutPanel = new TableLayoutPanel();                                    
                                    layoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                                    layoutPanel.ColumnCount = 3;                                    
                                    layoutPanel.Dock = DockStyle.Fill;
                                    layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                                    layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                                    layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                                    layoutPanel.Controls.Add(imageBox, 0, 0);
                                    layoutPanel.Controls.Add(browseLink, 1, 0);
                                    layoutPanel.Controls.Add(clearLink, 2, 0);
                                    
                                    // tabPage_Resize reads the picture box from the page's Tag.
                                    tabPage.Tag = imageBox;
                                    tabPage.Controls.Add(layoutPanel);
                                    // Sets the first size mode. Later changes come from
                                    // tabPage_Resize and UpdateImage.
                                    AdjustImageDisplay(imageBox);

                                    tabPage.Resize += tabPage_Resize;
                                }
                                break;
                        }
                    }
                }

                // Reserves one header height per group plus room for a single content area. For
                // example, 2 groups give 2 * 25 + 350 = 400 pixels.
                this.MinimumSize = new System.Drawing.Size(0, (groups.Count * GROUP_HEADER_HEIGHT) + CUSTOM_CONTROL_HEIGHT);
                ControlUtil.ResumeDrawing(this);
            }
        }
        
        /// <summary>
        /// Adds a label at (6, 2) and brings it in front of the docked stackControl so it is not
        /// hidden. Each call adds another label.
        /// </summary>
        public void AddIsCustomTemplateSet()
        {
            Label lblIsTemplateSet = new Label();
            lblIsTemplateSet.Name = "lblIsCutsomTemplateSet";
            lblIsTemplateSet.Text = ResourceUtil.GetResource(Resource.ResourceManager, "lblCustomDetailControlIsCustomTemplateSet");
            lblIsTemplateSet.AutoSize = true;
            lblIsTemplateSet.Location = new System.Drawing.Point(6, 2);
            lblIsTemplateSet.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            Controls.Add(lblIsTemplateSet);
            lblIsTemplateSet.BringToFront();
        }

        /// <summary>
        /// Uses the browse path when the browse tag passes all three type checks and image is not
        /// null. It then shows the new image and recomputes the size mode. Otherwise, if a valid
        /// clear tag is stored, it blanks that picture box. Either way both stored tags are reset,
        /// so each browse or clear click is consumed by one call. This changes only the display,
        /// not the image value's data.
        /// </summary>
        public void UpdateImage(System.Drawing.Image image)
        {
            if (_browseLinkTag != null && image != null &&
                _browseLinkTag.Count() == 3 &&
                _browseLinkTag[0] is CustomControlValueImage &&
                _browseLinkTag[1] is PictureBox &&
                _browseLinkTag[2] is LinkLabel)
            {
                PictureBox pictureBox = _browseLinkTag[1] as PictureBox;
                pictureBox.Image = image;

                AdjustImageDisplay(pictureBox);
            }
            else if(_clearLinkTag != null && _clearLinkTag.Count() == 3 && 
                _clearLinkTag[1] is PictureBox &&
                _clearLinkTag[2] is LinkLabel)
            {
                PictureBox pictureBox = _clearLinkTag[1] as PictureBox;
                pictureBox.Image = null;
            }
            _clearLinkTag = null;
            _browseLinkTag = null;
        }

        /// <summary>
        /// Opens the import view with TopForm as its owner and returns its presenter to the caller.
        /// </summary>
        public ExtraContentImportPresenter ShowExtraContentImport(CustomControlValueGrid data)
        {            
            return NavigationManager.Instance.ShowExtraContentImport(TopForm, data);
        }        

        #endregion

        #region Events
        
        public event EventHandler<EventArgs> CustomControl_DeleteAll_Clicked;        
        public event EventHandler<ObjectEventArgs> CustomControl_Import_Clicked;
        public event EventHandler<System.ComponentModel.PropertyChangedEventArgs> CustomControlValue_PropertyChanged;
        public event EventHandler<ImageEventArgs> CustomControlValue_Image_Clicked;
        public event EventHandler<EventArgs> CustomControlValue_ImageBrowse_Clicked;
        public event EventHandler<ObjectEventArgs> CustomControlValue_ImageClear_Clicked;

        /// <summary>
        /// Each On method raises its event only when there is at least one subscriber, with the
        /// sender and arguments passed through unchanged.
        /// </summary>
        protected void OnCustomControl_DeleteAll_Clicked(object sender, EventArgs e)
        {
            if (CustomControl_DeleteAll_Clicked != null)
            {
                CustomControl_DeleteAll_Clicked(sender, e);
            }
        }

        protected void OnCustomControl_Import_Clicked(object sender, ObjectEventArgs e)
        {
            if (CustomControl_Import_Clicked != null)
            {
                CustomControl_Import_Clicked(sender, e);
            }
        }

        protected void OnCustomControlValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (CustomControlValue_PropertyChanged != null)
            {
                CustomControlValue_PropertyChanged(sender, e);
            }
        }

        protected void OnCustomControlValue_Image_Clicked(object sender, ImageEventArgs e)
        {
            if (CustomControlValue_Image_Clicked != null)
            {
                CustomControlValue_Image_Clicked(sender, e);
            }
        }

        protected void OnCustomControlValue_ImageBrowse_Clicked(object sender, EventArgs e)
        {
            if (CustomControlValue_ImageBrowse_Clicked != null)
            {
                CustomControlValue_ImageBrowse_Clicked(sender, e);
            }
        }
                
        protected void OnCustomControlValue_ImageClear_Clicked(object sender, ObjectEventArgs e)
        {
            if (CustomControlValue_ImageClear_Clicked != null)
            {
                CustomControlValue_ImageClear_Clicked(sender, e);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Thread entry point. It takes an object because it is started through
        /// Thread.Start(object). Exceptions are logged here because an unhandled exception on a
        /// worker thread would end the process.
        /// </summary>
        private void UpdateGridContentThread(object data)
        {
            try
            {
                CxGridView grid = data as CxGridView;
                if(grid != null)
                {
                    UpdateGridContent(grid);
                }
            }
            catch (Exception ex)
            {
                ErrorUtil.LogError(ex);
            }
        }

        /// <summary>
        /// Called from a worker thread, it calls itself again on the UI thread through Invoke and
        /// returns. On the UI thread it refreshes the grid's custom columns. Any exception,
        /// including one from Invoke on a control that has already been disposed, is discarded
        /// without logging.
        /// </summary>
        private void UpdateGridContent(CxGridView grid)
        {
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new UpdateGridContentDelegate(UpdateGridContent), grid);
                    return;
                }
                else
                {
                    grid.UpdateAllRowCustomColumns();
                }
            }
            catch 
            {
                
            }
        }

        /// <summary>
        /// Uses Zoom when the image is larger than the box in either dimension, and CenterImage
        /// otherwise. For example, an 800x600 image in a 400x300 box gets Zoom, and a 200x100 image
        /// gets CenterImage. A box with no image keeps its current size mode.
        /// </summary>
        private void AdjustImageDisplay(PictureBox pictureBox)
        {
            System.Drawing.Image image = pictureBox.Image;
            if (image != null)
            {
                pictureBox.SizeMode = (image.Height > pictureBox.Height || image.Width > pictureBox.Width) ?
                    PictureBoxSizeMode.Zoom : PictureBoxSizeMode.CenterImage;
            }
        }

        /// <summary>
        /// Creates one stack page and one tab control per group. A group name already in
        /// TabControls makes Add throw ArgumentException, which is why ClearCustomControl empties
        /// the map. With no groups, no page is added and the selection is set to null.
        /// </summary>
        private void AddStackPages(List<String> groups)
        {
            foreach (String groupName in groups)
            {
                RadPageViewPage stackPage = new RadPageViewPage();
                stackPage.Text = groupName;
                stackPage.Name = groupName + "_StackPage";
                stackControl.Pages.Add(stackPage);

                CxTabControl tabControl = new CxTabControl();
                tabControl.Padding = new Padding(0, 3, 0, 0);
                tabControl.Name = groupName + "_TabControl";
                tabControl.Dock = DockStyle.Fill;
                tabControl.SelectedPageChanged += new EventHandler(tabControl_SelectedPageChanged);

                stackPage.Controls.Add(tabControl);
                TabControls.Add(groupName, tabControl);
            }
            stackControl.SelectedPage = stackControl.Pages.LastOrDefault();
        }

        /// <summary>
        /// Adds a tab page named after the entry to its group's tab control. It returns null when
        /// the group has no tab control.
        /// </summary>
        private RadPageViewPage AddTabPage(String name, String groupName)
        {
            CxTabControl tabControl = TabControls.ContainsKey(groupName) ? TabControls[groupName] : null;
            RadPageViewPage page = null;
            if(tabControl != null)
            {
                page = new RadPageViewPage();
                page.Name = name + "_TabPage";
                page.Text = name;
                tabControl.Pages.Add(page);
            }
            return page;
        }

        #endregion

        #region Standard Code

        /// <summary>
        /// The explicit IBaseView.Show implementation simply shows the control.
        /// </summary>
        void IBaseView.Show()
        {
            this.Show();
        }

        /// <summary>
        /// Unregistering errors are ignored so that components and the base class are still
        /// disposed. Exceptions from the base class disposal are discarded as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    try
                    {
                        if (_presenter != null)
                        {
                            _presenter.UnregisterView();
                        }                        
                    }
                    catch
                    {
                    }

                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose(disposing);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Creates stackControl in stack view mode with equal-sized items and applies the stored
        /// resources to it and to the control itself.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomDetailControl));
            this.stackControl = new CxStackControl();
            ((System.ComponentModel.ISupportInitialize)(this.stackControl)).BeginInit();
            this.SuspendLayout();
            // 
            // stackControl
            // 
            resources.ApplyResources(this.stackControl, "stackControl");
            this.stackControl.ItemSizeMode = PageViewItemSizeMode.EqualSize;
            this.stackControl.Name = "stackControl";
            this.stackControl.ThemeName = "AlmevanTheme";
            this.stackControl.ViewMode = PageViewMode.Stack;
            // 
            // CustomDetailControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.stackControl);
            this.Name = "CustomDetailControl";
            ((System.ComponentModel.ISupportInitialize)(this.stackControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion        
    }
}
