/*
 * Welcome page shown after login; its Continue button saves a preference flag and asks the App to
 * show the main page.
 */
using System;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;

using Microsoft.Maui.Controls.Xaml;

namespace VelbeDex.Views;

public partial class BienvenidaPage : ContentPage
{
    public BienvenidaPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// If Application.Current is not an App, the flag is still saved but no navigation happens.
    /// </summary>
    private void Continuar_Clicked(object sender, EventArgs e)
    {
        // Marcar que ya se mostró la bienvenida post-login
        Preferences.Default.Set("HasShownWelcomeAfterLogin", true);
        (Application.Current as App)?.IrAPaginaPrincipal();
    }
}
