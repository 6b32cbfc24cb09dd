/*
 * Connects a table detail view to its listeners: RegisterView stores the view and resource manager
 * and hooks its two events, and UnregisterView unhooks them. Data changes from the view are
 * checked for a clash of table ids before being re-raised as Table_DataChanged, carrying the
 * view's current table. Custom template editor clicks are forwarded as they arrive. Both forwarded
 * events keep the view as sender.
 */
namespace Almevan.Shared.UI.Presentation
{
    using System;
    using System.Resources;
    using Almevan.Shared.Util;

    public class TableDetailControlPresenter : PresenterBase
    {
        private ITableDetailControlView _view;

        private ResourceManager _resourceManager;

        public event EventHandler<TableDataChangedEventArgs> Table_DataChanged;

        public event EventHandler<EventArgs> OpenCustomTemplateEditor_Clicked;

        public void RegisterView(ITableDetailControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);
                // The view is stored and its events hooked directly after the base call, with no
                // check on the registration result.
                this._view = view;
                this._resourceManager = resourceManager;

                this._view.Table_DataChanged += this.View_Table_DataChanged;
                this._view.OpenCustomTemplateEditor_Clicked += this.View_OpenCustomTemplateEditor_Clicked;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        public void UnregisterView()
        {
            try
            {
                if (this._view != null)
                {
                    this._view.Table_DataChanged -= this.View_Table_DataChanged;
                    this._view.OpenCustomTemplateEditor_Clicked -= this.View_OpenCustomTemplateEditor_Clicked;
                }
            }
            catch
            {
            }
        }

        public void DisplayData(TableModel data)
        {
            try
            {
                // The model is assigned as given, so a null TableModel is passed to the view
                // unchanged.
                this._view.Table = data;
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        private void View_Table_DataChanged(object sender, DataChangedEventArgs e)
        {
            try
            {
                if (e != null)
                {
                    var ent = e.Entity as TableModel;
                    // The duplicate check runs only when the Id property changed to a value
                    // different from OldId and the table belongs to a library. For example,
                    // changing a table's id from A to B when the library already holds B shows a
                    // warning naming B, marks the change cancelled and returns without raising
                    // Table_DataChanged.
                    if (e.PropertyName == TableModel.PROPERTY_ID
                        && ent != null && ent.Id != ent.OldId && ent.TableLibrary != null)
                    {
                        var tableModel = e.Entity as TableModel;
                        var existingTable = tableModel.TableLibrary.GetTableMetadataById(tableModel.Id);

                        if (existingTable != null)
                        {
                            var ttl = ResourceUtil.GetResource(this._resourceManager, "ttlTableDetailControl_AlreadyExistingTableIdError");
                            var lbl = string.Format(ResourceUtil.GetResource(this._resourceManager, "lblTableDetailControl_AlreadyExistingTableIdError"), tableModel.Id);

                            this._view.ShowWarning(new WarningMessage(ttl, lbl));
                            // Cancellation is reported back through the view's own event args;
                            // what the view does with the flag is up to the raising code.
                            e.Cancelled = true;

                            return;
                        }
                    }

                    // The raised args carry the view's current Table rather than e.Entity, and the
                    // original sender is forwarded.
                    var eventArgs = new TableDataChangedEventArgs(this._view.Table);
                    this.OnTable_DataChanged(sender, eventArgs);
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.ApplicationError, ex);
            }
        }

        private void View_OpenCustomTemplateEditor_Clicked(object sender, EventArgs e)
        {
            // This is forwarded without a try/catch, so an exception from a subscriber reaches the
            // view.
            this.OnOpenCustomTemplateEditor_Clicked(sender, e);
        }

        private void OnTable_DataChanged(object sender, TableDataChangedEventArgs e)
        {
            if (this.Table_DataChanged != null)
            {
                this.Table_DataChanged(sender, e);
            }
        }

        private void OnOpenCustomTemplateEditor_Clicked(object sender, EventArgs e)
        {
            if (this.OpenCustomTemplateEditor_Clicked != null)
            {
                this.OpenCustomTemplateEditor_Clicked(sender, e);
            }
        }
    }
}
