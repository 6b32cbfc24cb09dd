/*
 * Extends the general server adapter with a cache of HL7 specification definitions, keyed by
 * library document id. A lazily created singleton takes its Info from the base adapter's
 * singleton, and copies made by GetInstanceCopy share the singleton's cache dictionary. A lookup
 * checks the cache first, then fetches the document from the current library, unpacks its
 * specification package and stores the result. Changing the library, the local library path or the
 * server-use flag drops the cache, so the next lookup reloads from the new source. Login and
 * connection events are passed on to the base singleton.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using Almevan.Server.Interface.HL7;
using Almevan.Shared;
using Almevan.Shared.HL7.Specification;
using Almevan.Shared.HL7.Util;
using Almevan.Shared.Util;
using Almevan.ServerAdapter.Resources;

namespace Almevan.ServerAdapter.HL7
{
    public class Adapter : ServerAdapter.Adapter
    {
        private const string ENDPOINT_CONFIGURATION_NAME = "Server.Interface.HL7.IServerService";

        //Constants - Appsettings
        private const string APP_SETTINGS_SPECIFICATION_ID_DEFAULT_VALUE = "39BE105D-904B-432f-B951-606B5A4A54DA";

        /// <summary>
        /// Lock object used only while the singleton is first created.
        /// </summary>
        static object padlock = new object();
        static Adapter _instance = null;

        /// <summary>
        /// Specification cache; null means it has not been built yet or was dropped after a source
        /// change.
        /// </summary>
        Dictionary<string, SpecificationDefinition> _specifications = null;

        #region INITIALIZATION
        public Adapter()
        { }

        private Adapter(bool saveChanges)
        : base(saveChanges)
        { }

        public static Adapter Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (padlock)
                    {
                        // Checked again inside the lock so that two threads racing past the outer
                        // check create only one instance.
                        if (_instance == null)
                        {
                            _instance = new Adapter(true);
                            // The singleton takes the base singleton's Info instead of building
                            // its own.
                            _instance._info = ServerAdapter.Adapter.Instance.Info;
                        }
                    }
                }

                return _instance;
            }
        }
        public static string DefaultSpecificationId
        {
            get { return APP_SETTINGS_SPECIFICATION_ID_DEFAULT_VALUE; }
        }
        public Dictionary<string, SpecificationDefinition> Specifications
        {
            get
            {
                // Built on first access, so resetting the field to null is enough to empty the
                // cache.
                if (_specifications == null)
                {
                    _specifications = new Dictionary<string, SpecificationDefinition>();
                }

                return _specifications;
            }
        }
        public static Adapter GetInstanceCopy()
        {
            Adapter adapter = Adapter.GetInstanceCopy(new Adapter()) as Adapter;
            // Assigns the singleton's dictionary reference, so entries added through either
            // adapter are seen by both; if the singleton's cache is still null, the copy gets null
            // and later builds its own separate dictionary.
            adapter._specifications = Instance._specifications;

            return adapter;
        }
        public void UpdateInfo(Adapter adapter)
        {
            if (adapter != null)
            {
                base.UpdateInfo(adapter);

                // Takes over the other adapter's cache together with its Info.
                this._specifications = adapter._specifications;
            }
        }

        public override void SetLibrary(LibraryInfo library)
        {
            base.SetLibrary(library);
            this._specifications = null;
        }

        public override void SetLocalLibraryPath(string path)
        {
            string oldPath = base.Info.LocalLibraryPath;

            base.SetLocalLibraryPath(path);
            // The cache is dropped only when the stored path actually changed, so setting the same
            // path again keeps the loaded specifications.
            if (oldPath != base.Info.LocalLibraryPath)
            {
                this._specifications = null;
            }
        }
        public override void SetUseServer(bool useServer)
        {
            // A null flag counts as false, so going from null to false keeps the cache, while
            // going from null to true drops it.
            bool oldUseServer = base.Info.UseServer != null && base.Info.UseServer.Value;

            base.SetUseServer(useServer);
            if (oldUseServer != base.Info.UseServer.Value)
            {
                this._specifications = null;
            }
        }
        public override void ClearLibrary()
        {
            base.ClearLibrary();
            this._specifications = null;
        }
        #endregion INITIALIZATION

        #region LIBRARY ACCESS
        public SpecificationDefinition GetSpecificationDefinition(string id)
        {
            // A null or empty id never hits the cache and is always looked up in the library.
            if (!string.IsNullOrEmpty(id) && Specifications.ContainsKey(id))
            {
                return Specifications[id];
            }
            else
            {
                Library library = base.ReuseOrGetLibrary();
                if (library != null)
                {
                    LibraryDocument specificationLibraryDocument = library.GetDocumentById(id);
                    if (specificationLibraryDocument != null)
                    {
                        // The overload that takes a document also stores a successful result in
                        // the cache, so the next call with this id is a cache hit.
                        return GetSpecificationDefinition(specificationLibraryDocument);
                    }
                }
            }
            return null;
        }
        public SpecificationDefinition GetSpecificationDefinition(LibraryDocument libraryDocument)
        {
            try
            {
                SpecificationPackage package = base.GetDocumentPackage<SpecificationPackage>(libraryDocument);

                // A missing package or a package without a definition gives null, and nothing is
                // cached.
                SpecificationDefinition specDef = (package != null) ? package.SpecificationDefinition : null;
                if (specDef != null)
                {
                    //Update Specification Dictionary
                    UpdateSpecificationDefinitionEntry(libraryDocument.Id, specDef);
                }

                return specDef;
            }
            catch (PackageException)
            {
                // Package errors propagate unchanged; every other exception is converted by the
                // base adapter's handler.
                throw;
            }
            catch (Exception exGlobal)
            {
                throw base.ManageServerAdapterException(exGlobal);
            }
        }

        /// <summary>
        /// Synchronized makes calls on the same Adapter instance run one at a time while the
        /// dictionary is changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void UpdateSpecificationDefinitionEntry(string specificationId, SpecificationDefinition specificationDefinition)
        {
            // Inserts a new entry or replaces the existing one, so reloading a document overwrites
            // its older definition.
            if (Specifications.ContainsKey(specificationId))
            {
                Specifications[specificationId] = specificationDefinition;
            }
            else
            {
                Specifications.Add(specificationId, specificationDefinition);
            }
        }

        /// <summary>
        /// Loads a specification package straight from a file; the result is not added to the
        /// cache.
        /// </summary>
        public SpecificationDefinition ImportSpecificationDefinition(string pathSource)
        {
            try
            {
                SpecificationDefinition specDef = null;
                Stream streamData = StreamUtil.LoadFromFile(pathSource);
                // If no stream is returned, the method returns null instead of throwing.
                if (streamData != null)
                {
                    specDef = SpecificationDefinitionUtil.LoadSpecificationDefinitionPackage(streamData);
                }
                return specDef;
            }
            catch (PackageException)
            {
                throw;
            }
            catch (Exception exGlobal)
            {
                throw ManageServerAdapterException(exGlobal);
            }
        }
        #endregion LIBRARY ACCESS

        #region EVENT HANDLERS
        public override void OnServerLogin_Needed(object sender, ServerLoginNeededEventArgs e)
        {
            // Delegates to the base singleton so that login prompts are handled in one place.
            ServerAdapter.Adapter.Instance.OnServerLogin_Needed(sender, e);
        }
        public override void OnConnectionStatusChanged(object sender, EventArgs e)
        {
            ServerAdapter.Adapter.Instance.OnConnectionStatusChanged(sender, e);
        }
        #endregion EVENT HANDLERS

        #region SERVER WCF CLIENT CREATIONS
        private IClientChannel GetServerClient()
        {
            // Fails early with a localized message when no service URL is set.
            if (string.IsNullOrEmpty(base.Url))
            {
                throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblAdapterEmptyServiceUrl"));
            }

            // Builds a WCF channel for IServerService from the named endpoint configuration, using
            // this adapter's URL as the address.
            var proxy = NetworkUtil.GetClientChannel<IServerService>(ENDPOINT_CONFIGURATION_NAME, this.Url);
            if (proxy == null)
            {
                throw new Exception(string.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblAdapterUnableToCreateClient"), ENDPOINT_CONFIGURATION_NAME, this.Url));
            }

            return proxy;
        }
        #endregion SERVER WCF CLIENT CREATIONS
    }
}
