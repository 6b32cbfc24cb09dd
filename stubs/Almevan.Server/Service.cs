// Stand-in for the maker's library server (IServerService, Almevan.Server.Interface): accounts, libraries, documents, versions, locks and settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Almevan.Server.Interface;
using Almevan.Shared;
using Almevan.Shared.Util;
using CallContext = Almevan.Server.Interface.CallContext;
using ServerExceptionType = Almevan.Server.Interface.ServerExceptionType;
using ServerFault = Almevan.Server.Interface.ServerFault;

namespace Almevan.Server
{
    /// <summary>
    /// The library server, utility service and licence service of the stand-in, over the data folder (<see cref="Store"/>).
    /// Every call is authenticated by the user name and password of its context (no session is required).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class Service : IServerService
    {
        #region Fields

        private readonly Store _store;
        private readonly object _padlock = new object();
        private readonly Random _random = new Random();
        private int _lastSessionId;

        #endregion

        #region Constructors

        public Service(Store store)
        {
            _store = store;
        }

        #endregion

        #region Accounts

        public LoginResult Login(LoginParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                return new LoginResult(true, ++_lastSessionId, _store.GetUser(username)) { ServerTime = Now(), UpdateRequired = false };
            }
        }

        public GetServerOptionsResult GetServerOptions()
        {
            return new GetServerOptionsResult(true, true);
        }

        public ResetPasswordResult ResetPassword(ResetPasswordParam param)
        {
            lock (_padlock)
            {
                string username = param.GetUsername();
                User user = _store.GetUser(username);
                if (user == null)
                {
                    return new ResetPasswordResult(false);
                }
                string password = Guid.NewGuid().ToString("N").Substring(0, 10);
                _store.SaveUser(user, password);
                _store.WriteOutbox("password", user.UserId, "Your new password", "Password: " + password);
                return new ResetPasswordResult(true);
            }
        }

        public UpdateUserProfileResult UpdateUserProfile(UpdateUserProfileParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                User user = _store.GetUser(username);
                user.FirstName = param.FirstName;
                user.LastName = param.LastName;
                user.Organization = param.Organization;
                _store.SaveUser(user, null);
                return new UpdateUserProfileResult { Succeeded = true };
            }
        }

        public CheckUserAccessResult CheckUserAccess(CheckUserAccessParam param)
        {
            lock (_padlock)
            {
                param.DecryptPassword();
                string username = param.GetUsername();
                string password = param.Context.Password;
                bool succeeded;
                if (_store.GetUser(username) == null)
                {
                    // A new account when the names are given (Create user), with the password of the call.
                    succeeded = !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(param.FirstName) && !string.IsNullOrEmpty(param.LastName);
                    if (succeeded)
                    {
                        _store.SaveUser(new User { UserId = username, Email = username, FirstName = param.FirstName, LastName = param.LastName, Organization = param.Organization }, password);
                    }
                }
                else
                {
                    succeeded = _store.CheckPassword(username, password);
                }
                return new CheckUserAccessResult { Succeeded = succeeded };
            }
        }

        public ChangeUserPasswordResult ChangeUserPassword(ChangeUserPasswordParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                bool succeeded = !string.IsNullOrEmpty(param.Password);
                if (succeeded)
                {
                    _store.SaveUser(_store.GetUser(username), param.Password);
                }
                return new ChangeUserPasswordResult { Succeeded = succeeded };
            }
        }

        #endregion

        #region Libraries

        public CreateNewLibraryResult CreateNewLibrary(CreateNewLibraryParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                string name = (param.LibraryName ?? string.Empty).Trim().Replace('/', '_');
                if (name.Length == 0 || name == "." || name == "..")
                {
                    return new CreateNewLibraryResult();
                }

                string path = "/" + username + "/" + name;
                for (int i = 1; _store.GetLibraryFolder(path) != null; i++)
                {
                    path = "/" + username + "/" + name + i;
                }
                // A new library holds one empty root folder of its name, where its folders and documents go.
                string folder = Path.Combine(_store.LibrariesFolder, username, path.Substring(path.LastIndexOf('/') + 1));
                var library = new Library();
                EnsureFolder(library, name, username);
                Directory.CreateDirectory(Path.Combine(folder, name));
                _store.SaveLibrary(folder, library);

                User owner = _store.GetUser(username);
                var settings = new LibrarySettings { Id = path, Name = path, DisplayName = name, Created = Now(), Owner = owner };
                settings.Managers.Add(owner);
                settings.Users.Add(owner);
                _store.SaveSettings(folder, settings);

                return new CreateNewLibraryResult { LibraryInfo = new LibraryInfo { Path = path, DisplayName = name } };
            }
        }

        public GetAvailableLibrariesResult GetAvailableLibraries(GetAvailableLibrariesParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                var libraries = new List<LibraryInfo>();
                foreach (string path in _store.GetLibraryPaths())
                {
                    LibrarySettings settings = _store.LoadSettings(_store.GetLibraryFolder(path));
                    if (IsMember(settings, username))
                    {
                        libraries.Add(new LibraryInfo { Path = path, DisplayName = settings.DisplayName });
                    }
                }
                return new GetAvailableLibrariesResult(libraries);
            }
        }

        public GetLibraryResult GetLibrary(GetLibraryParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                var result = new GetLibraryResult();
                if (string.IsNullOrEmpty(param.Path))
                {
                    return result;
                }

                LibrarySettings settings;
                string folder = OpenLibrary(param.Path, username, out settings);
                Library library = _store.LoadLibrary(folder);
                library.DisplayName = settings.DisplayName;
                library.IsLibraryOwner = IsSameUser(settings.Owner, username);
                library.IsLibraryManager = IsManager(settings, username);
                foreach (LibraryFolder libraryFolder in library.GetFolders())
                {
                    RoleType? role = GetRole(settings, libraryFolder.GetRootNameAndName(), username);
                    libraryFolder.IsReadOnly = role == RoleType.Guest;
                    libraryFolder.IsWriteOnly = role == RoleType.Contributor;
                }
                library.UpdateDocumentReadOnly();
                result.Library = library;
                return result;
            }
        }

        public GetLibrarySettingsResult GetLibrarySettings(GetLibrarySettingsParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                LibrarySettings settings;
                string folder = OpenLibrary(param.Path, username, out settings);
                if (!IsManager(settings, username))
                {
                    throw Fault("Only the owner and the managers of the library manage it.", ServerExceptionType.Unauthorized, null);
                }
                Library library = _store.LoadLibrary(folder);
                settings.RootFolders = BuildFolderSettings(library.LibraryFolders, FlattenFolderSettings(settings.RootFolders));
                settings.Size = library.Size;
                return new GetLibrarySettingsResult(settings);
            }
        }

        public void UpdateLibrarySettings(UpdateLibrarySettingsParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                LibrarySettings settings;
                string folder = OpenLibrary(param.LibrarySettings != null ? param.LibrarySettings.Id : null, username, out settings);
                if (!IsManager(settings, username))
                {
                    throw Fault("Only the owner and the managers of the library manage it.", ServerExceptionType.Unauthorized, null);
                }

                // The owner, name and creation stay the server's; the members, groups and folder settings are the client's.
                LibrarySettings updated = param.LibrarySettings;
                updated.Id = settings.Id;
                updated.Name = settings.Name;
                updated.Created = settings.Created;
                updated.Owner = settings.Owner;
                if (!updated.Managers.Any(p => IsSameUser(p, settings.Owner.UserId)))
                {
                    updated.Managers.Add(settings.Owner);
                }
                updated.RootFolders = BuildFolderSettings(_store.LoadLibrary(folder).LibraryFolders, FlattenFolderSettings(updated.RootFolders));
                _store.SaveSettings(folder, updated);
            }
        }

        #endregion

        #region Documents

        public GetDocumentPackageResult GetDocumentPackage(GetDocumentPackageParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument document = GetDocument(library, param.LibraryDocument);
                return new GetDocumentPackageResult(new DocumentPackage(new MemoryStream(File.ReadAllBytes(_store.GetDocumentFile(folder, document.RootName, document.Name)))));
            }
        }

        public SaveDocumentPackageResult SaveDocumentPackage(SaveDocumentPackageParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                string username = param.GetUsername();
                LibraryDocument sent = param.LibraryDocument;
                LibraryDocument document = library.GetDocumentById(sent.Id);
                bool created = document == null;
                DateTime now = Now();
                byte[] content = param.DocumentPackage != null && param.DocumentPackage.Stream != null ? param.DocumentPackage.GetStream().ToArray() : new byte[0];
                bool major = param.CommitVersionType == ServerCommitVersionType.Major;

                if (created)
                {
                    LibraryFolder parent = EnsureFolder(library, param.RootName, username);
                    document = new LibraryDocument(sent.Id, parent.GetUnusedName(sent.Name), sent.Type) { Creator = username, CreationDate = now, Version = major ? "1.0" : "0.1" };
                    library.AddDocumentToFolder(document, parent);
                }
                else
                {
                    CheckNotLockedByOther(document, username);
                    document.Version = NextVersion(document.Version, major);
                    if (sent.Name != document.Name || !string.Equals(param.RootName ?? string.Empty, document.RootName, StringComparison.OrdinalIgnoreCase))
                    {
                        MoveDocumentEntry(folder, library, document, param.RootName, sent.Name, username);
                    }
                }

                document.LastContributor = username;
                document.LastModifiedDate = now;
                document.Size = content.Length;
                string file = _store.GetDocumentFile(folder, document.RootName, document.Name);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, content);

                List<DocumentVersion> versions = _store.LoadVersions(folder, document.Id);
                int number = versions.Count == 0 ? 1 : versions.Max(p => VersionNumber(p.Path)) + 1;
                versions.Add(new DocumentVersion
                {
                    Name = document.Name,
                    Version = document.Version,
                    Path = _store.SaveVersionContent(param.LibraryPath, folder, document.Id, number, document.Name, content),
                    Contributor = username,
                    Date = now,
                    CommitComment = param.Comment
                });
                _store.SaveVersions(folder, document.Id, versions);
                _store.SaveLibrary(folder, library);

                return new SaveDocumentPackageResult { Name = document.Name, Created = created, Contributor = username, LastModifiedDate = now, Version = document.Version };
            }
        }

        public GetDocumentVersionsResult GetDocumentVersions(GetDocumentVersionsParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument document = GetDocument(library, param.LibraryDocument);
                List<DocumentVersion> versions = _store.LoadVersions(folder, document.Id);
                versions.Reverse();
                return new GetDocumentVersionsResult(versions);
            }
        }

        public GetSpecificDocumentPackageVersionResult GetSpecificDocumentPackageVersion(GetSpecificDocumentPackageVersionParam param)
        {
            lock (_padlock)
            {
                string file = GetVersionFile(param, param.Version);
                return new GetSpecificDocumentPackageVersionResult(new DocumentPackage(new MemoryStream(File.ReadAllBytes(file))));
            }
        }

        public DeleteSpecificDocumentVersionResult DeleteSpecificDocumentVersion(DeleteSpecificDocumentVersionParam param)
        {
            lock (_padlock)
            {
                string file = GetVersionFile(param, param.Version);
                string libraryPath, documentId;
                _store.GetVersionFile(param.Version.Path, out libraryPath, out documentId);
                Library library;
                string folder = OpenLibrary(param, libraryPath, out library);
                List<DocumentVersion> versions = _store.LoadVersions(folder, documentId);
                DocumentVersion version = versions.FirstOrDefault(p => p.Path == param.Version.Path);
                if (version == null || versions.Count == 1)
                {
                    return new DeleteSpecificDocumentVersionResult(false);
                }

                versions.Remove(version);
                File.Delete(file);
                _store.SaveVersions(folder, documentId, versions);

                // The latest version deleted: the document goes back to the one before.
                LibraryDocument document = library.GetDocumentById(documentId);
                DocumentVersion latest = versions.Last();
                if (document != null && document.Version != latest.Version)
                {
                    string latestFile = _store.GetVersionFile(latest.Path, out libraryPath, out documentId);
                    File.Copy(latestFile, _store.GetDocumentFile(folder, document.RootName, document.Name), true);
                    document.Version = latest.Version;
                    document.LastContributor = latest.Contributor;
                    document.LastModifiedDate = latest.Date;
                    document.Size = new FileInfo(latestFile).Length;
                    _store.SaveLibrary(folder, library);
                }
                return new DeleteSpecificDocumentVersionResult(true);
            }
        }

        public void DeleteDocument(DeleteDocumentParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument document = GetDocument(library, param.LibraryDocument);
                CheckNotLockedByOther(document, param.GetUsername());
                DeleteDocumentEntry(folder, library, document);
                _store.SaveLibrary(folder, library);
            }
        }

        public MoveDocumentResult MoveDocument(MoveDocumentParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument document = GetDocument(library, param.SourceLibraryDocument);
                string username = param.GetUsername();
                CheckNotLockedByOther(document, username);
                MoveDocumentEntry(folder, library, document, param.DestinationRootName, param.DestinationLibraryDocument.Name, username);
                document.LastModifiedDate = Now();
                _store.SaveLibrary(folder, library);
                return new MoveDocumentResult { Name = document.Name, LastModifiedDate = document.LastModifiedDate };
            }
        }

        public CopyDocumentResult CopyDocument(CopyDocumentParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument source = GetDocument(library, param.SourceLibraryDocument);
                LibraryDocument copy = CopyDocumentEntry(param.LibraryPath, folder, library, source, EnsureFolder(library, param.DestinationRootName, param.GetUsername()),
                                                         param.DestinationLibraryDocument.Id, param.DestinationLibraryDocument.Name, param.GetUsername());
                _store.SaveLibrary(folder, library);
                return new CopyDocumentResult { Name = copy.Name, LastModifiedDate = copy.LastModifiedDate, Version = copy.Version, Size = copy.Size };
            }
        }

        #endregion

        #region Folders

        public void CreateFolder(CreateFolderParam param)
        {
            lock (_padlock)
            {
                string folderPath;
                Library library;
                string folder = OpenLibrary(param, SplitPath(param.Path, out folderPath), out library);
                EnsureFolder(library, folderPath, param.GetUsername());
                Directory.CreateDirectory(_store.GetDocumentFile(folder, folderPath, string.Empty));
                _store.SaveLibrary(folder, library);
            }
        }

        public RenameFolderResult RenameFolder(RenameFolderParam param)
        {
            lock (_padlock)
            {
                string folderPath, newFolderPath;
                Library library;
                string libraryPath = SplitPath(param.Path, out folderPath);
                string folder = OpenLibrary(param, libraryPath, out library);
                SplitPath(param.PathToTransferPermissions, out newFolderPath);
                LibraryFolder libraryFolder = GetFolder(library, folderPath);
                string username = param.GetUsername();

                int slash = newFolderPath.LastIndexOf('/');
                LibraryFolder parent = slash > 0 ? EnsureFolder(library, newFolderPath.Substring(0, slash), username) : null;
                string oldDirectory = _store.GetDocumentFile(folder, folderPath, string.Empty);
                string newDirectory = _store.GetDocumentFile(folder, newFolderPath, string.Empty);
                libraryFolder.Name = newFolderPath.Substring(slash + 1);
                libraryFolder.LastContributor = username;
                libraryFolder.LastModifiedDate = Now();
                library.MoveFolder(libraryFolder, parent);
                if (Directory.Exists(oldDirectory) && oldDirectory.TrimEnd('/') != newDirectory.TrimEnd('/'))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(newDirectory.TrimEnd('/')));
                    Directory.Move(oldDirectory, newDirectory);
                }
                _store.SaveLibrary(folder, library);

                // The folder's permissions and notifications follow it.
                LibrarySettings settings = _store.LoadSettings(folder);
                Dictionary<string, FolderSettings> folderSettings = FlattenFolderSettings(settings.RootFolders);
                foreach (string path in folderSettings.Keys.ToList().Where(p => p == folderPath || p.StartsWith(folderPath + "/")))
                {
                    FolderSettings moved = folderSettings[path];
                    folderSettings.Remove(path);
                    folderSettings[newFolderPath + path.Substring(folderPath.Length)] = moved;
                }
                settings.RootFolders = BuildFolderSettings(library.LibraryFolders, folderSettings);
                _store.SaveSettings(folder, settings);
                return new RenameFolderResult();
            }
        }

        public CopyFolderResult CopyFolder(CopyFolderParam param)
        {
            lock (_padlock)
            {
                string folderPath, newFolderPath;
                Library library;
                string libraryPath = SplitPath(param.Path, out folderPath);
                string folder = OpenLibrary(param, libraryPath, out library);
                SplitPath(param.NewPath, out newFolderPath);
                string username = param.GetUsername();
                LibraryFolder source = GetFolder(library, folderPath);
                LibraryFolder copy = EnsureFolder(library, newFolderPath, username);
                CopyFolderContent(libraryPath, folder, library, source, copy, username);
                _store.SaveLibrary(folder, library);
                return new CopyFolderResult { LibraryFolder = copy };
            }
        }

        public void DeleteFolder(DeleteFolderParam param)
        {
            lock (_padlock)
            {
                string folderPath;
                Library library;
                string folder = OpenLibrary(param, SplitPath(param.Path, out folderPath), out library);
                LibraryFolder libraryFolder = GetFolder(library, folderPath);
                string username = param.GetUsername();
                foreach (LibraryDocument document in libraryFolder.GetAllLibraryDocuments())
                {
                    CheckNotLockedByOther(document, username);
                }
                foreach (LibraryDocument document in libraryFolder.GetAllLibraryDocuments())
                {
                    _store.DeleteVersions(folder, document.Id);
                }
                (libraryFolder.Parent != null ? libraryFolder.Parent.LibraryFolders : library.LibraryFolders).Remove(libraryFolder);
                string directory = _store.GetDocumentFile(folder, folderPath, string.Empty);
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
                _store.SaveLibrary(folder, library);
            }
        }

        #endregion

        #region Locks

        public LockResult Lock(LockParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                foreach (LockEntry entry in param.LockEntries)
                {
                    LibrarySettings settings;
                    string folder = OpenLibrary(entry.LibraryPath, username, out settings);
                    Library library = _store.LoadLibrary(folder);
                    LibraryDocument document = GetDocument(library, entry.LibraryDocument);
                    CheckNotLockedByOther(document, username);
                    if (entry.LibraryDocument.LastModifiedDate < document.LastModifiedDate)
                    {
                        throw Fault(document.Name + " was changed since it was read.", ServerExceptionType.ElementOutOfDateError, document.LastModifiedDate);
                    }
                    document.LockOwner = username;
                    _store.SaveLibrary(folder, library);
                }
                return new LockResult();
            }
        }

        public ReleaseLockResult ReleaseLock(ReleaseLockParam param)
        {
            lock (_padlock)
            {
                string username = Authenticate(param);
                foreach (LockEntry entry in param.LockEntries)
                {
                    LibrarySettings settings;
                    string folder = OpenLibrary(entry.LibraryPath, username, out settings);
                    Library library = _store.LoadLibrary(folder);
                    LibraryDocument document = library.GetDocumentById(entry.LibraryDocument.Id);
                    if (document != null && document.LockOwner == username)
                    {
                        document.LockOwner = null;
                        _store.SaveLibrary(folder, library);
                    }
                }
                return new ReleaseLockResult();
            }
        }

        #endregion

        #region Shortcuts

        public SaveShortcutResult SaveShortcut(SaveShortcutParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                string username = param.GetUsername();
                LibraryDocument sent = param.LibraryDocument;
                LibraryDocument shortcut = library.GetDocumentById(sent.Id);
                if (shortcut == null)
                {
                    LibraryFolder parent = EnsureFolder(library, param.RootName, username);
                    shortcut = new LibraryDocument(sent.Id, parent.GetUnusedName(sent.Name), sent.Type) { Creator = username, CreationDate = Now() };
                    library.AddDocumentToFolder(shortcut, parent);
                }
                shortcut.ShortcutPath = sent.ShortcutPath;
                shortcut.LastContributor = username;
                shortcut.LastModifiedDate = Now();
                _store.SaveLibrary(folder, library);
                return new SaveShortcutResult { LibraryDocument = shortcut };
            }
        }

        public MoveShortcutResult MoveShortcut(MoveShortcutParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument shortcut = GetDocument(library, param.SourceLibraryDocument);
                LibraryFolder destination = EnsureFolder(library, param.DestinationLibraryDocument.RootName, param.GetUsername());
                library.RemoveDocumentFromFolder(shortcut, shortcut.Parent);
                shortcut.Name = destination.GetUnusedName(param.DestinationLibraryDocument.Name);
                shortcut.LastModifiedDate = Now();
                library.AddDocumentToFolder(shortcut, destination);
                _store.SaveLibrary(folder, library);
                return new MoveShortcutResult { LibraryDocument = shortcut };
            }
        }

        public DeleteShortcutResult DeleteShortcut(DeleteShortcutParam param)
        {
            lock (_padlock)
            {
                Library library;
                string folder = OpenLibrary(param, param.LibraryPath, out library);
                LibraryDocument shortcut = library.GetDocumentById(param.LibraryDocument.Id);
                if (shortcut != null && shortcut.IsShortcut)
                {
                    library.RemoveDocumentFromFolder(shortcut, shortcut.Parent);
                    _store.SaveLibrary(folder, library);
                }
                return new DeleteShortcutResult { Succeeded = shortcut != null && shortcut.IsShortcut };
            }
        }

        #endregion

        #region Private methods

        private static DateTime Now()
        {
            // The wire format of dates keeps whole seconds.
            DateTime now = DateTime.Now;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second);
        }

        private static FaultException<ServerFault> Fault(string message, ServerExceptionType type, object value)
        {
            return new FaultException<ServerFault>(new ServerFault(message, type) { ExceptionValue = value }, message);
        }

        /// <summary>
        /// Checks the user name and password of the call; gives the user name.
        /// </summary>
        private string Authenticate(CallParam param)
        {
            param.DecryptPassword();
            string username = param.GetUsername();
            if (!_store.CheckPassword(username, param.Context != null ? param.Context.Password : null))
            {
                throw Fault("Unknown user or wrong password.", ServerExceptionType.Unauthorized, null);
            }
            return username;
        }

        /// <summary>
        /// Gets the folder and settings of a library the user belongs to.
        /// </summary>
        private string OpenLibrary(string libraryPath, string username, out LibrarySettings settings)
        {
            string folder = _store.GetLibraryFolder(libraryPath);
            if (folder == null)
            {
                throw Fault("No library at " + libraryPath + ".", ServerExceptionType.ElementNotFound, null);
            }
            settings = _store.LoadSettings(folder);
            if (!IsMember(settings, username))
            {
                throw Fault("Not a member of the library " + libraryPath + ".", ServerExceptionType.Unauthorized, null);
            }
            return folder;
        }

        /// <summary>
        /// Authenticates the call and reads the library it works in.
        /// </summary>
        private string OpenLibrary(CallParam param, string libraryPath, out Library library)
        {
            LibrarySettings settings;
            string folder = OpenLibrary(libraryPath, Authenticate(param), out settings);
            library = _store.LoadLibrary(folder);
            return folder;
        }

        /// <summary>
        /// Splits a folder's full path (<c>/owner/library/folder/sub</c>) into the library's path and the folder's path in it.
        /// </summary>
        private static string SplitPath(string path, out string folderPath)
        {
            string[] parts = (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            folderPath = string.Join("/", parts.Skip(2));
            return parts.Length >= 2 ? "/" + parts[0] + "/" + parts[1] : string.Empty;
        }

        private static LibraryDocument GetDocument(Library library, LibraryDocument sent)
        {
            LibraryDocument document = sent != null ? library.GetDocumentById(sent.Id) : null;
            if (document == null)
            {
                throw Fault("The document " + (sent != null ? sent.Name : null) + " is not in the library.", ServerExceptionType.ElementNotFound, null);
            }
            return document;
        }

        private static LibraryFolder GetFolder(Library library, string folderPath)
        {
            LibraryFolder folder = library.GetFolder(folderPath, true);
            if (folder == null)
            {
                throw Fault("The folder " + folderPath + " is not in the library.", ServerExceptionType.ElementNotFound, null);
            }
            return folder;
        }

        /// <summary>
        /// Gets the folder of that path, creating it and its parents when missing.
        /// </summary>
        private static LibraryFolder EnsureFolder(Library library, string folderPath, string username)
        {
            LibraryFolder parent = null;
            foreach (string name in (folderPath ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                LibraryFolder folder = parent != null ? parent.GetFolder(name) : library.GetFolder(name);
                if (folder == null)
                {
                    DateTime now = Now();
                    folder = new LibraryFolder(name, parent) { Creator = username, CreationDate = now, LastContributor = username, LastModifiedDate = now };
                    (parent != null ? parent.LibraryFolders : library.LibraryFolders).Add(folder);
                }
                parent = folder;
            }
            if (parent == null)
            {
                throw Fault("A document is kept in a folder.", ServerExceptionType.ElementNotFound, null);
            }
            return parent;
        }

        private static void CheckNotLockedByOther(LibraryDocument document, string username)
        {
            if (!string.IsNullOrEmpty(document.LockOwner) && document.LockOwner != username)
            {
                throw Fault(document.Name + " is locked by " + document.LockOwner + ".", ServerExceptionType.ElementLockedError, document.LockOwner);
            }
        }

        /// <summary>
        /// Moves (or renames) a document and its file; a name taken in the destination gives way to a free one.
        /// </summary>
        private void MoveDocumentEntry(string folder, Library library, LibraryDocument document, string rootName, string name, string username)
        {
            LibraryFolder destination = EnsureFolder(library, rootName, username);
            string oldFile = _store.GetDocumentFile(folder, document.RootName, document.Name);
            library.RemoveDocumentFromFolder(document, document.Parent);
            document.Name = destination.GetUnusedName(name);
            library.AddDocumentToFolder(document, destination);
            string newFile = _store.GetDocumentFile(folder, document.RootName, document.Name);
            if (File.Exists(oldFile) && oldFile != newFile)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(newFile));
                File.Move(oldFile, newFile);
            }
        }

        private void DeleteDocumentEntry(string folder, Library library, LibraryDocument document)
        {
            string file = _store.GetDocumentFile(folder, document.RootName, document.Name);
            library.RemoveDocumentFromFolder(document, document.Parent);
            if (File.Exists(file))
            {
                File.Delete(file);
            }
            _store.DeleteVersions(folder, document.Id);
        }

        /// <summary>
        /// Copies the latest version of a document under a new id; the copy's history starts with it.
        /// </summary>
        private LibraryDocument CopyDocumentEntry(string libraryPath, string folder, Library library, LibraryDocument source, LibraryFolder destination, string newId, string name, string username)
        {
            DateTime now = Now();
            if (source.IsShortcut)
            {
                var shortcut = new LibraryDocument(newId, destination.GetUnusedName(name), source.Type) { ShortcutPath = source.ShortcutPath, Creator = username, CreationDate = now, LastContributor = username, LastModifiedDate = now };
                library.AddDocumentToFolder(shortcut, destination);
                return shortcut;
            }

            byte[] content = File.ReadAllBytes(_store.GetDocumentFile(folder, source.RootName, source.Name));
            var copy = new LibraryDocument(newId, destination.GetUnusedName(name), source.Type)
            {
                Creator = username, CreationDate = now, LastContributor = username, LastModifiedDate = now, Version = "0.1", Size = content.Length
            };
            library.AddDocumentToFolder(copy, destination);
            string file = _store.GetDocumentFile(folder, copy.RootName, copy.Name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
            var version = new DocumentVersion
            {
                Name = copy.Name, Version = copy.Version, Contributor = username, Date = now, CommitComment = "Copy of " + source.Name + " " + source.Version,
                Path = _store.SaveVersionContent(libraryPath, folder, copy.Id, 1, copy.Name, content)
            };
            _store.SaveVersions(folder, copy.Id, new List<DocumentVersion> { version });
            return copy;
        }

        private void CopyFolderContent(string libraryPath, string folder, Library library, LibraryFolder source, LibraryFolder copy, string username)
        {
            Directory.CreateDirectory(_store.GetDocumentFile(folder, copy.GetRootNameAndName(), string.Empty));
            foreach (LibraryDocument document in source.LibraryDocuments.ToList())
            {
                CopyDocumentEntry(libraryPath, folder, library, document, copy, library.GetNextId(), document.Name, username);
            }
            foreach (LibraryFolder subFolder in source.LibraryFolders.ToList())
            {
                CopyFolderContent(libraryPath, folder, library, subFolder, EnsureFolder(library, copy.GetRootNameAndName() + "/" + subFolder.Name, username), username);
            }
        }

        private static string NextVersion(string version, bool major)
        {
            string[] parts = (version ?? "0.0").Split('.');
            int majorNumber = parts.Length > 0 ? FormatUtil.TryParseInt(parts[0]) : 0;
            int minorNumber = parts.Length > 1 ? FormatUtil.TryParseInt(parts[1]) : 0;
            return major ? (majorNumber + 1) + ".0" : majorNumber + "." + (minorNumber + 1);
        }

        private static int VersionNumber(string versionPath)
        {
            string[] parts = versionPath.Split('/');
            return FormatUtil.TryParseInt(parts[parts.Length - 2]);
        }

        private string GetVersionFile(CallParam param, DocumentVersion version)
        {
            string libraryPath, documentId;
            string file = _store.GetVersionFile(version != null ? version.Path : null, out libraryPath, out documentId);
            if (file == null)
            {
                throw Fault("No such version.", ServerExceptionType.ElementNotFound, null);
            }
            LibrarySettings settings;
            OpenLibrary(libraryPath, Authenticate(param), out settings);
            return file;
        }

        private static bool IsSameUser(User user, string username)
        {
            return user != null && (string.Equals(user.UserId, username, StringComparison.OrdinalIgnoreCase) || string.Equals(user.Email, username, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsManager(LibrarySettings settings, string username)
        {
            return IsSameUser(settings.Owner, username) || settings.Managers.Any(p => IsSameUser(p, username));
        }

        private static bool IsMember(LibrarySettings settings, string username)
        {
            return IsManager(settings, username) || settings.Users.Any(p => IsSameUser(p, username));
        }

        /// <summary>
        /// Gets the role the user has on a folder: the permission given on the folder itself, else the nearest one given
        /// recursively on a parent (to the user, or to a group holding the user); none for the owner and the managers.
        /// </summary>
        private static RoleType? GetRole(LibrarySettings settings, string folderPath, string username)
        {
            if (IsManager(settings, username))
            {
                return null;
            }
            Dictionary<string, FolderSettings> folders = FlattenFolderSettings(settings.RootFolders);
            for (string path = folderPath; !string.IsNullOrEmpty(path); path = path.Contains("/") ? path.Substring(0, path.LastIndexOf('/')) : null)
            {
                FolderSettings folderSettings;
                if (folders.TryGetValue(path, out folderSettings))
                {
                    PermissionEntry permission = folderSettings.Permissions.FirstOrDefault(p => (path == folderPath || p.ApplyRecursively) && Holds(p.Member, username));
                    if (permission != null)
                    {
                        return permission.Role;
                    }
                }
            }
            return null;
        }

        private static bool Holds(IMember member, string username)
        {
            var group = member as Group;
            return group != null ? group.Members.Any(p => Holds(p, username)) : IsSameUser(member as User, username);
        }

        private static Dictionary<string, FolderSettings> FlattenFolderSettings(IEnumerable<FolderSettings> folders)
        {
            var result = new Dictionary<string, FolderSettings>(StringComparer.OrdinalIgnoreCase);
            Flatten(folders, string.Empty, result);
            return result;
        }

        private static void Flatten(IEnumerable<FolderSettings> folders, string parentPath, Dictionary<string, FolderSettings> result)
        {
            foreach (FolderSettings folder in folders)
            {
                string path = parentPath.Length == 0 ? folder.Name : parentPath + "/" + folder.Name;
                result[path] = folder;
                Flatten(folder.Folders, path, result);
            }
        }

        /// <summary>
        /// Gives the settings of the library's folders (its tree), with the permissions and notifications kept by path.
        /// </summary>
        private static List<FolderSettings> BuildFolderSettings(IEnumerable<LibraryFolder> folders, Dictionary<string, FolderSettings> kept)
        {
            var result = new List<FolderSettings>();
            foreach (LibraryFolder folder in folders)
            {
                string path = folder.GetRootNameAndName();
                FolderSettings keptSettings;
                kept.TryGetValue(path, out keptSettings);
                var settings = new FolderSettings
                {
                    Id = path, Name = folder.Name, Created = folder.CreationDate, LastContributor = folder.LastContributor, LastModifiedDate = folder.LastModifiedDate,
                    Folders = BuildFolderSettings(folder.LibraryFolders, kept)
                };
                if (keptSettings != null)
                {
                    settings.Permissions = keptSettings.Permissions;
                    settings.Notifications = keptSettings.Notifications;
                }
                result.Add(settings);
            }
            return result;
        }

        #endregion
    }
}
