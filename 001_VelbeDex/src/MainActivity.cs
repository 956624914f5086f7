/*
 * Runs as the Android launcher activity. OnCreate logs progress, starts the base MAUI activity,
 * asks for the notification permission where needed and colours the status bar. It then asks twice
 * for window insets to be reapplied and hands a launch intent carrying extras to the Firebase
 * messaging plugin, and OnNewIntent routes later intents the same way. Failures in OnCreate are
 * caught and only logged.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Widget;
using Plugin.Firebase.CloudMessaging;
using VelbeDex.Helpers;

namespace VelbeDex;

/// <summary>
/// The listed configuration changes are handled by the running activity instead of recreating it,
/// so OnCreate does not rerun on rotation or theme switches.
/// </summary>
[Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density)]
public class MainActivity : MauiAppCompatActivity
{
    protected override void OnCreate(Bundle? savedInstanceState)
    {
        DebugLog.Escribir("0a. MainActivity.OnCreate - INICIO");
        try
        {
            base.OnCreate(savedInstanceState);
            DebugLog.Escribir("0a. MainActivity.OnCreate - base.OnCreate OK");

            // Android 13+: pedir permiso de notificaciones al inicio
            try
            {
                // POST_NOTIFICATIONS is a runtime permission only from API 33 (Tiramisu) onward.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu &&
                    CheckSelfPermission(global::Android.Manifest.Permission.PostNotifications) != Android.Content.PM.Permission.Granted)
                {
                    // Request code 100 is the value the permission result is reported under.
                    RequestPermissions(new[] { global::Android.Manifest.Permission.PostNotifications }, 100);
                }
            }
            catch { }

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop && Window != null)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.ParseColor("#cf0a2c"));
            }
            // Solicitar que se vuelvan a aplicar los insets al DecorView
            Window?.DecorView?.Post(() =>
            {
                try
                {
                    // Failures here are dropped so they cannot stop startup.
                    AndroidX.Core.View.ViewCompat.RequestApplyInsets(Window.DecorView);
                }
                catch
                {
                }
            });

            // Segundo intento después de MAUI (300ms)
            Window?.DecorView?.PostDelayed(() =>
            {
                try
                {
                    AndroidX.Core.View.ViewCompat.RequestApplyInsets(Window.DecorView);
                }
                catch
                {
                }
            }, 300);
            // A plain launch without extras skips the plugin call.
            if (Intent?.Extras != null)
            {
                HandleIntent(Intent);
            }
        }
        catch (Exception ex)
        {
            DebugLog.Escribir("0a. MainActivity.OnCreate - ERROR: " + ex.Message);
        }
    }

    protected override void OnNewIntent(Intent? intent)
    {
        base.OnNewIntent(intent);
        try
        {
            // Replacing Intent makes later reads return this newer intent instead of the launch
            // one.
            Intent = intent;
            HandleIntent(intent);
        }
        catch (Exception) { }
    }

    private static void HandleIntent(Intent? intent)
    {
        FirebaseCloudMessagingImplementation.OnNewIntent(intent);
    }
}
