/*
 * Connects a message validation grid view to its model and to outside listeners. RegisterView
 * hooks three view events and gives the view a new, empty validation model. DisplayData then puts
 * the errors into that model and refreshes it, showing or hiding warnings according to the view's
 * show type. Grid action requests and row selections are passed on as presenter events. A
 * show-type change is passed on when someone listens; otherwise the presenter refreshes the list
 * itself. The static helper turns one validation error into a message selection resolved against
 * the specification.
 */
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Message;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.UI.Presentation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace Almevan.Shared.HL7.UI.Presentation
{
    using Message = Almevan.Shared.HL7.Message.Message;
    public class MessageValidationControlPresenter : PresenterBase
    {
        #region Members
        /// <summary>
        /// Set only when the base class accepts the view, so it stays null after a refused
        /// registration; DisplayData then throws and the exception goes to ManageException.
        /// </summary>
        private IMessageValidationControlView _view = null;
        private ResourceManager _resourceManager = null;
        #endregion

        #region Public functions
        public void RegisterView(IMessageValidationControlView view, ResourceManager resourceManager)
        {
            try
            {
                base.RegisterView(view, resourceManager);

                // The base registration decides whether the view is kept; the handlers and model
                // below are attached only in that case.
                if (base.IsViewRegistered)
                {
                    _view = view;
                    _resourceManager = resourceManager;

                    _view.Actions_Needed += new EventHandler<GridViewActionsNeededEventArgs>(View_Actions_Needed);
                    _view.Error_SelectionChanged += new EventHandler<RowSelectionChangedEventArgs>(View_Error_SelectionChanged);
                    _view.ShowType_Changed += new EventHandler<EventArgs>(View_ShowType_Changed);

                    // Each registration replaces the view's model with an empty one, so errors
                    // shown earlier are gone until DisplayData is called again.
                    _view.MessageValidation = new MessageValidationModel();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Removing a newly built delegate detaches the earlier handler because delegates on the
        /// same method and target compare equal. Exceptions are swallowed here, and _view is not
        /// cleared.
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                if (_view != null)
                {
                    _view.Actions_Needed -= new EventHandler<GridViewActionsNeededEventArgs>(View_Actions_Needed);
                    _view.Error_SelectionChanged -= new EventHandler<RowSelectionChangedEventArgs>(View_Error_SelectionChanged);
                    _view.ShowType_Changed -= new EventHandler<EventArgs>(View_ShowType_Changed);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Replaces the model's error list and refreshes it in one step, so the warning filter of
        /// the current show type applies at once.
        /// </summary>
        public void DisplayData(List<HL7MessageValidationError> errors)
        {
            try
            {
                _view.MessageValidation.Errors = errors;

                UpdateHL7MessageValidationErrors();
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Resolves where a validation error sits in its message and what the specification says
        /// about that place. The result is null when the error, its ValidationError or its
        /// MessageObject is null. MessageIndex gives the message's position in messageBatch.
        /// </summary>
        public static MessageSelectionArgs GetMessageSelectionFromHL7ValidationError<T>(HL7MessageValidationError hl7MessageValidationError, List<T> messageBatch, LibraryDocument specificationDocument, SpecificationDefinition specificationDefinition) where T : IMessage
        {
            MessageSelectionArgs messageSelectionArgs = null;

            if (hl7MessageValidationError != null &&
                hl7MessageValidationError.ValidationError != null &&
                hl7MessageValidationError.ValidationError.MessageObject != null)
            {
                Message message = hl7MessageValidationError.ValidationError.MessageObject;

                // Finds the segment, field, component and subcomponent that hold CurrentElement;
                // the component and subcomponent indexes are nullable because the element may sit
                // higher up.
                message.FindElementParent(hl7MessageValidationError.ValidationError.CurrentElement,
                                          out Segment segmentObject,
                                          out int segmentIndex,
                                          out Field fieldObject,
                                          out int fieldIndex,
                                          out Component componentObject,
                                          out int? componentIndex,
                                          out SubComponent subComponentObject,
                                          out int? subComponentIndex);

                string segment = segmentObject != null ? segmentObject.Name : string.Empty;
                // A missing field gives position 0, and the field link lookup below is then
                // skipped.
                int fieldPosition = fieldObject != null ? fieldObject.Position : default;
                // Zero-based indexes become one-based positions, and a missing index becomes -1 so
                // the "> 0" checks below skip the lookups; for example, componentIndex 2 gives
                // position 3, and null gives -1.
                int componentPosition = componentIndex.HasValue ? componentIndex.Value + 1 : -1;
                int subComponentPosition = subComponentIndex.HasValue ? subComponentIndex.Value + 1 : -1;

                MessageDefinition messageDefinition = specificationDefinition != null && message != null ? specificationDefinition.GetMessage(message.MsgStructID) : null;
                SegmentDefinition segmentDefinition = specificationDefinition != null && segmentObject != null ? specificationDefinition.GetSegment(segmentObject.Name) : null;
                // Each link lookup adds one more position: segment and field, then the component,
                // then the subcomponent. A lookup runs only when its own position is above zero.
                FieldLink fieldLink = specificationDefinition != null && fieldPosition > 0 ? specificationDefinition.GetFieldLink(segment, fieldPosition, null, null) : null;
                FieldLink componentLink = specificationDefinition != null && componentPosition > 0 ? specificationDefinition.GetFieldLink(segment, fieldPosition, componentPosition, null) : null;
                FieldLink subComponentLink = specificationDefinition != null && subComponentPosition > 0 ? specificationDefinition.GetFieldLink(segment, fieldPosition, componentPosition, subComponentPosition) : null;
                // Each definition comes from the DataType of its link, so a level without a link
                // has no definition.
                FieldDefinition fieldDefinition = specificationDefinition != null && fieldLink != null ? specificationDefinition.GetField(fieldLink.DataType) : null;
                FieldDefinition componentDefinition = specificationDefinition != null && componentLink != null ? specificationDefinition.GetField(componentLink.DataType) : null;
                FieldDefinition subComponentDefinition = specificationDefinition != null && subComponentLink != null ? specificationDefinition.GetField(subComponentLink.DataType) : null;

                messageSelectionArgs = new MessageSelectionArgs(segment, fieldPosition, componentPosition, subComponentPosition)
                {
                    MessageIndex = MessageEditorControlPresenter.FindMessageIndexInBatch(message, messageBatch),
                    Message = message,
                    MessageDefinition = messageDefinition,

                    SegmentIndex = segmentIndex,
                    SegmentObject = segmentObject,
                    SegmentDefinition = segmentDefinition,

                    FieldIndex = fieldIndex,
                    FieldObject = fieldObject,
                    FieldDefinition = fieldDefinition,
                    FieldLink = fieldLink,

                    ComponentObject = componentObject,
                    ComponentDefinition = componentDefinition,
                    ComponentLink = componentLink,

                    SubComponentObject = subComponentObject,
                    SubComponentDefinition = subComponentDefinition,
                    SubComponentLink = subComponentLink,

                    SpecificationDocument = specificationDocument,
                    SpecificationDefinition = specificationDefinition
                };

                // Without a specification no table is resolved, and the three table properties
                // keep their defaults.
                if (specificationDefinition != null)
                {
                    // The most specific link found names the table: the subcomponent link before
                    // the component link, before the field link.
                    fieldLink = messageSelectionArgs.SubComponentLink ?? messageSelectionArgs.ComponentLink ?? messageSelectionArgs.FieldLink;

                    if (fieldLink != null)
                    {
                        messageSelectionArgs.TableMetadata = specificationDefinition.GetTableMetadataById(fieldLink.Table);
                        messageSelectionArgs.Table = messageSelectionArgs.TableMetadata?.Table;
                        // Takes the first table entry matching the selection's Content; the
                        // null-conditional steps leave it null when there is no metadata, no table
                        // or no match.
                        messageSelectionArgs.TableEntry = messageSelectionArgs.Table?.GetTableEntry(messageSelectionArgs.Content)?.FirstOrDefault();
                    }
                }
            }

            return messageSelectionArgs;
        }
        #endregion

        #region Events handlers
        public event EventHandler<GridViewActionsNeededEventArgs> Actions_Needed;
        public event EventHandler<ObjectEventArgs> Error_SelectionChanged;
        public event EventHandler<ObjectEventArgs> ShowType_Changed;

        /// <summary>
        /// Exceptions from listeners are routed to ManageException instead of reaching the view.
        /// </summary>
        private void View_Actions_Needed(object sender, GridViewActionsNeededEventArgs e)
        {
            try
            {
                OnActions_Needed(e);
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Has no try block, so an exception thrown by a listener propagates back into the view's
        /// event.
        /// </summary>
        private void View_Error_SelectionChanged(object sender, RowSelectionChangedEventArgs e)
        {
            OnError_SelectionChanged(new ObjectEventArgs(e.SelectedItem));
        }

        private void View_ShowType_Changed(object sender, EventArgs e)
        {
            try
            {
                // When a listener exists, it receives the new show type and the list is not
                // refreshed here; without one, the presenter applies the filter itself.
                if (ShowType_Changed != null)
                {
                    OnShowType_Changed(new ObjectEventArgs(_view.ShowType));
                }
                else
                {
                    UpdateHL7MessageValidationErrors();
                }
            }
            catch (Exception ex)
            {
                base.ManageException(ErrorType.ErrorTechnical, ex);
            }
        }

        /// <summary>
        /// Reading the field into a local first would avoid a race if handlers are removed on
        /// another thread; here the field is read twice.
        /// </summary>
        protected void OnActions_Needed(GridViewActionsNeededEventArgs e)
        {
            if (Actions_Needed != null)
            {
                Actions_Needed(this, e);
            }
        }

        protected void OnError_SelectionChanged(ObjectEventArgs e)
        {
            if (Error_SelectionChanged != null)
            {
                Error_SelectionChanged(this, e);
            }
        }

        protected void OnShowType_Changed(ObjectEventArgs e)
        {
            if (ShowType_Changed != null)
            {
                ShowType_Changed(this, e);
            }
        }
        #endregion

        #region Private functions
        private void UpdateHL7MessageValidationErrors()
        {
            // Only ShowAll shows warnings; every other ShowType value hides them.
            bool showWarnings = (_view.ShowType == ShowType.ShowAll) ? true : false;

            _view.MessageValidation.UpdateHL7MessageValidationErrors(showWarnings);
        }
        #endregion
    }
}
