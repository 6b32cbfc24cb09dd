/*
 * Wraps grid-view action-request data with the report tab, field and cell value it concerns, so
 * report handlers work with one object while reads and writes go to the wrapped arguments.
 */
using System;
using System.Collections.Generic;
using Almevan.Shared.UI.Presentation;

namespace Almevan.Shared.Xml.UI.Presentation
{
    public class ReportActionsNeededEventArgs : EventArgs
    {
        private readonly GridViewActionsNeededEventArgs _baseArgs;

        public ReportActionsNeededEventArgs(
            GridViewActionsNeededEventArgs baseArgs, ReportTab reportTab, ReportField reportField, string value)
        {
            _baseArgs = baseArgs;
            ReportTab = reportTab;
            ReportField = reportField;
            Value = value;
        }

        #region Pass-through

        public List<MenuEntry> Actions => _baseArgs.Actions;
        public GridViewSelectionType SelectionType => _baseArgs.SelectionType;
        public string ColumnName => _baseArgs.ColumnName;
        public object DataBoundItem => _baseArgs.DataBoundItem;
        /// <summary>
        /// Cancel writes through, so a handler cancelling here cancels the wrapped grid-view
        /// request as well.
        /// </summary>
        public bool Cancel { get => _baseArgs.Cancel; set => _baseArgs.Cancel = value; }

        #endregion

        public ReportTab ReportTab { get; }

        public ReportField ReportField { get; }
        public String Value { get; }
    }
}
