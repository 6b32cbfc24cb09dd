using System;
using Almevan.Shared.HL7.UI.Presentation;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Conformance.Shared.Presentation
{
    public interface IElementTableDetailControlView : IBaseView
    {
        #region Methods

        /// <summary>
        /// Shows the Table Entry Detail control
        /// </summary>
        /// <returns>return control presenter instance</returns>
        TableEntryControlPresenter ShowTableEntryControl();
        /// <summary>
        /// Shows the Log Data Distribution control
        /// </summary>
        /// <returns>return control presenter instance</returns>
        LogDataDistributionControlPresenter ShowLogDataDistributionControl();
        #endregion

        #region Properties
        /// <summary>
        /// Sets the ElementTableDetail to display
        /// </summary>
        ElementTableDetailModel ElementTableDetail { get; set; }
        /// <summary>
        /// Gets/Sets the selected Table Entry/Log details tab
        /// </summary>
        TabElementTableDetail SelectedTabElementTableDetail { get; set; }
        /// <summary>
        /// Gets/Sets whether the Data Distribution section is usable
        /// </summary>
        bool DataDistributionEnabled { get; set; }
        /// <summary>
        /// Gets/Sets the Table Entries tab message
        /// </summary>
        string TableEntriesMessage { get; set; }
        /// <summary>
        /// Gets the data distribution description
        /// </summary>
        string DataDistributionDescription { set; }
        /// <summary>
        /// Gets the Show for trigger event text
        /// </summary>
        string ShowForTriggerEventOnlyText { set; }
        /// <summary>
        /// Gets/Sets the field data distribution mode
        /// </summary>
        FieldDataDistributionMode FieldDataDistributionMode { get; set; }
        #endregion

        #region Events
        /// <summary>
        /// When display fields data distribution is changed
        /// </summary>
        event EventHandler<EventArgs> ShowForAllTriggerEvent_Clicked;
        /// <summary>
        /// When display fields data distribution specific for this message structure is changed
        /// </summary>
        event EventHandler<EventArgs> ShowForTriggerEventOnly_Clicked;
        #endregion

    }
}
