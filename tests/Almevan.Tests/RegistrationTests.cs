using Almevan.Shared;
using Almevan.Shared.Util;
using Xunit;

namespace Almevan.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void ValidateLicenseInfo_WithoutLicenceFile_Refuses()
        {
            RegistrationErrorType registrationErrorType;

            bool isValid = RegistrationUtil.ValidateLicenseInfo(out registrationErrorType);

            Assert.False(isValid);
            Assert.Equal(RegistrationErrorType.LicenseNotFound, registrationErrorType);
        }
    }
}
