/*
 * Android application entry point. It logs around base startup and returns the MauiApp built by
 * MauiProgram, with DebugLog.Limpiar running before the first log line.
 */
using Android.App;
using Android.Runtime;
using VelbeDex;
using VelbeDex.Helpers;

namespace VelbeDex;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	public override void OnCreate()
	{
		DebugLog.Limpiar();
		DebugLog.Escribir("0. MainApplication.OnCreate - INICIO");
		base.OnCreate();
		DebugLog.Escribir("0. MainApplication.OnCreate - base.OnCreate OK");
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
