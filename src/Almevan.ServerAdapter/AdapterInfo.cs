/*
 * Holds the settings and live state of one server connection: server address, credentials, server
 * and local library paths, the open library and its name, the session id and the signed-in user.
 * The copy constructor copies every settable property, but not the private _initialized flag, so a
 * copy's IsInitialized starts over.
 */
using Almevan.Shared;

namespace Almevan.ServerAdapter
{
    public class AdapterInfo
    {
        public AdapterInfo()
        {
        }

        /// <summary>
        /// A null copy is tolerated and leaves every property at its default instead of throwing.
        /// </summary>
        public AdapterInfo(AdapterInfo copy)
        {
            if (copy != null)
            {
                SaveChanges = copy.SaveChanges;
                UseServer = copy.UseServer;
                Url = copy.Url;
                Username = copy.Username;
                Password = copy.Password;
                ServerLibraryPath = copy.ServerLibraryPath;
                LocalLibraryPath = copy.LocalLibraryPath;
                IsConnected = copy.IsConnected;
                Library = copy.Library;
                LibraryName = copy.LibraryName;
                SessionId = copy.SessionId;
                User = copy.User;
            }
        }

        public bool SaveChanges { get; set; }
        public bool? UseServer { get; set; }
        public string Url { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string ServerLibraryPath { get; set; }
        public string LocalLibraryPath { get; set; }
        public bool IsConnected { get; set; }
        public Library Library { get; set; }
        public string LibraryName { get; set; }
        public int SessionId { get; set; }
        public User User { get; set; }

        private bool _initialized;
        /// <summary>
        /// Reading this has a side effect: the first read sets the flag and returns false, and
        /// every later read returns true. A caller therefore sees false exactly once per instance.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                if (!_initialized)
                {
                    _initialized = true;
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Does nothing when no User is set; otherwise it overwrites the three fields on the
        /// existing User in place.
        /// </summary>
        public void UpdateUserInfo(string firstName, string lastName, string organization)
        {
            if (User != null)
            {
                User.FirstName = firstName;
                User.LastName = lastName;
                User.Organization = organization;
            }
        }
    }
}
