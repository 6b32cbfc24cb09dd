/*
 * Runs a dialog where the user builds a new data type definition from an existing one. It lists
 * the generated definition followed by the specification's fields and builds an editable tree from
 * a copy of the chosen type. The user can add, change, rename and delete elements in that tree.
 * Each tree edit is mirrored into the parent FieldDefinition's FieldReferences and Fields lists,
 * which are matched to child nodes by position or by data type. RegisterView must run before
 * DisplayData, because every other member reads the view stored there; on OK the edited definition
 * is raised through DataType_Created.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.Util;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Test.Shared.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	/// <summary>
	/// Sits between the view and the HL7 specification model; all changes are made directly on the
	/// FieldDefinition objects tagged on tree nodes.
	/// </summary>
	public class ReverseEngineeringDataTypeCreatorPresenter : PresenterBase
	{
		#region Variables

		/// <summary>
		/// Null until RegisterView runs; handlers and private methods dereference it without
		/// checking, so any failure ends up in ManageException.
		/// </summary>
		private IReverseEngineeringDataTypeCreatorView _view;
		/// <summary>
		/// Source of the localized strings used here: the new-field name and prefix, the selector
		/// title and message, and the format for selector entries.
		/// </summary>
		private ResourceManager _resourceManager;

		#endregion

		#region Events

		/// <summary>
		/// Carries the model whose GeneratedFieldDefinition has been replaced by the tree's edited
		/// definition; it is raised only from the OK handler.
		/// </summary>
		public event EventHandler<ReverseEngineeringDataTypeCreatorEventArgs> DataType_Created;

		#endregion

		#region Public Methods

		public void RegisterView(IReverseEngineeringDataTypeCreatorView view, ResourceManager resourceManager)
		{
			try
			{
				// The base registration runs first, so if it throws, none of the handlers below
				// are attached.
				base.RegisterView(view, resourceManager);

				this._view            = view;
				this._resourceManager = resourceManager;

				//Register events
				this._view.Ok_Clicked                           += this.View_Ok_Clicked;
				// Each call adds another subscription, so calling RegisterView twice without
				// UnregisterView would make every handler run twice per event.
				this._view.Cancel_Clicked                       += this.View_Cancel_Clicked;
				this._view.ExistingDataType_SelectionChanged    += this.View_ExistingDataType_SelectedIndexChanged;
				this._view.GeneratedPreview_NodeMouseClick      += this.View_GeneratedPreview_NodeMouseClick;
				this._view.GeneratedPreview_AfterLabelEdit      += this.View_GeneratedPreview_AfterLabelEdit;
				this._view.GeneratedPreview_AddNew              += this.View_GeneratedPreview_AddNew;
				this._view.GeneratedPreview_AddFromSpecification+= this.View_GeneratedPreview_AddFromSpecification;
				this._view.GeneratedPreview_Change              += this.View_GeneratedPreview_Change;
				this._view.GeneratedPreview_Rename              += this.View_GeneratedPreview_Rename;
				this._view.GeneratedPreview_Delete              += this.View_GeneratedPreview_Delete;
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				// Does nothing when no view was registered; any exception while detaching is
				// swallowed by the empty catch.
				if (this._view != null)
				{
					//Unregister events
					this._view.Ok_Clicked                           -= this.View_Ok_Clicked;
					this._view.Cancel_Clicked                       -= this.View_Cancel_Clicked;
					this._view.ExistingDataType_SelectionChanged    -= this.View_ExistingDataType_SelectedIndexChanged;
					this._view.GeneratedPreview_NodeMouseClick      -= this.View_GeneratedPreview_NodeMouseClick;
					this._view.GeneratedPreview_AfterLabelEdit      -= this.View_GeneratedPreview_AfterLabelEdit;
					this._view.GeneratedPreview_AddNew              -= this.View_GeneratedPreview_AddNew;
					this._view.GeneratedPreview_AddFromSpecification-= this.View_GeneratedPreview_AddFromSpecification;
					this._view.GeneratedPreview_Change              -= this.View_GeneratedPreview_Change;
					this._view.GeneratedPreview_Rename              -= this.View_GeneratedPreview_Rename;
					this._view.GeneratedPreview_Delete              -= this.View_GeneratedPreview_Delete;
				}
			}
			catch { }
		}

		public void DisplayData(ReverseEngineeringDataTypeCreatorModel data)
		{
			try
			{
				// The model has to be stored on the view first, because both calls below read it
				// back from the view rather than taking it as a parameter.
				this._view.ReverseEngineeringDataTypeCreation = data;

				ListExistingDataTypes();
				// Runs after the list is filled, so the expected definition can be chosen from the
				// entries just assigned.
				SelectBasedOnDataType();
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		#endregion

		#region Events Handlers

		private void View_Ok_Clicked(Object sender, EventArgs e)
		{
			try
			{
				// Builds the args from the model currently held by the view.
				ReverseEngineeringDataTypeCreatorEventArgs eventArgs = new ReverseEngineeringDataTypeCreatorEventArgs(this._view.ReverseEngineeringDataTypeCreation);
				// Overwrites GeneratedFieldDefinition with the tree's current definition, so
				// subscribers get the user's edits rather than the definition originally passed to
				// DisplayData.
				eventArgs.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition = this._view.DataTypeCreationTree.DataTypeDefinition;
				OnDataType_Created(this, eventArgs);

				// The dialog closes only after every subscriber returns; if one throws, the catch
				// runs and the dialog stays open.
				this._view.CloseReverseEngineeringDataTypeCreator();
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_Cancel_Clicked(Object sender, EventArgs e)
		{
			try
			{
				this._view.CloseReverseEngineeringDataTypeCreator();
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_ExistingDataType_SelectedIndexChanged(Object sender, EventArgs e)
		{
			try
			{
				DisplaySelectedDataType();
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_NodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
		{
			try
			{
				// The enabled state of the context-menu commands is recomputed on every node
				// click, based on the kind of node selected.
				ProcessMenuVisibility();
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_AfterLabelEdit(Object sender, NodeLabelEditEventArgs e)
		{
			try
			{
				// An empty or null label is ignored (WinForms passes a null Label when an edit is
				// cancelled), as are untagged nodes; the label is expected in the form "TYPE -
				// Name".
				if ((!String.IsNullOrEmpty(e.Label)) && (this._view.SelectedDataTypeCreationNode != null) && (this._view.SelectedDataTypeCreationNode.Tag != null))
				{
					String             text   = String.Empty;
					FieldDefinition    tag    = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode);
					String[]           split  = e.Label.Split('-');

					if (this._view.DataTypeCreationTree.IsMainDataTypeNode(this._view.SelectedDataTypeCreationNode))
					{
						//Updating the name
						tag.Name	= e.Label.Substring((e.Label.IndexOf('-') + 1), (e.Label.Length - e.Label.IndexOf('-') - 1)).TrimStart();
						text		= tag.Name;
						//Updating the data type
						tag.DataType   = split[0].Trim();
					}
					else if (this._view.SelectedDataTypeCreationNode.Parent != null)
					{
						//Creating variables
						String dataType = String.Empty;

						//Updating the name & data type
						if (split.Length > 1)
						{
							// A name may contain further hyphens, because the name takes
							// everything after the first hyphen while the data type takes only
							// what comes before it.
							dataType = split[0].Trim();
							text     = e.Label.Substring((e.Label.IndexOf('-') + 1), (e.Label.Length - e.Label.IndexOf('-') - 1)).TrimStart();
						}
						else
						{
							// With no hyphen the node keeps its current data type and the whole
							// label becomes the name.
							dataType = tag.DataType;
							text     = split[0];
						}

						FieldDefinition parentTag = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode.Parent);
						if ((tag != null) && (parentTag != null))
						{
							//Verifying if the FieldReference isn't null
							Int32 position = DataTypeCreationTreeModel.GetNodePosition(this._view.SelectedDataTypeCreationNode);
							// The node's index among its siblings is used as its index in the
							// parent's FieldReferences; when that index is out of range, only the
							// node's own tag is updated.
							if ((position >= 0) && (parentTag.FieldReferences != null) && (parentTag.FieldReferences.Count > position))
							{
								parentTag.FieldReferences[position].DataType = dataType;
								parentTag.FieldReferences[position].Name     = text;
							}

							tag.DataType = dataType;
							tag.Name     = text;
						}


					}
					// Refreshes the node caption from the tag's data type and the computed name;
					// for a node that is neither the main node nor has a parent, text is still
					// empty at this point.
					DataTypeCreationTreeModel.UpdateNodeText(this._view.SelectedDataTypeCreationNode, tag.DataType, text);
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_AddNew(Object sender, EventArgs e)
		{
			try
			{
				// New children can be added only under the main data type node or under an element
				// node, not under a sub-element.
				if ((this._view.SelectedDataTypeCreationNode != null) && (this._view.DataTypeCreationTree != null))
				{
					if (this._view.DataTypeCreationTree.IsMainDataTypeNode(this._view.SelectedDataTypeCreationNode) ||
					    this._view.DataTypeCreationTree.IsElementNode(this._view.SelectedDataTypeCreationNode))
					{
						//Generating the new Field Definition
						FieldDefinition fieldDefinition = new FieldDefinition();

						//Getting new field information
						String              newFieldPrefixName  = ResourceUtil.GetResource(this._resourceManager, "namNewFieldPrefixName");
						String              newFieldName        = ResourceUtil.GetResource(this._resourceManager, "namNewFieldName");

						//Getting list of all available FieldDefinition
						List<FieldDefinition> existingDataTypes = this._view.DataTypeCreationTree.SpecificationDefinition.Fields.Values.ToList();
						existingDataTypes.AddRange(this._view.DataTypeCreationTree.GetCreatedDataTypes());

						//Affecting the new Field information
						fieldDefinition.DataType = SpecificationDefinition.GetNewFieldDataType(existingDataTypes, newFieldPrefixName);
						fieldDefinition.Name     = newFieldName;

						//Affecting the new Field Link information
						FieldLink fieldLink = new FieldLink();
						fieldLink.DataType = fieldDefinition.DataType;
						fieldLink.Name     = fieldDefinition.Name;
						// New links are optional by default; the user can only change this outside
						// this presenter.
						fieldLink.Usage    = UsageType.O;

						//Retrieving the field definition to update
						FieldDefinition parentTag = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode);
						if (parentTag != null)
						{
							//Verifying that the references are usable
							if (parentTag.FieldReferences == null)
							{
								parentTag.FieldReferences = new List<FieldLink>();
							}

							if (parentTag.Fields == null)
							{
								parentTag.Fields = new List<FieldDefinition>();
							}

							//Updating the definition with the new FieldReference & new Field
							parentTag.FieldReferences.Add(fieldLink);
							parentTag.Fields.Add(fieldDefinition);

							//Adding a new FieldDefinition at the end of the selected node
							this._view.SelectedDataTypeCreationNode = DataTypeCreationTreeModel.AddElementNodeToNode(this._view.SelectedDataTypeCreationNode, fieldLink, fieldDefinition, null);
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_AddFromSpecification(Object sender, EventArgs e)
		{
			try
			{
				if (this._view.SelectedDataTypeCreationNode != null)
				{
					if (this._view.DataTypeCreationTree.IsMainDataTypeNode(this._view.SelectedDataTypeCreationNode) ||
					    this._view.DataTypeCreationTree.IsElementNode(this._view.SelectedDataTypeCreationNode))
					{
						//Retrieving the field definition to update
						FieldDefinition elementDefinition = this._view.SelectedDataTypeCreationNode.Tag as FieldDefinition;

						LibraryElementSelectorModel model = new LibraryElementSelectorModel();
						model.Title         = ResourceUtil.GetResource(this._resourceManager, "ttlLibraryElementSelectorDataType");
						model.Message       = ResourceUtil.GetResource(this._resourceManager, "msgLibraryElementSelectorDataType");

						//Retrieving the value into a dictionary
						String optionToDisplay = ResourceUtil.GetResource(this._resourceManager, "lblFieldNameTextFormat");

						//Getting list of all available FieldDefinition
						List<FieldDefinition> existingDataTypes = this._view.DataTypeCreationTree.SpecificationDefinition.Fields.Values.ToList();
						existingDataTypes.AddRange(this._view.DataTypeCreationTree.GetCreatedDataTypes());

						//Removing all elements with the reference to themselves to avoid infinite loop
						existingDataTypes.Remove(this._view.DataTypeCreationTree.DataTypeDefinition);
						FieldDefinition tmpField = existingDataTypes.Where(d => (d.DataType == elementDefinition.DataType)).FirstOrDefault();
						if (tmpField != null)
						{
							existingDataTypes.Remove(tmpField);
						}

						//Building the dictionary
						foreach (FieldDefinition field in existingDataTypes)
						{
							// Each entry shows the text formatted with DataType as {0} and Name as
							// {1}; the value is the FieldDefinition itself, which comes back
							// through LibraryElementSelectedEventArgs.Element.
							model.Elements.Add(new KeyValuePair<String, Object>(String.Format(optionToDisplay, field.DataType, field.Name), field));
						}

						// The callback attaches to the selector returned by the view and acts on
						// whichever node is selected when the choice is made.
						this._view.ShowLibraryElementSelector(model).LibraryElement_Selected += this.LibraryElementSelectorPresenter_LibraryElement_Selected_ForAdd;
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_Change(Object sender, EventArgs e)
		{
			try
			{
				// Change applies only to element and sub-element nodes; the main node cannot be
				// replaced.
				if ((this._view.SelectedDataTypeCreationNode != null) && (this._view.SelectedDataTypeCreationNode.Tag != null))
				{
					if (this._view.DataTypeCreationTree.IsElementNode(this._view.SelectedDataTypeCreationNode) ||
					    this._view.DataTypeCreationTree.IsSubElementNode(this._view.SelectedDataTypeCreationNode))
					{
						//Retrieving the field definition to update
						FieldDefinition elementDefinition = this._view.SelectedDataTypeCreationNode.Tag as FieldDefinition;
						if (elementDefinition != null)
						{
							//Generating the model
							LibraryElementSelectorModel  model = new LibraryElementSelectorModel();
							model.Title   = ResourceUtil.GetResource(this._resourceManager, "ttlLibraryElementSelectorDataType");
							model.Message = ResourceUtil.GetResource(this._resourceManager, "msgLibraryElementSelectorDataType");

							//Retrieving the value into a dictionary
							String optionToDisplay = ResourceUtil.GetResource(this._resourceManager, "lblFieldNameTextFormat");

							//Getting list of all available FieldDefinition
							List<FieldDefinition> existingDataTypes = this._view.DataTypeCreationTree.SpecificationDefinition.Fields.Values.ToList();
							existingDataTypes.AddRange(this._view.DataTypeCreationTree.GetCreatedDataTypes());
							// The same exclusions as in AddFromSpecification, applied before the
							// sub-element case below adds one more.
							existingDataTypes.Remove(this._view.DataTypeCreationTree.DataTypeDefinition);

							FieldDefinition tmpField = existingDataTypes.Where(d => (d.DataType == elementDefinition.DataType)).FirstOrDefault();
							if (tmpField != null)
							{
								existingDataTypes.Remove(tmpField);
							}

							//Removing all elements with the reference to the node and its parent to avoid infinite loop
							if (this._view.DataTypeCreationTree.IsSubElementNode(this._view.SelectedDataTypeCreationNode))
							{
								// For a sub-element, the parent's type is excluded as well, so a
								// component cannot be changed to the type that contains it.
								FieldDefinition parentTag = this._view.SelectedDataTypeCreationNode.Parent.Tag as FieldDefinition;
								tmpField = existingDataTypes.Where(d => (d.DataType == parentTag.DataType)).FirstOrDefault();
								if (tmpField != null)
								{
									existingDataTypes.Remove(tmpField);
								}
							}

							//Building the dictionary
							foreach (FieldDefinition field in existingDataTypes)
							{
								model.Elements.Add(new KeyValuePair<String, Object>(String.Format(optionToDisplay, field.DataType, field.Name), field));
							}

							this._view.ShowLibraryElementSelector(model).LibraryElement_Selected += this.LibraryElementSelectorPresenter_LibraryElement_Selected_ForChange;
						}
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_Rename(Object sender, EventArgs e)
		{
			try
			{
				if (this._view.SelectedDataTypeCreationNode != null)
				{
					// Starts WinForms label editing; committing the edit comes back through
					// View_GeneratedPreview_AfterLabelEdit, which applies the "TYPE - Name"
					// parsing.
					this._view.SelectedDataTypeCreationNode.BeginEdit();
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void View_GeneratedPreview_Delete(Object sender, EventArgs e)
		{
			try
			{
				// The root node has no parent and so can never be deleted.
				if ((this._view.SelectedDataTypeCreationNode != null) && (this._view.SelectedDataTypeCreationNode.Parent != null) && (this._view.DataTypeCreationTree != null))
				{
					//Retrieving the FieldDefinition of the selected node
					FieldDefinition elementDefinition = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode);
					//Retrieving the FieldDefinition of the parent node
					FieldDefinition parentTag = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode.Parent);

					if ((elementDefinition != null) && (parentTag != null))
					{
						//Verifying if the FieldReference isn't null
						Int32 position = DataTypeCreationTreeModel.GetNodePosition(this._view.SelectedDataTypeCreationNode);
						if ((position >= 0) && (parentTag.FieldReferences != null) && (parentTag.FieldReferences.Count > position))
						{
							// The link is removed by the node's position, while the definition
							// below is removed by data type match.
							parentTag.FieldReferences.RemoveAt(position);
						}

						if ((parentTag.Fields != null) && (parentTag.Fields.Count > 0))
						{
							// Removes the first definition with an equal data type, so when two
							// children share a type, the first one in Fields is removed whichever
							// node was deleted.
							FieldDefinition referenceToDelete = parentTag.Fields.Where(d => d.DataType.Equals(elementDefinition.DataType)).FirstOrDefault();
							if (referenceToDelete != null)
							{
								parentTag.Fields.Remove(referenceToDelete);
							}
						}

						//Deleting the element
						DataTypeCreationTreeModel.RemoveNodeFromParent(this._view.SelectedDataTypeCreationNode);
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void LibraryElementSelectorPresenter_LibraryElement_Selected_ForAdd(Object sender, LibraryElementSelectedEventArgs e)
		{
			try
			{
				if ((this._view.SelectedDataTypeCreationNode != null) && (e != null) && (e.Element != null) && (e.Element is FieldDefinition))
				{
					//Copying the selected FieldDefinition
					FieldDefinition fieldDefinition = new FieldDefinition(e.Element as FieldDefinition);

					//Generating the new Field Link
					FieldLink fieldLink = new FieldLink();
					fieldLink.DataType = fieldDefinition.DataType;
					fieldLink.Name     = fieldDefinition.Name;
					fieldLink.Usage    = UsageType.O;

					//Retrieving the field definition to update
					FieldDefinition parentTag = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode);
					if (parentTag != null)
					{
						//Verifying that the references are usable
						if (parentTag.FieldReferences == null)
						{
							parentTag.FieldReferences = new List<FieldLink>();
						}

						if (parentTag.Fields == null)
						{
							parentTag.Fields = new List<FieldDefinition>();
						}

						//Updating the definition with the new FieldReference & new Field
						parentTag.FieldReferences.Add(fieldLink);
						parentTag.Fields.Add(fieldDefinition);

						//Getting list of all available FieldDefinition
						Dictionary<String, FieldDefinition> existingDataTypes = new Dictionary<String, FieldDefinition>(this._view.DataTypeCreationTree.SpecificationDefinition.Fields);
						foreach (FieldDefinition createdDataType in this._view.DataTypeCreationTree.GetCreatedDataTypes())
						{
							if (!existingDataTypes.ContainsKey(createdDataType.DataType))
							{
								existingDataTypes.Add(createdDataType.DataType, createdDataType);
							}
						}

						//Adding a new FieldDefinition at the end of the selected node
						this._view.SelectedDataTypeCreationNode = DataTypeCreationTreeModel.AddElementNodeToNode(this._view.SelectedDataTypeCreationNode,
						                                                                                         fieldLink,
						                                                                                         fieldDefinition, existingDataTypes);
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void LibraryElementSelectorPresenter_LibraryElement_Selected_ForChange(Object sender, LibraryElementSelectedEventArgs e)
		{
			try
			{
				if ((this._view.SelectedDataTypeCreationNode != null) && (this._view.SelectedDataTypeCreationNode.Parent != null) && (e != null) && (e.Element != null) && (e.Element is FieldDefinition))
				{
					//Copying the selected FieldDefinition
					FieldDefinition fieldDefinition = new FieldDefinition(e.Element as FieldDefinition);

					//Generating the new Field Link
					FieldLink fieldLink = new FieldLink();
					fieldLink.DataType = fieldDefinition.DataType;
					fieldLink.Name     = fieldDefinition.Name;
					fieldLink.Usage    = UsageType.O;

					//Retrieving the selected field definition to update
					FieldDefinition elementDefinition = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode);
					//Retrieving the parent field definition to update
					FieldDefinition parentTag = this._view.DataTypeCreationTree.GetFieldDefinitionFromNode(this._view.SelectedDataTypeCreationNode.Parent);

					if ((elementDefinition != null) && (parentTag != null))
					{
						//Verifying if the FieldReference isn't null
						Int32 position = DataTypeCreationTreeModel.GetNodePosition(this._view.SelectedDataTypeCreationNode);
						if ((position >= 0) && (parentTag.FieldReferences != null) && (parentTag.FieldReferences.Count > position))
						{
							// The link is replaced in place, so sibling order and the positions of
							// the other nodes stay the same.
							parentTag.FieldReferences[position] = fieldLink;
						}

						//Removing the field referenced by the element
						if ((parentTag.Fields != null) && (parentTag.Fields.Count > 0))
						{
							// The old element's definition is removed from Fields by the first
							// data type match, in the same way as in Delete.
							FieldDefinition referenceToDelete = parentTag.Fields.Where(d => d.DataType.Equals(elementDefinition.DataType)).FirstOrDefault();
							if (referenceToDelete != null)
							{
								parentTag.Fields.Remove(referenceToDelete);
							}
						}

						//Getting list of all available FieldDefinition
						Dictionary<String, FieldDefinition> existingDataTypes = new Dictionary<String, FieldDefinition>(this._view.DataTypeCreationTree.SpecificationDefinition.Fields);
						foreach (FieldDefinition createdDataType in this._view.DataTypeCreationTree.GetCreatedDataTypes())
						{
							if (!existingDataTypes.ContainsKey(createdDataType.DataType))
							{
								existingDataTypes.Add(createdDataType.DataType, createdDataType);
							}
						}

						//Changing the new FieldDefinition at the selected node
						DataTypeCreationTreeModel.UpdateNode(this._view.SelectedDataTypeCreationNode,
						                                     fieldLink,
						                                     fieldDefinition, existingDataTypes);
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		#endregion

		#region Private Methods

		private void OnDataType_Created(Object sender, ReverseEngineeringDataTypeCreatorEventArgs e)
		{
			// Raising with no subscribers is a no-op; the OK handler still closes the dialog
			// afterwards.
			if (DataType_Created != null)
			{
				DataType_Created(sender, e);
			}
		}

		private void ListExistingDataTypes()
		{
			try
			{
				if ((this._view.ReverseEngineeringDataTypeCreation != null) && (this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition != null))
				{
					//Creating the list of Field Definition
					List<FieldDefinition> fields = new List<FieldDefinition>();
					// The generated definition always comes first, followed by the specification
					// fields in dictionary order; when the specification has no Fields, it is the
					// only entry.
					fields.Add(this._view.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition);
					if (this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition.Fields != null)
					{
						fields.AddRange(this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition.Fields.Values.ToList());
					}
					this._view.ExistingDataTypes = fields;
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void SelectBasedOnDataType()
		{
			try
			{
				// Preselects the expected definition when one is supplied; otherwise the list
				// selection is left as the view set it.
				if (this._view.ReverseEngineeringDataTypeCreation.ExpectedFieldDefinition != null)
				{
					//Selecting the expectedField in the DataType list
					this._view.SelectedExistingDataType = this._view.ReverseEngineeringDataTypeCreation.ExpectedFieldDefinition;
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void ProcessMenuVisibility()
		{
			try
			{
				//Initializing the panel
				this._view.GeneratedPreview_AddNewEnabled              = false;
				this._view.GeneratedPreview_AddFromSpecificationEnabled= false;
				this._view.GeneratedPreview_ChangeEnabled              = false;
				this._view.GeneratedPreview_DeleteEnabled              = false;

				if ((this._view.SelectedDataTypeCreationNode != null) && (this._view.DataTypeCreationTree != null))
				{
					if (this._view.DataTypeCreationTree.IsElementNode(this._view.SelectedDataTypeCreationNode) ||
					    this._view.DataTypeCreationTree.IsMainDataTypeNode(this._view.SelectedDataTypeCreationNode))
					{
						this._view.GeneratedPreview_AddNewEnabled = true;
						// Add from specification additionally requires at least one specification
						// field to choose from.
						if ((this._view.ReverseEngineeringDataTypeCreation != null) && (this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition != null) && (this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition.Fields != null) && (this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition.Fields.Count > 0))
						{
							this._view.GeneratedPreview_AddFromSpecificationEnabled = true;
						}
					}

					if (this._view.DataTypeCreationTree.IsElementNode(this._view.SelectedDataTypeCreationNode) ||
					    this._view.DataTypeCreationTree.IsSubElementNode(this._view.SelectedDataTypeCreationNode))
					{
						// Change and Delete are offered for element and sub-element nodes but
						// never for the main node.
						this._view.GeneratedPreview_ChangeEnabled = true;
						this._view.GeneratedPreview_DeleteEnabled = true;
					}
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		private void DisplaySelectedDataType()
		{
			try
			{
				if (this._view.SelectedExistingDataType != null)
				{
					//Generating models
					this._view.DataTypeCreationTree.SpecificationDefinition = this._view.ReverseEngineeringDataTypeCreation.SpecificationDefinition;

					//Copying the FieldDefinition
					FieldDefinition field                  = new FieldDefinition(this._view.SelectedExistingDataType);
					//Initializing the FieldDefinition at the correct DataType
					field.DataType = this._view.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition.DataType;
					field.Name     = this._view.ReverseEngineeringDataTypeCreation.GeneratedFieldDefinition.Name;

					// Expands components only when the copy has references but no Fields. Example:
					// with references [ST, XAD] where XAD has 3 references, Fields gets 2 copies
					// and the XAD copy gets 3 sub-fields; deeper levels are not expanded.
					if ((field.Fields == null) && (field.FieldReferences != null) && (field.FieldReferences.Count > 0))
					{
						field.Fields = new List<FieldDefinition>();
						for (int i = 0; i < field.FieldReferences.Count; i++)
						{
							//Generating the component Field Definition
							FieldDefinition subField = new FieldDefinition(this._view.DataTypeCreationTree.SpecificationDefinition.GetField(field.FieldReferences[i].DataType));
							if (subField != null)
							{
								field.Fields.Add(subField);
							}

							//Generating the subcomponent Field Definition
							if ((subField.FieldReferences != null) && (subField.FieldReferences.Count > 0))
							{
								subField.Fields = new List<FieldDefinition>();
								for (int j = 0; j < subField.FieldReferences.Count; j++)
								{
									// Sub-component definitions are looked up by each reference's
									// data type in the same specification.
									FieldDefinition subField2 = new FieldDefinition(this._view.DataTypeCreationTree.SpecificationDefinition.GetField(subField.FieldReferences[j].DataType));
									if (subField2 != null)
									{
										subField.Fields.Add(subField2);
									}
								}
							}
						}
					}

					//Generating the new tree
					this._view.DataTypeCreationTree.CreateTree(field);
					this._view.ExpendDataTypeCreationTree();
				}
			}
			catch (Exception ex)
			{
				this.ManageException(ErrorType.View, ex);
			}
		}

		#endregion
	}
}
