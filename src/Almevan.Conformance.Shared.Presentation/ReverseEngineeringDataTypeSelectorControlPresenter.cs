/*
 * Drives a selection dialog in which the user confirms or replaces the data type proposed for a
 * field, working entirely through the Selection object exposed by the view. On registration it
 * subscribes to the view's buttons, then fills the flagged-value summary, the list of candidate
 * data types and the expected-versus-current details. A "new data type" click opens a creator
 * presenter, and that creator's DataType_Created event swaps in the generated definition and
 * refreshes the list. OK copies the chosen definition and the "don't ask again" flag into the
 * Selection, sets an OK result on Context.Instance and releases its semaphore, which is what ends
 * the wait for this dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Resources;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
    /// <summary>
    /// ReverseEngineeringDataTypeSelectorControlPresenter
    /// </summary>
    public class ReverseEngineeringDataTypeSelectorControlPresenter : PresenterBase
    {
        #region Fields

        // View
        private IReverseEngineeringDataTypeSelectorControlView _view;

        // Ressources
        private ResourceManager _resourceManager;

        #endregion Fields


        #region Methods

        /// <summary>
        /// Register View.
        /// This method initializes the presenter and any member it needs.  Any member that subscribes to any Model event
        /// must be initialized here to avoid any inconsistency in the actual state.
        /// </summary>
        public void RegisterView(IReverseEngineeringDataTypeSelectorControlView view,
                                 ResourceManager resourceManager)
        {
            // Every failure here is reported as a warning through ManageException instead of
            // propagating to the caller of RegisterView.
            try
            {
                // The base registration decides IsViewRegistered; the fields, event handlers and
                // initial display are only set up when it reports success.
                base.RegisterView(view, resourceManager);

                if (IsViewRegistered)
                {
                    _view = view;

                    _resourceManager = resourceManager;

                    // Events
                    _view.NewDataType_Clicked += View_NewDataType_Clicked;
                    // Each handler attached here has a matching detach in UnregisterView; a new
                    // button event needs both.
                    _view.ViewMessages_Clicked += View_ViewMessages_Clicked;
                    _view.Ok_Clicked += View_Ok_Clicked;

                    // Order matters: the candidate list is filled before DisplayInfos, which sets
                    // CurrentDataType to the generated definition's data type, so that value
                    // refers to an entry already in DataTypes.
                    _view.InitializeDisplay();
                    ListFlaggedDataValues();
                    ListDataTypes();
                    DisplayInfos();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// Unregister View.
        /// This method is called when the view is closed in order to unregister events
        /// </summary>
        public void UnregisterView()
        {
            try
            {
                // _view is null when RegisterView never got past base registration, so there is
                // nothing to detach; any other failure is swallowed.
                if (_view != null)
                {
                    // Events
                    _view.NewDataType_Clicked -= View_NewDataType_Clicked;
                    _view.ViewMessages_Clicked -= View_ViewMessages_Clicked;
                    _view.Ok_Clicked -= View_Ok_Clicked;
                }
            }
            catch
            {
                // Do nothing if this fails
            }
        }

        /// <summary>
        /// Next
        /// </summary>
        public void Next()
        {
            try
            {
                // Picks the first DataTypes entry whose DataType equals CurrentDataType.
                // ListDataTypes puts the generated definition first, so if a specification field
                // carries the same data type, the generated definition wins. When nothing matches,
                // no value is written and the semaphore is not released.
                FieldDefinition field = _view.DataTypes.Where(f => f.DataType == _view.ReverseEngineeringDataTypeSelection.Selection.CurrentDataType).FirstOrDefault();
                if (field != null)
                {
                    // SelectedFieldDefinition
                    _view.ReverseEngineeringDataTypeSelection.Selection.SelectedFieldDefinition = field;

                    // IsGenerated
                    _view.ReverseEngineeringDataTypeSelection.Selection.IsGenerated =
                        _view.ReverseEngineeringDataTypeSelection.Selection.SelectedFieldDefinition ==
                        _view.ReverseEngineeringDataTypeSelection.Selection.GeneratedFieldDefinition;

                    // DontAskMeAgain
                    _view.ReverseEngineeringDataTypeSelection.Selection.DontAskMeAgain = _view.DontAskMeAgain;

                    // Only the generated definition takes the current usage, max length and field
                    // name; a definition picked from the specification is handed back without
                    // these changes.
                    if (_view.ReverseEngineeringDataTypeSelection.Selection.IsGenerated)
                    {
                        // Usage
                        _view.ReverseEngineeringDataTypeSelection.Selection.SelectedFieldDefinition.Usage =
                            _view.ReverseEngineeringDataTypeSelection.Selection.CurrentUsage;

                        // Length
                        _view.ReverseEngineeringDataTypeSelection.Selection.SelectedFieldDefinition.Length =
                            _view.ReverseEngineeringDataTypeSelection.Selection.CurrentMaxLength;

                        // Name
                        _view.ReverseEngineeringDataTypeSelection.Selection.SelectedFieldDefinition.Name =
                            _view.ReverseEngineeringDataTypeSelection.Selection.CurrentFieldName;
                    }

                    // UpdateReverseEngineeringDataTypeSelection
                    Context.Instance.ReverseEngineeringDataTypeSelectorResult = DialogResult.OK;

                    // ReleaseSemaphore
                    Context.Instance.ReleaseSemaphore();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion Method


        #region Events

        private void View_NewDataType_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The creator presenter comes from the view; its DataType_Created event is
                // subscribed before DisplayData so a definition created from the displayed model
                // is handled below.
                ReverseEngineeringDataTypeCreatorPresenter reverseEngineeringDataTypeCreatorPresenter = _view.ShowReverseEngineeringDataTypeCreator();
                reverseEngineeringDataTypeCreatorPresenter.DataType_Created += ReverseEngineeringDataTypeCreatorPresenter_DataType_Created;

                // The creator starts from the current generated definition, the base definition
                // from the specification (may be null) and the specification itself.
                ReverseEngineeringDataTypeCreatorModel reverseEngineeringDataTypeCreatorModelBase =
                    new ReverseEngineeringDataTypeCreatorModel(_view.ReverseEngineeringDataTypeSelection.Selection.GeneratedFieldDefinition,
                                                               _view.ReverseEngineeringDataTypeSelection.Selection.BaseFieldDefinition,
                                                               _view.ReverseEngineeringDataTypeSelection.Selection.SpecificationDefinition);

                // If the specification already holds a field with the generated definition's data
                // type, the creator's proposed data type is replaced by ExpectedFieldPosition.
                if (_view.ReverseEngineeringDataTypeSelection.Selection.SpecificationDefinition.ContainsField(_view.ReverseEngineeringDataTypeSelection.Selection.GeneratedFieldDefinition.DataType))
                {
                    reverseEngineeringDataTypeCreatorModelBase.GeneratedFieldDefinition.DataType = _view.ReverseEngineeringDataTypeSelection.Selection.ExpectedFieldPosition;
                }

                // The proposed name always starts as the field name currently shown in this
                // dialog.
                reverseEngineeringDataTypeCreatorModelBase.GeneratedFieldDefinition.Name = _view.ReverseEngineeringDataTypeSelection.Selection.CurrentFieldName;

                reverseEngineeringDataTypeCreatorPresenter.DisplayData(reverseEngineeringDataTypeCreatorModelBase);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_ViewMessages_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The non-compliant message presenter receives the whole Selection, so it reads
                // the same state this dialog edits.
                ReverseEngineeringNonCompliantMessagePresenter reverseEngineeringNonCompliantMessagePresenter = _view.ShowReverseEngineeringNonCompliantMessage();

                reverseEngineeringNonCompliantMessagePresenter.DisplayData(_view.ReverseEngineeringDataTypeSelection.Selection);
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        private void View_Ok_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Next has its own handler; this catch only covers anything thrown outside it.
                Next();
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        private void ReverseEngineeringDataTypeCreatorPresenter_DataType_Created(object sender, ReverseEngineeringDataTypeCreatorEventArgs e)
        {
            try
            {
                // Ignores events that carry no created definition, and an unset selection model.
                if (e != null
                    && e.ReverseEngineeringDataTypeCreation != null
                    && e.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition != null
                    && _view.ReverseEngineeringDataTypeSelection != null)
                {
                    // The created definition replaces the generated one, so it becomes the entry
                    // that Next treats as generated.
                    _view.ReverseEngineeringDataTypeSelection.Selection.GeneratedFieldDefinition = e.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition;

                    // Rebuilds the list so the new definition is its first entry before it is made
                    // current.
                    ListDataTypes();

                    // Pointing CurrentDataType at the new definition makes Next find it by data
                    // type when OK is pressed.
                    _view.ReverseEngineeringDataTypeSelection.Selection.CurrentDataType = e.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition.DataType;
                    _view.ReverseEngineeringDataTypeSelection.Selection.CurrentFieldName = e.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition.Name;

                    // Only the view is refreshed; the presenter's DisplayInfos is not rerun, so
                    // the expected values and tooltips keep what was last computed.
                    _view.DisplayInfos();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion Events


        #region Methods

        /// <summary>
        /// ListFlaggedDataValues
        /// </summary>
        private void ListFlaggedDataValues()
        {
            try
            {
                // Skipped entirely when there is no selection model or no list of non-compliant
                // elements, leaving FlaggedDataValues as it was.
                if (_view.ReverseEngineeringDataTypeSelection != null
                    && _view.ReverseEngineeringDataTypeSelection.Selection.NonCompliantElements != null)
                {
                    List<KeyValuePair<string, int>> flaggedDataValues = new List<KeyValuePair<string, int>>();

                    // This label comes from the shared Resource manager, not from the one passed
                    // at registration; it stands in for a null or empty content value.
                    string emptyValue = ResourceUtil.GetResource(Resource.ResourceManager, "lblEmptyValue");

                    // Groups the non-compliant elements by content, with null and empty content
                    // falling into the one "empty" group, and keeps each element's Count.
                    ILookup<string, int> lookup = _view.ReverseEngineeringDataTypeSelection.Selection.NonCompliantElements.ToLookup(p => !string.IsNullOrEmpty(p.Content) ? p.Content : emptyValue, p => p.Count);

                    string flaggedDataValuesPrefix = ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlFlaggedDataValues");

                    foreach (IGrouping<string, int> grouping in lookup)
                    {
                        // Each group becomes one pair holding its summed count. For example,
                        // elements ("A", 2), ("A", 3) and ("", 1) give ("A", 5) and (empty label,
                        // 1), in order of first appearance.
                        flaggedDataValues.Add(new KeyValuePair<string, int>(grouping.Key, grouping.Sum()));
                    }

                    _view.FlaggedDataValues = flaggedDataValues;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }


        /// <summary>
        /// ListDataTypes
        /// </summary>
        private void ListDataTypes()
        {
            try
            {
                // Without a specification definition no list is built and the view keeps its
                // previous DataTypes.
                if (_view.ReverseEngineeringDataTypeSelection != null
                    && _view.ReverseEngineeringDataTypeSelection.Selection.SpecificationDefinition != null)
                {
                    List<FieldDefinition> datatypes = new List<FieldDefinition>();

                    // The generated definition is always the first candidate, even when the
                    // specification has no fields.
                    datatypes.Add(_view.ReverseEngineeringDataTypeSelection.Selection.GeneratedFieldDefinition);

                    if (_view.ReverseEngineeringDataTypeSelection.Selection.SpecificationDefinition.Fields != null)
                    {
                        // Specification fields follow in the enumeration order of Fields.Values.
                        datatypes.AddRange(_view.ReverseEngineeringDataTypeSelection.Selection.SpecificationDefinition.Fields.Values.ToList());
                    }

                    _view.DataTypes = datatypes;
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        /// <summary>
        /// DisplayInfos
        /// </summary>
        private void DisplayInfos()
        {
            try
            {
                // Computes the display-only values on the Selection from the base definition (the
                // one expected by the specification) and the current values, then asks the view to
                // show them.
                ReverseEngineeringDataTypeSelectionModel reverseEngineeringDataTypeSelectionModel = _view.ReverseEngineeringDataTypeSelection;

                // Each run also resets CurrentDataType to the generated definition's data type, so
                // the generated entry becomes current again.
                if (reverseEngineeringDataTypeSelectionModel != null)
                {
                    // Expected

                    if (reverseEngineeringDataTypeSelectionModel.Selection.BaseFieldDefinition != null)
                    {
                        // ExpectedDataTypeDifferent
                        reverseEngineeringDataTypeSelectionModel.Selection.ExpectedDataTypeDifferent = true;

                        // ExpectedDataType
                        reverseEngineeringDataTypeSelectionModel.Selection.ExpectedDataType =
                            reverseEngineeringDataTypeSelectionModel.Selection.BaseFieldDefinition.DataType;

                        // ExpectedUsage
                        reverseEngineeringDataTypeSelectionModel.Selection.ExpectedUsage =
                            UsageTypeUtil.GetDisplayName(reverseEngineeringDataTypeSelectionModel.Selection.BaseUsage);
                    }
                    else
                    {
                        // With no base definition, the data type, field name, usage and max length
                        // all show the "unknown data type" label, and both the usage and
                        // max-length difference flags end up false.
                        reverseEngineeringDataTypeSelectionModel.Selection.ExpectedDataType =
                            ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlUnknownDataType");

                        reverseEngineeringDataTypeSelectionModel.Selection.ExpectedFieldName =
                            ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlUnknownDataType");

                        reverseEngineeringDataTypeSelectionModel.Selection.ExpectedUsage =
                            ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlUnknownDataType");
                    }

                    // ExpectedUsageDifferent
                    reverseEngineeringDataTypeSelectionModel.Selection.ExpectedUsageDifferent =
                        reverseEngineeringDataTypeSelectionModel.Selection.BaseFieldDefinition != null
                        && reverseEngineeringDataTypeSelectionModel.Selection.BaseUsage != reverseEngineeringDataTypeSelectionModel.Selection.CurrentUsage;

                    // ExpectedMaxLength
                    reverseEngineeringDataTypeSelectionModel.Selection.ExpectedMaxLength = reverseEngineeringDataTypeSelectionModel.Selection.BaseFieldDefinition != null
                                                                                               ? reverseEngineeringDataTypeSelectionModel.Selection.BaseMaxLength.ToString()
                                                                                               : ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlUnknownDataType");

                    // ExpectedMaxLengthDifferent
                    reverseEngineeringDataTypeSelectionModel.Selection.ExpectedMaxLengthDifferent =
                        reverseEngineeringDataTypeSelectionModel.Selection.BaseFieldDefinition != null
                        && reverseEngineeringDataTypeSelectionModel.Selection.BaseMaxLength != reverseEngineeringDataTypeSelectionModel.Selection.CurrentMaxLength;


                    // Current
                    reverseEngineeringDataTypeSelectionModel.Selection.CurrentDataType = reverseEngineeringDataTypeSelectionModel.Selection.GeneratedFieldDefinition.DataType;


                    // Tooltips
                    reverseEngineeringDataTypeSelectionModel.Selection.UsagePrecision = string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlUsagePrecision"),
                                                                                                      reverseEngineeringDataTypeSelectionModel.Selection.EmptyQuantity,
                                                                                                      reverseEngineeringDataTypeSelectionModel.Selection.EmptyPourcent);

                    // The tooltip format gets the number and the percentage of non-compliant
                    // elements as its first and second arguments, as the usage tooltip does with
                    // the empty quantity and percentage.
                    reverseEngineeringDataTypeSelectionModel.Selection.FlaggedDataValues = string.Format(ResourceUtil.GetResource(_resourceManager, "ttlReverseEngineeringDataTypeSelectorControlFlaggedDataValues"),
                                                                                                          reverseEngineeringDataTypeSelectionModel.Selection.NonCompliantElementsNumber,
                                                                                                          reverseEngineeringDataTypeSelectionModel.Selection.NonCompliantElementsPercent);

                    // The description has two forms: with a base definition it cites the expected
                    // data type and the expected and actual component counts; without one it cites
                    // only ExpectedFieldPosition.
                    if (reverseEngineeringDataTypeSelectionModel.Selection.BaseFieldDefinition != null)
                    {
                        reverseEngineeringDataTypeSelectionModel.Selection.Description =
                            string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlDescription"),
                                          reverseEngineeringDataTypeSelectionModel.Selection.ExpectedDataType,
                                          reverseEngineeringDataTypeSelectionModel.Selection.ExpectedComponentNumber,
                                          reverseEngineeringDataTypeSelectionModel.Selection.ActualComponentNumber);
                    }
                    else
                    {
                        // This format receives a single argument, the expected field position,
                        // because no expected data type or component counts exist here.
                        reverseEngineeringDataTypeSelectionModel.Selection.Description =
                            string.Format(ResourceUtil.GetResource(_resourceManager, "lblReverseEngineeringDataTypeSelectorControlDescriptionUnknownDataType"),
                                          reverseEngineeringDataTypeSelectionModel.Selection.ExpectedFieldPosition);
                    }
                    // The view is refreshed only after every Selection value above has been set,
                    // so it reads a complete state.
                    _view.DisplayInfos();
                }
            }
            catch (Exception ex)
            {
                this.ManageException(ErrorType.Warning, ex);
            }
        }

        #endregion Methods
    }
}
