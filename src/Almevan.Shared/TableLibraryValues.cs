/*
 * Pairs a file path with its loaded table library and keeps a process-wide cache of these pairs
 * keyed by path. GetOrLoadTableLibrary returns a cached entry or loads the file through
 * TableLibraryProvider and caches the result, and GetTable looks up one table in the library by
 * id. ResetLoadedEntries drops the whole cache so later requests load from disk again.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Almevan.Shared.Resources;
using Almevan.Shared.Table;
using Almevan.Shared.Util;
namespace Almevan.Shared
{
    public class TableLibraryValues
    {
        //*******************************************
        //***   Constructors / Initializations    ***
        //*******************************************
        #region Constructors / Initializations

        public TableLibraryValues()
        {
        }

        public TableLibraryValues(string pathSource, TableLibrary tableLibrary)
            : this()
        {
            FilePath = pathSource;
            TableLibrary = tableLibrary;
        }

        #endregion
        //**************************
        //***   Properties   ***
        //**************************
        #region Properties

        public static Dictionary<string, TableLibraryValues> LoadedEntries
        {
            get
            {
                // Created on first access with a second check inside the lock, so two threads
                // arriving together still produce a single dictionary.
                if (_loadedEntries == null)
                {
                    lock (TableLibraryValues.padlock)
                    {
                        if (_loadedEntries == null)
                        {
                            _loadedEntries = new Dictionary<string, TableLibraryValues>();
                        }
                    }
                }
                return TableLibraryValues._loadedEntries;
            }
        }

        public string FilePath { get; set; }

        public string LibraryFilePath { get; set; }

        public Almevan.Shared.Table.TableLibrary TableLibrary { get; set; }

        /// <summary>
        /// Checks run in order (library, id, then the table itself), each failing with an exception
        /// carrying a localized message; the last message is formatted with the requested id.
        /// </summary>
        public Almevan.Shared.Table.Table GetTable(string tableId)
        {
            if (TableLibrary == null)
            {
                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblTableLibraryValues_GetTable_TableLibraryNotFound"));
            }
            if (string.IsNullOrEmpty(tableId))
            {
                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblTableLibraryValues_GetTable_VariableDoesNotContainTableId"));
            }
            TableMetadata tableMetadata = TableLibrary.GetTableMetadataById(tableId);
            if (tableMetadata == null || tableMetadata.Table == null)
            {
                throw new Exception(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblTableLibraryValues_GetTable_TableNotFound"), tableId));
            }
            return tableMetadata.Table;
        }
        #endregion Properties

        #region Methods

        public static TableLibraryValues LoadFromFile(string pathSource)
        {
            // Returns null for an empty path or a missing file; for an existing file an entry is
            // returned even if no provider is registered and its TableLibrary is null.
            if (!string.IsNullOrEmpty(pathSource) && System.IO.File.Exists(pathSource))
            {
                return new TableLibraryValues(pathSource, TableLibraryProvider.GetTableLibrary(pathSource));
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static TableLibraryValues GetOrLoadTableLibrary(string pathSource)
        {
            TableLibraryValues result = null;
            if (!string.IsNullOrEmpty(pathSource))
            {
                // The path is normalized before it is used as the cache key, so the lookup and the
                // stored entry use the same form.
                pathSource = FileUtil.GetRealPath(pathSource);
                if (TableLibraryValues.IsTableLibraryLoaded(pathSource))
                {
                    // A cached entry is returned without checking that the file still exists or
                    // has changed.
                    result = LoadedEntries[pathSource];
                }
                else
                {
                    if (System.IO.File.Exists(pathSource))
                    {
                        result = TableLibraryValues.LoadFromFile(pathSource);
                        // The entry is cached even when its TableLibrary is null, so later calls
                        // for the same path return that entry instead of trying again.
                        LoadedEntries[pathSource] = result;
                    }
                }
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static bool IsTableLibraryLoaded(string pathSource)
        {
            return LoadedEntries.ContainsKey(pathSource);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void ResetLoadedEntries()
        {
            // The next read of LoadedEntries creates an empty dictionary.
            _loadedEntries = null;
        }

        #endregion Methods

        #region class_members
        private static Dictionary<string, TableLibraryValues> _loadedEntries;
        private static readonly object padlock = new object();
        #endregion
    }
}
