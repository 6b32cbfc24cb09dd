/*
 * Connects the detail view of the XML profile editor to the attribute list of the entity it shows.
 * RegisterView attaches handlers to the view's events, and UnregisterView detaches them. The
 * handlers add, remove or clear attributes in the view's AttributeEntries and then raise
 * AttributeEntries_Changed. A type request is forwarded as ViewType_Clicked, and a hierarchy
 * request opens a hierarchy view. RegisterView has to succeed before DisplayData or any handler
 * runs, because _view is set only there.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Shared.Xml.UI.Presentation
{
    /// <summary>
    /// Presenter of the detail control of the XML profile editor: the selected item, element or attribute.
    /// </summary>
    public class SpecificationDefinitionDetailControlPresenter : PresenterBase
    {
        #region Constants

        /// <summary>
        /// Name of every attribute added by View_AddAttribute_Clicked; existing names are not
        /// checked, so each click adds another attribute with this same name.
        /// </summary>
        private const string NEW_ATTRIBUTE_NAME = "NewAttribute";

        #endregion

        #region Members

        /// <summary>
        /// Set only when the base registration reports IsViewRegistered; UnregisterView sets it
        /// back to null.
        /// </summary>
        private ISpecificationDefinitionDetailControlView _view;
        private ResourceManager _resourceManager;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the attributes of the entity shown are added, deleted or edited.
        /// </summary>
        public event EventHandler<EventArgs> AttributeEntries_Changed;

        /// <summary>
        /// Raised when the type of the element shown is to be viewed, with the element.
        /// </summary>
        public event EventHandler<ObjectEventArgs> ViewType_Clicked;

        #endregion

        #region Public methods

        /// <summary>
        /// Registers the view of the presenter.
        /// </summary>
        public void RegisterView(ISpecificationDefinitionDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                // Fields are stored and handlers attached only if the base call leaves
                // IsViewRegistered true.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;
                    _view.AddAttribute_Clicked += View_AddAttribute_Clicked;
                    _view.DeleteAttribute_Clicked += View_DeleteAttribute_Clicked;
                    _view.DeleteAttributes_Clicked += View_DeleteAttributes_Clicked;
                    _view.ViewHierarchy_Clicked += View_ViewHierarchy_Clicked;
                    _view.ViewType_Clicked += View_ViewType_Clicked;
                    _view.AttributeEntries_PropertyChanged += View_AttributeEntries_PropertyChanged;
                }
            }
            catch (Exception ex)
            {
                // Any failure while registering goes to ManageException as a technical error
                // instead of reaching the caller.
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Unregisters the view of the presenter.
        /// </summary>
        public void UnregisterView()
        {
            // The null check lets UnregisterView run before registration, or twice, without
            // throwing.
            if (_view != null)
            {
                _view.AddAttribute_Clicked -= View_AddAttribute_Clicked;
                _view.DeleteAttribute_Clicked -= View_DeleteAttribute_Clicked;
                _view.DeleteAttributes_Clicked -= View_DeleteAttributes_Clicked;
                _view.ViewHierarchy_Clicked -= View_ViewHierarchy_Clicked;
                _view.ViewType_Clicked -= View_ViewType_Clicked;
                _view.AttributeEntries_PropertyChanged -= View_AttributeEntries_PropertyChanged;
            }

            _view = null;
        }

        /// <summary>
        /// Shows the selected entity and its attributes.
        /// </summary>
        public void DisplayData(SpecificationDefinitionDetailModel data, AttributeEntriesModel attributes, bool isReadOnly)
        {
            // No null check on _view, and no try/catch here, so calling DisplayData before
            // RegisterView throws a NullReferenceException straight to the caller.
            _view.SpecificationDefinitionDetail = data;
            _view.AttributeEntries = attributes;
            _view.IsReadOnly = isReadOnly;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Adds a new attribute to the entity shown (its attribute list is the one the rows are bound to).
        /// </summary>
        private void View_AddAttribute_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (_view.AttributeEntries != null)
                {
                    // The attribute is added to the list the view's rows are bound to. The change
                    // event is raised only when a list exists.
                    _view.AttributeEntries.Entries.Add(new Attribute { Name = NEW_ATTRIBUTE_NAME });
                    AttributeEntries_Changed?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Removes the attribute passed in e.Object from the bound list.
        /// </summary>
        private void View_DeleteAttribute_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                // Remove returns false when e.Object is not an Attribute (the cast gives null) or
                // is not in the list. In that case nothing changed and no event is raised.
                if (_view.AttributeEntries != null && _view.AttributeEntries.Entries.Remove(e.Object as Attribute))
                {
                    AttributeEntries_Changed?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Deletes all the attributes of the entity shown, once the user agrees.
        /// </summary>
        private void View_DeleteAttributes_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no entries the question is skipped entirely. The list is cleared only when
                // the user answers Yes.
                if (_view.AttributeEntries != null && _view.AttributeEntries.Entries.Count > 0)
                {
                    // Title and message text come from the presenter's resource manager by key.
                    string title = ResourceUtil.GetResource(_resourceManager, "ttlSpecificationDefinitionDetailControl_DeleteAttributes");
                    string message = ResourceUtil.GetResource(_resourceManager, "lblSpecificationDefinitionDetailControl_DeleteAttributes");
                    if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.YesNo)) == DialogResult.Yes)
                    {
                        _view.AttributeEntries.Entries.Clear();
                        AttributeEntries_Changed?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Shows the base types of the item shown.
        /// </summary>
        private void View_ViewHierarchy_Clicked(object sender, ObjectEventArgs e)
        {
            try
            {
                Item item = e.Object as Item;
                if (item != null)
                {
                    // The model pairs the item with the schema of the detail set by DisplayData.
                    // Without that detail the null reference is caught and passed to
                    // ManageException.
                    _view.ShowItemHierarchy().DisplayData(new ItemHierarchyModel(item, _view.SpecificationDefinitionDetail.SpecificationSchema));
                }
            }
            catch (Exception ex)
            {
                ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Passes the original event args on, with the presenter as sender, so listeners get the
        /// element in e.Object.
        /// </summary>
        private void View_ViewType_Clicked(object sender, ObjectEventArgs e)
        {
            ViewType_Clicked?.Invoke(this, e);
        }

        /// <summary>
        /// Any property change inside the attribute entries is reported as a change of the whole
        /// list.
        /// </summary>
        private void View_AttributeEntries_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            AttributeEntries_Changed?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
