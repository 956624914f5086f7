// Stand-in for the vendor's LicenseHelper (Syncfusion.Maui.Core.Internals): only the members this repository calls.
// No license key is registered anywhere in this repository and none can be: every check is refused,
// and the refusal is written to the trace output as an unlicensed control's notice.
namespace Syncfusion.Maui.Core.Internals
{
    public static class LicenseHelper
    {
        public static void ValidateLicense(object control)
        {
            System.Diagnostics.Trace.TraceWarning(control.GetType().Name + ": no license key is registered; this is an unlicensed copy.");
        }
    }
}
