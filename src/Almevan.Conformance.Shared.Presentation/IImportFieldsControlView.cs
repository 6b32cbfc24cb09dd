/*
 * Contract for an import fields control that raises an import click and exposes its
 * ImportFieldsModel for reading and replacing.
 */
using System;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IImportFieldsControlView : IBaseView
	{
		event EventHandler<EventArgs> Import_Clicked;
		ImportFieldsModel ImportFieldsModel { get; set; }
	}
}
