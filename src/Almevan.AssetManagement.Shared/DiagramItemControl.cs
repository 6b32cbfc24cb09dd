/*
 * Shows one diagram item model as a picture with a caption and keeps that picture and caption in
 * step with the model through its PropertyChanged event. Edits to name, display name, icon,
 * position and caption text are written back to the model unless ReadOnly is set. Each constructor
 * assigns the model before Initialize, which centers the control on the model's location and picks
 * the first image. GetImage chooses the picture from the parent flag, icon id and hover or
 * highlight state. The static GetBounds uses the same picture and text measurements to work out a
 * cell rectangle without needing a control.
 */
using Almevan.AssetManagement.Shared.Presentation;
using Almevan.AssetManagement.Shared.Resources;
using Almevan.Shared;
using Almevan.Shared.UI;
using ResourceBranding = Almevan.Shared.UI.Resources.ResourceBranding;
using Almevan.Shared.UI.Util;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Almevan.AssetManagement.Shared
{
    public class DiagramItemControl : DescriptivePicture
    {
        /// <summary>
        /// True only while Initialize runs, so that OnCenterCoordonateChanged skips the base
        /// notification when the control is first placed at the model's location.
        /// </summary>
        private bool IsInializing { get; set; }

        /// <summary>
        /// Constructor 
        /// </summary>
        public DiagramItemControl()
        {
            // The model must be set before Initialize, because Initialize reads ItemModel.Location
            // to position the control.
            ItemModel = new DiagramItemModel();
            Initialize();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="copy"></param>
        public DiagramItemControl(DiagramItemControl copy)
        {
            // With a null copy, ItemModel is never assigned here, so Initialize gets a default
            // model from the lazy getter.
            if (copy != null)
            {
                // Only the name, display name, icon id and ReadOnly flag are copied. The location
                // is not copied, so the new control is centered on the new model's own Location.
                ItemModel = new DiagramItemModel();
                ItemModel.Name = copy.ItemModel.Name;
                ItemModel.DisplayName = copy.ItemModel.DisplayName;

                // Icon
                if (!string.IsNullOrEmpty(copy.ItemModel.IconId))
                {
                    ItemModel.IconId = copy.ItemModel.IconId;
                }

                // Other
                ReadOnly = copy.ReadOnly;
            }
            Initialize();
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public DiagramItemControl(DiagramItemModel itemModel, bool readOnly)
        {
            // Setting ReadOnly to true picks the No cursor, but Initialize then replaces it with
            // Default.
            ReadOnly = readOnly;
            ItemModel = itemModel;
            Initialize();
        }
               
        private void DiagramItemModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null argument gives a null name, which matches none of the three properties and so
            // changes nothing.
            string propertyName = e?.PropertyName;           
            if (propertyName == DiagramItemModel.PROPERTY_NAME || propertyName == DiagramItemModel.PROPERTY_DISPLAY_NAME || propertyName == DiagramItemModel.PROPERTY_ICON_ID)
            {
                Text = _diagramItemModel.DisplayName;
                UpdateImage();
            }
        }

        /// <summary>
        /// The hover and highlight flags are independent, and UpdateImage picks the highlighted
        /// picture when either one is set.
        /// </summary>
        private bool _isMouseOver;
        private bool _highlighted;
        /// <summary>
        /// Highlight State for the Control
        /// </summary>
        public bool Highlighted 
        {
            get
            {
                return _highlighted;
            }
            set
            {
                // The image is rebuilt only on a real change, because each rebuild creates new
                // bitmaps in GetImage.
                if (_highlighted != value)
                {
                    _highlighted = value;
                    UpdateImage();
                }
            }
        }
        
        /// <summary>
        /// MouseOver State for the Control
        /// </summary>
        public bool MouseOver 
        {
            get
            {
                return _isMouseOver;
            }
            set
            {
                if (_isMouseOver != value)
                {
                    _isMouseOver = value;
                    UpdateImage();
                }
            }
        }

        private DiagramItemModel _diagramItemModel;
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DiagramItemModel ItemModel
        {
            // The getter never returns null. A model created here is not subscribed to
            // PropertyChanged, because only the setter subscribes.
            get
            {
                if (_diagramItemModel == null)
                {
                    _diagramItemModel = new DiagramItemModel();
                }
                return _diagramItemModel;
            }
            set
            {
                // The handler is removed from the old model first, so that model stops updating
                // this control and no longer holds a reference to it.
                if (_diagramItemModel != null)
                {
                    _diagramItemModel.PropertyChanged -= DiagramItemModel_PropertyChanged;
                }

                _diagramItemModel = value;

                if (value != null)
                {
                    // The setter refreshes the caption but not the image. The constructors rely on
                    // Initialize to build the image afterwards.
                    Text = _diagramItemModel.DisplayName;
                    _diagramItemModel.PropertyChanged += DiagramItemModel_PropertyChanged;
                }
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        public string ItemName
        {
            get
            {
                return ItemModel.Name;
            }
            set
            {
                // Writes are ignored while ReadOnly, and so are writes of an equal value. The
                // handler above refreshes the caption and image when the model reports the change.
                if (!ReadOnly && ItemName != value)
                {
                    ItemModel.Name = value;
                }
            }
        }

        public string ItemDisplayName
        {
            get
            {
                return ItemModel.DisplayName;
            }
            set
            {
                if (!ReadOnly && ItemDisplayName != value)
                {
                    ItemModel.DisplayName = value;
                }
            }
        }

        public string IconId
        {
            get
            {
                return ItemModel.IconId;
            }
            set
            {
                if (!ReadOnly && IconId != value)
                {
                    ItemModel.IconId = value;
                }
            }
        }

        private bool _readOnly;
        public bool ReadOnly
        {
            get
            { 
                return _readOnly;
            }
            set
            {
                // Only a real change touches the cursor. OnMouseEnter later sets Hand whatever
                // this flag says.
                if (_readOnly != value)
                {
                    _readOnly = value;
                    if (_readOnly)
                    {
                        Cursor = Cursors.No;
                    }
                    else
                    {
                        Cursor = Cursors.Hand;
                    }
                }
            }
        }

        /// <summary>
        /// The cell is the image with a caption band under it, centered on the model's point.
        /// Worked example: text 250x15 and a 48x48 image give nbLine = 250/100+1 = 3, width =
        /// min(252,100) = 100 and height = min(15*3+4,40) = 40. That makes the cell 100 wide (max
        /// of 100 and 48) and 48+40 = 88 high. Centered on (200,150), it starts at (150,106). A
        /// null model gives an empty rectangle.
        /// </summary>
        public static Rectangle GetBounds(DiagramItemModel model)
        {
            if (model != null)
            {
                // Get name size
                Size textSize = TextRenderer.MeasureText(model.DisplayName, DescriptivePicture.FONT);
                // Sizes come from the non-highlighted image, so hover or highlight state does not
                // change the bounds.
                Image image = GetImage(model, false);
             
                // Expand for text
                int nbLine = textSize.Width / 100 + 1;
                int width = Math.Min(textSize.Width + 2, 100);
                int height = Math.Min(textSize.Height * nbLine + 4, 40);

                // Set size
                int cellWidth = Math.Max(width, image?.Width ?? 100);
                int cellHeight = image?.Height ?? 100;
                // Text that measures zero in height adds no caption band, and the cell is just the
                // image height.
                if (textSize.Height != 0)
                {
                    cellHeight = cellHeight + height;
                }

                // Parent items are placed by InnerLocation and all other items by Location.
                Point location = model.IsParent ? model.InnerLocation : model.Location;
                // Half the size is taken off each axis so the point becomes the center. Integer
                // division drops the odd pixel.
                Point cellLocation = new Point(location.X - cellWidth / 2, location.Y - cellHeight / 2);
                Size cellSize = new Size(cellWidth, cellHeight);

                return new Rectangle(cellLocation, cellSize);
            }
            return new Rectangle();
        }

        /// <summary>
        /// Update Diagram Item Model
        /// </summary>
        /// <returns></returns>
        public bool UpdateDiagramItemModelLocation()
        {
            // Check if it was moved
            if (!ReadOnly && ItemModel.Location != CenterCoordonate)
            {
                // Copies the control's current center into the model. It returns true only when
                // the item is editable and its position really differs.
                ItemModel.Location = CenterCoordonate;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Restore from DiagramItemModel
        /// </summary>
        public void UndoDiagramItemMove()
        {
            if (!ReadOnly && ItemModel.Location != CenterCoordonate)
            {
                // Works the other way round from UpdateDiagramItemModelLocation: the control is
                // moved back to the position stored in the model.
                CenterCoordonate = ItemModel.Location;
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // The hand cursor is set here even on a read-only item, which replaces the cursor
            // chosen by ReadOnly or Initialize.
            Cursor = Cursors.Hand;
            MouseOver = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            MouseOver = false;
        }

        protected override void OnCenterCoordonateChanged()
        {
            // Suppresses the base notification for the position set during Initialize. Later moves
            // still notify.
            if (!IsInializing)
            {
                base.OnCenterCoordonateChanged();
            }
        }

        protected override void textBoxViewEdit_Validated(object sender, EventArgs e)
        {
            var textBoxViewEdit = sender as TextBoxViewEdit;
            if (textBoxViewEdit != null && !ReadOnly)
            {
                // The edited text is assigned first, then compared against what the model holds.
                // If the model stored a different value, the text box is set back to it. The
                // handler is detached around that rewrite so this method is not re-entered by it.
                ItemModel.DisplayName = textBoxViewEdit.Text;
                if (textBoxViewEdit.Text != ItemModel.DisplayName)
                {
                    textBoxViewEdit.Validated -= textBoxViewEdit_Validated;
                    textBoxViewEdit.Text = ItemModel.DisplayName;
                    textBoxViewEdit.Validated += textBoxViewEdit_Validated;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Exceptions from the unsubscribe are swallowed so that base.Dispose still runs.
            try
            {
                if (_diagramItemModel != null)
                {
                    _diagramItemModel.PropertyChanged -= DiagramItemModel_PropertyChanged;
                }
            }
            catch { }

            base.Dispose(disposing);
        }

        private void Initialize()
        {
            // The flag must be raised before CenterCoordonate is assigned below and lowered only
            // after, or the base change notification would fire during setup.
            IsInializing = true;
            this.SuspendLayout();
            TextBackColor = Color.Transparent;
            ForeColor = Color.Black;
            if (ReadOnly)
            {
                Cursor = Cursors.Default;
            }
            else
            {
                Cursor = Cursors.Hand;
            }

            // Position
            CenterCoordonate = ItemModel.Location;

            // update image depending status
            UpdateImage();

            this.ResumeLayout(false);
            IsInializing = false;
        }

        private void UpdateImage()
        {
            // Either hover or highlight selects the highlighted variant.
            bool update = MouseOver || Highlighted;
            Image = GetImage(ItemModel, update);
        }

        /// <summary>
        /// Parents use the fixed parent picture. Other items use their icon from the icon manager,
        /// padded by 3 px and outlined in blue when update is true. They fall back to the
        /// unknown-device picture when there is no icon id or no icon is found. Items that contain
        /// other items get the group indicator drawn in the top-right corner.
        /// </summary>
        private static Image GetImage(DiagramItemModel itemModel, bool update)
        {
            Image image = null;

            // Not a Child
            if (itemModel.IsParent)
            {
                image = update ? ResourceBranding.DiagramItem_DeviceParent_Highlight : ResourceBranding.DiagramItem_DeviceParent;
            }
            else
            {
                // Icon
                if (!string.IsNullOrEmpty(itemModel.IconId))
                {
                    image = Almevan.Shared.ApplicationContext.Instance.DiagramItemIconManager.GetIcon(itemModel.IconId);
                    if (image != null)
                    {
                        // A 32x32 icon becomes 38x38 with the icon at (3,3). The highlight outline
                        // below uses the same 3 px width.
                        image = CreateExpandedImageCanvas(image, 3, Color.White);
                        if (image != null && update)
                        {
                            image = ImageUtil.CreateHighlightedImage(image, 3, Color.FromArgb(65, 149, 236), true);
                        }
                    }
                }

                // Default
                if (image == null)
                {
                    image = update ? ResourceBranding.DiagramItem_UnknownDevice_Highlight : ResourceBranding.DiagramItem_UnknownDevice;
                }

                // building indicator
                if (itemModel.ContainsItem)
                {
                    // The indicator is drawn straight onto the chosen image. For a 48-wide image
                    // and a 16-wide indicator, it lands at x = 48-16-2 = 30, y = 0.
                    using (Graphics g = Graphics.FromImage(image))
                    {
                        Bitmap resourceImage = ResourceBranding.GroupIndicator;
                        g.DrawImage(resourceImage, new Rectangle(image.Width - resourceImage.Width - 2, 0, resourceImage.Width, resourceImage.Height), new Rectangle(0, 0, resourceImage.Width, resourceImage.Height), GraphicsUnit.Pixel);
                    }
                }
            }
            return image;
        }

        private static Image CreateExpandedImageCanvas(Image image, int expansion, Color backcolor)
        {
            // The Bitmap constructor makes a stretched copy at the larger size. That content is
            // then cleared to transparent, and the original is drawn unscaled at the offset,
            // leaving a transparent border of expansion pixels on every side.
            Bitmap bm = new Bitmap(image, new Size(image.Width + expansion * 2, image.Height + expansion * 2));            
            using (Graphics g = Graphics.FromImage(bm))
            {
                g.Clear(Color.Transparent);
                g.DrawImage(image, new Rectangle(expansion,
                                                 expansion,
                                                 image.Width,
                                                 image.Height), new Rectangle(0,
                                                                            0,
                                                                            image.Width,
                                                                            image.Height),
                                                                            GraphicsUnit.Pixel);
            }
            return bm;
        }
    }
}
