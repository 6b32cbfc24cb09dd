/*
 * Builds and maintains a Windows Forms tree of an HL7 segment library, with segments as root nodes
 * and fields, components and subcomponents nested below them. Children are loaded lazily: a node
 * whose definition has sub-references gets one placeholder child tagged "NotLoaded", and
 * LoadNodeChildrens later clears that placeholder and builds the real children. Each node's Tag
 * holds a SegmentTreeTag or a FieldTreeTag with the definition and a dotted position string, such
 * as "PID.3.1", that also appears in the node text. When fields are moved, retyped or renamed, the
 * position strings are renumbered. When fields are moved, the parent's FieldReferences list is
 * reordered as well, so the tree and the definitions keep the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Almevan.Shared.HL7;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.UI;
using Almevan.Shared.Util;

namespace Almevan.Conformance.Shared.Presentation
{
	public class SegmentLibraryTreeModel : SpecificationDefinitionTreeModel
	{
		#region "Constructor"

		public SegmentLibraryTreeModel()
		{ }

        /// <summary>
        /// Fills RootNodes right away from the editor model's segments.
        /// </summary>
        public SegmentLibraryTreeModel(LibraryEditorModel libraryEditorData)
		{
			CreateTree(libraryEditorData);
		}

	    /// <summary>
	    /// Wraps an existing node collection, so that segment and field lookups work on a tree that
	    /// is already built.
	    /// </summary>
	    public SegmentLibraryTreeModel(TreeNodeCollection segmentLibrary)
	    {
		    RootNodes = segmentLibrary;
		}

		#endregion "Constructor"


		/// <summary>
		/// Walks up from a field-type node through at most three field levels, shifting the indices
		/// outward at each step. The indices are zero-based IndexOf values, unlike the one-based
		/// strings used by FindFieldNode. Example: a subcomponent at index 1, under a component at
		/// index 2, under a field at index 4 of segment PID, gives field 4, component 2,
		/// subComponent 1 and segment "PID". For a segment node, segment is set and field stays 0.
		/// For null input, every output keeps its default.
		/// </summary>
		public static void GetFieldPosition(TreeNode currentNode, out string segment, out int field,
			out Int32? component, out Int32? subComponent)
		{
			segment = String.Empty;
			field = 0;
			component = null;
			subComponent = null;
			if (currentNode != null)
			{
				if (IsFieldNode(currentNode))
				{
					// The first level found is treated as the field. If the parent is also a field
					// node, the values shift outward: field becomes component, and the parent's
					// index becomes the new field.
					field = currentNode.Parent.Nodes.IndexOf(currentNode);
					currentNode = currentNode.Parent;
					if (IsFieldNode(currentNode))
					{
						component = field;
						field = currentNode.Parent.Nodes.IndexOf(currentNode);
						currentNode = currentNode.Parent;
						if (IsFieldNode(currentNode))
						{
							subComponent = component;
							component = field;
							field = currentNode.Parent.Nodes.IndexOf(currentNode);
							currentNode = currentNode.Parent;
						}
					}
				}
				// Only a segment node whose tag has a definition supplies the name, so an orphan
				// field node leaves segment empty.
				if (IsSegmentNode(currentNode) && (currentNode.Tag as SegmentTreeTag).SegmentDefinition != null)
				{
					segment = (currentNode.Tag as SegmentTreeTag).SegmentDefinition.Name;
				}
			}
		}

        /// <summary>
        /// Rebuilds the root level from scratch. With SortByReportOrder, segments are ordered by
        /// ReportOrder with ties broken by key; otherwise they are ordered by key alone. Segment
        /// children start as placeholders.
        /// </summary>
        public void CreateTree(LibraryEditorModel libraryEditorData)
		{
			if (libraryEditorData != null && libraryEditorData.Segments != null)
			{
				RootNodes.Clear();
				foreach (var keyValuePair in libraryEditorData.SortByReportOrder
					? libraryEditorData.Segments.OrderBy(keyValuePair => keyValuePair.Value.ReportOrder).
						ThenBy(keyValuePair => keyValuePair.Key)
					: libraryEditorData.Segments.OrderBy(keyValuePair => keyValuePair.Key))
				{
					TreeNode newSegmentNode = CreateSegmentNode(keyValuePair.Value);
					if (newSegmentNode != null)
					{
						RootNodes.Add(newSegmentNode);
					}
				}
			}
		}

        /// <summary>
        /// Re-syncs every segment node with the current specification. The existing field children
        /// are realigned by index with the segment's FieldReferences and get new text, tooltips and
        /// definitions. Extra trailing children are removed, but no nodes are added for new
        /// references. The caller's selected node is remapped by its child and grandchild index,
        /// because the field's children are rebuilt.
        /// </summary>
        public void UpdateTreeSubElement(LibraryEditorModel libraryEditorData, ref TreeNode selectedNode)
		{
			if (libraryEditorData != null && libraryEditorData.SpecificationDefinition != null)
			{
				for (int i = 0; i < RootNodes.Count; i++)
				{
					TreeNode currentNode = RootNodes[i];
					SegmentTreeTag segmentTag = currentNode.Tag as SegmentTreeTag;
					// The segment is looked up by the name held in its tag. If the specification
					// no longer has it, the old definition stays on the tag.
					SegmentDefinition segmentDefinition = libraryEditorData.SpecificationDefinition.GetSegment(segmentTag.SegmentDefinition.Name);
					if (segmentDefinition != null)
					{
						segmentTag.SegmentDefinition = segmentDefinition;
					}
					UpdateNode(currentNode, segmentTag);
					// Fields are only realigned on segments that have already been expanded and
					// loaded; unloaded segments still hold just their placeholder.
					if (DocumentSelectionTreeModel.IsLoaded(currentNode) &&
						segmentTag != null && segmentTag.SegmentDefinition != null && segmentTag.SegmentDefinition.FieldReferences != null)
					{
						// childCount counts the existing child nodes matched so far. It advances
						// only while unmatched nodes remain, so a reference whose data type is
						// missing from the specification still uses up a node slot.
						int childCount = 0;
						for (int j = 0; j < segmentTag.SegmentDefinition.FieldReferences.Count; j++)
						{
							FieldLink fieldLink = segmentTag.SegmentDefinition.FieldReferences[j];
							if (currentNode.Nodes.Count > childCount)
							{
								FieldDefinition fieldDefinition = libraryEditorData.SpecificationDefinition.GetField(fieldLink.DataType);
								if (fieldDefinition != null)
								{
									FieldDefinition copyFieldDefinition = new FieldDefinition(fieldDefinition);
									TreeNode fieldNode = currentNode.Nodes[childCount];
									FieldTreeTag fieldTag = fieldNode.Tag as FieldTreeTag;

									if (fieldTag != null && fieldTag.FieldDefinition != null)
									{

										string newText = String.Format("{0} - {1}", fieldTag.Position, fieldLink.Name);
										if (fieldNode.Text != newText)
										{
											fieldNode.Text = newText;
										}
										// Required is "Yes" only when Min is exactly "1", and
										// Repeatable only when Max is exactly "*". For example,
										// Min "0" with Max "*" gives Required: No, Repeatable:
										// Yes.
										fieldNode.ToolTipText = String.Format("{1} - {2}{0}{3}{0}Required: {4}{0}Repeatable: {5}",
										Environment.NewLine,
										fieldTag.Position,
										fieldLink.DataType,
										fieldLink.Name,
										fieldLink.Min.Equals("1") ? "Yes" : "No",
										fieldLink.Max.Equals("*") ? "Yes" : "No");

										fieldTag.FieldLink = fieldLink;
										fieldTag.FieldDefinition = copyFieldDefinition;

										// Records the expansion state and where the selection sits
										// among the children or grandchildren, before the children
										// are thrown away.
										bool isExpanded = fieldNode.IsExpanded;
										int parentNumber = -1;
										int childNumber = -1;
										if (DocumentSelectionTreeModel.IsLoaded(fieldNode))
										{
											foreach (TreeNode node in fieldNode.Nodes)
											{
												if (node.Equals(selectedNode))
												{
													parentNumber = fieldNode.Nodes.IndexOf(node);
												}
												else if (node.Nodes.Count > 0)
												{
													foreach (TreeNode node2 in node.Nodes)
													{
														if (node2.Equals(selectedNode))
														{
															childNumber = node.Nodes.IndexOf(node2);
															parentNumber = fieldNode.Nodes.IndexOf(node);
														}
													}
												}
											}
											// Throws away the loaded components and puts back a
											// single placeholder, so they will be rebuilt from the
											// new definition.
											fieldNode.Nodes.Clear();
											if (copyFieldDefinition.FieldReferences != null && copyFieldDefinition.FieldReferences.Count > 0)
											{
												TreeNode newNode = new TreeNode();
												newNode.Tag = "NotLoaded";
												fieldNode.Nodes.Add(newNode);
												fieldNode.Collapse();
											}
										}

										// Reopens the node if it was open, and also opens fields
										// with no sub-references. The recorded indices are then
										// applied to whatever children the node has after Expand.
										// If the node holds too few children, selectedNode is left
										// unchanged.
										if (isExpanded || copyFieldDefinition.FieldReferences == null || copyFieldDefinition.FieldReferences.Count <= 0)
										{
											fieldNode.Expand();
											if (parentNumber >= 0 && fieldNode.Nodes.Count > parentNumber)
											{
												if (childNumber >= 0)
												{
													fieldNode.Nodes[parentNumber].Expand();
													if (fieldNode.Nodes[parentNumber].Nodes.Count > childNumber)
													{
														selectedNode = fieldNode.Nodes[parentNumber].Nodes[childNumber];
													}
												}
												else
												{
													selectedNode = fieldNode.Nodes[parentNumber];
												}
											}
										}

									}
								}
								childCount++;
							}
						}
						// Removes child nodes left over beyond the last matched reference, for
						// example after a field was deleted from the definition.
						while (currentNode.Nodes.Count > childCount)
						{
							currentNode.Nodes.RemoveAt(childCount);
						}
					}
				}
			}
		}

		/// <summary>
		/// Appends a new segment node at the end of the root level, whatever the sort order. It
		/// returns null, and adds nothing, for a null definition.
		/// </summary>
		public TreeNode AddSegmentToLibraryNode(SegmentDefinition segmentDefinition)
		{
			TreeNode resultNode = null;

			if (segmentDefinition != null)
			{
				resultNode = CreateSegmentNode(segmentDefinition);
				RootNodes.Add(resultNode);
			}

			return resultNode;
		}

		/// <summary>
		/// Appends a field after the current last child and numbers it one past the child count.
		/// For example, a segment whose ShortName is "ZXY" and which has 3 children gets "ZXY.4".
		/// Returns null unless the node is a segment node with a SegmentTreeTag.
		/// </summary>
		public static TreeNode AddFieldNodeToSegmentNode(TreeNode currentNode, FieldLink fieldLink, SpecificationDefinition specificationDefinition)
		{
			TreeNode resultNode = null;

			if (IsSegmentNode(currentNode))
			{
				SegmentTreeTag segmentNodeTag = (currentNode.Tag as SegmentTreeTag);
				if (segmentNodeTag != null)
				{
					string fieldPosition = segmentNodeTag.ShortName + "." + ((currentNode.Nodes.Count + 1).ToString());

					resultNode = CreateFieldNode(fieldLink, specificationDefinition, FieldType.Field, fieldPosition);

					currentNode.Nodes.Add(resultNode);
				}
			}

			return resultNode;
		}

		/// <summary>
		/// Same as AddFieldNodeToSegmentNode, but one level down: the new child is a Component and
		/// its position extends the parent's position. For example, "ZXY.4" with 2 children gives
		/// "ZXY.4.3".
		/// </summary>
		public static TreeNode AddFieldNodeToFieldNode(TreeNode currentNode, FieldLink fieldLink, SpecificationDefinition specificationDefinition)
		{
			TreeNode resultNode = null;

			if (IsFieldNode(currentNode))
			{
				FieldTreeTag fieldNodeTag = (currentNode.Tag as FieldTreeTag);
				if (fieldNodeTag != null)
				{
					string fieldPosition = fieldNodeTag.Position + "." + ((currentNode.Nodes.Count + 1).ToString());

					resultNode = CreateFieldNode(fieldLink, specificationDefinition, FieldType.Component, fieldPosition);

					currentNode.Nodes.Add(resultNode);
				}
			}

			return resultNode;
		}

		/// <summary>
		/// Returns the first root whose SegmentTreeTag has a definition and whose ShortName matches
		/// with case-sensitive string equality, or null if none matches.
		/// </summary>
		public TreeNode FindMainSegmentNode(string segmentName)
		{
			return RootNodes.Cast<TreeNode>().Where(s => (s.Tag is SegmentTreeTag) &&
					(s.Tag as SegmentTreeTag).SegmentDefinition != null &&
					(s.Tag as SegmentTreeTag).ShortName == segmentName).FirstOrDefault();
		}

		/// <summary>
		/// Resolves a dotted, one-based position such as "PID.3.2" to a node. Here the field index
		/// is 2 and the component index is 1, with no subcomponent. Each level is expanded before
		/// it is indexed, so its children are shown. If a level has too few children, or a part is
		/// 0 or below, the deepest node reached so far is returned. A string without dots returns
		/// the segment node, and an unknown segment returns null.
		/// </summary>
		public TreeNode FindFieldNode(string position)
		{
			string[] positionArray = position.Split('.');

			int field = positionArray.Length > 1 ? FormatUtil.TryParseInt(positionArray[1], -1) - 1 : -1;
			int component = positionArray.Length > 2 ? FormatUtil.TryParseInt(positionArray[2], -1) - 1 : -1;
			int subComponent = positionArray.Length > 3 ? FormatUtil.TryParseInt(positionArray[3], -1) - 1 : -1;
			TreeNode resultNode = FindMainSegmentNode(positionArray[0]);
			if (resultNode != null)
			{
				if (field >= 0)
				{
					resultNode.Expand();
					if (resultNode.Nodes.Count > field)
					{
						resultNode = resultNode.Nodes[field];
						if (component >= 0)
						{
							resultNode.Expand();
							if (resultNode.Nodes.Count > component)
							{
								resultNode = resultNode.Nodes[component];
								if (subComponent >= 0)
								{
									resultNode.Expand();
									if (resultNode.Nodes.Count > subComponent)
									{
										resultNode = resultNode.Nodes[subComponent];
									}
								}
							}
						}
					}
				}
			}
			return resultNode;
		}

		/// <summary>
		/// Returns the number of siblings, counting the node itself. Returns 0 for a null node or a
		/// root node, since those have no parent collection.
		/// </summary>
		public static int GetMaximumPosition(TreeNode currentNode)
		{
			if (currentNode != null && currentNode.Parent != null)
			{
				return currentNode.Parent.Nodes.Count;
			}
			return 0;
		}

		/// <summary>
		/// Replaces a node's children, placeholder included, with real child nodes built from its
		/// definition. It does nothing for nodes of other kinds and for null arguments.
		/// </summary>
		public static void LoadNodeChildrens(TreeNode currentNode, SpecificationDefinition specificationDefinition)
		{
			if (currentNode != null && currentNode.Tag != null && specificationDefinition != null)
			{
				if (IsSegmentNode(currentNode))
				{
					ProcessSegmentNodeChildrens(currentNode, specificationDefinition);
				}
				else if (IsFieldNode(currentNode))
				{
					ProcessFieldNodeChildrens(currentNode, specificationDefinition);
				}
			}
		}

		/// <summary>
		/// Re-applies a tag to a node. The runtime types must match exactly; a subclass counts as a
		/// mismatch, which is logged and then thrown. Null arguments are ignored.
		/// </summary>
		public static void UpdateNode(TreeNode currentNode, object tagContent)
		{
			if (currentNode != null && currentNode.Tag != null && tagContent != null)
			{
				if (currentNode.Tag.GetType() == tagContent.GetType())
				{
					if (IsSegmentNode(currentNode))
					{
						UpdateSegmentNodeContent(currentNode, tagContent as SegmentTreeTag);
					}
					else if (IsFieldNode(currentNode))
					{
						UpdateFieldNodeContent(currentNode, tagContent as FieldTreeTag);
					}
				}
				else
				{
					ErrorUtil.LogError("Try to update TreeNode content with invalid object");
					throw new Exception("Try to update Tree Node content with unvalid object");
				}
			}
		}

		/// <summary>
		/// Only field nodes that are not first among their siblings move up. Their parent must also
		/// carry a tag.
		/// </summary>
		public static void MoveElementUp(TreeNode currentNode)
		{
			if (currentNode != null && currentNode.Tag != null && currentNode.Parent != null &&
				currentNode.Parent.Tag != null && currentNode.Parent.Nodes.IndexOf(currentNode) > 0 && IsFieldNode(currentNode))
			{
				MoveFieldUp(currentNode);
			}
		}

		/// <summary>
		/// Only field nodes that have a following sibling move down. Their parent must also carry a
		/// tag.
		/// </summary>
		public static void MoveElementDown(TreeNode currentNode)
		{
			if (currentNode != null && currentNode.Tag != null && currentNode.Parent != null &&
				currentNode.Parent.Tag != null && currentNode.Parent.Nodes.Count > currentNode.Parent.Nodes.IndexOf(currentNode) + 1 &&
				IsFieldNode(currentNode))
			{
				MoveFieldDown(currentNode);
			}
		}

		/// <summary>
		/// Acts only when the link's data type differs from that of the definition held on the tag.
		/// It takes a new definition from the specification and drops the loaded children. A
		/// placeholder is added only if the new type has sub-references. The node is then
		/// collapsed, so it reloads under the new type.
		/// </summary>
		public static void UpdateElementDataType(TreeNode currentNode, SpecificationDefinition specificationDefinition)
		{
			if (currentNode != null && currentNode.Tag != null)
			{
				FieldTreeTag fieldTag = currentNode.Tag as FieldTreeTag;
				if (fieldTag != null && fieldTag.FieldLink != null && fieldTag.FieldDefinition != null &&
					!fieldTag.FieldLink.DataType.Equals(fieldTag.FieldDefinition.DataType) && specificationDefinition != null)
				{
					FieldDefinition fieldDefinition = new FieldDefinition(specificationDefinition.GetField(fieldTag.FieldLink.DataType));
					if (fieldDefinition != null)
					{
						fieldTag.FieldDefinition = fieldDefinition;
						currentNode.Nodes.Clear();
						if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
						{
							TreeNode newNode = new TreeNode();
							newNode.Tag = "NotLoaded";
							currentNode.Nodes.Add(newNode);
						}
						currentNode.Collapse();
					}
				}
			}
		}

		/// <summary>
		/// Node text is "Name - LongName" and the tooltip puts the two on separate lines. The
		/// segment image key is set even when the definition is null, which yields an otherwise
		/// empty node.
		/// </summary>
		private static TreeNode CreateSegmentNode(SegmentDefinition segmentDefinition)
		{
			TreeNode resultNode = new TreeNode();
			if (segmentDefinition != null)
			{
			
				resultNode = new TreeNode(string.Format("{0} - {1}", segmentDefinition.Name, segmentDefinition.LongName));
				resultNode.ToolTipText = String.Format("{1}{0}{2}",
				   Environment.NewLine, segmentDefinition.Name, segmentDefinition.LongName);
				resultNode.Tag = new SegmentTreeTag(null, segmentDefinition);
				if (segmentDefinition.FieldReferences != null && segmentDefinition.FieldReferences.Count > 0)
				{
					TreeNode newNode = new TreeNode();
					newNode.Tag = "NotLoaded";
					resultNode.Nodes.Add(newNode);
				}
			}
			resultNode.ImageKey = HL7Type.SEGMENT.ToString();
			resultNode.SelectedImageKey = HL7Type.SEGMENT.ToString();			

			return resultNode;
		}

		/// <summary>
		/// Builds one field, component or subcomponent node from a link. If the link's data type is
		/// not in the specification, the node gets the "not found" resource text and a tag with a
		/// null definition, and it has no placeholder or image. A null link gives an empty node.
		/// </summary>
		private static TreeNode CreateFieldNode(FieldLink fieldLink, SpecificationDefinition specificationDefinition, FieldType fieldType, string fieldPosition)
		{
			TreeNode resultNode = new TreeNode();

			if (fieldLink != null)
			{
				if (specificationDefinition != null && specificationDefinition.ContainsField(fieldLink.DataType))
				{
					FieldDefinition fieldDefinition = new FieldDefinition(specificationDefinition.GetField(fieldLink.DataType));
					resultNode = new TreeNode(String.Format("{0} - {1}", fieldPosition, fieldLink.Name));
					// Fields show Required and Repeatable derived from Min and Max. Components and
					// subcomponents show Usage instead, and the three kinds differ in image key.
					if (fieldType == FieldType.Field)
					{
						resultNode.ToolTipText = String.Format("{1} - {2}{0}{3}{0}Required: {4}{0}Repeatable: {5}",
						Environment.NewLine,
						fieldPosition,
						fieldLink.DataType,
						fieldLink.Name,
						fieldLink.Min.Equals("1") ? "Yes" : "No",
						fieldLink.Max.Equals("*") ? "Yes" : "No");
						resultNode.ImageKey = HL7Type.FIELD.ToString();
						resultNode.SelectedImageKey = HL7Type.FIELD.ToString();
					}
					else if (fieldType == FieldType.Component)
					{
						resultNode.ToolTipText = String.Format("{1} - {2}{0}{3}{0}Usage: {4}",
						Environment.NewLine,
						fieldPosition,
						fieldLink.DataType,
						fieldLink.Name,
						fieldLink.Usage);

						resultNode.ImageKey = HL7Type.COMPONENT.ToString();
						resultNode.SelectedImageKey = HL7Type.COMPONENT.ToString();
					}
					else
					{
						resultNode.ToolTipText = String.Format("{1} - {2}{0}{3}{0}Usage: {4}",
						Environment.NewLine,
						fieldPosition,
						fieldLink.DataType,
						fieldLink.Name,
						fieldLink.Usage);

						resultNode.ImageKey = HL7Type.SUBCOMPONENT.ToString();
						resultNode.SelectedImageKey = HL7Type.SUBCOMPONENT.ToString();
					}
					resultNode.Tag = new FieldTreeTag(fieldLink, fieldDefinition, fieldType, fieldPosition);
					if (fieldDefinition.FieldReferences != null && fieldDefinition.FieldReferences.Count > 0)
					{
						TreeNode newNode = new TreeNode();
						newNode.Tag = "NotLoaded";
						resultNode.Nodes.Add(newNode);
					}
				}
				else
				{
					resultNode.Text = ResourceUtil.GetResource(Almevan.Shared.HL7.Resources.Resource.ResourceManager, "lblFieldDefinitionNotFound");
					resultNode.ToolTipText = String.Format("{0} - {1}", fieldPosition, fieldLink.DataType);
					resultNode.Tag = new FieldTreeTag(fieldLink, null, fieldType, fieldPosition);
				}
			}

			return resultNode;
		}

		/// <summary>
		/// Builds one field node per reference, numbered as "SegmentName.n" with n starting at 1.
		/// For example, the second reference of segment PID becomes "PID.2".
		/// </summary>
		private static void ProcessSegmentNodeChildrens(TreeNode currentNode, SpecificationDefinition specificationDefinition)
		{
			if (currentNode != null && currentNode.Tag != null)
			{
				SegmentTreeTag segmentTag = currentNode.Tag as SegmentTreeTag;
				currentNode.Nodes.Clear();
				if (segmentTag != null && segmentTag.SegmentDefinition != null && segmentTag.SegmentDefinition.FieldReferences != null)
				{
					for (int i = 0; i < segmentTag.SegmentDefinition.FieldReferences.Count; i++)
					{
						TreeNode fieldNode = CreateFieldNode(segmentTag.SegmentDefinition.FieldReferences[i],specificationDefinition,FieldType.Field,
							string.Format("{0}.{1}", segmentTag.SegmentDefinition.Name, (i + 1)));
						if (fieldNode != null)
						{
							currentNode.Nodes.Add(fieldNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// Child type follows the parent: Component children under a Component become SubComponent,
		/// and children under any other field type become Component. Positions extend the parent's
		/// own position, for example "PID.3" becomes "PID.3.1".
		/// </summary>
		private static void ProcessFieldNodeChildrens(TreeNode currentNode, SpecificationDefinition specificationDefinition)
		{
			if (currentNode != null && currentNode.Tag != null)
			{
				FieldTreeTag fieldTag = currentNode.Tag as FieldTreeTag;
				currentNode.Nodes.Clear();
				if (fieldTag != null && fieldTag.FieldDefinition != null && fieldTag.FieldDefinition.FieldReferences != null)
				{
					FieldType subType = FieldType.Component;
					if (fieldTag.FieldType == FieldType.Component)
					{
						subType = FieldType.SubComponent;
					}
					for (int i = 0; i < fieldTag.FieldDefinition.FieldReferences.Count; i++)
					{
						TreeNode fieldNode = CreateFieldNode(fieldTag.FieldDefinition.FieldReferences[i], specificationDefinition, subType,
							string.Format("{0}.{1}", fieldTag.Position, (i + 1)));
						if (fieldNode != null)
						{
							currentNode.Nodes.Add(fieldNode);
						}
					}
				}
			}
		}

		/// <summary>
		/// The node text is set from the tag's Name. Only when the text actually changes are all
		/// descendant positions recomputed, so an unchanged segment keeps its numbering untouched.
		/// </summary>
		private static void UpdateSegmentNodeContent(TreeNode currentNode, SegmentTreeTag tagContent)
		{
			if (tagContent.SegmentDefinition != null)
			{
				string newSegment = tagContent.Name;
				currentNode.ToolTipText = String.Format("{1}{0}{2}",
					Environment.NewLine, tagContent.SegmentDefinition.Name, tagContent.SegmentDefinition.LongName);
				currentNode.Tag = tagContent;
				if (!currentNode.Text.Equals(newSegment))
				{
					currentNode.Text = newSegment;
					UpdateSegmentChildrenPosition(currentNode);
				}
			}
		}

		/// <summary>
		/// Refreshes the text and tooltip from the tag and then stores the tag on the node. A tag
		/// without a link or definition is ignored completely.
		/// </summary>
		private static void UpdateFieldNodeContent(TreeNode currentNode, FieldTreeTag tagContent)
		{
			if (tagContent.FieldLink != null && tagContent.FieldDefinition != null)
			{
				string newText = String.Format("{0} - {1}", tagContent.Position, tagContent.FieldLink.Name);
				if (currentNode.Text != newText)
				{
					currentNode.Text = newText;
				}
				if (tagContent.FieldType == FieldType.Field)
				{
					currentNode.ToolTipText = String.Format("{1} - {2}{0}{3}{0}Required: {4}{0}Repeatable: {5}",
						Environment.NewLine,
						tagContent.Position,
						tagContent.FieldLink.DataType,
						tagContent.FieldLink.Name,
						tagContent.FieldLink.Min.Equals("1") ? "Yes" : "No",
						tagContent.FieldLink.Max.Equals("*") ? "Yes" : "No");
				}
				else
				{
					currentNode.ToolTipText = String.Format("{1} - {2}{0}{3}{0}Usage: {4}",
						Environment.NewLine,
						tagContent.Position,
						tagContent.FieldLink.DataType,
						tagContent.FieldLink.Name,
						tagContent.FieldLink.Usage);
				}

				currentNode.Tag = tagContent;
			}
		}

		/// <summary>
		/// Swaps the node with its previous sibling by removing both and reinserting them. For
		/// example, moving C at index 2 in [A,B,C] gives [A] after removal, then [A,C], then
		/// [A,C,B]. The same index swap is applied to the parent definition's FieldReferences, so
		/// the tree and the definition keep the same order.
		/// </summary>
		private static void MoveFieldUp(TreeNode currentNode)
		{
			int nodePosition = DocumentSelectionTreeModel.GetNodePosition(currentNode);
			TreeNode parentNode = currentNode.Parent;
			TreeNode previousNode = parentNode.Nodes[nodePosition - 1];
			parentNode.Nodes.Remove(currentNode);
			parentNode.Nodes.Remove(previousNode);
			parentNode.Nodes.Insert(nodePosition - 1, currentNode);
			parentNode.Nodes.Insert(nodePosition, previousNode);
			FieldTreeTag currentFieldTag = currentNode.Tag as FieldTreeTag;
			FieldTreeTag previousFieldTag = previousNode.Tag as FieldTreeTag;
			if (currentFieldTag != null && previousFieldTag != null)
			{
				// The tags' position strings are adjusted by one step, and the descendants are
				// renumbered under the new prefixes.
				currentNode.Text = String.Format("{0} - {1}", currentFieldTag.SetPositionMinusOne(), currentFieldTag.FieldLink.Name);
				previousNode.Text = String.Format("{0} - {1}", previousFieldTag.SetPositionPlusOne(), previousFieldTag.FieldLink.Name);
				UpdateFieldChildrenPosition(currentNode);
				UpdateFieldChildrenPosition(previousNode);
			}

			if (IsSegmentNode(parentNode))
			{
				SegmentTreeTag segmentTag = parentNode.Tag as SegmentTreeTag;
				if (segmentTag != null && segmentTag.SegmentDefinition != null &&
					segmentTag.SegmentDefinition.FieldReferences != null && segmentTag.SegmentDefinition.FieldReferences.Count > nodePosition)
				{
					FieldLink currentField = segmentTag.SegmentDefinition.FieldReferences[nodePosition];
					FieldLink previousField = segmentTag.SegmentDefinition.FieldReferences[nodePosition - 1];
					segmentTag.SegmentDefinition.FieldReferences.Remove(currentField);
					segmentTag.SegmentDefinition.FieldReferences.Remove(previousField);
					segmentTag.SegmentDefinition.FieldReferences.Insert(nodePosition - 1, currentField);
					segmentTag.SegmentDefinition.FieldReferences.Insert(nodePosition, previousField);
				}
			}
			else if (IsFieldNode(parentNode))
			{
				FieldTreeTag fieldTag = parentNode.Tag as FieldTreeTag;
				if (fieldTag != null && fieldTag.FieldDefinition != null &&
					 fieldTag.FieldDefinition.FieldReferences != null && fieldTag.FieldDefinition.FieldReferences.Count > nodePosition)
				{
					FieldLink currentField = fieldTag.FieldDefinition.FieldReferences[nodePosition];
					FieldLink previousField = fieldTag.FieldDefinition.FieldReferences[nodePosition - 1];
					fieldTag.FieldDefinition.FieldReferences.Remove(currentField);
					fieldTag.FieldDefinition.FieldReferences.Remove(previousField);
					fieldTag.FieldDefinition.FieldReferences.Insert(nodePosition - 1, currentField);
					fieldTag.FieldDefinition.FieldReferences.Insert(nodePosition, previousField);
				}
			}
			// Re-selects the moved node, since it was removed and reinserted.
			currentNode.TreeView.SelectedNode = currentNode;
		}

		/// <summary>
		/// Mirror of MoveFieldUp that swaps the node with its next sibling. For example, moving A
		/// at index 0 in [A,B,C] gives [C] after removal, then [B,C], then [B,A,C]. The parent
		/// definition's FieldReferences are reordered the same way.
		/// </summary>
		private static void MoveFieldDown(TreeNode currentNode)
		{
			int nodePosition = DocumentSelectionTreeModel.GetNodePosition(currentNode);
			TreeNode parentNode = currentNode.Parent;
			TreeNode nextNode = parentNode.Nodes[nodePosition + 1];
			parentNode.Nodes.Remove(currentNode);
			parentNode.Nodes.Remove(nextNode);
			parentNode.Nodes.Insert(nodePosition, nextNode);
			parentNode.Nodes.Insert(nodePosition + 1, currentNode);
			FieldTreeTag currentFieldTag = currentNode.Tag as FieldTreeTag;
			FieldTreeTag nextFieldTag = nextNode.Tag as FieldTreeTag;
			if (currentFieldTag != null && nextFieldTag != null)
			{
				currentNode.Text = String.Format("{0} - {1}", currentFieldTag.SetPositionPlusOne(), currentFieldTag.FieldLink.Name);
				nextNode.Text = String.Format("{0} - {1}", nextFieldTag.SetPositionMinusOne(), nextFieldTag.FieldLink.Name);
				UpdateFieldChildrenPosition(currentNode);
				UpdateFieldChildrenPosition(nextNode);
			}

			if (IsSegmentNode(parentNode))
			{
				SegmentTreeTag segmentTag = parentNode.Tag as SegmentTreeTag;
				if (segmentTag != null && segmentTag.SegmentDefinition != null &&
					segmentTag.SegmentDefinition.FieldReferences != null && segmentTag.SegmentDefinition.FieldReferences.Count >= nodePosition)
				{
					FieldLink currentField = segmentTag.SegmentDefinition.FieldReferences[nodePosition];
					FieldLink nextField = segmentTag.SegmentDefinition.FieldReferences[nodePosition + 1];
					segmentTag.SegmentDefinition.FieldReferences.Remove(currentField);
					segmentTag.SegmentDefinition.FieldReferences.Remove(nextField);
					segmentTag.SegmentDefinition.FieldReferences.Insert(nodePosition, nextField);
					segmentTag.SegmentDefinition.FieldReferences.Insert(nodePosition + 1, currentField);
				}
			}
			else if (IsFieldNode(parentNode))
			{
				FieldTreeTag fieldTag = parentNode.Tag as FieldTreeTag;
				if (fieldTag != null && fieldTag.FieldDefinition != null &&
					 fieldTag.FieldDefinition.FieldReferences != null && fieldTag.FieldDefinition.FieldReferences.Count > (nodePosition + 1))
				{
					FieldLink currentField = fieldTag.FieldDefinition.FieldReferences[nodePosition];
					FieldLink nextField = fieldTag.FieldDefinition.FieldReferences[nodePosition + 1];
					fieldTag.FieldDefinition.FieldReferences.Remove(currentField);
					fieldTag.FieldDefinition.FieldReferences.Remove(nextField);
					fieldTag.FieldDefinition.FieldReferences.Insert(nodePosition, nextField);
					fieldTag.FieldDefinition.FieldReferences.Insert(nodePosition + 1, currentField);
				}
			}
			currentNode.TreeView.SelectedNode = currentNode;
		}

		/// <summary>
		/// Renumbers every field child as "ShortName.n" in tree order and then renumbers each
		/// child's own descendants. Placeholder children are skipped because their tag is a string.
		/// </summary>
		private static void UpdateSegmentChildrenPosition(TreeNode currentNode)
		{
			SegmentTreeTag segmentTag = currentNode.Tag as SegmentTreeTag;
			if (segmentTag != null && segmentTag.SegmentDefinition != null)
			{
				for (int i = 0; i < currentNode.Nodes.Count; i++)
				{
					TreeNode fieldNode = currentNode.Nodes[i];
					FieldTreeTag fieldTag = fieldNode.Tag as FieldTreeTag;
					if (fieldTag != null)
					{
						fieldTag.Position = string.Format("{0}.{1}", segmentTag.ShortName, (i + 1));
						fieldNode.Text = String.Format("{0} - {1}", fieldTag.Position, fieldTag.FieldLink.Name);
						UpdateFieldChildrenPosition(fieldNode);
					}
				}
			}
		}

		/// <summary>
		/// Recursively sets each child's position to the parent's position plus its one-based
		/// index. For example, the children of "PID.3" become "PID.3.1", "PID.3.2" and so on. Node
		/// text is updated to match.
		/// </summary>
		private static void UpdateFieldChildrenPosition(TreeNode currentNode)
		{
			FieldTreeTag fieldTag = currentNode.Tag as FieldTreeTag;
			if (fieldTag != null)
			{
				for (int i = 0; i < currentNode.Nodes.Count; i++)
				{
					TreeNode componentNode = currentNode.Nodes[i];
					FieldTreeTag componentTag = componentNode.Tag as FieldTreeTag;
					if (componentTag != null)
					{
						componentTag.Position = String.Format("{0}.{1}", fieldTag.Position, (i + 1));
						componentNode.Text = String.Format("{0} - {1}", componentTag.Position, componentTag.FieldLink.Name);
						UpdateFieldChildrenPosition(componentNode);
					}
				}
			}
		}
	}
}
