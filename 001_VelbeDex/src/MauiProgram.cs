using Microsoft.Extensions.Logging;
using Microsoft.Maui.LifecycleEvents;
using Syncfusion.Maui.Core.Hosting;
using Controls.UserDialogs.Maui;
using CommunityToolkit.Maui;
using ZXing.Net.Maui.Controls;
using DevExpress.Maui;
using DevExpress.Maui.Controls;
#if ANDROID
using Plugin.Firebase.Core;
using Plugin.Firebase.Core.Platforms.Android;
#endif
using VelbeDex.Helpers;


namespace VelbeDex;
/// <summary>
/// Builds the one MauiApp for the process and is called from MainApplication.CreateMauiApp. The
/// numbered log lines record how far startup got.
/// </summary>
public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        DebugLog.Escribir("1. MauiProgram.CreateMauiApp - INICIO");
        try
        {
            var builder = MauiApp.CreateBuilder();
            DebugLog.Escribir("1. MauiProgram - Builder creado");
            builder
                .RegisterFirebaseServices()
                .UseMauiApp<App>()
                .UseBarcodeReader()
                .UseDevExpress(useLocalization: false)
                .UseDevExpressCollectionView()
                .UseDevExpressControls()
                .UseDevExpressDataGrid()
                .UseDevExpressEditors()
                .UseMauiCommunityToolkit()
                .UseUserDialogs(() =>
                {
                    AlertConfig.DefaultBackgroundColor = Colors.Purple;
                    // The message font is given by its file name, not by the OpenSansRegular alias
                    // registered below.
                    AlertConfig.DefaultMessageFontFamily="OpenSans-Regular.ttf";
                    ToastConfig.DefaultCornerRadius = 15f;
                })
                .ConfigureFonts(fonts =>
                {
                    // The second argument is the alias that FontFamily refers to. Renaming an
                    // alias breaks every style that uses it.
                    fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                    fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                    fonts.AddFont("Montserrat-Bold.ttf", "MontserratBold");
                    fonts.AddFont("Montserrat-SemiBold.ttf", "MontserratSemiBold");
                    fonts.AddFont("Montserrat-Medium.ttf", "MontserratMedium");
                    fonts.AddFont("Montserrat-Regular.ttf", "MontserratRegular");
				});

            builder.ConfigureSyncfusionCore();

#if ANDROID
            // This mapping applies to every Entry in the app. Clearing the native EditText
            // background removes the Android underline drawable.
            Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("NoUnderline", (handler, view) =>
            {
                var nativeEditText = handler.PlatformView;
                if (nativeEditText != null)
                {
                    nativeEditText.Background = null;
                }
            });

            // Registrar servicio de insets para Android
            builder.Services.AddSingleton<Interfaces.IWindowInsetsService, Platforms.Android.WindowInsetsService>();
#endif

            // Registrar MainPage como servicio transitorio para que MAUI pueda crearla
            builder.Services.AddTransient<MainPage>();

            DebugLog.Escribir("1. MauiProgram - Construyendo app...");
            var app = builder.Build();
            DebugLog.Escribir("1. MauiProgram - App construida OK (antes de crear App)");
            return app;
        }
        catch (Exception ex)
        {
            DebugLog.Escribir("1. MauiProgram - ERROR: " + ex.Message);
            // The exception is rethrown after logging, so a failed build still stops startup and
            // is not hidden.
            throw;
        }
    }

    /// <summary>
    /// Registra servicios de Firebase para Cloud Messaging solo si HabilitarFirebase es true.
    /// Cambiar en AppConfig.cs - no editar este archivo.
    /// </summary>
    private static MauiAppBuilder RegisterFirebaseServices(this MauiAppBuilder builder)
    {
        // When disabled, no lifecycle hook is added and CrossFirebase.Initialize never runs.
        if (!AppConfig.HabilitarFirebase) return builder;

#if ANDROID
        builder.ConfigureLifecycleEvents(events =>
        {
            events.AddAndroid(android => android
                .OnCreate((activity, _) =>
                {
                    // This runs on every Android activity OnCreate. Exceptions are dropped so the
                    // activity still starts when Firebase cannot initialize. The provider lambda
                    // always returns the activity that triggered it.
                    try
                    {
                        if (activity != null)
                            CrossFirebase.Initialize(activity, () => activity);
                    }
                    catch (Exception) { }
                }));
        });
#endif

        return builder;
    }
}
