using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Almevan.Shared.Util
{
    /// <summary>
    /// Registration (licence) of the application: reads and checks the local licence file (<see cref="LicenseInformation"/>),
    /// which only the licence service fills (activation, contact). No key is made here.
    /// </summary>
    public static class RegistrationUtil
    {
        #region Constants

        /// <summary>
        /// Length of a licence key (see <see cref="LicenseInformation.IsNewVersion"/>).
        /// </summary>
        private const int LICENSE_KEY_LENGTH = 132;
        private const int MACHINE_ID_LENGTH = 32;
        private const string MACHINE_ID_DATE_FORMAT = "yyyyMMdd";

        #endregion

        #region Licence validation

        /// <summary>
        /// Checks the local licence file.
        /// </summary>
        public static bool ValidateLicenseInfo()
        {
            RegistrationErrorType registrationErrorType;
            return ValidateLicenseInfo(out registrationErrorType);
        }

        /// <summary>
        /// Checks the local licence file: it exists and decrypts, names an e-mail, belongs to this machine,
        /// holds a well-formed key and is not expired.
        /// </summary>
        /// <param name="registrationErrorType">Why the licence is not valid.</param>
        public static bool ValidateLicenseInfo(out RegistrationErrorType registrationErrorType)
        {
            LicenseInformation licenseInformation = LicenseInformation.Load();
            registrationErrorType = RegistrationErrorType.LicenseNotFound;

            if (!licenseInformation.Exists)
            {
                registrationErrorType = RegistrationErrorType.LicenseNotFound;
                return false;
            }
            if (!licenseInformation.IsValid || !ValidateLicenseKeyStructure(licenseInformation.LicenseKey))
            {
                registrationErrorType = RegistrationErrorType.Corrupted;
                return false;
            }
            if (string.IsNullOrEmpty(licenseInformation.Email))
            {
                registrationErrorType = RegistrationErrorType.EmailMissing;
                return false;
            }
            if (!licenseInformation.IsMachineIdValid || !licenseInformation.MachineId.StartsWith(GetMachineId(), StringComparison.OrdinalIgnoreCase))
            {
                registrationErrorType = RegistrationErrorType.WrongMachineId;
                return false;
            }
            if (licenseInformation.EndDate.Date < DateTime.Today)
            {
                registrationErrorType = RegistrationErrorType.Expired;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Indicates if the key has the form of a licence key.
        /// </summary>
        public static bool ValidateLicenseKeyStructure(string licenseKey)
        {
            return !string.IsNullOrEmpty(licenseKey) && licenseKey.Length == LICENSE_KEY_LENGTH && licenseKey.All(char.IsLetterOrDigit);
        }

        /// <summary>
        /// Checks that the key is the well-formed key the licence file holds for this e-mail; throws when it is not.
        /// </summary>
        public static void ValidateLicenseKey(string licenseKey, string email)
        {
            LicenseInformation licenseInformation = LicenseInformation.Load();
            if (!ValidateLicenseKeyStructure(licenseKey)
                || !licenseInformation.Exists
                || licenseInformation.LicenseKey != licenseKey
                || !string.Equals(licenseInformation.Email, email, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The license key is not valid.");
            }
        }

        /// <summary>
        /// Returns the end date of the licence of the key (the minimal date when the licence file holds another key).
        /// </summary>
        public static DateTime GetLicenseLimitDate(string licenseKey)
        {
            LicenseInformation licenseInformation = LicenseInformation.Load();
            return licenseInformation.Exists && !string.IsNullOrEmpty(licenseKey) && licenseInformation.LicenseKey == licenseKey
                ? licenseInformation.EndDate.Date
                : DateTime.MinValue;
        }

        #endregion

        #region Licence file

        /// <summary>
        /// Writes into the licence file the machine, key and e-mail given by the licence service.
        /// </summary>
        public static void WriteRegistrationInfo(string machineId, string licenseKey, string email)
        {
            LicenseInformation licenseInformation = LicenseInformation.Load();
            if (licenseInformation.InstallationDate == DateTime.MinValue)
            {
                licenseInformation.InstallationDate = DateTime.Now;
            }
            licenseInformation.LastUpdatedDate = DateTime.Now;
            licenseInformation.MachineId = machineId;
            licenseInformation.LicenseKey = licenseKey;
            licenseInformation.Email = !string.IsNullOrEmpty(email) ? email.ToLower() : string.Empty;
            licenseInformation.Save();
        }

        /// <summary>
        /// Replaces the licensed modules of the licence file by those of the licence service.
        /// </summary>
        public static void UpdateLicenseModules(List<Module> modules)
        {
            LicenseInformation licenseInformation = LicenseInformation.Load();
            if (licenseInformation.Exists)
            {
                licenseInformation.Modules = modules ?? new List<Module>();
                licenseInformation.LastUpdatedDate = DateTime.Now;
                licenseInformation.Save();
            }
        }

        public static string GetLicenseKey()
        {
            return LicenseInformation.Load().LicenseKey ?? string.Empty;
        }

        public static string FindEmail()
        {
            return LicenseInformation.Load().Email ?? string.Empty;
        }

        public static string FindFirstName()
        {
            return LicenseInformation.Load().FirstName ?? string.Empty;
        }

        public static string FindLastName()
        {
            return LicenseInformation.Load().LastName ?? string.Empty;
        }

        public static string FindOrganization()
        {
            return LicenseInformation.Load().Organization ?? string.Empty;
        }

        /// <summary>
        /// Returns the licensed modules of the licence file.
        /// </summary>
        public static List<Module> FindModules()
        {
            return LicenseInformation.Load().Modules;
        }

        #endregion

        #region Machine

        /// <summary>
        /// Returns the identifier of this machine followed by the installation date of the licence (today without licence).
        /// </summary>
        public static string GetMachineIdWithDate()
        {
            LicenseInformation licenseInformation = LicenseInformation.Load();
            DateTime date = licenseInformation.Exists && licenseInformation.InstallationDate != DateTime.MinValue ? licenseInformation.InstallationDate : DateTime.Today;
            return GetMachineId() + date.ToString(MACHINE_ID_DATE_FORMAT);
        }

        /// <summary>
        /// Identifier of this machine: hash of its name, processor count and platform.
        /// </summary>
        private static string GetMachineId()
        {
            string machine = string.Format("{0}|{1}|{2}", Environment.MachineName, Environment.ProcessorCount, Environment.OSVersion.Platform);
            using (SHA256 sha256 = SHA256.Create())
            {
                byte[] hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(machine));
                return string.Concat(hash.Select(p => p.ToString("X2"))).Substring(0, MACHINE_ID_LENGTH);
            }
        }

        #endregion
    }
}
