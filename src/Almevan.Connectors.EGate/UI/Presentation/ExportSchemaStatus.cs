/*
 * Two-valued outcomes for schema export and message extraction operations.
 */
namespace Almevan.Connectors.EGate.UI.Presentation {
    public enum ExportSchemaStatus {
        Succeeded,
        Failed
    }

    public enum ExtractMesagesStatus {
        Succeeded,
        Failed
    }
}
