// Stand-in for the maker's WCF services: the data folder of the library server, utility and licence stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Almevan.Shared;
using Almevan.Shared.Util;

namespace Almevan.Server
{
    /// <summary>
    /// The data folder of the stand-in:
    /// <list type="bullet">
    /// <item><c>users.xml</c>: the accounts (salted password hash, names);</item>
    /// <item><c>libraries/&lt;owner&gt;/&lt;name&gt;/</c>: a library stored like a local library (<c>library.cxl</c>, documents
    /// at <c>&lt;folder&gt;/&lt;name&gt;</c>, locks as the documents' LockOwner), with <c>.settings.xml</c> (users, groups,
    /// folder permissions) and <c>.versions/&lt;documentId&gt;/&lt;n&gt;/&lt;name&gt;</c> (each version, listed in
    /// <c>.versions/&lt;documentId&gt;/versions.xml</c>);</item>
    /// <item><c>releases/&lt;applicationCode or connector&gt;/&lt;version&gt;/</c>: the installers the update check offers;</item>
    /// <item><c>tips.xml</c>: the "did you know" tips (DidYouKnowEntry elements), <c>tips-acknowledged.log</c>;</item>
    /// <item><c>outbox/</c>: feedback and mailed passwords, one file each; <c>events.log</c>, <c>errors.log</c>.</item>
    /// </list>
    /// </summary>
    public class Store
    {
        #region Constants

        public const string LIBRARY_FILE = "library.cxl";
        private const string SETTINGS_FILE = ".settings.xml";
        private const string VERSIONS_FOLDER = ".versions";
        private const string VERSIONS_FILE = "versions.xml";

        #endregion

        #region Fields

        private readonly string _folder;
        private readonly string _usersPath;

        #endregion

        #region Constructors

        public Store(string folder)
        {
            _folder = Path.GetFullPath(folder);
            _usersPath = Path.Combine(_folder, "users.xml");
            Directory.CreateDirectory(LibrariesFolder);
            Directory.CreateDirectory(ReleasesFolder);
            Directory.CreateDirectory(OutboxFolder);
        }

        #endregion

        #region Properties

        public string LibrariesFolder
        {
            get { return Path.Combine(_folder, "libraries"); }
        }

        public string ReleasesFolder
        {
            get { return Path.Combine(_folder, "releases"); }
        }

        public string OutboxFolder
        {
            get { return Path.Combine(_folder, "outbox"); }
        }

        public string TipsPath
        {
            get { return Path.Combine(_folder, "tips.xml"); }
        }

        #endregion

        #region Users

        /// <summary>
        /// Gets the account of that user name (lower case), or null.
        /// </summary>
        public User GetUser(string username)
        {
            XElement element = FindUser(LoadUsers(), username);
            if (element == null)
            {
                return null;
            }
            return new User
            {
                UserId = (string)element.Attribute("Username"),
                Email = (string)element.Attribute("Username"),
                FirstName = (string)element.Attribute("FirstName"),
                LastName = (string)element.Attribute("LastName"),
                Organization = (string)element.Attribute("Organization")
            };
        }

        /// <summary>
        /// Tells whether the password is the user's.
        /// </summary>
        public bool CheckPassword(string username, string password)
        {
            XElement element = FindUser(LoadUsers(), username);
            return element != null && password != null && Hash((string)element.Attribute("Salt"), password) == (string)element.Attribute("Hash");
        }

        /// <summary>
        /// Adds the account, or changes its names; a password given replaces the stored one.
        /// </summary>
        public void SaveUser(User user, string password)
        {
            XDocument users = LoadUsers();
            XElement element = FindUser(users, user.UserId);
            if (element == null)
            {
                element = new XElement("User", new XAttribute("Username", user.UserId));
                users.Root.Add(element);
            }
            element.SetAttributeValue("FirstName", user.FirstName);
            element.SetAttributeValue("LastName", user.LastName);
            element.SetAttributeValue("Organization", user.Organization);
            if (password != null)
            {
                string salt = Guid.NewGuid().ToString("N");
                element.SetAttributeValue("Salt", salt);
                element.SetAttributeValue("Hash", Hash(salt, password));
            }
            users.Save(_usersPath);
        }

        #endregion

        #region Libraries

        /// <summary>
        /// Gets the folder of the library at that path (<c>/owner/name</c>), or null when there is none.
        /// </summary>
        public string GetLibraryFolder(string libraryPath)
        {
            string[] parts = (libraryPath ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 2 || parts.Any(p => p == ".." || p == "."))
            {
                return null;
            }
            string folder = Path.Combine(LibrariesFolder, parts[0], parts[1]);
            return File.Exists(Path.Combine(folder, LIBRARY_FILE)) ? folder : null;
        }

        /// <summary>
        /// Gets the paths (<c>/owner/name</c>) of all libraries.
        /// </summary>
        public List<string> GetLibraryPaths()
        {
            return Directory.GetFiles(LibrariesFolder, LIBRARY_FILE, SearchOption.AllDirectories)
                            .Select(p => Path.GetDirectoryName(p).Substring(LibrariesFolder.Length).Replace(Path.DirectorySeparatorChar, '/'))
                            .Where(p => p.Count(c => c == '/') == 2)
                            .OrderBy(p => p)
                            .ToList();
        }

        public Library LoadLibrary(string libraryFolder)
        {
            using (Stream stream = File.OpenRead(Path.Combine(libraryFolder, LIBRARY_FILE)))
            {
                return LibraryUtil.LoadLibraryXml(stream);
            }
        }

        public void SaveLibrary(string libraryFolder, Library library)
        {
            Directory.CreateDirectory(libraryFolder);
            using (Stream stream = File.Create(Path.Combine(libraryFolder, LIBRARY_FILE)))
            {
                LibraryUtil.SaveLibraryXml(stream, library);
            }
        }

        public LibrarySettings LoadSettings(string libraryFolder)
        {
            var settings = new LibrarySettings();
            using (XmlReader reader = XmlReader.Create(Path.Combine(libraryFolder, SETTINGS_FILE)))
            {
                settings.ReadXml(reader);
            }
            return settings;
        }

        public void SaveSettings(string libraryFolder, LibrarySettings settings)
        {
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(libraryFolder, SETTINGS_FILE), new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("LibrarySettings");
                settings.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        #endregion

        #region Documents and versions

        /// <summary>
        /// Gets the file of a library document (its latest content).
        /// </summary>
        public string GetDocumentFile(string libraryFolder, string rootName, string name)
        {
            return Path.Combine(libraryFolder, (rootName ?? string.Empty).Replace('/', Path.DirectorySeparatorChar), name);
        }

        /// <summary>
        /// Gets the versions of a document, oldest first.
        /// </summary>
        public List<DocumentVersion> LoadVersions(string libraryFolder, string documentId)
        {
            var versions = new List<DocumentVersion>();
            string path = Path.Combine(libraryFolder, VERSIONS_FOLDER, documentId, VERSIONS_FILE);
            if (File.Exists(path))
            {
                foreach (XElement element in XDocument.Load(path).Root.Elements())
                {
                    var version = new DocumentVersion();
                    using (XmlReader reader = element.CreateReader())
                    {
                        version.ReadXml(reader);
                    }
                    versions.Add(version);
                }
            }
            return versions;
        }

        public void SaveVersions(string libraryFolder, string documentId, List<DocumentVersion> versions)
        {
            string folder = Path.Combine(libraryFolder, VERSIONS_FOLDER, documentId);
            Directory.CreateDirectory(folder);
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(folder, VERSIONS_FILE), new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Versions");
                XmlUtil.WriteXmlSerializableEnumerable(writer, "Version", versions);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Keeps the content of a new version of a document; gives the version's path (library path, then the file's
        /// place in the library folder), which the client hands back to read or delete that version.
        /// </summary>
        public string SaveVersionContent(string libraryPath, string libraryFolder, string documentId, int number, string name, byte[] content)
        {
            string relative = string.Join("/", VERSIONS_FOLDER, documentId, number.ToString(), name);
            string path = Path.Combine(libraryFolder, relative.Replace('/', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, content);
            return libraryPath + "/" + relative;
        }

        /// <summary>
        /// Gets the file of a version from its path, or null.
        /// </summary>
        public string GetVersionFile(string versionPath, out string libraryPath, out string documentId)
        {
            libraryPath = null;
            documentId = null;
            string[] parts = (versionPath ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 6 || parts[2] != VERSIONS_FOLDER || parts.Any(p => p == ".." || p == "."))
            {
                return null;
            }
            libraryPath = "/" + parts[0] + "/" + parts[1];
            documentId = parts[3];
            string libraryFolder = GetLibraryFolder(libraryPath);
            string path = libraryFolder != null ? Path.Combine(libraryFolder, VERSIONS_FOLDER, parts[3], parts[4], parts[5]) : null;
            return path != null && File.Exists(path) ? path : null;
        }

        public void DeleteVersions(string libraryFolder, string documentId)
        {
            string folder = Path.Combine(libraryFolder, VERSIONS_FOLDER, documentId);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        #endregion

        #region Outbox and logs

        /// <summary>
        /// Writes a message to the outbox (what the real server mails or keeps); gives its file.
        /// </summary>
        public string WriteOutbox(string kind, string to, string subject, string body)
        {
            string path = Path.Combine(OutboxFolder, string.Format("{0:yyyyMMdd-HHmmss-fffffff}-{1}.txt", DateTime.Now, kind));
            File.WriteAllText(path, string.Format("To: {0}\nSubject: {1}\n\n{2}\n", to, subject, body));
            return path;
        }

        /// <summary>
        /// Appends a line of tab-separated values to a log of the data folder.
        /// </summary>
        public void AppendLog(string name, params object[] values)
        {
            File.AppendAllText(Path.Combine(_folder, name), string.Join("\t", values.Select(p => Convert.ToString(p).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' '))) + "\n");
        }

        /// <summary>
        /// Reads the lines of a log of the data folder, split at tabs.
        /// </summary>
        public List<string[]> ReadLog(string name)
        {
            string path = Path.Combine(_folder, name);
            return File.Exists(path) ? File.ReadAllLines(path).Where(p => p.Length > 0).Select(p => p.Split('\t')).ToList() : new List<string[]>();
        }

        #endregion

        #region Private methods

        private XDocument LoadUsers()
        {
            return File.Exists(_usersPath) ? XDocument.Load(_usersPath) : new XDocument(new XElement("Users"));
        }

        private static XElement FindUser(XDocument users, string username)
        {
            return users.Root.Elements("User").FirstOrDefault(p => string.Equals((string)p.Attribute("Username"), username, StringComparison.OrdinalIgnoreCase));
        }

        private static string Hash(string salt, string password)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
            }
        }

        #endregion
    }
}
