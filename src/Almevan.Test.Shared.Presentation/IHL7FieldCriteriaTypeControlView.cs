/*
 * HL7 field criteria type view whose model is read and written through one property. Segment,
 * field, component and sub-component choices are pushed in as set-only lists of key/value pairs.
 */
using System;
using System.Collections.Generic;

namespace Almevan.Test.Shared.Presentation
{
    public interface IHL7FieldCriteriaTypeControlView : Almevan.Shared.UI.Presentation.IBaseView
    {
        #region Events

        event EventHandler<System.ComponentModel.PropertyChangedEventArgs> HL7FieldCriteriaType_PropertyChanged;

        event EventHandler<EventArgs> BrowseTask_Clicked;

        #endregion

        #region Properties

        HL7FieldCriteriaTypeModel HL7FieldCriteriaType { get; set; }

        System.Collections.Generic.List<KeyValuePair<string, Almevan.Shared.HL7.Specification.SegmentDefinition>> AvailableSegments { set; }

        /// <summary>
        /// Fields, components and sub-components pair a string with an int, whereas segments pair a
        /// string with a SegmentDefinition.
        /// </summary>
        List<System.Collections.Generic.KeyValuePair<string, int>> AvailableFields { set; }

        List<System.Collections.Generic.KeyValuePair<string, int>> AvailableComponents { set; }

        List<System.Collections.Generic.KeyValuePair<string, int>> AvailableSubComponents { set; }


        #endregion

        #region Methods

        SelectTaskPresenter ShowSelectTask(SelectTaskModel data);
        void UpdateCurrentSelections();

        #endregion
    }
}
