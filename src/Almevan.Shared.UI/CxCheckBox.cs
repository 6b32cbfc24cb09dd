/*
 * A check box that skips the base click handling while ReadOnly is true, so clicks leave its state
 * as it is.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using Almevan.Shared.UI.Util;

namespace Almevan.Shared.UI
{
    public class CxCheckBox : CheckBox
    {
        protected override void OnClick(EventArgs e)
        {
            // With ReadOnly set, the click is dropped before the base class can toggle the check
            // state or raise Click.
            if (ReadOnly == false)
            {
                base.OnClick(e);
            }
        }

        #region Properties
        [DefaultValue(false)]
        public bool ReadOnly { get; set; }
        #endregion
    }
}
