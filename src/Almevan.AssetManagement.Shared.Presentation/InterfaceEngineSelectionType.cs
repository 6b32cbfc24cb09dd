/*
 * Defines three selection values, plus an alias name.
 */
namespace Almevan.AssetManagement.Shared.Presentation
{
    public enum InterfaceEngineSelectionType
    {
        Messages,
        ExcelFile,
        InterfaceEngine,
        /// <summary>
        /// Log equals Messages (0), so no switch or comparison can tell them apart.
        /// </summary>
        Log = Messages
    }
}
