/*
 * Answers UI Automation queries for the grid as a server-side provider hosted by the grid's window
 * handle. It offers no control patterns and answers only four properties: control type, automation
 * id, name and class name.
 */
using System;
using System.Windows.Automation;
using System.Windows.Automation.Provider;

namespace Almevan.Shared.UI.UIAutomation
{
    /// <summary>
    /// UI Automation provider of a <see cref="CxGridView"/>, returned for the root object of the grid's window:
    /// it names the grid a data grid with the control's name as automation id.
    /// </summary>
    public class CxGridViewProvider : IRawElementProviderSimple
    {
        #region Member Variables
        private readonly CxGridView _grid;
        private readonly IntPtr _handle;
        #endregion

        #region Constructor

        public CxGridViewProvider(CxGridView grid)
        {
            _grid = grid;
            // The handle is read once here; reading Handle creates the window if it does not exist
            // yet.
            _handle = grid.Handle;
        }

        #endregion

        #region IRawElementProviderSimple Members

        public ProviderOptions ProviderOptions
        {
            get { return ProviderOptions.ServerSideProvider; }
        }

        public IRawElementProviderSimple HostRawElementProvider
        {
            // The host provider lets UI Automation combine the window's own properties, such as
            // its bounds, with the ones answered below.
            get { return AutomationInteropProvider.HostProviderFromHandle(_handle); }
        }

        public object GetPatternProvider(int patternId)
        {
            return null;
        }

        public object GetPropertyValue(int propertyId)
        {
            if (propertyId == AutomationElementIdentifiers.ControlTypeProperty.Id)
            {
                return ControlType.DataGrid.Id;
            }
            if (propertyId == AutomationElementIdentifiers.AutomationIdProperty.Id)
            {
                return _grid.Name;
            }
            if (propertyId == AutomationElementIdentifiers.NameProperty.Id)
            {
                // The name falls back to the control's Name when AccessibleName is null or empty.
                // For example, an empty AccessibleName with Name "grid1" gives "grid1".
                return string.IsNullOrEmpty(_grid.AccessibleName) ? _grid.Name : _grid.AccessibleName;
            }
            if (propertyId == AutomationElementIdentifiers.ClassNameProperty.Id)
            {
                return typeof(CxGridView).Name;
            }
            // Returning null for any other property leaves its value to the host provider.
            return null;
        }

        #endregion
    }
}
