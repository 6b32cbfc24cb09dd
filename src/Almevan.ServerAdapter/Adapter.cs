/*
 * Routes library, document, folder, lock and shortcut operations either to a remote WCF server
 * service or, for many of them, to a library file and folders on local disk, depending on the
 * UseServer setting. Connection settings such as URL, username and library paths are read lazily
 * from application settings into a shared AdapterInfo, and written back when Info.SaveChanges is
 * set. A typical server call builds a ReportEventEntry, gets a CallContext from GetCallContext
 * (which may log in or raise ServerLogin_Needed), opens a channel with GetServerClient, calls the
 * service, updates IsConnected, and then reports timing on a separate thread through the utility
 * service. Failures are turned into adapter exceptions by the Manage*Exception methods, which also
 * clear IsConnected for session and communication faults. Licensing and utility calls use their
 * own channels, which always target the default server URL.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Threading;
using Almevan.Connectors.Util;
using Almevan.Server.Interface;
using Almevan.Server.License.Interface;
using Almevan.Server.Utility.Interface;
using Almevan.Shared;
using Almevan.Shared.Util;
using Resource = Almevan.ServerAdapter.Resources.Resource;
using CallContext = Almevan.Server.Interface.CallContext;
using ServerFault = Almevan.Server.Interface.ServerFault;
using ServerExceptionType = Almevan.Server.Interface.ServerExceptionType;
using ReportEventParam = Almevan.Server.Utility.Interface.ReportEventParam;
using ResourceUtil = Almevan.Shared.Util.ResourceUtil;
using EncryptedValue = Almevan.Shared.Entity.DeIdentification.EncryptedValue;

namespace Almevan.ServerAdapter
{
	/// <summary>
	/// All session state lives in _info; the singleton and the copies made by GetInstanceCopy
	/// differ only in the AdapterInfo object each one owns.
	/// </summary>
	public class Adapter
	{
		#region "Attributes"
		/// <summary>
		/// Lock object used only around the first creation of the singleton in Instance.
		/// </summary>
		private static readonly Object padlock = new object();

		/// <summary>
		/// Endpoint configuration names handed to NetworkUtil.GetClientChannel, one for each of the
		/// server, utility and license services.
		/// </summary>
		private const String ENDPOINT_CONFIGURATION_NAME = "Server.Interface.IServerService";
		private const String ENDPOINT_UTILITY_CONFIGURATION_NAME = "Server.Utility.Interface.IUtilityService";
		private const String ENDPOINT_LICENSE_CONFIGURATION_NAME = "Server.License.Interface.ILicenseService";

		/// <summary>
		/// Relative to the common application data folder; its backslashes are swapped for the
		/// platform separator in DefaultLocalLibraryPath.
		/// </summary>
		private const String APP_SETTINGS_LIBRARY_PATH_DEFAULT_VALUE = "\\Almevan\\Common\\Library\\library.cxl";

		/// <summary>
		/// ServiceUtil.GetServiceUrl combines a base URL with this version and page to build the
		/// endpoint address used by Url and by the utility and license clients.
		/// </summary>
		private const String SERVICE_VERSION = "2.0";
		private const String SERVICE_PAGE = "ServerService.svc";
		private const String WEB_ACCESS_PAGE = "WebAccess";

		/// <summary>
		/// Passed as the third argument of every server CallContext built in this class.
		/// </summary>
		private const String SECURE_CODE = "SECURE-CODE-PLACEHOLDER";

		/// <summary>
		/// Created lazily by Instance; _info is protected so GetInstanceCopy can swap in another
		/// AdapterInfo on a new adapter.
		/// </summary>
		private static Adapter _instance = null;
		protected AdapterInfo _info;
		#endregion

		#region "Events"
		/// <summary>
		/// Raised by GetCallContext when no password is known; a handler that sets Cancelled makes
		/// GetCallContext return null, which skips the server branch of most operations.
		/// </summary>
		public event EventHandler<ServerLoginNeededEventArgs> ServerLogin_Needed;
		/// <summary>
		/// Raised when the IsConnected setter sees a real change, and on every SetLibrary call.
		/// </summary>
		public event EventHandler<EventArgs> ConnectionStatusChanged;
		/// <summary>
		/// Raised only through the protected OnLoadDocumentPackage* helpers, so only derived
		/// classes can fire these two events.
		/// </summary>
		public event EventHandler<LoadDocumentPackageCompletedEventArgs> LoadDocumentPackage_Completed;
		public event EventHandler<LoadDocumentPackageErrorEventArgs> LoadDocumentPackage_Error;
		#endregion

		#region "Constructors"
		/// <summary>
		/// Reading Info here creates the AdapterInfo, so this adapter does not persist its setter
		/// changes; GetInstanceCopy later replaces that AdapterInfo.
		/// </summary>
		public Adapter()
		{
			Info.SaveChanges = false;
		}

		/// <summary>
		/// Instance passes true, so the singleton's SetUrl, SetUsername, SetLibrary and similar
		/// setters write to application settings.
		/// </summary>
		protected Adapter(Boolean saveChanges)
		{
			Info.SaveChanges = saveChanges;
		}
		#endregion

		#region "Properties"
		/// <summary>
		/// Double-checked locking: the inner null test stops two threads that both saw null from
		/// each creating an adapter. The first creation also installs a certificate validation
		/// callback on ServicePointManager, which applies to all HTTPS connections in the process.
		/// </summary>
		public static Adapter Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (padlock)
					{
						if (_instance == null)
						{
							_instance = new Adapter(true);
							ServicePointManager.ServerCertificateValidationCallback = ServiceUtil.ValidateServerCertificate;
						}
					}
				}
				return _instance;
			}
		}

		/// <summary>
		/// For example, "\Almevan\Common\Library\library.cxl" becomes
		/// "/Almevan/Common/Library/library.cxl" on a system whose separator is '/', and the result
		/// is appended to the common application data folder.
		/// </summary>
		public static String DefaultLocalLibraryPath
		{
			get { return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + APP_SETTINGS_LIBRARY_PATH_DEFAULT_VALUE.Replace('\\', Path.DirectorySeparatorChar); }
		}

		/// <summary>
		/// Creates the AdapterInfo on first access; every property below reads and writes through
		/// this object.
		/// </summary>
		public AdapterInfo Info
		{
			get
			{
				if (_info == null)
				{
					_info = new AdapterInfo();
				}
				return _info;
			}
		}

		/// <summary>
		/// The setting is read once and cached in Info.UseServer. If reading throws, the error is
		/// logged and false is returned, and the cache stays empty, so the next read tries again.
		/// </summary>
		public Boolean UseServer
		{
			get
			{
				try
				{
					if (!Info.UseServer.HasValue)
					{
						Info.UseServer = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<Boolean>(AppSettingType.UseServer, ApplicationContext.Instance.UseServerDefaultValue, Info.SaveChanges);
					}
					return Info.UseServer.Value;
				}
				catch (Exception ex)
				{
					ErrorUtil.LogError(ex);
				}
				return false;
			}
		}

		/// <summary>
		/// Primary server base URL from resources. GetAvailableLibraries and ReportEvent compare
		/// the raw Info.Url against this value and the backup value below.
		/// </summary>
		public String UrlDefaultValue
		{
			get { return ResourceUtil.GetResource(Shared.Resources.Resource.ResourceManager, "lblServerUrlDefaultValue"); }
		}

		public String UrlBackupDefaultValue
		{
			get { return ResourceUtil.GetResource(Shared.Resources.Resource.ResourceManager, "lblServerUrlBackupDefaultValue"); }
		}

		/// <summary>
		/// Returns the username only while a password is held, so callers see no user until
		/// GetCallContext, SetPassword or UpdateInfo has supplied one.
		/// </summary>
		public String CurrentUserId
		{
			get
			{
				if (!String.IsNullOrEmpty(Info.Password) && !String.IsNullOrEmpty(Username))
				{
					return Username;
				}
				return String.Empty;
			}
		}

		/// <summary>
		/// Uses the full name of the user returned by the last login; without a password or a user,
		/// it falls back to CurrentUserId, which may be empty.
		/// </summary>
		public String CurrentUserName
		{
			get
			{
				if (!String.IsNullOrEmpty(Info.Password) && Info.User != null)
				{
					return Info.User.GetFullName();
				}
				return CurrentUserId;
			}
		}

		/// <summary>
		/// In server mode the path stays empty until a password is set. In local mode the local
		/// file path is returned whether or not a password exists.
		/// </summary>
		public String CurrentLibraryPath
		{
			get
			{
				if (UseServer)
				{
					if (!IsPasswordSet)
					{
						return String.Empty;
					}
					return ServerLibraryPath;
				}
				return LocalLibraryPath;
			}
		}

		public Boolean IsPasswordSet
		{
			get { return !String.IsNullOrEmpty(Info.Password); }
		}

		/// <summary>
		/// The event fires only on a real change, so the many calls that set true after each
		/// successful request raise it once per transition.
		/// </summary>
		public Boolean IsConnected
		{
			get { return Info.IsConnected; }
			set
			{
				if (Info.IsConnected != value)
				{
					Info.IsConnected = value;
					OnConnectionStatusChanged(null, new EventArgs());
				}
			}
		}

		/// <summary>
		/// Returns the last segment of the server path. Example: "/Sites/Team/Library/" is trimmed
		/// to "Sites/Team/Library", the last '/' is at index 10, Substring gives "/Library", and
		/// trimming yields "Library". A path with no '/' is returned whole.
		/// </summary>
		public String LibraryName
		{
			get
			{
				String path = ServerLibraryPath.Trim('/');

				if (!String.IsNullOrEmpty(path))
				{
					Int32 lastSlashIndex = path.LastIndexOf('/');

					if (lastSlashIndex > 0 && lastSlashIndex < path.Length)
					{
						path = path.Substring(lastSlashIndex).Trim('/');
					}
				}

				return path;
			}
		}

		/// <summary>
		/// Read lazily from settings with an empty default; since only null or empty triggers a
		/// read, an empty stored value is read again on every access.
		/// </summary>
		public String ServerLibraryPath
		{
			get
			{
				if (String.IsNullOrEmpty(Info.ServerLibraryPath))
				{
					Info.ServerLibraryPath = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.LibraryPath, String.Empty);
				}
				return Info.ServerLibraryPath;
			}
		}

		/// <summary>
		/// If the setting is empty even after its default, the built-in default path is used. The
		/// setter changes memory only; SetLocalLibraryPath also persists the value and drops the
		/// cached library.
		/// </summary>
		public String LocalLibraryPath
		{
			get
			{
				if (String.IsNullOrEmpty(Info.LocalLibraryPath))
				{
					Info.LocalLibraryPath = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.LocalLibraryPath, DefaultLocalLibraryPath, false, Info.SaveChanges);
					if (String.IsNullOrEmpty(Info.LocalLibraryPath))
					{
						Info.LocalLibraryPath = DefaultLocalLibraryPath;
					}
				}
				return Info.LocalLibraryPath;
			}
			set { Info.LocalLibraryPath = value; }
		}

		public Boolean LocalLibraryExists
		{
			get { return !String.IsNullOrEmpty(LocalLibraryPath) && File.Exists(LocalLibraryPath); }
		}

		/// <summary>
		/// Info.Url holds the base address; every read returns the full endpoint address built from
		/// it, which is what GetServerClient connects to.
		/// </summary>
		public String Url
		{
			get
			{
				if (String.IsNullOrEmpty(Info.Url))
				{
					Info.Url = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.ServerUrl, UrlDefaultValue, false, Info.SaveChanges);
				}
				return ServiceUtil.GetServiceUrl(Info.Url, SERVICE_VERSION, SERVICE_PAGE);
			}
		}

		public String WebAccessUrl
		{
			get
			{
				String url = Url;

				if (!String.IsNullOrEmpty(url))
				{
					if (url.Contains("://"))
					{
						url = url.Substring(url.IndexOf("://") + 3);
					}

					Int32 indexSearch = url.IndexOf('/');
					if (indexSearch > 0 && indexSearch < url.Length)
					{
						url = url.Substring(0, indexSearch).Trim('/');
					}
				}

				return String.Format("https://{0}/{1}", url, WEB_ACCESS_PAGE);
			}
		}

		/// <summary>
		/// Prefers the name of the loaded library and falls back to the stored LibraryName when no
		/// library is loaded.
		/// </summary>
		public String CurrentLibraryDisplayName
		{
			get { return Info.Library != null ? Info.Library.DisplayName : Info.LibraryName; }
		}

		public String LocalLibraryDirectoryPath
		{
			get { return Path.GetDirectoryName(LocalLibraryPath); }
		}
		#endregion

		#region "Methods"
		/// <summary>
		/// Touching Adapter.Instance creates the singleton if needed. The new adapter gets its own
		/// AdapterInfo built from the singleton's, so property assignments on the copy do not reach
		/// the singleton until UpdateInfo is called.
		/// </summary>
		public static Adapter GetInstanceCopy()
		{
			return GetInstanceCopy(new Adapter());
		}

		protected static Adapter GetInstanceCopy(Adapter adapter)
		{
			adapter._info = new AdapterInfo(Adapter.Instance.Info);
			return adapter;
		}

		/// <summary>
		/// Creates a server channel and discards it. Its only effect is that the exceptions
		/// GetServerClient throws for an empty URL or a failed channel creation are raised here.
		/// </summary>
		public void InitializeServerClient()
		{
			GetServerClient();
		}

		/// <summary>
		/// Copies connection settings from another adapter, usually one from GetInstanceCopy, and
		/// writes them to application settings whatever SaveChanges says; the password is copied
		/// but not written. The source's Info.UseServer must have a value, or .Value throws.
		/// Session fields are copied last, and IsConnected goes through its setter, so
		/// ConnectionStatusChanged fires if the state changes.
		/// </summary>
		public void UpdateInfo(Adapter adapter)
		{
			if (adapter != null)
			{
				Info.UseServer = adapter.Info.UseServer;
				Info.Url = adapter.Info.Url;
				Info.Username = adapter.Info.Username;
				Info.Password = adapter.Info.Password;
				Info.ServerLibraryPath = adapter.Info.ServerLibraryPath;
				Info.LocalLibraryPath = adapter.Info.LocalLibraryPath;
				Info.LibraryName = adapter.Info.LibraryName;

				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.UseServer, Info.UseServer.Value);
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ServerUrl, Info.Url);
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ServerUsername, Info.Username);
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LibraryPath, Info.ServerLibraryPath);
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LocalLibraryPath, Info.LocalLibraryPath);
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LibraryName, Info.LibraryName);
				ApplicationContext.Instance.SaveAppSettings();

				Info.Library = adapter.Info.Library;
				Info.SessionId = adapter.Info.SessionId;
				Info.User = adapter.Info.User;
				IsConnected = adapter.IsConnected;
			}
		}

		public void SetUrl(String url)
		{
			if (!String.IsNullOrEmpty(url) && !url.Contains("://"))
			{
				url = "https://" + url;
			}

			Info.Url = url;

			if (Info.SaveChanges)
			{
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ServerUrl, url);
				ApplicationContext.Instance.SaveAppSettings();
			}
		}

		/// <summary>
		/// Clearing the password makes the next GetCallContext look for a password again, from
		/// settings or from the ServerLogin_Needed event, for the new username.
		/// </summary>
		public void SetUsername(String username)
		{
			Info.Username = username;
			Info.Password = String.Empty;

			if (Info.SaveChanges)
			{
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.ServerUsername, username);
				ApplicationContext.Instance.SaveAppSettings();
			}
		}

		/// <summary>
		/// Memory only; it is never written to settings here.
		/// </summary>
		public void SetPassword(String password)
		{
			Info.Password = password;
		}

		/// <summary>
		/// The library must not be null. Clearing Info.Library makes ReuseOrGetLibrary fetch again,
		/// and the event is raised even if nothing changed.
		/// </summary>
		public virtual void SetLibrary(LibraryInfo library)
		{
			Info.ServerLibraryPath = library.Path;
			Info.LibraryName = library.DisplayName;
			Info.Library = null;

			if (Info.SaveChanges)
			{
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LibraryPath, library.Path);
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LibraryName, library.DisplayName);
				ApplicationContext.Instance.SaveAppSettings();
			}

			OnConnectionStatusChanged(null, new EventArgs());
		}

		/// <summary>
		/// Also drops the cached library so the next ReuseOrGetLibrary loads from the new path.
		/// Unlike SetLibrary, it raises no event.
		/// </summary>
		public virtual void SetLocalLibraryPath(String path)
		{
			Info.LocalLibraryPath = path;
			Info.Library = null;

			if (Info.SaveChanges)
			{
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.LocalLibraryPath, path);
				ApplicationContext.Instance.SaveAppSettings();
			}
		}

		public virtual void ResetLocalLibraryPath()
		{
			SetLocalLibraryPath(DefaultLocalLibraryPath);
		}

		/// <summary>
		/// Turning server mode off clears the password, user, library and session; SessionId -1 is
		/// the same value CallLogin sends for a new session. Setting IsConnected false raises
		/// ConnectionStatusChanged only if it was connected.
		/// </summary>
		public virtual void SetUseServer(Boolean useServer)
		{
			Info.UseServer = useServer;

			if (Info.SaveChanges)
			{
				ApplicationContext.Instance.AppSettings.SetAppSettingsEntry(AppSettingType.UseServer, Info.UseServer.Value);
				ApplicationContext.Instance.SaveAppSettings();
			}

			if (!Info.UseServer.Value)
			{
				Info.Library = null;
				Info.Password = null;
				Info.SessionId = -1;
				Info.User = null;
				IsConnected = false;
			}
		}

		/// <summary>
		/// Case-sensitive comparison with the stored username, and true only while a password is
		/// held.
		/// </summary>
		public Boolean IsCurrentUser(String username)
		{
			if (!String.IsNullOrEmpty(username) && !String.IsNullOrEmpty(Info.Password) && Username == username)
			{
				return true;
			}
			return false;
		}

		public virtual void ClearLibrary()
		{
			Info.Library = null;
		}

		/// <summary>
		/// Never throws: in local mode, or on any error (which is logged), it returns a
		/// ServerOptions with its default values. It needs no call context or login, and the event
		/// is reported only when the call succeeds.
		/// </summary>
		public ServerOptions GetServerOptions()
		{
			var result = new ServerOptions();
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("GetServerOptions");

				if (UseServer)
				{
					using (var client = GetServerClient())
					{
						var getServerOptionsResult = (client as IServerService).GetServerOptions();
						result.UserCreationAllowed = getServerOptionsResult?.UserCreationAllowed ?? false;
						result.LibraryCreationAllowed = getServerOptionsResult?.LibraryCreationAllowed ?? false;
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}

			return result;
		}

		/// <summary>
		/// Builds the context with a null password, so it works before the user is logged in; it
		/// returns false in local mode.
		/// </summary>
		public Boolean ResetPassword()
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("ResetPassword");

				var callContext = new CallContext(Username, null, SECURE_CODE, Info.SessionId);

				var succeeded = false;

				if (UseServer)
				{
					using (var client = GetServerClient())
					{
						var param = new ResetPasswordParam(callContext);

						reportEventEntry.SetParameters(param);

						var result = (client as IServerService).ResetPassword(param);
						succeeded = result?.Succeeded ?? false;
					}
				}

				ReportEvent(reportEventEntry.EndExecution());

				return succeeded;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// The server's success flag also becomes IsConnected, so a refused update marks the
		/// adapter disconnected. The cached user details are updated only on success.
		/// </summary>
		public Boolean UpdateUserProfile(String firstName, String lastName, String organization)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("UpdateUserProfile");

                var callContext = GetCallContext();

                var succeeded = false;

				if (UseServer)
				{
					using (var client = GetServerClient())
					{
                        var param = new Server.Interface.UpdateUserProfileParam(callContext, callContext.Username, firstName, lastName, organization);

						reportEventEntry.SetParameters(param);

                        var result = (client as IServerService).UpdateUserProfile(param);
						succeeded = result?.Succeeded ?? false;
						IsConnected = succeeded;
						if (succeeded)
						{
							Info.UpdateUserInfo(firstName, lastName, organization);
						}
					}
				}
                ReportEvent(reportEventEntry.EndExecution());

				return succeeded;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		public Boolean CheckUserAccess(String firstName, String lastName, String organization)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("CheckUserAccess");
				var callContext = new CallContext(Username, Info.Password, SECURE_CODE, Info.SessionId);

				var succeeded = false;

				if (UseServer)
				{
                    try
                    {
                        using (var client = GetServerClient())
                        {
                            var param = new CheckUserAccessParam(callContext, firstName, lastName, organization);

                            reportEventEntry.SetParameters(param);

                            var result = (client as IServerService).CheckUserAccess(param);

                            succeeded = result?.Succeeded ?? false;
                            IsConnected = succeeded;
                        }
                    }
                    catch (FaultException<ServerFault> ex)
                    {
                        if (ex.Detail?.ErrorType == ServerExceptionType.UrlChanged && !String.IsNullOrEmpty(ex.Detail.ExceptionValue as String))
                        {
                            var newUrl = ex.Detail.ExceptionValue as String;
                            Info.Url = newUrl;

                            using (var client = GetServerClient())
                            {
                                var param = new CheckUserAccessParam(callContext, firstName, lastName, organization);

                                reportEventEntry.SetParameters(param);

                                var result = (client as IServerService).CheckUserAccess(param);

                                succeeded = result?.Succeeded ?? false;
                                IsConnected = succeeded;

                                SetUrl(newUrl);
                            }
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // CallLogin can throw a ClientUpdateRequired fault; it reaches the outer catch
                    // and is mapped like other server faults.
                    if (succeeded)
                    {
                        // Logged in: the session and the user's account (read by the user account dialog)
                        CallLogin();
                    }
				}
				ReportEvent(reportEventEntry.EndExecution());

				return succeeded;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}			
		}

		/// <summary>
		/// Returns null in local mode or when the server returns no library; IsConnected reflects
		/// whether a library came back.
		/// </summary>
		public LibraryInfo CreateNewLibrary(String libraryName)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("CreateNewLibrary");
				var callContext = new CallContext(Username, Info.Password, SECURE_CODE, Info.SessionId);
				LibraryInfo libraryInfo = null;

				if (UseServer)
				{
					using (var client = GetServerClient())
					{
						var param = new CreateNewLibraryParam(callContext, libraryName);						
						reportEventEntry.SetParameters(param);

						var result = (client as IServerService).CreateNewLibrary(param);
						libraryInfo = result?.LibraryInfo;
						IsConnected = libraryInfo != null;
					}
				}
                ReportEvent(reportEventEntry.EndExecution());

				return libraryInfo;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Logs in first so the session id in the context is fresh. Two retries are possible: an
		/// UrlChanged fault switches to the new address and persists it once the retry succeeds,
		/// while a DNS failure on the primary default URL switches Info.Url to the backup default
		/// for this session only, without persisting it. In local mode an empty list is returned;
		/// in server mode the result may be null. IsConnected is set only for a non-empty list, so
		/// an empty list leaves it unchanged.
		/// </summary>
		public List<LibraryInfo> GetAvailableLibraries()
		{
			try
			{
				List<LibraryInfo> libraryInfos = null;

				if (UseServer)
				{
					CallLogin();
					var callContext = GetCallContext();
					if (callContext != null)
					{
						try
						{
							libraryInfos = CallGetAvailableLibraries(callContext);
						}
						catch (FaultException<ServerFault> ex)
						{
							if (ex.Detail?.ErrorType == ServerExceptionType.UrlChanged && !String.IsNullOrEmpty(ex.Detail.ExceptionValue as String))
							{
								var newUrl = ex.Detail.ExceptionValue as String;
								Info.Url = newUrl;
								libraryInfos = CallGetAvailableLibraries(callContext);
								SetUrl(newUrl);
							}
							else
							{
								throw;
							}
						}
						catch (EndpointNotFoundException ex)
						{
							var webException = ex.InnerException as WebException;
							if (webException != null && webException.Status == WebExceptionStatus.NameResolutionFailure && Info.Url == UrlDefaultValue)
							{
								Info.Url = UrlBackupDefaultValue;
								libraryInfos = CallGetAvailableLibraries(callContext);
							}
							else
							{
								throw;
							}
						}

						if (libraryInfos != null && libraryInfos.Count > 0)
						{
							IsConnected = true;
						}
					}
				}
				else
				{
					libraryInfos = new List<LibraryInfo>();
				}

				return libraryInfos;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		public Library ReuseOrGetLibrary()
		{
			return (Info.Library != null) ? Info.Library : GetLibrary();
		}

		public Library GetLibrary()
		{
			return GetLibrary(false, null);
		}

		/// <summary>
		/// Info.Library is cleared first, so any failure leaves no library cached.
		/// </summary>
		public Library GetLibrary(Boolean useCache, List<String> documentIds)
		{
			try
			{
				// GetCallContext can raise ServerLogin_Needed, whose handlers run before the end
				// of this method; if UseServer differs afterwards, the timing event is not
				// reported.
				Boolean tempUseServer = UseServer;
				ReportEventEntry reportEventEntry = new ReportEventEntry("GetLibrary");

				var callContext = GetCallContext();

				Info.Library = null;

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var param = new GetLibraryParam(callContext, ServerLibraryPath, useCache, documentIds);

							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).GetLibrary(param);

							Info.Library = result?.Library;

							LibraryUtil.UpdateFileInfo(null, Info.Library);

							IsConnected = true;
						}
					}
				}
				else
				{
					// A local library is loaded only outside the workgroup edition, or when the
					// AllowAccessReferenceLibrary setting allows it; otherwise Info.Library stays
					// null.
					if (!ApplicationContext.Instance.IsWorkgroupEdition || ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<Boolean>(AppSettingType.AllowAccessReferenceLibrary))
					{
						var localPath = LocalLibraryPath;
						// Falls back to an XML file of the same name: if "library.cxl" is missing
						// but "library.xml" exists, the XML file is loaded. Replace changes every
						// ".cxl" in the path, not only the extension.
						if (!File.Exists(localPath))
						{
							var newLocalPath = localPath.Replace(".cxl", ".xml");
							if (File.Exists(newLocalPath))
							{
								localPath = newLocalPath;
							}
						}

						localPath = FileUtil.GetRealPath(localPath, true);
						var stream = StreamUtil.LoadFromFile(localPath);
						// A null stream leaves Info.Library null and the method returns null. A
						// loaded local library makes the user its owner and manager, and only the
						// HL7Reference folder is made read-only.
						if (stream != null)
						{
							Info.Library = LibraryUtil.LoadLibraryXml(stream);
							Info.Library.DisplayName = FileUtil.GetFileNameInDirectory(localPath);
							LibraryUtil.UpdateFileInfo(localPath, Info.Library);
							Info.Library.IsLibraryOwner = true;
							Info.Library.IsLibraryManager = true;
							var hl7ReferenceFolder = Info.Library.GetFolder("HL7Reference");
							if (hl7ReferenceFolder != null)
							{
								hl7ReferenceFolder.IsReadOnly = true;
							}
						}
					}
				}

				// What the library holds is saved (documents read are locked before a change, and saved in place)
				Info.Library?.SetFolderIsSaved();

				if (tempUseServer == UseServer)
				{
					ReportEvent(reportEventEntry.EndExecution());
				}

				return Info.Library;
			}
			catch (FaultException<ServerFault> ex)
			{
				IsConnected = false;
				throw ManageServerAdapterException(ex);
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// When the Old* names are set they take precedence, so a document renamed but not yet
		/// saved is addressed by its earlier root and name. The name goes on a copy, so the
		/// caller's document is not changed. Shortcuts and local mode return null.
		/// </summary>
		public List<DocumentVersion> GetDocumentVersions(LibraryDocument libraryDocument)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("GetDocumentVersions");
				String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
				String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

				var callContext = GetCallContext();

				List<DocumentVersion> documentVersions = null;				

				if (UseServer && !libraryDocument.IsShortcut)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;

							var param = new GetDocumentVersionsParam(callContext, ServerLibraryPath, rootName, tempLibraryDocument);

							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).GetDocumentVersions(param);

							documentVersions = result?.DocumentVersions;
						}
					}
				}
                ReportEvent(reportEventEntry.EndExecution());

				return documentVersions;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Server only. The returned package is copied into a new T through CopyProperty, so
		/// callers get the subclass they asked for; null when nothing was returned.
		/// PackageException passes through unmapped.
		/// </summary>
		public T GetSpecificDocumentPackageVersion<T>(DocumentVersion documentVersion) where T : DocumentPackage, new()
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("GetSpecificDocumentPackageVersion");

				var callContext = GetCallContext();
				T resultDocumentPackage = null;
				DocumentPackage documentPackage = null;

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
                            var param = new GetSpecificDocumentPackageVersionParam(callContext, documentVersion);							

							reportEventEntry.SetParameters(param);

                            var result = (client as IServerService).GetSpecificDocumentPackageVersion(param);
                            documentPackage = result?.DocumentPackage;

                            IsConnected = true;
                        }
					}
				}
				ReportEvent(reportEventEntry.EndExecution());

				if (documentPackage != null)
				{
					resultDocumentPackage = new T();
                    resultDocumentPackage.CopyProperty(documentPackage);
                }

                return resultDocumentPackage;
			}
			catch (PackageException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Server only; the reported event name is "DeleteSpecificDocumentVersion", not the method
		/// name.
		/// </summary>
		public void DeleteDocumentVersion(DocumentVersion documentVersion)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("DeleteSpecificDocumentVersion");
				var callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var param = new DeleteSpecificDocumentVersionParam(callContext, documentVersion);
							reportEventEntry.SetParameters(param);
							(client as IServerService).DeleteSpecificDocumentVersion(param);
						}
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Shortcuts take the local branch even in server mode and are read from ShortcutPath;
		/// other local documents are read from LocalLibraryDirectoryPath/rootName/name.
		/// </summary>
		public T GetDocumentPackage<T>(LibraryDocument libraryDocument) where T : DocumentPackage, new()
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("GetDocumentPackage");
				String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
				String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

				var callContext = GetCallContext();
				T resultDocumentPackage = null;
				DocumentPackage documentPackage = null;

				if (UseServer && !libraryDocument.IsShortcut)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;

							var param = new GetDocumentPackageParam(callContext, ServerLibraryPath, rootName, tempLibraryDocument);							

							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).GetDocumentPackage(param);
							documentPackage = result?.DocumentPackage;

							IsConnected = true;
						}
					}
				}
				else
				{
					String path = libraryDocument.IsShortcut ? libraryDocument.ShortcutPath : Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), rootName, name);
					if (libraryDocument.IsShortcut)
					{
						// A missing shortcut target throws a GenericException with a localized
						// title and message; ManageServerAdapterException rethrows
						// GenericException as it is, so callers see it unwrapped.
						if (!File.Exists(path))
						{
							String title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlCannotFindShortcutReference");
							String message = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblCannotFindShortcutReference"), path);
							throw new GenericException(title, message);
						}
					}
					documentPackage = new DocumentPackage(StreamUtil.LoadFromFile(path));
				}

				ReportEvent(reportEventEntry.EndExecution());

				if (documentPackage != null)
				{
					resultDocumentPackage = new T();
					resultDocumentPackage.CopyProperty(documentPackage);
				}
				return resultDocumentPackage;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Reads any package file from disk in either mode and reports no event.
		/// </summary>
		public DocumentPackage ImportDocumentPackage(String pathSource)
		{
			try
			{
				return new DocumentPackage(StreamUtil.LoadFromFile(pathSource));
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// The library is cached in both modes, but only local mode writes it: it is serialized to
		/// memory and then saved to the real path of LocalLibraryPath. In server mode
		/// GetCallContext still runs and may prompt for login.
		/// </summary>
		public void SaveLibrary(Library library)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("SaveLibrary");
				Info.Library = library;
				var callContext = GetCallContext();				

				if (!UseServer)
				{
					MemoryStream memoryStream = new MemoryStream();
					LibraryUtil.SaveLibraryXml(memoryStream, library);

					var path = FileUtil.GetRealPath(LocalLibraryPath, true);

					if (memoryStream != null)
					{
						StreamUtil.SaveToFile(path, memoryStream);
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Unlike the read and delete methods, this one addresses the document by its current
		/// RootName and Name, not the Old* names.
		/// </summary>
		public void SaveDocumentPackage(LibraryDocument libraryDocument, DocumentPackage documentPackage, ServerCommitEntry serverCommit)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("SaveDocumentPackage");
				var callContext = GetCallContext();

				if (UseServer && !libraryDocument.IsShortcut)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							// Without a commit entry, the save is a minor version with an empty
							// comment.
							ServerCommitVersionType commitVersionType = (serverCommit != null) ? serverCommit.CommitVersionType : ServerCommitVersionType.MinorVersion;
							String comment = (serverCommit != null) ? serverCommit.Comment : String.Empty;

							var param = new SaveDocumentPackageParam(callContext, ServerLibraryPath, libraryDocument.RootName, libraryDocument, documentPackage, commitVersionType, comment);
							
							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).SaveDocumentPackage(param);
							var saveDocumentPackageResult = result ?? null;

							if (saveDocumentPackageResult != null)
							{
								// Creator and creation date are taken from the server only when it
								// reports that the document was created; the name is replaced only
								// when the server returns a non-empty one.
								libraryDocument.Name = !String.IsNullOrEmpty(saveDocumentPackageResult.Name) ? saveDocumentPackageResult.Name : libraryDocument.Name;
								libraryDocument.Creator = (saveDocumentPackageResult.Created) ? saveDocumentPackageResult.Contributor : libraryDocument.Creator;
								libraryDocument.CreationDate = (saveDocumentPackageResult.Created) ? saveDocumentPackageResult.LastModifiedDate : libraryDocument.CreationDate;
								libraryDocument.LastContributor = saveDocumentPackageResult.Contributor;
								libraryDocument.LastModifiedDate = saveDocumentPackageResult.LastModifiedDate;
								libraryDocument.Version = saveDocumentPackageResult.Version;
								libraryDocument.IsDirty = false;
								libraryDocument.Size = DocumentPackageUtil.GetSize(documentPackage);
								libraryDocument.SetIsSaved();
							}

							IsConnected = true;
						}
					}
				}
				else
				{
					// Shortcuts are written to ShortcutPath even in server mode. The existence
					// check before writing decides whether the creation date is kept or set to
					// now.
					var path = libraryDocument.IsShortcut ? libraryDocument.ShortcutPath : Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), libraryDocument.RootName, libraryDocument.Name);
					var isExistingDocument = File.Exists(path);

					// When the package or its stream is null no file is written, but the metadata
					// below is still updated and marked saved.
					if (documentPackage != null && documentPackage.Stream != null)
					{
						StreamUtil.SaveToFile(path, documentPackage.Stream);
					}

					DateTime now = DateTime.Now;
					libraryDocument.CreationDate = isExistingDocument ? libraryDocument.CreationDate : now;
					libraryDocument.LastModifiedDate = now;
					libraryDocument.IsDirty = false;
					libraryDocument.Size = DocumentPackageUtil.GetSize(documentPackage);
					libraryDocument.SetIsSaved();
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Shortcuts are ignored. When throwError is false, any failure is dropped without being
		/// logged, because logging happens only inside ManageServerAdapterException.
		/// </summary>
		public void DeleteDocumentPackage(LibraryDocument libraryDocument, Boolean throwError)
		{
		    try
			{
				if (libraryDocument.IsShortcut)
				{
					return;
				}

                ReportEventEntry reportEventEntry = new ReportEventEntry("DeleteDocument");
				String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
				String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

				var callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;

							var param = new DeleteDocumentParam(callContext, ServerLibraryPath, rootName, tempLibraryDocument);

							reportEventEntry.SetParameters(param);
							
							(client as IServerService).DeleteDocument(param);

							IsConnected = true;
						}
					}
				}
				else
				{
					String path = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), rootName, name);
					if (!String.IsNullOrEmpty(path) && File.Exists(path))
					{
						FileUtil.DeleteFile(path);
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				if (throwError)
				{
					throw ManageServerAdapterException(ex);
				}
			}
		}

		/// <summary>
		/// Server paths are joined with '/': ServerLibraryPath "Lib" and path "A/B" give "Lib/A/B".
		/// Locally, Directory.CreateDirectory also creates any missing intermediate folders.
		/// </summary>
		public void CreateFolder(String path)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("CreateFolder");
				var callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var wholePath = String.Format("{0}/{1}", ServerLibraryPath, path);
							var param = new CreateFolderParam(callContext, wholePath);
							reportEventEntry.SetParameters(param);
							(client as IServerService).CreateFolder(param);

							IsConnected = true;
						}
					}
				}
				else
				{
					String completePath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), path);
					if (!String.IsNullOrEmpty(completePath) && !Directory.Exists(completePath))
					{
						Directory.CreateDirectory(completePath);
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Returns true whenever no exception occurs, even if a local source folder was missing and
		/// nothing moved. Locally it refuses to overwrite an existing target folder.
		/// </summary>
		public Boolean RenameFolder(String folderName, String newFolderName)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("RenameFolder");
				var callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var path = String.Format("{0}/{1}", ServerLibraryPath, folderName);
							var renamePath = String.Format("{0}/{1}", ServerLibraryPath, newFolderName);
							var param = new RenameFolderParam(callContext, path, renamePath);
							reportEventEntry.SetParameters(param);
							(client as IServerService).RenameFolder(param);

							IsConnected = true;
						}
					}
				}
				else
				{
					String path = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), folderName);
					String renamePath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), newFolderName);
					if (!String.IsNullOrEmpty(path) && Directory.Exists(path))
					{
						if (Directory.Exists(renamePath))
						{
							String title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlAdapterFolderAlreadyExistOnDiskError");
							String message = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblAdapterFolderAlreadyExistOnDiskError"), renamePath);
							throw new GenericException(title, message);
						}

						Directory.Move(path, renamePath);
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
				return true;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Returns the copied folder from the server or from FileUtil.CopyDirectory. Those early
		/// returns skip ReportEvent, so the event is reported only on the paths that return null
		/// (no result, missing source, or local mode with nothing copied).
		/// </summary>
		public LibraryFolder CopyFolder(String folderName, String newFolderName)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("CopyFolder");
				CallContext callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var path = String.Format("{0}/{1}", ServerLibraryPath, folderName);
							var newPath = String.Format("{0}/{1}", ServerLibraryPath, newFolderName);
							var param = new CopyFolderParam(callContext, path, newPath);
							reportEventEntry.SetParameters(param);
							var result = (client as IServerService).CopyFolder(param);

							IsConnected = true;

							if (result != null && result.LibraryFolder != null)
							{
								return result.LibraryFolder;
							}
						}
					}
				}
				else
				{
					String path = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), folderName);
					String newPath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), newFolderName);
					if (Directory.Exists(path))
					{
						if (Directory.Exists(newPath))
						{
							String title = ResourceUtil.GetResource(Resource.ResourceManager, "ttlAdapterFolderAlreadyExistOnDiskError");
							String message = String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblAdapterFolderAlreadyExistOnDiskError"), newPath);
							throw new GenericException(title, message);
						}

						var libraryFolder = FileUtil.CopyDirectory(path, newPath, true);
						if (libraryFolder != null)
						{
							return libraryFolder;
						}
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
				return null;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Local deletion is recursive and removes all contents; a missing folder is ignored.
		/// </summary>
		public void DeleteFolder(String folderPath)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("DeleteFolder");
				CallContext callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var path = String.Format("{0}/{1}", ServerLibraryPath, folderPath);
							var param = new DeleteFolderParam(callContext, path);
							reportEventEntry.SetParameters(param);
							(client as IServerService).DeleteFolder(param);

							IsConnected = true;
						}
					}
				}
				else
				{
					String path = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), folderPath);
					if (!String.IsNullOrEmpty(path) && Directory.Exists(path))
					{
						Directory.Delete(path, true);
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Does nothing, not even reporting, unless both names are non-empty. In server mode one
		/// LockEntry is sent for the document; in local mode only the event is reported.
		/// </summary>
		public void Lock(LibraryDocument libraryDocument)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("Lock");
				String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
				String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

				if (!String.IsNullOrEmpty(rootName) && !String.IsNullOrEmpty(name))
				{
					CallContext callContext = GetCallContext();

					if (UseServer && !libraryDocument.IsShortcut && callContext != null)
					{
						using (var client = GetServerClient())
						{
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;

							var param = new LockParam(callContext, new List<LockEntry>() { new LockEntry(ServerLibraryPath, rootName, tempLibraryDocument) });

							reportEventEntry.SetParameters(param);

							(client as IServerService).Lock(param);

							IsConnected = true;
						}
					}
					ReportEvent(reportEventEntry.EndExecution());
				}
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Builds one batch of LockEntries for all non-shortcut documents and sends it in a single
		/// call; an empty batch is still sent in server mode. A null list does nothing and reports
		/// nothing.
		/// </summary>
		public void ReleaseLock(List<LibraryDocument> libraryDocuments)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("ReleaseLock");

				if (libraryDocuments != null)
				{
					List<LockEntry> lockEntries = new List<LockEntry>();
					foreach (var libraryDocument in libraryDocuments)
					{
						if (!libraryDocument.IsShortcut)
						{
							String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
							String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;
							
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;

							lockEntries.Add(new LockEntry(ServerLibraryPath, rootName, tempLibraryDocument));
						}
					}
                	
					var callContext = GetCallContext();

					if (UseServer && callContext != null)
					{
						using (var client = GetServerClient())
						{
							var param = new ReleaseLockParam(callContext, lockEntries);

							reportEventEntry.SetParameters(param);

							(client as IServerService).ReleaseLock(param);

							IsConnected = true;
						}
					}
					ReportEvent(reportEventEntry.EndExecution());
				}
			}
			catch (Exception ex)
			{
                throw ManageServerAdapterException(ex);
            }
		}

		/// <summary>
		/// Only shortcuts, only in server mode. The server's name and dates are copied back, and
		/// ResetOldName is called once the server has confirmed the save.
		/// </summary>
		public void SaveShortcut(LibraryDocument libraryDocument)
		{
			try
			{
				if (!libraryDocument.IsShortcut)
				{
					return;
				}

                ReportEventEntry reportEventEntry = new ReportEventEntry("SaveShortcut");
				var callContext = GetCallContext();

				if (UseServer && callContext != null)
				{
					using (var client = GetServerClient())
					{
						var param = new SaveShortcutParam(callContext, ServerLibraryPath, libraryDocument.RootName, libraryDocument);						
						reportEventEntry.SetParameters(param);
						var result = (client as IServerService).SaveShortcut(param);
						if (result != null && result.LibraryDocument != null)
						{
							libraryDocument.Name = result.LibraryDocument.Name;
							libraryDocument.LastContributor = result.LibraryDocument.LastContributor;
							libraryDocument.LastModifiedDate = result.LibraryDocument.LastModifiedDate;
							libraryDocument.ResetOldName();
							libraryDocument.IsDirty = false;
							libraryDocument.SetIsSaved();
						}
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Both documents must be shortcuts. Only the destination document is updated from the
		/// server's reply.
		/// </summary>
		public void MoveShortcut(LibraryDocument sourceLibraryDocument, LibraryDocument destinationLibraryDocument)
		{
			try
			{
				if (!sourceLibraryDocument.IsShortcut || !destinationLibraryDocument.IsShortcut)
				{
					return;
				}

                ReportEventEntry reportEventEntry = new ReportEventEntry("MoveShortcut");
				var callContext = GetCallContext();

				if (UseServer && callContext != null)
				{
					using (var client = GetServerClient())
					{
						var param = new MoveShortcutParam(callContext, ServerLibraryPath, sourceLibraryDocument.RootName, sourceLibraryDocument, destinationLibraryDocument.RootName, destinationLibraryDocument);
						
						reportEventEntry.SetParameters(param);

						var result = (client as IServerService).MoveShortcut(param);
						if (result != null && result.LibraryDocument != null)
						{
							destinationLibraryDocument.Name = result.LibraryDocument.Name;
							destinationLibraryDocument.LastModifiedDate = result.LibraryDocument.LastModifiedDate;
							destinationLibraryDocument.ResetOldName();
							destinationLibraryDocument.IsDirty = false;
							destinationLibraryDocument.SetIsSaved();
						}
					}
				}

				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Returns false for non-shortcuts, in local mode, or when the server reports no success.
		/// </summary>
		public Boolean DeleteShortcut(LibraryDocument libraryDocument)
		{
			try
			{
                Boolean result = false;

				if (!libraryDocument.IsShortcut)
				{
					return result;
				}

                ReportEventEntry reportEventEntry = new ReportEventEntry("DeleteShortcut");
				var callContext = GetCallContext();

				if (UseServer && callContext != null)
				{
					using (var client = GetServerClient())
					{
						var param = new DeleteShortcutParam(callContext, ServerLibraryPath, libraryDocument.RootName, libraryDocument);						
						reportEventEntry.SetParameters(param);
						var res = (client as IServerService).DeleteShortcut(param);
						result = res?.Succeeded ?? false;
					}
				}

				ReportEvent(reportEventEntry.EndExecution());

				return result;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// In server mode the name returned by the server is kept, which may differ from
		/// nameDestination. Locally the destination folder is created if missing, and an existing
		/// destination file is deleted first because File.Move will not overwrite; a move onto the
		/// same path does nothing.
		/// </summary>
		public void MoveDocument(LibraryDocument libraryDocument, String rootNameDestination, String nameDestination)
		{
			try
			{
				if (libraryDocument.IsShortcut)
				{
					return;
				}

                ReportEventEntry reportEventEntry = new ReportEventEntry("MoveDocument");
				var callContext = GetCallContext();
				String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
				String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;

				var nameDestinationLibraryDocument = new LibraryDocument(libraryDocument.Id, nameDestination, libraryDocument.Type, null, false);

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;

							var param = new MoveDocumentParam(callContext, ServerLibraryPath, rootName, tempLibraryDocument, rootNameDestination, nameDestinationLibraryDocument);
							
							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).MoveDocument(param);
							if (result != null)
							{
								libraryDocument.LastModifiedDate = result.LastModifiedDate;
								libraryDocument.Name = result.Name;
								libraryDocument.ResetOldName();
							}
						}
					}
				}
				else
				{
					string sourcePath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), rootName, name);
					string destinationFolderPath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), rootNameDestination);
					string completeDestinationPath = Path.Combine(destinationFolderPath, nameDestination);
					if (File.Exists(sourcePath))
					{
						if (!Directory.Exists(destinationFolderPath))
						{
							Directory.CreateDirectory(destinationFolderPath);
						}

						if (sourcePath != completeDestinationPath)
						{
							if (File.Exists(completeDestinationPath))
							{
								File.Delete(completeDestinationPath);
							}

							File.Move(sourcePath, completeDestinationPath);
							libraryDocument.Name = nameDestination;
							libraryDocument.ResetOldName();
						}
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Returns null for shortcuts. Otherwise it always returns a LibraryDocument, which stays
		/// empty when nothing was copied (missing local source, same path, no server result), so
		/// callers must check its Name. Locally File.Copy does not overwrite, so an existing
		/// destination throws.
		/// </summary>
		public LibraryDocument CopyDocument(LibraryDocument libraryDocument, String rootNameDestination, String newName, String newId)
		{
			try
			{
				if (libraryDocument.IsShortcut)
				{
					return null;
				}

				ReportEventEntry reportEventEntry = new ReportEventEntry("CopyDocument");
				CallContext callContext = GetCallContext();
				LibraryDocument documentCopyResult = new LibraryDocument();				
				String rootName = !String.IsNullOrEmpty(libraryDocument.OldRootName) ? libraryDocument.OldRootName : libraryDocument.RootName;
				String name = !String.IsNullOrEmpty(libraryDocument.OldName) ? libraryDocument.OldName : libraryDocument.Name;
				var newNameLibraryDocument = new LibraryDocument(newId, newName, libraryDocument.Type, null, false);

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var tempLibraryDocument = new LibraryDocument(libraryDocument, false);
							tempLibraryDocument.Name = name;							

							var param = new CopyDocumentParam(callContext, ServerLibraryPath, rootName, tempLibraryDocument, rootNameDestination, newNameLibraryDocument);
							
							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).CopyDocument(param);
							if (result != null)
							{
								documentCopyResult.Name = result.Name;
								documentCopyResult.Creator = Username;
								documentCopyResult.CreationDate = libraryDocument.CreationDate;
								documentCopyResult.LastContributor = Username;
								documentCopyResult.LastModifiedDate = result.LastModifiedDate;
								documentCopyResult.Version = result.Version;
								documentCopyResult.Size = result.Size;
								documentCopyResult.ResetOldName();
							}
						}
					}
				}
				else
				{
					string sourcePath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), rootName, name);
					string destinationFolderPath = Path.Combine(FileUtil.GetRealPath(LocalLibraryDirectoryPath), rootNameDestination);
					string completeDestinationPath = Path.Combine(destinationFolderPath, newName);

					if (File.Exists(sourcePath))
					{
						if (!Directory.Exists(destinationFolderPath))
						{
							Directory.CreateDirectory(destinationFolderPath);
						}

						if (sourcePath != completeDestinationPath)
						{
							File.Copy(sourcePath, completeDestinationPath);
							documentCopyResult.Name = newName;
							documentCopyResult.CreationDate = DateTime.Now;
							documentCopyResult.LastModifiedDate = DateTime.Now;
							documentCopyResult.Size = FileUtil.GetLength(completeDestinationPath);
							documentCopyResult.ResetOldName();
						}
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
				return documentCopyResult;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Server only; the returned settings have LinkAllParentSubFolder called on them before
		/// being handed back, and the result is null in local mode or when the server returns none.
		/// </summary>
		public LibrarySettings GetLibrarySettings(String specificFolder)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("GetLibrarySettings");
				LibrarySettings librarySettings = null;

				CallContext callContext = GetCallContext();

				if (UseServer && callContext != null)
				{
					using (var client = GetServerClient())
					{
						var param = new GetLibrarySettingsParam(callContext, ServerLibraryPath, specificFolder);

						reportEventEntry.SetParameters(param);

						var result = (client as IServerService).GetLibrarySettings(param);

						librarySettings = result?.LibrarySettings;
						librarySettings?.LinkAllParentSubFolder();
					}
				}
				ReportEvent(reportEventEntry.EndExecution());

				return librarySettings;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Server only; unlike GetLibrarySettings, it passes no library path, only the settings and
		/// folder.
		/// </summary>
		public void UpdateLibrarySettings(LibrarySettings librarySettings, String specificFolder)
		{
			try
			{
				ReportEventEntry reportEventEntry = new ReportEventEntry("UpdateLibrarySettings");
				var callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var param = new UpdateLibrarySettingsParam(callContext, librarySettings, specificFolder);							

							reportEventEntry.SetParameters(param);

							(client as IServerService).UpdateLibrarySettings(param);
						}
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// On the server path it returns from inside the using block, so ReportEvent is skipped
		/// there. The result also sets IsConnected. Info.Password is not updated here.
		/// </summary>
		public Boolean ChangePassword(String password)
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("ChangeUserPassword");
				var callContext = GetCallContext();

				if (UseServer)
				{
					if (callContext != null)
					{
						using (var client = GetServerClient())
						{
							var param = new ChangeUserPasswordParam(callContext, password);

							reportEventEntry.SetParameters(param);

							var result = (client as IServerService).ChangeUserPassword(param);

							IsConnected = result?.Succeeded ?? false;

							return IsConnected;
						}
					}
				}
				ReportEvent(reportEventEntry.EndExecution());
				return false;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Uses the utility service at the default URL, whatever server is configured, with profile
		/// fields from the connected user or from registration data. Returns null when the reply
		/// has no update list.
		/// </summary>
		public List<CheckForUpdateEntry> CheckForUpdate(String version)
		{
			try
			{
				List<CheckForUpdateEntry> checkForUpdateEntries = new List<CheckForUpdateEntry>();
				using (var client = GetUtilityClient())
				{
					var callContext = new Server.Utility.Interface.CallContext(Username, UserFirstName, UserLastName, UserOrganization) { Version = version };
					var param = new CheckForUpdateParam(callContext, ConnectorUtil.LoadConnectorAssemblies());

					var result = (client as IUtilityService).CheckForUpdate(param);

					checkForUpdateEntries = (result != null && result.CheckForUpdates != null) ? result.CheckForUpdates : null;
				}
				return checkForUpdateEntries;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Runs on a new foreground thread so the caller does not wait; only failures to start the
		/// thread are logged here.
		/// </summary>
		public void ReportError(ReportErrorEntry reportErrorEntry)
		{
			try
			{
				Thread reportEventThread = new Thread(ReportErrorThread);
				reportEventThread.Start(reportErrorEntry);
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// The thread is a background thread, so the process can exit before the quit event is
		/// sent; every exception is ignored.
		/// </summary>
		public void ReportApplicationQuit()
		{
			try
			{
                ReportEventEntry reportEventEntry = new ReportEventEntry("Quit");
				Thread reportEventThread = new Thread(ReportEventThread);
                reportEventThread.IsBackground = true;
				reportEventThread.Start(reportEventEntry.EndExecution());
			}
			catch
			{
			}
		}

		public void SendFeedback(String message)
		{
			try
			{
				using (var client = GetUtilityClient())
				{
					var param = new SendFeedbackParam(new Server.Utility.Interface.CallContext(Username, UserFirstName, UserLastName, UserOrganization), message);
					(client as IUtilityService).SendFeedback(param);
				}
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		public DidYouKnowEntry GetDidYouKnow()
		{
			try
			{
				DidYouKnowEntry didYouKnowEntry = null;
				using (var client = GetUtilityClient())
				{
					var param = new GetDidYouKnowParam(new Server.Utility.Interface.CallContext(Username, UserFirstName, UserLastName, UserOrganization));

					var result = (client as IUtilityService).GetDidYouKnow(param);

					didYouKnowEntry = (result != null) ? result.DidYouKnowEntry : null;
				}
				return didYouKnowEntry;
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		public void AcknowledgeDidYouKnow(Int32 id, Boolean learnMoreClicked, Int32 duration)
		{
			try
			{
				using (var client = GetUtilityClient())
				{
					var param = new AcknowledgeDidYouKnowParam(new Server.Utility.Interface.CallContext(Username, UserFirstName, UserLastName, UserOrganization), id, learnMoreClicked, duration);
					(client as IUtilityService).AcknowledgeDidYouKnow(param);
				}
			}
			catch (Exception ex)
			{
				throw ManageServerAdapterException(ex);
			}
		}

		/// <summary>
		/// An empty or missing license key is turned into a GeneralError fault, which the catch
		/// maps to a LicenseServerAdapterException like any server fault.
		/// </summary>
		public String Activate(String email, String firstName, String lastName, String organization)
		{
			try
			{
				String licenseKey = String.Empty;
				using (var client = GetLicenseClient())
				{
					var callContext = new Server.License.Interface.CallContext(email, firstName, lastName, organization);
					var param = new ActivateParam(callContext, ConnectorUtil.LoadConnectorAssemblies());
					var result = (client as ILicenseService).Activate(param);

					if (result == null || String.IsNullOrEmpty(result.LicenseKey))
					{
						throw new FaultException<Server.License.Interface.ServerFault>(new Server.License.Interface.ServerFault("Invalid request", Server.License.Interface.ServerExceptionType.GeneralError));
					}

					licenseKey = result.LicenseKey;
				}
				return licenseKey;
			}
			catch (Exception ex)
			{
				throw ManageLicenseServerAdapterException(ex);
			}
		}

		/// <summary>
		/// Returns true on success and on every exception other than the ones handled below.
		/// DatabaseError, CommunicationError and LicenseContactMaximumReached faults are logged and
		/// give true. Redirect and UnauthorizedConnector become a LicenseServerAdapterException
		/// that the outer catch rethrows.
		/// </summary>
		public Boolean Contact()
		{
			try
			{
				using (var client = GetLicenseClient())
				{
					var callContext = new Server.License.Interface.CallContext();
					var param = new ContactParam(callContext, RegistrationUtil.GetLicenseKey(), ConnectorUtil.LoadConnectorAssemblies());
					try
					{
						var result = (client as ILicenseService).Contact(param);
						if (result != null)
						{
                            RegistrationUtil.UpdateLicenseModules(result.Modules);
						}
					}
					catch (FaultException<Server.License.Interface.ServerFault> ex)
					{
						if (ex.Detail.ErrorType == Server.License.Interface.ServerExceptionType.DatabaseError
							|| ex.Detail.ErrorType == Server.License.Interface.ServerExceptionType.CommunicationError
							|| ex.Detail.ErrorType == Server.License.Interface.ServerExceptionType.LicenseContactMaximumReached)
						{
							ErrorUtil.LogError(String.Format("Contact server error : {0} ({1}, {2}, {3}, {4})", ex.Detail.ErrorType, callContext.ApplicationCode, callContext.MachineId, callContext.Username, callContext.Version));
							return true;
						}
						else if (ex.Detail.ErrorType == Server.License.Interface.ServerExceptionType.Redirect
							|| ex.Detail.ErrorType == Server.License.Interface.ServerExceptionType.UnauthorizedConnector)
						{
							throw new LicenseServerAdapterException(ex.Detail.Message, ex.Detail.StackTrace, ex.Detail.ErrorType, ex.Detail.RedirectUrl, ex.Detail.NewLicenseKey, ex.Detail.LatestVersionAvailable, ex.Detail.UnauthorizedConnectors);
						}
						else if (ex.Detail.ErrorType == Server.License.Interface.ServerExceptionType.UnidentifiableDevice && !String.IsNullOrEmpty(ex.Detail.NewLicenseKey))
						{
							Boolean isOK = false;
							try
							{
								if (RegistrationUtil.ValidateLicenseKeyStructure(ex.Detail.NewLicenseKey))
								{
									isOK = true;
									RegistrationUtil.WriteRegistrationInfo(callContext.MachineId, ex.Detail.NewLicenseKey, callContext.Username);
								}
							}
							catch
							{
							}

							if (isOK)
							{
								try
								{
									RegistrationUtil.ValidateLicenseKey(ex.Detail.NewLicenseKey, callContext.Username);
								}
								catch
								{
									return false;
								}
							}
							return true;
						}

						return false;
					}
				}
			}
			catch (LicenseServerAdapterException)
			{
				throw;
			}
			catch
			{
			}

			return true;
		}

		/// <summary>
		/// Raises the event synchronously on the caller's thread; GetCallContext reads e.Cancelled
		/// right after this returns.
		/// </summary>
		public virtual void OnServerLogin_Needed(object sender, ServerLoginNeededEventArgs e)
		{
			if (ServerLogin_Needed != null)
			{
				ServerLogin_Needed(sender, e);
			}
		}

		protected void OnLoadDocumentPackageCompleted(object sender, LoadDocumentPackageCompletedEventArgs e)
		{
			if (LoadDocumentPackage_Completed != null)
			{
				LoadDocumentPackage_Completed(sender, e);
			}
		}

		protected void OnLoadDocumentPackageError(object sender, LoadDocumentPackageErrorEventArgs e)
		{
			if (LoadDocumentPackage_Error != null)
			{
				LoadDocumentPackage_Error(sender, e);
			}
		}

		public virtual void OnConnectionStatusChanged(object sender, EventArgs e)
		{
			if (ConnectionStatusChanged != null)
			{
				ConnectionStatusChanged(sender, e);
			}
		}

		/// <summary>
		/// Read lazily from settings, with the registration email as default, and cached in
		/// Info.Username.
		/// </summary>
		protected String Username
		{
			get
			{
				if (String.IsNullOrEmpty(Info.Username))
				{
					Info.Username = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry(AppSettingType.ServerUsername, RegistrationUtil.FindEmail(), false, Info.SaveChanges);
				}
				return Info.Username;
			}
		}

		/// <summary>
		/// Server profile values are used only while connected and non-empty; otherwise they come
		/// from registration data. The same rule applies to the last name and organization below.
		/// </summary>
		protected String UserFirstName
		{
			get { return (Info.IsConnected && Info.User != null && !String.IsNullOrEmpty(Info.User.FirstName)) ? Info.User.FirstName : RegistrationUtil.FindFirstName(); }
		}

		protected String UserLastName
		{
			get { return (Info.IsConnected && Info.User != null && !String.IsNullOrEmpty(Info.User.LastName)) ? Info.User.LastName : RegistrationUtil.FindLastName(); }
		}

		protected String UserOrganization
		{
			get { return (Info.IsConnected && Info.User != null && !String.IsNullOrEmpty(Info.User.Organization)) ? Info.User.Organization : RegistrationUtil.FindOrganization(); }
		}

		/// <summary>
		/// Returns null in local mode, and null in server mode when a ServerLogin_Needed handler
		/// cancels. A stored encrypted password is used and logged in right away, and CallLogin may
		/// throw. If a handler neither cancels nor sets a password, a context with an empty
		/// password is still returned.
		/// </summary>
		protected CallContext GetCallContext()
		{
			if (!UseServer)
			{
				return null;
			}

			if (String.IsNullOrEmpty(Info.Password))
			{
				// Try to get the password from the appsettings file
				EncryptedValue encryptedValue = ApplicationContext.Instance.AppSettings.GetAppSettingsEntry<EncryptedValue>(AppSettingType.ServerPassword, null, false);
				if (encryptedValue != null)
				{
					SetPassword(encryptedValue.Value);
					CallLogin();
				}
				else
				{
					var e = new ServerLoginNeededEventArgs();
					OnServerLogin_Needed(this, e);

					if (e.Cancelled)
					{
						return null;
					}
				}
			}

			return new CallContext(Username, Info.Password, SECURE_CODE, Info.SessionId);
		}
		#endregion

		#region "Exception Methods"
		/// <summary>
		/// Returns the exception for the caller to throw, except GenericException, which is
		/// rethrown from here. The typed fault is tested first because FaultException derives from
		/// CommunicationException; otherwise it would fall into the next branch. Untyped faults and
		/// faults of other detail types do fall there and mark the adapter disconnected.
		/// </summary>
		protected ServerAdapterException ManageServerAdapterException(Exception ex)
		{
			// SVR Exception is from the server
			if (ex is FaultException<ServerFault>)
			{
				FaultException<ServerFault> serverException = ex as FaultException<ServerFault>;
				// Only these three fault types clear IsConnected; other server faults leave the
				// connection state as it is.
				if (serverException.Detail.ErrorType ==  ServerExceptionType.SessionExpired
					|| serverException.Detail.ErrorType == ServerExceptionType.CommunicationError
					|| serverException.Detail.ErrorType == ServerExceptionType.UnidentifiableDevice)
				{
					IsConnected = false;
				}

				ErrorUtil.LogError(String.Format("{0} --> {1}\r\n{2} - {3} - {4} - {5}", serverException.Detail.Message, serverException.Detail.StackTrace, serverException.Detail.ErrorType, serverException.Detail.ProviderType, serverException.Detail.ProviderUrl, serverException.Detail.Username), ex);
				
				return new ServerAdapterException(serverException.Detail.Message, serverException.Detail.StackTrace, serverException.Detail.ErrorType, serverException.Detail.ProviderType, serverException.Detail.ProviderUrl, serverException.Detail.Username, serverException.Detail.ExceptionValue);
			}
			else if (ex is CommunicationException)
			{
				IsConnected = false;
				ErrorUtil.LogError(ex);
                return new ServerAdapterException(ex.Message, ex, Server.Interface.ServerExceptionType.CommunicationError);
			}
			else if (ex is GenericException)
			{
				ErrorUtil.LogError(ex);
                throw ex;
			}

			ErrorUtil.LogError(ex);
			return new ServerAdapterException(ex.Message, ex);
		}

        /// <summary>
        /// Same mapping for the utility service, but it never changes IsConnected.
        /// </summary>
        protected UtilityServerAdapterException ManageUtilityServerAdapterException(Exception ex)
        {
            // SVR Exception is from the server
            if (ex is FaultException<Server.Utility.Interface.ServerFault>)
            {
                FaultException<Server.Utility.Interface.ServerFault> serverException = ex as FaultException<Server.Utility.Interface.ServerFault>;
                ErrorUtil.LogError(String.Format("{0} --> {1}\r\n{2}", serverException.Detail.Message, serverException.Detail.StackTrace, serverException.Detail.ErrorType), ex);

                return new UtilityServerAdapterException(serverException.Detail.Message, serverException.Detail.StackTrace, serverException.Detail.ErrorType);
            }
            else if (ex is CommunicationException)
            {
                ErrorUtil.LogError(ex);
                return new UtilityServerAdapterException(ex.Message, ex, Server.Utility.Interface.ServerExceptionType.CommunicationError);
            }
            else if (ex is GenericException)
            {
                ErrorUtil.LogError(ex);
                throw ex;
            }

            ErrorUtil.LogError(ex);
            return new UtilityServerAdapterException(ex.Message, ex);
        }

        /// <summary>
        /// Same mapping for the license service; the result carries the redirect URL, new license
        /// key, latest version and unauthorized connectors from the fault.
        /// </summary>
        protected LicenseServerAdapterException ManageLicenseServerAdapterException(Exception ex)
        {
            // SVR Exception is from the server
            if (ex is FaultException<Server.License.Interface.ServerFault>)
            {
                FaultException<Server.License.Interface.ServerFault> serverException = ex as FaultException<Server.License.Interface.ServerFault>;
                ErrorUtil.LogError(String.Format("{0} --> {1}\r\n{2}", serverException.Detail.Message, serverException.Detail.StackTrace, serverException.Detail.ErrorType), ex);

                return new LicenseServerAdapterException(serverException.Detail.Message, serverException.Detail.StackTrace, serverException.Detail.ErrorType, serverException.Detail.RedirectUrl, serverException.Detail.NewLicenseKey, serverException.Detail.LatestVersionAvailable, serverException.Detail.UnauthorizedConnectors);
            }
            else if (ex is CommunicationException)
            {
                ErrorUtil.LogError(ex);
                return new LicenseServerAdapterException(ex.Message, ex, Server.License.Interface.ServerExceptionType.CommunicationError);
            }
            else if (ex is GenericException)
            {
                ErrorUtil.LogError(ex);
                throw ex;
            }

            ErrorUtil.LogError(ex);
            return new LicenseServerAdapterException(ex.Message, ex);
        }
		#endregion

		#region "Private Methods"
		/// <summary>
		/// Events are sent in local mode, or in server mode only when the raw Info.Url is neither
		/// the primary nor the backup default. Each event gets its own foreground thread.
		/// </summary>
		protected void ReportEvent(ReportEventEntry reportEventEntry)
		{
			try
			{
				if (reportEventEntry != null)
				{
					if (!UseServer || (Info.Url != UrlDefaultValue && Info.Url != UrlBackupDefaultValue))
					{
						Thread reportEventThread = new Thread(ReportEventThread);
						reportEventThread.Start(reportEventEntry);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// The caller owns the channel and disposes it with using. Throws when the endpoint address
		/// is empty or no channel can be created.
		/// </summary>
		private IClientChannel GetServerClient()
		{
			if (String.IsNullOrEmpty(Url))
			{
				throw new Exception(ResourceUtil.GetResource(Resource.ResourceManager, "lblAdapterEmptyServiceUrl"));
			}

			var client = NetworkUtil.GetClientChannel<IServerService>(ENDPOINT_CONFIGURATION_NAME, Url);
			if (client == null)
			{
				throw new Exception(String.Format(ResourceUtil.GetResource(Resource.ResourceManager, "lblAdapterUnableToCreateClient"), ENDPOINT_CONFIGURATION_NAME, Url));
			}

			return client;
		}

		/// <summary>
		/// The utility and license channels always use the default URL, not Info.Url, and their
		/// result is not checked for null here.
		/// </summary>
		private IClientChannel GetUtilityClient()
		{
			return NetworkUtil.GetClientChannel<IUtilityService>(ENDPOINT_UTILITY_CONFIGURATION_NAME, ServiceUtil.GetServiceUrl(UrlDefaultValue, SERVICE_VERSION, SERVICE_PAGE));
		}

		private IClientChannel GetLicenseClient()
		{
            return NetworkUtil.GetClientChannel<ILicenseService>(ENDPOINT_LICENSE_CONFIGURATION_NAME, ServiceUtil.GetServiceUrl(UrlDefaultValue, SERVICE_VERSION, SERVICE_PAGE));
		}

		/// <summary>
		/// Sends session id -1 to open a new session. The session id and user are stored before
		/// UpdateRequired is checked, so they stay set even when the ClientUpdateRequired fault is
		/// thrown. Exceptions reach the caller unmapped.
		/// </summary>
		private void CallLogin()
		{
			ReportEventEntry reportEventEntry = new ReportEventEntry("Login");

			var callContext = new CallContext(Username, Info.Password, SECURE_CODE, -1);

			if (UseServer)
			{
				using (var client = GetServerClient())
				{
					var param = new LoginParam(callContext);
					reportEventEntry.SetParameters(param);
					var result = (client as IServerService).Login(param);
					Info.SessionId = result.SessionId;
					Info.User = result.User;

					if (result.UpdateRequired)
					{
						throw new FaultException<ServerFault>(new ServerFault("Update required", ServerExceptionType.ClientUpdateRequired));
					}
				}
			}
			ReportEvent(reportEventEntry.EndExecution());
		}

		/// <summary>
		/// Called again for each retry in GetAvailableLibraries, so each attempt reports its own
		/// event. Returns null in local mode or when the server sends no list.
		/// </summary>
		private List<LibraryInfo> CallGetAvailableLibraries(CallContext callContext)
		{
			ReportEventEntry reportEventEntry = new ReportEventEntry("GetAvailableLibraries");
			List<LibraryInfo> libraryInfos = null;

			if (UseServer)
			{
				using (var client = GetServerClient())
				{
					var param = new GetAvailableLibrariesParam(callContext);

					reportEventEntry.SetParameters(param);

					var result = (client as IServerService).GetAvailableLibraries(param);

					libraryInfos = (result != null) ? result.LibraryInfos : null;
				}
			}
			ReportEvent(reportEventEntry.EndExecution());
			return libraryInfos;
		}

		/// <summary>
		/// Runs on a worker thread and reads the shared Info. A session starts at a "Login" event
		/// in server mode, and while Info is not yet initialized in local mode. The server-mode
		/// parameters also carry the endpoint URL and library path.
		/// </summary>
		private void ReportEventThread(Object param)
		{
			try
			{
				ReportEventEntry reportEventEntry = param as ReportEventEntry;
				if (reportEventEntry != null)
				{
					using (var client = GetUtilityClient())
					{
						Boolean isSessionStart = UseServer ? reportEventEntry.Name == "Login" : !Info.IsInitialized;
						var callContext = new Server.Utility.Interface.CallContext(Username, UserFirstName, UserLastName, UserOrganization);
						ReportEventParam reportEventParam = null;
						if (UseServer)
						{
							reportEventParam = new ReportEventParam(callContext, Url, reportEventEntry.Name, reportEventEntry.Parameters, Info.ServerLibraryPath, isSessionStart, reportEventEntry.ExecutionStart, reportEventEntry.ExecutionEnd);
						}
						else
						{
							reportEventParam = new ReportEventParam(callContext, reportEventEntry.Name, reportEventEntry.Parameters, isSessionStart, reportEventEntry.ExecutionStart, reportEventEntry.ExecutionEnd);
						}

						(client as IUtilityService).ReportEvent(reportEventParam);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}

		/// <summary>
		/// Errors while sending are logged only, never rethrown, since nothing waits on this
		/// thread.
		/// </summary>
		private void ReportErrorThread(Object param)
		{
			try
			{
				ReportErrorEntry reportErrorEntry = param as ReportErrorEntry;
				if (reportErrorEntry != null)
				{
					using (var client = GetUtilityClient())
					{
						var reportErrorParam = new ReportErrorParam(new Server.Utility.Interface.CallContext(Username, UserFirstName, UserLastName, UserOrganization), reportErrorEntry.MethodName, reportErrorEntry.LineId, reportErrorEntry.ColumnId, reportErrorEntry.ILOffset, reportErrorEntry.Message, reportErrorEntry.StackTrace);
						(client as IUtilityService).ReportError(reportErrorParam);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorUtil.LogError(ex);
			}
		}
		#endregion
	}
}
