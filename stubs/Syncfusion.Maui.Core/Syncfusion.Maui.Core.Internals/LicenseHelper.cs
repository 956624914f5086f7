// Stand-in for the vendor's LicenseHelper (Syncfusion.Maui.Core.Internals): only the members this repository calls.
// There is no license to check here.
namespace Syncfusion.Maui.Core.Internals
{
    public static class LicenseHelper
    {
        public static void ValidateLicense(object control)
        {
        }
    }
}
