// Stands in for Telerik WinControls (no registry serves it): the visual element with text, image, fill and border settings.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// The base of UI items.
    /// </summary>
    public class UIItemBase : RadItem
    {
        public bool DrawFill { get; set; }
        public bool DrawBorder { get; set; }
    }

    /// <summary>
    /// An element with text and image and their placement, a fill and a border; its owner draws it.
    /// </summary>
    public class LightVisualElement : UIItemBase
    {
        public Image Image
        {
            get { return (Image)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        public ContentAlignment ImageAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public ContentAlignment TextAlignment { get; set; } = ContentAlignment.MiddleLeft;
        public TextImageRelation TextImageRelation { get; set; } = TextImageRelation.ImageBeforeText;
        public ImageLayout ImageLayout { get; set; }
        public bool DrawText { get; set; } = true;
        public GradientStyles GradientStyle { get; set; }
        public GradientStyles BorderGradientStyle { get; set; }
        public BorderBoxStyle BorderBoxStyle { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; } = 1f;
        public float BorderTopWidth { get; set; } = 1f;
    }
}
