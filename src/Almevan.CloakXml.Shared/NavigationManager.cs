/*
 * Keeps one shared instance that builds presenter and view pairs for the de-identification screens
 * and shows them. A view can be embedded in an existing control, shown modally over a parent form,
 * or placed in a resizable popup window. Each Show method creates a new presenter, passes it to
 * the view's constructor, displays or attaches the view, and returns the presenter so the caller
 * can drive it. Apart from the instance itself, nothing is kept between calls.
 */
using System.Drawing;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.UI;
using Almevan.Shared.Util;
using Almevan.Shared.Xml.UI;
using Almevan.Shared.Xml.UI.Presentation;
using Almevan.CloakXml.Shared.Presentation;
using Almevan.CloakXml.Shared.Resources;

namespace Almevan.CloakXml.Shared
{
    /// <summary>
    /// This class makes all the navigation between forms/controls
    /// </summary>
    public class NavigationManager
    {
        /// <summary>
        /// Set on the first read of Instance and never replaced afterwards.
        /// </summary>
        private static NavigationManager _instance;
        private static readonly object padlock = new object();

        /// <summary>
        /// Protected, so outside code goes through Instance while subclasses can still construct
        /// one.
        /// </summary>
        protected NavigationManager()
        {
        }

        /// <summary>
        /// This is a singleton pattern
        /// </summary>
        public static NavigationManager Instance
        {
            get
            {
                // The outer check skips locking once the instance exists. The inner check stops
                // two threads that both passed the outer check from each creating an instance.
                if (null == _instance)
                {
                    lock (padlock)
                    {
                        if (null == _instance)
                        {
                            _instance = new NavigationManager();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// This function will
        /// 1- Show a DeIdentifier Control (UC)
        /// </summary>
        internal DeIdentifierControlPresenter ShowDeIdentifier(DeIdentificationControl deIdentificationControl)
        {
            DeIdentifierControlPresenter deIdentifierControlPresenter = new DeIdentifierControlPresenter();
            DeIdentifierControl deIdentifierControl = new DeIdentifierControl(deIdentifierControlPresenter);

            // The view is attached as a child of the given control, so no new window is opened
            // here.
            deIdentificationControl.AddDeIdentifierControl(deIdentifierControl);
            return deIdentifierControlPresenter;
        }

        internal OptionPresenter ShowOption(Form parentForm)
        {
            OptionPresenter optionPresenter = new OptionPresenter();
            Option option = new Option(optionPresenter);
            // The presenter is returned only after ShowModal returns.
            option.ShowModal(parentForm);
            return optionPresenter;
        }

        /// <summary>
        /// This function will
        /// 1- Show De-Identification UC 
        /// </summary>
        public DeIdentificationControlPresenter ShowDeIdentificationControl(Form owner)
        {
            DeIdentificationControlPresenter deIdentificationControlPresenter = new DeIdentificationControlPresenter();
            DeIdentificationControl deIdentificationControl = new DeIdentificationControl(deIdentificationControlPresenter);
            string title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlNavigationManager_DeIdentification");
            // The popup starts at 1024x768 and cannot be resized below 800x600.
            GenericDialog genericPopup = new GenericDialog
            {
                MinimizeBox = true,
                MaximizeBox = true,
                MinimumSize = new Size(800, 600),
                Size = new Size(1024, 768),
            };
            genericPopup.UpdateHeaderText(title);
            genericPopup.AddControl(deIdentificationControl);
            // The owner is passed only when one is given. A null owner falls back to the
            // parameterless Show.
            if (owner != null)
            {
                genericPopup.Show(owner);
            }
            else
            {
                genericPopup.Show();
            }
            return deIdentificationControlPresenter;
        }
    }
}
