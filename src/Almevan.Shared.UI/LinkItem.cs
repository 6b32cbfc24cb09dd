/*
 * A Telerik light visual element styled as a link. It uses the branded link colour, does not
 * stretch in either direction so it keeps its content size, and draws its image before its text.
 */
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Almevan.Shared.UI.Util;
namespace Almevan.Shared.UI
{
    public class LinkItem : LightVisualElement
    {

        protected override void InitializeFields()
        {
            base.InitializeFields();

            ForeColor = BrandedColor.LinkBlue;


            StretchHorizontally = false;
            StretchVertically = false;

            TextImageRelation = TextImageRelation.ImageBeforeText;
        }
    }
}
