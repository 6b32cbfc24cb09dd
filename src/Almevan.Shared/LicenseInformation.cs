/*
 * Holds the licence details for the running application and stores them as one encrypted,
 * semicolon-separated line in a file under the common application data folder. Load decrypts and
 * splits that line by position, fills only the fields that are present, and sets Exists and
 * IsValid from how many fields it found. Save writes all eleven fields back in the same order,
 * with dates as tick counts. The module list is written as a bracketed id:name list by
 * GetModuleValue and read back by ParseModuleValue.
 */
using Almevan.Shared.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Almevan.Shared
{
    public class LicenseInformation
    {
        #region Constants
        /// <summary>
        /// The application code fills {0} twice, naming both the folder and the file;
        /// LicenseFilePath trims the leading backslash and converts separators before combining.
        /// </summary>
        private const string LICENSE_FILE_PATH = "\\Almevan\\Almevan {0}\\{0}.lic";
        #endregion

        #region Static Properties
        private static string _licenseFilePath;
        /// <summary>
        /// Computed once and cached in the static field. Trimming the leading backslash keeps
        /// Path.Combine from treating the second part as rooted and discarding the common data
        /// folder.
        /// </summary>
        private static string LicenseFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(_licenseFilePath))
                {
                    _licenseFilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format(LICENSE_FILE_PATH, ApplicationContext.Instance.ApplicationCodeValue).TrimStart('\\').Replace('\\', Path.DirectorySeparatorChar));
                }
                return _licenseFilePath;
            }
        }
        #endregion

        #region Properties
        public DateTime InstallationDate { get; set; }
        public DateTime LastUpdatedDate { get; set; }
        public DateTime EndDate { get; set; }
        public string MachineId { get; set; }
        public string LicenseKey { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Organization { get; set; }
        public DateTime SupportEndDate { get; set; }
        public bool Exists { get; private set; }
        public bool IsValid { get; private set; }

        private List<Module> _modules;
        public List<Module> Modules
        {
            get
            {
                if (_modules == null)
                {
                    _modules = new List<Module>();
                }
                return _modules;
            }
            set
            {
                _modules = value;
            }
        }

        public bool ContainsModule
        {
            // Checks the field first so the check does not create an empty list.
            get { return _modules != null && Modules.Count > 0; }
        }

        public bool IsNewVersion
        {
            // Only a key of exactly 132 characters counts; an empty key or any other length gives
            // false.
            get { return !string.IsNullOrEmpty(LicenseKey) && LicenseKey.Length == 132; }
        }

        public bool IsMachineIdValid
        {
            // Requires at least 24 characters; there is no upper limit.
            get { return !string.IsNullOrEmpty(MachineId) && MachineId.Length >= 24; }
        }
        #endregion

        #region Constructor
        public LicenseInformation()
        {

        }

        /// <summary>
        /// Exists and IsValid stay false here; only Load sets them.
        /// </summary>
        public LicenseInformation(DateTime installationDate, DateTime lastUpdatedDate, DateTime endDate, string machineId, string licenseKey, string email,
            string firstName, string lastName, string organization, DateTime supportEndDate, List<Module> modules)
        {
            InstallationDate = installationDate;
            LastUpdatedDate = lastUpdatedDate;
            EndDate = endDate;
            MachineId = machineId;
            LicenseKey = licenseKey;
            Email = email;
            FirstName = firstName;
            LastName = lastName;
            Organization = organization;
            SupportEndDate = supportEndDate;
            Modules = modules;
        }
        #endregion

        #region Serialization
        public static LicenseInformation Load()
        {
            LicenseInformation licenseInformation = new LicenseInformation();

            string content = EncryptionUtil.DecryptFile(LicenseFilePath);
            // Empty decrypted content leaves a default instance with Exists and IsValid false.
            if (!string.IsNullOrEmpty(content))
            {
                string[] parts = content.Split(new char[] { ';' });
                // Split always returns at least one element, so Exists is set whenever there is
                // any content.
                if (parts.Length > 0)
                {
                    licenseInformation.Exists = true;
                    // Date fields hold the tick counts that Save writes.
                    licenseInformation.InstallationDate = new DateTime(FormatUtil.TryParseLong(parts[0]));
                }

                if (parts.Length > 1)
                {
                    licenseInformation.LastUpdatedDate = new DateTime(FormatUtil.TryParseLong(parts[1]));
                }
                if (parts.Length > 2)
                {
                    licenseInformation.EndDate = new DateTime(FormatUtil.TryParseLong(parts[2]));
                }

                if (parts.Length > 3)
                {
                    licenseInformation.MachineId = parts[3];
                }
                if (parts.Length > 4)
                {
                    licenseInformation.LicenseKey = parts[4];
                }
                // IsValid becomes true once at least six fields, up to Email, are present.
                if (parts.Length > 5)
                {
                    licenseInformation.IsValid = true;
                    // Email is lower-cased on load, so comparisons against it should use lower
                    // case.
                    licenseInformation.Email = !string.IsNullOrEmpty(parts[5]) ? parts[5].ToLower() : string.Empty;
                }

                if (parts.Length > 6)
                {
                    licenseInformation.FirstName = parts[6];
                }
                if (parts.Length > 7)
                {
                    licenseInformation.LastName = parts[7];
                }
                if (parts.Length > 8)
                {
                    licenseInformation.Organization = parts[8];
                }

                if (parts.Length > 9)
                {
                    licenseInformation.SupportEndDate = new DateTime(FormatUtil.TryParseLong(parts[9]));
                }

                if (parts.Length > 10)
                {
                    licenseInformation.Modules = ParseModuleValue(parts[10]);
                }
            }

            return licenseInformation;
        }

        public void Save()
        {
            // Field order must match the indexes Load reads; dates go out as Ticks and modules as
            // GetModuleValue's bracketed list.
            string content = EncryptionUtil.Encrypt(string.Format("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10}", InstallationDate.Ticks, LastUpdatedDate.Ticks, EndDate.Ticks, MachineId, LicenseKey, Email, FirstName, LastName, Organization, SupportEndDate.Ticks, GetModuleValue()));

            string path = Path.GetDirectoryName(LicenseFilePath);
            // Creates the licence folder on first save so the write does not fail on a missing
            // directory.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            FileUtil.WriteStringToFile(LicenseFilePath, content);
        }

        private static List<Module> ParseModuleValue(string content)
        {
            List<Module> returnedModule = new List<Module>();
            if (!string.IsNullOrEmpty(content))
            {
                // For "[3:Reports,5:Audit]" the brackets are trimmed, then splitting on commas and
                // colons gives modules 3 "Reports" and 5 "Audit".
                content = content.Trim(new char[] { '[', ']' });
                string[] parts = content.Split(new char[] { ',' });
                foreach (string part in parts)
                {
                    string[] subParts = part.Split(new char[] { ':' });
                    int id = FormatUtil.TryParseInt(subParts[0]);
                    // Only the text between the first and second colon becomes the name; an entry
                    // without a colon gets an empty name.
                    string name = subParts.Length > 1 ? subParts[1] : string.Empty;
                    // Entries whose id is not above zero are skipped.
                    if (id > 0)
                    {
                        returnedModule.Add(new Module(id, name));
                    }
                }
            }
            return returnedModule;
        }

        private string GetModuleValue()
        {
            StringBuilder returnedValue = new StringBuilder();
            returnedValue.Append("[");
            if (ContainsModule)
            {
                for (int i = 0; i < Modules.Count; i++)
                {
                    Module module = Modules[i];
                    // Produces "[3:Reports,5:Audit]" for two modules, or "[]" when there are none,
                    // the form ParseModuleValue expects.
                    returnedValue.AppendFormat("{0}{1}:{2}", i > 0 ? "," : string.Empty, module.Id, module.Name);
                }
            }
            returnedValue.Append("]");

            return returnedValue.ToString();
        }
        #endregion
    }
}
