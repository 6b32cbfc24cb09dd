/*
 * Options dialog view bound to a ConfigModel. It exposes database and network connection lists and
 * raises config property changes, quit, log-path browse, database editor, hidden-tip reset and
 * network-editing events. Its methods refresh a browsable field, close the dialog, and open
 * database, network and HL7 or XML reference specification editors.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;
using Almevan.Shared;

namespace Almevan.Test.Shared.Presentation
{
	public interface IOptionView : Almevan.Shared.UI.Presentation.IBaseView
	{
		#region Events
		event EventHandler<System.ComponentModel.PropertyChangedEventArgs> Config_PropertyChanged;

		event EventHandler<Almevan.Shared.UI.Presentation.QuitClickedEventArgs> Quit_Clicked;
		event EventHandler<EventArgs> LogExecutionPathBrowse_Clicked;
		event EventHandler<EventArgs> OpenDatabaseConnectionEditor_Clicked;
		event EventHandler<EventArgs> ResetHiddenTips_Clicked;
		/// <summary>
		/// Unlike the inbound HL7 view's EditNetworkConnections_Clicked, this one carries an
		/// ObjectEventArgs payload.
		/// </summary>
		event EventHandler<Almevan.Shared.ObjectEventArgs> EditNetworkConnections_Clicked;
		#endregion

		#region Properties
		ConfigModel Config { get; set; }

		List<Almevan.Shared.DatabaseConnection> DatabaseConnections { get; set; }
		List<Almevan.Shared.NetworkConnection> NetworkConnections { get; set; }

		#endregion

		#region Methods
		void UpdateBrowsableField();

		void CloseOption();

        Almevan.Shared.UI.Presentation.DatabaseConnectionEditorPresenter ShowDatabaseConnectionEditor(Almevan.Shared.UI.Presentation.DatabaseConnectionEditorModel data);

        Almevan.Shared.UI.Presentation.NetworkConnectionEditorPresenter ShowNetworkConnectionEditor(string selectedConnectionId);

        /// <summary>
        /// The HL7 and XML variants return the same presenter type.
        /// </summary>
        Almevan.Shared.UI.Presentation.ReferenceSpecificationConfigurationControlPresenter ShowHL7ReferenceSpecificationConfigurationControl();

        Almevan.Shared.UI.Presentation.ReferenceSpecificationConfigurationControlPresenter ShowXMLReferenceSpecificationConfigurationControl();
        #endregion
    }
}
