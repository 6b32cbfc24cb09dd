/*
 * Contract for choosing tables to import from a file: a generic dialog view that raises
 * Tables_Selected and holds an ImportTablesFromFileSelectorModel.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IImportTablesFromFileSelectorControlView : IGenericDialogControlView, IBaseView
	{
		event EventHandler<EventArgs> Tables_Selected;
		ImportTablesFromFileSelectorModel Data { get; set; }
	}
}
