/*
 * Checks that OptionsViewModel.ValidateLicense does not accept a made-up code and writes no
 * licence file. The licence path is first checked to lie under the temporary test home, so a real
 * licence is never touched.
 */
using System.IO;
using LogicNP.CryptoLicensing;
using MeltaDex.Helper;
using MeltaDex.ViewModels;
using Xunit;

namespace MeltaDex.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void AnEnteredLicenceCodeIsRefusedAndNoLicenceFileIsWritten()
        {
            Assert.StartsWith(TestHome.Folder, ProgramHelper.LICENSE_PATH);
            LicenseStatus status = OptionsViewModel.ValidateLicense("ABCD-EFGH-IJKL-MNOP");

            Assert.NotEqual(LicenseStatus.Valid, status);
            Assert.False(File.Exists(ProgramHelper.LICENSE_PATH));
        }
    }
}
