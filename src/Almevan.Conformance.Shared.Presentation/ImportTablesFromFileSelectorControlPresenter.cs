/*
 * Presents tables found in a file for import selection and reports the user's choice. DisplayData
 * builds one preselected row per TableMetadata, taking each row's type from the specification when
 * it knows the table id. When the view reports a selection, the selected rows and the import mode
 * are sent through Tables_Selected, and the form is closed in either case.
 */
using System;
using System.Collections.Generic;
using System.Resources;

using Almevan.Shared;
using Almevan.Shared.HL7;
using Almevan.Shared.Table;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared.HL7.Specification;
using System.Linq;

namespace Almevan.Conformance.Shared.Presentation
{
	public class ImportTablesFromFileSelectorControlPresenter : PresenterBase
	{
		public event EventHandler<ObjectEventArgs<ImportTablesSelection>> Tables_Selected;

		IImportTablesFromFileSelectorControlView _view;
		ResourceManager _resourceManager;

		public void RegisterView(IImportTablesFromFileSelectorControlView view, ResourceManager resourceManager)
		{
			try
			{
				this._view = view;
				this._resourceManager = resourceManager;

				_view.Tables_Selected += View_Tables_Selected;
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		public void UnregisterView()
		{
			try
			{
				if (_view != null)
				{
					_view.Tables_Selected -= View_Tables_Selected;
				}
			}
			catch { }
		}
		
		public void DisplayData(IEnumerable<TableMetadata> tables, SpecificationDefinition specificationDefinition)
		{
			try
			{
				// New data always starts in Create mode with every table selected, so the user
				// narrows the list instead of building it up.
				_view.Data = new ImportTablesFromFileSelectorModel
				{
					ImportMode = ImportElementMode.Create,
					TableFilters = tables
						.Select(x => ToImportTablesFromFileSelectorEntryModel(x, specificationDefinition))
						.ToList(),
				};
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private void View_Tables_Selected(object sender, EventArgs e)
		{
			try
			{
				if (Tables_Selected != null)
				{
					var importTablesSelection = new ImportTablesSelection
					{
						ImportMode = _view.Data.ImportMode,
						Tables = GetSelectedTables(),
					};

					Tables_Selected(this, new ObjectEventArgs<ImportTablesSelection>(importTablesSelection));
				}

				// The form is closed whether or not anyone is subscribed to Tables_Selected.
				_view.CloseForm();
			}
			catch (Exception ex)
			{
				ManageException(ErrorType.Error, ex);
			}
		}

		private IEnumerable<TableMetadata> GetSelectedTables()
		{
			// ToList fixes the selection at this moment, so later changes to the checkboxes do not
			// change what subscribers received.
			return _view.Data.TableFilters
				.Where(x => x.Selected)
				.Select(x => x.TableMetadata)
				.ToList();
		}

		private static ImportTablesFromFileSelectorEntryModel ToImportTablesFromFileSelectorEntryModel(
			TableMetadata tableMetadata,
			SpecificationDefinition specificationDefinition)
		{
			return new ImportTablesFromFileSelectorEntryModel(tableMetadata)
			{
				Selected = true,
				Type = TryGetTableTypeFromSpec(tableMetadata, specificationDefinition),
			};
		}

		private static TableType TryGetTableTypeFromSpec(TableMetadata tableMetadata, SpecificationDefinition specificationDefinition)
		{
			// When the specification has metadata for the same Id, its Type wins; if the lookup
			// returns null, the file's own tableMetadata.Type is used.
			return specificationDefinition.GetTableMetadataById(tableMetadata.Id)?.Type
				?? tableMetadata.Type;
		}
	}
}
