using System;
using System.Collections.Generic;
using Almevan.Shared;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
	public interface IFindAndReplaceView : IBaseView
	{
		#region Methods
		/// <summary>
		/// Closes the Find And Replace dialog
		/// </summary>
		void CloseFindAndReplace();
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets FindAndReplaceModel
		/// </summary>
		FindAndReplaceModel FindAndReplaceData { get; set; }

		/// <summary>
		/// Gets or sets FindAndReplaceType
		/// </summary>
		FindAndReplaceType FindAndReplaceType { get; set; }

        /// <summary>
        /// Gets/Sets the Replace enable
        /// </summary>
	    bool ReplaceEnabled { get; set; }

		/// <summary>
		/// Gets or sets the selected FindObjectType
		/// </summary>
		FindObjectType SelectedFindObjectType { get; set; }

		/// <summary>
		/// Sets the Find Objects
		/// </summary>
		List<KeyValuePair<string, string>> FindObjects { set; }

		/// <summary>
		/// Gets or sets the selected Find Object
		/// </summary>
		string SelectedFindObject { get; set; }

		/// <summary>
		/// Sets the Replace Objects
		/// </summary>
		List<KeyValuePair<string, string>> ReplaceObjects { set; }

		/// <summary>
		/// Gets the seleted Replace Object
		/// </summary>
		string SelectedReplaceObject { get; }
		#endregion

		#region Event Handlers
		/// <summary>
		/// When Find is clicked
		/// </summary>
		event EventHandler<EventArgs> Find_Clicked;

		/// <summary>
		/// When Replace is clicked
		/// </summary>
		event EventHandler<EventArgs> Replace_Clicked;

		/// <summary>
		/// When FindObjectType has changed
		/// </summary>
		event EventHandler<EventArgs> FindObjectType_SelectedIndexChanged;

		/// <summary>
		/// When FindObject has changed
		/// </summary>
		event EventHandler<EventArgs> FindObject_SelectedIndexChanged;

		/// <summary>
		/// When Select All is clicked
		/// </summary>
		event EventHandler<EventArgs> SelectAll_Clicked;

		/// <summary>
		/// When Unselect All is clicked
		/// </summary>
		event EventHandler<EventArgs> UnselectAll_Clicked;

		/// <summary>
		/// When a goto definition has been clicked
		/// </summary>
		event EventHandler<ObjectEventArgs> GoToDefinition_Clicked;

		/// <summary>
		/// When Quit is clicked
		/// </summary>
		event EventHandler<ObjectEventArgs> Quit_Clicked;
		#endregion

	}

	public enum FindObjectType { Segment = 0, DataType = 1, Table = 2 }

	public enum FindAndReplaceType { Find = 0, Replace = 1 }
}
