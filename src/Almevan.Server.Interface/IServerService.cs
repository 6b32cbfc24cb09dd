/*
 * Declares the WCF contract of the library server. Every operation but GetServerOptions takes one
 * parameter object, and each returns its own result type or nothing. Each one declares ServerFault
 * as its typed fault, so clients can catch server errors as FaultException<ServerFault>. The
 * contract namespace and operation names go into the wire messages, so renaming either breaks
 * existing clients.
 */
using System.ServiceModel;

namespace Almevan.Server.Interface
{
    #region IServerService

    /// <summary>
    /// Provides a contract for the services offered by the library server.
    /// </summary>
    [ServiceContract(Namespace = "Almevan.Server.Interface")]
    public interface IServerService
    {
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        LoginResult Login(LoginParam param);

        /// <summary>
        /// The only operation that takes no parameter object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetServerOptionsResult GetServerOptions();

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        ResetPasswordResult ResetPassword(ResetPasswordParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        UpdateUserProfileResult UpdateUserProfile(UpdateUserProfileParam param);

        /// <summary>
        /// CheckUserAccess and ChangeUserPassword answer with a Succeeded flag in their results
        /// instead of returning nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        CheckUserAccessResult CheckUserAccess(CheckUserAccessParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        ChangeUserPasswordResult ChangeUserPassword(ChangeUserPasswordParam param);

        /// <summary>
        /// The result holds the created library as a LibraryInfo, which stays null if the reply has
        /// no LibraryInfo element.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        CreateNewLibraryResult CreateNewLibrary(CreateNewLibraryParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetAvailableLibrariesResult GetAvailableLibraries(GetAvailableLibrariesParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetLibraryResult GetLibrary(GetLibraryParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetLibrarySettingsResult GetLibrarySettings(GetLibrarySettingsParam param);

        /// <summary>
        /// Void operations are not marked one-way, so the caller still waits for the reply and
        /// receives any ServerFault, though no data comes back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        void UpdateLibrarySettings(UpdateLibrarySettingsParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetDocumentPackageResult GetDocumentPackage(GetDocumentPackageParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        SaveDocumentPackageResult SaveDocumentPackage(SaveDocumentPackageParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetDocumentVersionsResult GetDocumentVersions(GetDocumentVersionsParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        GetSpecificDocumentPackageVersionResult GetSpecificDocumentPackageVersion(GetSpecificDocumentPackageVersionParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        DeleteSpecificDocumentVersionResult DeleteSpecificDocumentVersion(DeleteSpecificDocumentVersionParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        void DeleteDocument(DeleteDocumentParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        MoveDocumentResult MoveDocument(MoveDocumentParam param);

        /// <summary>
        /// The result gives the copy's name, last modified date, version and size; a size that does
        /// not parse reads as 0.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        CopyDocumentResult CopyDocument(CopyDocumentParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        void CreateFolder(CreateFolderParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        RenameFolderResult RenameFolder(RenameFolderParam param);

        /// <summary>
        /// The result holds the copied folder as a LibraryFolder, or null when the reply has none.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        CopyFolderResult CopyFolder(CopyFolderParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        void DeleteFolder(DeleteFolderParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        LockResult Lock(LockParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        ReleaseLockResult ReleaseLock(ReleaseLockParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        SaveShortcutResult SaveShortcut(SaveShortcutParam param);

        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        MoveShortcutResult MoveShortcut(MoveShortcutParam param);

        /// <summary>
        /// Unlike the void DeleteDocument and DeleteFolder, this returns a result whose Succeeded
        /// flag tells the caller whether the deletion happened.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ServerFault))]
        DeleteShortcutResult DeleteShortcut(DeleteShortcutParam param);
    }

    #endregion
}
