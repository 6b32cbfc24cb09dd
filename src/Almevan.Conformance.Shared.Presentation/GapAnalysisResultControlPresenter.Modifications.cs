/*
 * Applies a user's edit from one of the gap analysis grids (trigger event, segment, field or
 * table) to the matching comparison entries, then updates their difference markers and refreshes
 * the grid. Before changing anything, PerformModification asks the user any needed questions and
 * then calls LockLibraryDocument. If the lock request finds the document out of date, the newer
 * specification is swapped in, the data is redisplayed and the edit is cancelled.
 * ComputeProfileComparisonData reloads library documents that changed, rebuilds both
 * GapAnalysisDifferences models and fills them from a SpecificationDefinitionComparator run with
 * the current filter. GetUpdatedLibraryDocument supports that reload, and GetFieldFilterPosition
 * parses a dotted filter position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Almevan.ServerAdapter;
using Almevan.ServerAdapter.HL7;
using Almevan.Shared;
using Almevan.Shared.Comparison;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Comparison;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
	public partial class GapAnalysisResultControlPresenter : PresenterBase
	{
		#region Methods
		/// <summary>
		/// Does nothing unless the event args, the comparison entry and a writable library document
		/// are all present. Entries collected in comparisonEntries are the ones whose
		/// PropertyDifferences markers are updated after the switch.
		/// </summary>
		private void PerformModification(GapAnalysisModificationEventArgs e)
		{
			try
			{
				if (e != null && e.ComparisonEntry != null && e.LibraryDocument != null && !e.LibraryDocument.IsReadOnly)
				{
					// Only the Input branches assign updateNeeded, from the modify call's return
					// value. The copy directions leave it false, and the bookkeeping after the
					// switch treats those two cases differently.
					bool updateNeeded = false;

					// List of comparison entries modified 
					List<BaseComparisonEntry> comparisonEntries = new List<BaseComparisonEntry>();

					// Is the same specification
					bool isTheSameSpecification = _view.GapAnalysisData.ReferenceSpecificationDefinition.CustomTemplateId ==
												  _view.GapAnalysisData.QuerySpecificationDefinition.CustomTemplateId;

					// In each branch, a declined question or a refused lock returns at once: no
					// entry is changed, the specification status is not updated and the grid is
					// not refreshed.
					switch (e.GridType)
					{
						case GapAnalysisDifferenceGridType.TriggerEvent:
							TriggerEventComparisonEntry triggerEventComparisonEntry = e.ComparisonEntry as TriggerEventComparisonEntry;
							TriggerEventComparisonEntry triggerEventSecondComparisonEntry = e.OtherComparisonEntry as TriggerEventComparisonEntry;
							comparisonEntries.Add(e.ComparisonEntry);
							comparisonEntries.Add(e.OtherComparisonEntry);

							// A null DifferenceAttributeType means the whole trigger event is
							// imported rather than one attribute. The user is asked first only
							// when the second entry holds a segment missing from the target
							// specification.
							if (e.DifferenceAttributeType == null &&
								triggerEventSecondComparisonEntry.ContainsMissingSegment(e.SpecificationDefinition))
							{
								var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControl_ImportMissingElementQuestion");
								var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_ImportMissingElementQuestion"), e.SpecificationName, triggerEventSecondComparisonEntry.MsgStructID);

								if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OKCancel)) != System.Windows.Forms.DialogResult.OK)
								{
									return;
								}

							}

							// The lock is taken only after the question is answered, so declining
							// returns before any lock is requested.
							if (!LockLibraryDocument(e.LibraryDocument))
							{
								return;
							}

							// A non-null DifferenceAttributeType means a single attribute is
							// edited, either with a typed value or by copying it in one direction.
							if (e.DifferenceAttributeType != null)
							{
								switch (e.ModificationType)
								{
									case GapAnalysisModificationType.Input:
										// The case-sensitivity and fuzzy matching options of the
										// current analysis decide how the typed value is matched.
										updateNeeded = triggerEventComparisonEntry.ModifyMessageDefinition(e.DifferenceAttributeType,
											 e.InputValue, _view.GapAnalysisData.CompareIgnoreCase, _view.GapAnalysisData.UseFuzzyMatching);
										break;
									case GapAnalysisModificationType.LeftToRight:
										triggerEventComparisonEntry.ModifyMessageDefinitionLeftToRight(e.DifferenceAttributeType);
										break;
									case GapAnalysisModificationType.RightToLeft:
										triggerEventComparisonEntry.ModifyMessageDefinitionRightLeft(e.DifferenceAttributeType);
										break;
								}
							}
							else
							{
								// For a whole-event import, the event is added to the target
								// specification and transferred from the first entry. Both rows
								// are then marked as no longer different.
								triggerEventSecondComparisonEntry.AddTriggerEvent(e.SpecificationDefinition,
																  e.OtherSpecificationDefinition);
								triggerEventSecondComparisonEntry.TransferTriggerEvent(triggerEventComparisonEntry);
								triggerEventComparisonEntry.IsDifferent = false;
								triggerEventSecondComparisonEntry.IsDifferent = false;
							}
							break;
						case GapAnalysisDifferenceGridType.Segment:

							SegmentComparisonEntry segmentComparisonEntry = e.ComparisonEntry as SegmentComparisonEntry;
							comparisonEntries.Add(e.ComparisonEntry);
							comparisonEntries.Add(e.OtherComparisonEntry);

							// Segment edits need no confirmation question, so the lock is
							// requested straight away.
							if (!LockLibraryDocument(e.LibraryDocument))
							{
								return;
							}

							switch (e.ModificationType)
							{
								case GapAnalysisModificationType.Input:
									updateNeeded = segmentComparisonEntry.ModifySegmentGroupOrSegmentLink(e.DifferenceAttributeType,
										e.InputValue, _view.GapAnalysisData.CompareIgnoreCase, _view.GapAnalysisData.UseFuzzyMatching);
									break;
								case GapAnalysisModificationType.LeftToRight:
									// isTheSameSpecification is true when both specifications
									// share the same CustomTemplateId.
									segmentComparisonEntry.ModifySegmentGroupOrSegmentLinkLeftToRight(e.DifferenceAttributeType, isTheSameSpecification);
									break;
								case GapAnalysisModificationType.RightToLeft:
									segmentComparisonEntry.ModifySegmentGroupOrSegmentLinkRightToLeft(e.DifferenceAttributeType, isTheSameSpecification);
									break;
							}
							break;
						case GapAnalysisDifferenceGridType.Field:

							FieldComparisonEntry fieldComparisonEntry = e.ComparisonEntry as FieldComparisonEntry;
							FieldComparisonEntry fieldOtherComparisonEntry = e.OtherComparisonEntry as FieldComparisonEntry;
							comparisonEntries.Add(e.ComparisonEntry);
							comparisonEntries.Add(e.OtherComparisonEntry);

							// Contextual modifications
							// Fields which have same position in same segment
							// could match inside the other specification, and we need to affect the same difference too
							foreach (FieldComparisonEntry entry in _view.GapAnalysisData.GapAnalysisDifferences1.FieldComparisonsModel.FieldComparisonEntries)
							{
								// Left-side field rows whose FieldLinkDifference equals the edited
								// one are collected too, so the same change updates their markers
								// as well.
								if (entry != e.ComparisonEntry && fieldComparisonEntry.FieldLinkDifference == entry.FieldLinkDifference)
								{
									comparisonEntries.Add(entry);
								}
							}

							// Right-side rows are matched against the edited entry's
							// FieldLinkDifference, skipping the other entry that was already
							// added.
							foreach (FieldComparisonEntry entry in _view.GapAnalysisData.GapAnalysisDifferences2.FieldComparisonsModel.FieldComparisonEntries)
							{
								if (entry != e.OtherComparisonEntry && fieldComparisonEntry.FieldLinkDifference == entry.FieldLinkDifference)
								{
									comparisonEntries.Add(entry);
								}
							}


							// apply modification on the second template;  or if user says yes, then an input or drag&drop is performed 
							// in other cases - we do not add difference to the second template
							bool answerOnAffectChangeEverywhere = Context.Instance.RememberAnswerOnAffectChangeEverywhere ? Context.Instance.AnswerOnAffectChangeEverywhere : true;

							// When a remembered answer exists it is used without asking. Otherwise
							// the default is true and the user is asked.
							if (!Context.Instance.RememberAnswerOnAffectChangeEverywhere)
							{
								var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControl_ModificationRequestedImpactOtherFieldQuestion");
								var message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_ModificationRequestedImpactOtherFieldQuestion");

								// show dialog with confirmation or not memorize on click
								answerOnAffectChangeEverywhere = _view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OKCancel, false, true)) == System.Windows.Forms.DialogResult.OK;

								// The "don't ask again" choice is recorded only when the user
								// confirms. A cancel never sets the remember flag.
								if (answerOnAffectChangeEverywhere)
								{
									// remember user not to ask
									Context.Instance.RememberAnswerOnAffectChangeEverywhere = _view.DontAskMeAgainQuestion;
								}

								// Within this block the flag can only have turned true after a
								// confirmation, so the answer stored here is the confirming one.
								if (Context.Instance.RememberAnswerOnAffectChangeEverywhere)
								{
									// set value he/she answered
									Context.Instance.AnswerOnAffectChangeEverywhere = answerOnAffectChangeEverywhere;
								}
							}

							// Declining cancels the whole field edit before any data type or table
							// question and before the lock.
							if (!answerOnAffectChangeEverywhere)
							{
								return;
							}

							// Whole-field edits and data type edits warn when the target
							// specification lacks the other entry's data type. Answering OK still
							// lets the edit go ahead.
							if (e.DifferenceAttributeType == null || e.DifferenceAttributeType == DifferenceAttributeType.DataType)
							{
								if (!e.SpecificationDefinition.ContainsField(fieldOtherComparisonEntry.DataType))
								{
									var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControl_ModificationRequestedMissingDataTypeQuestion");
									var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_ModificationRequestedMissingDataTypeQuestion"), fieldOtherComparisonEntry.DataType, e.SpecificationName);
									if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OKCancel)) != System.Windows.Forms.DialogResult.OK)
									{
										return;
									}
								}
							}

							// The same check is made for the other entry's table, for whole-field
							// edits and table edits.
							if (e.DifferenceAttributeType == null || e.DifferenceAttributeType == DifferenceAttributeType.Table)
							{
								if (!e.SpecificationDefinition.ContainsTable(fieldOtherComparisonEntry.Table))
								{
									var title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControl_ModificationRequestedMissingTableQuestion");
									var message = string.Format(ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControl_ModificationRequestedMissingTableQuestion"), fieldOtherComparisonEntry.Table, e.SpecificationName);

									if (_view.ShowQuestion(new QuestionMessage(title, message, MessageBoxButton.OKCancel)) != System.Windows.Forms.DialogResult.OK)
									{
										return;
									}
								}
							}

							// The lock comes after every question, so a cancelled question never
							// leaves the document locked.
							if (!LockLibraryDocument(e.LibraryDocument))
							{
								return;
							}

							switch (e.ModificationType)
							{
								case GapAnalysisModificationType.Input:
									updateNeeded = fieldComparisonEntry.ModifyFieldLink(e.DifferenceAttributeType,
										e.InputValue, _view.GapAnalysisData.CompareIgnoreCase, _view.GapAnalysisData.UseFuzzyMatching);
									break;
								case GapAnalysisModificationType.LeftToRight:
									// The copy directions also take both specifications and the
									// compare-by-position option, which the input path does not
									// use.
									fieldComparisonEntry.ModifyFieldLinkLeftToRight(e.DifferenceAttributeType, e.SpecificationDefinition, e.OtherSpecificationDefinition, _view.GapAnalysisData.CompareFieldByPosition, isTheSameSpecification);
									break;
								case GapAnalysisModificationType.RightToLeft:
									fieldComparisonEntry.ModifyFieldLinkRightToLeft(e.DifferenceAttributeType, e.SpecificationDefinition, e.OtherSpecificationDefinition, _view.GapAnalysisData.CompareFieldByPosition, isTheSameSpecification);
									break;
							}
							break;
						// Either table entry may be null here, so only the non-null ones are
						// collected for marker updates.
						case GapAnalysisDifferenceGridType.Table:
							TableComparisonEntry tableComparisonEntry = e.ComparisonEntry as TableComparisonEntry;
							TableComparisonEntry tableOtherComparisonEntry = e.OtherComparisonEntry as TableComparisonEntry;

							if (e.ComparisonEntry != null)
							{
								comparisonEntries.Add(e.ComparisonEntry);
							}
							if (e.OtherComparisonEntry != null)
							{
								comparisonEntries.Add(e.OtherComparisonEntry);
							}

							if (!LockLibraryDocument(e.LibraryDocument))
							{
								return;
							}

							// With no first entry nothing is modified, but the lock has already
							// been requested and the grid is still refreshed below.
							if (tableComparisonEntry != null)
							{
								// A Value attribute copies the whole table entry from the first
								// entry into the other table. Both rows are then marked as not
								// different.
								if (e.DifferenceAttributeType == DifferenceAttributeType.Value)
								{
									tableOtherComparisonEntry.AddEntryToOtherTable(e.SpecificationDefinition);
									tableOtherComparisonEntry.TransferTableEntry(tableComparisonEntry);
									tableComparisonEntry.IsDifferent = false;
									tableOtherComparisonEntry.IsDifferent = false;
								}
								else
								{
									if (e.DifferenceAttributeType != null)
									{
										switch (e.ModificationType)
										{
											case GapAnalysisModificationType.Input:
												updateNeeded = tableComparisonEntry.ModifyTableEntry(e.DifferenceAttributeType,
													e.InputValue, _view.GapAnalysisData.CompareIgnoreCase, _view.GapAnalysisData.UseFuzzyMatching);
												break;
											case GapAnalysisModificationType.LeftToRight:
												tableComparisonEntry.ModifyTableEntryLeftToRight(e.DifferenceAttributeType, isTheSameSpecification);
												break;
											case GapAnalysisModificationType.RightToLeft:
												tableComparisonEntry.ModifyTableEntryRightToLeft(e.DifferenceAttributeType, isTheSameSpecification);
												break;
										}
									}
									else
									{
										// A null attribute spreads the transfer to every
										// still-different row of the same table id. Reference and
										// compare rows are paired by index: with 5 reference rows
										// and 3 compare rows, rows 3 and 4 have no partner and are
										// skipped.
										if (tableOtherComparisonEntry != null && tableComparisonEntry.TableEntryDifference != null)
										{
											BindingList<TableComparisonEntry> reference = _view.GapAnalysisData.GapAnalysisDifferences1.TableComparisonsModel.TableComparisonEntries;
											BindingList<TableComparisonEntry> compare = _view.GapAnalysisData.GapAnalysisDifferences2.TableComparisonsModel.TableComparisonEntries;
											for (int i = 0; i < reference.Count; ++i)
											{
												TableComparisonEntry referenceEntry = reference[i];
												TableComparisonEntry compareEntry = compare.Count > i ? compare[i] : null;
												if (referenceEntry.IsDifferent && compareEntry != null && referenceEntry.TableEntryDifference != null && referenceEntry.TableEntryDifference.TableId == tableComparisonEntry.TableEntryDifference.TableId)
												{
													// Input transfers from the reference row's side; any
													// other modification type transfers from the compare
													// row's side.
													if (e.ModificationType == GapAnalysisModificationType.Input)
													{
														referenceEntry.AddEntryToOtherTable(e.SpecificationDefinition);
														referenceEntry.TransferTableEntry(compareEntry);
													}
													else
													{
														compareEntry.AddEntryToOtherTable(e.SpecificationDefinition);
														compareEntry.TransferTableEntry(referenceEntry);
													}
													referenceEntry.IsDifferent = false;
													compareEntry.IsDifferent = false;
												}
											}
										}
									}
								}
							}
							break;
					}

					_view.UpdateSpecificationStatus();

					// For a single-attribute edit, the attribute marker is removed from every
					// collected entry after a copy or an effective input. An input that changed
					// nothing adds the marker back instead.
					if (e.DifferenceAttributeType != null)
					{
						if ((e.ModificationType != GapAnalysisModificationType.Input) || updateNeeded)
						{
							foreach (BaseComparisonEntry entry in comparisonEntries)
							{
								entry.PropertyDifferences.Remove(e.DifferenceAttributeType.EnumValue);
							}
						}
						else if (e.ModificationType == GapAnalysisModificationType.Input && !updateNeeded)
						{
							foreach (BaseComparisonEntry entry in comparisonEntries)
							{
								entry.PropertyDifferences.Add(e.DifferenceAttributeType.EnumValue);
							}
						}
					}
					else
					{
						// A whole-entry edit (null attribute) clears every marker on the collected
						// entries.
						foreach (BaseComparisonEntry entry in comparisonEntries)
						{
							entry.PropertyDifferences.Clear();
						}
					}

					_view.RefreshGrid(e.GridType);
				}
			}
			catch (ArgumentException ex)
			{
				// An ArgumentException is shown to the user as a warning with its own message; any
				// other exception goes to ManageException.
				string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultModificationRequestedArgumentException");
				_view.ShowWarning(new WarningMessage(title, ex.Message));
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Generic, ex);
			}
		}

		/// <summary>
		/// Only documents that are saved and not dirty go through the lock request. A null, dirty
		/// or unsaved document returns true without any lock request.
		/// </summary>
		private bool LockLibraryDocument(LibraryDocument libraryDocument)
		{
			if (libraryDocument != null
				&& !libraryDocument.IsDirty
				&& libraryDocument.IsSaved)
			{
				// The stored copy is reloaded by id so that a rename made elsewhere is applied
				// before locking.
				LibraryDocument refreshedLibraryDocument = DocumentLibraryUtil.GetLibraryDocumentById(libraryDocument.Id);
				if (refreshedLibraryDocument != null && refreshedLibraryDocument.Name != libraryDocument.Name)
				{
					// Rename the current library document
					libraryDocument.Name = refreshedLibraryDocument.Name;
					// ResetOldName is called after the rename, and the displayed specification
					// names are refreshed.
					libraryDocument.ResetOldName();
					_view.UpdateSpecificationNames();
				}

				LockLibraryDocumentEventArgs eventArgs = new LockLibraryDocumentEventArgs(libraryDocument);
				// The lock handler fills in DocumentOutOfDate, Document and Cancel on the event
				// args, which the code below reads.
				OnLockDocument_Required(this, eventArgs);

				// Update the specification definition if the document was out of date
				if (eventArgs.DocumentOutOfDate && eventArgs.Document is SpecificationDefinition)
				{
					SpecificationDefinition specificationDefinition = eventArgs.Document as SpecificationDefinition;
					// The side to replace is chosen by comparing ids with the reference document;
					// any other id replaces the query specification.
					if (_view.GapAnalysisData.ReferenceLibraryDocument.Id == libraryDocument.Id)
					{
						_view.GapAnalysisData.ReferenceSpecificationDefinition = specificationDefinition;
					}
					else
					{
						_view.GapAnalysisData.QuerySpecificationDefinition = specificationDefinition;
					}

					string title = ResourceUtil.GetResource(_resourceManager, "ttlGapAnalysisResultControlLockLibraryDocumentOutOfDate");
					string message = ResourceUtil.GetResource(_resourceManager, "lblGapAnalysisResultControlLockLibraryDocumentOutOfDate");
					_view.ShowWarning(new WarningMessage(title, message));
					DisplayData(_view.GapAnalysisData);

					// The edit is cancelled after redisplay because the entries it targeted belong
					// to the stale comparison.
					eventArgs.Cancel = true;
				}
				else if (eventArgs.Cancel)
				{
					_view.UpdateSpecificationStatus();
				}

				// True means the lock succeeded and the caller may go ahead with the edit.
				return !eventArgs.Cancel;
			}

			return true;
		}
		#region Gap Analysis Filter
		/// <summary>
		/// Parses a position such as "PID.3.1" into segment "PID", field 3, component 1 and a null
		/// subComponent. Null or empty input leaves an empty segment and field -1. A non-numeric
		/// field part sets field to 0, because int.TryParse writes 0 on failure.
		/// </summary>
		private void GetFieldFilterPosition(string position, out string segment, out int field, out int? component, out int? subComponent)
		{
			segment = string.Empty;
			field = -1;
			component = null;
			subComponent = null;

			if (!string.IsNullOrEmpty(position))
			{
				string[] split = position.Split('.');
				segment = split[0];
				if (split.Length > 1)
				{
					int.TryParse(split[1], out field);
				}
				int intValue;
				if (split.Length > 2 && int.TryParse(split[2], out intValue))
				{
					component = intValue;
				}
				if (split.Length > 3 && int.TryParse(split[3], out intValue))
				{
					subComponent = intValue;
				}
			}
		}
		#endregion Gap Analysis Filter
		#endregion
		#region Gap Analysis
		private void DisplayGapAnalysisFilterData(GapAnalysisFilterModel data, string referenceProfileName, string comparedProfileName,
			GapAnalysisOptions gapAnalysisOptions)
		{
			// The options are stored on the filter model before it is passed on; null data is
			// ignored.
			if (data != null)
			{
				data.GapAnalysisOptions = gapAnalysisOptions;

				_gapAnalysisFilterPresenter.DisplayData(
					data,
					referenceProfileName,
					comparedProfileName);
			}
		}

		/// <summary>
		/// Rebuilds both difference models from scratch. It returns early when the model, either
		/// specification or the filter is missing.
		/// </summary>
		private void ComputeProfileComparisonData(GapAnalysisModel model)
		{
			if (model == null || model.ReferenceSpecificationDefinition == null ||
				model.QuerySpecificationDefinition == null || model.GapAnalysisFilter == null)
			{
				return;
			}

			// Refresh Librairy Document for generic comparison
			try
			{
				// A GenericException while reloading is shown as an error, and the comparison then
				// runs on the definitions already held.
				Library library = DocumentLibraryUtil.ReuseOrGetLibrary();

				// When the stored document's LastModifiedDate differs, both the library document
				// and its specification definition are replaced by fresh copies.
				LibraryDocument righLibraryDocument = GetUpdatedLibraryDocument(library, model.ReferenceLibraryDocument);
				if (model.ReferenceLibraryDocument != null && righLibraryDocument != null
					&& model.ReferenceLibraryDocument.LastModifiedDate != righLibraryDocument.LastModifiedDate)
				{
					model.ReferenceLibraryDocument = new LibraryDocument(righLibraryDocument, true);
					model.ReferenceSpecificationDefinition = new SpecificationDefinition(DocumentLibraryHL7Util.GetSpecificationDefinition(model.ReferenceLibraryDocument.Id));
				}

				LibraryDocument leftLibraryDocument = GetUpdatedLibraryDocument(library, model.QueryLibraryDocument);
				if (model.QueryLibraryDocument != null && leftLibraryDocument != null
					&& model.QueryLibraryDocument.LastModifiedDate != leftLibraryDocument.LastModifiedDate)
				{
					model.QueryLibraryDocument = new LibraryDocument(leftLibraryDocument, true);
					model.QuerySpecificationDefinition = new SpecificationDefinition(DocumentLibraryHL7Util.GetSpecificationDefinition(model.QueryLibraryDocument.Id));
				}
			}
			catch (GenericException e)
			{
				_view.ShowError(new ErrorMessage(ErrorType.View, e.Title, e.Message, null));
			}

			GapAnalysisOptions gapAnalysisOptions = model.GapAnalysisOptions;
			SpecificationDefinition specificationDefinitionRef = model.ReferenceSpecificationDefinition;
			SpecificationDefinition specificationDefinitionComp = model.QuerySpecificationDefinition;
			GapAnalysisFilterModel gapAnalysisFilterModel = model.GapAnalysisFilter;

			// The previous difference models are disposed before being replaced.
			if (model.GapAnalysisDifferences1 != null)
			{
				model.GapAnalysisDifferences1.Dispose();
			}
			if (model.GapAnalysisDifferences2 != null)
			{
				model.GapAnalysisDifferences2.Dispose();
			}

			model.GapAnalysisDifferences1 = new GapAnalysisDifferences(specificationDefinitionRef);
			model.GapAnalysisDifferences2 = new GapAnalysisDifferences(specificationDefinitionComp);

			// Spécification filter
			model.RefreshSpecificationFilter();

			// Both sides share the same filter object.
			model.GapAnalysisDifferences1.GapAnalysisFilterModel = gapAnalysisFilterModel.GapAnalysisFilter;
			model.GapAnalysisDifferences2.GapAnalysisFilterModel = gapAnalysisFilterModel.GapAnalysisFilter;

			// Custom columns
			model.GapAnalysisDifferences1.SegmentComparisonsModel.CustomColumns.AddRange(specificationDefinitionRef.GetCustomColumns(SpecificationDefinitionCustomControlType.MessageCustomControls));
			// Custom columns on each side come from that side's own specification definition.
			model.GapAnalysisDifferences1.FieldComparisonsModel.CustomColumns.AddRange(specificationDefinitionRef.GetCustomColumns(SpecificationDefinitionCustomControlType.FieldCustomControls));
			model.GapAnalysisDifferences1.TableComparisonsModel.CustomColumns.AddRange(specificationDefinitionRef.GetCustomColumns(SpecificationDefinitionCustomControlType.TableCustomControls));

			model.GapAnalysisDifferences2.SegmentComparisonsModel.CustomColumns.AddRange(specificationDefinitionComp.GetCustomColumns(SpecificationDefinitionCustomControlType.MessageCustomControls));
			model.GapAnalysisDifferences2.FieldComparisonsModel.CustomColumns.AddRange(specificationDefinitionComp.GetCustomColumns(SpecificationDefinitionCustomControlType.FieldCustomControls));
			model.GapAnalysisDifferences2.TableComparisonsModel.CustomColumns.AddRange(specificationDefinitionComp.GetCustomColumns(SpecificationDefinitionCustomControlType.TableCustomControls));

			// Always compare entries for tables
			if (!gapAnalysisFilterModel.TableAttributes.Contains(DifferenceAttributeType.Entries))
			{
				// This changes the shared filter model's TableAttributes, so Entries stays in the
				// list for later runs as well.
				gapAnalysisFilterModel.TableAttributes.Add(DifferenceAttributeType.Entries);
			}

			GapAnalysisFilter filter = model.GetGapAnalysisFilterForSpecificationDefinitionComparator();

			SpecificationDefinitionComparator specificationDefinitionComparator = new SpecificationDefinitionComparator(model.ReferenceLibraryDocument, specificationDefinitionRef, model.QueryLibraryDocument, specificationDefinitionComp, filter, model.SendingSystemType, gapAnalysisOptions);

			// Records whether field link Entries are filtered; this is passed to each segment
			// difference.
			bool fieldLinkEntiesDifference = filter.FieldLinkAttributes.Contains(DifferenceAttributeType.Entries);

			if (specificationDefinitionComparator.SpecificationDifference.MessageDifferenceExists)
			{
				// Messages come from the filter model, and are added only when the comparator
				// found a message difference.
				foreach (var kvp in gapAnalysisFilterModel.Messages)
				{
					AddMessageDifference(kvp.Value, gapAnalysisFilterModel, specificationDefinitionComparator.SpecificationDifference, model.GapAnalysisDifferences1, model.GapAnalysisDifferences2);
				}
			}

			// Segments are added in ascending key order, which sets the order of the segment rows.
			foreach (var kvp in filter.Segments.OrderBy(p => p.Key))
			{
				AddSegmentDifference(kvp.Value, specificationDefinitionComparator, model.CompareFieldData, fieldLinkEntiesDifference, model.GapAnalysisDifferences1, model.GapAnalysisDifferences2);
			}

			if (specificationDefinitionComparator.SpecificationDifference.TableDifferenceExists)
			{
				foreach (TableDifference tableDifference in specificationDefinitionComparator.SpecificationDifference.TableDifferences)
				{
					AddTableDifference(specificationDefinitionRef, specificationDefinitionComp, tableDifference, specificationDefinitionComparator.SpecificationDifference, model.GapAnalysisDifferences1, model.GapAnalysisDifferences2);
				}
			}
		}

		/// <summary>
		/// Looks the document up by id and falls back to its root name plus name. It returns null
		/// when the current document is null or neither lookup finds it.
		/// </summary>
		private static LibraryDocument GetUpdatedLibraryDocument(Library library, LibraryDocument currentLibraryDocument)
		{
			LibraryDocument updatedLibraryDocument = null;
			if (currentLibraryDocument != null)
			{
				updatedLibraryDocument = library.GetDocumentById(currentLibraryDocument.Id);
				if (updatedLibraryDocument == null)
				{
					updatedLibraryDocument = library.GetDocumentByRootNameAndName(currentLibraryDocument.RootName, currentLibraryDocument.Name);
				}
			}

			return updatedLibraryDocument;
		}
		#endregion Gap Analysis
	}
}
