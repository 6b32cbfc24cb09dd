/*
 * Maps LicenseType values to display names, numeric ids and end dates, and back from an id or an
 * end date. Perpetual is the only member singled out; every other member gets the default branch.
 */
using System;
using Almevan.Shared.Resources;
using Almevan.Shared.Util;

namespace Almevan.Shared {

    public static class LicenseTypeUtil {

        public static string GetDisplayName(this LicenseType type) {
            return ResourceUtil.GetResource(Resource.ResourceManager, "lblLicenseType_" + type.ToString());
        }

        public static int GetLicenseTypeId(this LicenseType type) {
            switch (type) {
                default:
                    // Any member other than Perpetual gets id 3, and GetLicenseType maps any id
                    // other than 4 back to Trial.
                    return 3;
                case LicenseType.Perpetual:
                    return 4;
            }
        }

        public static DateTime GetLicenseEndDate(this LicenseType type) {
            switch (type) {
                default:
                    // Non-perpetual licenses end seven days from today, at midnight.
                    return DateTime.Today.AddDays(7).Date;
                case LicenseType.Perpetual:
                    return new DateTime(2042, 06, 01).Date;
            }
        }

        public static LicenseType GetLicenseType(int licenseTypeId) {
            switch (licenseTypeId) {
                default:
                    return LicenseType.Trial;
                case 4:
                    return LicenseType.Perpetual;
            }
        }

        public static LicenseType GetLicenseType(DateTime endDate) {
            // Uses the same fixed cutoff as the perpetual end date, so an end date on or after it
            // reads as Perpetual and anything earlier as Trial.
            return endDate.Date < new DateTime(2042, 06, 01) ? LicenseType.Trial : LicenseType.Perpetual;
        }
    }
}
