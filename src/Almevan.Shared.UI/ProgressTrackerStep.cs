/*
 * Shows one step of a progress list as a user control, with a status picture, a name label and an
 * optional multi-part description. Setting Status restyles the whole row at once. It picks an
 * image, back colour, name font, name colour and description colours from branded values.
 * ItemName, Description and the style properties pass straight through to the child labels. The
 * description also sets the row height, so changing it after construction resizes the control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Almevan.Shared.UI.Resources;
using Almevan.Shared.UI.Util;
using Almevan.Shared.Util;
using Almevan.Shared.UI.Presentation;


namespace Almevan.Shared.UI
{
    #region Control

    public partial class ProgressTrackerStep : UserControl
    {
        #region Fields

        /// <summary>
        /// Backing store for Status. The setter restyles the child controls on every assignment,
        /// even when the value is unchanged.
        /// </summary>
        private ProgressTrackerStepStatus _status;
        /// <summary>
        /// The name given at construction, kept apart from ItemName so it survives later changes to
        /// the label text. It stays null when the parameterless constructor is used.
        /// </summary>
        private string _initialItemName;

        #endregion

        #region Constructors

        public ProgressTrackerStep()
        {
            InitializeComponent();
        }

        public ProgressTrackerStep(ProgressTrackerStepStatus status, string name)
            : this()
        {
            Status = status;
            _initialItemName = name;
            ItemName = name;
        }

        public ProgressTrackerStep(ProgressTrackerStepStatus status, string name, List<StringPart> description)
            : this(status, name)
        {
            Description = description;
            // The Description setter has already chosen 16 or 26 pixels. This line forces 26 even
            // when the list is null or empty.
            Height = 26;
        }

        #endregion

        #region Properties

        public ProgressTrackerStepStatus Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
                Bitmap oImage = null;
                // Each style value starts from the branded default, and only the cases below
                // override it. For example, Succeeded changes just the image and keeps the 8-point
                // font and default colours.
                Color oBackColor = BrandedColor.ProgressTrackerItem_Default_BackColor;
                Font oItemFont = new Font(lblName.Font.FontFamily, 8);
                Color oItemForeColor = BrandedColor.ProgressTrackerItem_Default_ForeColor;
                Color oDescriptionNormalColor = BrandedColor.ProgressTrackerItemDescription_Default_Normal_ForeColor;
                Color oDescriptionSpecial1Color = BrandedColor.ProgressTrackerItemDescription_Default_Special1_ForeColor;
                switch (value)
                {
                    case ProgressTrackerStepStatus.InProgress:
                        oImage = ResourceBranding.ProgressTrackerStep_InProgress;
                        oItemFont = new Font(lblName.Font.FontFamily, 10);
                        break;
                    case ProgressTrackerStepStatus.Current:
                        oImage = null;
                        oBackColor = BrandedColor.ProgressTrackerItem_Current_BackColor;
                        oItemFont = new Font(lblName.Font.FontFamily, 10, FontStyle.Bold);
                        oItemForeColor = BrandedColor.ProgressTrackerItem_Current_ForeColor;
                        oDescriptionNormalColor = BrandedColor.ProgressTrackerItemDescription_Current_Special1_ForeColor;
                        oDescriptionSpecial1Color = BrandedColor.ProgressTrackerItemDescription_Current_Special1_ForeColor;
                        break;
                    case ProgressTrackerStepStatus.Succeeded:
                        oImage = ResourceBranding.ProgressTrackerStep_Succeeded;
                        break;
                    case ProgressTrackerStepStatus.Failed:
                        oImage = ResourceBranding.ProgressTrackerStep_Failed;
                        break;
                    case ProgressTrackerStepStatus.Skipped:
                        oImage = ResourceBranding.ProgressTrackerStep_Skipped;
                        break;
                    // Any status not listed above shows no image and uses the not-started name
                    // colour, with the default font and back colour.
                    default:
                        oImage = null;
                        oItemForeColor = BrandedColor.ProgressTrackerItem_NotStarted_ForeColor;
                        break;
                }
                // All six values are applied after the switch. So moving from Current to another
                // status also resets the back colour and drops the bold 10-point font.
                picStatus.Image = oImage;
                BackColor = oBackColor;
                ItemFont = oItemFont;
                ItemForeColor = oItemForeColor;
                DescriptionNormalColor = oDescriptionNormalColor;
                DescriptionSpecial1Color = oDescriptionSpecial1Color;
            }
        }

        public string InitialItemName
        {
            get
            {
                return _initialItemName;
            }
        }

        public string ItemName
        {
            get
            {
                return lblName.Text;
            }
            set
            {
                lblName.Text = value;
            }
        }

        public List<StringPart> Description
        {
            get
            {
                // ToList builds a new list, so changing the returned list does not alter the
                // label. Assign a list back through the setter instead.
                return lblDescription.StringParts.ToList<StringPart>();
            }
            set
            {
                // Old parts are always cleared first, so assigning null or an empty list removes
                // the description and shrinks the row.
                lblDescription.StringParts.Clear();
                if (value != null && value.Count > 0)
                {
                    foreach (StringPart oItem in value)
                    {
                        lblDescription.StringParts.Add(oItem);
                    }
                    // Rows with description parts are 26 pixels high to make room for the second
                    // line; rows without them are 16.
                    Height = 26;
                }
                else
                {
                    Height = 16;
                }
            }
        }

        public Font ItemFont
        {
            get
            {
                return lblName.Font;
            }
            set
            {
                lblName.Font = value;
            }
        }

        public Color ItemForeColor
        {
            get
            {
                return lblName.ForeColor;
            }
            set
            {
                lblName.ForeColor = value;
            }
        }

        public Color DescriptionNormalColor
        {
            get
            {
                return lblDescription.NormalColor;
            }
            set
            {
                lblDescription.NormalColor = value;
            }
        }

        public Color DescriptionSpecial1Color
        {
            get
            {
                return lblDescription.Special1Color;
            }
            set
            {
                lblDescription.Special1Color = value;
            }
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Any exception from releasing components or from the base disposal is caught and
            // dropped, so this method never throws.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        #endregion
    }

    #endregion
}
