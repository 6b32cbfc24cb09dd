/*
 * Gives subclasses a protected way to raise one static load-error event, with the raising instance
 * as sender and nothing raised when no handlers are attached.
 */
using System;

namespace Almevan.Shared
{
    public class PersistentDictionary
    {
        public static event EventHandler<LoadPersistentDictionaryErrorEventArgs> LoadDictionary_Error;
        protected void OnLoadDictionary_Error(LoadPersistentDictionaryErrorEventArgs args)
        {
            if (LoadDictionary_Error != null)
                LoadDictionary_Error(this, args);
        }
    }
}
