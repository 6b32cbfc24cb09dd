/*
 * Describes a control that shows custom detail values. Its events report delete-all, import, value
 * property changes, and image click, browse and clear. The CustomDetail model can be read and set.
 * Controls are added from a list of entry models, and the displayed image can be replaced.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Almevan.Shared.UI.Presentation
{
    public interface ICustomDetailControlView : IBaseView
    {
        event EventHandler<EventArgs> CustomControl_DeleteAll_Clicked;
        event EventHandler<ObjectEventArgs> CustomControl_Import_Clicked;

        event EventHandler<PropertyChangedEventArgs> CustomControlValue_PropertyChanged;
        event EventHandler<ImageEventArgs> CustomControlValue_Image_Clicked;
        event EventHandler<EventArgs> CustomControlValue_ImageBrowse_Clicked;
        event EventHandler<ObjectEventArgs> CustomControlValue_ImageClear_Clicked;

        CustomDetailModel CustomDetail { get; set; }
        /// <summary>
        /// This property is read-only, so callers can read the current image value but cannot
        /// assign a new one through it. UpdateImage is the way to change the picture.
        /// </summary>
        CustomControlValueImage CustomControlValueImage { get; }

        void ClearCustomControl();
        void AddCustomControls(List<CustomDetailEntryModel> controls);
        void UpdateImage(Image image);
        void AddIsCustomTemplateSet();

        /// <summary>
        /// Takes the value grid to import into and returns the presenter of the import dialog it
        /// opens.
        /// </summary>
        ExtraContentImportPresenter ShowExtraContentImport(CustomControlValueGrid data);
    }
}
