/*
 * Names nine channel settings, one member each, in alphabetical order, with ClearGlobalChannelMap
 * as the zero default.
 */
namespace Almevan.Connectors.Mirth.UI.Presentation
{
    public enum ChannelPropertyType
    {
        ClearGlobalChannelMap,               
        DontStoreFiltered,
        EncryptData,        
        ErrorMessagesOnly,
        InitialState,
        MaxMessageAge,
        StoreMessages,
        Synchronous,
        Transactional
    }
}
